/*
 * Runs a once-per-second coroutine that adds stamina ("tili") every 360 seconds and credits the
 * time the app spent paused or closed. It also keeps MainView's countdown up to date. Focus loss
 * and quit save the current local ticks and the second counter to PlayerPrefs. The coroutine reads
 * them back at startup and whenever hasPause is set, and turns the gap into whole refill periods,
 * capped at ten. Each refill goes through AddTili, which only records a time stamp and raises
 * addTili_action, so the listener does the actual increment. After a remote date is fetched, the
 * daily and wave gift flags are reset on a new calendar day and pushed to MainView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class GiftManager : MonoBehaviour
{
    private static GiftManager _instance;
    /// <summary>
    /// Stays true until the first pass of the coroutine loop ends. While it is set, focus changes
    /// save nothing, and the first cycle restores cnt from PlayerPrefs instead of granting a
    /// refill.
    /// </summary>
    private bool newGame = true;
    /// <summary>
    /// Set on focus loss or quit. On its next tick the coroutine recomputes offline refills from
    /// last_date, then clears the flag.
    /// </summary>
    private bool hasPause;
    public GameObject dailyGift_part;
    public GameObject waveGift_part;
    public Image waveCnt_val;
    public Text waveCnt_t;
    private MainView mainView;
    private bool isFocus = true;
    /// <summary>
    /// Set after the first successful time fetch, so the date check and the gift refresh run once
    /// per session. A failed fetch leaves it false, and the request is tried again at the next
    /// 360-second boundary.
    /// </summary>
    private bool isCheckedNewDay;
    private bool isNewDay;

    /// <summary>
    /// Raised once per refill period; the subscriber is what raises the stored stamina.
    /// </summary>
    public System.Action addTili_action;
    public System.Action<bool> refreshGift_action;

    public static GiftManager instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        isNewDay = false;
        StartCoroutine(GetNetTime());
    }

    /// <summary>
    /// Seconds elapsed in the current 360-second period. The value 360 marks a boundary, which the
    /// top of the loop handles.
    /// </summary>
    public int cnt;

    void OnApplicationFocus(bool focusState)
    {
        isFocus = focusState;
        Debug.Log("Focus: " + isFocus);

        // newGame is still true during the first frames, so the focus event at startup saves
        // nothing.
        if (!isFocus && !newGame)
        {
            System.DateTime dtn = System.DateTime.Now;
            Debug.Log("PauseTime: " + dtn.ToString("F"));
            // Saved as local DateTime ticks, which GetNetTime later subtracts from DateTime.Now to
            // measure the time away.
            PlayerPrefs.SetString("last_date", dtn.Ticks.ToString());
            hasPause = true;
            PlayerPrefs.SetInt("cnt", cnt);
        }
        if (isFocus && !newGame)  //开始这个应用
        {
            // When focus returns after the first loop pass, an interstitial ad is requested.
            LORVOTEC.instance.ShowInsert(null);
            LORVOTEC.instance.LoadInsert();
        }
    }

    void OnApplicationQuit()
    {
        isFocus = false;
        System.DateTime dtn = System.DateTime.Now;
        Debug.Log("PauseTime: " + dtn.ToString("F"));
        // Same save as on focus loss, so the next launch's GetNetTime can credit the time the app
        // was closed.
        PlayerPrefs.SetString("last_date", dtn.Ticks.ToString());
        hasPause = true;
        PlayerPrefs.SetInt("cnt", cnt);
    }

    public void GetMainView(MainView v)
    {
        mainView = v;
    }

    /// <summary>
    /// 领取每日首次登陆体力
    /// </summary>
    public void LqDailyGift()
    {
        PlayerPrefs.SetInt("DailyGift", 1);
        mainView.RefreshDailyGift(false);
    }



    /// <summary>
    /// 领取波数体力
    /// </summary>
    public void LqWaveGift()
    {
        PlayerPrefs.SetInt("WaveGift", 1);
        mainView.RefreshWaveGift(false);
    }

    /// <summary>
    /// 检测是不是新的一天 每天首次登陆
    /// </summary>
    /// <param name="nowDate"></param>
    /// <returns></returns>
    bool CheckNewDay(string nowDate)
    {
        // Returns true when no date has been stored yet or the stored string differs. The stored
        // value is written with the "d" format, which is the same short date pattern as
        // ToShortDateString, so the same day compares equal.
        string lastDate = PlayerPrefs.GetString("daily_gift", "0");
        Debug.Log("lastDate: " + lastDate);
        if (lastDate == "0")
        {
            return true;
        }

        Debug.Log(nowDate);

        if (nowDate != lastDate)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 试试是否加体力 上限为10 每 6分钟增加10
    /// </summary>
    /// <param name="unixtime"></param>
    /// <returns></returns>
    void AddTili(string unixtime)
    {
        // The stored stamp is overwritten with the current Unix milliseconds on every call.
        string lastTime = PlayerPrefs.GetString("tili_unixtime", "0");
        if (lastTime == "0")
        {
            PlayerPrefs.SetString("tili_unixtime", unixtime);
        }
        PlayerPrefs.SetString("tili_unixtime", unixtime);

        if (addTili_action != null)
        {
            addTili_action();
        }
    }

    /// <summary>
    /// 获取当前时间毫秒
    /// </summary>
    /// <param name="bflag"></param>
    /// <returns></returns>
    public static long GetLocalTime(bool bflag = true)
    {   //bflag=true获取Unix时间戳并精确到秒，false的话精确到毫秒
        // Counts seconds or milliseconds since the Unix epoch in UTC; Convert.ToInt64 rounds the
        // fraction to the nearest integer.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = bflag ? Convert.ToInt64(ts.TotalSeconds) : Convert.ToInt64(ts.TotalMilliseconds);
        return t;
    }

    IEnumerator GetNetTime()
    {
        int min = 0;
        int sec = 0;


        long start = long.Parse(PlayerPrefs.GetString("last_date", "0"));
        Debug.Log("startTime: " + PlayerPrefs.GetString("last_date", "0"));
        if (start != 0)
        {
            DateTime dt2 = DateTime.Now;
            // One tick is 100 ns, so 3,600,000,000 ticks are 360 seconds; min counts whole refill
            // periods, not minutes. For example, 20 minutes away is 12,000,000,000 ticks, which
            // gives min 3 and sec 1200 - 1080 = 120.
            long inter = (dt2.Ticks - start);
            min = (int)(inter / 3600000000);
            Debug.Log(inter);
            Debug.Log("min" + min);
            // Above ten periods the count is capped, and the leftover seconds are not computed.
            if (min > 10)
            {
                min = 10;
            }
            else
            {
                sec = (int)(inter / 10000000) - min * 360;
                Debug.Log("sec: " + sec);
            }

        }

        while (min != 0)
        {
            min--;
            AddTili(GetLocalTime(false).ToString());
        }
        // Forces the first loop pass into the boundary branch, which restores the saved counter
        // instead of granting a refill.
        cnt = 360;

        while (true)
        {
            // Same offline credit as at startup, run on the tick after focus returns. sec keeps
            // the leftover seconds for the countdown branch to add.
            if (hasPause)
            {
                start = long.Parse(PlayerPrefs.GetString("last_date", "0"));
                Debug.Log("startTime: " + PlayerPrefs.GetString("last_date", "0"));
                if (start != 0)
                {
                    DateTime dt2 = DateTime.Now;
                    long inter = (dt2.Ticks - start);
                    min = (int)(inter / 3600000000);
                    Debug.Log(inter);
                    Debug.Log("min" + min);
                    if (min > 10)
                    {
                        min = 10;
                    }
                    else
                    {
                        sec = (int)(inter / 10000000) - min * 360;
                    }
                }

                while (min != 0)
                {
                    min--;
                    AddTili(GetLocalTime(false).ToString());
                }
                hasPause = false;
            }
            // A refill boundary resets the counter and grants one refill, except on the very first
            // pass. It also tries the date fetch if that has not succeeded yet.
            if (cnt == 360)
            {
                cnt = 0;
                if (newGame)
                {
                    cnt = PlayerPrefs.GetInt("cnt", 0);
                    Debug.Log("cnt: " + cnt);
                }
                else
                {
                    AddTili(GetLocalTime(false).ToString());
                }

                if (!isCheckedNewDay)
                {   //单机版 加体力用的 网络时间

                    WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
                    // The coroutine waits here until the request finishes, so the per-second
                    // counting pauses during the fetch.
                    yield return www;

                    if (www.error != null)
                    {
                        Debug.Log("www time 没有获取到时间");
                    }
                    else
                    {
                        string timeStamp = www.text.Substring(2);
                        // The text after its first two characters is read as epoch milliseconds
                        // and converted to local time. nowDate is therefore the local calendar
                        // date taken from the server clock, not the device clock.
                        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(timeStamp));
                        string nowDate = dt.ToShortDateString();
                        Debug.Log("nowDate: " + nowDate);


                        isCheckedNewDay = true;

                        // The reset also needs refreshGift_action to be assigned. It clears the
                        // daily click flag, both gift flags and the wave count.
                        if (CheckNewDay(nowDate) && refreshGift_action != null)
                        {
                            PlayerPrefs.SetInt("click_daily_btn", 0);
                            Debug.Log("新的一天");
                            PlayerPrefs.SetInt("DailyGift", 0);
                            PlayerPrefs.SetInt("WaveGift", 0);
                            PlayerPrefs.SetInt("WaveCnt", 0);
                        }

                        // A button shows as available while its flag is still 0. The date is saved
                        // only when a view is attached, so without one the new-day check repeats
                        // next session.
                        if (null != mainView)
                        {
                            mainView.RefreshDailyGift(!Util.GetBool(PlayerPrefs.GetInt("DailyGift", 0)));
                            mainView.RefreshWaveGift(!Util.GetBool(PlayerPrefs.GetInt("WaveGift", 0)));
                            mainView.RefreshWaveCnt();
                            string str = dt.ToString("d");
                            PlayerPrefs.SetString("daily_gift", str);
                        }
                    }
                }
            }
            else
            {
                // Counting runs only while stored stamina is below 10, and a missing key counts as
                // full. At full stamina the countdown is hidden and the period restarts from zero.
                if (PlayerPrefs.GetInt("tili", 10) < 10)
                {

                    // Relies on GetMainView having been called before stamina first drops below
                    // the cap.
                    mainView.setCountdownActive(true);
                    cnt++;
                    cnt += sec;

                    // Whole periods beyond the counter are granted at once and the remainder is
                    // kept. A counter of exactly 360 is left for the boundary branch on the next
                    // tick.
                    if (cnt > 360)
                    {
                        min = cnt / 360;
                        cnt -= min * 360;
                        while (min != 0)
                        {
                            min--;
                            AddTili(GetLocalTime(false).ToString());
                        }
                    }
                    // Splits the remaining time into minutes and seconds; when m is above 0, the
                    // modulo equals 360 - cnt - m*60. For example, cnt 100 leaves 260 seconds, so
                    // m is 4 and s is 260 % 240 = 20, shown as 4:20.
                    int m = (360 - cnt) / 60;
                    int s;
                    if (m != 0)
                    {
                        s = (360 - cnt) % (m * 60);
                    }
                    else
                    {
                        s = 360 - cnt;
                    }

                    mainView.setCountdown(m, s);
                    sec = 0;
                }
                else
                {
                    mainView.setCountdownActive(false);
                    cnt = 0;
                }
            }
            newGame = false;
            yield return new WaitForSeconds(1);
        }
    }
}
