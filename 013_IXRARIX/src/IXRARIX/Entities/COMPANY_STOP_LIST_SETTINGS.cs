using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Настройки обработки причин стоп-листов
	/// </summary>
	[Serializable]
	public class COMPANY_STOP_LIST_SETTINGS : IESDataObject
	{

		// Свойства скомпилированного объекта COMPANY_STOP_LIST_SETTINGS из словаря
		public const string aCompanyStopListSettingsID = "CompanyStopListSettingsID";
		/// <summary>
		/// These names, together with COMPANY_SETTINGS.sicCompanyStopListSettings, make up the path
		/// declared as required in GetRequiredAttributes.
		/// </summary>
		public static readonly StepString siaCompanyStopListSettingsID = new StepString(aCompanyStopListSettingsID);
		public const string chREASON = "REASON";
		public static readonly StepString sichREASON = new StepString(chREASON);
		public const string chActionType = "ActionType";
		public static readonly StepString sichActionType = new StepString(chActionType);
		public const string pR001ChangeReason = "R001ChangeReason";
		public static readonly StepString sipR001ChangeReason = new StepString(pR001ChangeReason);
		public const string pCompanySettings = "CompanySettings";
		public static readonly StepString sipCompanySettings = new StepString(pCompanySettings);
		#region Константы агрегации COMPANY_STOP_LIST_SETTINGS

		/// <summary>
		/// Reason codes run from 1 to 6. There is no 0, so an unset reason shows as null and never
		/// as a code.
		/// </summary>
		public static class _REASON
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
		}
		public static class _ActionType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion 

		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Настройки обработки причин стоп-листов";
		public const string _Entity = "IXRARIX.COMPANY_STOP_LIST_SETTINGS";

		#region Конструкторы

		public COMPANY_STOP_LIST_SETTINGS() : base("IXRARIX.COMPANY_STOP_LIST_SETTINGS")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected COMPANY_STOP_LIST_SETTINGS(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected COMPANY_STOP_LIST_SETTINGS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected COMPANY_STOP_LIST_SETTINGS(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new COMPANY_STOP_LIST_SETTINGS(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new COMPANY_STOP_LIST_SETTINGS(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		public GuidField CompanyStopListSettingsID
		{
			get
			{
				return (GuidField)Fields[COMPANY_STOP_LIST_SETTINGS.aCompanyStopListSettingsID];
			}
		}
		/// <summary>
		/// Причина изменения стоп-листа
		/// </summary>
		public ChoiceField REASON
		{
			get
			{
				return (ChoiceField)Fields[COMPANY_STOP_LIST_SETTINGS.chREASON];
			}
		}
		/// <summary>
		/// Тип действия с причиной изменения стоп-листа
		/// </summary>
		public ChoiceField ActionType
		{
			get
			{
				return (ChoiceField)Fields[COMPANY_STOP_LIST_SETTINGS.chActionType];
			}
		}
		/// <summary>
		/// Причина изменения
		/// </summary>
		public R001_CHANGE_REASON R001ChangeReason
		{
			get
			{
				return (R001_CHANGE_REASON)Fields[COMPANY_STOP_LIST_SETTINGS.pR001ChangeReason].Value;
			}
			set
			{
				Fields[COMPANY_STOP_LIST_SETTINGS.pR001ChangeReason].Value = value;
			}
		}
		/// <summary>
		/// This is the owning settings record, and validation walks its child list to look for
		/// duplicates.
		/// </summary>
		public COMPANY_SETTINGS CompanySettings
		{
			get
			{
				return (COMPANY_SETTINGS)Fields[COMPANY_STOP_LIST_SETTINGS.pCompanySettings].Value;
			}
			set
			{
				Fields[COMPANY_STOP_LIST_SETTINGS.pCompanySettings].Value = value;
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static COMPANY_STOP_LIST_SETTINGS GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            return (COMPANY_STOP_LIST_SETTINGS)GEst.Common.BaseObject.GetInstance(COMPANY_STOP_LIST_SETTINGS._Entity, isNew);
                        }
                        else return (COMPANY_STOP_LIST_SETTINGS)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static COMPANY_STOP_LIST_SETTINGS GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (COMPANY_STOP_LIST_SETTINGS)GEst.Common.BaseObject.GetInstance(COMPANY_STOP_LIST_SETTINGS._Entity, primaryKey);
            }
            else return (COMPANY_STOP_LIST_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Заполнение полей по умолчанию
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The owner is filled only when the local configuration names a settings id. Otherwise
            // CompanySettings stays null, and validation then skips the duplicate check because
            // there is no child list to read.
            if (LocalConfiguration.CompanySettingsId != null)
            {
                CompanySettings = ((CachedDataHolder<Guid, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[LocalConfiguration.CompanySettingsId.Value];
            }
            // The action type defaults to 0 and the reason is left empty, so a new record passes
            // the duplicate check until a reason is chosen.
            ActionType.Value = COMPANY_STOP_LIST_SETTINGS._ActionType._0;

        }

        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            GEst.Expression.PathsCollection pathsCollection = base.GetRequiredAttributes(context);
            // The sibling reasons are asked for only in a validation context, so that
            // InternalValidate can compare against every sibling without loading each one on its
            // own.
            if (context is GEst.ValidationContext)
            {
                pathsCollection.Add(new Path(new ILexem[] { sipCompanySettings, COMPANY_SETTINGS.sicCompanyStopListSettings, sichREASON }));
            }
            return pathsCollection;
        }

        protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate(context);
            // An empty reason is never counted as a duplicate, so any number of siblings may leave
            // it blank.
            if (!REASON.IsNull && CompanySettings != null)
            {
                // проверка на дубилкат
                foreach (COMPANY_STOP_LIST_SETTINGS companyStopListSettings in CompanySettings.CompanyStopListSettings)
                {
                    // The record is excluded by comparing ids, so a record never conflicts with
                    // itself. For example, siblings A(reason 2) and B(reason 2) each flag the
                    // other.
                    if ( (companyStopListSettings.CompanyStopListSettingsID.Value != CompanyStopListSettingsID.Value) && (!companyStopListSettings.REASON.IsNull))
                    {
                        if (companyStopListSettings.REASON.Value == REASON.Value)
                        {
                            // Finding several duplicates still gives a single message, because
                            // each match writes the same key again.
                            validateErrors[this, sichREASON] = "Дубликат соответсвия для причины стоп-листа";
                        }
                    }
                }
            }
            return validateErrors;
        }
        #endregion
    }
}
