/*
 * Alert view whose init only runs the BaseView setup and whose open and close hooks do nothing.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

/// <summary>
/// TiliView.cs
/// </summary>
public class TiliView : BaseView{

    public int tili = 0;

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
