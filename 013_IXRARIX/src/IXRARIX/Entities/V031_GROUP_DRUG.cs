/*
 * Represents one record of the entity IES.V031_GROUP_DRUG as an IESDataObject with six typed
 * fields: a Guid key, an integer group code, a string group name, a boolean flag and two dates.
 * Each is fetched by name from the base Fields collection. The static GetInstance overloads send
 * the entity name to BaseObject or to a given Apartment and cast the result. The KernelGetObject
 * overrides create this concrete type. Every field name is duplicated across a constant, a getter
 * and a StepString.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;


namespace IXRARIX.Entities
{
	/// <summary>
	/// Serializable. The class has no instance fields, so it contributes no serialized state of its
	/// own.
	/// </summary>
	[Serializable]
	public class V031_GROUP_DRUG : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V031_GROUP_DRUG GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// The apartment being null is the only test. Calling GetInstance() or
			// GetInstance(true) binds to this overload.
			if (apartment == null)
				return (V031_GROUP_DRUG)BaseObject.GetInstance(_Entity, isNew);
			return (V031_GROUP_DRUG)apartment.GetInstance(_Entity, isNew);
		}
		public static V031_GROUP_DRUG GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Resolution by key. A null key binds to this overload, and the cast throws if the
			// resolved object is not a V031_GROUP_DRUG.
			if (apartment == null)
				return (V031_GROUP_DRUG)BaseObject.GetInstance(_Entity, primaryKey);
			return (V031_GROUP_DRUG)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV031GroupDrugID = "V031GroupDrugID";
		/// <summary>
		///  Код группы препаратов
		/// </summary>
		public const string aDrugGroupCode = "DrugGroupCode";
		/// <summary>
		///  Группы препаратов
		/// </summary>
		public const string aDrugGroup = "DrugGroup";
		/// <summary>
		///  Запрет на указание МНН - только общепризнанное наименование  действующего вещества
		/// </summary>
		public const string aManIndMNN = "ManIndMNN";
		/// <summary>
		/// The date constants have no summaries here. Both are DateTimeFields, as the getters show.
		/// </summary>
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Группы препаратов для лечения заболевания COVID-19";
	

		/// <summary>
		/// Must identify this entity for the casts in GetInstance to succeed. The same literal is
		/// passed by the public constructor.
		/// </summary>
		public const string _Entity = "IES.V031_GROUP_DRUG";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V031_GROUP_DRUG() : base("IES.V031_GROUP_DRUG")
		{
    }
		
		protected V031_GROUP_DRUG(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Target of the keyed KernelGetObject override.
		/// </summary>
		protected V031_GROUP_DRUG(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor. The class has nothing extra to restore.
		/// </summary>
		protected V031_GROUP_DRUG(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V031GroupDrugID
    {
		  get {return (GuidField) Fields [aV031GroupDrugID];}
    }
		
		/// <summary>
    ///  Код группы препаратов
    /// </summary>
		public IntField DrugGroupCode
    {
		  // DrugGroupCode is an IntField, so the cast throws if the field registered under that
		  // name is of another type.
		  get {return (IntField) Fields [aDrugGroupCode];}
    }
		
		/// <summary>
    ///  Группы препаратов
    /// </summary>
		public StringField DrugGroup
    {
		  // A StringField, unlike the integer DrugGroupCode above it.
		  get {return (StringField) Fields [aDrugGroup];}
    }
		
		/// <summary>
    ///  Запрет на указание МНН - только общепризнанное наименование  действующего вещества
    /// </summary>
		public BoolField ManIndMNN
    {
		  // The only BoolField among these dictionaries. The getter returns the wrapper, not a
		  // bool, so callers read the flag through it.
		  get {return (BoolField) Fields [aManIndMNN];}
    }
		
		public DateTimeField DATEBEG
    {
		  // The dates, like every other getter here, return wrappers rather than raw values.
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
			// Override that makes objects built through this hook come out as V031_GROUP_DRUG.
			return new V031_GROUP_DRUG(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// The new instance inherits the current DataName.
			return new V031_GROUP_DRUG(DataName);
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
public static readonly StepString siaV031GroupDrugID = new StepString("V031GroupDrugID");
/// <summary>
/// Each step repeats its a-constant's string exactly.
/// </summary>
public static readonly StepString siaDrugGroupCode = new StepString("DrugGroupCode");
public static readonly StepString siaDrugGroup = new StepString("DrugGroup");
public static readonly StepString siaManIndMNN = new StepString("ManIndMNN");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
