/*
 * Defines the option sets the controls choose between: client target level, server or callback
 * running modes, dialog placement and animation, rotation and slide behaviour, scroll direction
 * and speed, ticker style and transition effects. Every member has an explicit value, so the
 * numbers stay the same if members are reordered. The zero member of each enum is the value a
 * field of that type holds until it is set.
 */
namespace ASPNET.WebControls {
    public enum ClientTargetLevel {
        Auto = 0,
        Downlevel = 1,
        Uplevel = 2,
        Accessible = 3,
    }

    public enum ControlRunningMode {
        Server = 0,
        Callback = 1,
    }

    /// <summary>
    /// Default (0) is separate from the nine explicit positions, which run from 1 to 9.
    /// </summary>
    public enum DialogAlignType {
        Default = 0,
        TopLeft = 1,
        TopCentre = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomCentre = 5,
        BottomRight = 6,
        MiddleLeft = 7,
        MiddleCentre = 8,
        MiddleRight = 9,
    }

    public enum DialogAnimationType {
        None = 0,
        Outline = 1,
        Live = 2,
    }

    public enum DownLevelOutputType {
        RandomSlide = 0,
        FirstSlide = 1,
    }

    /// <summary>
    /// This is the only internal enum here, so it is visible only inside this assembly.
    /// </summary>
    internal enum JavaScriptArrayType {
        Dense = 0,
        Sparse = 1,
    }

    /// <summary>
    /// Get is a third mode beyond the two in ControlRunningMode, so the two enums cannot be swapped
    /// by value.
    /// </summary>
    public enum PagerRunningMode {
        PostBack = 0,
        Callback = 1,
        Get = 2,
    }

    public enum RotationEffect {
        None = 0,
        Fade = 1,
        Pixelate = 2,
        Dissolve = 3,
        GradientWipe = 4,
    }

    public enum RotationType {
        ContentScroll = 0,
        SlideShow = 1,
        RandomSlide = 2,
        SmoothScroll = 3,
    }

    public enum ScrollDirection {
        Up = 0,
        Left = 1,
    }

    public enum SlidePath {
        Direct = 0,
        Boomerang = 1,
    }

    public enum SlideType {
        None = 0,
        ExponentialAccelerate = 1,
        ExponentialDecelerate = 2,
        Linear = 3,
        QuadraticAccelerate = 4,
        QuadraticDecelerate = 5,
    }

    public enum SmoothScrollSpeed {
        Medium = 0,
        Slow = 1,
        Fast = 2,
    }

    public enum TickerType {
        Default = 0,
        StatusBar = 1,
    }

    /// <summary>
    /// Custom (1) sits between None and the named effects, which run from 2 to 22.
    /// </summary>
    public enum TransitionType {
        None = 0,
        Custom = 1,
        Dissolve = 2,
        Fade = 3,
        IrisCircle = 4,
        IrisCircleIn = 5,
        IrisCross = 6,
        IrisCrossIn = 7,
        IrisDiamond = 8,
        IrisDiamondIn = 9,
        IrisPlus = 10,
        IrisPlusIn = 11,
        IrisSquare = 12,
        IrisSquareIn = 13,
        IrisStar = 14,
        IrisStarIn = 15,
        Pixelate = 16,
        Wheel2 = 17,
        Wheel8 = 18,
        WipeDown = 19,
        WipeLeft = 20,
        WipeRight = 21,
        WipeUp = 22,
    }
}
