// Stand-in for the framework's string helpers (RaldaVia.Common): a file name's extension and its name
// without it, and Translate, the localized text of a resource key (no translations ship here: the key).
using System.IO;

namespace RaldaVia.Common
{
    public static partial class StringExtensions
    {
        /// <summary>The extension with its dot ("invoice.pdf" gives ".pdf"), or "".</summary>
        public static string Extension(this string fileName)
        {
            return Path.GetExtension(fileName);
        }

        public static string NameWithoutExtension(this string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        public static string Translate(this string key)
        {
            return key;
        }
    }
}
