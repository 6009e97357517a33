/*
 * Wraps one IES.RANGE_POLICY_LINK record as a typed object over the GEst base class, whose Fields
 * collection is indexed by string names. The a-constants name scalar columns, and the p-constants
 * name references to CERTIFICATE_NUMBER_RANGE, USERS and POLICY objects. Properties cast Fields
 * entries either to typed field objects or, through Value, to those entity types, and the
 * StepString fields repeat the same names for building expressions. Instances come from the static
 * GetInstance overloads, which use a given Apartment or, without one, BaseObject, while the base
 * creates further copies through the KernelGetObject overrides.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Выданный номер
    /// </summary>
	[Serializable]
    public class RANGE_POLICY_LINK : IESDataObject
    {
        #region Поля
		
		/// <summary>
        /// RangePolicyLinkID (UNIQUEIDENTIFIER)
        /// </summary>
        public const string aRangePolicyLinkID = "RangePolicyLinkID";

		/// <summary>
        /// Number (VARCHAR(16))
        /// </summary>
        public const string aNumber = "Number";

		/// <summary>
        /// ReserveDateTime (DATETIME)
        /// </summary>
        public const string aReserveDateTime = "ReserveDateTime";

		#endregion
		#region Объекты
		
		//Семейство CERTIFICATE_NUMBER_RANGE
        public const string pCertificateNumberRange = "CertificateNumberRange";

        //Семейство USERS
        public const string pCreator = "Creator";

        //Семейство POLICY
        public const string pPolicy = "Policy";

		#endregion
        #region Константы

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Выданный номер";

        /// <summary>
        /// Сущность объекта
        /// </summary>
        public const string _Entity = "IES.RANGE_POLICY_LINK";

        #endregion

        #region Конструкторы

        /// <summary>
        /// Passes the same literal as _Entity. The two must stay equal, or objects built with new
        /// and objects returned by GetInstance would name different entities.
        /// </summary>
        public RANGE_POLICY_LINK () : base("IES.RANGE_POLICY_LINK"){}

        protected RANGE_POLICY_LINK (string DataName) : base(DataName) { }

        /// <summary>
        /// Binds to an existing record by handing the description, apartment and key value straight
        /// to the base; in this file only the KernelGetObject override calls it.
        /// </summary>
        protected RANGE_POLICY_LINK (GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        
        /// <summary>
        /// Deserialization constructor for the [Serializable] type; it forwards the stream data to
        /// the base and restores nothing of its own.
        /// </summary>
        protected RANGE_POLICY_LINK (SerializationInfo info, StreamingContext context) : base(info, context){}

        /// <summary>
        /// Overrides the base's factory hooks so they create this concrete class rather than a bare
        /// BaseObject. Each override mirrors one protected constructor, so adding a constructor
        /// form means adding a matching override.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
			return new RANGE_POLICY_LINK (od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
			return new RANGE_POLICY_LINK (DataName);
        }

        #endregion
        #region Свойства

		/// <summary>
		/// Looks the field up by its name constant and casts it. If the stored field has another
		/// type, the cast throws InvalidCastException, so changing a column type means changing the
		/// cast and the property type together.
		/// </summary>
		public GuidField RangePolicyLinkID => (GuidField)Fields[aRangePolicyLinkID];

		public StringField Number => (StringField)Fields[aNumber];

		public DateTimeField ReserveDateTime => (DateTimeField)Fields[aReserveDateTime];

		#endregion
        #region Методы

		/// <summary>
        /// Создать экземпляр CERTIFICATE_NUMBER_RANGE
        /// </summary>
        public CERTIFICATE_NUMBER_RANGE CertificateNumberRange
        {
            // Reads the field's Value rather than the field object. A null Value gives null, and a
            // Value holding another entity type throws InvalidCastException.
            get { return (CERTIFICATE_NUMBER_RANGE)Fields[pCertificateNumberRange].Value; }
            // Stores whatever entity is given, null included, with no check beyond the property's
            // declared type.
            set { Fields[pCertificateNumberRange].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр USERS
        /// </summary>
        public USERS Creator
        {
            get { return (USERS)Fields[pCreator].Value; }
            set { Fields[pCreator].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр POLICY
        /// </summary>
        public POLICY Policy
        {
            get { return (POLICY)Fields[pPolicy].Value; }
            set { Fields[pPolicy].Value = value; }
        }

		#endregion
        #region ПолучитьЭкземпляр

        /// <summary>
        /// A call with no arguments picks this overload, because primaryKey in the other overload
        /// has no default. GetInstance(true) also lands here, since bool is an exact match, while
        /// GetInstance(someGuid) boxes the Guid to object and takes the key overload.
        /// </summary>
        public static RANGE_POLICY_LINK GetInstance (bool isNew = true, GEst.Common.Apartment apartment = null)
        {
			// A null apartment falls back to the static BaseObject lookup; otherwise the given
			// Apartment resolves the entity. In both paths the result is cast, so an object of
			// another class throws InvalidCastException.
			if (apartment == null)
				return (RANGE_POLICY_LINK)GEst.Common.BaseObject.GetInstance (_Entity, isNew); 
			else
				return (RANGE_POLICY_LINK)apartment.GetInstance (_Entity, isNew); 
        }

        /// <summary>
        /// Finds an existing object by key, with the same choice between apartment and BaseObject.
        /// A bool key would bind to the isNew overload instead, so it must be passed as object.
        /// </summary>
        public static RANGE_POLICY_LINK GetInstance (object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
				return (RANGE_POLICY_LINK)GEst.Common.BaseObject.GetInstance (_Entity, primaryKey);
			else
				return (RANGE_POLICY_LINK)apartment.GetInstance (_Entity, primaryKey);
        }

        #endregion
		#region Выражения

		/// <summary>
		/// Built once at type initialisation from the same name constants that Fields uses, so
		/// renaming a constant also renames the expression step.
		/// </summary>
		public static readonly GEst.Expression.StepString siaRangePolicyLinkID = new GEst.Expression.StepString(aRangePolicyLinkID);
		public static readonly GEst.Expression.StepString siaNumber = new GEst.Expression.StepString(aNumber);
		public static readonly GEst.Expression.StepString siaReserveDateTime = new GEst.Expression.StepString(aReserveDateTime);
		public static readonly GEst.Expression.StepString sipCertificateNumberRange = new GEst.Expression.StepString(pCertificateNumberRange);
		public static readonly GEst.Expression.StepString sipCreator = new GEst.Expression.StepString(pCreator);
		public static readonly GEst.Expression.StepString sipPolicy = new GEst.Expression.StepString(pPolicy);
		#endregion

	}
}
