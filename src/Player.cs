/*
 * Controls the player character. Touch swipes and W/S keys become lane steps raised through
 * move_action, and GameView calls Move to tween the body up or down. RefreshPos tilts and lifts
 * the body to follow sloped blocks. A coroutine makes the face blink by swapping sprites. Trigger
 * contacts with boxes or stars raise gameover_action or addStar_action. A finished Move tween
 * clears GameView.isMoving, and RefreshPos does nothing while that flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

public class Player : MonoBehaviour
{
    public System.Action<int> move_action;
    private static Player _instance;
    private bool eyeOpen;
    public GameObject avator;
    /// <summary>
    /// Fixed world x of the player; RefreshPos uses it to find how far along the current block the
    /// player stands.
    /// </summary>
    public static int PlayerPosX = -4;
    private Vector3 eyeOpenPos = new Vector3(-0.09f, -0.921f, 0);
    private Vector3 eyeClosePos = new Vector3(-0.09f, -0.2f, 0);
    private const int RotAngle = 11;
    public SpriteRenderer avatar;
    public System.Action gameover_action;
    public System.Action addStar_action;

    /// <summary>
    /// One arm flag per finger, for up to two touches, so a swipe fires at most once per press.
    /// </summary>
    private   bool[] isTouch = new bool[2];


    public static Player instance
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
        eyeOpen = true;
        StartCoroutine(ChangeAvatorPic());
    }

    /// <summary>
    /// Loops forever: the open-eye sprite for 3 seconds, then the closed variant for 0.2 seconds,
    /// each with its own offset. The sprite path is read from MainView.roleId on every swap, so a
    /// role change shows at the next blink.
    /// </summary>
    IEnumerator ChangeAvatorPic()
    {
        while (true)
        {
            if (eyeOpen)
            {
                Sprite sp = Resources.Load<Sprite>("me/" + MainView.roleId);

                avator.GetComponent<SpriteRenderer>().sprite = sp;
                eyeOpen = false;
                avator.transform.localPosition = eyeOpenPos;

                yield return new WaitForSeconds(3f);
            }
            else
            {
                Sprite sp = Resources.Load<Sprite>("me/" + MainView.roleId + "-" + MainView.roleId);
                avator.GetComponent<SpriteRenderer>().sprite = sp;

                eyeOpen = true;
                avator.transform.localPosition = eyeClosePos;

                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Arms the finger's slot only on the frame its touch begins.
    /// </summary>
    void OnTouchbegin(int i)
    {
        if (Input.GetTouch(i).phase == TouchPhase.Began)
        {
            isTouch[i] = true;
        }
    }

    void OnTouching(int i)
    {
        // A move with a vertical delta above 10 pixels fires once. Up passes +touchCount and down
        // passes -touchCount, so with two fingers down the step is 2. The slot then stays disarmed
        // until that finger touches again.
        if (Input.GetTouch(i).phase == TouchPhase.Moved && isTouch[i])
        {
            Debug.Log("delta " + Input.GetTouch(i).deltaPosition);
            if (move_action != null)
            {
                if (Mathf.Abs(Input.GetTouch(i).deltaPosition.y) > 10)
                {
                    if (Input.GetTouch(i).deltaPosition.y > 0)
                    {
                        move_action.Invoke(Input.touchCount);
                        isTouch[i] = false;
                    }
                    else
                    {
                        move_action.Invoke(-Input.touchCount);
                        isTouch[i] = false;
                    }
                }
            }
        }
    }

    void Update()
    {
        //手机端 滑动屏幕
        if (Input.touchCount == 1)
        {
            // Touches are read even after game over; with three or more touches, none are
            // processed.
            OnTouchbegin(0);
            OnTouching(0);
        }

        if (Input.touchCount == 2)
        {
            OnTouchbegin(0);
            OnTouchbegin(1);
            OnTouching(0);
            OnTouching(1);
        }

        // Keyboard input is accepted only during play while control is enabled.
        if (GameView.isGameover || !GameView.isController)   //电脑端 按键W和S对应上下
        {
            return;
        }
        InputController();
    }

    /// <summary>
    /// 玩家位置刷新 如果当前左脚方块是上下坡 则玩家朝向倾斜
    /// </summary>
    /// <param name="curBlock"></param>
    public void RefreshPos(Block curBlock)
    {
        // Skipped during a Move tween, so slope following does not fight the vertical tween.
        if (null == curBlock || GameView.isMoving)
        {
            return;
        }
        if (curBlock.btype.Equals(BlockType.Up))
        {
            transform.DORotate(new Vector3(0, 0, RotAngle), 0.2f);
            // startX is 3 units left of the block's position, and toX is the player's fraction of
            // the way across the block; the height changes only for 0 < toX < 1. For example, at
            // toX 0.5 on an up block the height is surface + 4.05 - BlockStep/2.
            float startX = curBlock.transform.position.x - 3;
            float toX = (PlayerPosX - startX) / Block.BlockWidth;
            if (toX > 0 && toX < 1)
            {
                transform.PosY(curBlock.transform.GetChild(0).position.y + 4.05f - Block.BlockStep + Block.BlockStep * toX);
            }
        }
        else if (curBlock.btype.Equals(BlockType.Down))
        {
            transform.DORotate(new Vector3(0, 0, -RotAngle), 0.2f);
            float startX = curBlock.transform.position.x - 3;
            float toX = (PlayerPosX - startX) / Block.BlockWidth;
            if (toX > 0 && toX < 1)
            {
                // Down slopes start 4.3 above the surface and fall by BlockStep across the block.
                transform.PosY(curBlock.transform.GetChild(0).position.y + 4.3f - Block.BlockStep * toX);
            }
        }
        else
        {
            transform.DORotate(new Vector3(0, 0, 0), 0.2f);
            // On flat blocks the player stays 4.15 above the block's first child.
            transform.PosY(curBlock.transform.GetChild(0).position.y + 4.15f);
        }
    }

    /// <summary>
    /// 玩家移动
    /// </summary>
    /// <param name="step"></param>
    public void Move(int step)
    {
        // Tweens by step world units over 0.12 seconds; the completion callback is what turns
        // slope following back on.
        transform.DOMoveY(transform.position.y + step, 0.12f).OnComplete(() =>
        {
            GameView.isMoving = false;
        });
    }

    private void InputController()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (move_action != null)
            {
                // Holding D while pressing W or S doubles the step, the same as a two-finger
                // swipe.
                if (Input.GetKey(KeyCode.D))
                {
                    move_action.Invoke(2);
                }
                else
                {
                    move_action.Invoke(1);
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (move_action != null)
            {
                if (Input.GetKey(KeyCode.D))
                {
                    move_action.Invoke(-2);
                }
                else
                {
                    move_action.Invoke(-1);
                }
            }
        }
    }

    /// <summary>
    /// 更换主角头像
    /// </summary>
    /// <param name="idx"></param>
    public void ChangeAvatar(int idx)
    {
        // Sets the avatar renderer directly; the blink coroutine still loads its sprites from
        // MainView.roleId, not from idx.
        avatar.sprite = Resources.Load<Sprite>("me/" + idx);
        avator.transform.localPosition = eyeOpenPos;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The camera shake and game over happen only when a listener is attached; the star case
        // below runs on its own.
        if (col.CompareTag("Box") && gameover_action != null)
        {
            GameObject.Find("Main Camera").transform.DOShakePosition(0.03f, 1, 10, 90, false, true);

            gameover_action.Invoke();
        }
        if (col.CompareTag("Star"))
        {
            AudioMgr.instance.PlaySound(AudioMgr.instance.CoinClip);
            // The star is returned to the pool under the "star" key instead of being destroyed.
            QPool.instance.To(col.gameObject, "star");

            if (addStar_action != null)
            {
                addStar_action.Invoke();
            }
        }

    }
}
