/*
 * Sweeps a trigger wall across the play area at a wave change. Awake sets the end points
 * border_offset beyond the left-top and right-bottom markers on x, then parks the wall on the
 * right with its collider off. ChangeScene plays a sound, enables the collider and moves the wall
 * linearly left over 5 s. Its oncomplete callback, OnChangeEnd, returns the wall to the right.
 * Fish- or Property-tagged objects it touches are recycled and removed from the spawner's map.
 */
using UnityEngine;
using DG.Tweening;

public class WaveChangeScene : MonoBehaviour {
	private Vector3 pos_right = new Vector3(13, 0, 0);
	private Vector3 pos_left = new Vector3(-13, 0, 0);
	private BoxCollider2D col;
	private static WaveChangeScene instance;
	public Transform point_rightButtom;
	public Transform point_leftTop;
	public float border_offset = 3f;
	
	
	
	
	public static WaveChangeScene Instance{
		get { 
		    return instance; 
		}
	}

	void Awake()
	{
		instance = this;
		col=GetComponent<BoxCollider2D>();
		
		// These replace the default positions, so a marker at x -10 with offset 3 gives pos_left
		// at -13.
		pos_left = new Vector3(point_leftTop.localPosition.x-border_offset, 0, 0);
		pos_right = new Vector3(point_rightButtom.localPosition.x+border_offset, 0, 0);
		
		MonoBehaviour.print("== pos_left  ===  "+pos_left + "  ======  pos_right  ===   " + pos_right);
		MonoBehaviour.print("===  point_leftTop  ====   "+point_leftTop.localPosition + "  === point_rightButtom  ====   " + point_rightButtom.localPosition);
		
		OnChangeEnd();
		
		
	}

	void OnTriggerEnter2D(Collider2D collision)
    {
		GameObject fish=collision.gameObject;
		if(fish.CompareTag("Fish") || fish.CompareTag("Property"))
		{
			MonoBehaviour.print("=======  OnTriggerEnter2D  ========   "+fish.name);
			
			ResourceManager.recycle(fish, 0f);
			
			Spawner.instance.FishRemoveFromMap(fish);
		}
		
		
		
	}
	
	void OnChangeEnd()
	{
		col.enabled = false;
		gameObject.transform.localPosition = pos_right;
	}
	
	
	public void ChangeScene()
	{
		UIPlaySoundController newSoundPlayer = gameObject.GetComponent<UIPlaySoundController>();
        newSoundPlayer.Play();
	
		col.enabled = true;
		
		iTween.MoveTo(gameObject, iTween.Hash("position",pos_left,"islocal",true,"time",5f, "oncomplete", "OnChangeEnd", "easetype", iTween.EaseType.linear));
	}
}
