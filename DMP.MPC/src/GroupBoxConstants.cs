/*
 * Fixed drawing limits: a sweep angle and minimum control height and width.
 */
namespace DMP.MPC
{
    public class GroupBoxConstants
    {
        public const int SweepAngle = 90;
        public const int MinControlHeight = 32;
        public const int MinControlWidth = 96;
        public GroupBoxConstants() { }
    }
}
