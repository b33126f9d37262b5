/*
 * Full-screen image effect that passes cutVal to its shader and samples a downscaled copy of the
 * frame; pressing D turns it off.
 */
using UnityEngine;

public class ScreenFade : PostEffectsBase {

	public Shader curShader;
	private Material curMaterial;
	public Material material{  
		get{
			curMaterial = CheckShaderAndCreateMaterial(curShader, curMaterial);
			return curMaterial;
		}
	}

	[Range(0.0f, 1.0f)]
	public float cutVal = 0.0f;       
	[Range(1.0f, 8.0f)]
	public int downSample = 2;  
	void Update () {
		if (Input.GetKeyDown (KeyCode.S)) {
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			GetComponent<ScreenFade> ().enabled = false;
		}
	}
	void OnRenderImage (RenderTexture src, RenderTexture dest) {
		if (material != null) {  
			material.SetFloat("_CutVal",cutVal);
			// Integer division: a 1920x1080 frame with downSample 2 gives a 960x540 buffer,
			// sampled bilinearly.
			int renderWidth = src.width / downSample;  
			int renderHeight = src.height / downSample;  
			RenderTexture buffer = RenderTexture.GetTemporary(renderWidth, renderHeight, 0);  
			buffer.filterMode = FilterMode.Bilinear;
			Graphics.Blit(src, buffer);
			material.SetTexture("_MainTex", buffer);
			Graphics.Blit(src, dest, material);  
			RenderTexture.ReleaseTemporary(buffer);  
		} else {
			// Without a usable material the frame is copied through unchanged.
			Graphics.Blit(src, dest);
		}
	}
}
