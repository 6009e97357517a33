/*
 * Reads one row of the refusal-reason directory: an id, a code, a name and a validity period. Each
 * property fetches its column by name from the runtime accessor on every access and casts the
 * result, with nothing stored in the class itself. The static FindByKey overloads choose between a
 * session-free helper and a session-aware one based on whether a session is passed. The static
 * FieldName fields expose the same column names.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion


namespace OnkReasons
{
    #region OnkReason

    /// <summary>
    /// Record of the oncology refusal-reason directory, stored under the data name
    /// "IXRARIX.N018_ONK_REAS"; every property reads its column by name, so a renamed column breaks
    /// only at run time.
    /// </summary>
    [Serializable]
    public class OnkReason : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// Fixes the data name. The FindByKey overloads repeat this literal, so changing it means
        /// changing every copy.
        /// </summary>
        public OnkReason()
            : base("IXRARIX.N018_ONK_REAS")
        {
        }

        /// <summary>
        /// Gives subclasses a way to supply their own data name. CreateClone also resolves here, as
        /// the only single-argument constructor.
        /// </summary>
        protected OnkReason(string DataName)
            : base(DataName)
        {
        }

        protected OnkReason(Data2.ObjectDefinition od, Domain.Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Deserialization constructor. It passes the serialized state to the base constructor of
        /// the same shape.
        /// </summary>
        protected OnkReason(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {}

        /// <summary>
        /// Forwards the definition, session and key unchanged, so the instance created is an
        /// OnkReason.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, Object ap)
        {
            return new OnkReason(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone()
        {
            return new OnkReason(Runtime2.EntityHelper.osj(this));
        }

        public Types.IdValue ReasonId
        {
            get
            {
                // The reason id column is kept separate from the reason code read next.
                return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N018OnkReasID");
            }
        }

        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ReasonCode
        {
            get
            {
                // ID_REAS is read as a code value, like ID_CONS in OnkConsultation, while
                // REAS_NAME below is text.
                return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_REAS");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ReasonName
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REAS_NAME");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue ReasonDateBegin
        {
            get
            {
                // Both period bounds are cast to the date type. A null passes through the cast,
                // while a value of another type throws InvalidCastException.
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
            }
        }

        public b48ed280d5714673a5a2285833469aac.DateValue ReasonDateEnd
        {
            get
            {
                return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
            }
        }

        /// <summary>
        /// Takes the no-argument and bool calls. The flag f reaches the factory helper when there
        /// is no session, and the loader helper otherwise.
        /// </summary>
        public static OnkReason FindByKey(bool f = true, Domain.Session s = null )
        {
            if( s == null )
            {
                return (OnkReason)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N018_ONK_REAS", f);
            }
            return (OnkReason) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N018_ONK_REAS", f);
        }


		/// <summary>
		/// Any other key type lands here. Without a session the creator helper receives the data
		/// name and key; with one, the finder receives the session first.
		/// </summary>
		public static OnkReason FindByKey( object f, Domain.Session s = null )
        {
            if(s==null)
            {
                return (OnkReason)Runtime2.EntityCreator.osz("IXRARIX.N018_ONK_REAS", f);
            }
            return (OnkReason)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N018_ONK_REAS", f);
        }


        /// <summary>
        /// Each FieldName wraps the literal its getter uses, so the two must be renamed together.
        /// </summary>
        public static readonly FieldNames.FieldName N018OnkReasID__x0020__Column = new FieldNames.FieldName("N018OnkReasID");

        public static readonly FieldNames.FieldName ID_REAS__x0020__Column = new FieldNames.FieldName("ID_REAS");

        public static readonly FieldNames.FieldName REAS_NAME__x0020__Column = new FieldNames.FieldName("REAS_NAME");

        public static readonly FieldNames.FieldName DATEBEG__x0020__Column = new FieldNames.FieldName("DATEBEG");

        /// <summary>
        /// DATEEND is the column that ReasonDateEnd reads.
        /// </summary>
        public static readonly FieldNames.FieldName DATEEND__x0020__Column = new FieldNames.FieldName("DATEEND");
    }
    #endregion

}
