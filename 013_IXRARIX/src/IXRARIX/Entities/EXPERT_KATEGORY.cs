/*
 * Represents an expert's qualification category record as a data object whose values live in the
 * inherited Fields collection, keyed by the string constants below. Typed properties read plain
 * fields and linked records by those keys. The static GetInstance overloads obtain instances
 * either through the base class or from a given Apartment. CalculateAttribute builds the derived
 * asString attribute from the dates, the linked category and specialty records and the certificate
 * series and number, and hands every other attribute to the base class.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Квалификационная категория эксперта ЭКМП
	/// </summary>
	[Serializable]
	public class EXPERT_KATEGORY : IESDataObject
	{
		#region Constants
			
		/// <summary>
		/// Names starting with a are the keys the Fields region looks up, and names starting with p
		/// are the keys the Relations region looks up; each must match the key used in the Fields
		/// collection.
		/// </summary>
		public const string aExpertKategoryID = "ExpertKategoryID";
		public const string aKategory = "Kategory";
		public const string aSeria = "Seria";
		public const string aNumber = "Number";
		public const string aUniver = "Univer";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string pExpertSpeciality = "ExpertSpeciality";
		public const string pR011Kvkat = "R011Kvkat";
		public const string pV015Medspec = "V015Medspec";
		public const string pV021MedSpec = "V021MedSpec";
		/// <summary>
		/// asString has no typed property; its value is built on demand in CalculateAttribute.
		/// </summary>
		public const string aasString = "asString";
		public const string ObjectDescription = "Квалификационная категория эксперта ЭКМП";
		/// <summary>
		/// Entity name passed to the public constructor and to both GetInstance lookups, so all
		/// three refer to the same stored type.
		/// </summary>
		public const string _Entity = "IES.EXPERT_KATEGORY";
		#endregion
		#region Constructors
		
		public EXPERT_KATEGORY() : base (_Entity)
		{
		}
		
		protected EXPERT_KATEGORY(string DataName) : base (DataName)
		{
		}
			
		protected EXPERT_KATEGORY(IObjectDescription od, Apartment apartment, object pkValue) : 
				base (od, apartment, pkValue)
		{
		}
				
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it only forwards the stored
		/// state to the base class.
		/// </summary>
		protected EXPERT_KATEGORY(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}
		
		#endregion
		#region Kernel
		/// <summary>
		/// Ядро для создания объекта, описанного как Запись объекта (ObjectRecord)
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory hooks overridden so that objects built through them are EXPERT_KATEGORY
			// instances rather than the base type; the parameterless one reuses the current
			// DataName.
			return new EXPERT_KATEGORY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_KATEGORY(DataName);
		}

		#endregion	
		#region Fields
			
		public GuidField ExpertKategoryID 
		{
			// Each getter looks the field up by its constant and casts it; a field of a different
			// type under that key would throw InvalidCastException.
			get { return (GuidField)Fields[aExpertKategoryID]; }
		}
	
		public StringField Kategory 
		{
			get { return (StringField)Fields[aKategory]; }
		}
	
		public StringField Seria 
		{
			get { return (StringField)Fields[aSeria]; }
		}
	
		public StringField Number 
		{
			get { return (StringField)Fields[aNumber]; }
		}
	
		public StringField Univer 
		{
			get { return (StringField)Fields[aUniver]; }
		}
	
		public DateTimeField DateBegin 
		{
			get { return (DateTimeField)Fields[aDateBegin]; }
		}
	
		public DateTimeField DateEnd 
		{
			get { return (DateTimeField)Fields[aDateEnd]; }
		}
	
		#endregion
		#region Relations
			
		/// <summary>
		/// 1:M, Обязательную, Справочник специальностей
		/// </summary>
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			// The getter casts the linked object stored as the field's Value; a null Value casts
			// to null, which CalculateAttribute checks for before reading the link.
			get { return (EXPERT_SPECIALITY)Fields[pExpertSpeciality].Value; }
			set { Fields[pExpertSpeciality].Value = value; }
		}
	
		/// <summary>
		/// 1:M, Обязательную, Категории врачей ВКК
		/// </summary>
		public R011_KVKAT R011Kvkat
		{
			get { return (R011_KVKAT)Fields[pR011Kvkat].Value; }
			set { Fields[pR011Kvkat].Value = value; }
		}
	
		/// <summary>
		/// 1:M, Обязательную, Медицинские специальности (F011, V015)
		/// </summary>
		public V015_MEDSPEC V015Medspec
		{
			get { return (V015_MEDSPEC)Fields[pV015Medspec].Value; }
			set { Fields[pV015Medspec].Value = value; }
		}
	
		/// <summary>
		/// 1:M, Обязательную, Справочник специальностей (V021)
		/// </summary>
		public V021_MED_SPEC V021MedSpec
		{
			get { return (V021_MED_SPEC)Fields[pV021MedSpec].Value; }
			set { Fields[pV021MedSpec].Value = value; }
		}


		#endregion
		#region GetInstance
			
		/// <summary>
		/// Получить экземпляр, либо новым, либо по первичному ключу
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new EXPERT_KATEGORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the instance comes from the base class's static GetInstance;
			// with one, the apartment supplies it. Either result is cast to EXPERT_KATEGORY.
			if (apartment == null) 
				return (EXPERT_KATEGORY)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else
				return (EXPERT_KATEGORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new EXPERT_KATEGORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) 
				return (EXPERT_KATEGORY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (EXPERT_KATEGORY)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion
			
		/// <summary>
		/// StepString wrappers around the same attribute and relation names; StepString is the type
		/// CalculateAttribute receives as its step argument.
		/// </summary>
		public static readonly StepString siaExpertKategoryID = new StepString(aExpertKategoryID);
		public static readonly StepString siaKategory = new StepString(aKategory);
		public static readonly StepString siaSeria = new StepString(aSeria);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaUniver = new StepString(aUniver);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);
		public static readonly StepString sipExpertSpeciality = new StepString(pExpertSpeciality);
		public static readonly StepString sipR011Kvkat = new StepString(pR011Kvkat);
		public static readonly StepString sipV015Medspec = new StepString(pV015Medspec);
		public static readonly StepString sipV021MedSpec = new StepString(pV021MedSpec);
		public static readonly StepString siaasString = new StepString(aasString);

		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			// Dispatches on the attribute's description name; asString is the only name computed
			// here.
			switch (of.Description.Name)
			{
				case aasString :

					// Dates print as day.month.year, e.g. 5 March 2021 gives 05.03.2021; a null
					// date becomes an empty string, leaving a gap in the sentence.
					string vDateBegin = DateBegin.IsNull ? string.Empty : DateBegin.Value.ToString("dd.MM.yyyy");
					string vDateEnd = DateEnd.IsNull ? string.Empty : DateEnd.Value.ToString("dd.MM.yyyy");
					string vSpec;

					// The V015 link takes precedence over the V021 link; with neither set, the
					// specialty prints as empty.
					if (V015Medspec != null)
						vSpec = V015Medspec.NAME.Value;
					else if (V021MedSpec != null)
						vSpec = V021MedSpec.SPECNAME.Value;
					else
						vSpec = string.Empty;

					// Category text comes from Opis of the linked R011Kvkat record, or is empty
					// when no record is linked.
					string vKategory = R011Kvkat != null ? R011Kvkat.Opis.Value : string.Empty;

					// Seria and Number fill adjacent placeholders with no separator, so series AB
					// and number 123 print as AB123; a null or empty value prints nothing.
					string s = string.Format("{0} присвоена {1} по специальности {2}, Удостоверение № {3}{4}, действительна до {5}",
						vDateBegin,
						vKategory,
						vSpec,
						!string.IsNullOrEmpty(Seria.Value) ? Seria.Value : string.Empty,
						!string.IsNullOrEmpty(Number.Value) ? Number.Value : string.Empty,
						vDateEnd);
					of.Value = s;
					break;
				default :
					// Any other attribute falls back to the base calculation.
					base.CalculateAttribute(of, step);
					break;
			}
		}

	}
}
