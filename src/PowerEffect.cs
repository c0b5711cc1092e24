/*
 * Plays the power-gun effects. powerEffect spawns a pooled item at a given point, holds it for
 * stayTime seconds, then moves it onto the gun over moveTime seconds. Disappear spawns a separate
 * effect at the gun's position and rotation. Both parent what they spawn under this object.
 */
using UnityEngine;
using DG.Tweening;
public class PowerEffect : MonoBehaviour {

	public GameObject gun6Item;
	public GameObject gun6Des;
	private Transform _thisTransform;
	public float stayTime = 2f;
	public float moveTime = 1f;
	
	private static PowerEffect instance;
	
	void Awake()
	{
		instance = this;
		_thisTransform=transform;
	}
	
	public static PowerEffect Instance{
		get { 
		    return instance; 
		}
	}

	public void powerEffect(GameObject gun,Vector3 v)
	{
		if(gun6Item == null)
		{
			return;
		}
		Vector3 gunpos = v;
		// The target is read now, so a gun that moves during the stay is not followed.
		Vector3 targetpos = gun.transform.position;
		GameObject gunEffect = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(gun6Item, gunpos, Quaternion.identity);
		if(gunEffect == null)
		{
			return;
		}
		ResourceManager.recycleDestroyer(gunEffect);
		
		gunEffect.SetActive(true);
		gunEffect.transform.parent = _thisTransform;
		
		Sequence s = DOTween.Sequence();
        s.PrependInterval(stayTime);
        s.Append(gunEffect.transform.DOMove(targetpos, moveTime, false));
    }

    public void Disappear(GameObject gun)
    {
		GameObject go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(gun6Des, gun.transform.position, gun.transform.rotation);
		if(go == null)
		{
			return;
		}
		ResourceManager.recycleDestroyer(go);
		
        go.transform.position = gun.transform.position;
        go.SetActive(true);
        go.transform.parent = _thisTransform;
    }
	
}
