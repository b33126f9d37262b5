/*
 * Drives the watch-video alert. A click on video_btn pauses the countdown and plays a video if one
 * is available. The video's result, or the countdown running out, decides what follows.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class VideoMediator : Mediator{
	[Inject]
	public VideoView v{get;set;}
	[Inject]
	public SOpenAlert openAlert_signal{get;set;}
	[Inject]
	public SCloseAlert closeAlert_signal{get;set;}
	[Inject]
	public SSaveBest saveBest_signal{get;set;}
	[Inject]
	public SChangeStar changeStar_signal { get; set; }
	public override void OnRegister()
	{
		v.OnInit();
		v.clickAction += OnClick;
		v.closeToEndAlert += VideoToEndAlert;
		LORVOTEC.instance.completeVideo += NotCompleteVideo;
	}
	public override void OnRemove()
	{
		v.clickAction -= OnClick;
		v.closeToEndAlert -= VideoToEndAlert;
		LORVOTEC.instance.completeVideo -= NotCompleteVideo;
	}
	private void NotCompleteVideo(bool isComplete)
	{
		// A video not watched to completion ends the run like a timeout; a completed one only
		// closes this alert.
		if(isComplete == false)
		{
			VideoToEndAlert();
		}
		else
		{
			closeAlert_signal.Dispatch();
		}
	}
	private void VideoToEndAlert()
	{
		AudioMgr.instance.PlaySound(AudioMgr.instance.EndClip);
		// Records the run as GameMediator does on game over, then closes the top alert and opens
		// EndView.
		PlayerPrefs.SetInt("WaveCnt",PlayerPrefs.GetInt("WaveCnt",0) + GameView.wave_cnt);
		saveBest_signal.Dispatch(GameView.wave_cnt);
		changeStar_signal.Dispatch(GameView.star_cnt);
		closeAlert_signal.Dispatch();
		openAlert_signal.Dispatch(EAlert.EndView);

	}
	private void OnClick(string btnName)
	{
		switch (btnName) {
		case "video_btn":
			if (LORVOTEC.hasVideo()) {
				Debug.Log ("观看视频");
				v.PauseAndShowVideo ();
				LORVOTEC.PlayVideo ();
			} else {
				Debug.Log ("no video");
			}
			break;
		}
	}
}
