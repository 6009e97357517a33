using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Data.SqlClient;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
// Файл создан автоматически: Дата 17.06.2020 17:25:21
// Платформа - 5.1.7319.2412

namespace IXRARIX.Entities
{
	/// <summary>
	/// Территориальный справочник услуг
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 17.06.2020 17:25:21</version>
	[Serializable]
	public class T001_SERVICES:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must equal _Entity, because GetInstance resolves that name and casts to T001_SERVICES.
		/// </summary>
		public T001_SERVICES():base("IES.T001_SERVICES")
		{
		}
		
		/// <summary>
		/// Keeps DataName for KernelGetObject() copies.
		/// </summary>
		protected T001_SERVICES(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Used by the description-based factory override.
		/// </summary>
		protected T001_SERVICES(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Needed for deserialization through the [Serializable] base.
		/// </summary>
		protected T001_SERVICES(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		
		/// <summary>
		/// Создать объект данного класса на основе описания
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Этаж</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Созданный объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Must return T001_SERVICES. Both the GetInstance casts and the ParentID getter cast
			// to this type.
			return new T001_SERVICES(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Preserves the current DataName.
			return new T001_SERVICES(DataName);
		}

		/// <summary>
		/// The only two values declared for the PayStatus choice field. Code comparing PayStatus
		/// should use these constants rather than the literals 0 and 1.
		/// </summary>
		public static class _PayStatus
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		/// <summary>
		/// Первичный ключ таблицы территориального справочника услуг
		/// </summary>
		public GuidField T001ServicesID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (GuidField)Fields[aT001ServicesID];
			}
		}
		/// <summary>
		/// Ссылка на родительский справочник услуг
		/// </summary>
		public T001_SERVICES ParentID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the referenced parent object, not its key. The cast throws if the
				// reference field holds a non-T001_SERVICES object.
				return (T001_SERVICES )Fields[pParentID].Value;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigns the parent reference. This setter alone does not update LeftIndex,
				// RightIndex or TreeLevel, so those values must be kept in line separately.
				Fields[pParentID].Value = value;
			}
		}
		/// <summary>
		/// A reference to a V005_SEX object. As with ParentID, it is read and written as an object
		/// through Fields[pV005Sex].Value.
		/// </summary>
		public V005_SEX V005Sex
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (V005_SEX )Fields[pV005Sex].Value;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				Fields[pV005Sex].Value = value;
			}
		}
		/// <summary>
		/// Код услуги
		/// </summary>
		public StringField Code
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (StringField)Fields[aCode];
			}
		}
		/// <summary>
		/// Наименование услуги
		/// </summary>
		public StringField Name
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (StringField)Fields[aName];
			}
		}
		/// <summary>
		/// Stored tree position values. Nothing in this class recalculates them when Children or
		/// ParentID change.
		/// </summary>
		public IntField LeftIndex
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (IntField)Fields[aLeftIndex];
			}
		}
		public IntField RightIndex
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (IntField)Fields[aRightIndex];
			}
		}
		/// <summary>
		/// Stored level value. Like LeftIndex and RightIndex, it is not derived in this class from
		/// ParentID.
		/// </summary>
		public IntField TreeLevel
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (IntField)Fields[aTreeLevel];
			}
		}
		/// <summary>
		/// УЕТ1
		/// </summary>
		public DecimalField Uet1
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DecimalField)Fields[aUet1];
			}
		}
		/// <summary>
		/// УЕТ2
		/// </summary>
		public DecimalField Uet2
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DecimalField)Fields[aUet2];
			}
		}
		/// <summary>
		/// Признак стоматологической медицинской услуги для которой требуется кодирование ее элементов
		/// </summary>
		public BoolField IsStomat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (BoolField)Fields[aIsStomat];
			}
		}
		/// <summary>
		/// Признак медико-экономического эталонного случая (МЭЭС)
		/// </summary>
		public BoolField IsMUR
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (BoolField)Fields[aIsMUR];
			}
		}
		public ChoiceField PayStatus
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Looked up under chPayStatus, whose prefix marks a choice field. The expected
				// values are those in _PayStatus.
				return (ChoiceField)Fields[chPayStatus];
			}
		}
		public ChildList Children
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Child list under "Children". Its membership is held by the field itself and is
				// not derived from ParentID in this class.
				return (ChildList)Fields[cChildren];
			}
		}
		/// <summary>
		/// Child lists have no setter. Callers change their contents through the returned
		/// ChildList, not by replacing it.
		/// </summary>
		public ChildList MoServices
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (ChildList)Fields[cMoServices];
			}
		}
		public ChildList MoServiceProfiles
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (ChildList)Fields[cMoServiceProfiles];
			}
		}
		/// <summary>
		/// Первичный ключ таблицы территориального справочника услуг
		/// </summary>
		public const string aT001ServicesID = "T001ServicesID";
		/// <summary>
		/// Код услуги
		/// </summary>
		public const string aCode = "Code";
		/// <summary>
		/// Наименование услуги
		/// </summary>
		public const string aName = "Name";
		/// <summary>
		/// Name prefixes mark the field kind: "a" for plain values, "ch" for choices, "p" for
		/// object references and "c" for child lists. Each property indexes Fields with the
		/// matching constant.
		/// </summary>
		public const string aLeftIndex = "LeftIndex";
		public const string aRightIndex = "RightIndex";
		public const string aTreeLevel = "TreeLevel";
		/// <summary>
		/// УЕТ1
		/// </summary>
		public const string aUet1 = "Uet1";
		/// <summary>
		/// УЕТ2
		/// </summary>
		public const string aUet2 = "Uet2";
		/// <summary>
		/// Признак стоматологической медицинской услуги для которой требуется кодирование ее элементов
		/// </summary>
		public const string aIsStomat = "IsStomat";
		/// <summary>
		/// Признак медико-экономического эталонного случая (МЭЭС)
		/// </summary>
		public const string aIsMUR = "IsMUR";
		/// <summary>
		/// The key for the choice field. It must match the object description, or the PayStatus
		/// getter fails.
		/// </summary>
		public const string chPayStatus = "PayStatus";
		/// <summary>
		/// Ссылка на родительский справочник услуг
		/// </summary>
		public const string pParentID = "ParentID";
		/// <summary>
		/// The key for the reference field read by the V005Sex property.
		/// </summary>
		public const string pV005Sex = "V005Sex";
		/// <summary>
		/// Keys for the child lists. Each must match the description of the related entity.
		/// </summary>
		public const string cChildren = "Children";
		public const string cMoServices = "MoServices";
		public const string cMoServiceProfiles = "MoServiceProfiles";
		
		/// <summary>
		/// Первичный ключ таблицы территориального справочника услуг
		/// </summary>
        public readonly static StepString siaT001ServicesID =
			new StepString(aT001ServicesID);
		/// <summary>
		/// Код услуги
		/// </summary>
        public readonly static StepString siaCode =
			new StepString(aCode);
		/// <summary>
		/// Наименование услуги
		/// </summary>
        public readonly static StepString siaName =
			new StepString(aName);
        /// <summary>
        /// StepString wrappers of the tree fields. They must stay in step with the constants above.
        /// </summary>
        public readonly static StepString siaLeftIndex =
			new StepString(aLeftIndex);
        public readonly static StepString siaRightIndex =
			new StepString(aRightIndex);
        public readonly static StepString siaTreeLevel =
			new StepString(aTreeLevel);
		/// <summary>
		/// УЕТ1
		/// </summary>
        public readonly static StepString siaUet1 =
			new StepString(aUet1);
		/// <summary>
		/// УЕТ2
		/// </summary>
        public readonly static StepString siaUet2 =
			new StepString(aUet2);
		/// <summary>
		/// Признак стоматологической медицинской услуги для которой требуется кодирование ее элементов
		/// </summary>
        public readonly static StepString siaIsStomat =
			new StepString(aIsStomat);
		/// <summary>
		/// Признак медико-экономического эталонного случая (МЭЭС)
		/// </summary>
        public readonly static StepString siaIsMUR =
			new StepString(aIsMUR);
        /// <summary>
        /// The StepString names follow the constant prefixes: "sia", "sich", "sip" and "sic".
        /// </summary>
        public readonly static StepString sichPayStatus =
			new StepString(chPayStatus);
		/// <summary>
		/// Ссылка на родительский справочник услуг
		/// </summary>
        public readonly static StepString sipParentID =
			new StepString(pParentID);
        public readonly static StepString sipV005Sex =
			new StepString(pV005Sex);
        public readonly static StepString sicChildren =
			new StepString(cChildren);
        public readonly static StepString sicMoServices =
			new StepString(cMoServices);
        public readonly static StepString sicMoServiceProfiles =
			new StepString(cMoServiceProfiles);

		/// <summary>
		/// Территориальный справочник услуг
		/// </summary>
		public const string ObjectDescription = "Территориальный справочник услуг";

		/// <summary>
		/// Сущность(объект) IES.T001_SERVICES
		/// </summary>
		public const string _Entity = "IES.T001_SERVICES";


		/// <summary>
		/// Получить экземпляр сущности T001_SERVICES по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static T001_SERVICES GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the default apartment. A given apartment scopes the lookup or
			// creation.
			if(apartment==null)
				return (T001_SERVICES)BaseObject.GetInstance(_Entity, isNew);
			else
				return (T001_SERVICES)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности T001_SERVICES по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static T001_SERVICES GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Lookup by primary key, which is the Guid T001ServicesID. A key from another entity
			// makes the cast throw.
			if(apartment==null)
				return (T001_SERVICES)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (T001_SERVICES)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
