/*
 * Shows the sound and music switches by sliding each thumb to the local x of its on or off marker
 * over changeDur seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// SettingView.cs
/// </summary>
public class SettingView : BaseView{

    public Transform sound_tumb;
    public Transform music_tumb;

    public Transform sound_on;
    public Transform sound_off;
    public Transform music_on;
    public Transform music_off;

    const float changeDur = 0.18f;

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnOpen(System.Collections.Hashtable data)
    {
        // The open data must carry an AudioVO under "AudioVO"; with any other value, as gives null
        // and the next line throws.
        AudioVO audioVO = data["AudioVO"] as AudioVO;
        RefreshSound(audioVO.sound);
        RefreshMusic(audioVO.music);
    }

    public override void OnClose() 
    {
    }

    public void RefreshView() 
    { 
    
    }

    /// <summary>
    /// Called both on open and by the refresh signal; it only starts a tween and keeps no state, so
    /// repeated calls just move the thumb again.
    /// </summary>
    public void RefreshSound(bool state) 
    {
        if (state)
        {
            sound_tumb.DOLocalMoveX(sound_on.localPosition.x, changeDur);
        }
        else 
        {
            sound_tumb.DOLocalMoveX(sound_off.localPosition.x, changeDur);
        }
    }

    public void RefreshMusic(bool state) 
    {
        if (state)
        {
            music_tumb.DOLocalMoveX(music_on.localPosition.x, changeDur);
        }
        else 
        {
            music_tumb.DOLocalMoveX(music_off.localPosition.x, changeDur);
        }
    }
}
