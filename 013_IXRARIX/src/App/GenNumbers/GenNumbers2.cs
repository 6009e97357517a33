/*
 * Maps rows of the IXRARIX.GEN_NUMBERS table to a persistent entity with read-only ID, entity,
 * name and next-number columns, and adds static helpers. CompareNames and FormatMessage both take
 * a value from SQLFunctionStore.genNext. FormatMessage then places that value first among the
 * caller's format arguments. SplitByChar cuts a string at each separator position that
 * SplitUtils.findColumn reports.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using TextTypes;
using NumberTypes;


namespace App.GenNumbers
{
    ///<summary>
    ///Persistent class documentation.
    ///</summary>
    [System.Serializable]
    public partial class GenNumbers2 : PersistentObjectBase
    {
        #region Constructors/Destructors

        /// <summary>
        /// Keep this data name identical to the string in Find and FindBy.
        /// </summary>
        public GenNumbers2() : base("IXRARIX.GEN_NUMBERS") { }

        // no direct creation
        protected GenNumbers2(string DataName) : base(DataName) { }

        // no direct creation
        protected GenNumbers2(ObjectDefinition od, Session apartment, Object pkValue)
            : base(od, apartment, pkValue) { }

        // no direct creation
        protected GenNumbers2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityInstance CreateWithContext(ObjectDefinition od, Session apartment, Object pkValue)
        {
            return new GenNumbers2(od, apartment, pkValue);
        }

        protected override EntityInstance CreateCopy()
        {
            return new GenNumbers2(DataName);
        }

        /// <summary>
        /// These names must match the strings the properties pass to _GetProperty.
        /// </summary>
        static GenNumbers2()
        {
            GenNumbersIdField = new FieldName("GenNumbersID");
            EntityIdField = new FieldName("EntityID");
            NumberNameField = new FieldName("NumberName");
            NextNumberField = new FieldName("NextNumber");
        }

        #endregion

        #region Properties

        //-------------------------------------------------------------
        [System.Diagnostics.DebuggerNonUserCode]
        public IdValue GenNumbersId
        {
            get { return (IdValue)_GetProperty("GenNumbersID"); }
        }
        //-------------------------------------------------------------
        [System.Diagnostics.DebuggerNonUserCode]
        public CodeValue EntityId
        {
            get { return (CodeValue)_GetProperty("EntityID"); }
        }
        //-------------------------------------------------------------
        [System.Diagnostics.DebuggerNonUserCode]
        public TextValue NumberName
        {
            get { return (TextValue)_GetProperty("NumberName"); }
        }
        //-------------------------------------------------------------
        [System.Diagnostics.DebuggerNonUserCode]
        public CodeValue NextNumber
        {
            get { return (CodeValue)_GetProperty("NextNumber"); }
        }

        #endregion
        #region Static Access
        public static GenNumbers2 Find(bool f = true, Session s = null)
        {
            if (s != null)
                return (GenNumbers2)s.SelectByPrimaryKey("IXRARIX.GEN_NUMBERS", f);
            else
                return (GenNumbers2)ObjectStore.SelectByPrimaryKey("IXRARIX.GEN_NUMBERS", f);
        }

        public static GenNumbers2 FindBy(Object f, Session s = null)
        {
            if (s != null)
                return (GenNumbers2)s.LoadByPrimaryKey("IXRARIX.GEN_NUMBERS", f);
            else
                return (GenNumbers2)ObjectStore.LoadByPrimaryKey("IXRARIX.GEN_NUMBERS", f);
        }
        /// <summary>
        /// Returns genNext's result unchanged, with both strings passed as given.
        /// </summary>
        public static int CompareNames(string ports, string envs) => SQLFunctionStore.genNext(ports, envs);

        public static string FormatMessage(string ports, string envs, string format, params object[] args)
        {
            // Slot 0 is kept free for the generated number, so the caller's args move to index 1
            // and up.
            var pr = new object[args.Length + 1];
            args.CopyTo(pr, 1);

            // envs is formatted while slot 0 is still null, so a {0} in it renders as empty; for
            // example, args ("A", 5) with envs "X{1}-{2}" give "XA-5".
            var numb = SQLFunctionStore.genNext(ports, string.Format(envs, pr));
            pr[0] = numb;

            // If genNext returned 17, format "{0}/{1}" would give "17/A": {0} is the number and
            // {1} onward are the original args.
            return string.Format(format, pr);
        }

        /// <summary>
        /// Split a string with quotes
        /// </summary>
        /// <param name="text"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static ArrayList SplitByChar(string text, char separator)
        {
            ArrayList arr = new ArrayList();
            int start = 0;

            // Checked before the loop so that Substring is never called on null.
            Require.ArgBeNotNull(text); 

            while(true)
            {
                // The search resumes at start, just past the previous separator; findColumn, not a
                // plain IndexOf, decides which separators count.
                var sep = SplitUtils.findColumn(text, separator, start);
                if (sep == -1)
                {
                    // The piece after the last separator is always added, so the list is never
                    // empty: text with no separator yields one element holding all of it.
                    arr.Add(text.Substring(start));
                    break;
                }
                else
                {
                    arr.Add(text.Substring(start, sep - start));
                    // Steps past the separator itself; for "a,b" with ',' reported at 1 this adds
                    // "a", sets start to 2 and then adds "b". A separator at the very end leaves
                    // an empty last element once findColumn reports -1.
                    sep += 1; start = sep;
                }
            }

            return arr;
        }
        #endregion
    }
}
