/*
 * Owns the star and stamina totals in an InfoVO loaded at construction. Each change passes through
 * the VO's clamping, and the clamped value is saved to PlayerPrefs. The best score lives only in
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector;

public class InfoProxy
{
	private InfoVO infoVO;

	public InfoProxy(){
		Debug.Log ("tili: " + PlayerPrefs.GetInt ("tili", 0));
		// Missing keys default to 0 stars and full stamina of 10.
		infoVO = new InfoVO (PlayerPrefs.GetInt ("star", 0), PlayerPrefs.GetInt ("tili", 10));

	}
	/// <summary>
	/// 改变星星数量
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeStar(int num)
	{
		infoVO.star = infoVO.star + num;
		PlayerPrefs.SetInt ("star", infoVO.star);
	}
	/// <summary>
	/// 改变体力数量
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeTili(int num)
	{
		// Only spending one point from full stamina stamps the current time in ticks and zeroes
		// the gift counter; e.g. 10 with -1 stores the time, then 9 with -1 does not.
		if (GetTili () == 10 && num == -1) {
			//开始恢复体力
			PlayerPrefs.SetString("last_date",System.DateTime.Now.Ticks.ToString());
            //观看次数置零
            GiftManager.instance.cnt = 0;
		}
		infoVO.tili = infoVO.tili + num;
		PlayerPrefs.SetInt ("tili", infoVO.tili);
	}

    

    public InfoVO GetInfoVO()
	{
		return infoVO;
	}

	public int GetStar()
	{
		return this.infoVO.star;
	}

	public int GetTili()
	{
		return this.infoVO.tili;
	}

	public int GetBest()
	{
		return PlayerPrefs.GetInt ("best", 0);
	}

	public void SetBest(int best)
	{
		PlayerPrefs.SetInt ("best", best);
	}

}
