/*
 * Relays the scene and alert signals to PanelView, first gathering each panel's opening data from
 * the proxies. Listeners are added on register and removed on remove, so the view only reacts
 * while the mediator is registered.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;

public class PanelMediator:Mediator
{
	[Inject]
	public PanelView v{get;set;}

	public override void OnRegister()
	{
		v.OnInit ();
		AddListener ();
	}

	public override void OnRemove()
	{
		RemoveListener ();
	}

	[Inject]
	public SEnterScene enterScene_signal{get;set;}

	[Inject]
	public SOpenAlert openAlert_signal{ get; set; }

	[Inject]
	public SCloseAlert closeAlert_signal{ get; set; }

	void AddListener()
	{
		enterScene_signal.AddListener (OnEnterScene);
		openAlert_signal.AddListener (OnOpenAlert);
		closeAlert_signal.AddListener (OnCloseAlert);
	}
	void RemoveListener()
	{
		enterScene_signal.RemoveListener (OnEnterScene);
		openAlert_signal.RemoveListener (OnOpenAlert);
		closeAlert_signal.RemoveListener (OnCloseAlert);
	}
	void OnEnterScene(EScene sceneName)
	{
		v.OpenScene (sceneName,PreLoadSceneData (sceneName));
	}

	void OnOpenAlert(EAlert alertName)
	{
		v.OpenAlert (alertName, PreLoadAlertData(alertName));
	}
	void OnCloseAlert()
	{
		v.CloseAlert ();
	}

	[Inject]
	public InfoProxy infoProxy{get;set;}

	[Inject]
	public AudioProxy audioProxy{get;set;}
	[Inject]
	public SkinProxy skinProxy{get;set;}

	Hashtable PreLoadSceneData(EScene sceneName)
	{
		// Matches on the enum's name. Each Hashtable is built from alternating key and value
		// entries, and any scene not listed opens with null data.
		switch (sceneName.ToString()) {
		case "MainView":
			return Util.NewHash(new object[]{"InfoVO",infoProxy.GetInfoVO(),"AudioVO",audioProxy.GetAudioVO(),"UseRole",skinProxy.GetUseRole()});
		case "SkinView":
			// SkinView gets a null SkinVO entry alongside the star count, the two line values and
			// the role list.
			return Util.NewHash (new object[]{"SkinVO",null,"Star",infoProxy.GetStar(),"StarLine",skinProxy.GetStarLine(),"BestLine",skinProxy.GetBestLine(),"Roles",skinProxy.GetAllRole() });
		case "GameView":
			return Util.NewHash (new object[]{ "UseRole",skinProxy.GetUseRole() });
		default:
			return null;
		}
	}
	Hashtable PreLoadAlertData(EAlert alertName)
	{
		switch (alertName.ToString()) {
		case "SettingView":
			return Util.NewHash(new object[]{"AudioVO",audioProxy.GetAudioVO()});
		case "EndView":
			// EndView receives the stored best score and the current stamina.
			return Util.NewHash(new object[]{"Best",infoProxy.GetBest(),"tili",infoProxy.GetTili()});
		default:
			return null;
		}
	}
}
