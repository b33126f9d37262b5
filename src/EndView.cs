/*
 * Fills the end-of-round labels from GameView's static wave and star counts and the tili and Best
 * values passed in, then calls LORVOTEC's ShowInsert and LoadInsert. ShakeTiliTip briefly shakes
 * the tili box when the mediator refuses a replay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// EndView.cs
/// </summary>
public class EndView : BaseView{

    public int tili = 0;

    public Text score_t;
    public Text star_t;
    public Text best_t;
    public Transform tili_box;
    public Text tili_t;

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnOpen(System.Collections.Hashtable data)
    {
        // The open data must hold int values under "tili" and "Best"; the unboxing casts throw
        // otherwise.
        tili = (int)data["tili"];

        score_t.text = GameView.wave_cnt.ToString();
        star_t.text = GameView.star_cnt.ToString();
        // Shows the higher of the two: wave_cnt 12 against Best 9 shows 12, while a tie shows
        // Best.
        if (GameView.wave_cnt > (int)data["Best"])
        {
            best_t.text = GameView.wave_cnt.ToString();
        }
        else 
        {
            best_t.text =data["Best"].ToString();
        }

        tili_t.text = tili.ToString();


        LORVOTEC.instance.ShowInsert(null);
        LORVOTEC.instance.LoadInsert();
    }

    public void ShakeTiliTip() 
    {
        tili_box.DOShakePosition(0.15f, 6f, 20, 90);
    }
}
