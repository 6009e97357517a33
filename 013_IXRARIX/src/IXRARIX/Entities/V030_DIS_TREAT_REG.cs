/*
 * Represents one record of the entity IES.V030_DIS_TREAT_REG as an IESDataObject with seven
 * fields: a Guid key, a string code, a string scheme, an integer severity, a string comment and
 * two dates. Each is returned as a typed wrapper looked up by name in the base Fields collection.
 * GetInstance passes the entity name to BaseObject or to a supplied Apartment and casts the
 * result. The KernelGetObject overrides create this concrete type. V032_DRUG_GR_REG links to this
 * class through a field also named SchemCode.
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
	/// Serializable. No instance fields are declared here.
	/// </summary>
	[Serializable]
	public class V030_DIS_TREAT_REG : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V030_DIS_TREAT_REG GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment sends the request to BaseObject, otherwise the apartment serves it.
			// A bool literal argument, or no argument at all, selects this overload.
			if (apartment == null)
				return (V030_DIS_TREAT_REG)BaseObject.GetInstance(_Entity, isNew);
			return (V030_DIS_TREAT_REG)apartment.GetInstance(_Entity, isNew);
		}
		public static V030_DIS_TREAT_REG GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Keyed lookup. A null key binds here, and a result of another entity type makes the
			// cast throw.
			if (apartment == null)
				return (V030_DIS_TREAT_REG)BaseObject.GetInstance(_Entity, primaryKey);
			return (V030_DIS_TREAT_REG)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV030DisTreatRegID = "V030DisTreatRegID";
		/// <summary>
		///  Код схемы
		/// </summary>
		public const string aSchemCode = "SchemCode";
		/// <summary>
		/// Scheme, DegreeSeverity, COMMENT and the dates have no summaries. Their types come from
		/// the getters below.
		/// </summary>
		public const string aScheme = "Scheme";
		public const string aDegreeSeverity = "DegreeSeverity";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Схемы лечения заболевания COVID-19";
	

		/// <summary>
		/// GetInstance hands this name over, so it has to identify this entity or the casts throw.
		/// The public constructor repeats the literal.
		/// </summary>
		public const string _Entity = "IES.V030_DIS_TREAT_REG";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V030_DIS_TREAT_REG() : base("IES.V030_DIS_TREAT_REG")
		{
    }
		
		protected V030_DIS_TREAT_REG(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Used by the keyed KernelGetObject override.
		/// </summary>
		protected V030_DIS_TREAT_REG(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor that only forwards to the base.
		/// </summary>
		protected V030_DIS_TREAT_REG(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V030DisTreatRegID
    {
		  get {return (GuidField) Fields [aV030DisTreatRegID];}
    }
		
		/// <summary>
    ///  Код схемы
    /// </summary>
		public StringField SchemCode
    {
		  // Here SchemCode is a StringField. In V032_DRUG_GR_REG the same name belongs to a
		  // property that returns a whole V030_DIS_TREAT_REG.
		  get {return (StringField) Fields [aSchemCode];}
    }
		
		public StringField Scheme
    {
		  get {return (StringField) Fields [aScheme];}
    }
		
		public IntField DegreeSeverity
    {
		  // DegreeSeverity is typed int, so the cast throws if the field under that name is a
		  // string field.
		  get {return (IntField) Fields [aDegreeSeverity];}
    }
		
		public StringField COMMENT
    {
		  // COMMENT is the only free-text comment field among these dictionaries.
		  get {return (StringField) Fields [aCOMMENT];}
    }
		
		public DateTimeField DATEBEG
    {
		  get {return (DateTimeField) Fields [aDATEBEG];}
    }
		
		public DateTimeField DATEEND
    {
		  get {return (DateTimeField) Fields [aDATEEND];}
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
			// Makes objects created through this hook come out as V030_DIS_TREAT_REG.
			return new V030_DIS_TREAT_REG(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// The new object takes this object's DataName.
			return new V030_DIS_TREAT_REG(DataName);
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
public static readonly StepString siaV030DisTreatRegID = new StepString("V030DisTreatRegID");
/// <summary>
/// siaSchemCode holds the same string as the sipSchemCode step in V032_DRUG_GR_REG, but it belongs
/// to a different entity.
/// </summary>
public static readonly StepString siaSchemCode = new StepString("SchemCode");
public static readonly StepString siaScheme = new StepString("Scheme");
public static readonly StepString siaDegreeSeverity = new StepString("DegreeSeverity");
public static readonly StepString siaCOMMENT = new StepString("COMMENT");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
