// Stand-in for the framework's string helper FormatEx (RaldaVia.Common): string.Format on the text as format.
namespace RaldaVia.Common
{
    public static partial class StringExtensions
    {
        public static string FormatEx(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
