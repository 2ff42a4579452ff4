namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the animation will play.
    /// </summary>
    [DoNotObfuscateNGUI]
    public enum Direction
    {
        /// <summary>
        /// The values are fixed explicitly, so reordering the members does not change them.
        /// </summary>
        Reverse = -1,   // Play the animation in reverse
        Toggle = 0, // If the animation is playing forward, it will reverse. If it's playing backwards, it will go forwards.
        Forward = 1,    // Play the animation forward
    };

    /// <summary>
    /// Whether the animation will disable the game object after its tween has finished playing.
    /// </summary>
    [DoNotObfuscateNGUI]
    public enum DisableCondition
    {
        /// <summary>
        /// The signs match Direction: -1 goes with Reverse and 1 with Forward.
        /// </summary>
        DisableAfterReverse = -1,   // Disable if the animation is playing in reverse
        DoNotDisable = 0,   // Keep the game object active after the animation
        DisableAfterForward = 1,    // Disable when the animation plays in the forward direction, but not when it plays in reverse
    };

    [DoNotObfuscateNGUI]
    public enum EnableCondition
    {
        /// <summary>
        /// Values are explicit, from 0 to 2, and do not depend on declaration order.
        /// </summary>
        DoNothing = 0,      // Don't enable the game object
        EnableThenPlay = 1, // Enable the game object before animation starts playing forward
        IgnoreDisabledState = 2,    // Will play the animation even when the game object is disabled
    };
}
