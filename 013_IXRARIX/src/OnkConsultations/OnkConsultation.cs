/*
 * Exposes one row of the consultation directory through read-only properties: an id, a code, a
 * name and two period bounds. Each property fetches its named column from the runtime accessor on
 * every read and casts it to a value type. The static FindByKey overloads return instances, using
 * a session-aware helper when a session is given and a session-free one otherwise. The static
 * FieldName fields repeat the column names for callers that need them as objects.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion


namespace OnkConsultations
{
    #region OnkConsultation

    /// <summary>
    /// Record of the oncology consultation-type directory, stored under "IXRARIX.N019_ONK_CONS" and
    /// read column by column by name.
    /// </summary>
    [Serializable]
    public class OnkConsultation : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// Used when the record is created directly. It fixes the data name that FindByKey also
        /// passes as a literal, so the two strings must agree.
        /// </summary>
        public OnkConsultation()
            : base("IXRARIX.N019_ONK_CONS")
        {
        }

        protected OnkConsultation(string DataName)
            : base(DataName)
        {
        }

        protected OnkConsultation(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Routes deserialization of this Serializable type through the base constructor of the
        /// same shape.
        /// </summary>
        protected OnkConsultation(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {}

        /// <summary>
        /// Hands the definition, session and key straight to the protected constructor, so the
        /// result is typed as this class.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
        {
            return new OnkConsultation(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone()
        {
            // Binds to the string constructor, the only single-argument one in this class.
            return new OnkConsultation(Runtime2.EntityHelper.osj(this));
        }

        public Types.IdValue ConsultationId
        {
            get
            {
                // Unlike CountryClassifier, this record carries a separate id column alongside its
                // code.
                return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N019OnkConsID");
            }
        }

        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ConsultationCode
        {
            get
            {
                // ID_CONS is read as a code value rather than as text, so its cast differs from
                // the one on the name column.
                return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_CONS");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ConsultationName
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CONS_NAME");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue ConsultationDateBegin
        {
            get
            {
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ConsultationDateEnd
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
            }
        }

        /// <summary>
        /// Called with no arguments or with a bool, the call binds here. The flag f goes unchanged
        /// to whichever helper the session check picks.
        /// </summary>
        public static OnkConsultation FindByKey(bool f = true, Domain.Session s = null )
        {
            if( s == null )
            {
                return (OnkConsultation)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N019_ONK_CONS", f);
            }
            return (OnkConsultation) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N019_ONK_CONS", f);
        }


		/// <summary>
		/// Other argument types bind here. A null session selects the creator helper; otherwise the
		/// finder gets the session, data name and key in that order.
		/// </summary>
		public static OnkConsultation FindByKey( object f, Domain.Session s = null )
        {
            if(s==null)
            {
                return (OnkConsultation)Runtime2.EntityCreator.osz("IXRARIX.N019_ONK_CONS", f);
            }
            return (OnkConsultation)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N019_ONK_CONS", f);
        }


        /// <summary>
        /// These literals must stay identical to the ones used in the getters above. A mismatch
        /// would only show up at run time.
        /// </summary>
        public static readonly FieldNames.FieldName N019OnkConsID__x0020__Column = new FieldNames.FieldName("N019OnkConsID");

        public static readonly FieldNames.FieldName ID_CONS__x0020__Column = new FieldNames.FieldName("ID_CONS");

        public static readonly FieldNames.FieldName CONS_NAME__x0020__Column = new FieldNames.FieldName("CONS_NAME");

        public static readonly FieldNames.FieldName DATEBEG__x0020__Column = new FieldNames.FieldName("DATEBEG");

        /// <summary>
        /// DATEEND is the column that ConsultationDateEnd reads.
        /// </summary>
        public static readonly FieldNames.FieldName DATEEND__x0020__Column = new FieldNames.FieldName("DATEEND");
    }
    #endregion

}
