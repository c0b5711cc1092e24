using UnityEngine;
using FishStructs;

public class GameType : MonoBehaviour {
	// GameWindow.gameType is 1 in a match room; a joy match started from a normal room is 2.
	public const int MatchGame = 1;
	public const int JoyGame = 2;

	public static GameType instance;
	public UILabel normalAreaNameLabel;
	public UILabel challengeAreaNameLabel;
	void Awake()
	{
		instance = this;
	}
	
	public void Show(bool bShow)
	{
		gameObject.GetComponent<ShowAnimation>().Show(bShow);
	}
	
	public void setAreaName()
	{
		// With no normal areas, the normal label keeps its old text.
		if (Singleton<HallManager>.instance.listArea.Count > 0)
		{
			normalAreaNameLabel.text = Singleton<HallManager>.instance.listArea[0].area_name;		
		}
		// challengeArea is read without a null check.
		challengeAreaNameLabel.text = Singleton<HallManager>.instance.challengeArea.area_name;				
	}
}
