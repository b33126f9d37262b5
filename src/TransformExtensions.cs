/*
 * Extension methods on Transform. They build a hierarchy path, reparent with reset local values,
 * or set or add to one component of world position, local position, local Euler angles or local
 * scale. Each setter copies the whole vector into one shared static Vector3, changes one component
 * and writes it back. This is needed because Unity returns these vectors by value, so a component
 * cannot be assigned in place.
 */
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// Walks up the parents and prepends each name: a child "Arm" under "Body" under the root
	/// "Player" gives /Player/Body/Arm.
	/// </summary>
	public static string GetFullHierarchyPath(this Transform transform)
	{
		string path = "/" + transform.name;

		while (transform.parent != null)
		{
			transform = transform.parent;
			path = "/" + transform.name + path;
		}

		return path;
	}

	/// <summary>
	/// Reparents, then resets local position, rotation and scale, so the object sits at the
	/// parent's origin with the parent's orientation and size whatever world placement SetParent
	/// kept.
	/// </summary>
	public static void SetParentAndNormalize(this Transform t, Transform parent)
	{
		t.SetParent(parent);
		t.localPosition = Vector3.zero;
		t.localEulerAngles = Vector3.zero;
		t.localScale = Vector3.one;
	}

	/// <summary>
	/// Same reset as SetParentAndNormalize except that local scale becomes zero, which leaves the
	/// object collapsed to no size until something scales it up.
	/// </summary>
	public static void SetParentAndZeroSize(this Transform t, Transform parent)
	{
		t.SetParent(parent);
		t.localPosition = Vector3.zero;
		t.localEulerAngles = Vector3.zero;
		t.localScale = Vector3.zero;
	}

	/// <summary>
	/// Scratch vector reused by every method here; it carries nothing from one call to the next.
	/// </summary>
	static Vector3 tempPos= Vector3.zero;

	public static void PosX(this Transform t, float x)
	{
		tempPos = t.position;
		tempPos.x = x;

		t.position = tempPos;
	}

	public static void PosY (this Transform t, float y)
	{
		tempPos = t.position;
		tempPos.y = y;
		t.position = tempPos;
	}

	public static void PosZ (this Transform t, float z)
	{
		tempPos = t.position;
		tempPos.z = z;
		t.position = tempPos;
	}

	/// <summary>
	/// Adds to world x: AddPosX(2) on a transform at (1,0,0) moves it to (3,0,0).
	/// </summary>
	public static void AddPosX(this Transform t, float val)
	{
		tempPos = t.position;
		tempPos.x += val;
		t.position = tempPos;
	}
	public static void AddPosY(this Transform t, float val)
	{
		tempPos = t.position;
		tempPos.y += val;
		t.position = tempPos;
	}

	public static void AddPosZ(this Transform t, float val)
	{
		tempPos = t.position;
		tempPos.z += val;
		t.position = tempPos;
	}

	public static void LocalPosX(this Transform t, float x)
	{
		tempPos = t.localPosition;
		tempPos.x = x;
		
		t.localPosition = tempPos;
	}
	
	public static void LocalPosY (this Transform t, float y)
	{
		tempPos = t.localPosition;
		tempPos.y = y;
		t.localPosition = tempPos;
	}
	
	public static void LocalPosZ (this Transform t, float z)
	{
		tempPos = t.localPosition;
		tempPos.z = z;
		t.localPosition = tempPos;
	}
	
	/// <summary>
	/// Shifts local x only; QList moves its carousel items this way by twice the pointer delta.
	/// </summary>
	public static void AddLocalPosX(this Transform t, float x)
	{
		tempPos = t.localPosition;
		tempPos.x += x;
		t.localPosition = tempPos;
	}
	public static void AddLocalPosY(this Transform t, float y)
	{
		tempPos = t.localPosition;
		tempPos.y += y;
		t.localPosition = tempPos;
	}
	
	public static void AddLocalPosZ(this Transform t, float z)
	{
		tempPos = t.localPosition;
		tempPos.z += z;
		t.localPosition = tempPos;
	}

	/// <summary>
	/// Sets one local Euler angle and keeps the other two as Unity currently reports them, which it
	/// gives back in the 0 to 360 range.
	/// </summary>
	public static void RotX(this Transform t, float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.x = angle;
		t.transform.localEulerAngles = tempPos;
	}

	public static void RotY(this Transform t, float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.y = angle;
		t.transform.localEulerAngles = tempPos;
	}

	public static void RotZ(this Transform t, float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.z = angle;
		t.transform.localEulerAngles = tempPos;
	}

	public static void AddRotX(this Transform t, float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.x += angle;
		t.transform.localEulerAngles = tempPos;
	}
	
	public static void AddRotY (this Transform t, float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.y += angle;
		t.transform.localEulerAngles = tempPos;
	}

	public static void AddRotZ (this Transform t,  float angle)
	{
		tempPos = t.transform.localEulerAngles;
		tempPos.z += angle;
		t.transform.localEulerAngles = tempPos;
	}

	/// <summary>
	/// The scale methods change local scale, relative to the parent, not world scale.
	/// </summary>
	public static void ScaleX(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.x = val;
		t.localScale = tempPos;
	}
	public static void ScaleY(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.y = val;
		t.localScale = tempPos;
	}
	public static void ScaleZ(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.z = val;
		t.localScale = tempPos;
	}
	public static void AddScaleX(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.x += val;
		t.localScale = tempPos;
	}
	public static void AddScaleY(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.y += val;
		t.localScale = tempPos;
	}
	public static void AddScaleZ(this Transform t, float val)
	{
		tempPos = t.localScale;
		tempPos.z += val;
		t.localScale = tempPos;
	}
}
