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
	/// Link between a policy batch and a federal-format message batch.
	/// </summary>
	[Serializable]
	public class FOMS_POLICY_PACK_LINK : IESDataObject
	{
		#region Constants

		#region Атрибуты
		/// <summary>
		/// ID ссылки пакета полисов в федеральном формате
		/// </summary>
		public const string aFomsPolicyPackLinkID = "FomsPolicyPackLinkID";

		#endregion

		#region Атрибуты (прототипы)
		/// <summary>
		/// ID ссылки пакета полисов в федеральном формате
		/// </summary>
		public static readonly StepString siaFomsPolicyPackLinkID = new("FomsPolicyPackLinkID");

		#endregion

		#region Зависимости
		/// <summary>
		/// Пакет полисов
		/// </summary>
		public const string pPolicyPack = "PolicyPack";

		/// <summary>
		/// Сообщение пакета полисов в федеральном формате 
		/// </summary>
		public const string pFomsMessagePack = "FomsMessagePack";

		#endregion

		#region Зависимости (прототипы)
		/// <summary>
		/// Пакет полисов
		/// </summary>
		public static readonly StepString sipPolicyPack = new("PolicyPack");

        /// <summary>
        /// Сообщение пакета полисов в федеральном формате 
        /// </summary>
        public static readonly StepString sipFomsMessagePack = new("FomsMessagePack");

        #endregion

        /// <summary>
        /// Описание сущности в коде
        /// </summary>
        public new const string ObjectDescription = "Пакет полисов в федеральном формате";

		/// <summary>
		/// Must match the data name passed by the public constructor and the cast in GetInstance.
		/// </summary>
		public new const string _Entity = "IXRARIX.FOMS_POLICY_PACK_LINK";

		#endregion

		#region Constructors

		/// <summary>
		/// The public constructor always binds to the IXRARIX.FOMS_POLICY_PACK_LINK description.
		/// </summary>
		public FOMS_POLICY_PACK_LINK() : base("IXRARIX.FOMS_POLICY_PACK_LINK")
		{
		}

		/// <summary>
		/// Lets derived entities bind to their own data name.
		/// </summary>
		protected FOMS_POLICY_PACK_LINK(string DataName) : base(DataName) { }

		protected FOMS_POLICY_PACK_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected FOMS_POLICY_PACK_LINK(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Override

		/// <summary>
		/// Framework factory; returns this concrete type so loaded objects keep their class.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new FOMS_POLICY_PACK_LINK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new FOMS_POLICY_PACK_LINK(DataName);
		}

        #endregion

        #region Dependency properties

        /// <summary>
        /// ID ссылки пакета полисов в федеральном формате
        /// </summary>
        public GuidField FomsPolicyPackLinkID => (GuidField)Fields[aFomsPolicyPackLinkID];

        /// <summary>
        /// Пакет полисов
        /// </summary>
        public POLICY_PACK PolicyPack
		{
			// The cast fails if the field holds an object of another entity type.
			get => (POLICY_PACK)Fields[pPolicyPack].Value;
			set => Fields[pPolicyPack].Value = value;
		}

		/// <summary>
		/// Сообщение пакета полисов в федеральном формате 
		/// </summary>
		public FOMS_MESSAGE_PACK FomsMessagePack
		{
			get => (FOMS_MESSAGE_PACK)Fields[pFomsMessagePack].Value;
			set => Fields[pFomsMessagePack].Value = value;
		}

		#endregion

		#region Get instance

		/// <summary>
		/// Получение экземпляра объекта FOMS_POLICY_PACK_LINK
		/// </summary>
		/// <param name="isNew">Возвращать новый объект или пустой</param>
		/// <param name="apartment">Объект для работы в многопоточной среде</param>
		public static FOMS_POLICY_PACK_LINK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the shared context is used; with one, the object belongs to
			// that apartment.
			if (apartment == null)
				return (FOMS_POLICY_PACK_LINK)BaseObject.GetInstance(_Entity, isNew);
			else
				return (FOMS_POLICY_PACK_LINK)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение экземпляра объекта FOMS_POLICY_PACK_LINK
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Объект для работы в многопоточной среде</param>
		public static FOMS_POLICY_PACK_LINK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads an existing object by key; the cast assumes the description maps to this
			// class.
			if (apartment == null)
				return (FOMS_POLICY_PACK_LINK)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (FOMS_POLICY_PACK_LINK)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion
	}
}
