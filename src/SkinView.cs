/*
 * Draws the skin screen: six character slots with star and best thresholds, an unlock button per
 * slot, the star count and the saved best wave. OnOpen fills everything from a Hashtable with the
 * keys StarLine, BestLine, Star and Roles. The refresh methods are also called again later through
 * the mediator's signals.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkinView : BaseView
{
    public Text wave_t;
    int[] star_list;
    int[] best_list;
    public RectTransform character_scroll;
    public Text star_t;

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnOpen(Hashtable data)
    {
        // These lists must be set before RefreshRoleList runs, because it reads indices 0 to 5 of
        // both.
        star_list = (int[])data["StarLine"];
        best_list = (int[])data["BestLine"];
        RefreshStar((int)data["Star"]);
        RefreshRoleList();
        RefreshRoleLock((int[])data["Roles"]);
        // Resets the scroll to a fixed start position each time the screen opens.
        character_scroll.anchoredPosition = new Vector2(1400,-240);
        int best = PlayerPrefs.GetInt("best",0);
        wave_t.text = best.ToString();
    }

    public void RefreshRoleList()
    {
        for (int i = 0; i < 6; i++)
        {
            // Slots are child objects named 0 to 5 under the scroll.
            character_scroll.Find(i+"/tip/star_t").GetComponent<Text>().text = star_list[i].ToString();
            character_scroll.Find(i+"/tip/best_t").GetComponent<Text>().text = best_list[i].ToString();
        }
    }

    [Inject]
    public InfoProxy infoProxy{get;set;}

    public void RefreshRoleLock(int [] roles)
    {


        foreach (var role in roles)
        {
            Debug.Log("role "+role);
        }
           for (int i = 0; i < 6; i++)
           {
                // Shows the unlock button only for slots whose index is absent from roles. The
                // button name ends in #i so the mediator can parse the index.
                character_scroll.Find(i+"/tip/unlock_btn#"+i).gameObject.SetActive(!CheckRole(roles,i));
           }
    }

    bool CheckRole(int[] roles,int idx)
    {
        for (int i = 0; i < roles.Length; i++)
        {
            if (idx == roles[i])
            {
                return true;
            }
        }
        return false;
    }

    public void RefreshStar(int num)
    {
        star_t.text = num.ToString();
    }
}
