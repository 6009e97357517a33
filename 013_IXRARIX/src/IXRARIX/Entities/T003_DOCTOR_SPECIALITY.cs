using System.Runtime.Serialization;

using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Врачебные специальности - Entity 'T003_DOCTOR_SPECIALITY'
	/// </summary>
	[System.Serializable]
	public class T003_DOCTOR_SPECIALITY: IESDataObject, IFederalDictionary
	{
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public T003_DOCTOR_SPECIALITY() : base(_Entity)
		{
		}
		
		/// <summary>
        /// Internal constructor
		/// </summary>
		protected T003_DOCTOR_SPECIALITY(string DataName): base(DataName)
		{
		}
	
		/// <summary>
		/// Constructor from parameters
		/// </summary>
		protected T003_DOCTOR_SPECIALITY(GEst.Description.IObjectDescription od, 
							GEst.Common.Apartment apartment, 
							object pkValue
		) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Constructor from serialization
		/// </summary>
		protected T003_DOCTOR_SPECIALITY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override: must return T003_DOCTOR_SPECIALITY so the casts in GetInstance
		/// succeed.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od,
							GEst.Common.Apartment apartment, object pkValue)
		{
			// Arguments pass through unchanged to the parameter constructor.
			return new T003_DOCTOR_SPECIALITY(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Blank instance keeping this object's DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
            return new T003_DOCTOR_SPECIALITY(this.DataName);
		}

		#endregion
	
		#region Predefined static properties
		#region Attributes
		
		
				/// <summary>
		/// static constructor <see cref="siaDoctorSpecialityID"/>
		/// </summary>
		public readonly static StepString siaDoctorSpecialityID = new StepString("DoctorSpecialityID");
		
				/// <summary>
		/// static constructor <see cref="siaSpecialityName"/>
		/// </summary>
		public readonly static StepString siaSpecialityName = new StepString("SpecialityName");
		
				/// <summary>
		/// static constructor <see cref="siaSpecialityDate"/>
		/// </summary>
		public readonly static StepString siaSpecialityDate = new StepString("SpecialityDate");
		
		#endregion
		#region Parents	
	
		/// <summary>
		/// static constructor <see cref="sipDoctor"/>
		/// </summary>
		public readonly static StepString sipDoctor = new StepString("Doctor");
	
		/// <summary>
		/// static constructor <see cref="sipSpeciality"/>
		/// </summary>
		public readonly static StepString sipSpeciality = new StepString("Speciality");
		#endregion
		#region Childs	
		#endregion
		#endregion
		
		#region Predefined property names

		/// <summary><para>
		/// DoctorSpecialityID is PK</para><para>
		/// Уникальный идентификатор записи
		/// </para></summary>
		public const string aDoctorSpecialityID = "DoctorSpecialityID";
		
		/// <summary><para>
		/// SpecialityName is ATTR</para><para>
		/// Название специальности
		/// </para></summary>
		public const string aSpecialityName = "SpecialityName";
		
		/// <summary><para>
		/// SpecialityDate is ATTR</para><para>
		/// Дата включения специальности
		/// </para></summary>
		public const string aSpecialityDate = "SpecialityDate";
		
		/// <summary><para>
		/// Doctor is PARENT</para><para>
		/// Ссылка на запись в справочнике врачей
		/// </para></summary>
		public const string pDoctor = "Doctor";
		/// <summary><para>
		/// Speciality is PARENT</para><para>
		/// Ссылка на справочник врачебных специальностей
		/// </para></summary>
		public const string pSpeciality = "Speciality";
		/// <summary>
		/// Legacy description support
		/// </summary>
		public const string ObjectDescription = "Врачебные специальности";
		/// <summary>
		/// Full name includes namespace
		/// </summary>
		public const string _Entity = "IES.T003_DOCTOR_SPECIALITY";
		#endregion
		#region Attribute fields
		
		/// <summary>
		/// DoctorSpecialityID is PK<para>
		/// Уникальный идентификатор записи</para>
		/// </summary>
		public GuidField DoctorSpecialityID
		{
			get
			{
				// Cast assumes the description declares DoctorSpecialityID as a Guid field.
				return ((GuidField)(this.Fields[aDoctorSpecialityID]));
			}
		}
		
		/// <summary>
		/// SpecialityName is ATTR<para>
		/// Название специальности</para>
		/// </summary>
		public StringField SpecialityName
		{
			get
			{
				return ((StringField)(this.Fields[aSpecialityName]));
			}
		}
		
		/// <summary>
		/// SpecialityDate is ATTR<para>
		/// Дата включения специальности</para>
		/// </summary>
		public DateTimeField SpecialityDate
		{
			get
			{
				return ((DateTimeField)(this.Fields[aSpecialityDate]));
			}
		}
		
		#endregion
		#region Parents properties
		
		/// <summary>
		/// Doctor is PARENT<para>
		/// Ссылка на запись в справочнике врачей</para>
		/// </summary>
		public T002_DOCTOR Doctor
		{
			get
			{
				// Returns the owning T002_DOCTOR; this is the parent side of
				// T002_DOCTOR.DoctorSpecialitys.
				return ((T002_DOCTOR)(this.Fields[pDoctor].Value));
			}
			set
			{
				// The new value is written straight to the parent field without further checks
				// here.
				this.Fields[pDoctor].Value = value;
			}
		}
		
		
		/// <summary>
		/// Speciality is PARENT<para>
		/// Ссылка на справочник врачебных специальностей</para>
		/// </summary>
		public V004_SPECIALITY Speciality
		{
			get
			{
				// Returns the referenced V004_SPECIALITY record; the cast fails for any other
				// type.
				return ((V004_SPECIALITY)(this.Fields[pSpeciality].Value));
			}
			set
			{
				this.Fields[pSpeciality].Value = value;
			}
		}
		
		#endregion	
		#region Childs properties
		#endregion
		#region Get instance methods

		/// <summary>
		/// Получить новую сущность
		/// </summary>
		public static T003_DOCTOR_SPECIALITY GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment falls back to the static base lookup; otherwise the given apartment
			// creates the object.
			if (apartment == null)
				return (T003_DOCTOR_SPECIALITY)GetInstance(_Entity, isNew);
			return (T003_DOCTOR_SPECIALITY)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Получить сущность по значениям первичого ключа
		/// </summary>
		public static T003_DOCTOR_SPECIALITY GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Key lookup goes through the static base or the given apartment, as for new
			// instances.
			if (apartment == null)
				return (T003_DOCTOR_SPECIALITY)GetInstance(_Entity, primaryKey);
			return (T003_DOCTOR_SPECIALITY)apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion
	}
}
