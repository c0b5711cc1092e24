/*
 * Schedules callbacks to run after a number of update ticks or after a span of real time, all
 * driven by one OnUpdate that init registers once with UpdateManager. Frame entries wait in calls
 * and timed entries in calltimes, both indexed by id in callsort so remove can cancel them;
 * entries queued from other threads are moved into calls under a lock at the start of each tick.
 * Entries tied to a MonoBehaviour are skipped once it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SCUpdate;
using ScScripts.Common;
using UnityEngine;

[SLua.CustomLuaClass]
public static class FrameDelayCall {

	/// <summary>
	/// 延迟回调类。用于帧，时间的延迟调用。因为使用了静态，所以切换场景后仍然有效
	/// </summary>
	private class CallObj {

		/// <summary>
		/// 延迟回调方法
		/// </summary>
		public System.Action call;

		/// <summary>
		/// 延迟的帧数
		/// </summary>
		public int frame;

		/// <summary>
		///如果不是静态方法，传入所属MonoBehaviour
		/// </summary>
		public bool isMN = false;

		public MonoBehaviour mn;
		public int callid;

		/// <summary>
		/// 脚本方法（用于去重比较）
		/// </summary>
		public LuaInterface.LuaFunction luaCall;
	}

	/// <summary>
	/// 延迟时间回调类
	/// </summary>
	private class CallTimeObj : CallObj {

		/// <summary>
		/// 延迟时间的调用方法，带参数
		/// </summary>
		public System.Action<object> argsCall;

		/// <summary>
		/// 延迟多少时间
		/// </summary>
		public float time;

		/// <summary>
		/// 重复调用的间隔时间
		/// </summary>
		public float delayTime;

		/// <summary>
		/// 延迟时间的调用方法的参数
		/// </summary>
		public object arg;

		/// <summary>
		/// 重复次数
		/// </summary>
		public int repeat = 1;

		/// <summary>
		/// 是否要重复调用
		/// </summary>
		public bool isloop = false;
	}

	private static bool inited = false;
	private static int counter = 0;
	private static BetterList<CallObj> calls = new BetterList<CallObj>();
	private static List<CallObj> threadCalls = new List<CallObj>();
	private static BetterList<CallTimeObj> calltimes = new BetterList<CallTimeObj>();
	private static DictionaryView<int, CallObj> callsort = new DictionaryView<int, CallObj>();
	private static int countid = 0;
	private static int mainThread = 0;
	/// <summary>
	/// Advances countid, wrapping to 1 at int.MaxValue and skipping ids still in callsort, so no
	/// two live entries share an id.
	/// </summary>
	private static int getNewId(CallObj call)
	{
		countid++;
		if(countid >= int.MaxValue)
		{
			countid = 1;
		}

		while(callsort.ContainsKey(countid))
		{
			countid++;
		}
		call.callid = countid;
		callsort.Add(countid,call);
		return countid;
	}
	/// <summary>
	/// threadCalls is left untouched, so entries already queued from other threads still arrive on
	/// the next tick.
	/// </summary>
	public static void ClearAll()
	{
		calltimes.Clear();
		calls.Clear();
		callsort.Clear();
	}

	public static void remove(int callid)
	{
		if(callid > 0 && callsort.ContainsKey(callid))
		{
			var c = callsort[callid];
			callsort.Remove(callid);
			if(c != null)
			{
				if(c.GetType() == typeof(CallTimeObj))
				{
					calltimes.Remove((CallTimeObj)c);
				}
				else
				{
					calls.Remove(c);
				}

			}
		}
	}
	/// <summary>
	/// 初始化方法
	/// </summary>
	public static void init()
	{
		if(!inited)
		{
			// isMainThread compares against the thread that first calls init.
			mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;

			inited = true;
			
			//计时方法
			SCUpdate.UpdateManager.AddUpdate(null,0,OnUpdate);
		}
	}
	
	// 是否是主线程
	public static bool isMainThread()
	{
		if (!inited)
		{
			Debug.LogError("no inited use!!!");
			return false;
		}
			
		return System.Threading.Thread.CurrentThread.ManagedThreadId == mainThread;
	}
	
	/// <summary>
	/// 延迟调用的方法
	/// </summary>
	/// <param name="call">Call.</param>
	/// <param name="delayframes">延迟的帧数</param>
	/// <param name="mn">如果不是静态方法，传入所属MonoBehaviour</param>
	public static int Add(System.Action call,int delayframes,MonoBehaviour mn = null, bool isUnique = false, bool isReplace = false)
	{
		init();
		
		// An entry with the same owner and delegate is reused and its id returned; isReplace also
		// restarts its delay from the current counter.
		if(isUnique)
		{
			int counts = calls.size;
			for(int i = 0; i < counts; i++)
			{
				var one = calls[i];
				if(one.mn == mn && one.call == call)
				{
					if(isReplace)
					{
						one.frame = counter + delayframes;
					}
					return one.callid;
				}
			}
		}
		
		var c = new CallObj();
		c.call = call;
		c.isMN = mn != null;
		c.mn = mn;
		// The due tick is absolute: with counter at 10 and delayframes 2 it runs when OnUpdate
		// raises counter to 12; delays of 0 and 1 both run on the next tick.
		c.frame = counter + delayframes;
		calls.Add (c);

		getNewId(c);
		return c.callid;
	}
	
	/// <summary>
	/// 延迟调用的方法
	/// </summary>
	/// <param name="call">Call.</param>
	/// <param name="delayframes">延迟的帧数</param>
	/// <param name="mn">如果不是静态方法，传入所属MonoBehaviour</param>
	public static int Add(LuaInterface.LuaFunction call,int delayframes,MonoBehaviour mn = null, bool isUnique = false, bool isReplace = false)
	{
		if(isUnique)
		{
			// Matched on luaCall because each scheduled function is wrapped in a new lambda that
			// never equals a later one.
			for(int i = 0; i < calls.size; i++)
			{
				var one = calls[i];
				if(one != null && one.mn == mn && one.luaCall == call)
				{
					if(isReplace)
					{
						one.frame = counter + delayframes;
					}
					return one.callid;
				}
			}
		}
		int id = Add(()=> { call.Call();},delayframes,mn,false,false);
		// Read back through callsort right after Add registers the id.
		callsort[id].luaCall = call;
		return id;
	}

	/// <summary>
	/// 在 AddInThread 方法中，patch不进行多线程支持
	/// </summary>
	/// <param name="call"></param>
	/// <param name="delayframes"></param>
	public static void AddInThread(System.Action call,int delayframes)
	{
		// A zero delay on the main thread runs at once; otherwise the entry gets no id, so remove
		// cannot cancel it.
		if(delayframes == 0 && isMainThread())
		{
			call.Invoke();
			return ;	
		}

		var c = new CallObj();
		c.call = call;
		c.isMN = false;
		c.mn = null;
		c.frame = counter + delayframes;
		lock(threadCalls)
		{
			threadCalls.Add (c);
		}
	}

	/// <summary>
	/// 延迟调用带参数的方法
	/// </summary>
	/// <param name="call">调用方法</param>
	/// <param name="delayTime">延迟时间，秒</param>
	/// <param name="arg">调用方法的参数</param>
	/// <param name="repeat">重复次数</param>
	public static int AddTime(System.Action<System.Object> call,float delayTime,object arg,int repeat = 1)
	{
		init();

		var c = new CallTimeObj();
		c.argsCall = call;
		c.arg = arg;
		c.repeat = repeat;
		c.time = Time.realtimeSinceStartup + delayTime;
		c.delayTime = delayTime;
		// Repeat 0 loops forever; any other count fires at least once and stops when the
		// decremented count reaches 0 or less.
		if(repeat == 0) 
		{
			c.isloop = true;
		}
		calltimes.Add(c);
		getNewId(c);
		return c.callid;
	}

	/// <summary>
	/// 延迟调用一个方法
	/// </summary>
	/// <param name="call">方法</param>
	/// <param name="delayTime">延迟调用时间（秒）</param>
	/// <param name="mn">如果不是静态方法，传入所属MonoBehaviour,一般传this，否则会在mono销毁后也被调用</param>
	/// <param name="isUnique">如果是同一个方法，是否进行替换</param>
	/// <param name="isReplace">如果是替换，是否重置时间</param>
	/// <param name="repeat">重复次数</param>
	public static int AddTime(System.Action call,float delayTime,int repeat = 1,MonoBehaviour mn = null, bool isUnique = false, bool isReplace = false)
	{
		init();

		// Same reuse rule as the frame Add; isReplace restarts the delay from now but keeps the
		// remaining repeat count.
		if(isUnique)
		{
			int counts = calltimes.size;
			for(int i = 0; i < counts; i++)
			{
				var one = calltimes[i];
				if(one.mn == mn && one.call == call)
				{
					if(isReplace)
					{
						one.time = Time.realtimeSinceStartup + delayTime;
					}
					return one.callid;
				}
			}
		}

		var c = new CallTimeObj();
		c.call = call;
		c.isMN = mn != null;
		c.mn = mn;
		c.repeat = repeat;
		c.time = Time.realtimeSinceStartup + delayTime;
		c.delayTime = delayTime;
		if(repeat == 0) 
		{
			c.isloop = true;
		}
		calltimes.Add(c);
		getNewId(c);
		return c.callid;
	}
	
	/// <summary>
	/// 计时方法。
	/// </summary>
	static void OnUpdate()
	{
		// Done under the lock AddInThread uses, so queued entries are checked this same tick.
		lock(threadCalls)
		{
			for(int i = 0; i < threadCalls.Count; i++)
			{
				calls.Add(threadCalls[i]);
			}
			threadCalls.Clear();
		}

		//现有帧方法
		counter ++;
		
		if(calls.size != 0)
		{
			for(int i = 0;i < calls.size;i ++)
			{        
				var c = calls[i];
				if(c == null)
				{
					// Stepping i back keeps the entry shifted into slot i from being skipped.
					calls.RemoveAt(i);
					i--;
					continue;
				}

				if(c.frame <= counter)
				{
					// Removed before the call, so the callback runs with this entry already gone
					// from calls and callsort; an exception is logged without stopping the loop.
					calls.RemoveAt(i);
					callsort.Remove(c.callid);
					// Ownerless entries always run; owned ones run only while Unity's null check
					// on the MonoBehaviour is false.
					if(c.isMN == false || c.mn != null)
					{
						try
						{
							c.call();
                        }
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
					i--;
				}
			}
		}
		
		if(calltimes.size != 0)
		{
			for(int i = 0;i < calltimes.size;i ++)
			{        
				var c = calltimes[i];
				
				// With delayTime 1 and repeat 3 added at time 0, it fires at 1, 2 and 3, leaving
				// the list just before the third run; adding delayTime rather than resetting from
				// now keeps the schedule from drifting.
				if(c.time <= Time.realtimeSinceStartup)
				{
					if(c.isloop == false)
					{
						c.repeat --;
                        if (c.repeat <= 0)
                        {
                            calltimes.RemoveAt(i);
                            callsort.Remove(c.callid);
                            i--;
                        }
                        else
						{
							c.time += c.delayTime;
						}
					}
					else
					{
						c.time += c.delayTime;
					}
                    
					if(c.isMN == false || c.mn != null)
					{
						
						try {
							if(c.argsCall != null)
							{
								c.argsCall(c.arg);
								// After an argument callback's last run, its argument, delegate
								// and owner are cleared.
								if(c.isloop == false && c.repeat <= 0)
								{
									c.arg = null;
									c.argsCall = null;
									c.mn = null;
								}
							}
							else
							{
								c.call();
							}
                        } catch(Exception e) {
                            Debug.LogException(e);
                        }

                    }
				}
			}
		}
	}
	
	/// <summary>
	/// 因为写成方法形式才能让虚拟机做
	/// </summary>
	/// <returns>The seconds.</returns>
	/// <param name="time">Time.</param>
	public static IEnumerator waitForSeconds(float time)
	{
		// Returns an iterator yielding WaitForSeconds, usable as a coroutine step.
		yield return new WaitForSeconds (time);
	}
}
