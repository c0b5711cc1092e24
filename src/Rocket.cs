/*
 * Moves as a projectile that turns into a net when it hits a fish or property, and turns when it
 * hits a wall. OnExplode spawns the net prefab at the rocket's pose and copies the shooter data
 * onto it before calling NetTrigger.
 */
using UnityEngine;
using DG.Tweening;


public class Rocket : MonoBehaviour
{
    public GameObject net = null;
    public GameObject Gun = null;
    public int seatNo;
    public bool isRobot = false;
    public int bulletID;
    public uint playerUIN = 0;
    private Transform _thisTransform = null;

    void Awake() { _thisTransform = transform; } 
    void Start()
    {
       
    }

    void OnExplode()
    {
        // If the pool returns null, no net is spawned and no sound plays.
        GameObject newBullet = ResourceManager.instance.getObjectBypreb(net, _thisTransform.position, _thisTransform.rotation);
        if (newBullet == null)
            return;
        // The net gets the same parent as the rocket, so it appears in the same space.
        newBullet.transform.parent = _thisTransform.parent;
        gameObject.GetComponent<UIPlaySoundController>().Play();

        newBullet.SetActive(true);
        Net netObject = newBullet.GetComponent<Net>();
        if (netObject != null)
        {
            netObject.bulletID = bulletID;
            netObject.Gun = this.Gun;
            netObject.seatNo = this.seatNo;
            netObject.isRobot = this.isRobot;
            netObject.playerUIN = this.playerUIN;
            netObject.NetTrigger();

        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject hit_go = collision.gameObject;
        Vector3 nowAngle = _thisTransform.localEulerAngles;
		try{
			if (hit_go.CompareTag("Fish")||hit_go.CompareTag("Property")) {
				OnExplode();
				// The rocket goes back to the pool with zero delay, right after its net is
				// spawned.
				ResourceManager.recycle(this.gameObject,0f);
			} 
		}catch{
			Debug.Log("not font");
		}
        //射在上墙
		if (hit_go.CompareTag("Border_Top"))
        {
            // Top-wall bounce: z=30 becomes -210, which is the same heading as 150, so the angle
            // is mirrored about the horizontal.
            nowAngle.z = -(180f + nowAngle.z);
      
			// A zero duration makes the new rotation apply at once.
			_thisTransform.DORotate(nowAngle,0);
        }
        else if (hit_go.CompareTag("Border_Left"))
        {
            // Left-wall bounce negates the angle, so z=30 becomes -30.
            nowAngle.z = - nowAngle.z;

			_thisTransform.DORotate(nowAngle,0);
        }

    }

}
