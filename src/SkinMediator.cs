/*
 * Connects the skin screen view to the app's signals. Button clicks from the view become scene,
 * alert, unlock and use-role dispatches. Refresh signals are routed back into the view's redraw
 * methods. Pay callbacks from LORVOTEC.instance are forwarded as star changes. OnRegister
 * subscribes the same handlers that OnRemove unsubscribes, so the two lists must stay paired.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class SkinMediator : Mediator
{
    [Inject]
    public SkinView v { get; set; }

    [Inject]
    public SEnterScene enterScene_signal {get;set;}

    [Inject]
    public SOpenAlert openAlert_signal {get;set;}

    [Inject]
    public SRefreshRoleList refreshRoleList_signal {get;set;}
    [Inject]
    public SChangeStar changeStar_signal { get; set; }
    [Inject]
    public SRefreshStar refreshStar_signal { get; set; }
    [Inject]
    public SUnlockRole unlockRole_signal { get; set; }

    [Inject]
    public SRefreshRole refreshRole_signal { get; set; }
    [Inject]
    public SUseRole useRole_signal { get; set; }

    public override void OnRegister()
    {
        v.OnInit();
        v.clickAction += OnClick;
        LORVOTEC.instance.onSdkPay_action+=OnSdkPay;
        refreshStar_signal.AddListener(v.RefreshStar);
        refreshRoleList_signal.AddListener(v.RefreshRoleList);
        refreshRole_signal.AddListener(v.RefreshRoleLock);

    }
    public override void OnRemove()
    {
        v.clickAction -= OnClick;
        LORVOTEC.instance.onSdkPay_action-=OnSdkPay;
        refreshStar_signal.RemoveListener(v.RefreshStar);
        refreshRoleList_signal.RemoveListener(v.RefreshRoleList);
        refreshRole_signal.RemoveListener(v.RefreshRoleLock);
    }

    /// <summary>
    /// Passes the paid amount straight through as the star change.
    /// </summary>
    void OnSdkPay(int num)
    {
        changeStar_signal.Dispatch(num);
    }



    void OnClick(string btnName)
    {
         // Every button name must be at least six characters long for Substring to succeed. A name
         // like unlock_btn#3 carries the role index after the '#', which SkinView builds into each
         // unlock button's name.
         if(btnName.Substring(0,6).Equals("unlock"))
         {
            Debug.Log("解锁 "+btnName.Split('#')[1]);
            unlockRole_signal.Dispatch(int.Parse(btnName.Split('#')[1]));
         }

         // Avatar names are handled here. Every other name, including unlock ones, falls through
         // to the switch, where only the three fixed names act.
         if (btnName.Substring(0,6).Equals("avatar"))
         {
            Debug.Log("使用 "+btnName.Split('#')[1]);
            useRole_signal.Dispatch(int.Parse(btnName.Split('#')[1]));
         }
         else
         {
            switch (btnName)
            {
                case "close_btn":
                    enterScene_signal.Dispatch(EScene.MainView);
                    break;
                case "shop_btn":
                    openAlert_signal.Dispatch(EAlert.ShopView);
                    break;
                case "random_btn":
                    // -1 is the index sent for the random button. SkinProxy.UseRole ignores it
                    // because no unlocked entry equals -1.
                    useRole_signal.Dispatch(-1);
                    break;
            }
         }
    }
    
}
