// Stand-in for the framework's string helper IsNullOrEmpty (RaldaVia.Common): string.IsNullOrEmpty on the value.
namespace RaldaVia.Common
{
    public static partial class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
