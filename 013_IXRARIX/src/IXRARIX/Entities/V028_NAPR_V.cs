/*
 * Represents one record of the entity IES.V028_NAPR_V as an IESDataObject holding a Guid key, an
 * integer code, a string and two dates. Each of these is exposed as a typed wrapper fetched by
 * name from the base Fields collection. The static GetInstance overloads give the entity name to
 * BaseObject, or to an Apartment when one is supplied, and cast the result back. The
 * KernelGetObject overrides produce this concrete type. Every field name appears as a constant, in
 * a getter and in a StepString.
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
	/// Serializable with no instance state of its own beyond what the base keeps.
	/// </summary>
	[Serializable]
	public class V028_NAPR_V : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V028_NAPR_V GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// BaseObject handles creation when apartment is null, otherwise the apartment does. A
			// bool literal argument selects this overload.
			if (apartment == null)
				return (V028_NAPR_V)BaseObject.GetInstance(_Entity, isNew);
			return (V028_NAPR_V)apartment.GetInstance(_Entity, isNew);
		}
		public static V028_NAPR_V GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Overload by primary key. A null key binds here, because null cannot become a bool.
			// The cast throws if the resolved object is not a V028_NAPR_V.
			if (apartment == null)
				return (V028_NAPR_V)BaseObject.GetInstance(_Entity, primaryKey);
			return (V028_NAPR_V)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV028NaprVID = "V028NaprVID";
		/// <summary>
		/// IDVN, N_VN and both dates have no summaries. Their field types are set by the getters
		/// below.
		/// </summary>
		public const string aIDVN = "IDVN";
		public const string aN_VN = "N_VN";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Классификатор видов направления";
	

		/// <summary>
		/// GetInstance relies on this name to obtain a V028_NAPR_V. If it named another entity, the
		/// casts there would throw. The public constructor passes the same literal.
		/// </summary>
		public const string _Entity = "IES.V028_NAPR_V";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V028_NAPR_V() : base("IES.V028_NAPR_V")
		{
    }
		
		protected V028_NAPR_V(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Target of the keyed KernelGetObject override. All three arguments go to the base
		/// unchanged.
		/// </summary>
		protected V028_NAPR_V(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor with nothing of its own to restore.
		/// </summary>
		protected V028_NAPR_V(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V028NaprVID
    {
		  get {return (GuidField) Fields [aV028NaprVID];}
    }
		
		public IntField IDVN
    {
		  // An IntField, so the cast throws if the field registered as IDVN is a string field
		  // instead.
		  get {return (IntField) Fields [aIDVN];}
    }
		
		public StringField N_VN
    {
		  get {return (StringField) Fields [aN_VN];}
    }
		
		public DateTimeField DATEBEG
    {
		  // Both date getters return the DateTimeField wrapper, not a DateTime value.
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
			// Makes whatever calls this hook receive a V028_NAPR_V rather than a bare BaseObject.
			return new V028_NAPR_V(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// The new instance takes this object's DataName.
			return new V028_NAPR_V(DataName);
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
public static readonly StepString siaV028NaprVID = new StepString("V028NaprVID");
/// <summary>
/// The step strings mirror the a-constants one for one and must be spelled identically.
/// </summary>
public static readonly StepString siaIDVN = new StepString("IDVN");
public static readonly StepString siaN_VN = new StepString("N_VN");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
