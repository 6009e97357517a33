using System;
using System.Runtime.CompilerServices;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Профиль в лицензии</b>
	/// </summary>
	[Serializable]
	public class MO_LICENSE_PROFILE: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Дата начала действия
        /// </summary>
        public const string aDateBegin = "DateBegin";
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aMoLicenseProfileID = "MoLicenseProfileID";
        /// <summary>
        /// Дата окончания действия
        /// </summary>
        public const string aDateEnd = "DateEnd";

        /// <summary>
        /// Ссылка на мед.услугу в лицензии
        /// </summary>
        public const string pMoLicenseUslOk = "MoLicenseUslOk";
        /// <summary>
        /// Ссылка на профиля
        /// </summary>
        public const string pV002Profile = "V002Profile";
        /// <summary>
        /// Адреса выполнения работ по лицензии
        /// </summary>
        public const string cMoAddressLicenseWorks = "MoAddressLicenseWorks";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Профиль в лицензии";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.MO_LICENSE_PROFILE";

		#region Конструкторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public MO_LICENSE_PROFILE(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected MO_LICENSE_PROFILE(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        /// <param name="od">Описание объекта, для которого создается экземпляр BaseObject</param>
        /// <param name="apartment">Контейнер, в котором создавался объект</param>
        /// <param name="pkValue">Уникальный идентификатор в таблице</param>
        protected MO_LICENSE_PROFILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MO_LICENSE_PROFILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        /// <summary>
        /// Recreates a loaded profile record as this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new MO_LICENSE_PROFILE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new MO_LICENSE_PROFILE(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public DateTimeField DateBegin => (DateTimeField)Fields[aDateBegin];
        public GuidField MoLicenseProfileID => (GuidField)Fields[aMoLicenseProfileID];
        public DateTimeField DateEnd => (DateTimeField)Fields[aDateEnd];
        /// <summary>
        /// Licence medical-service entry that this profile belongs to.
        /// </summary>
        public MO_LICENSE_USL_OK MoLicenseUslOk
        { 
            get
            { 
                return (MO_LICENSE_USL_OK)Fields[pMoLicenseUslOk].Value;
            }
            set
            { 
                Fields[pMoLicenseUslOk].Value = value;
            }
        }
        /// <summary>
        /// Profile from the directory; together with DateBegin and DateEnd it states when the
        /// profile applies under the licence.
        /// </summary>
        public V002_PROFILE V002Profile
        { 
            get
            { 
                return (V002_PROFILE)Fields[pV002Profile].Value;
            }
            set
            { 
                Fields[pV002Profile].Value = value;
            }
        }
        /// <summary>
        /// Child list of the addresses where work under this profile is carried out.
        /// </summary>
        public ChildList MoAddressLicenseWorks => (ChildList)Fields[cMoAddressLicenseWorks];
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        public static readonly StepString siaMoLicenseProfileID = new StepString(aMoLicenseProfileID);
        public static readonly StepString siaDateEnd = new StepString(aDateEnd);
        public static readonly StepString sipMoLicenseUslOk = new StepString(pMoLicenseUslOk);
        public static readonly StepString sipV002Profile = new StepString(pV002Profile);
        public static readonly StepString sicMoAddressLicenseWorks = new StepString(cMoAddressLicenseWorks);
        #endregion

        /// <summary>
        /// Creates the profile in the given apartment, or through BaseObject when the apartment is
        /// null.
        /// </summary>
        public static MO_LICENSE_PROFILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (MO_LICENSE_PROFILE) BaseObject.GetInstance(_Entity, isNew)
                    : (MO_LICENSE_PROFILE) apartment.GetInstance(_Entity, isNew);
        }

		/// <summary>
		/// Loads an existing profile by key; the cast requires the key to belong to this entity.
		/// </summary>
		public static MO_LICENSE_PROFILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (MO_LICENSE_PROFILE) BaseObject.GetInstance(_Entity, primaryKey)
                    : (MO_LICENSE_PROFILE) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
