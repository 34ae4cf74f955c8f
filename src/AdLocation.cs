/*
 * Numbered ad placement points, from the main-window banner through quit, starting at one.
 */
using UnityEngine;
public enum AdLocation
{
    mainWindowBanner = 1,
    playingWindowBanner = 2,
    freeJewel = 3,
    revive = 4,
    resultDoubleAward = 5,
    defeat = 6,
    success = 7,
    result = 8,
    returnMain = 9,
    quit = 10,
}
