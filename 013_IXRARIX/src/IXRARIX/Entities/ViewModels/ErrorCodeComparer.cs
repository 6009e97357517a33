using System;
using System.Collections.Generic;

namespace IXRARIX.Entities.ViewModels
{
    /// <summary>
    /// Orders objects by their error code, the code's dot-separated parts compared as numbers where
    /// both are numbers ("5.2" before "5.10"), else as text.
    /// </summary>
    public class ErrorCodeComparer<T> : IComparer<T>
    {
        private readonly Func<T, string> code;

        public ErrorCodeComparer(Func<T, string> code)
        {
            this.code = code;
        }

        public int Compare(T x, T y)
        {
            string[] a = (code(x) ?? string.Empty).Split('.');
            string[] b = (code(y) ?? string.Empty).Split('.');
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                int c = long.TryParse(a[i], out long na) && long.TryParse(b[i], out long nb)
                    ? na.CompareTo(nb)
                    : string.CompareOrdinal(a[i], b[i]);
                if (c != 0)
                    return c;
            }
            return a.Length.CompareTo(b.Length);
        }
    }
}
