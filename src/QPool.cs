/*
 * Lazily created singleton object pool keyed by type name. To reparents an object under a shared
 * "Pool" GameObject, deactivates it and pushes it on that name's stack. Get pops the most recently
 * pooled object and reactivates it. It returns null for an unknown name or an empty stack, which
 * leaves creating the object to the caller.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class QPool
{
	public static QPool instance{ 
		get{
			if (_instance == null) {
				_instance = new QPool();

				// The shared parent object is made together with the first instance access, so To
				// can rely on it existing.
				Pool = new GameObject();

				Pool.name = "Pool";
			}

			return _instance;
		}
	}
	//存储池
	static GameObject Pool;
	//单例
	static QPool _instance;
	//对象池表
	Dictionary<string,Stack> poolDic = new Dictionary<string,Stack> ();

	/// <summary>
	/// 进对象池
	/// </summary>
	public void To(GameObject item,string typeName){

		if (!poolDic.ContainsKey (typeName)) {

			poolDic.Add (typeName, new Stack ());
		}

		// 存入栈
		poolDic [typeName].Push (item);

		// 将进入池的对象的父节点设置为 对象池
		item.transform.SetParent (Pool.transform);
		// 将放入池子对象设置为不可用状态
		item.SetActive (false);
	}

	/// <summary>
	/// 出对象池
	/// </summary>
	public GameObject Get(string typeName){
		if (!poolDic.ContainsKey (typeName)) {
			return null;
		}

		GameObject obj = null;

		if(poolDic[typeName].Count > 0)
		{
			// The stack is last in, first out: the object pooled last comes back first, still
			// parented under Pool.
			obj = poolDic[typeName].Pop () as GameObject;

			obj.SetActive (true);

			return obj;
		}

		return null;
	}

	public int GetNum(string typeName){
		if (!poolDic.ContainsKey (typeName)) {
			return 0;
		}

		return poolDic[typeName].Count;
	}
}
