/*
 * Base for UI panels: at init it wires every child button, including inactive ones, to play the
 * button sound and pass the button's name to clickAction. Disabling the object runs OnClose.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine.UI;

public class BaseView : View
{
	public Action<string> clickAction;
	public Action<Hashtable> onOpenAction;
	public Action onCloseAction;
	public Hashtable data;
	
	private Button[] btns;
	
	public virtual void OnInit()
	{
		AddBtnListener ();
	}
	
	public virtual void OnOpen(Hashtable data)
	{
	}

	public virtual void OnClose()
	{
	}
	void OnDisable()
	{
		OnClose ();
	}
	
	void AddBtnListener()
	{
		
		btns = GetComponentsInChildren<Button>(true);
		foreach (var btn in btns){
			btn.onClick.AddListener(() => {
				AudioMgr.instance.PlaySound(AudioMgr.instance.ButtonClip);
				// Mediators tell buttons apart by GameObject name, for example "video_btn".
				Click(btn.name);
			});
		}
	}
	
	void Click(string btnName)
	{
		if (clickAction != null) {

			clickAction (btnName);
		}
	}
}
