/*
 * Most facts here build the game's proxies, commands and components directly instead of playing
 * through the start, each still inside Fresh.Run so it gets a new PlayerPrefs file and statics.
 * GameView's private fields and methods are reached by reflection, with reads going through
 * Private. Two facts do play through Game.Play: one checks that zero stamina blocks both play and
 * replay, and one drives a minute at level 5 with a steering Action before each short wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths the jobs rest on, through the game's own classes.</summary>
public class RuleTests
{
    [Fact]
    public void SaveBestKeepsOnlyAHigherBest()
    {
        Fresh.Run(() =>
        {
            var info = new InfoProxy();
            // Scores 30, 20 and 30 in turn: neither the lower 20 nor the repeated 30 may change
            // the saved best.
            foreach (int best in new[] { 30, 20, 30 })
                new SaveBestCommand { best = best, infoProxy = info }.Execute();
            Assert.Equal(30, PlayerPrefs.GetInt("best", 0));
        });
    }

    [Fact]
    public void StarsAndStaminaStayWithinTheirBounds()
    {
        Fresh.Run(() =>
        {
            // A negative saved star count reads as 0, and adding 200000 caps stars at 99999.
            // Stamina at 0 stays 0 on -1 and caps at 10 on +20.
            PlayerPrefs.SetInt("tili", 0);
            PlayerPrefs.SetInt("star", -4);
            var info = new InfoProxy();
            Assert.Equal(0, info.GetStar());
            info.ChangeStar(200000);
            info.ChangeTili(-1);
            Assert.Equal((99999, 0), (PlayerPrefs.GetInt("star", 0), PlayerPrefs.GetInt("tili", 10)));
            info.ChangeTili(20);
            Assert.Equal(10, PlayerPrefs.GetInt("tili", 0));
        });
    }

    [Fact]
    public void NoStaminaNoRunAndNoReplay()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("tili", 1);
            PlayerPrefs.SetInt("isGuide", 1);
            // One stamina pays for the first run. Replay at 0 leaves the end screen up (o[4]), and
            // play from home opens no run (o[8]), so stamina stays 0.
            var o = Play("click play_btn", "wait 60", "click replay_btn", "screen", "click home_btn", "wait 1", "click play_btn", "screen");
            Assert.NotNull(Line(o[4], "Canvas/EndView/score_t"));
            Assert.DoesNotContain("(0, 0)", Line(o[4], "Canvas/EndView/tili_box/tili_t"));
            Assert.Null(Line(o[8], "Canvas/GameView/wave_t"));
            Assert.DoesNotContain("(200, 510)", Line(o[8], "Canvas/MainView/tili"));
            Assert.Equal(0, PlayerPrefs.GetInt("tili", 10));
        });
    }

    [Fact]
    public void UnlockingNeedsBothTheBestAndTheStars()
    {
        Fresh.Run(() =>
        {
            var skins = new SkinProxy();
            var info = new InfoProxy();
            // Three tries: best 49 misses the required 50, 99 stars miss the 100 price, and best
            // 60 with 100 stars unlocks. ChangeStar gets the difference, so the count equals the
            // second number each time.
            foreach (var (best, stars) in new[] { (49, 500), (60, 99), (60, 100) })
            {
                info.SetBest(best);
                info.ChangeStar(stars - info.GetStar());
                new UnlockRoleCommand { unlockIdx = 1, skinProxy = skins, infoProxy = info, refreshRole_signal = new SRefreshRole(),
                    refreshStar_signal = new SRefreshStar() }.Execute();
            }
            Assert.Equal(new[] { 0, 1 }, skins.GetAllRole());
            Assert.Equal(0, info.GetStar());
        });
    }

    [Fact]
    public void OnlyAnOwnedRoleIsUsed()
    {
        Fresh.Run(() =>
        {
            // The saved list is split at # with the duplicate 2 kept. Role 3 is not owned and must
            // never become the used role. Two of the three calls send the scene signal, and the
            // used role ends on an owned one.
            PlayerPrefs.SetString("role", "0#2#5#2");
            var skins = new SkinProxy();
            Assert.Equal(new[] { 0, 2, 5, 2 }, skins.GetAllRole());
            var scenes = new List<EScene>();
            var enter = new SEnterScene();
            enter.AddListener(scenes.Add);
            foreach (int role in new[] { 3, 5, -1 })
            {
                new UseRoleCommand { useIdx = role, skinProxy = skins, enterScene_signal = enter }.Execute();
                Assert.NotEqual(3, skins.GetUseRole());
            }
            Assert.Contains(skins.GetUseRole(), new[] { 0, 2, 5 });
            Assert.Equal(2, scenes.Count);
        });
    }

    /// <summary>
    /// Reads a private instance field by name from the target's runtime type. A wrong name makes
    /// GetField return null, and the call then throws.
    /// </summary>
    static T Private<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    [Fact]
    public void BlocksSitEdgeToEdgeAndEachFiftyEndWithTwoCrossingsAndALevel()
    {
        Fresh.Run(() =>
        {
            new GameObject().AddComponent<ResManager>();
            var view = new GameObject().AddComponent<GameView>();
            // blockGroup is set by reflection because nothing else in this fact fills it.
            typeof(GameView).GetField("blockGroup", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, new GameObject());
            var add = typeof(GameView).GetMethod("AddBlock", BindingFlags.Instance | BindingFlags.NonPublic);
            // Fifty blocks, all Up except a Long fourth one. The first comes out as type H at row
            // 0, and each Up block raises the row by one. The Long one spans width 2 with left and
            // right both 2. One-wide blocks sit six apart, and the block after the Long one at 6
            // sits at 18.
            var blocks = Enumerable.Range(0, 50).Select(i => (Block)add.Invoke(view, new object[] { i == 3 ? BlockType.Long : BlockType.Up })).ToList();
            Assert.Equal((-12f, BlockType.H, 0), (blocks[0].transform.position.x, blocks[0].btype, blocks[0].right));
            Assert.Equal((-6f, 0, 1), (blocks[1].transform.position.x, blocks[1].left, blocks[1].right));
            Assert.Equal((6f, 2, 2, 2), (blocks[3].transform.position.x, blocks[3].width, blocks[3].left, blocks[3].right));
            Assert.Equal((18f, 2, 3), (blocks[4].transform.position.x, blocks[4].left, blocks[4].right));
            // The 49th and 50th blocks are crossings, and fifty blocks raise level to 1.
            // SpeedController at that level sets moveSpeed to 8.
            Assert.Equal(new[] { "block", "block", "block_cross", "block_cross" }, blocks.Skip(46).Select(b => b.name));
            Assert.Equal(1, Private<int>(view, "level"));
            typeof(GameView).GetMethod("SpeedController", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, null);
            Assert.Equal(8, Private<float>(view, "moveSpeed"));
        });
    }

    [Fact]
    public void AtTopSpeedEveryBlockOutOnTheLeftComesBackAhead()
    {
        Fresh.Run(() =>
        {
            PlayerPrefs.SetInt("isGuide", 1);
            // isGuide 1 skips the tutorial; after one second, level is forced to 5 by reflection.
            var run = new List<object> { "click play_btn", "wait 1", (Action)(() => typeof(GameView)
                .GetField("level", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameObject.Find("Canvas/GameView").GetComponent<GameView>(), 5)) };
            // 1200 rounds of one Action and a 0.05-second wait cover 60 seconds of play.
            for (int i = 0; i < 1200; i++)
                run.AddRange(new object[] { (Action)(() =>
                {
                    // The player's step as the blocks ask: over a box while one is ahead, else level with the next block.
                    var view = GameObject.Find("Canvas/GameView").GetComponent<GameView>();
                    var (cur, next) = (Private<Block>(view, "curBlock"), Private<Block>(view, "nextBlock"));
                    // No step is sent before the blocks exist or while a move is in progress.
                    if (cur == null || GameView.isMoving)
                        return;
                    var box = cur.transform.Find("box");
                    // A box counts as ahead only on a width-2 block, and only while an active box
                    // collider lies right of the player's x minus 2.
                    bool boxAhead = cur.width == 2 && box.GetComponentsInChildren<Collider2D>(false).Any(c => c.transform.position.x > Player.PlayerPosX - 2);
                    // The target row is the box's height in BlockSteps, else the next block's
                    // left. Example: a box 2 BlockSteps up with cur.right 0 gives a step of 2, and
                    // a difference of 3 would be clamped to 2.
                    int step = (boxAhead ? (int)Math.Round(box.localPosition.y / Block.BlockStep) : next.left) - cur.right;
                    if (step != 0)
                        Player.instance.move_action(Math.Clamp(step, -2, 2));
                }), "wait 0.05" });
            Play(run.ToArray());
            // The run is still going after the minute, so the blocks that passed off the left kept
            // coming back ahead.
            Assert.False(GameView.isGameover);
        });
    }

    [Fact]
    public void ABoxEndsTheRunUnlessTheLongBlockIsRaised()
    {
        Fresh.Run(() =>
        {
            new GameObject { name = "Main Camera" };
            new GameObject().AddComponent<ResManager>();
            var block = GameObject.Instantiate(ResManager.blockLong_prefab).GetComponent<Block>();
            block.name = "block_long";
            block.SetPos(0, 0, BlockType.Long);
            var box = block.GetComponentsInChildren<Collider2D>(false).Single().transform;
            var player = GameObject.Instantiate(ResManager.player_prefab).GetComponent<Player>();
            int ended = 0;
            player.gameover_action += () => ended++;
            // The player starts 2 right of the box, 1.11 above -0.85, and the block is then moved
            // by MoveAndRefresh(1, 0). Walking onto the box's x must not end the run. From -0.85
            // the same walk ends it once.
            player.transform.position = new Vector3(box.position.x + 2, -0.85f + 1.11f, 0);
            block.MoveAndRefresh(1, 0);
            EngineLoop.Frame();
            player.transform.PosX(box.position.x);
            EngineLoop.Frame();
            Assert.Equal(0, ended);
            player.transform.position = new Vector3(box.position.x + 2, -0.85f, 0);
            EngineLoop.Frame();
            player.transform.PosX(box.position.x);
            EngineLoop.Frame();
            Assert.Equal(1, ended);
        });
    }

    [Fact]
    public void ThePoolGivesBackTheLastObjectPutIn()
    {
        Fresh.Run(() =>
        {
            // Objects put in are hidden and parented under Pool. Get returns the most recent one
            // first and activates it. Get gives null once the name runs out or for a name never
            // used.
            var a = new GameObject();
            var b = new GameObject();
            QPool.instance.To(a, "thing");
            QPool.instance.To(b, "thing");
            Assert.Equal((false, "Pool", 2), (a.activeSelf, a.transform.parent.name, QPool.instance.GetNum("thing")));
            Assert.Same(b, QPool.instance.Get("thing"));
            Assert.True(b.activeSelf);
            Assert.Same(a, QPool.instance.Get("thing"));
            Assert.Null(QPool.instance.Get("thing"));
            Assert.Null(QPool.instance.Get("other"));
        });
    }

    [Fact]
    public void NewHashRefillsOneSharedTable()
    {
        Fresh.Run(() =>
        {
            // The second call returns the same table, now holding only b=2; the trailing key with
            // no value adds no entry.
            var first = Util.NewHash("a", 1);
            var second = Util.NewHash("b", 2, "odd");
            Assert.Same(first, second);
            Assert.Equal((1, 2), (second.Count, (int)second["b"]));
        });
    }

    [Fact]
    public void CallBacksAreKeptByKeyAndStackByName()
    {
        Fresh.Run(() =>
        {
            var runs = new List<string>();
            var info = new CallBackInfo();
            info.Add("shown", () => runs.Add("first"));
            info.Add("shown", () => runs.Add("second"));
            // Keys end in -n, counting Set calls from 0, so null gets -0 and the third Set, info,
            // gets -2. Get(key, false) leaves the entry in place, and Get(key) takes it out, so
            // the third Run finds nothing. Each Run calls both shown callbacks in the order added,
            // and "closed" has none.
            Assert.EndsWith("-0", CallBackManager.Set(null));
            string first = CallBackManager.Set(new CallBackInfo());
            string key = CallBackManager.Set(info);
            Assert.Matches(@"^\d+-2$", key);
            // A key taken back does not free its number for the next one.
            CallBackManager.Get(first);
            CallBackManager.Set(new CallBackInfo());
            CallBackManager.Get(key, false).Run("shown");
            CallBackManager.Get(key).Run("shown");
            CallBackManager.Get(key).Run("shown");
            info.Run("closed");
            Assert.Equal(new[] { "first", "second", "first", "second" }, runs);
        });
    }

    [Fact]
    public void OnlyAPaidAnswerForAKnownPackAddsStars()
    {
        Fresh.Run(() =>
        {
            var sdk = new GameObject().AddComponent<LORVOTEC>();
            var stars = new List<int>();
            sdk.onSdkPay_action += stars.Add;
            // Four answers: a paid 149 pack, a failure, an unknown 999 pack and a paid 699 pack.
            // Only the first and the last reach onSdkPay_action.
            foreach (string answer in new[] { "Success:zjcl.149coins", "Fail", "Success:zjcl.999coins", "Success:zjcl.699coins" })
                sdk.OnPayCallBack(answer);
            Assert.Equal(new[] { 149, 699 }, stars);
        });
    }

    [Fact]
    public void TheCountdownPadsTheSeconds()
    {
        Fresh.Run(() =>
        {
            var main = new GameObject().AddComponent<MainView>();
            main.tili = new GameObject();
            var text = main.tili.AddComponent<Text>();
            // Hours show as 00, and minutes and seconds are each padded to two digits.
            main.setCountdown(5, 7);
            Assert.Equal("00:05:07", text.text);
            main.setCountdown(4, 59);
            Assert.Equal("00:04:59", text.text);
        });
    }

    [Fact]
    public void ANewDayResetsTheGiftsAndTheSameDayKeepsThem()
    {
        Fresh.Run(() =>
        {
            // A date a month old resets DailyGift and WaveCnt to 0 and stores today's date. With
            // today's date both values survive, and the daily button stays hidden.
            PlayerPrefs.SetString("daily_gift", DateTime.Now.AddMonths(-1).ToString("d"));
            PlayerPrefs.SetInt("DailyGift", 1);
            PlayerPrefs.SetInt("WaveCnt", 300);
            Play();
            Assert.Equal((0, 0), (PlayerPrefs.GetInt("DailyGift", 1), PlayerPrefs.GetInt("WaveCnt", 1)));
            Assert.Equal(DateTime.Now.ToString("d"), PlayerPrefs.GetString("daily_gift"));
        });
        Fresh.Run(() =>
        {
            JobTests.Today();
            PlayerPrefs.SetInt("DailyGift", 1);
            PlayerPrefs.SetInt("WaveCnt", 300);
            var o = Play("screen");
            Assert.Equal((1, 300), (PlayerPrefs.GetInt("DailyGift", 0), PlayerPrefs.GetInt("WaveCnt", 0)));
            Assert.Null(Line(o[1], "Canvas/MainView/dailyGift/daily_btn"));
        });
    }

    [Fact]
    public void QCsvGivesEmptyForAMissingFileRowOrColumn()
    {
        Fresh.Run(() =>
        {
            // A missing file, a row past the last one (row 3) and an unknown column each give an
            // empty string.
            JobTests.WriteCsv("rules");
            Assert.Equal("", QCsv.Read("missing", 1, "name"));
            Assert.Equal("", QCsv.Read("rules", 3, "name"));
            Assert.Equal("", QCsv.Read("rules", 1, "price"));
        });
    }
}
