/*
 * Signals for panel navigation: a scene name, an alert name, and closing the top alert.
 */
using strange.extensions.signal.impl;


public class SEnterScene : Signal<EScene>{}

public class SOpenAlert : Signal<EAlert>{}

public class SCloseAlert : Signal{}
