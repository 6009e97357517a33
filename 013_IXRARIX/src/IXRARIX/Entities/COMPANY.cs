using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Компании
	/// </summary>
	[Serializable]
	public class COMPANY : IESDataObject
	{

		// Свойства скомпилированного объекта COMPANY из словаря
		public const string aCompanyID = "CompanyID";
		/// <summary>
		/// Each field name is kept twice, as a string for indexing Fields and as a StepString for
		/// building paths and keying validation errors, so a rename has to change both together.
		/// </summary>
		public static readonly StepString siaCompanyID = new StepString(aCompanyID);
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		public const string aShortName = "ShortName";
		public static readonly StepString siaShortName = new StepString(aShortName);
		public const string chCompanyType = "CompanyType";
		public static readonly StepString sichCompanyType = new StepString(chCompanyType);
		public const string pTfoms = "Tfoms";
		public static readonly StepString sipTfoms = new StepString(pTfoms);
		public const string pSmo = "Smo";
		public static readonly StepString sipSmo = new StepString(pSmo);
		public const string pMo = "Mo";
		public static readonly StepString sipMo = new StepString(pMo);
		public const string lCompanySettings = "CompanySettings";
		public static readonly StepString silCompanySettings = new StepString(lCompanySettings);
		public const string cBranchs = "Branchs";
		public static readonly StepString sicBranchs = new StepString(cBranchs);
		#region Константы агрегации COMPANY
		/// <summary>
		/// The codes choose which federal directory link the validation demands: 0 needs Smo, 1
		/// needs Tfoms and 2 needs Mo.
		/// </summary>
		public static class _CompanyType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		#endregion 

		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Компания";
		public const string _Entity = "IXRARIX.COMPANY";

		#region Конструкторы

		/// <summary>
		/// The name passed to the base must equal _Entity, because GetInstance looks the type up by
		/// that string.
		/// </summary>
		public COMPANY() : base("IXRARIX.COMPANY")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected COMPANY(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected COMPANY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected COMPANY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Базовые фабрики

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Each subclass overrides both factories, so the base always builds the concrete type
			// and the casts in GetInstance hold.
			return new COMPANY(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new COMPANY(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		/// <summary>
		/// Код компании
		/// </summary>
		public GuidField CompanyID
		{
			get
			{
				return (GuidField)Fields[COMPANY.aCompanyID];
			}
		}
		/// <summary>
		/// Имя компании
		/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[COMPANY.aName];
			}
		}
		/// <summary>
		/// Сокрашенное имя компании
		/// </summary>
		public StringField ShortName
		{
			get
			{
				return (StringField)Fields[COMPANY.aShortName];
			}
		}
		/// <summary>
		/// Тип компании
		/// </summary>
		public ChoiceField CompanyType
		{
			get
			{
				return (ChoiceField)Fields[COMPANY.chCompanyType];
			}
		}
		/// <summary>
		/// Компания ТФОМС
		/// </summary>
		public F001_TFOMS Tfoms
		{
			get
			{
				// The cast fails if the field holds an object of any other type, and the property
				// is null when no link is set.
				return (F001_TFOMS)Fields[COMPANY.pTfoms].Value;
			}
			set
			{
				Fields[COMPANY.pTfoms].Value = value;
			}
		}
		/// <summary>
		/// Соответствующая запись в справочнике F002 СМО
		/// </summary>
		public F002_SMO Smo
		{
			get
			{
				return (F002_SMO)Fields[COMPANY.pSmo].Value;
			}
			set
			{
				Fields[COMPANY.pSmo].Value = value;
			}
		}
		/// <summary>
		/// Медицинская организация юридического лица
		/// </summary>
		public F003_MO Mo
		{
			get
			{
				return (F003_MO)Fields[COMPANY.pMo].Value;
			}
			set
			{
				Fields[COMPANY.pMo].Value = value;
			}
		}
		/// <summary>
		/// Настройки компании
		/// </summary>
		public COMPANY_SETTINGS CompanySettings
		{
			get
			{
				return (COMPANY_SETTINGS)Fields[COMPANY.lCompanySettings].Value;
			}
			set
			{
				Fields[COMPANY.lCompanySettings].Value = value;
			}
		}
		/// <summary>
		/// Филиалы компании
		/// </summary>
		public ChildList Branchs
		{
			get
			{
				return (ChildList)Fields[COMPANY.cBranchs];
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static COMPANY GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            // Without an apartment the instance comes from the global object
                            // registry, otherwise from that apartment.
                            return (COMPANY)GEst.Common.BaseObject.GetInstance(COMPANY._Entity, isNew);
                        }
                        else return (COMPANY)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static COMPANY GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (COMPANY)GEst.Common.BaseObject.GetInstance(COMPANY._Entity, primaryKey);
            }
            else return (COMPANY)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Заполнение полей по умолчанию
        /// </summary>
        protected override void Initialize()
        {
            // The type is set after the base initialisation, so a new company starts as type 0 and
            // therefore needs an Smo link to pass validation.
            base.Initialize();
            CompanyType.Value = COMPANY._CompanyType._0;
        }


        /// <summary>
        /// Errors from the base are kept and these are added to them. Only the link that matches
        /// the current type is checked; the other two links may be null or filled without error.
        /// </summary>
        protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate(context);
            // A type outside 0 to 2, or an empty type, matches no branch, so no link is required
            // at all.
            if (CompanyType.Value == _CompanyType._0)
            {
                //смо
                if (Smo == null)
                {
                    // Writing to the same key twice replaces the message, so each field carries at
                    // most one error.
                    validateErrors[this, sipSmo] = "Не установлено соответсвие компании федеральному справочнику";
                }
            }
            if (CompanyType.Value == _CompanyType._1)
            {
                //тфомс
                if (Tfoms == null)
                {
                    validateErrors[this, sipTfoms] = "Не установлено соответсвие компании федеральному справочнику";
                }
            }
            if (CompanyType.Value == _CompanyType._2)
            {
                //мо
                if (Mo == null)
                {
                    validateErrors[this, sipMo] = "Не установлено соответсвие компании федеральному справочнику";
                }
            }
            return validateErrors;
        }
        #endregion
    }
}
