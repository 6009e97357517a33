/*
 * Wraps one row of the drug directory: an id, a drug code, an international name and a validity
 * period. Each property is read on demand by column name through the runtime accessor and cast to
 * its value type. The static FindByKey overloads pick a session-aware or session-free helper
 * depending on whether a session is supplied. The static FieldName fields mirror the column names
 * used by the getters.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion


namespace OnkLekpDictionary
{
    #region OnkLekp

    /// <summary>
    /// Record of the anticancer drug directory, stored under "IXRARIX.N020_ONK_LEKP"; OnkLpsh.Lekp
    /// resolves its ID_LEKP column to this type.
    /// </summary>
    [Serializable]
    public class OnkLekp : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// Fixes the data name. The FindByKey overloads pass their own literal copy of it, so both
        /// must change together.
        /// </summary>
        public OnkLekp()
            : base("IXRARIX.N020_ONK_LEKP")
        {
        }

        /// <summary>
        /// Lets a subclass reuse these property mappings under another data name. CreateClone also
        /// binds here, since this is the only single-argument constructor.
        /// </summary>
        protected OnkLekp(string DataName)
            : base(DataName)
        {
        }

        protected OnkLekp(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Deserialization constructor. It forwards the serialized state to the base, which keeps
        /// this Serializable type restorable as OnkLekp.
        /// </summary>
        protected OnkLekp(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {}

        /// <summary>
        /// Passes all three arguments unchanged to the protected constructor, so the produced
        /// instance is an OnkLekp.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
        {
            return new OnkLekp(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone()
        {
            return new OnkLekp(Runtime2.EntityHelper.osj(this));
        }

        public Types.IdValue LekpId
        {
            get
            {
                // The id column is separate from the drug code read by LekpCode.
                return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N020OnkLekpID");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue LekpCode
        {
            get
            {
                // ID_LEKP is read here as plain text. OnkLpsh uses a column of the same name but
                // converts it into an OnkLekp object instead.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_LEKP");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue LekpInternationalName
        {
            get
            {
                // MNN is stored as text like the code, so both getters share the same cast.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MNN");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue LekpDateBegin
        {
            get
            {
                // Both period bounds are date-typed. A null from the accessor passes through the
                // cast as null, and a non-date value throws.
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue LekpDateEnd
        {
            get
            {
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
            }
        }

        /// <summary>
        /// Takes calls with no argument or a bool. Without a session the factory helper is used;
        /// with one, the loader helper receives the session ahead of the data name.
        /// </summary>
        public static OnkLekp FindByKey(bool f = true, Domain.Session s = null )
        {
            if( s == null )
            {
                return (OnkLekp)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N020_ONK_LEKP", f);
            }
            return (OnkLekp) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N020_ONK_LEKP", f);
        }


		/// <summary>
		/// Binds for any key that is not a compile-time bool, for example a number or a string. The
		/// session check then selects either the creator helper or the finder helper.
		/// </summary>
		public static OnkLekp FindByKey( object f, Domain.Session s = null )
        {
            if(s==null)
            {
                return (OnkLekp)Runtime2.EntityCreator.osz("IXRARIX.N020_ONK_LEKP", f);
            }
            return (OnkLekp)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N020_ONK_LEKP", f);
        }


        /// <summary>
        /// Each FieldName must carry exactly the literal its getter uses, or code addressing
        /// columns through these fields would name a different column.
        /// </summary>
        public static readonly FieldNames.FieldName N020OnkLekpID__x0020__Column = new FieldNames.FieldName("N020OnkLekpID");

        public static readonly FieldNames.FieldName ID_LEKP__x0020__Column = new FieldNames.FieldName("ID_LEKP");

        public static readonly FieldNames.FieldName MNN__x0020__Column = new FieldNames.FieldName("MNN");

        public static readonly FieldNames.FieldName DATEBEG__x0020__Column = new FieldNames.FieldName("DATEBEG");

        /// <summary>
        /// DATEEND is the column that LekpDateEnd reads.
        /// </summary>
        public static readonly FieldNames.FieldName DATEEND__x0020__Column = new FieldNames.FieldName("DATEEND");
    }
    #endregion

}
