/*
 * Gives score displays a digit sprite from spritelist, returning null for values outside 0 to 9.
 */
using UnityEngine;
public class ScoreNumSprites : MonoBehaviour
{
	public Sprite[] spritelist;
	
	private static ScoreNumSprites instance;
	
	public static ScoreNumSprites Instance{
		get { 
		    return instance; 
		}
	}
	
	
	void Awake()
	{
		instance = this;
	}
	
	public Sprite GetSpriteByNum(int _num)
	{
		if(_num > 9 || _num < 0)
			return null;
		else
			return spritelist[_num];
	}
}
