using System;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Класс <c>BRANCH</c> реализует описание одноименной сущности.
	/// </summary>
 	/// <remarks>
	///  Филиал или отделение банка
	/// </remarks>
	[Serializable()]
	public class BRANCH : IESDataObject
	{
		#region Атрибуты
		/// <summary>
		/// Attribute names must match the entity description, since the field accessors look them
		/// up by these strings.
		/// </summary>
		public const string aBranchID = "BranchID";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string aDirector = "Director";
		public const string aBookkeeper = "Bookkeeper";
		public const string aAddress = "Address";
		public const string aContacts = "Contacts";
		#endregion
		#region Связи
		/// <summary>
		/// Links to other entities; their properties return referenced objects instead of field
		/// wrappers.
		/// </summary>
		public const string pCompany = "Company";
		public const string pIssuingPoint = "IssuingPoint";
		#endregion
		#region Дочерние списки
		/// <summary>
		/// Child list of users belonging to this branch.
		/// </summary>
		public const string cUserss = "Userss";
		#endregion
	
		public const string ObjectDescription = "Филиал";
		/// <summary>
		/// The full entity name used to build instances and look up the description.
		/// </summary>
		public const string _Entity = "IXRARIX.BRANCH";
		
		#region Constructors
		/// <summary>
		/// Конструктор класса <c>BRANCH</c>.
		/// </summary>
		public BRANCH() : base(_Entity)
		{}
		/// <summary>
		/// Конструктор класса <c>BRANCH</c>.
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected BRANCH(string DataName) : base(DataName)
		{}
		/// <summary>
		/// Конструктор класса <c>BRANCH</c>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Коллекция в которой создаётся объект</param>
		/// <param name="pkValue">Первичный ключ или если значение равно null - объект создаётся со значениями по умолчанию</param>
		protected BRANCH(IObjectDescription od,	Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{/*is empty*/}
		/// <summary>
		///	Конструктор класса <c>BRANCH</c>, предназначенный для десериализации.
        /// </summary>
        protected BRANCH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
        { /* пустое тело конструктора */ }
		#endregion

		#region Get object methods
		/// <summary>
		/// Метод, создающий экземпляр данного класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory used by the framework to create instances of this exact type.
			return new BRANCH(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий экземпляр данного класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new BRANCH(DataName);
		}
        #endregion

        #region Properties
		/// <summary>
		/// Внутренний идентификатор.
		/// </summary>
		public GuidField BranchID
		{
			// Fields must contain this key with a GuidField; otherwise the lookup or cast throws.
			get { return (GuidField)Fields[aBranchID]; }
		}
		/// <summary>
		/// Код назначения.
		/// </summary>
		public StringField Code
		{
			get { return (StringField)Fields[aCode]; }
		}
		/// <summary>
		/// Наименование.
		/// </summary>
		public StringField Name
		{
			get { return (StringField)Fields[aName]; }
		}
		/// <summary>
		/// Руководитель.
		/// </summary>
		public StringField Director
		{
			get { return (StringField)Fields[aDirector]; }
		}
		/// <summary>
		/// Главный бухгалтер.
		/// </summary>
		public StringField Bookkeeper
		{
			get { return (StringField)Fields[aBookkeeper]; }
		}
		/// <summary>
		/// Адрес.
		/// </summary>
		public StringField Address
		{
			get { return (StringField)Fields[aAddress]; }
		}
		/// <summary>
		/// Контакты.
		/// </summary>
		public StringField Contacts
		{
			get { return (StringField)Fields[aContacts]; }
		}
		/// <summary>
		/// Компания.
		/// </summary>
		public COMPANY Company
		{
			// Returns null when no company is linked; setting replaces the link.
			get { return (COMPANY)Fields[pCompany].Value; }
			set { Fields[pCompany].Value = value; }
		}
		/// <summary>
		/// Пункт выдачи.
		/// </summary>
		public F013_ISSUING_POINT IssuingPoint
		{
			get { return (F013_ISSUING_POINT)Fields[pIssuingPoint].Value; }
			set { Fields[pIssuingPoint].Value = value; }
		}
		/// <summary>
		/// Список <c>USER</c>.
		/// </summary>
		public ChildList Userss
		{
			get { return (ChildList)Fields[cUserss]; }
		}
		#endregion
		#region Внешние методы
		/// <summary>
		/// Статический метод экземпляра для получения нового объекта.
		/// </summary>
		public static BRANCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the object is created through the global factory and belongs to
			// no shared collection.
			if (apartment == null)
				return (BRANCH)GetInstance(_Entity, isNew);
			else
				return (BRANCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Статический метод экземпляра для получения объекта с заранее заполненным первичным ключом.
		/// </summary>
		public static BRANCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Objects fetched with a known primary key; with an apartment, the apartment decides
			// instance reuse.
			if (apartment == null)
				return (BRANCH)GetInstance(_Entity, primaryKey);
			else
				return (BRANCH)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Атрибуты
		///<summary>
		///Внутренний идентификатор.
		///</summary>
		public static readonly StepString siaBranchID = new StepString(aBranchID);
		///<summary>
		///Код назначения.
		///</summary>
		public static readonly StepString siaCode = new StepString(aCode);
		///<summary>
		///Наименование.
		///</summary>
		public static readonly StepString siaName = new StepString(aName);
		///<summary>
		///Руководитель.
		///</summary>
		public static readonly StepString siaDirector = new StepString(aDirector);
		///<summary>
		///Главный бухгалтер.
		///</summary>
		public static readonly StepString siaBookkeeper = new StepString(aBookkeeper);
		///<summary>
		///Адрес.
		///</summary>
		public static readonly StepString siaAddress = new StepString(aAddress);
		///<summary>
		///Контакты.
		///</summary>
		public static readonly StepString siaContacts = new StepString(aContacts);
		#endregion
		#region Связи
		/// <summary>
		/// Компания.
		/// </summary>
		public static readonly StepString sipCompany =  new StepString(pCompany);
		/// <summary>
		/// Пункт выдачи.
		/// </summary>
		public static readonly StepString sipIssuingPoint = new StepString(pIssuingPoint);
		#endregion
		#region Дочерние списки
		/// <summary>
		/// Список <c>USER</c>.
		/// </summary>
		public static readonly StepString sicUserss = new StepString(cUserss);
		#endregion
	}
}
