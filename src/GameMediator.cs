/*
 * Connects GameView to the rest of the app. It forwards SClearGame to the view. When the view
 * reports game over, it stops the music, saves this run's waves and stars, then opens the end
 * alert after one second.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;

public class GameMediator:Mediator
{
	[Inject]
	public GameView v{get;set;}
	[Inject]
	public SOpenAlert openAlert_signal{get;set;}
	[Inject]
	public SClearGame clearGame_signal{get;set;}
	[Inject]
    public SChangeTili changeTili_signal { get; set; }
    [Inject]
	public SSaveBest saveBest_signal { get; set; }
    [Inject]
    public SChangeStar changeStar_signal { get; set; }

	public override void OnRegister()
	{
		v.OnInit ();
		AddListener ();
		v.gameover_action+=Gameover;
	}

	public override void OnRemove()
	{
		RemoveListener ();
	}
	void AddListener()
	{
		clearGame_signal.AddListener (v.ClearGame);
	}

	void RemoveListener()
	{
		clearGame_signal.RemoveListener (v.ClearGame);
	}
	IEnumerator GameOverWait()
	{
		yield return new WaitForSeconds (1);
		Debug.Log ("GameOVerIEnumerator");
		openAlert_signal.Dispatch (EAlert.EndView);
	}
	void Gameover()
	{
		AudioMgr.instance.StopMusic ();
		// showedVideo makes the end bookkeeping run at most once per game; a later game-over call
		// only stops the music again.
		if (v.showedVideo == false) {
			v.showedVideo = true;

			AudioMgr.instance.PlaySound (AudioMgr.instance.EndClip);
			// Adds this run's waves to the stored total, e.g. 12 stored plus 5 this run gives 17.
			PlayerPrefs.SetInt ("WaveCnt", PlayerPrefs.GetInt ("WaveCnt", 0) + GameView.wave_cnt);
			saveBest_signal.Dispatch (GameView.wave_cnt);
			changeStar_signal.Dispatch (GameView.star_cnt);
			StartCoroutine (GameOverWait ());
		}


	}
}
