/*
 * Manages the one active scene and a stack of alerts under the Canvas. Panels come from QPool by
 * name or are loaded from Resources and instantiated, and hiding returns them to the pool. Scenes
 * swap instantly, while alerts scale in and out.
 */
using UnityEngine;
using DG.Tweening;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;


public class PanelView : View
{
	GameObject scene;
	
	GameObject alert;
	
	Transform canvas;

	const string ScenePath = "Panel/Scene/";

	const string AlertPath = "Panel/Alert/";

    GameObject panel;

	Stack<GameObject> alertStack = new Stack<GameObject>(); 
	
	//初始化
	public void OnInit()
	{
		// OnInit must run before any Show call, since panels are parented to this Canvas.
		canvas = GameObject.Find ("Canvas").transform;
	}

	public void OpenScene(EScene sceneName,Hashtable data)
	{
		if(null != scene)
			Hide (scene, EPanelType.None);
		// Freshly instantiated panels take the enum name, which Hide later uses as the pool key.
		scene = CreatePanel (sceneName.ToString (), Util.Cat(new string[]{ScenePath,sceneName.ToString()}));
		Show (scene, EPanelType.None);
		scene.GetComponent<BaseView> ().OnOpen (data);
	}
	public void OpenAlert(EAlert alertName,Hashtable data)
	{
		alert = CreatePanel (alertName.ToString (),Util.Cat(new string[]{AlertPath,alertName.ToString()}));
		alertStack.Push (alert);
		Show (alert, EPanelType.DoScale);
		alert.GetComponent<BaseView> ().OnOpen (data);
	}

	public void CloseAlert(){
		alert = alertStack.Pop ();
		if (null == alert)
			return;
		Hide (alert, EPanelType.DoScale);
	}
	
	GameObject CreatePanel(string panelName,string url)
	{
		panel = QPool.instance.Get (panelName);
		if (null == panel) {
			panel = GameObject.Instantiate (Resources.Load (url) as GameObject);
			panel.name = panelName;
		}
		return panel;
	}
	
	void Show(GameObject panel,EPanelType type)
	{
		panel.SetActive (true);
		switch (type) {
		case EPanelType.None:
			panel.transform.SetParentAndNormalize (canvas);
			break;
		
		case EPanelType.DoScale:
			panel.SetActive (true);
			// Alerts start at zero size and grow to full scale over 0.2 seconds.
			panel.transform.SetParentAndZeroSize (canvas);
			panel.transform.DOScale (Vector3.one, 0.2f);
			break;
		}
	}
	
	void Hide(GameObject panel,EPanelType type)
	{
		switch (type) {
		case EPanelType.None:
			QPool.instance.To (panel, panel.name);
			break;
		
		case EPanelType.DoScale:
			// The panel goes back to the pool only once the 0.15-second shrink finishes.
			panel.transform.DOScale (Vector3.zero, 0.15f).OnComplete (delegate() {
				QPool.instance.To (panel, panel.name);
			});
			break;
		}
	}
}
