/*
 * Defines the wave shapes and a wave segment that moves up and down in steps and tracks the
 * integer level at each of its ends. The level is the moving part's local y plus 7, so ResetPos at
 * y -7 puts both ends at 0. Single up and down pieces report one end a level lower. Move and
 * SetPos shift the piece and then recompute left and right, while ChangeColor only tints the
 * sprites.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 海浪类型 去除静态海浪
/// </summary>
public enum WaveType
{
    /// <summary>
    /// 左右连接一个
    /// </summary>
    Signle_Horizontal,


    /// <summary>
    /// 左连接
    /// </summary>
    Signle_Up,

    /// <summary>
    /// 右连接
    /// </summary>
    Signle_Down,

    /// <summary>
    /// 左右连接三个
    /// </summary>
    Long,

    /// <summary>
    /// 山洞
    /// </summary>
    Cave
}
public class Wave : MonoBehaviour
{
    /// <summary>
    /// 海浪的样式 区分存档
    /// </summary>
    public SpriteRenderer[] wave_top;
    public SpriteRenderer[] wave_bottom;
    /// <summary>
    /// 移动的对象
    /// </summary>
    public Transform moveActor;
    /// <summary>
    /// 左边一端的值
    /// </summary>
    public int left;
    /// <summary>
    /// 右边的值
    /// </summary>
    public int right;
    /// <summary>
    /// 海浪的宽度
    /// </summary>
    public int width;

    /// <summary>
    /// 海浪的类型 用于判断
    /// </summary>
    public WaveType type;

    /// <summary>
    /// Tint for waves that are not highlighted: 85% brightness on each colour channel.
    /// </summary>
    Color dark_color = new Color(0.85f, 0.85f, 0.85f, 1);
    void Awake()
    {
    }

    public void ChangeColor(bool isHighlight)
    {
        foreach (SpriteRenderer item in wave_top)
        {
            item.color = isHighlight ? Color.white : dark_color;
        }

        foreach (SpriteRenderer item in wave_bottom)
        {
            item.color = isHighlight ? Color.white : dark_color;
        }
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="step"></param>
    public void Move(int step)
    {
        // left and right keep their old values until the 0.12-second tween completes.
        moveActor.DOMoveY(moveActor.position.y + step, 0.12f).OnComplete(() =>
        {
            RefreshPos();
        });
    }

    /// <summary>
    /// 当海浪移动完毕后调用 刷新海浪的两端位置
    /// </summary>
    void RefreshPos()
    {
        // The cast truncates toward zero, so a fractional y such as -6.5 gives level 1 instead of
        // rounding.
        int startPos = (int)moveActor.localPosition.y + 7;
        left = right = startPos;
        if (type == WaveType.Signle_Up)
        {
            left = startPos - 1;
        }
        else if (type == WaveType.Signle_Down)
        {
            right = startPos - 1;
        }
    }


    /// <summary>
    /// 重置海浪的初始位置
    /// </summary>
    public void ResetPos()
    {
        moveActor.PosY(-7);
        RefreshPos();
    }

    /// <summary>
    /// 根据偏移值设置偏移
    /// </summary>
    /// <param name="offsetY"></param>
    public void SetPos(int offsetY)
    {
        // Each offset unit moves the wave 0.8 world units, so levels are read from a y that can be
        // fractional.
        moveActor.AddPosY(0.8f * offsetY);
        RefreshPos();
    }

    /// <summary>
    /// 设置海浪的类型
    /// </summary>
    /// <param name="type"></param>
    public void SetType(WaveType type)
    {

        // Reads the first child rather than moveActor. Long and Cave get width 3 and keep their
        // current sprite.
        int startPos = (int)transform.GetChild(0).localPosition.y + 7;
        this.type = type;
        switch (type)
        {
            case WaveType.Signle_Horizontal:
                left = right = startPos;
                width = 1;
                wave_top[0].sprite = ResManager.wave0_horizontal;
                break;
            case WaveType.Signle_Up:
                left = startPos - 1;
                right = startPos;
                width = 1;
                wave_top[0].sprite = ResManager.wave0_up;
                break;
            case WaveType.Signle_Down:
                left = startPos;
                right = startPos - 1;
                width = 1;
                wave_top[0].sprite = ResManager.wave0_down;
                break;
            case WaveType.Long:
                left = right = startPos;
                width = 3;
                break;
            case WaveType.Cave:
                left = right = startPos;
                width = 3;
                break;
            default:
                break;
        }
    }
}
