/*
 * Runs an endless side-scrolling run. blockList holds a chain of blocks under blockGroup, which
 * Update slides left each frame while the player keeps a fixed x and steps up or down through
 * Move. FixedUpdate updates the speed, recycles off-screen head blocks into new tail blocks every
 * 30 ticks, then calls CheckCurBlock, which ends the game when the player crosses onto a block
 * whose height doesn't match the one it left. On a first run a guide freezes Time.timeScale until
 * the prompted step is made. Static flags (isGameover, isController, isMoving) gate input and both
 * update loops, and OnClose undoes OnOpen's event subscriptions and pool usage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameView : BaseView
{
    private Block curBlock;
    private Block nextBlock;
    public Transform guidePart;
    private int guideStep = 0;
    
    private List<Block> blockList = new List<Block>();
    private int nextBlockLeft;
    /// <summary>
    /// Counts down once per AddBlock call. Near zero it forces flat and then cross blocks, and at
    /// zero it raises level and restarts at 50.
    /// </summary>
    private int crossCnt = 50;
    private float stepMax = 1f;

    public Action gameover_action = null;
    public static bool isGameover = false;

    /// <summary>
    /// Static flag set by CheckCurBlock when the player meets a higher block, so DoGameover shakes
    /// the camera; DoGameover clears it again.
    /// </summary>
    private static bool blockLower = false;
    
    private float stepVal = 0;
    private float stepTwoVal = 0;
    public bool showedVideo = false;

    private bool canController = true;
    
    /// <summary>
    /// Overwritten on every fixed step by SpeedController from the level table, so this initializer
    /// never takes effect.
    /// </summary>
    private float moveAcc = 0.1f;
    /// <summary>
    /// Cleared when the block ahead doesn't line up with the current one, and set again by Move
    /// once a step makes them line up.
    /// </summary>
    private bool isAccing = true;
    
    private bool isGuide;
    private int guidePartCnt;
    

    private Player player;
    private ParticleSystem[] houseSmokes = new ParticleSystem[2];
    public static bool isController = false;

    private List<Wave> wave_list = new List<Wave>();

    private float moveSpeed;
    private int minSpeed;
    private int maxSpeed;
    /// <summary>
    /// Ticks down every FixedUpdate; block recycling only runs when it reaches zero, so once every
    /// 30 fixed steps.
    /// </summary>
    private int checkCnt = 30;

    private int level = 0;

    public Text wave_t;
    public static int wave_cnt = 0;

    public Text star_t;
    public static int star_cnt = 0;

    public static bool isMoving = false;

    private Transform gameWorld;
    private GameObject blockGroup;
    
    public override void OnInit()
    {
        base.OnInit();
    }

    /// <summary>
    /// 创建平台
    /// </summary>
    /// <param name="btype"></param>
    /// <returns></returns>
    private Block AddBlock(BlockType btype)
    {
        // Decrement first, so the first call after a reset sees 49. Example: calls that see 3 or 2
        // become flat H blocks, calls that see 1 and 0 become cross blocks, and the call that sees
        // 0 also bumps level and resets to 50.
        crossCnt -= 1;
        GameObject g = null;
        if (crossCnt >= 2 && crossCnt < 4)
        {
            btype = BlockType.H;
        }

        // Only 49 or 50 pass here, so the first block of each 50-block cycle is flat.
        if (crossCnt > 48)
        {
            btype = BlockType.H;
        }
        
        // Cross blocks use their own prefab but carry type Long for SetPos.
        if (crossCnt < 2)
        {
            if (crossCnt == 0)
            {
                level += 1;
                crossCnt = 50;
            }
            // Pooled objects are fetched by name, which is why g.name is set to the same key that
            // OnClose and FixedUpdate later return it under.
            g = QPool.instance.Get("block_cross");
            if (null == g)
            {
                g = GameObject.Instantiate(ResManager.blockCross_prefab);
            }
            g.name = "block_cross";
            btype = BlockType.Long;
        }
        else if (btype.Equals(BlockType.Long)){
            g = QPool.instance.Get("block_long");
            if (null == g)
            {
                g = GameObject.Instantiate(ResManager.blockLong_prefab);
            }
            g.name = "block_long";
        }
        else {
            g = QPool.instance.Get("block");
            if (null == g)
            {
                g = GameObject.Instantiate(ResManager.block_prefab);
            }
            g.name = "block";
        }

        // blockGroup must already exist (Prepare creates it), because every block scrolls with
        // this parent.
        g.transform.SetParentAndNormalize(blockGroup.transform);
        Block b = g.GetComponent<Block>();
       
        // The new block is placed right after the tail block: x is the tail's x plus its width
        // times BlockWidth. Its height comes from the tail's right value, plus one for an Up block
        // (up is -1, so right - up = right + 1).
        Block trailB = GetTrailBlock();
        if (null != trailB)
        {
            int up = btype.Equals(BlockType.Up) ? -1 : 0;
            b.SetPos(trailB.transform.position.x +trailB.width*Block.BlockWidth, trailB.right-up, btype);
        }
        else
        {
            // With no blocks yet, the chain starts at x = -12, height 0.
            b.SetPos(-12, 0, btype);
        }

        blockList.Add(b);
        return b;
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    /// <returns></returns>
    private Player AddPlayer()
    {
        // Reuses a pooled player if one exists; otherwise a new one is instantiated.
        GameObject g = QPool.instance.Get("player");
        if (null == g)
        {
            g = GameObject.Instantiate(ResManager.player_prefab);
        }
        g.transform.SetParentAndNormalize(gameWorld);
        g.name = "player";
        // Input and block following stay off until the landing tween below completes.
        isController = false;
        g.transform.PosX(-8);
        g.transform.PosY(2);
        // Spins the player one full turn over 1 s while it flies from (-8, 2) to (PlayerPosX,
        // -0.85) in 0.8 s.
        g.transform.DORotate(new Vector3(0f,0f,-360f), 1f, RotateMode.LocalAxisAdd);
        g.transform.DOMoveX(Player.PlayerPosX,0.8f);
        g.transform.DOMoveY( -0.85f,0.8f).OnComplete(delegate
        {
            isController = true;
        });
        Player b = g.GetComponent<Player>();
        player = b;
        QCam.instance.cameraTarget = b.transform;
        QCam.instance.isFollow = true;
        return b;
 
    }

    private void CheckCurBlock()
    {
        // Looks for the block (other than curBlock) whose span covers Player.PlayerPosX. A block
        // at x spans from x - 2.2 to x - 2.19 + width * BlockWidth. Crossing onto it either ends
        // the game on a height mismatch or scores curBlock's width in waves. It then sets the pair
        // curBlock / nextBlock that Move and Update work from.
        float min = 0;
        float max = 0;
        for (int i = 0; i < blockList.Count; i++)
        {
            if (null != curBlock)
            {
                if (curBlock.Equals(blockList[i]))
                {
                    continue;
                }

            }

            min = blockList[i].transform.position.x - 3;
            max = min + Block.BlockWidth * blockList[i].width;

            min += 0.8f;
            max += 0.81f;
            if (min < Player.PlayerPosX && max > Player.PlayerPosX)
            {
                if (null != curBlock)
                {
                    if (isController)
                    {

                        // Heights are compared only once the player is controllable; the first
                        // match just sets curBlock without a check. Equality is excluded here, so
                        // the inner test is effectively curBlock.right < next.left, meaning the
                        // player ran into a higher block.
                        if (curBlock.right != blockList[i].left)
                        {
                            
                            if (curBlock.right <= blockList[i].left)
                            {                                
                                blockLower = true;
                            }
                            Debug.Log(curBlock.right + " / " + blockList[i].left);
                            Debug.Log("死亡");
                            DoGameover();
                            return;
                        }
                        else
                        {
                            AddWaveCnt(curBlock.width);
                        }

                    }
                    
                }

                curBlock = blockList[i];
                // The block after the found one becomes nextBlock, so at least one block must
                // follow it in blockList.
                nextBlock = blockList[i + 1];

                // A mismatch ahead stops acceleration and cuts speed by 20%. In the guide, a gap
                // of +1, -1 or +2 schedules a prompt for exactly that step.
                if (!nextBlock.left.Equals(curBlock.right))
                {
                    isAccing = false;
                    moveSpeed *= 0.8f;
                    if (isGuide)
                    {
                        if (nextBlock.left - curBlock.right == 1)
                        {
                            StartCoroutine(DoForceGuide(0.4f,1));
                        }
                        if (nextBlock.left - curBlock.right == -1)
                        {
                            StartCoroutine(DoForceGuide(0.4f,-1));
                        }
                        if (nextBlock.left - curBlock.right == 2)
                        {
                            StartCoroutine(DoForceGuide(0.4f,2));
                        }
                    }

                   
                }
                // In the guide, landing on a Long block also prompts a +1 step.
                if (isGuide && curBlock.btype.Equals(BlockType.Long))
                {
                    StartCoroutine(DoForceGuide(0.2f,1));
                }
               
            }
        }
        
        
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so the delay elapses before the freeze below. guideStep
    /// records the only step that Move will accept while time is stopped.
    /// </summary>
    private IEnumerator DoForceGuide(float delay,int step)
    { 
        yield return new WaitForSeconds(delay);
        guideStep = step;
        guidePart.Find("OneUp").gameObject.SetActive(false);
        guidePart.Find("OneDown").gameObject.SetActive(false);
        guidePart.Find("TwoUp").gameObject.SetActive(false);
        switch (step)
        {
            case 1:
                guidePart.Find("OneUp").gameObject.SetActive(true);
                break;
            case -1:
                guidePart.Find("OneDown").gameObject.SetActive(true);
                break;
            case 2:
                guidePart.Find("TwoUp").gameObject.SetActive(true);
                break;
                
                    
        }
        // Freezes the game until Move receives the matching step and restores timeScale to 1.
        Time.timeScale = 0;
       
    }

    private void DoGameover()
    {
        // Both CheckCurBlock and the player's gameover_action lead here, so the flag keeps the
        // death sequence from running twice.
        if (isGameover)
        {
            return;
        }

        if (blockLower)
        {
            
            GameObject.Find("Main Camera").transform.DOShakePosition(0.03f,1,10,90,false);
            blockLower = false;
            
        }


        BgMover.isBgMove = false;
        AudioMgr.instance.PlaySound(AudioMgr.instance.DieClip);
        isGameover = true;
        QCam.instance.isFollow = false;
        // Swaps to the dead sprite and plays the fall: it pops 0.5 up, then after 0.2 s drops 8
        // units over 1 s. gameover_action fires only when the drop finishes.
        Sprite spr = Resources.Load<Sprite>("dead1");
        player.avatar.sprite = spr;
        player.avator.transform.localPosition = new Vector3(-0.09f, -0.19f, 0f);
        player.transform.DOMoveX(player.transform.position.x+2, 1f);
        player.transform.DORotate(new Vector3(0f, 0f, -720f), 2f, RotateMode.LocalAxisAdd);
        player.transform.DOMoveY(player.transform.position.y+0.5f, 0.4f);
        player.transform.DOMoveY(player.transform.position.y-8f,1f).SetDelay(0.2f).OnComplete(delegate()
        {
            if (gameover_action != null)
            {
                gameover_action();
            }
        
        });
        
        
    }


    /// <summary>
    /// 获取最前面的block
    /// </summary>
    /// <returns></returns>
    private Block GetHeadBlock()
    {
        // Returns null on an empty list.
        if (blockList.Count > 0 )
        {
            return blockList[0];
        }
        return null;
    }
    
    /// <summary>
    /// 获取最后面的block
    /// </summary>
    /// <returns></returns>
    private Block GetTrailBlock()
    {
        // Returns null on an empty list; callers that read btype need at least one block.
        if (blockList.Count > 0)
        {
            return blockList[blockList.Count - 1];  
        }

        return null;
    }
    /// <summary>
    /// 随机一个Block类型
    /// </summary>
    /// <returns></returns>
    private BlockType RandomBlockType()
    {
        // Example traces: rand 2000 gives Long. rand 5000 after an Up block gives Up, and after an
        // H block gives Down. rand 8000 gives H. A block that follows an Up or Down stays in that
        // direction unless rand is above 7000; after any other type, Up needs rand 2501–4499 and
        // Down needs 4500–6500.
        BlockType type = BlockType.H;
        Block b = GetTrailBlock();
        int rand = Util.GetRand();
        if (rand > 2500)
        {
            if (b.btype.Equals(BlockType.Up))
            {
                if (rand > 7000)
                {
                    type = BlockType.H;
                }
                else
                {
                    type = BlockType.Up;
                }
            }
            else if (b.btype.Equals(BlockType.Down))
            {
                if (rand > 7000)
                {
                    type = BlockType.H;
                }
                else
                {
                    type = BlockType.Down;
                }
            }
            else
            {

                if (rand > 6500)
                {
                    type = BlockType.H;
                }
                else
                {
                    if (rand < 4500)
                    {
                        type = BlockType.Up;
                    }
                    else
                    {
                        type = BlockType.Down;
                    }
                }
                
                
                
            }
        }
        else
        {
            return BlockType.Long;
        }
       return type;

    }

    public override void OnClose()
    {
        // These removals mirror the += in OnOpen; without them, reopening the view would attach
        // handlers twice.
        player.move_action -= Move;
        player.gameover_action -= DoGameover;
        player.addStar_action -= AddStarCnt;
        LORVOTEC.instance.completeVideo -= ReGame;
        QPool.instance.To(player.gameObject, player.name);
        // Blocks go back to the pool under their own names (block, block_long, block_cross), and
        // their stars are cleared first.
        for (int i = 0; i < blockList.Count; i++)
        {
            if (null != blockList[i].gameObject)
            {
                blockList[i].ClearStar();
                QPool.instance.To(blockList[i].gameObject, blockList[i].name);
            }
            
        }

        blockList.Clear();
    }

    private IEnumerator IEDelayPlayMusic()
    {
        // Plays the start sound, then starts the game music 1.5 s later.
        AudioMgr.instance.StopMusic();
        AudioMgr.instance.PlaySound(AudioMgr.instance.BeginClip);
        yield return new WaitForSeconds(1.5f);
        AudioMgr.instance.PlayMusic(AudioMgr.instance.GameBgmClip);

    }

    public override void OnOpen(Hashtable data)
    {
        BgMover.isBgMove = true;
        StartCoroutine(IEDelayPlayMusic());
        // Prepare must run before any AddBlock, because blocks are parented to the new blockGroup.
        Prepare();
        isGameover = false;
        isMoving = false;
        crossCnt = 50;
        // 4 is below level 0's minimum, so the first SpeedController clamp raises it to 7.
        moveSpeed = 4;
        isAccing = true;
        level = 0;

        showedVideo = false;

        wave_cnt = 0;
        wave_t.text = "0";

        star_cnt = 0;
        star_t.text = "0";
        
        // The guide runs until DelayEndGuide stores 1 under "isGuide".
        isGuide = !Util.GetBool(PlayerPrefs.GetInt("isGuide", 0));

        guidePartCnt = 0;
        //生成前面无障碍块
        if (isGuide)
        {
            // Ten guide blocks, all before any cross block (crossCnt sees 49 down to 40). Three
            // are shifted with MoveAndRefresh by +1, -1 and +2, then a Long follows. These cover
            // the steps DoForceGuide prompts.
            AddBlock(BlockType.H);
            AddBlock(BlockType.H);
            AddBlock(BlockType.H);
            AddBlock(BlockType.H);
            AddBlock(BlockType.H).MoveAndRefresh(1,0.08f);
            AddBlock(BlockType.H);
            AddBlock(BlockType.H).MoveAndRefresh(-1,0.08f);
            AddBlock(BlockType.H).MoveAndRefresh(2,0.08f);
            AddBlock(BlockType.Long);
            AddBlock(BlockType.H);
        }else
        {
            // Six flat blocks give a clear run-up before random blocks start.
            var t = 6;
            while (t > 0)
            {
                t -= 1;
                AddBlock(BlockType.H);
            }
        }
        
        AddPlayer();
        // data must contain an int under "UseRole".
        player.ChangeAvatar((int)data["UseRole"]);
        player.move_action += Move;
        player.gameover_action += DoGameover;
        player.addStar_action += AddStarCnt;
        LORVOTEC.instance.completeVideo += ReGame;
        // The two smoke systems are fetched once and then reused across opens.
        if (null == houseSmokes[0])
        {
            houseSmokes[0] = QPool.instance.Get("houseSmoke").GetComponent<ParticleSystem>();
        }
        if (null == houseSmokes[1])
        {
            houseSmokes[1] = QPool.instance.Get("houseSmoke").GetComponent<ParticleSystem>();
        }
        
        
    }

    /// <summary>
    /// Runs when the rewarded video reports completion; false leaves the dead state in place. It
    /// rebuilds the blocks and player in the existing blockGroup and resets crossCnt. level,
    /// moveSpeed and the wave and star counts are carried over.
    /// </summary>
    private void ReGame(bool isComplete)
    {
        if (isComplete)
        {
            AudioMgr.instance.PlayMusic(AudioMgr.instance.GameBgmClip);
            QPool.instance.To(player.gameObject, player.name);
            for (int i = 0; i < blockList.Count; i++)
            {
                if (null != blockList[i].gameObject)
                {
                    blockList[i].ClearStar();
                    QPool.instance.To(blockList[i].gameObject,blockList[i].name);
                }
                
            }

            blockList.Clear();
            BgMover.isBgMove = true;
            crossCnt = 50;
            
            var t = 6;
            while (t > 0)
            {
                t -= 1;
                AddBlock(BlockType.H);
            }
            AddPlayer();
            player.transform.DOMoveX(Player.PlayerPosX,0.8f);
            player.transform.DOMoveY(-0.85f, 0.88f).OnComplete(delegate
            {
                isController = true;
            });  

            isGameover = false;
        }
    }

    /// <summary>
    /// Level sets the acceleration and speed band. Example at level 0: speed climbs from 7 to 10 in
    /// about (10 - 7) / 0.022 ≈ 137 fixed steps. The clamp also runs while not accelerating, so a
    /// 0.8 cut can't drop below minSpeed: 10 becomes 8, but 8 would become 6.4 and then 7.
    /// </summary>
    private void SpeedController()
    {
        switch (level)
        {
            case 0:
                moveAcc = 0.022f;
                minSpeed = 7;
                maxSpeed = 10;
                break;
            case 1:
                moveAcc = 0.025f;
                minSpeed = 8;
                maxSpeed = 11;
                break;
            case 2:
                moveAcc = 0.03f;
                minSpeed = 9;
                maxSpeed = 12;
                break;
            case 3:
                moveAcc = 0.035f;
                minSpeed = 10;
                maxSpeed = 12;
                break;
            case 4:
                moveAcc = 0.04f;
                minSpeed = 11;
                maxSpeed = 13;
                break;
            default:
                moveAcc = 0.045f;
                minSpeed = 12;
                maxSpeed = 14;
                break;
        }
        
        if(isAccing)
            moveSpeed += moveAcc;
        moveSpeed = Mathf.Clamp(moveSpeed,minSpeed,maxSpeed);
    }

    void Update()
    {
        if (isGameover)
        {
            return;
        }
        if (isController)
        {
            // The player's height follows the block it is on.
            player.RefreshPos(curBlock);
        }
        
        
        // Blocks scroll left at moveSpeed units per second; the player never moves in x.
        blockGroup.transform.Translate(Vector2.left * moveSpeed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (isGameover)
        {
            return;
        }

        checkCnt -= 1;
        SpeedController();

        if (checkCnt == 0)
        {

            checkCnt = 30;
            Block head = GetHeadBlock();
            // Each block that has left the screen is pooled and replaced by exactly one new tail
            // block, so the block count stays the same.
            while (head.CheckLeftOut())
            {
                QPool.instance.To(head.gameObject,head.name);
                blockList.RemoveAt(0);
                
                Block b = AddBlock(RandomBlockType());
                // A star is added when rand is above 8500.
                if (Util.GetRand() > 8500)
                {
                    b.AddStar();
                }

                // Only plain blocks may be shifted: above 6000 they move up or down by 1, or by 2
                // when rand is below level * 500. Example at level 2: t is 1000, so rand below
                // 1000 gives a ±2 shift.
                if (!b.name.Equals("block_cross") && !b.name.Equals("block_long"))
                {
                    if (Util.GetRand() > 6000)
                    {
                        int t = level * 500;
                        int num;
                        if (Util.GetRand() < t)
                        {
                            num = 2;
                        }
                        else
                        {
                            num = 1;
                        }
                        b.MoveAndRefresh(Util.GetSign() * num, 0f);
                        
                    }
                }
                head = GetHeadBlock();
            
            }
        }

        // Runs every fixed step, so landings are detected between the 30-tick recycle passes.
        // wave_t is refreshed here because AddWaveCnt tweens wave_cnt over time.
        CheckCurBlock();
        wave_t.text = wave_cnt.ToString();
    }

    private void AddWaveCnt(int num)
    {
        // Tweens to a target fixed at call time over 0.12 s per unit; width 3 takes 0.36 s.
        DOTween.To(()=>wave_cnt,x=>wave_cnt=x,wave_cnt+num,0.12f*num);
    }


    private void AddStarCnt()
    {
        star_cnt += 1;
        star_t.text = star_cnt.ToString();
    }


    public void ClearGame()
    {
        for (int i = 0; i < wave_list.Count; i++)
        {
            blockList[i].ClearStar();
            QPool.instance.To(wave_list[i].gameObject, wave_list[i].name);
        }
        wave_list.Clear();
        QPool.instance.To(player.gameObject,"player");
        // Destroys the scrolling parent together with its blocks; OnOpen's Prepare builds a new
        // one.
        Destroy(blockGroup);
    }


    private IEnumerator DelayEndGuide()
    {
        // After 0.5 s the guide is switched off and the flag is saved, so OnOpen skips the guide
        // next time.
        yield return new WaitForSeconds(0.5f);
        isGuide = false;
        PlayerPrefs.SetInt("isGuide",1);
    }
    
    private void Move(int step)
    {
        // In the guide, any step other than the prompted one is dropped. That includes every step
        // while no prompt is showing, since guideStep is then 0. A matching step resumes time and
        // hides the hints, and the fourth accepted step schedules the end of the guide.
        if (isGuide)
        {
            if (step != guideStep)
            {
                return;
            }
            else
            {
                guideStep = 0;
                Time.timeScale = 1;                
            }

            
            guidePartCnt += 1;
            guidePart.Find("OneUp").gameObject.SetActive(false);
            guidePart.Find("OneDown").gameObject.SetActive(false);
            guidePart.Find("TwoUp").gameObject.SetActive(false);
            if (isGuide && guidePartCnt==4)
            {
                StartCoroutine(DelayEndGuide());
            }
        }
        // Blocks input while a step tween is running, before the landing tween ends, or after
        // death.
        if (isMoving || !isController || isGameover)
        {
            return;
        }
        
        AudioMgr.instance.PlaySound(step > 0 ? AudioMgr.instance.UpClip : AudioMgr.instance.DownClip);
        isMoving = true;
        // The step moves the player's block and the player together by the same amount over 0.08
        // s. isMoving is cleared only on completion, so steps never overlap.
        curBlock.MoveAndRefresh(step,0.08f);

        // Both smokes are parented to curBlock so they scroll with it. x is the block's left edge
        // + 1 for i = 0 and + width * BlockWidth for i = 1. y is player y ± (left - right) - 3.5 +
        // step. Example: step 1 on a level block puts both at player y - 2.5.
        for (int i = 0; i < 2; i++)
        {
            houseSmokes[i].Stop();
            houseSmokes[i].transform.SetParent(curBlock.transform);
            houseSmokes[i].transform.PosX(curBlock.transform.position.x-3+1+i*curBlock.width*Block.BlockWidth);
            houseSmokes[i].transform.PosY(player.transform.position.y+(1-i)*(curBlock.left-curBlock.right)+i*(curBlock.right-curBlock.left)-1.5f+(step-2));
            houseSmokes[i].Play();
        }
        player.transform.DOMoveY(player.transform.position.y + Block.BlockStep * step, 0.08f).SetEase(Ease.Linear).OnComplete(delegate
       {
           isMoving = false;
       });
        // Checked right after the block moved; once the gap ahead is closed, acceleration resumes.
        if (nextBlock.left.Equals(curBlock.right))
        {
            isAccing = true;
        }

       
        
    }

    private void Prepare()
    {
        // Creates a fresh BlockGroup under the game world; every block and its scrolling are tied
        // to it.
        gameWorld = Util.GetGameWorld();
        blockGroup = new GameObject {name = "BlockGroup"};
        blockGroup.transform.SetParentAndNormalize(gameWorld);

    }
}
