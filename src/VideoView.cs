/*
 * Alert with a half-second countdown bar. On open the fill drains from full to empty, and unless
 * PauseAndShowVideo pauses it, reaching empty fires closeToEndAlert.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;

public class VideoView : BaseView {
	public Action closeToEndAlert;
	public Image time_val;
	public Button video_btn;
	public	override void OnInit()
	{
		base.OnInit ();
	}
	public override void OnOpen (Hashtable data)
	{
		time_val.fillAmount = 1;
		time_val.DOFillAmount (0, 0.5f).SetEase (Ease.Linear).OnComplete (delegate() {
			if (closeToEndAlert != null) {
				closeToEndAlert ();
			}
		});
	}
	public void PauseAndShowVideo()
	{
		time_val.DOPause ();
	}
}
