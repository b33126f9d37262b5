using UnityEngine;

public class BgMover : MonoBehaviour {
	/// <summary>
	/// Static so other scripts can start the scroll; Start resets it so each scene begins still.
	/// </summary>
	public static bool isBgMove = false;
	public Transform[] bgs;
	// Use this for initialization
	void Start () {
		isBgMove = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isBgMove)
			return;
		for (int i = 0; i < bgs.Length; i++) {
			bgs [i].Translate (Vector2.left * 3 * Time.deltaTime);
		}
		for (int i = 0; i < bgs.Length; i++) {
			// A piece past local x -16 wraps to 17.
			if (bgs [i].transform.localPosition.x < -16) {
				bgs [i].transform.LocalPosX (17f);
			}
		}
	}
}
