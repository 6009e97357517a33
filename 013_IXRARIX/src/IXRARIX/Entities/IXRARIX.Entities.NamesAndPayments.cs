using System;
using System.Linq;
using System.Linq.Expressions;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Хранит настройки загрузки (Файлы)
    /// </summary>
    [Serializable]
    public class FLK_SETTINGS_ITEM : IXRARIX.Entities.FLK_SETTINGS
    {
		#region Раздел описания метаданных
		/// <summary>
		/// These constants are the keys into Fields and must match the attribute names in the
		/// entity metadata exactly. A mismatch makes the indexer lookup fail at runtime.
		/// </summary>
		public const string aOrderBy = "OrderBy";
		public const string pFlkSchema = "FlkSchema";
		public const string pFlkSettings = "FlkSettings";
		public const string ObjectDescription = @"Файлы загрузки";
		/// <summary>
		/// _Entity is the name the factory methods pass to GetInstance. It must equal the DataName
		/// given by the public constructor.
		/// </summary>
		public const string _Entity = "IES.FLK_SETTINGS_ITEM";

		/// <summary>
		/// Создает экземпляр класса <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		public FLK_SETTINGS_ITEM() : base(@"IES.FLK_SETTINGS_ITEM") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		protected FLK_SETTINGS_ITEM(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		protected FLK_SETTINGS_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		protected FLK_SETTINGS_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The kernel calls this to create objects of this exact type. It has to return this
			// class and not the base class, or later casts in GetInstance fail.
			return new FLK_SETTINGS_ITEM(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the DataName of the current instance, so a copy made through the protected
			// constructor keeps the entity name it was created with.
			return new FLK_SETTINGS_ITEM(DataName);
		}
		/// <summary>
		/// Порядковый номер группы
		/// </summary>
		public IntField OrderBy
		{
			// Returns the field object, not its value. Callers read or write OrderBy.Value.
			get { return (IntField)Fields[aOrderBy]; }
		}
		/// <summary>
		/// Описание загрузки 
		/// </summary>
		public IXRARIX.Entities.FLK_SCHEMA FlkSchema
		{
			// Reference properties read Fields[...].Value and cast it, so an unset reference
			// returns null.
			get { return (IXRARIX.Entities.FLK_SCHEMA)Fields[pFlkSchema].Value; }
			set { Fields[pFlkSchema].Value = value; }
		}
		/// <summary>
		/// Настройки файла 
		/// </summary>
		public IXRARIX.Entities.FLK_SETTINGS FlkSettings
		{
			get { return (IXRARIX.Entities.FLK_SETTINGS)Fields[pFlkSettings].Value; }
			set { Fields[pFlkSettings].Value = value; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		public static new FLK_SETTINGS_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment, the instance comes from the shared static factory. With one,
			// it comes from that apartment, so objects created in one apartment stay with it. The
			// cast assumes the factory returns this type for _Entity.
			if (apartment == null) return (FLK_SETTINGS_ITEM)GetInstance(_Entity, isNew);
			else return (FLK_SETTINGS_ITEM)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="FLK_SETTINGS_ITEM"/>.
		/// </summary>
		public static new FLK_SETTINGS_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads an existing record by primary key, following the same apartment rule as the
			// overload above.
			if (apartment == null) return (FLK_SETTINGS_ITEM)GetInstance(_Entity, primaryKey);
			else return (FLK_SETTINGS_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaOrderBy = new StepString(@"OrderBy");
		/// <summary>
		/// Each step string names the same attribute as its constant above. Both must be renamed
		/// together.
		/// </summary>
		public static new readonly StepString sipFlkSchema = new StepString(@"FlkSchema");
		public static new readonly StepString sipFlkSettings = new StepString(@"FlkSettings");
		#endregion
	}

	/// <summary>
	/// Хранит имена (Имена справочника ФИО)
	/// </summary>
	[Serializable]
	public class FIRST_NAME : IESDataObject
	{
		#region Раздел описания метаданных
		public const string aID = "ID";
		public const string aIM = "IM";
		public const string ObjectDescription = @"Справочник имён";
		public const string _Entity = "IES.FIRST_NAME";

		/// <summary>
		/// Создает экземпляр класса <see cref="FIRST_NAME"/>.
		/// </summary>
		public FIRST_NAME() : base(@"IES.FIRST_NAME") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FIRST_NAME"/>.
		/// </summary>
		protected FIRST_NAME(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FIRST_NAME"/>.
		/// </summary>
		protected FIRST_NAME(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="FIRST_NAME"/>.
		/// </summary>
		protected FIRST_NAME(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new FIRST_NAME(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FIRST_NAME(DataName);
		}
		/// <summary>
		/// Представление (Сгенерированный ID для ФИО)
		/// </summary>
		public LongField ID
		{
			// Like the other scalar properties, this returns the field wrapper. Check IsNull
			// before using Value.
			get { return (LongField)Fields[aID]; }
		}
		/// <summary>
		/// Имя (Имя справочника ФИО)
		/// </summary>
		public StringField IM
		{
			get { return (StringField)Fields[aIM]; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="FIRST_NAME"/>.
		/// </summary>
		public static new FIRST_NAME GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (FIRST_NAME)GetInstance(_Entity, isNew);
			else return (FIRST_NAME)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="FIRST_NAME"/>.
		/// </summary>
		public static new FIRST_NAME GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (FIRST_NAME)GetInstance(_Entity, primaryKey);
			else return (FIRST_NAME)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaID = new StepString(@"ID");
		public static new readonly StepString siaIM = new StepString(@"IM");
		#endregion
	}

	/// <summary>
	/// Хранит фамилии (Фамилии справоника ФИО)
	/// </summary>
	[Serializable]
	public class LAST_NAME : IESDataObject
	{
		#region Раздел описания метаданных
		public const string aID = "ID";
		public const string aFAM = "FAM";
		public const string ObjectDescription = @"Справочник фамилий";
		public const string _Entity = "IES.LAST_NAME";

		/// <summary>
		/// Создает экземпляр класса <see cref="LAST_NAME"/>.
		/// </summary>
		public LAST_NAME() : base(@"IES.LAST_NAME") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="LAST_NAME"/>.
		/// </summary>
		protected LAST_NAME(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="LAST_NAME"/>.
		/// </summary>
		protected LAST_NAME(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="LAST_NAME"/>.
		/// </summary>
		protected LAST_NAME(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LAST_NAME(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new LAST_NAME(DataName);
		}
		/// <summary>
		/// Представление (Сгенерированный ID для ФИО)
		/// </summary>
		public LongField ID
		{
			get { return (LongField)Fields[aID]; }
		}
		/// <summary>
		/// Фамилия (Фамилия справочника ФИО)
		/// </summary>
		public StringField FAM
		{
			get { return (StringField)Fields[aFAM]; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="LAST_NAME"/>.
		/// </summary>
		public static new LAST_NAME GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (LAST_NAME)GetInstance(_Entity, isNew);
			else return (LAST_NAME)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="LAST_NAME"/>.
		/// </summary>
		public static new LAST_NAME GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (LAST_NAME)GetInstance(_Entity, primaryKey);
			else return (LAST_NAME)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaID = new StepString(@"ID");
		public static new readonly StepString siaFAM = new StepString(@"FAM");
		#endregion
	}

	/// <summary>
	/// Хранит отчество (Отчество справочника ФИО)
	/// </summary>
	[Serializable]
	public class PATRONYMIC : IESDataObject
	{
		#region Раздел описания метаданных
		public const string aID = "ID";
		public const string aOT = "OT";
		public const string ObjectDescription = @"Справочник отчества";
		public const string _Entity = "IES.PATRONYMIC";

		/// <summary>
		/// Создает экземпляр класса <see cref="PATRONYMIC"/>.
		/// </summary>
		public PATRONYMIC() : base(@"IES.PATRONYMIC") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PATRONYMIC"/>.
		/// </summary>
		protected PATRONYMIC(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PATRONYMIC"/>.
		/// </summary>
		protected PATRONYMIC(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="PATRONYMIC"/>.
		/// </summary>
		protected PATRONYMIC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PATRONYMIC(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PATRONYMIC(DataName);
		}
		/// <summary>
		/// Представление (Сгенерированный ID для ФИО)
		/// </summary>
		public LongField ID
		{
			get { return (LongField)Fields[aID]; }
		}
		/// <summary>
		/// Отчество (Отчество справочника ФИО)
		/// </summary>
		public StringField OT
		{
			get { return (StringField)Fields[aOT]; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="PATRONYMIC"/>.
		/// </summary>
		public static new PATRONYMIC GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (PATRONYMIC)GetInstance(_Entity, isNew);
			else return (PATRONYMIC)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="PATRONYMIC"/>.
		/// </summary>
		public static new PATRONYMIC GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (PATRONYMIC)GetInstance(_Entity, primaryKey);
			else return (PATRONYMIC)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaID = new StepString(@"ID");
		public static new readonly StepString siaOT = new StepString(@"OT");
		#endregion
	}

	/// <summary>
	/// Хранит данные оплаты (Объект, содержащий по одному экземпляру данных для каждого файла оплаты)
	/// </summary>
	[Serializable]
	public partial class FOMS_PAYMENT : IESDataObject
	{
		/// <summary>
		/// Список значений для ссылочного атрибута "Тип сведений"
		/// </summary>
		public static class _PaymentIs
		{
			/// <summary>
			/// These values are the stored choice codes for PaymentIs. Changing them would change
			/// the meaning of records already saved.
			/// </summary>
			public const int _0 = 0; //Данные оплаты
			public const int _1 = 1; //Исходный файл
		}
		#region Раздел описания метаданных
		public const string aFomsPaymentID = "FomsPaymentID";
		public const string aN_PLPR = "N_PLPR";
		public const string aD_PLPR = "D_PLPR";
		public const string aPRED = "PRED";
		public const string chPaymentIs = "PaymentIs";
		public const string pPayerData = "PayerData";
		public const string lPaymentFile = "PaymentFile";
		public const string cPaymentOrders = "PaymentOrders";
		public const string aITOG = "ITOG";
		public const string aKOL_SCH = "KOL_SCH";
		public const string ObjectDescription = @"Сведения об оплате";
		public const string _Entity = "IES.FOMS_PAYMENT";

		/// <summary>
		/// Создает экземпляр класса <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		public FOMS_PAYMENT() : base(@"IES.FOMS_PAYMENT") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		protected FOMS_PAYMENT(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		protected FOMS_PAYMENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		protected FOMS_PAYMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new FOMS_PAYMENT(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FOMS_PAYMENT(DataName);
		}
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField FomsPaymentID
		{
			get { return (GuidField)Fields[aFomsPaymentID]; }
		}
		/// <summary>
		/// Номер платежного поручения
		/// </summary>
		public StringField N_PLPR
		{
			get { return (StringField)Fields[aN_PLPR]; }
		}
		/// <summary>
		/// Дата платежного поручения
		/// </summary>
		public DateTimeField D_PLPR
		{
			// Initialize sets this to today's date for new instances.
			get { return (DateTimeField)Fields[aD_PLPR]; }
		}
		/// <summary>
		/// Период оплаты
		/// </summary>
		public StringField PRED
		{
			// Initialize sets the default from the company's TFOMS settings.
			get { return (StringField)Fields[aPRED]; }
		}
		/// <summary>
		/// Тип сведений (Данные оплаты | Исходный файл)
		/// </summary>
		public ChoiceField PaymentIs
		{
			get { return (ChoiceField)Fields[chPaymentIs]; }
		}
		/// <summary>
		/// Данные о территории
		/// </summary>
		public IXRARIX.Entities.PAYMENT_DATA PayerData
		{
			// PayerData is null until it is set, and InternalValidate reports that outside
			// "web_create".
			get { return (IXRARIX.Entities.PAYMENT_DATA)Fields[pPayerData].Value; }
			set { Fields[pPayerData].Value = value; }
		}
		/// <summary>
		/// Файл платежного поручения
		/// </summary>
		public IXRARIX.Entities.PAYMENT_FILE PaymentFile
		{
			// The payment file reference sits on this side, and PAYMENT_FILE also holds a
			// FomsPayment reference. Setting one does not set the other here.
			get { return (IXRARIX.Entities.PAYMENT_FILE)Fields[lPaymentFile].Value; }
			set { Fields[lPaymentFile].Value = value; }
		}
		/// <summary>
		/// Состав платежного поручения
		/// </summary>
		public ChildList PaymentOrders
		{
			// Returns the live child list. ITOG and KOL_SCH are computed from whatever it holds at
			// the time they are requested.
			get { return (ChildList)Fields[cPaymentOrders]; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		public static new FOMS_PAYMENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (FOMS_PAYMENT)GetInstance(_Entity, isNew);
			else return (FOMS_PAYMENT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="FOMS_PAYMENT"/>.
		/// </summary>
		public static new FOMS_PAYMENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (FOMS_PAYMENT)GetInstance(_Entity, primaryKey);
			else return (FOMS_PAYMENT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Инициализация
		/// </summary>
		protected override void Initialize()
		{
			// Base initialization runs first, so the defaults set below overwrite anything the
			// base class set for these fields.
			base.Initialize();
			// DateTime.Today is the local date at midnight, so a new payment order is dated the
			// day it is created, with no time part.
			D_PLPR.Value = DateTime.Today;
			// N_PLPR starts as an empty string rather than null. Whether the required-attribute
			// check counts an empty string as filled is decided in the base class.
			N_PLPR.Value = string.Empty;
			// Only the first entry from the current settings holder is used. If the holder keeps
			// several, the rest are ignored here.
			var companySetting = CompanySettingsHolder.CurrentHolder.GetValues().FirstOrDefault();
			// The payment period default is read along the path settings, then company, then its
			// TFOMS, then PAYMENT_PRED, built by joining the step strings. If there are no company
			// settings, FirstOrDefault returns null, the ?. skips the read and the ?? leaves an
			// empty string. So PRED is never null after initialization, though it may be empty.
			PRED.Value = ((BaseObject)companySetting)?.GetAttributeAsString(COMPANY_SETTINGS.sipCompany + COMPANY.sipTfoms + F001_TFOMS.siaPAYMENT_PRED) ?? string.Empty;
		}
		/// <summary>
		/// Получить перечень задействованных путей
		/// </summary>
		/// <seealso cref="GetRequiredAttributesForValue(RequiredAttributeContext)"/>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var paths = base.GetRequiredAttributes(context);
			// These paths are added only when the context is a ValidationContext, and they are the
			// fields the validation pass must load. Paths needed for validation have to be listed
			// here, or the check can run against fields that were never fetched.
			if (context is ValidationContext)
			{
				// PaymentIs, PayerData, N_PLPR and PRED become required during validation. The
				// "web_create" branch of InternalValidate then clears the errors for three of
				// them.
				paths.Add(sichPaymentIs);
				paths.Add(sipPayerData);
				paths.Add(siaN_PLPR);
				paths.Add(siaPRED);						
			}
			return paths;
		}
		/// <summary>
		/// Осуществляет проверку корректности заполнения атрибутов.
		/// </summary>
		/// <param name="context">Контекст проверки</param>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			var errors = base.InternalValidate(context);
			// The null-conditional means a null context or a context with no name goes to the else
			// branch and gets the PayerData check. Only the exact name "web_create" skips it.
			if (context?.Context == "web_create") 
			{
				// In the "web_create" context, null is written over any error the base validation
				// recorded for these three fields. This lets a record be created from the web
				// before the territory data, order number and period are known.
				errors[this, sipPayerData] = null;
				errors[this, siaN_PLPR] = null;
                errors[this, siaPRED] = null;				
			}
			else
			{
				// Outside "web_create", a missing payer reference is reported with its own
				// message. Number and period get no extra check here beyond what the base
				// validation does with the paths added in GetRequiredAttributes.
				if (PayerData == null) errors[this, sipPayerData] = "Поле 'Данные о территории' обязательно для заполнения";				
			}
			return errors;
		}
		/// <summary>
		/// Вычисление значения атрибута
		/// </summary>
		/// <param name="of">Атрибут</param>
		/// <param name="step">Путь к атрибуту</param>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			// The switch uses the field's metadata name, so the case labels must match the
			// attribute names in the entity description exactly. Any other name falls through to
			// the base calculation.
			switch (of.Description.Name)																
			{
				// ITOG is not stored through a property here. It is computed on request as the sum
				// of OrderSum over every child payment order.
				case aITOG:
					// The decimal literal keeps two decimal places, so an order with no children
					// still reports 0.00. For example, orders of 100.50 and 200.25 give 300.75.
					decimal ItogRegistry = 0.00m;
					foreach (PAYMENT_ORDER order in PaymentOrders)
					{
						// Every element of PaymentOrders is cast to PAYMENT_ORDER by the foreach.
						// An element of another type throws InvalidCastException.
						ItogRegistry += order.OrderSum.Value;
					}
					of.Value = ItogRegistry;
					break;
				// KOL_SCH is the number of child payment orders, so it is 0 for an empty list. It
				// is recomputed on each request, so it always matches the current list contents.
				case aKOL_SCH:
					int CountPayOrder = 0;
					// Count is cast to int. A count above int.MaxValue would not fit.
					CountPayOrder = PaymentOrders.Count;
					of.Value = CountPayOrder;
					break;
				// Attributes not computed here, including stored ones, are handled by the base
				// class. Removing this call would leave them without a value.
				default:
					base.CalculateAttribute(of, step);
					break;
			}
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaFomsPaymentID = new StepString(@"FomsPaymentID");
		public static new readonly StepString siaN_PLPR = new StepString(@"N_PLPR");
		public static new readonly StepString siaD_PLPR = new StepString(@"D_PLPR");
		public static new readonly StepString siaPRED = new StepString(@"PRED");
		public static new readonly StepString sichPaymentIs = new StepString(@"PaymentIs");
		public static new readonly StepString sipPayerData = new StepString(@"PayerData");
		public static new readonly StepString silPaymentFile = new StepString(@"PaymentFile");
		public static new readonly StepString sicPaymentOrders = new StepString(@"PaymentOrders");
		public static new readonly StepString siaITOG = new StepString(@"ITOG");
		public static new readonly StepString siaKOL_SCH = new StepString(@"KOL_SCH");
		#endregion
	}
	
	/// <summary>
	/// Хранит информацию по случаю (Информация о случае оплаты)
	/// </summary>
	[Serializable]
	public class PAYMENTS_SLUCH : IESDataObject
	{
		/// <summary>
		/// Список значений для ссылочного атрибута "Режим оплаты"
		/// </summary>
		public static class _PaymentType
		{
			/// <summary>
			/// These are the stored codes for PaymentType: 0 means payment extended and 1 means
			/// full payment. Keep them in step with the values in the field description.
			/// </summary>
			public const int _0 = 0; //Оплата продлена
			public const int _1 = 1; //Полная оплата
		}
		#region Раздел описания метаданных
		public const string aPaymentsSluchID = "PaymentsSluchID";
		public const string aSum = "Sum";
		public const string aComment = "Comment";
		public const string chPaymentType = "PaymentType";
		public const string pPaymentOrder = "PaymentOrder";
		public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
		public const string ObjectDescription = @"Случаи платёжных поручений";
		public const string _Entity = "IES.PAYMENTS_SLUCH";

		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		public PAYMENTS_SLUCH() : base(@"IES.PAYMENTS_SLUCH") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		protected PAYMENTS_SLUCH(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		protected PAYMENTS_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		protected PAYMENTS_SLUCH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PAYMENTS_SLUCH(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PAYMENTS_SLUCH(DataName);
		}
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField PaymentsSluchID
		{
			get { return (GuidField)Fields[aPaymentsSluchID]; }
		}
		/// <summary>
		/// Сумма к оплате
		/// </summary>
		public DecimalField Sum
		{
			// The amount for this case. When it is null, the accomplished-case check is skipped.
			get { return (DecimalField)Fields[aSum]; }
		}
		/// <summary>
		/// Комментарий
		/// </summary>
		public StringField Comment
		{
			get { return (StringField)Fields[aComment]; }
		}
		/// <summary>
		/// Режим оплаты (Оплата продлена=0 | Полная оплата=1)
		/// </summary>
		public ChoiceField PaymentType
		{
			get { return (ChoiceField)Fields[chPaymentType]; }
		}
		/// <summary>
		/// Платежное поручение
		/// </summary>
		public IXRARIX.Entities.PAYMENT_ORDER PaymentOrder
		{
			get { return (IXRARIX.Entities.PAYMENT_ORDER)Fields[pPaymentOrder].Value; }
			set { Fields[pPaymentOrder].Value = value; }
		}
		/// <summary>
		/// Законченный случай
		/// </summary>
		public IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
		{
			// An accomplished case that is null together with a filled Sum fails validation.
			get { return (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
			set { Fields[pSchetSluchAccomplished].Value = value; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		public static new PAYMENTS_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENTS_SLUCH)GetInstance(_Entity, isNew);
			else return (PAYMENTS_SLUCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="PAYMENTS_SLUCH"/>.
		/// </summary>
		public static new PAYMENTS_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENTS_SLUCH)GetInstance(_Entity, primaryKey);
			else return (PAYMENTS_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Получить перечень задействованных путей
		/// </summary>
		/// <seealso cref="GetRequiredAttributesForValue(RequiredAttributeContext)"/>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var paths = base.GetRequiredAttributes(context);
			// Unlike FOMS_PAYMENT, these paths are added only for a CommandValidationContext.
			// Plain validation does not load them through this override.
			if (context is CommandValidationContext)
			{
				// The reference itself is listed along with the path through it, so the case
				// object is available to InternalValidate's null check.
				paths.Add(sipSchetSluchAccomplished);
				// Joining the step strings gives a path through the referenced accomplished case
				// to its SUMP field, so that value is loaded with the case.
				paths.Add(sipSchetSluchAccomplished + SCHET_SLUCH_ACCOMPLISHED.siaSUMP);
				paths.Add(siaSum);
            }
			return paths;
		}
		/// <summary>
		/// Осуществляет проверку корректности заполнения атрибутов.
		/// </summary>
		/// <param name="context">Контекст проверки</param>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Base errors are kept, and this method only adds to them. It never clears an entry.
			var errors = base.InternalValidate(context);
			// The rule runs one way only. A filled Sum requires an accomplished case, but a case
			// with an empty Sum passes.
			if (!Sum.IsNull)
			{
				// A null reference here means no accomplished case is linked. The error is
				// attached to Sum, not to the reference field, so the message appears next to the
				// amount.
				if (SchetSluchAccomplished == null)
				{
					errors[this, siaSum] = @"Заполнена сумма, но не выбран законченный случай!";
				}
				
			}
			return errors;
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaPaymentsSluchID = new StepString(@"PaymentsSluchID");
		public static new readonly StepString siaSum = new StepString(@"Sum");
		public static new readonly StepString siaComment = new StepString(@"Comment");
		public static new readonly StepString sichPaymentType = new StepString(@"PaymentType");
		public static new readonly StepString sipPaymentOrder = new StepString(@"PaymentOrder");
		public static new readonly StepString sipSchetSluchAccomplished = new StepString(@"SchetSluchAccomplished");
		#endregion
	}

	/// <summary>
	/// Хранит данные о плательщике (получателе) (Сведения о плательщике(получателе) по платежному поручению)
	/// </summary>
	[Serializable]
	public partial class PAYMENT_DATA : IESDataObject
	{
		#region Раздел описания метаданных
		public const string aPaymentDataID = "PaymentDataID";
		public const string aName = "Name";
		public const string aAddress = "Address";
		public const string aBank = "Bank";
		public const string aChecking_Account = "Checking_Account";
		public const string aBIC = "BIC";
		public const string aINN = "INN";
		public const string aKBK = "KBK";
		public const string aKPP = "KPP";
		public const string aOKTMO = "OKTMO";
		public const string pF001Tfoms = "F001Tfoms";
		public const string ObjectDescription = @"Сведения о плательщике(получателе)";
		public const string _Entity = "IES.PAYMENT_DATA";

		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_DATA"/>.
		/// </summary>
		public PAYMENT_DATA() : base(@"IES.PAYMENT_DATA") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_DATA"/>.
		/// </summary>
		protected PAYMENT_DATA(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_DATA"/>.
		/// </summary>
		protected PAYMENT_DATA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_DATA"/>.
		/// </summary>
		protected PAYMENT_DATA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PAYMENT_DATA(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PAYMENT_DATA(DataName);
		}
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField PaymentDataID
		{
			get { return (GuidField)Fields[aPaymentDataID]; }
		}
		/// <summary>
		/// Наименование получателя платежа
		/// </summary>
		public StringField Name
		{
			get { return (StringField)Fields[aName]; }
		}
		/// <summary>
		/// Адрес
		/// </summary>
		public StringField Address
		{
			get { return (StringField)Fields[aAddress]; }
		}
		/// <summary>
		/// Наименование и место нахождения банка получателя
		/// </summary>
		public StringField Bank
		{
			get { return (StringField)Fields[aBank]; }
		}
		/// <summary>
		/// Номер счета получателя
		/// </summary>
		public StringField Checking_Account
		{
			get { return (StringField)Fields[aChecking_Account]; }
		}
		/// <summary>
		/// Номер счета банка получателя в кредитной организации
		/// </summary>
		public StringField BIC
		{
			get { return (StringField)Fields[aBIC]; }
		}
		/// <summary>
		/// ИНН
		/// </summary>
		public StringField INN
		{
			get { return (StringField)Fields[aINN]; }
		}
		/// <summary>
		/// Идентификатор КБК
		/// </summary>
		public StringField KBK
		{
			get { return (StringField)Fields[aKBK]; }
		}
		/// <summary>
		/// Код причины постановки на учет
		/// </summary>
		public StringField KPP
		{
			get { return (StringField)Fields[aKPP]; }
		}
		/// <summary>
		/// ОКТМО
		/// </summary>
		public StringField OKTMO
		{
			get { return (StringField)Fields[aOKTMO]; }
		}
		/// <summary>
		/// ТФОМС территории
		/// </summary>
		public IXRARIX.Entities.F001_TFOMS F001Tfoms
		{
			// The territory's TFOMS reference. It is null until it is set.
			get { return (IXRARIX.Entities.F001_TFOMS)Fields[pF001Tfoms].Value; }
			set { Fields[pF001Tfoms].Value = value; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="PAYMENT_DATA"/>.
		/// </summary>
		public static new PAYMENT_DATA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENT_DATA)GetInstance(_Entity, isNew);
			else return (PAYMENT_DATA)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="PAYMENT_DATA"/>.
		/// </summary>
		public static new PAYMENT_DATA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENT_DATA)GetInstance(_Entity, primaryKey);
			else return (PAYMENT_DATA)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString siaPaymentDataID = new StepString(@"PaymentDataID");
		public static new readonly StepString siaName = new StepString(@"Name");
		public static new readonly StepString siaAddress = new StepString(@"Address");
		public static new readonly StepString siaBank = new StepString(@"Bank");
		public static new readonly StepString siaChecking_Account = new StepString(@"Checking_Account");
		public static new readonly StepString siaBIC = new StepString(@"BIC");
		public static new readonly StepString siaINN = new StepString(@"INN");
		public static new readonly StepString siaKBK = new StepString(@"KBK");
		public static new readonly StepString siaKPP = new StepString(@"KPP");
		public static new readonly StepString siaOKTMO = new StepString(@"OKTMO");
		public static new readonly StepString sipF001Tfoms = new StepString(@"F001Tfoms");
		#endregion
	}

	/// <summary>
	/// Хранит файлы платёжного поручения (Файл платёжного поручения)
	/// </summary>
	[Serializable]
	public partial class PAYMENT_FILE : RaldaVia.Entities.FILE
	{
		#region Раздел описания метаданных
		/// <summary>
		/// The back reference from the file to its payment data. It is independent of
		/// FOMS_PAYMENT.PaymentFile.
		/// </summary>
		public const string pFomsPayment = "FomsPayment";
		public const string ObjectDescription = @"Файл платежного поручения";
		public const string _Entity = "IES.PAYMENT_FILE";

		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_FILE"/>.
		/// </summary>
		public PAYMENT_FILE() : base(@"IES.PAYMENT_FILE") {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_FILE"/>.
		/// </summary>
		protected PAYMENT_FILE(string DataName) : base(DataName) {  }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_FILE"/>.
		/// </summary>
		protected PAYMENT_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Создает экземпляр класса <see cref="PAYMENT_FILE"/>.
		/// </summary>
		protected PAYMENT_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PAYMENT_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает сущность
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PAYMENT_FILE(DataName);
		}
		/// <summary>
		/// Данные оплаты
		/// </summary>
		public IXRARIX.Entities.FOMS_PAYMENT FomsPayment
		{
			get { return (IXRARIX.Entities.FOMS_PAYMENT)Fields[pFomsPayment].Value; }
			set { Fields[pFomsPayment].Value = value; }
		}

		/// <summary>
		/// Получить экземпляр <see cref="PAYMENT_FILE"/>.
		/// </summary>
		public static new PAYMENT_FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENT_FILE)GetInstance(_Entity, isNew);
			else return (PAYMENT_FILE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр <see cref="PAYMENT_FILE"/>.
		/// </summary>
		public static new PAYMENT_FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (PAYMENT_FILE)GetInstance(_Entity, primaryKey);
			else return (PAYMENT_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Описания атрибутов
		/// </summary>
		public static new readonly StepString sipFomsPayment = new StepString(@"FomsPayment");
		#endregion
	}
}
