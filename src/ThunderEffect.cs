/*
 * Draws a thunder bolt from the spawner's bomb position to a target. creatLight sets moveTime to
 * distance over speed, spawns the light and tweens it to the target, then spawns the miss effect
 * there. moveTime is a shared field, so it must be set before lightEffect and missEffect read it.
 */
using UnityEngine;
using DG.Tweening;
public class ThunderEffect : MonoBehaviour {

	public GameObject light;
	public GameObject missLight;
	public float speed = 10f;
	private float moveTime;
	private Vector3 temp_targetPos = Vector3.zero;
	
	private static ThunderEffect instance;
	private Transform _thisTransform;
	
	void Awake()
	{
		instance = this;
		_thisTransform=transform;
	}
	
	public static ThunderEffect Instance{
		get { 
		    return instance; 
		}
	}
	
	public void creatLight(Vector3 targetPos)
	{
		float distance = Vector3.Distance(Spawner.instance.typeBombPos, targetPos);
		// At speed 10, a target 5 units away gives a moveTime of 0.5 s.
		moveTime = distance/speed;
		GameObject go = Instance.lightEffect(Spawner.instance.typeBombPos);
		if(go == null)
		{
			return;
		}
		Sequence s = DOTween.Sequence();
		s.Append(go.transform.DOMove(targetPos, moveTime, false));
		
		missEffect(targetPos);
	}
	
	
	private void missEffect(Vector3 pos)
	{
		GameObject go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(missLight, pos, Quaternion.identity);
		Destroyer des = go.transform.GetComponent<Destroyer>();
		// Set 1 s above moveTime, so 1.5 when moveTime is 0.5. activeTime gets moveTime, and the
		// contain child starts hidden.
		des.awakeDestroyDelay = 1f + moveTime;
		go.GetComponent<ActiveGameObject>().activeTime = moveTime;
		GameObject go1=go.transform.FindChild("contain").gameObject;
		go1.SetActive(false);
		
		if(go != null)
		{
			go.transform.parent = _thisTransform;
			go.SetActive(true);
		}
	}
	
	public GameObject lightEffect(Vector3 pos)
	{
		GameObject go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(light, pos, Quaternion.identity);

		if(go != null)
		{
			Destroyer des = go.transform.GetComponent<Destroyer>();
			// Matches the bolt's travel time.
			des.awakeDestroyDelay = moveTime;
		
		
			ResourceManager.recycleDestroyer(go);
			go.transform.parent = _thisTransform;
			go.SetActive(true);
			return go;
		}
		
		return null;
	}
}
