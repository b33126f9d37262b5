/*
 * Runs once at startup and opens MainView through SEnterScene, logging instead if injection left
 * the signal null.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class StartCommand:Command
{
	[Inject]
	public SEnterScene enterScene_signal{get;set;}
	public override void Execute()
	{
		if (enterScene_signal != null) {
			enterScene_signal.Dispatch (EScene.MainView);
		} else {
			Debug.Log ("enterScene_signal -> NULL");
		}
	}
}
