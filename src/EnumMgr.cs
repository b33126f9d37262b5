/*
 * Names the scenes, panel effects and alert popups that the views switch between.
 */
using UnityEngine;

public enum EScene
{
    MainView,
    SkinView,
    GameView
}

public enum EPanelType
{
    None,
    DoScale
}

public enum EAlert
{
    VideoView,
    SettingView,
    ShopView,
    EndView,
    TiliView
}
