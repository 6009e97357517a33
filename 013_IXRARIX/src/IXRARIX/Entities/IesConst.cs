namespace IXRARIX.Entities
{
    /// <summary>
    /// Constants of the IES schema: the code pages of its exchange files, the names of company
    /// options, the sources of an import (PROCESS_IMPORT_OBJECT.LoadFrom).
    /// </summary>
    public static class IesConst
    {
        public static class Encoding
        {
            public static readonly System.Text.Encoding Windows1251 = System.Text.Encoding.GetEncoding(1251);
            public static readonly System.Text.Encoding CP866 = System.Text.Encoding.GetEncoding(866);
        }

        public static class OptionNames
        {
            /// <summary>Unloaded acts are zipped.</summary>
            public const string IsZipAct = "IsZipAct";
        }

        /// <summary>
        /// Values of PROCESS_IMPORT_OBJECT.LoadFrom: 0 a record of the database, 1 a file.
        /// </summary>
        public enum LoadFrom
        {
            Table = 0,
            XML = 1
        }
    }
}
