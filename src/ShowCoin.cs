/*
 * Keeps a row of coin-stack displays under coin1. Each new stack first shifts the existing ones
 * sideways via move, then is placed at the origin with a fresh ShowCoinItem animation. release
 * hands every child back through ShowCoinItem.release.
 */
using UnityEngine;

public class ShowCoin : MonoBehaviour {
	
	public bool isRotate;
	public GameObject coin1;
	/// <summary>
	/// Horizontal distance each existing stack slides when a new stack is added.
	/// </summary>
	public float x = 27;
	
	private int offset = 5;
	public void showCoinCol(int score,int rm){
		move();
		// Takes a coin object built from the CoinOverlay prefab from ResourceManager, then resets
		// its parent, scale and position.
		GameObject item = ResourceManager.instance.getObjectBypreb(CoinOverlay.Instance.Coin, 1, 10);
		item.transform.parent = coin1.transform;
		item.transform.localScale = new Vector3(1,1,1);
		
		item.transform.localPosition = new Vector3(0,0,0);
		item.SetActive(true);
		ShowCoinItem tc = item.GetComponent<ShowCoinItem>();
		if(tc == null)
			tc = item.AddComponent<ShowCoinItem>();
		tc.setRotate(isRotate);
		tc.show(score,rm);
	}

	private void move(){
		int count = coin1.transform.childCount;
		// Children are copied into an array first, because a child's move can call release, which
		// hides it and passes it to ResourceManager.recycle.
		GameObject[] items = new GameObject[count];
		for(int i=0; i<count;i++)
			items[i] = coin1.transform.GetChild(i).gameObject;
		for(int i=0; i<count;i++){
			GameObject item =items[i];
			ShowCoinItem sci = item.GetComponent<ShowCoinItem>();
			if(sci != null){
				sci.move(x);
			}
		}
	}

	public void release(){
		// Releases the first child repeatedly, so the loop ends only once each release takes its
		// child out from under coin1.
		while(coin1.transform.childCount > 0){
			GameObject item = coin1.transform.GetChild (0).gameObject;
			ShowCoinItem sci = item.GetComponent<ShowCoinItem>();
			if(sci != null)
				sci.release();
		}
	}

}
