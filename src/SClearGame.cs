/*
 * Parameterless signal that GameMediator forwards to GameView.ClearGame while registered.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class SClearGame : Signal { }
