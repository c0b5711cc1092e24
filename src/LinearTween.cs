/*
 * Moves GameObjects in local space at constant speed from their position at start to a target over
 * a duration in real seconds, from one OnUpdate registered with UpdateManager on first use. Each
 * LinearTweenObj keeps its start, target and offset; on finishing it snaps to the target,
 * optionally leaves the list, and calls its callback with arg.
 */
using UnityEngine;
using SCUpdate;
using System;
using ScScripts.Common;

[SLua.CustomLuaClass]
public static class LinearTween {

	[SLua.CustomLuaClass]
	public class LinearTweenObj
	{
		public System.Action<object> argsCall;
		public GameObject target;
		public float time;
		public float duration;
		public Vector3 sPos = Vector3.zero;
		public Vector3 tPos = Vector3.zero;
		public Vector3 rPos = Vector3.zero;
		public object arg;
		public bool isRemove;
		public bool isComplete;
	}

	private static bool isInit = false;
	private static BetterList<LinearTweenObj> calls = new BetterList<LinearTweenObj>();

	private static void init()
	{
		if(!isInit)
		{
			isInit = true;
			SCUpdate.UpdateManager.AddUpdate(null,0,OnUpdate);
		}
	}

	/// <param name="obj">对象 </param>
	/// <param name="tPos">最终位置</param>
	/// <param name="duration">时间</param>
	/// <param name="argsCall">调用方法.</param>
	/// <param name="arg">方法参数.</param>
	/// <param name="isRemove">是否自动删除</param>
	public static LinearTweenObj LocalMove(LinearTweenObj tweenObj,GameObject obj,Vector3 tPos, float duration,Action<object>argsCall,object arg,bool isRemove = true)
	{
		init();

		if(tweenObj == null)
		{
			tweenObj = new LinearTweenObj();
		}
		tweenObj.argsCall = argsCall;
        tweenObj.target = obj;
		tweenObj.sPos = obj.transform.localPosition;
		tweenObj.tPos = tPos;
		// rPos holds the full offset, so each tick only scales it by the progress rate.
		tweenObj.rPos = tPos - tweenObj.sPos;
		tweenObj.duration = duration;
		tweenObj.time = Time.realtimeSinceStartup + duration;
		tweenObj.isRemove = isRemove;
		tweenObj.isComplete = false;
		tweenObj.arg = arg;
		// Passing an existing tween restarts it in place; this check keeps it from being listed
		// twice.
		if(calls.IndexOf(tweenObj) == -1)
        	calls.Add(tweenObj);
		return tweenObj;
	}

	public static LinearTweenObj LocalMove(GameObject obj,Vector3 tPos, float duration,Action<object>argsCall,object arg,bool isRemove)
	{
		return LocalMove(null,obj,tPos,duration,argsCall,arg,isRemove);
	}
	public static LinearTweenObj LocalMove(GameObject obj,Vector3 tPos, float duration,Action<object>argsCall,bool isRemove)
	{
		return LocalMove(null,obj,tPos,duration,argsCall,null,isRemove);
	}

	public static LinearTweenObj LocalMove(LinearTweenObj tweenObj,GameObject obj,Vector3 tPos, float duration,Action<object>argsCall,bool isRemove)
	{
		return LocalMove(tweenObj,obj,tPos,duration,argsCall,null,isRemove);
	}
	
	#region OnUpdate
	private static void OnUpdate()
	{
		if(calls.size != 0)
		{
			for(int i = 0;i < calls.size;i ++)
			{        
				var c = calls[i];
				if(c.isComplete)
				{
					continue ;	
				}
				
				var obj = c.target;
                // Tweens whose target was destroyed stay listed but are skipped.
                if (obj == null)
                {
                    continue;
                }
				if(Time.realtimeSinceStartup < c.time)
				{
					// rate goes from 0 to 1: with duration 2, at 0.5 s in it is 1 - 1.5/2 = 0.25,
					// placing the object a quarter of the way along rPos.
					var rate = (1f -(c.time - Time.realtimeSinceStartup)/c.duration);
					var p = new Vector3(c.rPos.x * rate,c.rPos.y*rate,c.rPos.z*rate) + c.sPos;

                    obj.transform.localPosition = p;
				}
				else
				{
					obj.transform.localPosition = c.tPos;
					if(c.isRemove)
					{
						// Removal happens before the callback, so the callback can restart the
						// same tween through LocalMove.
						Remove(c);
					}
					c.isComplete = true;
						
					if(c.argsCall != null)
						c.argsCall(c.arg);
					
					// Stepping back makes the next pass read slot i again: the item shifted there
					// after removal, or this same finished tween, which is then skipped as
					// complete.
					i--;
				}
			}
		}
	}
	#endregion
	public static void ClearAll()
	{
		calls.Clear();
	}
    public static void Remove(LinearTweenObj call)
	{
		if (calls != null)
		{
			var index = calls.IndexOf(call);
			if(index != -1)
			{
				calls.RemoveAt(index);
			}
		}
	}
}
