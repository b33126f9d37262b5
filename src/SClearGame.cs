using UnityEngine;
using strange.extensions.signal.impl;

/// <summary>
/// GameMediator binds this signal to GameView.ClearGame.
/// </summary>
public class SClearGame : global::strange.extensions.signal.impl.Signal { }
