/*
 * Represents a certificate of training in expert work as a data object built the same way as the
 * qualification category. Typed properties read fields and linked records from the inherited
 * Fields collection by the constants below. Static GetInstance overloads fetch instances through
 * the base class or from an Apartment. CalculateAttribute composes the asString attribute from
 * series, number, dates, Univer and a specialty that prefers the Speciality string field over the
 * linked V015 and V021 records.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Свидетельство о подготовке по вопросам экспертной деятельности в сфере ОМС
	/// </summary>
	[Serializable]
	public class EXPERT_PREPARE : IESDataObject
	{
		#region Constants
			
		/// <summary>
		/// a-prefixed names key the plain fields and p-prefixed names key the linked records; each
		/// must match the key used in the Fields collection.
		/// </summary>
		public const string aExpertPrepareID = "ExpertPrepareID";
		public const string aSeria = "Seria";
		public const string aNumber = "Number";
		public const string aSpeciality = "Speciality";
		public const string aUniver = "Univer";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		/// <summary>
		/// Prepare is exposed as a field but takes no part in asString.
		/// </summary>
		public const string aPrepare = "Prepare";
		public const string pExpertSpeciality = "ExpertSpeciality";
		public const string pV015Medspec = "V015Medspec";
		public const string pV021MedSpec = "V021MedSpec";
		public const string aasString = "asString";
		public const string ObjectDescription = "Свидетельство о подготовке по вопросам экспертной деятельности в сфере ОМС";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance lookups.
		/// </summary>
		public const string _Entity = "IES.EXPERT_PREPARE";
		#endregion
		#region Constructors
		
		public EXPERT_PREPARE() : base (_Entity)
		{
		}
		
		protected EXPERT_PREPARE(string DataName) : base (DataName)
		{
		}
			
		protected EXPERT_PREPARE(IObjectDescription od, Apartment apartment, object pkValue) : 
				base (od, apartment, pkValue)
		{
		}
				
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it only forwards the stored
		/// state to the base class.
		/// </summary>
		protected EXPERT_PREPARE(System.Runtime.Serialization.SerializationInfo info, 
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
			// Factory hooks overridden so that objects built through them are EXPERT_PREPARE
			// instances; the parameterless one reuses the current DataName.
			return new EXPERT_PREPARE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_PREPARE(DataName);
		}

		#endregion	
		#region Fields
			
		public GuidField ExpertPrepareID 
		{
			// Each getter looks the field up by its constant and casts it; a field of another type
			// under that key would throw InvalidCastException.
			get { return (GuidField)Fields[aExpertPrepareID]; }
		}
	
		public StringField Seria 
		{
			get { return (StringField)Fields[aSeria]; }
		}
	
		public StringField Number 
		{
			get { return (StringField)Fields[aNumber]; }
		}
	
		public StringField Speciality 
		{
			get { return (StringField)Fields[aSpeciality]; }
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
	
		public StringField Prepare 
		{
			get { return (StringField)Fields[aPrepare]; }
		}
	
		#endregion
		#region Relations
			
		/// <summary>
		/// 1:M, Обязательную, Справочник специальностей
		/// </summary>
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return (EXPERT_SPECIALITY)Fields[pExpertSpeciality].Value; }
			set { Fields[pExpertSpeciality].Value = value; }
		}
	
		/// <summary>
		/// 1:M, Необязательную, Медицинские специальности (F011, V015)
		/// </summary>
		public V015_MEDSPEC V015Medspec
		{
			// A null Value casts to null; CalculateAttribute tests both specialty links for null
			// before reading their names.
			get { return (V015_MEDSPEC)Fields[pV015Medspec].Value; }
			set { Fields[pV015Medspec].Value = value; }
		}
	
		/// <summary>
		/// 1:M, Необязательную, Справочник специальностей (V021)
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
		public static new EXPERT_PREPARE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the base class's static GetInstance supplies the object;
			// otherwise the apartment does. Either way the result is cast to EXPERT_PREPARE.
			if (apartment == null) 
				return (EXPERT_PREPARE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else
				return (EXPERT_PREPARE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new EXPERT_PREPARE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) 
				return (EXPERT_PREPARE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (EXPERT_PREPARE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion
			
		/// <summary>
		/// StepString wrappers around the same names, of the type CalculateAttribute receives as
		/// its step argument.
		/// </summary>
		public static readonly StepString siaExpertPrepareID = new StepString(aExpertPrepareID);
		public static readonly StepString siaSeria = new StepString(aSeria);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaSpeciality = new StepString(aSpeciality);
		public static readonly StepString siaUniver = new StepString(aUniver);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);
		public static readonly StepString siaPrepare = new StepString(aPrepare);
		public static readonly StepString sipExpertSpeciality = new StepString(pExpertSpeciality);
		public static readonly StepString sipV015Medspec = new StepString(pV015Medspec);
		public static readonly StepString sipV021MedSpec = new StepString(pV021MedSpec);
		public static readonly StepString siaasString = new StepString(aasString);

		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				case aasString :
					// Dates print as dd.MM.yyyy, e.g. 1 July 2022 gives 01.07.2022; a null date
					// becomes an empty string.
					string vDateBegin = DateBegin.IsNull ? string.Empty : DateBegin.Value.ToString("dd.MM.yyyy");
					string vDateEnd = DateEnd.IsNull ? string.Empty : DateEnd.Value.ToString("dd.MM.yyyy");
					// The Speciality text is used when non-empty; otherwise V015's NAME, then
					// V021's SPECNAME, then empty. E.g. with Speciality empty and only a V021 link
					// set, its SPECNAME is printed.
					string vSpec = string.IsNullOrEmpty(Speciality.Value) ?
						(V015Medspec != null ? V015Medspec.NAME.Value :
						V021MedSpec != null ? V021MedSpec.SPECNAME.Value : string.Empty) : Speciality.Value;
					// Seria, Number and Univer go in as stored, separated by spaces; string.Format
					// prints a null one as empty, leaving a double space.
					string s = string.Format("Сертификат {0} {1} {2} присвоена специальность {3} {4}, действителен до {5}",
						Seria.Value,
						Number.Value,
						vDateBegin,
						vSpec,
						Univer.Value,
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
