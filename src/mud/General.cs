/*
 * Defines four movement directions, visible only inside the assembly, and a callback that receives
 * a float progress value.
 */
namespace mud
{
    internal enum MoveDirection
    {
        MoveDirection_Up,
        MoveDirection_Down,
        MoveDirection_Right,
        MoveDirection_Left
    }
    public delegate void UIProgressUpdateCallback(float progress);
}
