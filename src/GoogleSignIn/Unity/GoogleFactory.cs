/*
 * Lazily creates one shared GameObject named UnityGoogleLoginSDKPlugin and hands out MonoBehaviour
 * components on it, either reusing one already attached or adding a new one.
 */
using UnityEngine;

namespace GoogleSignIn.Unity
{
	class GoogleFactory
	{
		public const string GameObjectName = "UnityGoogleLoginSDKPlugin";

		static GameObject googleGameObject = null;

		static GameObject GoogleGameObject
		{
			get
			{
				if (googleGameObject == null)
				{
					googleGameObject = new GameObject(GameObjectName);
				}

				return googleGameObject;
			}
		}

		/// <summary>
		/// 获得对象的组件 如果没有获得就添加一个
		/// </summary>
		public static T GetComponent<T>() where T : MonoBehaviour
		{

			GameObject go = GoogleGameObject;

			T component = go.GetComponent<T>();

			if (component == null)
			{ // 没有就添加一个 然后返回
				component = go.AddComponent<T>();
			}

			return component;
		}

		/// <summary>
		/// 添加执行脚本
		/// </summary>
		public static T AddComponent<T>() where T : MonoBehaviour
		{
			// Unlike GetComponent<T>, this adds another instance even when T is already attached
			// to the shared object.
			return GoogleGameObject.AddComponent<T>();
		}
	}
}
