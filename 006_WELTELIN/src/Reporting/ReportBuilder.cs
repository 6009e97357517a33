/*
 * Keeps five shared PriteTra.Common.DataType objects, one each for the Bool, VarChar, Int, File
 * and Text kinds, set up by the static constructor, alongside per-instance state: a list of
 * strings, a text value, six string builders and two counters.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Reporting
{
    using System.Collections.Generic;
    using System.Text;
    using System.IO;

    /// <summary>
    /// represents the WELTELIN wrapper to citrix printing service.
    /// </summary>
    public sealed class ReportBuilder
    {
        #region Constructors

        /// <summary>
        /// Initialize static and private fields of the class.
        /// </summary>
        static ReportBuilder()
        {
            // The static constructor runs once, before the first instance is created or any static
            // member is used, so all five shared types exist for every instance.
            boolType = new PriteTra.Common.DataType(PriteTra.Common.DataType.Kind.Bool);
            varCharType = new PriteTra.Common.DataType(PriteTra.Common.DataType.Kind.VarChar);
            intType = new PriteTra.Common.DataType(PriteTra.Common.DataType.Kind.Int);
            fileType = new PriteTra.Common.DataType(PriteTra.Common.DataType.Kind.File);
            textType = new PriteTra.Common.DataType(PriteTra.Common.DataType.Kind.Text);
        }

        #endregion

        #region Private Fields

        private static PriteTra.Common.DataType boolType;
        private static PriteTra.Common.DataType varCharType;
        private static PriteTra.Common.DataType intType;
        private static PriteTra.Common.DataType fileType;
        private static PriteTra.Common.DataType textType;
        /// <summary>
        /// Both limits are 25, and because they are constants, their values are copied at compile
        /// time into any code that reads them.
        /// </summary>
        private const int FirstLimit = 25;
        private const int SecondLimit = 25;
        private IList<string> items;
        private string text;
        private StringBuilder firstBuilder;
        private StringBuilder secondBuilder;
        private StringBuilder thirdBuilder;
        private StringBuilder fourthBuilder;
        private StringBuilder fifthBuilder;
        private StringBuilder sixthBuilder;
        /// <summary>
        /// Both counters start at zero, the default for int fields.
        /// </summary>
        private int firstCounter;
        private int secondCounter;

        #endregion
    }
}
