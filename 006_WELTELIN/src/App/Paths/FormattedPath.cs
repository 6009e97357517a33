/*
 * Renders a composite format string whose placeholders are filled from property values read off
 * one base object, one value for each path in the list, in order.
 */
using System.Diagnostics;

using RaldaVia.Common;
using RaldaVia.Entities;

namespace App.Paths
{
    public class FormattedPath
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BaseObject baseObject;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string format;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PathStringList pathList;

        public BaseObject GetBaseObject()
        {
            return this.baseObject;
        }

        public FormattedPath( BaseObject baseObject, string format, PathStringList pathList )
        {
            this.baseObject = baseObject;
            this.format = format;
            this.pathList = pathList;
        }

        public override string ToString()
        {
            if (this.baseObject == null)
            {
                return string.Empty;
            }
            else
            {
                // Argument i is the value at pathList[i], so format item {0} takes the first path.
                // With "{0} {1}" and two paths, the result joins both values with a space. A null
                // object yields an empty string without reading any path.
                object[] cases = new object[this.pathList.Length];

                for (int index = 0; index < cases.Length; index++)
                {
                    cases[index] = this.baseObject.GetProperty_byPathString(this.pathList[index]);
                }

                return string.Format(this.format, cases);
            }
        }
    }
}
