/*
 * Orders FileInfo objects by last write time, creation time or name, with the key and direction
 * fixed by the CompareType given to the constructor. Compare dispatches on that stored value to
 * one of three static helpers, each passing a flag for descending order. Descending order flips
 * the sign of the ascending result. A CompareType outside the six handled cases makes every pair
 * compare as equal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using IXRARIX.Server;

namespace IXRARIX.Server
{
    internal class FilesComparer : Comparer<FileInfo>
    {
        public FilesComparer(CompareType type)
        {
            currentType = type;
        }

        private CompareType currentType;
        /// <summary>
        /// Returns the helper's result unchanged, so a negative value puts x before y in a sort.
        /// </summary>
        public override int Compare(FileInfo x, FileInfo y)
        {
            switch (currentType)
            {
                case CompareType.LastWriteAsc:
                    return LastWriteMethod(x, y, false);
                case CompareType.LastWriteDesc:
                    return LastWriteMethod(x, y, true);
                case CompareType.CreationDateAsc:
                    return CreationTimeMethod(x, y, false);
                case CompareType.CreationDateDesc:
                    return CreationTimeMethod(x, y, true);
                case CompareType.NameAsc:
                    return FilenameMethod(x, y, false);
                case CompareType.NameDesc:
                    return FilenameMethod(x, y, true);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Compares the DateTime values directly. For example, x written later than y gives 1
        /// ascending and -1 descending, and equal times give 0 in both directions.
        /// </summary>
        private static int LastWriteMethod(FileInfo x, FileInfo y, bool isDesc)
        {
            if (x.LastWriteTime > y.LastWriteTime)
            {
                return isDesc ? -1 : 1;
            }

            if (x.LastWriteTime < y.LastWriteTime)
            {
                return isDesc ? 1 : -1;
            }

            return 0;
        }

        /// <summary>
        /// Works like LastWriteMethod but uses the creation time.
        /// </summary>
        private static int CreationTimeMethod(FileInfo x, FileInfo y, bool isDesc)
        {
            if (x.CreationTime > y.CreationTime)
            {
                return isDesc ? -1 : 1;
            }

            if (x.CreationTime < y.CreationTime)
            {
                return isDesc ? 1 : -1;
            }

            return 0;
        }

        private static int FilenameMethod(FileInfo x, FileInfo y, bool isDesc)
        {
            // Uses String.CompareTo, which compares with the current culture's rules. Descending
            // negates that result, so "a" against "b" gives a negative value ascending and a
            // positive one descending.
            return isDesc ? -x.Name.CompareTo(y.Name) : x.Name.CompareTo(y.Name);
        }
    }
}
