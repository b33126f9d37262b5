/*
 * Shop alert view whose init only runs the BaseView setup and whose open and close hooks do
 * nothing, leaving all behavior to ShopMediator.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

/// <summary>
/// ShopView.cs
/// </summary>
public class ShopView : BaseView{

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnOpen(System.Collections.Hashtable data)
    {
    }

    public override void OnClose() 
    {
    }
}
