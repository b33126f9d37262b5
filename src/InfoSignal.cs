/*
 * Int-carrying signals: the Change ones carry deltas, the Refresh ones carry new totals.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class SChangeTili : Signal<int> { }

public class SChangeStar : Signal<int> { }

public class SRefreshTili : Signal<int> { }

public class SRefreshStar : Signal<int> { }
