using System.Runtime.Serialization;

using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Должность врача - Entity 'T004_DOCTOR_POST'
	/// </summary>
	[System.Serializable]
	public class T004_DOCTOR_POST: IESDataObject, IFederalDictionary
	{
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public T004_DOCTOR_POST() : base(_Entity)
		{
		}
		
		/// <summary>
        /// Internal constructor
		/// </summary>
		protected T004_DOCTOR_POST(string DataName): base(DataName)
		{
		}
	
		/// <summary>
		/// Constructor from parameters
		/// </summary>
		protected T004_DOCTOR_POST(GEst.Description.IObjectDescription od, 
							GEst.Common.Apartment apartment, 
							object pkValue
		) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Constructor from serialization
		/// </summary>
		protected T004_DOCTOR_POST(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override: must return T004_DOCTOR_POST so the casts in GetInstance succeed.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od,
							GEst.Common.Apartment apartment, object pkValue)
		{
			// Arguments pass through unchanged to the parameter constructor.
			return new T004_DOCTOR_POST(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Blank instance keeping this object's DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
            return new T004_DOCTOR_POST(this.DataName);
		}

		#endregion
	
		#region Predefined static properties
		#region Attributes
		
		
				/// <summary>
		/// static constructor <see cref="siaT004DoctorPostID"/>
		/// </summary>
		public readonly static StepString siaT004DoctorPostID = new StepString("T004DoctorPostID");
		
				/// <summary>
		/// static constructor <see cref="siaCode"/>
		/// </summary>
		public readonly static StepString siaCode = new StepString("Code");
		
				/// <summary>
		/// static constructor <see cref="siaRate"/>
		/// </summary>
		public readonly static StepString siaRate = new StepString("Rate");
		
				/// <summary>
		/// static constructor <see cref="siaDateBegin"/>
		/// </summary>
		public readonly static StepString siaDateBegin = new StepString("DateBegin");
		
				/// <summary>
		/// static constructor <see cref="siaDateEnd"/>
		/// </summary>
		public readonly static StepString siaDateEnd = new StepString("DateEnd");
		
				/// <summary>
		/// static constructor <see cref="siaInOms"/>
		/// </summary>
		public readonly static StepString siaInOms = new StepString("InOms");
		
				/// <summary>
		/// static constructor <see cref="siaMedicalWorkerCode"/>
		/// </summary>
		public readonly static StepString siaMedicalWorkerCode = new StepString("MedicalWorkerCode");
		
		#endregion
		#region Parents	
	
		/// <summary>
		/// static constructor <see cref="sipDoctor"/>
		/// </summary>
		public readonly static StepString sipDoctor = new StepString("Doctor");
	
		/// <summary>
		/// static constructor <see cref="sipV002Profile"/>
		/// </summary>
		public readonly static StepString sipV002Profile = new StepString("V002Profile");
	
		/// <summary>
		/// static constructor <see cref="sipV004Speciality"/>
		/// </summary>
		public readonly static StepString sipV004Speciality = new StepString("V004Speciality");
	
		/// <summary>
		/// static constructor <see cref="sipV015Speciality"/>
		/// </summary>
		public readonly static StepString sipV015Speciality = new StepString("V015Speciality");
	
		/// <summary>
		/// static constructor <see cref="sipMo"/>
		/// </summary>
		public readonly static StepString sipMo = new StepString("Mo");
		#endregion
		#region Childs	
	
		/// <summary>
		/// static constructor <see cref="sicMoStateDoctors"/>
		/// </summary>
		public readonly static StepString sicMoStateDoctors = new StepString("MoStateDoctors");
		#endregion
		#endregion
		
		#region Predefined property names

		/// <summary><para>
		/// T004DoctorPostID is PK</para><para>
		/// Уникальный идентификатор записи
		/// </para></summary>
		public const string aT004DoctorPostID = "T004DoctorPostID";
		
		/// <summary><para>
		/// Code is ATTR</para><para>
		/// Код должности
		/// </para></summary>
		public const string aCode = "Code";
		
		/// <summary><para>
		/// Rate is ATTR</para><para>
		/// Ставка
		/// </para></summary>
		public const string aRate = "Rate";
		
		/// <summary><para>
		/// DateBegin is ATTR</para><para>
		/// Дата начала
		/// </para></summary>
		public const string aDateBegin = "DateBegin";
		
		/// <summary><para>
		/// DateEnd is ATTR</para><para>
		/// Дата окончания
		/// </para></summary>
		public const string aDateEnd = "DateEnd";
		
		/// <summary><para>
		/// InOms is ATTR</para><para>
		/// Признак отражения в ОМС
		/// </para></summary>
		public const string aInOms = "InOms";
		
		/// <summary><para>
		/// MedicalWorkerCode is ATTR</para><para>
		/// Код должности медицинского работника
		/// </para></summary>
		public const string aMedicalWorkerCode = "MedicalWorkerCode";
		
		/// <summary><para>
		/// Doctor is PARENT</para><para>
		/// Ссылка на запись в справочнике врачей
		/// </para></summary>
		public const string pDoctor = "Doctor";
		/// <summary><para>
		/// V002Profile is PARENT</para><para>
		/// Профиль оказанной медицинской помощи
		/// </para></summary>
		public const string pV002Profile = "V002Profile";
		/// <summary><para>
		/// V004Speciality is PARENT</para><para>
		/// Ссылка на справочник врачебных специальностей
		/// </para></summary>
		public const string pV004Speciality = "V004Speciality";
		/// <summary><para>
		/// V015Speciality is PARENT</para><para>
		/// Ссылка на справочник специальностей ФРМСБ
		/// </para></summary>
		public const string pV015Speciality = "V015Speciality";
		/// <summary><para>
		/// Mo is PARENT</para><para>
		/// Ссылка на запись в справочнике МО
		/// </para></summary>
		public const string pMo = "Mo";
		/// <summary><para>
		/// MoStateDoctors is PARENT_S</para><para>
		/// Привязка к штатному расписанию
		/// </para></summary>
		public const string cMoStateDoctors = "MoStateDoctors";
		/// <summary>
		/// Legacy description support
		/// </summary>
		public const string ObjectDescription = "Должность врача";
		/// <summary>
		/// Full name includes namespace
		/// </summary>
		public const string _Entity = "IES.T004_DOCTOR_POST";
		#endregion
		#region Attribute fields
		
		/// <summary>
		/// T004DoctorPostID is PK<para>
		/// Уникальный идентификатор записи</para>
		/// </summary>
		public GuidField T004DoctorPostID
		{
			get
			{
				// Cast assumes T004DoctorPostID is declared as a Guid field.
				return ((GuidField)(this.Fields[aT004DoctorPostID]));
			}
		}
		
		/// <summary>
		/// Code is ATTR<para>
		/// Код должности</para>
		/// </summary>
		public StringField Code
		{
			get
			{
				return ((StringField)(this.Fields[aCode]));
			}
		}
		
		/// <summary>
		/// Rate is ATTR<para>
		/// Ставка</para>
		/// </summary>
		public DecimalField Rate
		{
			get
			{
				// Rate is a DecimalField; a description using another numeric type breaks this
				// cast.
				return ((DecimalField)(this.Fields[aRate]));
			}
		}
		
		/// <summary>
		/// DateBegin is ATTR<para>
		/// Дата начала</para>
		/// </summary>
		public DateTimeField DateBegin
		{
			get
			{
				return ((DateTimeField)(this.Fields[aDateBegin]));
			}
		}
		
		/// <summary>
		/// DateEnd is ATTR<para>
		/// Дата окончания</para>
		/// </summary>
		public DateTimeField DateEnd
		{
			get
			{
				// DateEnd is read as a plain field; no ordering against DateBegin is enforced in
				// this class.
				return ((DateTimeField)(this.Fields[aDateEnd]));
			}
		}
		
		/// <summary>
		/// InOms is ATTR<para>
		/// Признак отражения в ОМС</para>
		/// </summary>
		public BoolField InOms
		{
			get
			{
				// InOms is a BoolField; the cast requires a boolean field in the description.
				return ((BoolField)(this.Fields[aInOms]));
			}
		}
		
		/// <summary>
		/// MedicalWorkerCode is ATTR<para>
		/// Код должности медицинского работника</para>
		/// </summary>
		public StringField MedicalWorkerCode
		{
			get
			{
				return ((StringField)(this.Fields[aMedicalWorkerCode]));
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
				// T002_DOCTOR.DoctorPosts.
				return ((T002_DOCTOR)(this.Fields[pDoctor].Value));
			}
			set
			{
				this.Fields[pDoctor].Value = value;
			}
		}
		
		
		/// <summary>
		/// V002Profile is PARENT<para>
		/// Профиль оказанной медицинской помощи</para>
		/// </summary>
		public V002_PROFILE V002Profile
		{
			get
			{
				// Cast to V002_PROFILE; the parent field must point to that entity.
				return ((V002_PROFILE)(this.Fields[pV002Profile].Value));
			}
			set
			{
				this.Fields[pV002Profile].Value = value;
			}
		}
		
		
		/// <summary>
		/// V004Speciality is PARENT<para>
		/// Ссылка на справочник врачебных специальностей</para>
		/// </summary>
		public V004_SPECIALITY V004Speciality
		{
			get
			{
				// Cast to V004_SPECIALITY, the same type that T003_DOCTOR_SPECIALITY.Speciality
				// uses.
				return ((V004_SPECIALITY)(this.Fields[pV004Speciality].Value));
			}
			set
			{
				this.Fields[pV004Speciality].Value = value;
			}
		}
		
		
		/// <summary>
		/// V015Speciality is PARENT<para>
		/// Ссылка на справочник специальностей ФРМСБ</para>
		/// </summary>
		public V015_MEDSPEC V015Speciality
		{
			get
			{
				// The property is named V015Speciality but the field holds a V015_MEDSPEC; the
				// cast follows that type.
				return ((V015_MEDSPEC)(this.Fields[pV015Speciality].Value));
			}
			set
			{
				this.Fields[pV015Speciality].Value = value;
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
				// Cast to F003_MO; this link is kept separately from Doctor.Mo and is not
				// synchronised with it here.
				return ((F003_MO)(this.Fields[pMo].Value));
			}
			set
			{
				this.Fields[pMo].Value = value;
			}
		}
		
		#endregion	
		#region Childs properties
		
		/// <summary>
		/// MoStateDoctors is PARENT_S<para>
		/// Привязка к штатному расписанию</para>
		/// </summary>
		public ChildList MoStateDoctors
		{
			get
			{
				// Child collection of MoStateDoctors for this post.
				return ((ChildList)(this.Fields[cMoStateDoctors]));
			}
		}
	
		#endregion
		#region Get instance methods

		/// <summary>
		/// Получить новую сущность
		/// </summary>
		public static T004_DOCTOR_POST GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment falls back to the static base lookup; otherwise the given apartment
			// creates the object.
			if (apartment == null)
				return (T004_DOCTOR_POST)GetInstance(_Entity, isNew);
			return (T004_DOCTOR_POST)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Получить сущность по значениям первичого ключа
		/// </summary>
		public static T004_DOCTOR_POST GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Key lookup goes through the static base or the given apartment.
			if (apartment == null)
				return (T004_DOCTOR_POST)GetInstance(_Entity, primaryKey);
			return (T004_DOCTOR_POST)apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion
	}
}
