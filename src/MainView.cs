/*
 * Drives the main menu. OnInit hides the gift markers and applies the volumes held in audioVo
 * before OnOpen replaces that field, so it uses the value the field already holds. OnOpen fills
 * the stars, stamina ("tili"), avatar and wave progress from the passed Hashtable and starts an
 * endless blink coroutine that swaps the avatar sprite. Update polls the stored "tili" value and
 * shows the video button only when it is 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainView : BaseView
{
    public static int roleId;
    public AudioVO audioVo;
    public Text star_t;
    public Text tili_t;
    public Image waveVal;
    public GameObject tili;
    public GameObject video_btn;
    private bool eyeOpen = false;
    public GameObject avator;
    public GameObject dailyGift;
    public GameObject waveGift;
    public Image avatar;
    public override void OnInit()
    {
        
        base.OnInit();

        RefreshDailyGift(false);
        RefreshWaveGift(false);

        AudioMgr.instance.SetSoundVol(Util.GetInt(audioVo.sound));
        AudioMgr.instance.SetMusicVol(Util.GetInt(audioVo.music));
        AudioMgr.instance.PlayMusic(AudioMgr.instance.MainBgmClip);
    }

    public override void OnOpen(Hashtable data)
    {
        InfoVO infoVo = data["InfoVO"] as InfoVO;
        RefreshStar(infoVo.star);
        RefreshTili(infoVo.tili);
        RefreshAvatar((int) data["UseRole"]);
        RefreshWaveCnt();

        audioVo = data["AudioVO"] as AudioVO;
        
        StartCoroutine(ChangeAvatorPic());
    }

    public override void OnClose()
    {
        
        
    }
    /// <summary>
    /// Only seconds are zero-padded; m always gets a literal "0" in front, so m = 4, s = 7 gives
    /// "00:04:07".
    /// </summary>
    public void setCountdown(int m, int s)
    {

        Text TimeCountdown = tili.GetComponent<Text>();
        if (s < 10)
        {
            TimeCountdown.text = "00:0" + m + ":0" + s;
        }
        else
        {
            TimeCountdown.text = "00:0" + m + ":" + s;
        }
    }

    void Update()
    {
        // A missing "tili" key counts as 10, which hides the video button.
        int num = PlayerPrefs.GetInt("tili", 10);
        if (num == 0)
        {
            video_btn.SetActive(true);
        }
        else
        {
            video_btn.SetActive(false);
        }
    }

    
    /// <summary>
    /// Alternates between sprite "me/{roleId}" for 3 s and "me/{roleId}-{roleId}" for 0.2 s.
    /// RefreshAvatar sets eyeOpen to true, so the loop starts on the 3-second sprite.
    /// </summary>
    IEnumerator ChangeAvatorPic()
    {
        while (true)
        {
            if (eyeOpen)
            {
                Sprite spr = Resources.Load<Sprite>("me/"+roleId);
                avator.GetComponent<Image>().sprite = spr;
                eyeOpen = false;
                yield return new WaitForSeconds(3.0f);
            }
            else
            {
                Sprite spr = Resources.Load<Sprite>("me/"+roleId+"-"+roleId);
                avator.GetComponent<Image>().sprite = spr;
                eyeOpen = true;
                yield return new WaitForSeconds(0.2f);
            }
        }
        
    }


    public void setCountdownActive(bool flag)
    {
        
        tili.SetActive(flag);
    }
    
    
    

    public void RefreshStar(int num)
    {
        Debug.Log("Refresh Star "+num);
        star_t.text = num.ToString();
    }


    public void RefreshTili(int num)
    {
        tili_t.text = num.ToString();
    }

    public void RefreshDailyGift(bool state)
    {
        dailyGift.SetActive(state);    
    }
    
    public void RefreshWaveGift(bool state)
    {
        waveGift.SetActive(state);    
    }
    
    public void RefreshWaveCnt()
    {
        int cnt = PlayerPrefs.GetInt("WaveCnt", 0);
        Debug.Log("curCnt "+cnt);
        // Progress fills linearly to 500 waves and is capped at full; 250 gives 0.5.
        waveVal.fillAmount = Mathf.Min(1, cnt / 500f);
    }

    public int GetTili()
    {
        // Reads the stamina back from the label, so it depends on RefreshTili having written a
        // number there.
        return int.Parse(tili_t.text);
    }
    
    

    public void RefreshAvatar(int idx)
    {
       
        Debug.Log("使用角色 "+idx);
        Debug.Log("使用角色 "+ResManager.role_Sheet.Count);
        
        avatar.sprite = Resources.Load<Sprite>("me/" + idx);
        avatar.SetNativeSize();
        roleId = idx;
        eyeOpen = true;
    }
    
    


}
