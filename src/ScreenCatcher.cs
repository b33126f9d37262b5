/*
 * Freezes the screen into a UI image: Fade renders the scene and UI into one texture, shows it as
 * a sprite on capTex and hides the second child of ui. Pressing D triggers it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenCatcher : MonoBehaviour {
	private static ScreenCatcher _instance;
	public static ScreenCatcher instance{
		get{ return _instance;}
	}
	public Camera uiCamera;
	public Camera mainCamera;
	public Image capTex;
	public Transform ui;
	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	public void Fade(){
		Texture2D pic = Capture3(uiCamera,new Rect(0,0, Screen.width, Screen.height));
		capTex.sprite = Sprite.Create(pic,new Rect(0,0,Screen.width,Screen.height),new Vector2(0.5f,0.5f));
		ui.GetChild(1).gameObject.SetActive(false);
	}
	private int val;
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.D)) {
			Fade ();
		}
	}
	/// <summary>
	/// 截取屏幕图片 第四种
	/// </summary>
	/// <returns>返回截图的Texture2D</returns>
	/// <param name="camera">要截图的摄像机</param>
	/// <param name="rect">截图范围</param>
	private RenderTexture rt;
	/// <summary>
	/// The main camera renders first and the given camera second into the same target, so the UI is
	/// layered over the scene; the previous texture is released before a new one replaces it.
	/// </summary>
	Texture2D Capture3(Camera camera, Rect rect){
		if (rt != null)
		{
			rt.Release ();
		}
		rt = new RenderTexture ((int)rect.width, (int)rect.height, 0);
		mainCamera.targetTexture = rt;
		mainCamera.Render ();
		camera.targetTexture = rt; // 设置RT为Camera的渲染目标
		camera.Render ();// 手动渲染Camera
		RenderTexture.active = rt;
		Texture2D tex = new Texture2D ((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		// ReadPixels copies from the active render texture, which is why rt is made active first.
		tex.ReadPixels(rect, 0, 0);// 读取RT到Texture2D
		tex.Apply();

		// 重置相关参数
		camera.targetTexture = null;
		RenderTexture.active = null;

		return tex;
	}
}
