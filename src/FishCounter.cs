/*
 * Counts caught fish and bombs by looking up each type id's record in DataManager. Fish types add
 * to one tally and bomb types to another. Both tallies are zeroed when the component is disabled.
 */
using UnityEngine;


public class FishCounter : MonoBehaviour {

	private static FishCounter instance;
	
	private int[] fishcounter = new int[100];
	private int[] bombcounter = new int[10];
	
	void Awake(){
		instance = this;
	}
	
	void OnDisable()
	{
		CounterClear();
	}
	
	public void CounterClear()
	{
		int len1 = fishcounter.Length;
		for(int i=0; i<len1; i++)
		{
			fishcounter[i] = 0;
		}
		
		int len2 = bombcounter.Length;
		for(int i=0; i<len2; i++)
		{
			bombcounter[i] = 0;
		}
	}
	
	public static FishCounter Instance{
		get { 
		    return instance; 
		}
	}
	
	public void Counter(int typeid)
	{
		FishData wData=Singleton<DataManager>.instance.getFish(typeid);
		if(wData.type == 1 || wData.type == 2)
		{
			// Types 1 and 2 are counted in fishcounter at typeid minus 100, so typeid 105 uses
			// slot 5. A record whose num is not 1 adds num to its source fish's slot instead.
			if(wData.num == 1)
			{
				fishcounter[typeid-100]++;
			}
			else
			{
				fishcounter[wData.source-100]+=wData.num;
			}
		}
		else
		{
			// Every other type is counted in bombcounter at type minus 1, so type 3 uses slot 2.
			bombcounter[wData.type-1]++;
		}
	}
	
	
	public int GetCounterByTypeID(int typeid)
	{
		FishData wData=Singleton<DataManager>.instance.getFish(typeid);
		if(wData.type == 1 || wData.type == 2)
		{
			return fishcounter[typeid-100];
		}
		else
		{
			return bombcounter[wData.type-1];
		}
	}
}
