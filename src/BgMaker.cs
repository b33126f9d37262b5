/*
 * Scrolls two background transforms left at 5 units per second, calling PosX(50) on either one
 * once its x falls below -15 so the pair keeps repeating.
 */
using UnityEngine;

public class BgMaker : MonoBehaviour {
    public Transform bg0;
    public Transform bg1;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        bg0.transform.Translate(Vector2.left * Time.deltaTime*5);
        bg1.transform.Translate(Vector2.left * Time.deltaTime * 5);
        if (bg0.transform.position.x < -15)
        {
            bg0.transform.PosX(50);
        }
        if (bg1.transform.position.x < -15)
        {
            bg1.transform.PosX(50);
        }
	}
}
