using UnityEngine;
using System.Collections;
using System.Linq;
using System.Text;

/// <summary>
/// 工具方法类
/// </summary>
public class Util {

	static StringBuilder sb;

	/// <summary>
	/// 字符串方法封装
	/// </summary>
	/// <returns>The cat.</returns>
	/// <param name="str">String.</param>
	public static string Cat(params string[] str){

		// A new builder is made on each call. Calling with no arguments returns an empty string.
		sb = new StringBuilder ();

		for (int i = 0; i < str.Length;i++) {

			sb.Append(str[i]);
		}

		return sb.ToString ();
	}

	/// <summary>
	/// Int转Bool（1，0之外的数一律转成true，即表示没能转换成功）
	/// </summary>
	/// <returns><c>true</c>, if bool was gotten, <c>false</c> otherwise.</returns>
	/// <param name="val">If set to <c>true</c> value.</param>
	public static bool GetBool(int val) {
		// Any non-zero value gives true, not only 1.
		if (val == 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Bool转int
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="val">If set to <c>true</c> value.</param>
	public static int GetInt(bool val) {

		if (val) {
			return 1;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Shared by every NewHash call.
	/// </summary>
	static Hashtable hashTable = new Hashtable();

	/// <summary>
	/// Hashtable方法封装
	/// </summary>
	/// <returns>The hash.</returns>
	/// <param name="data"><example>转化为 
	/// Hashtable hashTable = new Hashtable();  
	/// hashTable.Add( "key1",  value1);                   
	/// hashTable.Add( "key2",  value2) 
	/// </example></param>
	public static Hashtable NewHash(params object[] data){

		// Returns the same Hashtable each time and clears it first, so a previous result is
		// overwritten by the next call.
		hashTable.Clear ();

		// Arguments are taken as key, value pairs. An odd last item is ignored, and a repeated key
		// throws.
		for (int i = 0; i < data.Length/2; i++) {

			hashTable.Add (data[2*i], data[2*i+1]);
		}
		return hashTable;		
	}

	/// <summary>
	/// 获取虚拟世界
	/// </summary>
	/// <returns>The game world.</returns>
	public static Transform GetGameWorld(){

		// GameObject.Find only finds active objects. If none is found, accessing .transform
		// throws.
		return GameObject.Find ("World/GameActor").transform;
	}

	/// <summary>
	/// 获取随机数
	/// </summary>
	/// <returns>The random number.</returns>
	public static int GetRand(){

        // The upper bound is exclusive for ints, so this gives 0 to 10000.
        return UnityEngine.Random.Range(0, 10001);
	}

	/// <summary>
	/// 获取随机的正负号
	/// </summary>
	/// <returns>The sign.</returns>
	public static int GetSign(){

		// Range(0, 2) gives 0 or 1, which maps to -1 or 1.
		return UnityEngine.Random.Range (0, 2) * 2 - 1;
	}

}
