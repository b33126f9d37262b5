/*
 * Holds gift flags and a wave count loaded from PlayerPrefs at construction. ResetGift clears both
 * the stored keys and the fields, while the setters change only the in-memory fields and write
 * nothing back.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector;

public class GiftProxy{
	public bool dailyGift;
	public bool WaveGift;
	public int WaveCnt;

	public GiftProxy()
	{
		// Flags are saved as ints, defaulting to 0 when the key is missing.
		dailyGift = Util.GetBool(PlayerPrefs.GetInt ("DailyGift", 0));
		WaveGift = Util.GetBool (PlayerPrefs.GetInt ("WaveGift", 0));
		WaveCnt = PlayerPrefs.GetInt ("WaveCnt", 0);
	}
	public void ResetGift()
	{
		PlayerPrefs.SetInt ("DailyGift", 0);
		PlayerPrefs.SetInt ("WaveGift", 0);
		PlayerPrefs.SetInt ("WaveCnt", 0);
		dailyGift = false;
		WaveGift = false;
		WaveCnt = 0;
	}
	public void SetDailyGift(bool state)
	{
		this.dailyGift = state;
	}
	public bool GetDailyGift()
	{
		return this.dailyGift;
	}

	public void SetWaveGift(bool state)
	{
		this.WaveGift = state;
	}
	public bool GetWaveGift()
	{
		return this.WaveGift;
	}

	public void SetWaveCnt(int num)
	{
		this.WaveCnt = num;
	}
}
