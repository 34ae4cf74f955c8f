/*
 * Whether a tween target is left alone or enabled before it plays.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
