/*
 * Loads prefabs and sprites from Resources into static fields in Awake so other code can reach
 * them without a reference. In Start it fills QPool with first instances: one player, six blocks,
 * three long blocks, one cross block, six stars and two smoke effects. Because Awake loads the
 * prefabs before Start runs, the pool coroutine can instantiate them.
 */
using System.Collections.Generic;
using UnityEngine;
public class ResManager : MonoBehaviour {

    public static GameObject player_prefab;
    public static GameObject role_prefab;

    public static GameObject block_prefab;
    public static GameObject blockLong_prefab;
    public static GameObject blockCross_prefab;
    public static GameObject star_prefab;

    public static GameObject houseSmokeFx_prefab;

    /// <summary>
    /// 波浪皮肤
    /// </summary>
    public static List<Sprite> HouseH_Sheet = new List<Sprite>();
    /// <summary>
    /// HouseH_MAX and HouseV_MAX set how many numbered sprites LoadSpriteSkin reads from house/h/
    /// and house/v/.
    /// </summary>
    public static int HouseH_MAX = 6;
    public static List<Sprite> HouseV_Sheet = new List<Sprite>();
    public static int HouseV_MAX = 1;
    public static List<Sprite> role_Sheet = new List<Sprite>();

    public static Sprite wave0_horizontal;
    public static Sprite wave0_up;
    public static Sprite wave0_down;

    public static Sprite[] avatar_stand = new Sprite[19];
    public static Sprite[] avatar_surf = new Sprite[19];

    void Awake() {
        player_prefab = Resources.Load("Prefab/player") as GameObject;
        block_prefab = Resources.Load("Prefab/block") as GameObject;
        blockLong_prefab = Resources.Load("Prefab/block_long") as GameObject;
        blockCross_prefab = Resources.Load("Prefab/block_cross") as GameObject;
        star_prefab = Resources.Load("Prefab/star") as GameObject;

        houseSmokeFx_prefab = Resources.Load("Prefab/houseMoveSmoke_fx") as GameObject;

        wave0_horizontal = Resources.Load<Sprite>("Skin/2/h0");
        wave0_up = Resources.Load<Sprite>("Skin/2/v0");
        wave0_down = Resources.Load<Sprite>("Skin/2/v0");

        // Paths run from Avatar/0stand to Avatar/18stand, one for each slot of the 19-long array;
        // a missing sprite leaves null in its slot.
        for (int i = 0; i < 19; i++) {
            avatar_stand[i] = Resources.Load<Sprite>("Avatar/" + i + "stand");
        }

        LoadSpriteSkin(HouseH_Sheet, "house/h/", HouseH_MAX);
        LoadSpriteSkin(HouseV_Sheet, "house/v/", HouseV_MAX);
        LoadSpriteSkin(role_Sheet, "me/", 6);
    }

    void Start() {

        // Run as a coroutine so the block creation can be spread over several frames.
        StartCoroutine(CreateAssetsToPool());
    }

    System.Collections.IEnumerator CreateAssetsToPool() {

        QPool.instance.To(GameObject.Instantiate(player_prefab), "player");

        int cnt = 6;

        while (cnt > 0) {

            cnt--;

            GameObject go = GameObject.Instantiate(block_prefab);

            // Renaming drops the "(Clone)" suffix that Instantiate adds, so each pooled object's
            // name equals its pool key.
            go.name = "block";

            QPool.instance.To(go, "block");

            // Only the block loop yields, so the six blocks take six frames, and everything after
            // it is created in the same frame as the last block.
            yield return null;
        }

        cnt = 3;

        while (cnt > 0) {

            cnt--;

            GameObject go = GameObject.Instantiate(blockLong_prefab);

            go.name = "block_long";

            QPool.instance.To(go, "block_long");
        }

        GameObject go2 = GameObject.Instantiate(blockCross_prefab);

        go2.name = "block_cross";

        QPool.instance.To(go2, "block_cross");

        cnt = 6;

        while (cnt > 0) {

            cnt--;

            GameObject go = GameObject.Instantiate(star_prefab);

            go.name = "star";

            QPool.instance.To(go, "star");
        }

        cnt = 2;

        while (cnt > 0) {

            cnt--;

            GameObject go = GameObject.Instantiate(houseSmokeFx_prefab);

            go.name = "houseSmoke";

            QPool.instance.To(go, "houseSmoke");
        }
    }

    void LoadSpriteSkin(List<Sprite> list, string url, int max) {

        for (int i = 0; i < max; i++) {

            // Util.Cat("house/h/", "0") gives house/h/0, so with max 6 the list gets h/0 to h/5,
            // appended after anything already in it.
            list.Add(Resources.Load<Sprite>(Util.Cat(url, i.ToString())));
        }
    }
}
