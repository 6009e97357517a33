/*
 * Partial declarations that fix the base class of each entity and add nested month constants to
 * DICTIONARY_BASE. VMP_DIRECT_LIST, VMP_DIRECT_MO, DICTIONARY_BASE and EHR_MET_INTRO derive from
 * IESDataObject, VMP_DIRECT_LIST_FILE from RaldaVia.Entities.FILE, and ADDED_SCHET from SCHET.
 * Their fields and factories are declared in ModelClasses.cs. Every base type given here must
 * match the one given there, or the partial class will not compile.
 */
using System;

#nullable disable
namespace IXRARIX.Entities
{
    public partial class ADDED_SCHET : SCHET
    {
    }

    public partial class DICTIONARY_BASE
    {
        /// <summary>
        /// Month numbers 1 through 12, each equal to its name suffix, for use with the MonthBegin
        /// choice field; nothing here restricts a field to these values.
        /// </summary>
        public static class _MonthBegin
        {
            public const Int32 _1 = 1;
            public const Int32 _2 = 2;
            public const Int32 _3 = 3;
            public const Int32 _4 = 4;
            public const Int32 _5 = 5;
            public const Int32 _6 = 6;
            public const Int32 _7 = 7;
            public const Int32 _8 = 8;
            public const Int32 _9 = 9;
            public const Int32 _10 = 10;
            public const Int32 _11 = 11;
            public const Int32 _12 = 12;
        }

        /// <summary>
        /// Holds the same twelve values as _MonthBegin, so a begin and an end month compare as
        /// plain integers, for example _3 &lt; _11.
        /// </summary>
        public static class _MonthEnd
        {
            public const Int32 _1 = 1;
            public const Int32 _2 = 2;
            public const Int32 _3 = 3;
            public const Int32 _4 = 4;
            public const Int32 _5 = 5;
            public const Int32 _6 = 6;
            public const Int32 _7 = 7;
            public const Int32 _8 = 8;
            public const Int32 _9 = 9;
            public const Int32 _10 = 10;
            public const Int32 _11 = 11;
            public const Int32 _12 = 12;
        }
    }

    public partial class VMP_DIRECT_LIST : IESDataObject
    {
    }

    public partial class VMP_DIRECT_LIST_FILE : RaldaVia.Entities.FILE
    {
    }

    public partial class VMP_DIRECT_MO : IESDataObject
    {
    }

    public partial class ADDED_SCHET : SCHET
    {
    }

    public partial class DICTIONARY_BASE : IESDataObject
    {
    }

    public partial class EHR_MET_INTRO : IESDataObject
    {
    }
}
