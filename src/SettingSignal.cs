/*
 * The sound and music toggles carry no data; the refresh signals carry the resulting on/off state.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class SChangeSound : Signal
{
    public SChangeSound() { }
}
public class SChangeMusic : Signal
{
    public SChangeMusic() { }
}
public class SRefreshSound : Signal<bool> { }
public class SRefreshMusic : Signal<bool> { }
