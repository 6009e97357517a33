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
	///	<b>Лицензия медицинской организации</b>
	/// </summary>
	[Serializable]
	public class MO_LICENSE: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aMoLicenseID = "MoLicenseID";
        /// <summary>
        /// Номер лицензии
        /// </summary>
        public const string aN_DOC = "N_DOC";
        /// <summary>
        /// Дата выдачи лицензии
        /// </summary>
        public const string aD_START = "D_START";
        /// <summary>
        /// Дата приостановления
        /// </summary>
        public const string aDATA_E = "DATA_E";
        /// <summary>
        /// Срок действия лицензии
        /// </summary>
        public const string aD_TERM = "D_TERM";

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string pF003Mo = "F003Mo";
        /// <summary>
        /// Ссылки на подразделения в лицензии
        /// </summary>
        public const string pMoDepartment = "MoDepartment";
        /// <summary>
        /// Перечень профилей на виды работ по лицензии
        /// </summary>
        public const string cMoLicenseUslOks = "MoLicenseUslOks";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Лицензия медицинской организации";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.MO_LICENSE";

        #region Конструкторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public MO_LICENSE(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected MO_LICENSE(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        /// <param name="od">Описание объекта, для которого создается экземпляр BaseObject</param>
        /// <param name="apartment">Контейнер, в котором создавался объект</param>
        /// <param name="pkValue">Уникальный идентификатор в таблице</param>
        protected MO_LICENSE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MO_LICENSE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        /// <summary>
        /// Recreates a loaded licence record as this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new MO_LICENSE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new MO_LICENSE(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField MoLicenseID => (GuidField)Fields[aMoLicenseID];
        public StringField N_DOC => (StringField)Fields[aN_DOC];
        public DateTimeField D_START => (DateTimeField)Fields[aD_START];
        public DateTimeField DATA_E => (DateTimeField)Fields[aDATA_E];
        public DateTimeField D_TERM => (DateTimeField)Fields[aD_TERM];
        /// <summary>
        /// Organisation that holds the licence.
        /// </summary>
        public F003_MO F003Mo
        { 
            get
            { 
                return (F003_MO)Fields[pF003Mo].Value;
            }
            set
            { 
                Fields[pF003Mo].Value = value;
            }
        }
        /// <summary>
        /// A single department reference, although the attribute's own description speaks of
        /// departments in the plural.
        /// </summary>
        public MO_DEPARTMENT MoDepartment
        { 
            get
            { 
                return (MO_DEPARTMENT)Fields[pMoDepartment].Value;
            }
            set
            { 
                Fields[pMoDepartment].Value = value;
            }
        }
        /// <summary>
        /// Child list of the licence's medical-service entries; it is read through Fields on every
        /// access.
        /// </summary>
        public ChildList MoLicenseUslOks => (ChildList)Fields[cMoLicenseUslOks];
        public static readonly StepString siaMoLicenseID = new StepString(aMoLicenseID);
        public static readonly StepString siaN_DOC = new StepString(aN_DOC);
        public static readonly StepString siaD_START = new StepString(aD_START);
        public static readonly StepString siaDATA_E = new StepString(aDATA_E);
        public static readonly StepString siaD_TERM = new StepString(aD_TERM);
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        public static readonly StepString sipMoDepartment = new StepString(pMoDepartment);
        public static readonly StepString sicMoLicenseUslOks = new StepString(cMoLicenseUslOks);
        #endregion

        /// <summary>
        /// Creates the licence in the given apartment, or through BaseObject when the apartment is
        /// null.
        /// </summary>
        public static MO_LICENSE GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (MO_LICENSE) BaseObject.GetInstance(_Entity, isNew)
                    : (MO_LICENSE) apartment.GetInstance(_Entity, isNew);
        }

		/// <summary>
		/// Loads an existing licence by key; the cast requires the key to belong to this entity.
		/// </summary>
		public static MO_LICENSE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (MO_LICENSE) BaseObject.GetInstance(_Entity, primaryKey)
                    : (MO_LICENSE) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
