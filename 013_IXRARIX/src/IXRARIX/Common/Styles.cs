/*
 * Names five colour styles as string constants whose values equal their names.
 */
namespace IXRARIX.Common
{
    public class Styles
    {
        public const string Gray = "Gray";
        public const string Blue = "Blue";
        public const string DarkBlue = "DarkBlue";
        public const string Red = "Red";
        public const string DarkRed = "DarkRed";
    }
}
