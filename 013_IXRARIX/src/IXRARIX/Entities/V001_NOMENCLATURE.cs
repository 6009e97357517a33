using System.Runtime.Serialization;

using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Номенклатура работ и услуг в здравоохранении - Entity 'V001_NOMENCLATURE'
	/// </summary>
	[System.Serializable]
	public class V001_NOMENCLATURE: IESDataObject, IFederalDictionary
	{
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public V001_NOMENCLATURE() : base(_Entity)
		{
		}
		
		/// <summary>
        /// Internal constructor
		/// </summary>
		protected V001_NOMENCLATURE(string DataName): base(DataName)
		{
		}
	
		/// <summary>
		/// Constructor from parameters
		/// </summary>
		protected V001_NOMENCLATURE(GEst.Description.IObjectDescription od, 
							GEst.Common.Apartment apartment, 
							object pkValue
		) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Constructor from serialization
		/// </summary>
		protected V001_NOMENCLATURE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override: must return V001_NOMENCLATURE so the casts in GetInstance succeed.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od,
							GEst.Common.Apartment apartment, object pkValue)
		{
			// Arguments pass through unchanged to the parameter constructor.
			return new V001_NOMENCLATURE(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Blank instance keeping this object's DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
            return new V001_NOMENCLATURE(this.DataName);
		}

		#endregion
	
		#region Predefined static properties
		#region Attributes
		
		
				/// <summary>
		/// static constructor <see cref="siaNomenclatureID"/>
		/// </summary>
		public readonly static StepString siaNomenclatureID = new StepString("NomenclatureID");
		
				/// <summary>
		/// static constructor <see cref="siaCode"/>
		/// </summary>
		public readonly static StepString siaCode = new StepString("Code");
		
				/// <summary>
		/// static constructor <see cref="siaName"/>
		/// </summary>
		public readonly static StepString siaName = new StepString("Name");
		
				/// <summary>
		/// static constructor <see cref="siaDATEBEG"/>
		/// </summary>
		public readonly static StepString siaDATEBEG = new StepString("DATEBEG");
		
				/// <summary>
		/// static constructor <see cref="siaDATEEND"/>
		/// </summary>
		public readonly static StepString siaDATEEND = new StepString("DATEEND");
		
				/// <summary>
		/// static constructor <see cref="siaIsOperation"/>
		/// </summary>
		public readonly static StepString siaIsOperation = new StepString("IsOperation");
		
		#endregion
		#region Parents	
		#endregion
		#region Childs	
	
		/// <summary>
		/// static constructor <see cref="sicMess"/>
		/// </summary>
		public readonly static StepString sicMess = new StepString("Mess");
		#endregion
		#endregion
		
		#region Predefined property names

		/// <summary><para>
		/// NomenclatureID is PK</para><para>
		/// Уникальный идентификатор записи
		/// </para></summary>
		public const string aNomenclatureID = "NomenclatureID";
		
		/// <summary><para>
		/// Code is ATTR</para><para>
		/// Код
		/// </para></summary>
		public const string aCode = "Code";
		
		/// <summary><para>
		/// Name is ATTR</para><para>
		/// Наименование
		/// </para></summary>
		public const string aName = "Name";
		
		/// <summary><para>
		/// DATEBEG is ATTR</para><para>
		/// Дата включения
		/// </para></summary>
		public const string aDATEBEG = "DATEBEG";
		
		/// <summary><para>
		/// DATEEND is ATTR</para><para>
		/// Дата исключения
		/// </para></summary>
		public const string aDATEEND = "DATEEND";
		
		/// <summary><para>
		/// IsOperation is ATTR</para><para>
		/// Хирургическая операция
		/// </para></summary>
		public const string aIsOperation = "IsOperation";
		
		/// <summary><para>
		/// Mess is PARENT_S</para><para>
		/// Группа по наименованию
		/// </para></summary>
		public const string cMess = "Mess";
		/// <summary>
		/// Legacy description support
		/// </summary>
		public const string ObjectDescription = "Номенклатура работ и услуг в здравоохранении";
		/// <summary>
		/// Full name includes namespace
		/// </summary>
		public const string _Entity = "IES.V001_NOMENCLATURE";
		#endregion
		#region Attribute fields
		
		/// <summary>
		/// NomenclatureID is PK<para>
		/// Уникальный идентификатор записи</para>
		/// </summary>
		public GuidField NomenclatureID
		{
			get
			{
				// Cast assumes NomenclatureID is declared as a Guid field.
				return ((GuidField)(this.Fields[aNomenclatureID]));
			}
		}
		
		/// <summary>
		/// Code is ATTR<para>
		/// Код</para>
		/// </summary>
		public StringField Code
		{
			get
			{
				return ((StringField)(this.Fields[aCode]));
			}
		}
		
		/// <summary>
		/// Name is ATTR<para>
		/// Наименование</para>
		/// </summary>
		public StringField Name
		{
			get
			{
				return ((StringField)(this.Fields[aName]));
			}
		}
		
		/// <summary>
		/// DATEBEG is ATTR<para>
		/// Дата включения</para>
		/// </summary>
		public DateTimeField DATEBEG
		{
			get
			{
				// The upper-case names DATEBEG and DATEEND must match the field names in the
				// description exactly, because the lookup is by string.
				return ((DateTimeField)(this.Fields[aDATEBEG]));
			}
		}
		
		/// <summary>
		/// DATEEND is ATTR<para>
		/// Дата исключения</para>
		/// </summary>
		public DateTimeField DATEEND
		{
			get
			{
				// DATEEND is read as stored; no check against DATEBEG is made here.
				return ((DateTimeField)(this.Fields[aDATEEND]));
			}
		}
		
		/// <summary>
		/// IsOperation is ATTR<para>
		/// Хирургическая операция</para>
		/// </summary>
		public BoolField IsOperation
		{
			get
			{
				// IsOperation is a BoolField; the cast requires a boolean field in the
				// description.
				return ((BoolField)(this.Fields[aIsOperation]));
			}
		}
		
		#endregion
		#region Parents properties
		#endregion	
		#region Childs properties
		
		/// <summary>
		/// Mess is PARENT_S<para>
		/// Группа по наименованию</para>
		/// </summary>
		public ChildList Mess
		{
			get
			{
				// Child collection named Mess; the property name must match cMess.
				return ((ChildList)(this.Fields[cMess]));
			}
		}
	
		#endregion
		#region Get instance methods

		/// <summary>
		/// Получить новую сущность
		/// </summary>
		public static V001_NOMENCLATURE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment falls back to the static base lookup; otherwise the given apartment
			// creates the object.
			if (apartment == null)
				return (V001_NOMENCLATURE)GetInstance(_Entity, isNew);
			return (V001_NOMENCLATURE)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Получить сущность по значениям первичого ключа
		/// </summary>
		public static V001_NOMENCLATURE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Key lookup goes through the static base or the given apartment.
			if (apartment == null)
				return (V001_NOMENCLATURE)GetInstance(_Entity, primaryKey);
			return (V001_NOMENCLATURE)apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion
	}
}
