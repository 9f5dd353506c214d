using UnityEngine;

/// <summary>
/// Enumeration of the available Ad sizes.
/// </summary>
public enum AdSize
{
    /// <summary>
    /// There are no explicit values, so these members number 0 to 4 in order, and reordering them
    /// changes their meaning.
    /// </summary>
    BANNER,

    IAB_MRECT,

    IAB_BANNER,

    IAB_LEADERBOARD,

    SMART_BANNER
}

/// <summary>
/// Enumeration of the vertical positions on the screen.
/// </summary>
public enum AdVerticalPosition
{
    /// <summary>
    /// Center of the Screen.
    /// </summary>
    CENTER_VERTICAL = 0,

    /// <summary>
    /// Top of the Screen.
    /// </summary>
    TOP = 1,

    /// <summary>
    /// Bottom of the Screen.
    /// </summary>
    BOTTOM = 2
}

/// <summary>
/// Enumeration of the horizontal positions on the screen.
/// </summary>
public enum AdHorizontalPosition
{
    /// <summary>
    /// Center of the Screen.
    /// </summary>
    CENTER_HORIZONTAL = 0,

    /// <summary>
    /// Left of the Screen.
    /// </summary>
    LEFT = 1,

    /// <summary>
    /// Right of the Screen.
    /// </summary>
    RIGHT = 2
}
