/*
 * Holds one shared text constant, the label for required fields.
 */
namespace IXRARIX.Common
{
    public class Constants
    {
        public const string RequiredField = "Обязательное поле";
    }
}
