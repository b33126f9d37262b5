/*
 * Places one building block on a grid of vertical steps, records the step index of its left and
 * right edges, gives it a random skin and manages the stars placed on its box child. SetPos is the
 * entry point: it places the block, derives left, right and width from the type, then calls
 * ChangeTex. MoveAndRefresh later shifts the block by whole steps, and CheckLeftOut reports when
 * it has scrolled past the left edge. Stars are taken from and returned to QPool under the name
 * "star".
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
/// <summary>
/// Up and Down are slopes whose two edges differ by one step; Long is two units wide.
/// </summary>
public enum BlockType
{
    H,
    Up,
    Down,
	Long,
	Cross
}

public class Block : MonoBehaviour {

    /// <summary>
    /// World width of one block unit, multiplied by width in CheckLeftOut.
    /// </summary>
    public const float BlockWidth = 6f;
    /// <summary>
    /// Height of one grid step: index IdxY sits at IdxY * 1.11 local units.
    /// </summary>
    public const float BlockStep = 1.11f;
    private Transform blockPos;
    private Transform box;

    public int left;//top
    public int right;//bot
    public int width;
    public BlockType btype;

	public List<SpriteRenderer> blockTex = new List<SpriteRenderer> ();//color changer
	public List<SpriteRenderer> blockBottomTex = new List<SpriteRenderer>();//bottom light chanager



	/// <summary>
	/// Shared by every block, so each block's skin is picked relative to the last skin chosen by
	/// any block.
	/// </summary>
	private static int skinIdx = 0;

	public static Color32[] MyColors_H = new Color32[] {
		new Color(229/255f,158/255f,144/255f),
		new Color(83/255f,201/255f,1f),
		new Color(92/255f,92/255f,92/255f),
		new Color(90/255f,166/255f,146/255f),
		new Color(135/255f,89/255f,228/255f),
		new Color(186/255f,108/255f,167/255f)
	};

	public static Color[] MyColors_V = new Color[] {
		new Color(221/255f,130/255f,36/255f)
	};
    void Awake()
    {
        // Both children must exist under these names, since SetPos, AddStar, ClearStar and
        // ChangeTex use them directly.
        blockPos = transform.Find("block");
        box = transform.Find("box");
    } 
	public void SetPos (float px, int IdxY, BlockType btype){
        transform.PosY(-5);
		transform.PosX (px);
        blockPos.LocalPosY(IdxY * BlockStep);

        // Example: IdxY 3 gives Up left 2, right 3; Down left 3, right 2; H, Long and Cross 3 on
        // both sides.
        if (btype.Equals(BlockType.Up))
        {
            left = IdxY - 1;
            right = IdxY;
        }else if (btype.Equals(BlockType.Down))
        {
            left = IdxY;
            right = IdxY - 1;
        }else
        {
            left = IdxY;
            right = IdxY;
        }
        this.btype = btype;
        width = btype.Equals(BlockType.Long) ? 2 : 1;
        if (width == 2)
        {
            // A Long block's box sits one step higher, e.g. IdxY 2 puts it at 3 * 1.11 = 3.33.
            transform.Find("box").LocalPosY((IdxY + 1) * BlockStep);
        }
		ChangeTex ();
	}

    public void AddStar()
    {
        var go = QPool.instance.Get("star");
        if(null == go)
        {
            go = GameObject.Instantiate(ResManager.star_prefab);
            // ClearStar finds stars by this name, so it must match the pool key.
            go.name = "star";
        }
        go.SetActive(true);
        go.transform.SetParentAndNormalize(box);
        go.transform.localScale = Vector2.one * 2f;
        go.transform.LocalPosX(0);
        // The star is placed 4 world units above blockPos's current height.
        go.transform.PosY(blockPos.position.y + 4);
    }
    public void ClearStar()
    {
        // Counts down so a child leaving box during the loop does not shift the indices still to
        // visit.
        for (int i = box.childCount-1 ; i >=0; i--)
        {
            var go = box.GetChild(i).gameObject;
            if (go.name.Equals("star"))
            {
                QPool.instance.To(go, "star");
            }
        }
    }

    public void MoveAndRefresh(int offsetIdxY,float dur = .08f)
    {
        // Only blockPos is tweened, but left and right change at once, so logic sees the new step
        // before the motion finishes.
        blockPos.DOMoveY(blockPos.position.y+ offsetIdxY * BlockStep, dur)
            .SetEase(Ease.InCubic);
        this.left += offsetIdxY;
        this.right += offsetIdxY;
    }
    public bool CheckLeftOut()
    {
        // True once the block's right end passes x = -8: width 1 at x = -14.5 ends at -8.5 and is
        // out, while a Long block there ends at -2.5 and stays.
        return transform.position.x + width * BlockWidth < -8;
    }

	void ChangeTex(){
        if (transform.name.Equals("block_long"))
        {
            box.Find("box0").gameObject.SetActive(true);
            box.Find("box1").gameObject.SetActive(true);
            // Random.Range(0,2) yields 0 or 1, so exactly one box is hidden; Long blocks then go
            // on to pick a skin.
            box.Find("box"+Random.Range(0,2)).gameObject.SetActive(false);
        }
        if (transform.name.Equals("block_cross"))
        {
            box.Find("box0").gameObject.SetActive(true);
            box.Find("box1").gameObject.SetActive(true);
            box.Find("box" + Random.Range(0, 2)).gameObject.SetActive(false);
            // Cross blocks stop here and keep their current sprites and colors.
            return;
        }
        int range = (btype == BlockType.H || btype == BlockType.Long) ? ResManager.HouseH_MAX : ResManager.HouseV_MAX;
		// Adding 1 to range-1 before the modulo never repeats the previous index: range 6, skinIdx
		// 4, step 3 gives 7 % 6 = 1.
		skinIdx = (skinIdx+Random.Range(1,range))%range;

		switch (btype) {
		case BlockType.Long:
		case BlockType.H:
			for (int i = 0; i < blockTex.Count; i++) {
                blockTex[i].transform.ScaleX(1);
				blockTex [i].sprite = ResManager.HouseH_Sheet [skinIdx];
			}
			ChangeBottomColor (MyColors_H[skinIdx]);
			break;
		case BlockType.Up:
            blockTex[0].transform.ScaleX(1);
            blockTex[0].sprite = ResManager.HouseV_Sheet[skinIdx];
            ChangeBottomColor (MyColors_V[skinIdx]);
			break;
		case BlockType.Down:
            // Down reuses the vertical sprite mirrored horizontally, while Up keeps scale 1.
            blockTex[0].transform.ScaleX(-1);
            blockTex[0].sprite = ResManager.HouseV_Sheet[skinIdx];
            ChangeBottomColor (MyColors_V[skinIdx]);
			break;
		default:
			break;
		}
	}

	void ChangeBottomColor(Color c){
		for (int i = 0; i < blockBottomTex.Count; i++) {
			// A zero-duration DOColor applies the color immediately.
			blockBottomTex [i].DOColor (c,0);
		}
	}
}
