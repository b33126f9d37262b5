/*
 * Skin signals: unlock and use carry an int, and role refresh carries an int array.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class SRefreshRoleList:Signal { }

public class SUnlockRole : Signal<int> { }

public class SRefreshRole:Signal<int[]> { }

public class SUseRole : Signal<int> { }
