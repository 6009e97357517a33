using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using System;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Классификатор исходов заболевания
	/// </summary>
	[Serializable]
	public class V012_OUTCOME : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор исхода заболевания
		/// </summary>
		public const String aIDIZ = "IDIZ";

		/// <summary>
		/// Наименование исхода
		/// </summary>
		public const String aIZNAME = "IZNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Field name with no XML description, used for reads through RegionalCode. Keep it equal
		/// to siaRegionalCode.
		/// </summary>
		public const String aRegionalCode = "RegionalCode";

		/// <summary>
		/// Field name used for reads through RegionalName. Keep it equal to siaRegionalName.
		/// </summary>
		public const String aRegionalName = "RegionalName";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор исходов заболевания";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V012_OUTCOME";

		/// <summary>
		/// Конструктор класса V012_OUTCOME
		/// </summary>
		public V012_OUTCOME()
			: base("IXRARIX.V012_OUTCOME")
		{
		}

		/// <summary>
		/// Конструктор класса V012_OUTCOME
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V012_OUTCOME(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V012_OUTCOME
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V012_OUTCOME(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V012_OUTCOME
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V012_OUTCOME(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// The base class builds instances through this override, so it must return this exact
			// class. Otherwise objects loaded by key would come back as the base type, and the
			// casts in GetInstance would throw.
			return new V012_OUTCOME(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Passes on this object's DataName rather than the fixed entity name, so an instance
			// created under another data name keeps it.
			return new V012_OUTCOME(this.DataName);
		}


		/// <summary>
		/// Идентификатор исхода заболевания
		/// </summary>
		public GEst.Common.Fields.IntField IDIZ
		{
			get
			{
				// Each field property looks the field up by its name constant and casts it. A
				// wrong name fails in the Fields lookup, and a field of another type throws
				// InvalidCastException.
				return (GEst.Common.Fields.IntField)this.Fields[aIDIZ];
			}
		}

		/// <summary>
		/// Наименование исхода
		/// </summary>
		public GEst.Common.Fields.StringField IZNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aIZNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		/// <summary>
		/// Regional code of the outcome, read as a string field.
		/// </summary>
		public GEst.Common.Fields.StringField RegionalCode
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRegionalCode];
			}
		}

		/// <summary>
		/// Regional name of the outcome, read as a string field.
		/// </summary>
		public GEst.Common.Fields.StringField RegionalName
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRegionalName];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V012_OUTCOME GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment selects the global BaseObject registry. Otherwise the given
			// apartment creates the object, so the instance belongs to that apartment. The result
			// is cast to this class, which throws if the registry maps _Entity to another type.
			if (apartment == null)
			{
				return (V012_OUTCOME)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V012_OUTCOME)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V012_OUTCOME GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// The same null rule as above, but looking up by primary key. A key that is a Boolean
			// binds to the other overload, so pass the key typed as Object when it might be one.
			if (apartment == null)
			{
				return (V012_OUTCOME)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V012_OUTCOME)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys. Each string repeats the matching a-constant above, so they must be changed
		/// together.
		/// </summary>
		public static readonly StepString siaIDIZ = new StepString("IDIZ");
		public static readonly StepString siaIZNAME = new StepString("IZNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaRegionalCode = new StepString("RegionalCode");
		public static readonly StepString siaRegionalName = new StepString("RegionalName");
	}

	/// <summary>
	/// Классификатор категорий застрахованного лица
	/// </summary>
	[Serializable]
	public class V013_CATEGORY : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор категории
		/// </summary>
		public const String aIDKAT = "IDKAT";

		/// <summary>
		/// Наименование категории
		/// </summary>
		public const String aKATNAME = "KATNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор категорий застрахованного лица";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V013_CATEGORY";

		/// <summary>
		/// Конструктор класса V013_CATEGORY
		/// </summary>
		public V013_CATEGORY()
			: base("IXRARIX.V013_CATEGORY")
		{
		}

		/// <summary>
		/// Конструктор класса V013_CATEGORY
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V013_CATEGORY(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V013_CATEGORY
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V013_CATEGORY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V013_CATEGORY
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V013_CATEGORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return V013_CATEGORY so that the cast in GetInstance succeeds for objects the
			// base creates.
			return new V013_CATEGORY(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName instead of resetting it to "IXRARIX.V013_CATEGORY".
			return new V013_CATEGORY(this.DataName);
		}


		/// <summary>
		/// Идентификатор категории
		/// </summary>
		public GEst.Common.Fields.IntField IDKAT
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aIDKAT];
			}
		}

		/// <summary>
		/// Наименование категории
		/// </summary>
		public GEst.Common.Fields.StringField KATNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKATNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V013_CATEGORY GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Otherwise the object belongs to the given
			// apartment.
			if (apartment == null)
			{
				return (V013_CATEGORY)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V013_CATEGORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V013_CATEGORY GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, either globally or in the given apartment.
			if (apartment == null)
			{
				return (V013_CATEGORY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V013_CATEGORY)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaIDKAT = new StepString("IDKAT");
		public static readonly StepString siaKATNAME = new StepString("KATNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
	}

	/// <summary>
	/// Классификатор форм оказания медицинской помощи
	/// </summary>
	[Serializable]
	public class V014_MEDICAL_FORM : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор формы медицинской помощи
		/// </summary>
		public const String aIDFRMMP = "IDFRMMP";

		/// <summary>
		/// Наименование формы медицинской помощи
		/// </summary>
		public const String aFRMMPNAME = "FRMMPNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор форм оказания медицинской помощи";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V014_MEDICAL_FORM";

		/// <summary>
		/// Конструктор класса V014_MEDICAL_FORM
		/// </summary>
		public V014_MEDICAL_FORM()
			: base("IXRARIX.V014_MEDICAL_FORM")
		{
		}

		/// <summary>
		/// Конструктор класса V014_MEDICAL_FORM
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V014_MEDICAL_FORM(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V014_MEDICAL_FORM
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V014_MEDICAL_FORM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V014_MEDICAL_FORM
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V014_MEDICAL_FORM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return this exact class. The casts in GetInstance depend on it.
			return new V014_MEDICAL_FORM(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Reuses this object's DataName, not the constant in _Entity.
			return new V014_MEDICAL_FORM(this.DataName);
		}


		/// <summary>
		/// Идентификатор формы медицинской помощи
		/// </summary>
		public GEst.Common.Fields.IntField IDFRMMP
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aIDFRMMP];
			}
		}

		/// <summary>
		/// Наименование формы медицинской помощи
		/// </summary>
		public GEst.Common.Fields.StringField FRMMPNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aFRMMPNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V014_MEDICAL_FORM GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Otherwise the object belongs to the given
			// apartment.
			if (apartment == null)
			{
				return (V014_MEDICAL_FORM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V014_MEDICAL_FORM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V014_MEDICAL_FORM GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, either globally or in the given apartment.
			if (apartment == null)
			{
				return (V014_MEDICAL_FORM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V014_MEDICAL_FORM)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaIDFRMMP = new StepString("IDFRMMP");
		public static readonly StepString siaFRMMPNAME = new StepString("FRMMPNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
	}

	/// <summary>
	/// Классификатор медицинских специальностей (V015)
	/// </summary>
	[Serializable]
	public class V015_MEDSPEC : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Первичный ключ объекта таблицы "NSI_MED_SPEC"
		/// </summary>
		public const String aRECID = "RECID";

		/// <summary>
		/// Код медицинской специальности
		/// </summary>
		public const String aCODE = "CODE";

		/// <summary>
		/// Наименование медицинской специальности
		/// </summary>
		public const String aNAME = "NAME";

		/// <summary>
		/// Левая граница значения по мед. специальности
		/// </summary>
		public const String aLeftIndex = "LeftIndex";

		/// <summary>
		/// Правая граница значения по мед. специальности
		/// </summary>
		public const String aRightIndex = "RightIndex";

		/// <summary>
		/// Уровень значения по мед. специальности
		/// </summary>
		public const String aTreeLevel = "TreeLevel";

		/// <summary>
		/// код специальности по ОКСО для слушателей
		/// </summary>
		public const String aOKSO = "OKSO";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Field name used by RegionalCode. It must match siaRegionalCode.
		/// </summary>
		public const String aRegionalCode = "RegionalCode";

		/// <summary>
		/// Field name used by RegionalName. It must match siaRegionalName.
		/// </summary>
		public const String aRegionalName = "RegionalName";

		/// <summary>
		/// Name of the parent reference field. It must stay equal to the key string in sipParentID.
		/// </summary>
		public const String pParentID = "ParentID";

		/// <summary>
		/// Name of the child collection field. It must stay equal to the key string in sicChildren.
		/// </summary>
		public const String cChildren = "Children";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор медицинских специальностей (V015)";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V015_MEDSPEC";

		/// <summary>
		/// Конструктор класса V015_MEDSPEC
		/// </summary>
		public V015_MEDSPEC()
			: base("IXRARIX.V015_MEDSPEC")
		{
		}

		/// <summary>
		/// Конструктор класса V015_MEDSPEC
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V015_MEDSPEC(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V015_MEDSPEC
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V015_MEDSPEC(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V015_MEDSPEC
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V015_MEDSPEC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// The base builds tree nodes through this override, so parent and child entries
			// reached by reference also come back as V015_MEDSPEC.
			return new V015_MEDSPEC(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName.
			return new V015_MEDSPEC(this.DataName);
		}


		/// <summary>
		/// Первичный ключ объекта таблицы "NSI_MED_SPEC"
		/// </summary>
		public GEst.Common.Fields.IntField RECID
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aRECID];
			}
		}

		/// <summary>
		/// Код медицинской специальности
		/// </summary>
		public GEst.Common.Fields.IntField CODE
		{
			get
			{
				// CODE is read as an integer, so codes are compared numerically and any leading
				// zeros are not kept.
				return (GEst.Common.Fields.IntField)this.Fields[aCODE];
			}
		}

		/// <summary>
		/// Наименование медицинской специальности
		/// </summary>
		public GEst.Common.Fields.StringField NAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNAME];
			}
		}

		/// <summary>
		/// Левая граница значения по мед. специальности
		/// </summary>
		public GEst.Common.Fields.IntField LeftIndex
		{
			get
			{
				// Left bound of the entry in the tree, read as an integer.
				return (GEst.Common.Fields.IntField)this.Fields[aLeftIndex];
			}
		}

		/// <summary>
		/// Правая граница значения по мед. специальности
		/// </summary>
		public GEst.Common.Fields.IntField RightIndex
		{
			get
			{
				// Right bound of the entry in the tree, read as an integer.
				return (GEst.Common.Fields.IntField)this.Fields[aRightIndex];
			}
		}

		/// <summary>
		/// Уровень значения по мед. специальности
		/// </summary>
		public GEst.Common.Fields.IntField TreeLevel
		{
			get
			{
				// Depth of the entry in the tree, read as an integer.
				return (GEst.Common.Fields.IntField)this.Fields[aTreeLevel];
			}
		}

		/// <summary>
		/// код специальности по ОКСО для слушателей
		/// </summary>
		public GEst.Common.Fields.IntField OKSO
		{
			get
			{
				// The OKSO code is read as an IntField, so a code with separators or leading zeros
				// does not fit this type.
				return (GEst.Common.Fields.IntField)this.Fields[aOKSO];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		/// <summary>
		/// Regional code of the specialty, read as a string field.
		/// </summary>
		public GEst.Common.Fields.StringField RegionalCode
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRegionalCode];
			}
		}

		/// <summary>
		/// Regional name of the specialty, read as a string field.
		/// </summary>
		public GEst.Common.Fields.StringField RegionalName
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRegionalName];
			}
		}

		/// <summary>
		/// Reference to the parent specialty in the tree. The getter casts the field's Value, so a
		/// root entry, which has no parent, yields null. Assigning an object of another entity type
		/// here only fails later, when the getter casts it back.
		/// </summary>
		public V015_MEDSPEC ParentID
		{
			get
			{
				return (V015_MEDSPEC)this.Fields[pParentID].Value;
			}
		
			set
			{
				this.Fields[pParentID].Value = value;
			}
		}

		/// <summary>
		/// Child specialties of this entry. Unlike ParentID, this returns the field object itself
		/// cast to ChildList rather than its Value, so the cast needs the field registered under
		/// "Children" to be a ChildList.
		/// </summary>
		public GEst.Common.Collections.ChildList Children
		{
			get
			{
				return (GEst.Common.Collections.ChildList)this.Fields[cChildren];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V015_MEDSPEC GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Parent and child specialties are best
			// fetched through the same apartment.
			if (apartment == null)
			{
				return (V015_MEDSPEC)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V015_MEDSPEC)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V015_MEDSPEC GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key. Here the key is the RECID value.
			if (apartment == null)
			{
				return (V015_MEDSPEC)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V015_MEDSPEC)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys. Those prefixed sia name plain fields, sip the parent reference and sic the
		/// child collection, after the a, p and c prefixes of the name constants.
		/// </summary>
		public static readonly StepString siaRECID = new StepString("RECID");
		public static readonly StepString siaCODE = new StepString("CODE");
		public static readonly StepString siaNAME = new StepString("NAME");
		public static readonly StepString siaLeftIndex = new StepString("LeftIndex");
		public static readonly StepString siaRightIndex = new StepString("RightIndex");
		public static readonly StepString siaTreeLevel = new StepString("TreeLevel");
		public static readonly StepString siaOKSO = new StepString("OKSO");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaRegionalCode = new StepString("RegionalCode");
		public static readonly StepString siaRegionalName = new StepString("RegionalName");
		/// <summary>
		/// Key of the parent reference, used for queries that walk up the tree.
		/// </summary>
		public static readonly StepString sipParentID = new StepString("ParentID");
		/// <summary>
		/// Key of the child collection.
		/// </summary>
		public static readonly StepString sicChildren = new StepString("Children");
	}

	/// <summary>
	/// Классификатор типов диспансеризации 
	/// </summary>
	[Serializable]
	public class V016_DISPT : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор типа диспансеризации
		/// </summary>
		public const String aIDDT = "IDDT";

		/// <summary>
		/// Наименование вида диспансеризации
		/// </summary>
		public const String aDTNAME = "DTNAME";

		/// <summary>
		/// Правила оказания услуги
		/// </summary>
		public const String aDTRULE = "DTRULE";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Field name of the Guid identifier. It must equal the string in siaV016DisptID.
		/// </summary>
		public const String aV016DisptID = "V016DisptID";

		/// <summary>
		/// Collection field name shared with V017_DISP_RESULT.cAllowedDispRslts.
		/// </summary>
		public const String cAllowedDispRslts = "AllowedDispRslts";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор типов диспансеризации ";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V016_DISPT";

		/// <summary>
		/// Конструктор класса V016_DISPT
		/// </summary>
		public V016_DISPT()
			: base("IXRARIX.V016_DISPT")
		{
		}

		/// <summary>
		/// Конструктор класса V016_DISPT
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V016_DISPT(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V016_DISPT
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V016_DISPT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V016_DISPT
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V016_DISPT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return V016_DISPT for the GetInstance casts to hold.
			return new V016_DISPT(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName.
			return new V016_DISPT(this.DataName);
		}


		/// <summary>
		/// Идентификатор типа диспансеризации
		/// </summary>
		public GEst.Common.Fields.StringField IDDT
		{
			// The identifier here is read as a StringField, unlike the IntField identifiers of
			// V012, V013, V014 and V017. Code that copies values between these dictionaries cannot
			// treat every identifier as an integer.
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aIDDT];
			}
		}

		/// <summary>
		/// Наименование вида диспансеризации
		/// </summary>
		public GEst.Common.Fields.StringField DTNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aDTNAME];
			}
		}

		/// <summary>
		/// Правила оказания услуги
		/// </summary>
		public GEst.Common.Fields.StringField DTRULE
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aDTRULE];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		/// <summary>
		/// Guid key field held alongside the string IDDT. The cast requires the field registered
		/// under this name to be a GuidField; any other type throws InvalidCastException on every
		/// read.
		/// </summary>
		public GEst.Common.Fields.GuidField V016DisptID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)this.Fields[aV016DisptID];
			}
		}

		/// <summary>
		/// Collection field that V017_DISP_RESULT also declares under the same name
		/// "AllowedDispRslts". Both sides read it by name, so renaming the constant on one class
		/// alone breaks the lookup on that class only.
		/// </summary>
		public GEst.Common.Collections.ChildList AllowedDispRslts
		{
			get
			{
				return (GEst.Common.Collections.ChildList)this.Fields[cAllowedDispRslts];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V016_DISPT GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Otherwise the object belongs to the given
			// apartment.
			if (apartment == null)
			{
				return (V016_DISPT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V016_DISPT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V016_DISPT GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, either globally or in the given apartment.
			if (apartment == null)
			{
				return (V016_DISPT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V016_DISPT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaIDDT = new StepString("IDDT");
		public static readonly StepString siaDTNAME = new StepString("DTNAME");
		public static readonly StepString siaDTRULE = new StepString("DTRULE");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaV016DisptID = new StepString("V016DisptID");
		/// <summary>
		/// Collection key with the same string as in V017_DISP_RESULT.
		/// </summary>
		public static readonly StepString sicAllowedDispRslts = new StepString("AllowedDispRslts");
	}

	/// <summary>
	/// Классификатор результатов диспансеризации
	/// </summary>
	[Serializable]
	public class V017_DISP_RESULT : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор результата диспансеризации/профилактического медицинского осмотра
		/// </summary>
		public const String aIDDR = "IDDR";

		/// <summary>
		/// Наименование результата диспансеризации/профилактического медицинского осмотра
		/// </summary>
		public const String aDRNAME = "DRNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Field name of the Guid identifier. It must equal the string in siaV017DispResultID.
		/// </summary>
		public const String aV017DispResultID = "V017DispResultID";

		/// <summary>
		/// Same collection name as V016_DISPT.cAllowedDispRslts.
		/// </summary>
		public const String cAllowedDispRslts = "AllowedDispRslts";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор результатов диспансеризации";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V017_DISP_RESULT";

		/// <summary>
		/// Конструктор класса V017_DISP_RESULT
		/// </summary>
		public V017_DISP_RESULT()
			: base("IXRARIX.V017_DISP_RESULT")
		{
		}

		/// <summary>
		/// Конструктор класса V017_DISP_RESULT
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V017_DISP_RESULT(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V017_DISP_RESULT
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V017_DISP_RESULT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V017_DISP_RESULT
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V017_DISP_RESULT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return V017_DISP_RESULT for the GetInstance casts to hold.
			return new V017_DISP_RESULT(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName.
			return new V017_DISP_RESULT(this.DataName);
		}


		/// <summary>
		/// Идентификатор результата диспансеризации/профилактического медицинского осмотра
		/// </summary>
		public GEst.Common.Fields.IntField IDDR
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aIDDR];
			}
		}

		/// <summary>
		/// Наименование результата диспансеризации/профилактического медицинского осмотра
		/// </summary>
		public GEst.Common.Fields.StringField DRNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aDRNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		/// <summary>
		/// Guid key field held alongside the integer IDDR. The cast fails if the field under this
		/// name is not a GuidField.
		/// </summary>
		public GEst.Common.Fields.GuidField V017DispResultID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)this.Fields[aV017DispResultID];
			}
		}

		/// <summary>
		/// Same collection name as V016_DISPT.AllowedDispRslts. Keep the two constants equal while
		/// both entities read the field under that name.
		/// </summary>
		public GEst.Common.Collections.ChildList AllowedDispRslts
		{
			get
			{
				return (GEst.Common.Collections.ChildList)this.Fields[cAllowedDispRslts];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V017_DISP_RESULT GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Otherwise the object belongs to the given
			// apartment.
			if (apartment == null)
			{
				return (V017_DISP_RESULT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V017_DISP_RESULT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V017_DISP_RESULT GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, either globally or in the given apartment.
			if (apartment == null)
			{
				return (V017_DISP_RESULT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V017_DISP_RESULT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaIDDR = new StepString("IDDR");
		public static readonly StepString siaDRNAME = new StepString("DRNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaV017DispResultID = new StepString("V017DispResultID");
		/// <summary>
		/// Collection key with the same string as in V016_DISPT.
		/// </summary>
		public static readonly StepString sicAllowedDispRslts = new StepString("AllowedDispRslts");
	}

	/// <summary>
	/// Классификатор видов высокотехнологичной медицинской помощи
	/// </summary>
	[Serializable]
	public class V018_VMP_TYPE : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Идентификатор вида ВМП
		/// </summary>
		public const String aIDHVID = "IDHVID";

		/// <summary>
		/// Наименование вида ВМП
		/// </summary>
		public const String aHVIDNAME = "HVIDNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Collection field name. It must equal the string in sicV018VmpTypePrevs.
		/// </summary>
		public const String cV018VmpTypePrevs = "V018VmpTypePrevs";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "Классификатор видов высокотехнологичной медицинской помощи";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V018_VMP_TYPE";

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE
		/// </summary>
		public V018_VMP_TYPE()
			: base("IXRARIX.V018_VMP_TYPE")
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V018_VMP_TYPE(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V018_VMP_TYPE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V018_VMP_TYPE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return V018_VMP_TYPE. The V018VmpType getter on history rows casts to this
			// class.
			return new V018_VMP_TYPE(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName.
			return new V018_VMP_TYPE(this.DataName);
		}


		/// <summary>
		/// Идентификатор вида ВМП
		/// </summary>
		public GEst.Common.Fields.StringField IDHVID
		{
			// A string identifier, like IDDT. Comparing it with numeric codes needs an explicit
			// conversion.
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aIDHVID];
			}
		}

		/// <summary>
		/// Наименование вида ВМП
		/// </summary>
		public GEst.Common.Fields.StringField HVIDNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aHVIDNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		/// <summary>
		/// History rows of this high-tech care type. Each V018_VMP_TYPE_PREV points back here
		/// through its V018VmpType reference.
		/// </summary>
		public GEst.Common.Collections.ChildList V018VmpTypePrevs
		{
			get
			{
				return (GEst.Common.Collections.ChildList)this.Fields[cV018VmpTypePrevs];
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V018_VMP_TYPE GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Otherwise the object belongs to the given
			// apartment.
			if (apartment == null)
			{
				return (V018_VMP_TYPE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V018_VMP_TYPE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V018_VMP_TYPE GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, either globally or in the given apartment.
			if (apartment == null)
			{
				return (V018_VMP_TYPE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V018_VMP_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaIDHVID = new StepString("IDHVID");
		public static readonly StepString siaHVIDNAME = new StepString("HVIDNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		/// <summary>
		/// Key of the history collection.
		/// </summary>
		public static readonly StepString sicV018VmpTypePrevs = new StepString("V018VmpTypePrevs");
	}

	/// <summary>
	/// История классификаторов ВМП
	/// </summary>
	[Serializable]
	public class V018_VMP_TYPE_PREV : IESDataObject , IFederalDictionary
	{
		/// <summary>
		/// Field name of the Guid identifier. It must equal the key string in siaV018VmpTypePrevID,
		/// or queries and property reads will refer to different fields.
		/// </summary>
		public const String aV018VmpTypePrevID = "V018VmpTypePrevID";

		/// <summary>
		/// Наименование вида ВМП
		/// </summary>
		public const String aHVIDNAME = "HVIDNAME";

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public const String aDATEBEG = "DATEBEG";

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public const String aDATEEND = "DATEEND";

		/// <summary>
		/// Name of the reference field to V018_VMP_TYPE. Code that wires the history to its type by
		/// this name must keep it equal to sipV018VmpType.
		/// </summary>
		public const String pV018VmpType = "V018VmpType";

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const String ObjectDescription = "История классификаторов ВМП";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const String _Entity = "IXRARIX.V018_VMP_TYPE_PREV";

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE_PREV
		/// </summary>
		public V018_VMP_TYPE_PREV()
			: base("IXRARIX.V018_VMP_TYPE_PREV")
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE_PREV
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected V018_VMP_TYPE_PREV(String DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE_PREV
		/// </summary>
		/// <param name="od">Описание</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected V018_VMP_TYPE_PREV(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор класса V018_VMP_TYPE_PREV
		/// </summary>
		/// <param name="info">Данные для сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected V018_VMP_TYPE_PREV(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Конструктор объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Окружение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Конструктор объекта</returns>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Must return V018_VMP_TYPE_PREV for the GetInstance casts to hold.
			return new V018_VMP_TYPE_PREV(od, apartment, pkValue);
		}

		/// <summary>
		/// Фабрика для объекта
		/// </summary>
		/// <returns>Конструктор класса</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Keeps the current DataName.
			return new V018_VMP_TYPE_PREV(this.DataName);
		}


		/// <summary>
		/// Guid identifier of a history row. This entity has no IDHVID of its own; its tie to a
		/// type goes only through the V018VmpType reference.
		/// </summary>
		public GEst.Common.Fields.GuidField V018VmpTypePrevID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)this.Fields[aV018VmpTypePrevID];
			}
		}

		/// <summary>
		/// Наименование вида ВМП
		/// </summary>
		public GEst.Common.Fields.StringField HVIDNAME
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aHVIDNAME];
			}
		}

		/// <summary>
		/// Дата открытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG];
			}
		}

		/// <summary>
		/// Дата закрытия случея
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND];
			}
		}

		public V018_VMP_TYPE V018VmpType
		{
			get
			{
				return (V018_VMP_TYPE)this.Fields[pV018VmpType].Value;
			}
		
			set
			{
				this.Fields[pV018VmpType].Value = value;
			}
		}


		// =============================== ФАБРИКИ ===========================================
		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="isNew">Пометить ли объект как new</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V018_VMP_TYPE_PREV GetInstance(Boolean isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global registry. Set V018VmpType to a type from the same
			// apartment.
			if (apartment == null)
			{
				return (V018_VMP_TYPE_PREV)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (V018_VMP_TYPE_PREV)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создать экземпляр объекта
		/// </summary>
		/// <param name="primaryKey">Значение PrimaryKey.</param>
		/// <returns>Вновь созданный экземпляр</returns>
		/// <param name="apartment">Окружение, если null - глобальное.</param>
		public static new V018_VMP_TYPE_PREV GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Lookup by primary key, which is a Guid value of V018VmpTypePrevID.
			if (apartment == null)
			{
				return (V018_VMP_TYPE_PREV)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (V018_VMP_TYPE_PREV)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Query keys that repeat the field-name constants. Change both together.
		/// </summary>
		public static readonly StepString siaV018VmpTypePrevID = new StepString("V018VmpTypePrevID");
		public static readonly StepString siaHVIDNAME = new StepString("HVIDNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		/// <summary>
		/// Key of the reference to V018_VMP_TYPE.
		/// </summary>
		public static readonly StepString sipV018VmpType = new StepString("V018VmpType");
	}
}
