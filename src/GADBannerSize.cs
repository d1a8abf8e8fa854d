/*
 * Numbers banner sizes from 1 up to 5, so zero matches no named size.
 */
using Facebook.MiniJSON;
using UnityEngine;

public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER,
    FULL_BANNER,
    LEADERBOARD,
    MEDIUM_RECTANGLE,
}
