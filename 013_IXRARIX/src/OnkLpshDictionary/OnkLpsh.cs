/*
 * Represents one row of the drug-therapy scheme directory. Most properties read their named
 * columns through the runtime accessor and cast them to id, text or date values. Lekp differs: its
 * getter passes the raw ID_LEKP field through a converter before casting to OnkLekp, and its
 * setter hands the same field and the new value to a writer helper. The static FindByKey overloads
 * return instances through session-aware or session-free helpers. The static FieldName fields list
 * the same column names, including ID_LEKP.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion


namespace OnkLpshDictionary
{
    #region OnkLpsh

    /// <summary>
    /// Drug-therapy scheme record stored under "IXRARIX.N021_ONK_LPSH". It is the only record here
    /// with a writable property, a reference to OnkLekp.
    /// </summary>
    [Serializable]
    public class OnkLpsh : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// Sets the data name. It is repeated literally in both FindByKey overloads, so all three
        /// must agree.
        /// </summary>
        public OnkLpsh()
            : base("IXRARIX.N021_ONK_LPSH")
        {
        }

        protected OnkLpsh(string DataName)
            : base(DataName)
        {
        }

        protected OnkLpsh(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Forwards deserialization to the base constructor of the same shape, which is what keeps
        /// this Serializable type restorable as OnkLpsh.
        /// </summary>
        protected OnkLpsh(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {}

        /// <summary>
        /// Builds the instance with the protected three-argument constructor, passing definition,
        /// session and key unchanged.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
        {
            return new OnkLpsh(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone()
        {
            // Binds to the string constructor, the only constructor with one parameter.
            return new OnkLpsh(Runtime2.EntityHelper.osj(this));
        }

        public Types.IdValue LpshId
        {
            get
            {
                // The id column is distinct from the scheme code and the record id read below.
                return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N021OnkLpshID");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue LpshZapId
        {
            get
            {
                // ID_ZAP is read as text, not as an id value.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_ZAP");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue LpshShCode
        {
            get
            {
                // The scheme code is also read as text, using the same cast as ID_ZAP.
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CODE_SH");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue LpshDateBegin
        {
            get
            {
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue LpshDateEnd
        {
            get
            {
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
            }
        }

        public OnkLekpDictionary.OnkLekp Lekp
        {
            get
            {
                // The accessor result goes through the converter first, and only then is it cast
                // to OnkLekp. A non-null converter result of another type throws
                // InvalidCastException.
                return (OnkLekpDictionary.OnkLekp)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_LEKP"));
            }
            set
            {
                // The setter writes through the same ID_LEKP field object that the getter reads.
                // The getter and setter therefore stay paired only while both use the identical
                // column name.
                Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_LEKP"), value);
            }
        }

        /// <summary>
        /// FindByKey() and FindByKey(true) resolve here, since only this overload defaults f and a
        /// bool argument matches exactly.
        /// </summary>
        public static OnkLpsh FindByKey(bool f = true, Domain.Session s = null )
        {
            if( s == null )
            {
                return (OnkLpsh)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N021_ONK_LPSH", f);
            }
            return (OnkLpsh) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N021_ONK_LPSH", f);
        }


		/// <summary>
		/// Non-bool keys bind here by boxing. A null session routes to the creator helper;
		/// otherwise the finder receives the session, data name and key.
		/// </summary>
		public static OnkLpsh FindByKey( object f, Domain.Session s = null )
        {
            if(s==null)
            {
                return (OnkLpsh)Runtime2.EntityCreator.osz("IXRARIX.N021_ONK_LPSH", f);
            }
            return (OnkLpsh)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N021_ONK_LPSH", f);
        }


        public static readonly FieldNames.FieldName N021OnkLpshID__x0020__Column = new FieldNames.FieldName("N021OnkLpshID");

        public static readonly FieldNames.FieldName ID_ZAP__x0020__Column = new FieldNames.FieldName("ID_ZAP");

        public static readonly FieldNames.FieldName CODE_SH__x0020__Column = new FieldNames.FieldName("CODE_SH");

        public static readonly FieldNames.FieldName DATEBEG__x0020__Column = new FieldNames.FieldName("DATEBEG");

        public static readonly FieldNames.FieldName DATEEND__x0020__Column = new FieldNames.FieldName("DATEEND");

        /// <summary>
        /// ID_LEKP is listed last. It is the column behind the Lekp reference, not a text property
        /// of this record.
        /// </summary>
        public static readonly FieldNames.FieldName ID_LEKP__x0020__Column = new FieldNames.FieldName("ID_LEKP");
    }
    #endregion

}
