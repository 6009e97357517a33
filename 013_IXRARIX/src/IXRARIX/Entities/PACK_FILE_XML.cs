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
	/// XML file of a policy batch, built on the library FILE entity.
	/// </summary>
	[Serializable]
	public class PACK_FILE_XML : RaldaVia.Entities.FILE
	{
		#region Constants

		#region Атрибуты
		/// <summary>
		/// Дата создания
		/// </summary>
		public const string aCreationDateTime = "CreationDateTime";

		#endregion

		#region Атрибуты (прототипы)
		/// <summary>
		/// Дата создания
		/// </summary>
		public static readonly StepString siaCreationDateTime = new("CreationDateTime");

		#endregion

		#region Зависимости
		/// <summary>
		/// Пакет полисов
		/// </summary>
		public const string pPolicyPack = "PolicyPack";

		#endregion

		#region Зависимости (прототипы)
		/// <summary>
		/// Пакет полисов
		/// </summary>
		public static readonly StepString sipPolicyPack = new("PolicyPack");

		#endregion

		/// <summary>
		/// Описание сущности в коде
		/// </summary>
		public new const string ObjectDescription = "Файл пакета полисов";

		/// <summary>
		/// Must match the data name in the public constructor.
		/// </summary>
		public new const string _Entity = "IXRARIX.PACK_FILE_XML";

        #endregion

        #region Constructors

        public PACK_FILE_XML() : base("IXRARIX.PACK_FILE_XML")
		{
		}

		/// <summary>
		/// Lets derived entities bind to their own data name.
		/// </summary>
		protected PACK_FILE_XML(string DataName) : base(DataName) { }

		protected PACK_FILE_XML(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected PACK_FILE_XML(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Override

		/// <summary>
		/// Framework factory; returns this concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PACK_FILE_XML(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new PACK_FILE_XML(DataName);
		}

        #endregion

        #region Dependency properties

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTimeField CreationDateTime => (DateTimeField)Fields[aCreationDateTime];

        /// <summary>
        /// Пакет полисов
        /// </summary>
        public POLICY_PACK PolicyPack
		{
			get => (POLICY_PACK)Fields[pPolicyPack].Value;
			set => Fields[pPolicyPack].Value = value;
		}

		#endregion

		#region Get instance

		/// <summary>
		/// Получение экземпляра объекта PACK_FILE_XML
		/// </summary>
		/// <param name="isNew">Возвращать новый объект или пустой</param>
		/// <param name="apartment">Объект для работы в многопоточной среде</param>
		public static PACK_FILE_XML GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the shared context is used.
			if (apartment == null)
				return (PACK_FILE_XML)BaseObject.GetInstance(_Entity, isNew);
			else
				return (PACK_FILE_XML)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение экземпляра объекта PACK_FILE_XML
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Объект для работы в многопоточной среде</param>
		public static PACK_FILE_XML GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (PACK_FILE_XML)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (PACK_FILE_XML)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

        #region Override

        /// <summary>
        /// Runs when the object is set up, so every new file is stamped with its creation time.
        /// </summary>
        protected override void Initialize()
        {
            // Base setup runs first so the stamp is not overwritten by base defaults.
            base.Initialize();

            // The time comes from LocalConfiguration rather than the system clock.
            CreationDateTime.Value = LocalConfiguration.GetDateTime();
        }


        #endregion
    }
}
