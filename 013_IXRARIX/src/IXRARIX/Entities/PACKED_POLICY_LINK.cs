/*
 * Defines an entity that links one policy to a policy pack. It exposes its own GUID key, creation
 * date-time and record identifier as typed fields, four references (the pack, a temporary policy,
 * the policy and the previous policy) and four child lists, all read from the inherited Fields
 * collection by string name. A name constant and the matching attribute in the entity description
 * must agree, or the lookup fails. Instances come from the static GetInstance overloads, which go
 * through the global factory or a given apartment. The framework builds the concrete object
 * through the KernelGetObject overrides. DefineCommands removes the create and delete commands
 * from the set the base class builds.
 */
using System;

using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// The serialization constructor further down is what lets instances of this [Serializable]
	/// type be restored, and it only passes through to the base.
	/// </summary>
	[Serializable]
	public class PACKED_POLICY_LINK : IESDataObject
	{
		#region Constants

		#region Атрибуты
		/// <summary>
		/// ID связки полиса и пакета полисов
		/// </summary>
		public const string aPackedPolicyLinkID = "PackedPolicyLinkID";

		/// <summary>
		/// Дата создания связки полиса и пакета полисов
		/// </summary>
		public const string aCreationDateTime = "CreationDateTime";
        /// <summary>
        /// Уникальный идентификатор записи
        /// </summary>
        public const string aN_REC = "N_REC";

        #endregion

        #region Зависимости
        /// <summary>
        /// Пакет полисов
        /// </summary>
        public const string pPolicyPack = "PolicyPack";

		/// <summary>
		/// Временный полис
		/// </summary>
		public const string pTempInsuredPolicy = "TempInsuredPolicy";

		/// <summary>
		/// Полис
		/// </summary>
		public const string pInsuredPolicy = "InsuredPolicy";

        /// <summary>
        /// Прежний полис
        /// </summary>
        public const string pOLDInsuredPolicy = "OLDInsuredPolicy";

		#endregion

		#region Связи
		/// <summary>
		/// Names of the child collections, used as keys into Fields by the properties in the Связи
		/// region; each must match the text of its sic prototype below.
		/// </summary>
		public const string cPolicyErrors = "PolicyErrors";

		public const string cGosznakMessages = "GosznakMessages";

		public const string cFomsMessagesTypeA = "FomsMessagesTypeA";

		public const string cFomsMessagesTypeZp = "FomsMessagesTypeZp";

		#endregion

		/// <summary>
		/// Описание сущности в коде
		/// </summary>
		public new const string ObjectDescription = "Полис в пакете";

		/// <summary>
		/// The name GetInstance looks up; the parameterless constructor repeats the same literal,
		/// so both places must change together.
		/// </summary>
		public new const string _Entity = "IXRARIX.PACKED_POLICY_LINK";

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Binds the new object to the description with the same name as _Entity.
        /// </summary>
        public PACKED_POLICY_LINK() : base("IXRARIX.PACKED_POLICY_LINK")
		{
		}

		/// <summary>
		/// Used by the parameterless KernelGetObject so that a copy keeps the description name of
		/// the current object.
		/// </summary>
		protected PACKED_POLICY_LINK(string DataName) : base(DataName) { }

		/// <summary>
		/// Used by the KernelGetObject overload that receives a description, apartment and primary
		/// key.
		/// </summary>
		protected PACKED_POLICY_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected PACKED_POLICY_LINK(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Override

		/// <summary>
		/// Factory hook that returns this concrete type for a given description, apartment and key,
		/// instead of the base type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PACKED_POLICY_LINK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new PACKED_POLICY_LINK(DataName);
		}
        #endregion Override

        #region Dependency properties

        #region Аттрибуты

        /// <summary>
        /// Path-step prototypes for the attributes; their text must equal the matching a* constants
        /// so that paths and Fields lookups name the same attribute.
        /// </summary>
        public static readonly StepString siaPackedPolicyLinkID = new("PackedPolicyLinkID");
        public static readonly StepString siaCreationDateTime = new("CreationDateTime");        
        public static readonly StepString siaN_REC = new("N_REC");

        /// <summary>
        /// ID связки полиса и пакета полисов
        /// </summary>
        public GuidField PackedPolicyLinkID => (GuidField)Fields[aPackedPolicyLinkID];

		/// <summary>
		/// Дата создания связки полиса и пакета полисов
		/// </summary>
		public DateTimeField CreationDateTime => (DateTimeField)Fields[aCreationDateTime];

        /// <summary>
        /// Уникальный идентификатор записи
        /// </summary>
        public StringField N_REC => (StringField)Fields[aN_REC];
        #endregion Аттрибуты

        #region Зависимости
        /// <summary>
        /// Пакет полисов
        /// </summary>
        public POLICY_PACK PolicyPack
		{
			// The field's Value is cast directly, so a stored object of another type throws
			// InvalidCastException, while null comes back as null.
			get { return (POLICY_PACK)Fields[pPolicyPack].Value; }
			set { Fields[pPolicyPack].Value = value; }
		}

		/// <summary>
		/// Временный полис
		/// </summary>
		public TEMP_INSURED_POLICY TempInsuredPolicy
		{
			get { return (TEMP_INSURED_POLICY)Fields[pTempInsuredPolicy].Value; }
			set { Fields[pTempInsuredPolicy].Value = value; }
		}

		/// <summary>
		/// Полис
		/// </summary>
		public INSURED_POLICY InsuredPolicy
		{
			get { return (INSURED_POLICY)Fields[pInsuredPolicy].Value; }
			set { Fields[pInsuredPolicy].Value = value; }
		}

        /// <summary>
        /// Прежний полис
        /// </summary>
        public INSURED_POLICY OLDInsuredPolicy
        {
            // Uses the same INSURED_POLICY type as InsuredPolicy but has its own field, so the two
            // can point at different policies.
            get { return (INSURED_POLICY)Fields[pOLDInsuredPolicy].Value; }
            set { Fields[pOLDInsuredPolicy].Value = value; }
        }
		#endregion

		#region Связи
        /// <summary>
        /// For child links the Fields entry itself is cast to the list; reference properties read
        /// the entry's Value instead.
        /// </summary>
        public GEst.Common.Collections.ChildList PolicyErrors => (GEst.Common.Collections.ChildList)Fields[cPolicyErrors];

        public GEst.Common.Collections.ChildList GosznakMessages => (GEst.Common.Collections.ChildList)Fields[cGosznakMessages];

        public GEst.Common.Collections.ChildList FomsMessagesTypeA => (GEst.Common.Collections.ChildList)Fields[cFomsMessagesTypeA];

        public GEst.Common.Collections.ChildList FomsMessagesTypeZp => (GEst.Common.Collections.ChildList)Fields[cFomsMessagesTypeZp];
        #endregion Связи

        /// <summary>
        /// Path-step prototypes for the child links, kept textually equal to the c* constants.
        /// </summary>
        public static readonly StepString sicPolicyErrors = new("PolicyErrors");
        public static readonly StepString sicGosznakMessages = new("GosznakMessages");
        public static readonly StepString sicFomsMessagesTypeA = new("FomsMessagesTypeA");
        public static readonly StepString sicFomsMessagesTypeZp = new("FomsMessagesTypeZp");
        #region Зависимости

        /// <summary>
        /// Path-step prototypes for the references, kept textually equal to the p* constants.
        /// </summary>
        public static readonly StepString sipPolicyPack = new("PolicyPack");
        public static readonly StepString sipTempInsuredPolicy = new("TempInsuredPolicy");
        public static readonly StepString sipInsuredPolicy = new("InsuredPolicy");
        public static readonly StepString sipOLDInsuredPolicy = new("OLDInsuredPolicy");
        #endregion Зависимости
        #endregion Dependency properties

        #region Get instance

        /// <summary>
        /// Получение экземпляра объекта PACKED_POLICY_LINK
        /// </summary>
        /// <param name="isNew">Возвращать новый объект или пустой</param>
        /// <param name="apartment">Объект для работы в многопоточной среде</param>
        public static PACKED_POLICY_LINK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the global factory is used; otherwise the apartment creates the
			// object, and isNew is passed through unchanged.
			if (apartment == null)
				return (PACKED_POLICY_LINK)BaseObject.GetInstance(_Entity, isNew);
			else
				return (PACKED_POLICY_LINK)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение экземпляра объекта PACKED_POLICY_LINK
		/// </summary>
		/// <param name="apartment">Объект для работы в многопоточной среде</param>
		public static PACKED_POLICY_LINK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing as the isNew overload, but the object is fetched by primary key.
			if (apartment == null)
				return (PACKED_POLICY_LINK)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (PACKED_POLICY_LINK)apartment.GetInstance(_Entity, primaryKey);
		}
        #endregion Get instance

        public override void DefineCommands(
            CommandCollection collection,
            BaseObject bo,
            string context,
            CommandsRequestType requestType)
        {
            // The base class fills the collection first, so the removals below act on its full
            // command set.
            base.DefineCommands(collection, bo, context, requestType);

            // Removing by name drops only the create and delete commands and keeps everything else
            // the base added.
            collection.RemoveByName(NewObjectCommandName);
            collection.RemoveByName(DeleteObjectCommandName);
        }
    }
}
