/*
 * Maps one row of the country directory onto typed read-only properties. Each getter asks the
 * runtime field accessor for a named column of this instance and casts the result. Nothing is
 * cached in the class, so every read goes back through the accessor. Instances come from the
 * constructors or from the two static FindByKey overloads, which branch on whether a session was
 * passed. The static FieldName fields repeat the same column names for code that refers to columns
 * as objects rather than as strings.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion


namespace CountryClassifiers
{
    #region CountryClassifier

    /// <summary>
    /// Country classifier record stored under "IXRARIX.O001_OKSM". Unlike the other records it has
    /// no separate id column; KOD is its first field.
    /// </summary>
    [Serializable]
    public class CountryClassifier : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// The public constructor fixes the data name. Each literal copy of that name in this class
        /// must match it, because FindByKey passes its own copy of the string instead of reading it
        /// from here.
        /// </summary>
        public CountryClassifier()
            : base("IXRARIX.O001_OKSM")
        {
        }

        /// <summary>
        /// Lets a derived type bind these column properties to another data name. The one-argument
        /// call in CreateClone also resolves here, since this is the only constructor taking a
        /// single argument.
        /// </summary>
        protected CountryClassifier(string DataName)
            : base(DataName)
        {
        }

        protected CountryClassifier(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Deserialization constructor for the Serializable type. It passes the serialized state to
        /// the base constructor of the same shape, and no code in this class calls it directly.
        /// </summary>
        protected CountryClassifier(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {}

        /// <summary>
        /// Forwards the definition, session and key unchanged to the protected three-argument
        /// constructor, so the instance built here is of this class rather than of the base.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
        {
            return new CountryClassifier(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone()
        {
            // Whatever the helper returns must be a string or convert to one, because the string
            // constructor is the only overload this call can bind to.
            return new CountryClassifier(Runtime2.EntityHelper.osj(this));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Code
        {
            get
            {
                // The column is matched by name at run time. If the accessor yields a non-null
                // value of another type, the cast throws InvalidCastException; a null passes
                // through the cast as null.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryShortName
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME11");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryFullName
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME12");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryAlpha2Code
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ALFA2");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryAlpha3Code
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ALFA3");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryDescription
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMDESCR");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CountryIsActual
        {
            get
            {
                // The actuality flag is read through the same text type as the names, so callers
                // receive it as text.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMAKT");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue CountryUpdatedDate
        {
            get
            {
                // DATA_UPD is the only date-typed column in this record, so this getter casts to
                // the date type instead of text.
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATA_UPD");
            }
        }

        /// <summary>
        /// FindByKey() and FindByKey(true) bind here: this is the only overload that gives f a
        /// default, and a bool argument matches bool exactly. With no session the factory helper
        /// gets the data name and flag; otherwise the loader helper also receives the session
        /// first.
        /// </summary>
        public static CountryClassifier FindByKey(bool f = true, Domain.Session s = null )
        {
            if( s == null )
            {
                return (CountryClassifier)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.O001_OKSM", f);
            }
            return (CountryClassifier) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.O001_OKSM", f);
        }


		/// <summary>
		/// Any non-bool argument, such as FindByKey(42) or a string key, binds here by boxing to
		/// object, and so does a bool already boxed as object. With no session the creator helper
		/// gets the data name and key; otherwise the finder helper gets the session, data name and
		/// key in that order.
		/// </summary>
		public static CountryClassifier FindByKey( object f, Domain.Session s = null )
        {
            if(s==null)
            {
                return (CountryClassifier)Runtime2.EntityCreator.osz("IXRARIX.O001_OKSM", f);
            }
            return (CountryClassifier)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.O001_OKSM", f);
        }


        /// <summary>
        /// Each FieldName wraps the same literal that its getter passes to the accessor, so
        /// renaming a column means changing both places.
        /// </summary>
        public static readonly FieldNames.FieldName KOD__x0020__Column = new FieldNames.FieldName("KOD");

        public static readonly FieldNames.FieldName NAME11__x0020__Column = new FieldNames.FieldName("NAME11");

        public static readonly FieldNames.FieldName NAME12__x0020__Column = new FieldNames.FieldName("NAME12");

        public static readonly FieldNames.FieldName ALFA2__x0020__Column = new FieldNames.FieldName("ALFA2");

        public static readonly FieldNames.FieldName ALFA3__x0020__Column = new FieldNames.FieldName("ALFA3");

        public static readonly FieldNames.FieldName NOMDESCR__x0020__Column = new FieldNames.FieldName("NOMDESCR");

        public static readonly FieldNames.FieldName NOMAKT__x0020__Column = new FieldNames.FieldName("NOMAKT");

        /// <summary>
        /// DATA_UPD is the column that CountryUpdatedDate reads.
        /// </summary>
        public static readonly FieldNames.FieldName DATA_UPD__x0020__Column = new FieldNames.FieldName("DATA_UPD");
    }
    #endregion
}
