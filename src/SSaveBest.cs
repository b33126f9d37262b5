/*
 * Carries a wave count; SaveBestCommand keeps it if it beats the best.
 */
using strange.extensions.signal.impl;

public class SSaveBest : Signal<int> {}
