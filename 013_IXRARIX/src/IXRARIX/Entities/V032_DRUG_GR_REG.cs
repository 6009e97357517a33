/*
 * Represents one record of the entity IES.V032_DRUG_GR_REG as an IESDataObject: five plain values
 * read through typed field wrappers, and one linked V030_DIS_TREAT_REG record read and written
 * through a field's Value. Instances come from GetInstance, which passes the entity name to
 * BaseObject or to a given Apartment and casts the result. The KernelGetObject overrides create
 * this concrete type. Field names appear as constants, in properties and in StepStrings, and must
 * match in all three.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression ;


namespace IXRARIX.Entities
{
	/// <summary>
	/// Serializable with no instance fields. The linked scheme object is held only through the
	/// base's Fields.
	/// </summary>
	[Serializable]
	public class V032_DRUG_GR_REG : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V032_DRUG_GR_REG GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// Creation goes to BaseObject when apartment is null, otherwise to the apartment. A
			// bool literal argument binds to this overload.
			if (apartment == null)
				return (V032_DRUG_GR_REG)BaseObject.GetInstance(_Entity, isNew);
			return (V032_DRUG_GR_REG)apartment.GetInstance(_Entity, isNew);
		}
		public static V032_DRUG_GR_REG GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Keyed overload. A null key binds here, and a result of another type makes the cast
			// throw.
			if (apartment == null)
				return (V032_DRUG_GR_REG)BaseObject.GetInstance(_Entity, primaryKey);
			return (V032_DRUG_GR_REG)apartment.GetInstance(_Entity, primaryKey);
		}
/*-----------------------
* Static Part: end
*------------------------*/
		#endregion

//***
	
		#region Attribute names & descriptions
/*---------------------------------
* Attribute names & descriptions: begin
*----------------------------------*/
		/// <summary>
		/// PK. 
		/// </summary>
		public const string aV032DrugGrRegID = "V032DrugGrRegID";
		/// <summary>
		/// ScheDrugGrCd, Name and both dates have no summaries. The getters type them as strings
		/// and DateTimeFields.
		/// </summary>
		public const string aScheDrugGrCd = "ScheDrugGrCd";
		public const string aName = "Name";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// Мастер V030 - Схемы лечения заболевания COVID-19. 
		/// </summary>
		public const string pSchemCode = "SchemCode";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Сочетание схемы лечения и группы препаратов";
	

		/// <summary>
		/// The entity name GetInstance passes on. It must identify this entity, and it matches the
		/// public constructor's literal.
		/// </summary>
		public const string _Entity = "IES.V032_DRUG_GR_REG";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V032_DRUG_GR_REG() : base("IES.V032_DRUG_GR_REG")
		{
    }
		
		protected V032_DRUG_GR_REG(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Used by the keyed KernelGetObject override.
		/// </summary>
		protected V032_DRUG_GR_REG(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Forwards serialization data to the base. This class adds no fields.
		/// </summary>
		protected V032_DRUG_GR_REG(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

/*----------------------------
* Constructors: end
*-----------------------------*/
		#endregion

//***

		#region Public properties
/*------------------------------------
* Public properties: begin
*-------------------------------------*/
		
		/// <summary>
    /// PK. 
    /// </summary>
		public GuidField V032DrugGrRegID
    {
		  get {return (GuidField) Fields [aV032DrugGrRegID];}
    }
		
		public StringField ScheDrugGrCd
    {
		  // ScheDrugGrCd is a string field, separate from the linked SchemCode record below.
		  get {return (StringField) Fields [aScheDrugGrCd];}
    }
		
		public StringField Name
    {
		  get {return (StringField) Fields [aName];}
    }
		
		public DateTimeField DATEBEG
    {
		  get {return (DateTimeField) Fields [aDATEBEG];}
    }
		
		public DateTimeField DATEEND
    {
		  get {return (DateTimeField) Fields [aDATEEND];}
    }
		
		/// <summary>
    /// Мастер V030 - Схемы лечения заболевания COVID-19. 
    /// </summary>
		public V030_DIS_TREAT_REG SchemCode
    {
		  // Returns the linked object from the field's Value, cast to V030_DIS_TREAT_REG rather
		  // than a StringField. A null Value yields null, and a Value of another type throws
		  // InvalidCastException.
		  get {return (V030_DIS_TREAT_REG) Fields [pSchemCode].Value;}
		  // Stores the given V030_DIS_TREAT_REG, or null, directly in the field's Value. This
		  // setter does no validation.
		  set {Fields [pSchemCode].Value = value;}
    }
/*------------------------------------
* Public properties: end
*-------------------------------------*/
		#endregion

//***

		#region Interception of GetFields()
/*-----------------------------------------
* Get Interception of GetFields(): begin
*------------------------------------------*/

		protected override BaseObject KernelGetObject(IObjectDescription od,  Apartment apartment, object pkValue)
		{
			// Makes objects created through this hook come out as V032_DRUG_GR_REG.
			return new V032_DRUG_GR_REG(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// The new instance keeps the current DataName.
			return new V032_DRUG_GR_REG(DataName);
		}
/*-----------------------------------------
* Get Interception of GetFields(): end
*------------------------------------------*/
	#endregion      

//***

		#region Steps
/*-------------------------
* Steps: begin
*--------------------------*/
public static readonly StepString siaV032DrugGrRegID = new StepString("V032DrugGrRegID");
public static readonly StepString siaScheDrugGrCd = new StepString("ScheDrugGrCd");
public static readonly StepString siaName = new StepString("Name");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/// <summary>
/// The sip prefix marks the step for the p-prefixed reference constant. Its string matches
/// V030_DIS_TREAT_REG's siaSchemCode, but it addresses this entity's link field.
/// </summary>
public static readonly StepString sipSchemCode = new StepString("SchemCode");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
