using System.Runtime.Serialization;

using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Справочник врачей - Entity 'T002_DOCTOR'
	/// </summary>
	[System.Serializable]
	public class T002_DOCTOR: IESDataObject, IFederalDictionary
	{
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public T002_DOCTOR() : base(_Entity)
		{
		}
		
		/// <summary>
        /// Internal constructor
		/// </summary>
		protected T002_DOCTOR(string DataName): base(DataName)
		{
		}
	
		/// <summary>
		/// Constructor from parameters
		/// </summary>
		protected T002_DOCTOR(GEst.Description.IObjectDescription od, 
							GEst.Common.Apartment apartment, 
							object pkValue
		) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Constructor from serialization
		/// </summary>
		protected T002_DOCTOR(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override used by the base framework to build an instance bound to a description,
		/// apartment and key; it must return this concrete type or the casts in GetInstance fail.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od,
							GEst.Common.Apartment apartment, object pkValue)
		{
			// Keep the constructor arguments in the same order as the base constructor, since they
			// are passed straight through.
			return new T002_DOCTOR(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Factory override that makes a blank instance with the same DataName, so a copy keeps the
		/// entity name it was created under.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
            return new T002_DOCTOR(this.DataName);
		}

		#endregion
	
		#region Predefined static properties
		#region Attributes
		
		
				/// <summary>
		/// static constructor <see cref="siaDoctorID"/>
		/// </summary>
		public readonly static StepString siaDoctorID = new StepString("DoctorID");
		
				/// <summary>
		/// static constructor <see cref="siaCode"/>
		/// </summary>
		public readonly static StepString siaCode = new StepString("Code");
		
				/// <summary>
		/// static constructor <see cref="siaLastName"/>
		/// </summary>
		public readonly static StepString siaLastName = new StepString("LastName");
		
				/// <summary>
		/// static constructor <see cref="siaFirstName"/>
		/// </summary>
		public readonly static StepString siaFirstName = new StepString("FirstName");
		
				/// <summary>
		/// static constructor <see cref="siaPatronymic"/>
		/// </summary>
		public readonly static StepString siaPatronymic = new StepString("Patronymic");
		
				/// <summary>
		/// static constructor <see cref="siaBirthday"/>
		/// </summary>
		public readonly static StepString siaBirthday = new StepString("Birthday");
		
				/// <summary>
		/// static constructor <see cref="siaWorkBeginDate"/>
		/// </summary>
		public readonly static StepString siaWorkBeginDate = new StepString("WorkBeginDate");
		
				/// <summary>
		/// static constructor <see cref="siaWorkEndDate"/>
		/// </summary>
		public readonly static StepString siaWorkEndDate = new StepString("WorkEndDate");
		
				/// <summary>
		/// static constructor <see cref="siaSNILS"/>
		/// </summary>
		public readonly static StepString siaSNILS = new StepString("SNILS");
		
		#endregion
		#region Parents	
	
		/// <summary>
		/// static constructor <see cref="sipSex"/>
		/// </summary>
		public readonly static StepString sipSex = new StepString("Sex");
	
		/// <summary>
		/// static constructor <see cref="sipMo"/>
		/// </summary>
		public readonly static StepString sipMo = new StepString("Mo");
		#endregion
		#region Childs	
	
		/// <summary>
		/// static constructor <see cref="sicDoctorSpecialitys"/>
		/// </summary>
		public readonly static StepString sicDoctorSpecialitys = new StepString("DoctorSpecialitys");
	
		/// <summary>
		/// static constructor <see cref="sicDoctorPosts"/>
		/// </summary>
		public readonly static StepString sicDoctorPosts = new StepString("DoctorPosts");
	
		/// <summary>
		/// static constructor <see cref="sicMoStateDoctors"/>
		/// </summary>
		public readonly static StepString sicMoStateDoctors = new StepString("MoStateDoctors");
		#endregion
		#endregion
		
		#region Predefined property names

		/// <summary><para>
		/// DoctorID is PK, AK1</para><para>
		/// Уникальный идентификатор записи
		/// </para></summary>
		public const string aDoctorID = "DoctorID";
		
		/// <summary><para>
		/// Code is ATTR</para><para>
		/// Для федеральных классификаторов это поле будет хранить 
		/// значение кода, который мы принимаем из ФНСИ.
		/// </para></summary>
		public const string aCode = "Code";
		
		/// <summary><para>
		/// LastName is ATTR, AK1</para><para>
		/// Фамилия
		/// </para></summary>
		public const string aLastName = "LastName";
		
		/// <summary><para>
		/// FirstName is ATTR, AK1</para><para>
		/// Имя
		/// </para></summary>
		public const string aFirstName = "FirstName";
		
		/// <summary><para>
		/// Patronymic is ATTR, AK1</para><para>
		/// Отчество
		/// </para></summary>
		public const string aPatronymic = "Patronymic";
		
		/// <summary><para>
		/// Birthday is ATTR</para><para>
		/// Дата рождения
		/// </para></summary>
		public const string aBirthday = "Birthday";
		
		/// <summary><para>
		/// WorkBeginDate is ATTR</para><para>
		/// Дата начала работы
		/// </para></summary>
		public const string aWorkBeginDate = "WorkBeginDate";
		
		/// <summary><para>
		/// WorkEndDate is ATTR</para><para>
		/// Дата окончания работы
		/// </para></summary>
		public const string aWorkEndDate = "WorkEndDate";
		
		/// <summary><para>
		/// SNILS is ATTR, AK1</para><para>
		/// СНИЛС
		/// </para></summary>
		public const string aSNILS = "SNILS";
		
		/// <summary><para>
		/// Sex is PARENT</para><para>
		/// Пол больного
		/// </para></summary>
		public const string pSex = "Sex";
		/// <summary><para>
		/// Mo is PARENT</para><para>
		/// Ссылка на запись в справочнике МО
		/// </para></summary>
		public const string pMo = "Mo";
		/// <summary><para>
		/// DoctorSpecialitys is PARENT_S</para><para>
		/// Врачебная специальность
		/// </para></summary>
		public const string cDoctorSpecialitys = "DoctorSpecialitys";
		/// <summary><para>
		/// DoctorPosts is PARENT_S</para><para>
		/// Должности врачей
		/// </para></summary>
		public const string cDoctorPosts = "DoctorPosts";
		/// <summary><para>
		/// MoStateDoctors is PARENT_S</para><para>
		/// Привязка к штатному расписанию
		/// </para></summary>
		public const string cMoStateDoctors = "MoStateDoctors";
		/// <summary>
		/// Legacy description support
		/// </summary>
		public const string ObjectDescription = "Справочник врачей";
		/// <summary>
		/// Full name includes namespace
		/// </summary>
		public const string _Entity = "IES.T002_DOCTOR";
		#endregion
		#region Attribute fields
		
		/// <summary>
		/// DoctorID is PK, AK1<para>
		/// Уникальный идентификатор записи</para>
		/// </summary>
		public GuidField DoctorID
		{
			// Fields are looked up by the string constant; renaming aDoctorID without changing the
			// entity description breaks this lookup.
			get
			{
				// The cast assumes the description declares DoctorID as a Guid field; a different
				// field type throws InvalidCastException here.
				return ((GuidField)(this.Fields[aDoctorID]));
			}
		}
		
		/// <summary>
		/// Code is ATTR<para>
		/// Для федеральных классификаторов это поле будет хранить 
		/// значение кода, который мы принимаем из ФНСИ.</para>
		/// </summary>
		public StringField Code
		{
			get
			{
				// Cast to StringField; it holds only if the description stores Code as a string.
				return ((StringField)(this.Fields[aCode]));
			}
		}
		
		/// <summary>
		/// LastName is ATTR, AK1<para>
		/// Фамилия</para>
		/// </summary>
		public StringField LastName
		{
			get
			{
				return ((StringField)(this.Fields[aLastName]));
			}
		}
		
		/// <summary>
		/// FirstName is ATTR, AK1<para>
		/// Имя</para>
		/// </summary>
		public StringField FirstName
		{
			get
			{
				return ((StringField)(this.Fields[aFirstName]));
			}
		}
		
		/// <summary>
		/// Patronymic is ATTR, AK1<para>
		/// Отчество</para>
		/// </summary>
		public StringField Patronymic
		{
			get
			{
				return ((StringField)(this.Fields[aPatronymic]));
			}
		}
		
		/// <summary>
		/// Birthday is ATTR<para>
		/// Дата рождения</para>
		/// </summary>
		public DateTimeField Birthday
		{
			get
			{
				return ((DateTimeField)(this.Fields[aBirthday]));
			}
		}
		
		/// <summary>
		/// WorkBeginDate is ATTR<para>
		/// Дата начала работы</para>
		/// </summary>
		public DateTimeField WorkBeginDate
		{
			get
			{
				return ((DateTimeField)(this.Fields[aWorkBeginDate]));
			}
		}
		
		/// <summary>
		/// WorkEndDate is ATTR<para>
		/// Дата окончания работы</para>
		/// </summary>
		public DateTimeField WorkEndDate
		{
			get
			{
				return ((DateTimeField)(this.Fields[aWorkEndDate]));
			}
		}
		
		/// <summary>
		/// SNILS is ATTR, AK1<para>
		/// СНИЛС</para>
		/// </summary>
		public StringField SNILS
		{
			get
			{
				return ((StringField)(this.Fields[aSNILS]));
			}
		}
		
		#endregion
		#region Parents properties
		
		/// <summary>
		/// Sex is PARENT<para>
		/// Пол больного</para>
		/// </summary>
		public V005_SEX Sex
		{
			get
			{
				// Returns the referenced V005_SEX object; the cast is to that type, so the
				// description must point this parent at that entity.
				return ((V005_SEX)(this.Fields[pSex].Value));
			}
			set
			{
				// Assigning null through this setter is passed straight to the field, and the base
				// field decides whether that clears the link.
				this.Fields[pSex].Value = value;
			}
		}
		
		
		/// <summary>
		/// Mo is PARENT<para>
		/// Ссылка на запись в справочнике МО</para>
		/// </summary>
		public F003_MO Mo
		{
			get
			{
				// Returns the referenced F003_MO record; the cast fails if the parent field holds
				// another entity type.
				return ((F003_MO)(this.Fields[pMo].Value));
			}
			set
			{
				// The value goes straight into the parent field; no check here that the record
				// belongs to the same apartment.
				this.Fields[pMo].Value = value;
			}
		}
		
		#endregion	
		#region Childs properties
		
		/// <summary>
		/// DoctorSpecialitys is PARENT_S<para>
		/// Врачебная специальность</para>
		/// </summary>
		public ChildList DoctorSpecialitys
		{
			get
			{
				// Child collection of DoctorSpecialitys; its contents are kept by the base field,
				// not by this class.
				return ((ChildList)(this.Fields[cDoctorSpecialitys]));
			}
		}
	
	
		/// <summary>
		/// DoctorPosts is PARENT_S<para>
		/// Должности врачей</para>
		/// </summary>
		public ChildList DoctorPosts
		{
			get
			{
				// Child collection of DoctorPosts, read from the field named by cDoctorPosts.
				return ((ChildList)(this.Fields[cDoctorPosts]));
			}
		}
	
	
		/// <summary>
		/// MoStateDoctors is PARENT_S<para>
		/// Привязка к штатному расписанию</para>
		/// </summary>
		public ChildList MoStateDoctors
		{
			get
			{
				// Child collection of MoStateDoctors; the property name must match cMoStateDoctors
				// exactly.
				return ((ChildList)(this.Fields[cMoStateDoctors]));
			}
		}
	
		#endregion
		#region Get instance methods

		/// <summary>
		/// Получить новую сущность
		/// </summary>
		public static T002_DOCTOR GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no apartment the static base lookup is used, otherwise the call goes through
			// the given apartment, so objects end up in the apartment that created them.
			if (apartment == null)
				return (T002_DOCTOR)GetInstance(_Entity, isNew);
			return (T002_DOCTOR)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Получить сущность по значениям первичого ключа
		/// </summary>
		public static T002_DOCTOR GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Same split as for new instances: a null apartment falls back to the static base
			// lookup by primary key.
			if (apartment == null)
				return (T002_DOCTOR)GetInstance(_Entity, primaryKey);
			return (T002_DOCTOR)apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion
	}
}
