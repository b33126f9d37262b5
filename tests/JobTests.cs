/*
 * Each fact seeds PlayerPrefs inside Fresh.Run, so it starts from its own empty save file and new
 * statics. It then plays typed commands through Game.Play and reads back the text that play
 * prints. Play's result is split at each prompt: index 0 holds the start-up log and index n what
 * the nth command printed. An Action placed in a command list is not a command, so it shifts no
 * index. Line and Shown pick one object's line and value out of a "screen" dump. The last facts
 * skip the start, build components by hand and advance them with EngineLoop.Frame and Input.Set.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test for each job in shared/JOBS.md, played through the start.</summary>
public class JobTests
{
    /// <summary>The tutorial's four prompts answered, the box jumped and the long block lowered again.</summary>
    internal static readonly object[] Tutorial =
        { "click play_btn", "wait 3", "swipe up", "wait 3", "swipe down", "wait 3", "swipe up 2", "wait 3", "key W", "wait 0.8", "key S" };

    /// <summary>The tutorial's course until its long block, left raised: the run ends at its far seam.</summary>
    internal static readonly object[] Dies = Tutorial.Take(9).Append("wait 4").ToArray();

    /// <summary>
    /// Builds a new array, leaving both inputs unchanged, so the shared Tutorial and Dies arrays
    /// stay the same for every other fact that uses them.
    /// </summary>
    internal static object[] With(object[] first, params object[] then)
    {
        return first.Concat(then).ToArray();
    }

    /// <summary>
    /// Stores today's date in the short local format as the day the gifts were last reset. Without
    /// it, a fact that seeds WaveCnt or DailyGift would see both zeroed at start, as the new-day
    /// fact in RuleTests shows.
    /// </summary>
    internal static void Today()
    {
        PlayerPrefs.SetString("daily_gift", DateTime.Now.ToString("d"));
    }

    [Fact]
    public void StartShowsTheSavedStateAndPlaysTheMainMusic()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("star", 7);
            PlayerPrefs.SetInt("tili", 6);
            PlayerPrefs.SetString("role", "0#2");
            PlayerPrefs.SetInt("CurRole", 2);
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.SetInt("WaveCnt", 250);
            Today();
            // WaveCnt 250 shows as a half-full bar (fill 0.5), so 500 fills it. That is the count
            // the wave gift fact starts from.
            var o = Play("screen");
            Assert.Equal("7", Shown(o[1], "Canvas/MainView/star_t"));
            Assert.Equal("6", Shown(o[1], "Canvas/MainView/tili_t"));
            Assert.Equal("2", Shown(o[1], "Canvas/MainView/avatar", "sprite"));
            Assert.Equal("0.5", Shown(o[1], "Canvas/MainView/waveVal", "fill"));
            // Music saved as 0 starts the main music at volume 0. The sound player keeps volume 1
            // because the sound key was never set.
            Assert.Contains("music: play MainBgm at volume 0", o[0]);
            Assert.Equal(1, AudioMgr.instance.soundPlayer.volume);
        });
    }

    [Fact]
    public void PlaySpendsOneStaminaAndOpensTheRun()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("tili", 1);
            // With stamina at exactly 1, the run must leave 0. o[2] is the screen dump, taken
            // after the click: a wave counter but no play button means the main view gave way to
            // the game view.
            var o = Play("click play_btn", "screen");
            Assert.NotNull(Line(o[2], "Canvas/GameView/wave_t"));
            Assert.Null(Line(o[2], "Canvas/MainView/play_btn"));
            Assert.Equal(0, PlayerPrefs.GetInt("tili", 10));
        });
    }

    [Fact]
    public void RunScoresEqualSeamsRecyclesBlocksAndEndsAtAnUnequalOne()
    {
        Fresh.Run(() =>
        {
            int moves = 0;
            var run = Tutorial.ToList();
            // Inserting the Action at index 8 puts it ahead of the tutorial's key W. The counter
            // therefore hooks move_action only after the four prompted swipes.
            run.Insert(8, (Action)(() => Player.instance.move_action += step => moves++));
            // Five commands follow the tutorial's eleven. o[13] is the screen half a second in,
            // with wave count 8, and o[14] the minute-long wait in which the run dies. o[15] is
            // the end screen and o[16] the key pressed after death.
            var o = Play(With(run.ToArray(), "wait 0.5", "screen", "wait 60", "screen", "key W"));
            Assert.Equal("8", Shown(o[13], "Canvas/GameView/wave_t"));
            Assert.Contains("sound: play Die", o[14]);
            Assert.NotNull(Line(o[15], "Canvas/EndView/score_t"));
            // Pooled blocks plus blocks still active must total 10 to 20 after a minute of play. A
            // course that kept making new blocks without returning old ones would fail this bound.
            Assert.InRange(GameObject.Find("Pool").GetComponentsInChildren<Block>(true).Length + Blocks().Length, 10, 20);
            // One move for each of the run's two keys, and none after the run is over.
            Assert.Equal(2, moves);
            // More stars than the pool holds: the ones made new go back to the pool too.
            var block = Blocks()[0];
            // GetComponentsInChildren with true also searches inactive children. A star that was
            // only hidden, rather than taken off the block, would therefore still fail the check.
            for (int i = 0; i < 8; i++)
                block.AddStar();
            block.ClearStar();
            Assert.DoesNotContain(block.GetComponentsInChildren<Collider2D>(true), c => c.CompareTag("Star"));
        });
    }

    [Fact]
    public void TutorialWaitsForEachPromptedStepAndDoesNotComeBack()
    {
        Fresh.Run(() =>
        {
            // The first key S answers an up prompt, so it must be ignored: o[5], the screen after
            // it, still shows the OneUp prompt. The remaining keys answer the prompts, the run
            // ends during wait 60, and replay starts a second run whose screen is o[18].
            var o = Play("click play_btn", "wait 3", "key S", "wait 1", "screen", "key W", "wait 3", "key S", "wait 3",
                "key W D", "wait 3", "key W", "wait 0.8", "key S", "wait 60", "click replay_btn", "wait 5", "screen");
            Assert.NotNull(Line(o[5], "Canvas/GameView/guidePart/OneUp"));
            // isGuide becomes 1 once the tutorial is done. The replayed run's screen has a wave
            // counter but no guidePart lines, so the prompts do not come back.
            Assert.Equal(1, PlayerPrefs.GetInt("isGuide", 0));
            Assert.NotNull(Line(o[18], "Canvas/GameView/wave_t"));
            Assert.DoesNotContain("guidePart/", o[18]);
        });
    }

    [Fact]
    public void GameOverKeepsTheRunAndShowsTheEndScreen()
    {
        Fresh.Run(() =>
        {
            // Trace: Dies has ten commands and the inserted Action adds none, so o[10] is the
            // final wait 4 where the run ends and o[11] the end screen. The run scores 6, so
            // WaveCnt goes from 10 to 16 and best stays 100. The star put on block 2 is collected:
            // stars go from 5 to 6 and the run shows 1. Stamina reads 9, one below the default 10.
            PlayerPrefs.SetInt("WaveCnt", 10);
            PlayerPrefs.SetInt("best", 100);
            PlayerPrefs.SetInt("star", 5);
            Today();
            var run = Dies.ToList();
            run.Insert(1, (Action)(() => Blocks()[2].AddStar()));
            var o = Play(With(run.ToArray(), "screen"));
            Assert.Contains("死亡", o[10]);
            Assert.Contains("music: stop", o[10]);
            Assert.Contains("ShowInterstitial", o[10]);
            Assert.Equal(16, PlayerPrefs.GetInt("WaveCnt", 0));
            Assert.Equal(100, PlayerPrefs.GetInt("best", 0));
            Assert.Equal(6, PlayerPrefs.GetInt("star", 0));
            Assert.Equal(new[] { "6", "1", "100", "9" }, new[] { "score_t", "star_t", "best_t", "tili_box/tili_t" }
                .Select(t => Shown(o[11], "Canvas/EndView/" + t)));
        });
    }

    /// <summary>
    /// Passing false skips inactive blocks, so pooled ones are left out. Callers index the result
    /// in the order GetComponentsInChildren returns them.
    /// </summary>
    internal static Block[] Blocks()
    {
        return GameObject.Find("World/GameActor/BlockGroup").GetComponentsInChildren<Block>(false);
    }

    [Fact]
    public void EndScreenSharesRanksReplaysAndGoesHomeOrToTheSkins()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("best", 42);
            PlayerPrefs.SetInt("isGuide", 1);
            // isGuide 1 skips the tutorial, so each run ends untouched during wait 60. o[3] is
            // share, o[4] rank, o[7] the screen after replay, o[11] after the skin button and
            // o[17] after home. Three runs (play, replay, play) take stamina from the default 10
            // to 7.
            var o = Play("click play_btn", "wait 60", "click share_btn", "click rank_btn", "click replay_btn", "wait 0.5", "screen",
                "wait 60", "click skin_btn", "wait 0.5", "screen", "click close_btn", "click play_btn", "wait 60", "click home_btn",
                "wait 0.5", "screen");
            // The share log must carry the store link and a message holding the saved best, 42.
            Assert.Contains("FB ShareLink https://play.google.com/store/apps/details?id=", o[3]);
            Assert.Contains("跑了42米", o[3]);
            Assert.Contains("currentActivity.ShowLeaderboards", o[4]);
            Assert.Equal("0", Shown(o[7], "Canvas/GameView/wave_t"));
            Assert.Null(Line(o[7], "Canvas/EndView/score_t"));
            Assert.NotNull(Line(o[11], "Canvas/SkinView/shop_btn"));
            Assert.NotNull(Line(o[17], "Canvas/MainView/play_btn"));
            Assert.DoesNotContain("EndView", o[11] + o[17]);
            Assert.Equal(7, PlayerPrefs.GetInt("tili", 10));
        });
    }

    [Fact]
    public void SkinScreenUnlocksUsesAndScrollsRoles()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("star", 300);
            PlayerPrefs.SetInt("best", 120);
            // o[2] is the skin screen before unlocking and o[5] the screen after unlock_btn#1 and
            // a -450 drag. o[7] is the main screen after choosing avatar#1, and o[12] the main
            // screen after random_btn and closing.
            var o = Play("click skin_btn", "screen", "click unlock_btn#1", "drag character_scroll -450", "screen",
                "click avatar#1", "screen", "click skin_btn", "click random_btn", "click skin_btn", "click close_btn", "screen");
            // Role 1's tip asks for 100 stars and a best of 50. With 300 stars and a best of 120
            // both are met, so unlocking leaves 200.
            Assert.Equal(new[] { "300", "120", "100", "50" }, new[] { "star_t", "wave_t", "character_view/character_scroll/1/tip/star_t",
                "character_view/character_scroll/1/tip/best_t" }.Select(t => Shown(o[2], "Canvas/SkinView/" + t)));
            Assert.NotNull(Line(o[2], "Canvas/SkinView/character_view/character_scroll/1/tip/unlock_btn#1"));
            Assert.StartsWith("Canvas/SkinView/character_view/character_scroll/0/avatar#0 (0,", Line(o[2], "Canvas/SkinView/character_view/character_scroll/0/avatar#0"));
            Assert.Null(Line(o[5], "Canvas/SkinView/character_view/character_scroll/1/tip/unlock_btn#1"));
            Assert.Equal("200", Shown(o[5], "Canvas/SkinView/star_t"));
            // The first avatar's screen line starts at x 0 before the drag and at 2100 after it.
            Assert.StartsWith("Canvas/SkinView/character_view/character_scroll/0/avatar#0 (2100,", Line(o[5], "Canvas/SkinView/character_view/character_scroll/0/avatar#0"));
            Assert.Equal("1", Shown(o[7], "Canvas/MainView/avatar", "sprite"));
            // With roles 0 and 1 owned, the random pick must save one of the two.
            Assert.Contains(PlayerPrefs.GetInt("CurRole", -1), new[] { 0, 1 });
            Assert.NotNull(Line(o[12], "Canvas/MainView/play_btn"));
        });
    }

    [Fact]
    public void ShopAsksTheStoreAndAddsStarsOnlyWhenPaid()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("star", 10);
            // Without a paid answer from the store, the purchase is only requested. o[3], the buy6
            // click, logs the request; stars stay at 10 and the shop is closed in o[7].
            var o = Play("click skin_btn", "click shop_btn", "click buy6_btn", "wait 0.5", "click close_btn", "wait 0.5", "screen");
            Assert.Contains("Buy(zjcl.149coins)", o[3]);
            Assert.Equal("10", Shown(o[7], "Canvas/SkinView/star_t"));
            Assert.Null(Line(o[7], "Canvas/ShopView/buy6_btn"));
        });
        Fresh.Run(() =>
        {
            // With paid set, the store answers success for each pack, and three packs bought from
            // no saved stars show 1097.
            AndroidJavaObject.paid = true;
            var o = Play("click skin_btn", "click shop_btn", "click buy6_btn", "click buy12_btn", "click buy18_btn", "wait 0.5", "screen");
            Assert.Equal("1097", Shown(o[7], "Canvas/SkinView/star_t"));
        });
    }

    [Fact]
    public void SettingsShowAndFlipSoundAndMusic()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("sound", 0);
            // The thumb's x, the first number on its screen line, is -60 when off and 60 when on.
            // Sound is seeded off and music is on by default; one click on each swaps them.
            var o = Play("click setting_btn", "wait 0.5", "screen", "click sound_btn", "click music_btn", "wait 0.5", "screen",
                "click close_btn", "wait 0.5", "screen");
            Assert.Equal("-60", Line(o[3], "Canvas/SettingView/sound_btn/sound_tumb").Split('(', ',')[1]);
            Assert.Equal("60", Line(o[3], "Canvas/SettingView/music_btn/music_tumb").Split('(', ',')[1]);
            Assert.Equal("60", Line(o[7], "Canvas/SettingView/sound_btn/sound_tumb").Split('(', ',')[1]);
            Assert.Equal("-60", Line(o[7], "Canvas/SettingView/music_btn/music_tumb").Split('(', ',')[1]);
            // Saved flags and player volumes follow the clicks: sound 1 with volume 1, music 0
            // with volume 0.
            Assert.Equal((1, 0), (PlayerPrefs.GetInt("sound", 0), PlayerPrefs.GetInt("music", 1)));
            Assert.Equal((1f, 0f), (AudioMgr.instance.soundPlayer.volume, AudioMgr.instance.musicPlayer.volume));
            Assert.Null(Line(o[10], "Canvas/SettingView/sound_btn"));
        });
    }

    [Fact]
    public void DailyGiftGivesTenFifteenTwentyFiveThenHides()
    {
        Fresh.Run(() =>
        {
            // o[2], the first click, plays an ad. Stars then read 25 after the second click (10 +
            // 15) and 50 after the third (+25). After that the button is gone and DailyGift is
            // saved as 1.
            var o = Play("screen", "click daily_btn", "click daily_btn", "screen", "click daily_btn", "screen");
            Assert.NotNull(Line(o[1], "Canvas/MainView/dailyGift/daily_btn"));
            Assert.Contains("Vungle playAd", o[2]);
            Assert.Equal("25", Shown(o[4], "Canvas/MainView/star_t"));
            Assert.Equal("50", Shown(o[6], "Canvas/MainView/star_t"));
            Assert.Null(Line(o[6], "Canvas/MainView/dailyGift/daily_btn"));
            Assert.Equal(1, PlayerPrefs.GetInt("DailyGift", 0));
        });
    }

    [Fact]
    public void WaveGiftGivesStarsOnceWhenTheBarIsFull()
    {
        Fresh.Run(() =>
        {
            // 500 fills the bar (fill 1). Today() keeps the new-day check from zeroing WaveCnt at
            // start. The gift adds a random 1 to 99 stars to none, then the button hides and
            // WaveGift is saved as 1.
            PlayerPrefs.SetInt("WaveCnt", 500);
            Today();
            var o = Play("screen", "click waveCnt_btn", "screen");
            Assert.Equal("1", Shown(o[1], "Canvas/MainView/waveVal", "fill"));
            Assert.NotNull(Line(o[1], "Canvas/MainView/waveGift/waveCnt_btn"));
            Assert.InRange(int.Parse(Shown(o[3], "Canvas/MainView/star_t")), 1, 99);
            Assert.Null(Line(o[3], "Canvas/MainView/waveGift/waveCnt_btn"));
            Assert.Equal(1, PlayerPrefs.GetInt("WaveGift", 0));
        });
    }

    [Fact]
    public void VideoAtZeroStaminaAddsOne()
    {
        Fresh.Run(() =>
        {
            // The video button is shown at zero stamina. After its ad and 0.1 seconds, stamina
            // reads 1 and the button is gone.
            PlayerPrefs.SetInt("tili", 0);
            var o = Play("screen", "click video_btn", "wait 0.1", "screen");
            Assert.NotNull(Line(o[1], "Canvas/MainView/video_btn"));
            Assert.Contains("Vungle playAd", o[2]);
            Assert.Equal("1", Shown(o[4], "Canvas/MainView/tili_t"));
            Assert.Null(Line(o[4], "Canvas/MainView/video_btn"));
        });
    }

    [Fact]
    public void StaminaComesBackForTimeAwayAndEachSixMinutes()
    {
        Fresh.Run(() =>
        {
            // Trace: seven minutes away plus the first second is 7:01. One six-minute step takes
            // stamina from 5 to 6, and 1:01 carries over, leaving 4:59 on the countdown. 300 more
            // seconds pass the next step, giving 7.
            PlayerPrefs.SetInt("tili", 5);
            PlayerPrefs.SetString("last_date", DateTime.Now.AddMinutes(-7).Ticks.ToString());
            var o = Play("wait 1", "screen", "wait 300", "screen");
            Assert.Equal("6", Shown(o[2], "Canvas/MainView/tili_t"));
            Assert.Equal("00:04:59", Shown(o[2], "Canvas/MainView/tili"));
            Assert.Equal("7", Shown(o[4], "Canvas/MainView/tili_t"));
        });
    }

    [Fact]
    public void StaminaAlertPlaysAVideoOrCloses()
    {
        Fresh.Run(() =>
        {
            // yes_btn plays an ad and adds one stamina, 3 to 4. no_btn and close_btn each only
            // close the alert, so TiliView is in neither screen.
            PlayerPrefs.SetInt("tili", 3);
            var o = Play("click tili_btn", "click yes_btn", "wait 0.5", "screen", "click tili_btn", "click no_btn", "click tili_btn",
                "click close_btn", "wait 0.5", "screen");
            Assert.Contains("Vungle playAd", o[2]);
            Assert.Equal("4", Shown(o[4], "Canvas/MainView/tili_t"));
            Assert.DoesNotContain("TiliView", o[4] + o[10]);
        });
    }

    [Fact]
    public void RankAsksTheStoreToShowTheLeaderboard()
    {
        Fresh.Run(() =>
        {
            // o[1] must hold the Android activity call that opens the leaderboard.
            var o = Play("click rank_btn");
            Assert.Contains("Android com.unity3d.player.UnityPlayer.currentActivity.ShowLeaderboards(YOUR_LEADERBOARD_ID)", o[1]);
        });
    }

    [Fact]
    public void ProgressIsKeptBetweenStarts()
    {
        // Both runs share one PlayerPrefs file, so the second start reads what the first saved.
        // Trace: 200 stars plus the daily 10, 15 and 25 make 250, and unlocking role 1 costs 100,
        // leaving 150. The tutorial run takes stamina from 10 to 9 and sets isGuide. Music off
        // makes the next start play at volume 0, and best 60 stays.
        string file = Path.GetTempFileName();
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("star", 200);
            PlayerPrefs.SetInt("best", 60);
            Play(With(new object[] { "click daily_btn", "click daily_btn", "click daily_btn", "click skin_btn", "click unlock_btn#1",
                "click avatar#1", "click setting_btn", "click music_btn", "click close_btn" }, Tutorial));
        }, file);
        Fresh.Run(() =>
        {
            var o = Play("screen", "click skin_btn", "screen");
            Assert.Equal(new[] { "150", "9", "1" }, new[] { "star_t", "tili_t", "avatar" }
                .Select(t => Shown(o[1], "Canvas/MainView/" + t, t == "avatar" ? "sprite" : "text")));
            Assert.Null(Line(o[1], "Canvas/MainView/dailyGift/daily_btn"));
            Assert.Null(Line(o[3], "Canvas/SkinView/character_view/character_scroll/1/tip/unlock_btn#1"));
            Assert.Equal("60", Shown(o[3], "Canvas/SkinView/wave_t"));
            Assert.Contains("music: play MainBgm at volume 0", o[0]);
            Assert.Equal(1, PlayerPrefs.GetInt("isGuide", 0));
        }, file);
    }

    [Fact]
    public void PauseResumeAndQuitSaveTheTimeAndTellAnalytics()
    {
        Fresh.Run(() =>
        {
            // o[1] is pause, o[2] resume and o[3] the short wait after resuming. o[4] is what
            // follows the last prompt, printed when the script runs out and the program quits.
            var o = Play("pause", "resume", "wait 0.1");
            Assert.Contains("Umeng onPause", o[1]);
            Assert.Contains("PauseTime:", o[1]);
            Assert.Contains("Umeng onResume", o[2]);
            Assert.Contains("没有广告", o[3]);
            Assert.Contains("Umeng onKillProcess", o[4]);
        });
    }

    /// <summary>A text asset at Resources/csv/NAME, rows ending in CR LF.</summary>
    internal static void WriteCsv(string name)
    {
        // The file goes under the base directory's Resources/csv folder. Its last row has no
        // trailing CR LF.
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Resources", "csv"));
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "csv", name + ".csv"), "id,name,star\r\n1,cat,100\r\n2,dog,150");
    }

    [Fact]
    public void QCsvReadsAValueByRowAndColumn()
    {
        Fresh.Run(() =>
        {
            WriteCsv("roles");
            // Row 1 is the first line under the header, so row 2's name is dog and row 1's star is
            // 100.
            Assert.Equal("dog", QCsv.Read("roles", 2, "name"));
            Assert.Equal("100", QCsv.Read("roles", 1, "star"));
        });
    }

    [Fact]
    public void WaveTakesItsTypeMovesResetsAndColours()
    {
        Fresh.Run(() =>
        {
            // The Wave gets a child moveActor and one top renderer, and SetType(Signle_Up) gives
            // left 6, right 7, width 1. After ResetPos and Move(2), ten frames bring the span to 1
            // and 2. SetPos(5) keeps the width, giving 5 and 6.
            var wave = new GameObject().AddComponent<Wave>();
            wave.moveActor = new GameObject().transform;
            wave.moveActor.SetParent(wave.transform);
            wave.wave_top = new[] { new GameObject().AddComponent<SpriteRenderer>() };
            wave.wave_bottom = new SpriteRenderer[0];
            wave.SetType(WaveType.Signle_Up);
            Assert.Equal((6, 7, 1), (wave.left, wave.right, wave.width));
            wave.ResetPos();
            wave.Move(2);
            for (int i = 0; i < 10; i++)
                EngineLoop.Frame();
            Assert.Equal((1, 2), (wave.left, wave.right));
            wave.SetPos(5);
            Assert.Equal((5, 6), (wave.left, wave.right));
            // ChangeColor(false) must set the top renderer's red channel to 0.85.
            wave.ChangeColor(false);
            Assert.Equal(0.85f, wave.wave_top[0].color.r);
        });
    }

    [Fact]
    public void ScreenCatcherCapturesBothCamerasOnD()
    {
        Fresh.Run(() =>
        {
            // The ui transform gets two children before the first frame. Pressing D on the second
            // frame must fill capTex, give the main camera a target texture as wide as the screen,
            // and deactivate the second child.
            var catcher = new GameObject().AddComponent<ScreenCatcher>();
            catcher.uiCamera = new GameObject().AddComponent<Camera>();
            catcher.mainCamera = new GameObject().AddComponent<Camera>();
            catcher.capTex = new GameObject().AddComponent<UnityEngine.UI.Image>();
            catcher.ui = new GameObject().transform;
            var second = new GameObject();
            new GameObject().transform.SetParent(catcher.ui);
            second.transform.SetParent(catcher.ui);
            EngineLoop.Frame();
            Input.Set(new[] { KeyCode.D }, new Touch[0]);
            EngineLoop.Frame();
            Assert.NotNull(catcher.capTex.sprite);
            Assert.Equal(Screen.width, catcher.mainCamera.targetTexture.width);
            Assert.False(second.activeSelf);
        });
    }

    [Fact]
    public void ScreenFadeMakesItsMaterialAndTurnsOffOnD()
    {
        Fresh.Run(() =>
        {
            // material is null while no shader is set. Once curShader is set, every get returns
            // the same instance. D on the second frame disables the component.
            var fade = new GameObject().AddComponent<ScreenFade>();
            Assert.Null(fade.material);
            fade.curShader = new Shader();
            Assert.Same(fade.material, fade.material);
            EngineLoop.Frame();
            Input.Set(new[] { KeyCode.D }, new Touch[0]);
            EngineLoop.Frame();
            Assert.False(fade.enabled);
        });
    }

    [Fact]
    public void BgMakerLoopsTwoBackgrounds()
    {
        Fresh.Run(() =>
        {
            // bg1 starts at 30 and the expected value assumes 5 units a second at 60 frames a
            // second: 181 frames move it about 15.08. bg0 starts at 0 but must end at 50, not near
            // -15.08.
            var maker = new GameObject().AddComponent<BgMaker>();
            maker.bg0 = new GameObject().transform;
            maker.bg1 = new GameObject().transform;
            maker.bg1.PosX(30);
            for (int i = 0; i < 181; i++)
                EngineLoop.Frame();
            Assert.Equal(50, maker.bg0.position.x);
            Assert.Equal(30 - 181 * 5 / 60f, maker.bg1.position.x, 3);
        });
    }

    [Fact]
    public void ExampleSendsLevelEventsFromItsButtons()
    {
        Fresh.Run(() =>
        {
            // Debug output goes to a writer. GUI.clicked names the button pressed on the next
            // frame, StartLevel then FinishLevel, and the log must hold the start-up line and both
            // level events in that order.
            var log = new StringWriter();
            Debug.output = log;
            new GameObject().AddComponent<Example>();
            GUI.clicked = "StartLevel";
            EngineLoop.Frame();
            GUI.clicked = "FinishLevel";
            EngineLoop.Frame();
            Assert.Contains("Umeng start app key App Store", log.ToString());
            Assert.Contains("Umeng StartLevel your level name\nUmeng FinishLevel your level name", log.ToString());
        });
    }

    [Fact]
    public void GiftProxyLoadsAndResetsTheGiftState()
    {
        Fresh.Run(() =>
        {
            // DailyGift 1 reads as taken, and 320 is short of a full bar, so there is no wave
            // gift. ResetGift then zeroes both saved keys.
            PlayerPrefs.SetInt("DailyGift", 1);
            PlayerPrefs.SetInt("WaveCnt", 320);
            var gifts = new GiftProxy();
            Assert.Equal((true, false, 320), (gifts.GetDailyGift(), gifts.GetWaveGift(), gifts.WaveCnt));
            gifts.ResetGift();
            Assert.Equal((false, 0, 0), (gifts.GetDailyGift(), PlayerPrefs.GetInt("DailyGift", 1), PlayerPrefs.GetInt("WaveCnt", 1)));
        });
    }
}
