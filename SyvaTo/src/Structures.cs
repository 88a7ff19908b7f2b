/*
 * Declares shared enums for add kinds, avatar animations, transformation modes, AI actions and
 * button positions, each numbered from zero in declared order.
 */
namespace SyvaTo
{
    public enum AddType
    {
        PhysicActor,
        None,
        GameScreen,
    }

    public enum AvatarAnimation
    {
        Running,
        Dancing,
        Idle,
        Macarena
    }

    public enum TransformationMode
    {
        Move,
        Rotate,
        Scale,
    }

    public enum AIAction
    {
        Avoiding,
        Following,
    }

    public enum ButtonPosition
    {
        LeftDown,
        RightDown,
        Left,
        Right,
        Top,
        Bottom,
        MiddleLeft,
    }
}
