/*
 * Turns shop alert clicks into actions. Close dispatches the close signal, and each of the three
 * buy buttons calls LORVOTEC.instance.GPPay with its own product id string.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;

public class ShopMediator : Mediator
{
    [Inject]
    public ShopView v { get; set; }
    [Inject]
    public SCloseAlert closeAlert_signal { get; set; }

    public override void OnRegister()
    {
        v.OnInit();
        v.clickAction += OnClick;
    }

    public override void OnRemove()
    {
    }

    void OnClick(string btnName)
    {
        Debug.Log(btnName);
        switch (btnName)
        {
            case "close_btn":
                closeAlert_signal.Dispatch();
                break;
            // Button names and product ids are matched as literal strings, and an unmatched name
            // is only logged.
            case "buy6_btn":
                LORVOTEC.instance.GPPay("zjcl.149coins");
 
                break;
            case "buy12_btn":
                LORVOTEC.instance.GPPay("zjcl.249coins");
                break;
            case "buy18_btn":
                LORVOTEC.instance.GPPay("zjcl.699coins");
                break;
        }
    }
}
