/*
 * Spawns pooled coins that fly to a target, and a gift particle, all parented under this object
 * and reached through the static instance set in Awake. Each coin overload makes five coins spread
 * along x and scales them by 100. It then runs a DOTween sequence that waits 0.3 s and moves each
 * coin to its target over 0.8 s. The overloads differ only in where the coins start and end:
 * beside a given source or near the world origin, heading to a given transform or to the hall
 * window's gold display.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GoldEffect : MonoBehaviour
{
	public static GoldEffect instance;

	public GameObject coin;
	public GameObject giftParticle;
    private Transform targetPos;
	private Transform _thisTransform;
	public Transform giftGoldEffectParent;
    public List<GameObject> goldList = new List<GameObject>();
    void Awake()
    {
        instance = this;
        _thisTransform = transform;
    }

    public void playGoldEffect(Transform from, Transform to)
    {
        if (coin != null)
        {
            Vector3 temp = new Vector3(0.15f, 0f, 0f);
            
            GameObject go = null;

            int len = 5;

            for (int i = 0; i < len; i++)
            {
                // With len 5, integer len/2 is 2, so the offsets run from -1 to 3. The coins
                // therefore sit at -0.15, 0, 0.15, 0.30 and 0.45 along x from the source.
                go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(coin, from.position + (i-len/2+1)*temp, Quaternion.identity);
                
                // Assigning parent keeps the world position just chosen, so the coin stays at its
                // spawn point.
                go.transform.parent = _thisTransform;
                go.transform.localScale = new Vector3(100, 100, 100);
                
                ResourceManager.recycleDestroyer(go);
                go.SetActive(true);

                Sequence s1 = DOTween.Sequence();
				s1.PrependInterval(0.3f);
                s1.Append(go.transform.DOMove(to.position, 0.8f, false));
            }
        }
    }

    public void playGoldEffect(Transform to)
    {
        if (coin != null)
        {
            Vector3 temp = new Vector3(0.15f, 0f, 0f);

            GameObject go = null;

            int len = 5;

            for (int i = 0; i < len; i++)
            {
                // No source transform here, so the offsets are taken from the world origin.
                go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(coin, (i - len / 2 + 1) * temp, Quaternion.identity);

                go.transform.parent = _thisTransform;
                go.transform.localScale = new Vector3(100, 100, 100);
                
                ResourceManager.recycleDestroyer(go);
                go.SetActive(true);

                Sequence s1 = DOTween.Sequence();
                s1.Append(go.transform.DOMove(to.position, 0.8f, false));
				// PrependInterval after Append still puts the 0.3 s wait before the move, so the
				// timing matches the other overloads.
				s1.PrependInterval(0.3f);
            }
        }
    }

    public void playGoldEffect()
    {
        if (coin != null)
        {
            Vector3 temp = new Vector3(0.15f, 0f, 0f);

            GameObject go = null;

            int len = 5;
            
            // Read once before the loop. Each DOMove captures the position when it is created, so
            // the coins do not follow later moves of the display.
            Transform goldT = HallWindow.Instance.goldTransform;

            for (int i = 0; i < len; i++)
            {
                go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(coin, (i - len / 2 + 1) * temp, Quaternion.identity);
                
                go.transform.parent = _thisTransform;
                go.transform.localScale = new Vector3(100, 100, 100);
                
                ResourceManager.recycleDestroyer(go);
                go.SetActive(true);

                Sequence s1 = DOTween.Sequence();
				s1.PrependInterval(0.3f);
                s1.Append(go.transform.DOMove(goldT.position, 0.8f, false));
            }
        }
    }


    public void playGiftEffect()
    {
        if (giftParticle != null)
        {
            // Spawned at the world origin with unit scale, unlike the coins.
            GameObject go = (GameObject)Singleton<ResourceManager>.instance.getObjectBypreb(giftParticle, Vector3.zero, Quaternion.identity);
            
            go.transform.parent = _thisTransform;
            go.transform.localScale = new Vector3(1, 1, 1);
            
            ResourceManager.recycleDestroyer(go);
            go.SetActive(true);
        }
    }

}
