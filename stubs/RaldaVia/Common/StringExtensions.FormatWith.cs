// Stand-in for the framework's string helper FormatWith (RaldaVia.Common): string.Format on the format.
namespace RaldaVia.Common
{
    public static partial class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
