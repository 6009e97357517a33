using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Раздел планирования
	/// </summary>
	[Serializable]
	public partial class PLAN_SECTION : IESDataObject
	{
		#region Константы

		#region Имена полей
		
		public const string aPlanSectionID = @"PlanSectionID";
		public const string aDateBegin = @"DateBegin";
		public const string aDateEnd = @"DateEnd";
		public const string aName = @"Name";
		public const string aSectionLevel = @"SectionLevel";
		public const string aSectionAlias = @"SectionAlias";
		public const string aClassificationEntityCondition = @"ClassificationEntityCondition";
		public const string aSluchApplicationCondition = @"SluchApplicationCondition";
		public const string aClassificationAttributes = @"ClassificationAttributes";
		public const string aHasValueControlParameters = @"HasValueControlParameters";
		public const string aIsRequired = @"IsRequired";
		public const string aPlaceholderValue = @"PlaceholderValue";
		/// <summary>
		/// Prefixes follow the generated convention: a = attribute, ch = choice, p = reference, c =
		/// child list; the step constants below reuse them.
		/// </summary>
		public const string chClassificationType = @"ClassificationType";
		public const string pEntities = @"Entities";
		public const string pClassificationSettingEntity = @"ClassificationSettingEntity";
		public const string cClassificationSettings = @"ClassificationSettings";
		
		#region Значения перечислений
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// Описание объекта модели
		/// </summary>
		public const string ObjectDescription = @"Раздел планирования";
		/// <summary>
		/// Имя объекта модели
		/// </summary>
		public const string _Entity = @"IES.PLAN_SECTION";
		public const string ObjectName = _Entity;
		/// <summary>
		/// Пользовательский
		/// </summary>
		public const string contextViewSettings = @"ViewSettings";
		
		#endregion
		
		#region Конструкторы
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public PLAN_SECTION()
			: base("IES.PLAN_SECTION")
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected PLAN_SECTION(string DataName)
			: base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected PLAN_SECTION(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor, required for the Serializable section type.
		/// </summary>
		protected PLAN_SECTION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		
		/// <summary>
		/// Factory hook so the kernel materialises PLAN_SECTION objects for this entity.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PLAN_SECTION(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new PLAN_SECTION(DataName);
		}
		#endregion

		#region Свойства
		
		/// <summary>
		/// Идентификатор раздела планирования
		/// </summary>
		public GuidField PlanSectionID
		{
			get
			{
				return (GuidField)Fields[ aPlanSectionID ];
			}
		}
		
		/// <summary>
		/// Дата начала действия
		/// </summary>
		public DateTimeField DateBegin
		{
			get
			{
				return (DateTimeField)Fields[ aDateBegin ];
			}
		}
		
		/// <summary>
		/// Дата окончания действия
		/// </summary>
		public DateTimeField DateEnd
		{
			get
			{
				return (DateTimeField)Fields[ aDateEnd ];
			}
		}
		
		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[ aName ];
			}
		}
		
		/// <summary>
		/// Уровень раздела
		/// </summary>
		public IntField SectionLevel
		{
			get
			{
				return (IntField)Fields[ aSectionLevel ];
			}
		}
		
		/// <summary>
		/// Алиас раздела
		/// </summary>
		public StringField SectionAlias
		{
			get
			{
				return (StringField)Fields[ aSectionAlias ];
			}
		}
		
		/// <summary>
		/// Параметры подбора объекта справочника
		/// </summary>
		public StringField ClassificationEntityCondition
		{
			get
			{
				return (StringField)Fields[ aClassificationEntityCondition ];
			}
		}
		
		/// <summary>
		/// Параметры подбора СЛУЧАЙ/Заявка
		/// </summary>
		public StringField SluchApplicationCondition
		{
			get
			{
				return (StringField)Fields[ aSluchApplicationCondition ];
			}
		}
		
		/// <summary>
		/// Список атрибутов справочника
		/// </summary>
		public StringField ClassificationAttributes
		{
			get
			{
				return (StringField)Fields[ aClassificationAttributes ];
			}
		}
		
		/// <summary>
		/// Обязательность выбора справочника на этапе фактов
		/// </summary>
		public BoolField IsRequired
		{
			get
			{
				return (BoolField)Fields[ aIsRequired ];
			}
		}
		
		/// <summary>
		/// Значение заглушки
		/// </summary>
		public StringField PlaceholderValue
		{
			get
			{
				return (StringField)Fields[ aPlaceholderValue ];
			}
		}
		
		/// <summary>
		/// Тип раздела планирования
		/// </summary>
		public ChoiceField ClassificationType
		{
			get
			{
				return (ChoiceField)Fields[ chClassificationType ];
			}
		}
		/// <summary>
		/// Allowed values of ClassificationType: 0 is a classifier, 1 is selection parameters.
		/// </summary>
		public static class _ClassificationType
		{ /// <summary>
			/// Классификатор
        	/// </summary>
			public const int _0 = 0;
			/// <summary>
			/// Параметры подбора
			/// </summary>
			public const int _1 = 1;
		}
		
		/// <summary>
		/// Объект классификации
		/// </summary>
		public ENTITIES Entities
		{
			get
			{
				return (ENTITIES)Fields[ pEntities ].Value;
			}
			set
			{
				Fields[ pEntities ].Value = value;
			}
		}
		
		/// <summary>
		/// Объект настройки классификации
		/// </summary>
		public ENTITIES ClassificationSettingEntity
		{
			get
			{
				return (ENTITIES)Fields[ pClassificationSettingEntity ].Value;
			}
			set
			{
				Fields[ pClassificationSettingEntity ].Value = value;
			}
		}
		
		/// <summary>
		/// Настройки базового классификатора планирования
		/// </summary>
		public ChildList ClassificationSettings
		{
			get
			{
				// Child collection of settings; it is returned as-is, so edits go straight into
				// this section's field.
				return (ChildList)Fields[ cClassificationSettings ];
			}
		}

		#endregion

		#region Методы
		/// <summary>
		/// Инициализация полей объекта
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// New sections default to required, so the placeholder check in InternalValidate does
			// not fire until someone clears IsRequired.
			IsRequired.Value = true;
		}
		/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="isNew">Определяет, нужно ли вернуть инициализированый пустой экземпляр.</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static PLAN_SECTION GetInstance(bool isNew=true, Apartment apartment=null)
				{
					// Null apartment means the default storage context.
					if(apartment == null)
					{
						return (PLAN_SECTION)GetInstance(_Entity, isNew);
					}
					return (PLAN_SECTION)apartment.GetInstance(_Entity, isNew);
				}
				/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="primaryKey">Значение первичного ключа объекта</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static PLAN_SECTION GetInstance(object primaryKey, Apartment apartment=null)
				{
					// Key lookup; the cast throws if the key resolves to a different entity type.
					if(apartment == null)
					{
						return (PLAN_SECTION)GetInstance(_Entity, primaryKey);
					}
					return (PLAN_SECTION)apartment.GetInstance(_Entity, primaryKey);
				}
		/// <summary>
		/// Проверка заполнения коллекции справочных данных.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Any named validation context skips all checks, including the base ones, and returns
			// an empty error set.
			if(!string.IsNullOrEmpty(context.Context))
			{
				return new ValidateErrorsCollection();
			}
			ValidateErrorsCollection errors = base.InternalValidate(context);
        	
			// A section that is not required must supply a placeholder, which stands in when no
			// reference entry is chosen at the facts stage.
			if(!IsRequired.Value && PlaceholderValue.IsEmpty)
			{
				errors[this, siaPlaceholderValue] = @"Обязательное поле";
			}
			
			return errors;
		}
		/// <summary>
		/// Обернуть заглушку кавычками в зависимости от типа
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public string WrappedPlaceholder(DataType type)
		{
			// Null placeholder with a String or Text type yields the text "''" because
			// concatenating null gives an empty string.
			string value = PlaceholderValue.Value;
			switch (type)
			{
				// Object and Int values are used unquoted; for example "5" stays 5 while a String
				// "abc" becomes 'abc'.
				case DataType.Object: break;
				case DataType.String:
				case DataType.Text:
					// The value is wrapped only, not escaped, so a quote inside the placeholder is
					// passed through unchanged.
					value = "'" + value + "'"; break;
				case DataType.Int: break;
				// Any other data type throws NotImplementedException rather than returning an
				// unwrapped value.
				default:
					throw new NotImplementedException("Идентификатор справочника не поддерживается");
			}
			return value;
		}
		/// <summary>
		/// Определяет команды. Используется при сборе команд
		/// для показа на формах и в утилитах.
		/// Добавляя команды, необходимо учитывать вызов базового метода,
		/// так как в некоторых типах могут присутствовать команды, не доступные
		/// для удаления.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="bo"></param>
		/// <param name="context"></param>
		/// <param name="requestType">Параметр, уточняющий запрос на команды
		/// 	типового объекта.
		/// </param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// The base commands must be collected first, since the removal below can only act on
			// what the base added.
			base.DefineCommands(collection, bo, context, requestType);
			// In the ViewSettings context sections cannot be created from the form; the other
			// commands stay.
			if (String.Equals(context, contextViewSettings))
			{
				collection.RemoveByName(BaseObject.NewObjectCommandName);
			}
		}
		
		#endregion
		
		#region PathToRoot
		
		
		
		
		#endregion
		#region PathFromRoot
		
		
		
		
		#endregion
		#region Статические Степы
		
		/// <summary>
		/// set Step  PlanSectionID - Идентификатор раздела планирования
		/// </summary>
		public static readonly StepString siaPlanSectionID = new StepString("PlanSectionID");
		/// <summary>
		/// set Step  DateBegin - Дата начала действия
		/// </summary>
		public static readonly StepString siaDateBegin = new StepString("DateBegin");
		/// <summary>
		/// set Step  DateEnd - Дата окончания действия
		/// </summary>
		public static readonly StepString siaDateEnd = new StepString("DateEnd");
		/// <summary>
		/// set Step  Name - Наименование
		/// </summary>
		public static readonly StepString siaName = new StepString("Name");
		/// <summary>
		/// set Step  SectionLevel - Уровень раздела
		/// </summary>
		public static readonly StepString siaSectionLevel = new StepString("SectionLevel");
		/// <summary>
		/// set Step  SectionAlias - Алиас раздела
		/// </summary>
		public static readonly StepString siaSectionAlias = new StepString("SectionAlias");
		/// <summary>
		/// set Step  ClassificationEntityCondition - Параметры подбора объекта справочника
		/// </summary>
		public static readonly StepString siaClassificationEntityCondition = new StepString("ClassificationEntityCondition");
		/// <summary>
		/// set Step  SluchApplicationCondition - Параметры подбора СЛУЧАЙ/Заявка
		/// </summary>
		public static readonly StepString siaSluchApplicationCondition = new StepString("SluchApplicationCondition");
		/// <summary>
		/// set Step  ClassificationAttributes - Список атрибутов справочника
		/// </summary>
		public static readonly StepString siaClassificationAttributes = new StepString("ClassificationAttributes");
		/// <summary>
		/// set Step  HasValueControlParameters - Признак наличия параметров контроля значений
		/// </summary>
		public static readonly StepString siaHasValueControlParameters = new StepString("HasValueControlParameters");
		/// <summary>
		/// set Step  IsRequired - Обязательность выбора справочника на этапе фактов
		/// </summary>
		public static readonly StepString siaIsRequired = new StepString("IsRequired");
		/// <summary>
		/// set Step  PlaceholderValue - Значение заглушки
		/// </summary>
		public static readonly StepString siaPlaceholderValue = new StepString("PlaceholderValue");
		/// <summary>
		/// set Step  ClassificationType - Тип раздела планирования
		/// </summary>
		public static readonly StepString sichClassificationType = new StepString("ClassificationType");
		/// <summary>
		/// set Step  Entities - Объект классификации
		/// </summary>
		public static readonly StepString sipEntities = new StepString("Entities");
		/// <summary>
		/// set Step  ClassificationSettingEntity - Объект настройки классификации
		/// </summary>
		public static readonly StepString sipClassificationSettingEntity = new StepString("ClassificationSettingEntity");
		/// <summary>
		/// set Step  ClassificationSettings - Настройки базового классификатора планирования
		/// </summary>
		public static readonly StepString sicClassificationSettings = new StepString("ClassificationSettings");
		
		#endregion
	}
}
