/*
 * Represents one record of the entity IES.V029_MET_ISSL as an IESDataObject with a Guid key, an
 * integer code, a string and two dates, each returned as a typed field wrapper from the base
 * Fields collection. Instances come from GetInstance, which routes the entity name to BaseObject
 * or to a supplied Apartment and casts the result. The KernelGetObject overrides let the base
 * build objects of this exact type. Each field name is kept in three matching places: a constant,
 * a getter and a StepString.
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
	/// Serializable. The class has no instance fields, so its state is the base's field set.
	/// </summary>
	[Serializable]
	public class V029_MET_ISSL : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V029_MET_ISSL GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// The only branch is on apartment being null. GetInstance() with no arguments lands
			// here and asks for a new object.
			if (apartment == null)
				return (V029_MET_ISSL)BaseObject.GetInstance(_Entity, isNew);
			return (V029_MET_ISSL)apartment.GetInstance(_Entity, isNew);
		}
		public static V029_MET_ISSL GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Keyed variant of the same routing. A null or boxed key binds here, and a result that
			// is not a V029_MET_ISSL makes the cast throw InvalidCastException.
			if (apartment == null)
				return (V029_MET_ISSL)BaseObject.GetInstance(_Entity, primaryKey);
			return (V029_MET_ISSL)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV029MetIsslID = "V029MetIsslID";
		/// <summary>
		/// IDMET, N_MET and the date constants carry no summaries. The getters give them int,
		/// string and date field types.
		/// </summary>
		public const string aIDMET = "IDMET";
		public const string aN_MET = "N_MET";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Классификатор методов диагностического исследования";
	

		/// <summary>
		/// Must name this entity, because GetInstance relies on it to get a V029_MET_ISSL. It
		/// matches the literal in the public constructor.
		/// </summary>
		public const string _Entity = "IES.V029_MET_ISSL";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V029_MET_ISSL() : base("IES.V029_MET_ISSL")
		{
    }
		
		protected V029_MET_ISSL(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Called from the keyed KernelGetObject override with the same description, apartment and
		/// key.
		/// </summary>
		protected V029_MET_ISSL(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Forwards serialization data to the base only.
		/// </summary>
		protected V029_MET_ISSL(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V029MetIsslID
    {
		  get {return (GuidField) Fields [aV029MetIsslID];}
    }
		
		public IntField IDMET
    {
		  // The code is an IntField here, like IDCZ and IDVN, but unlike the string code IDPC in
		  // V025_KPC.
		  get {return (IntField) Fields [aIDMET];}
    }
		
		public StringField N_MET
    {
		  get {return (StringField) Fields [aN_MET];}
    }
		
		public DateTimeField DATEBEG
    {
		  // Returns the DateTimeField wrapper itself, so a caller that needs the date reads it
		  // from the wrapper.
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
			// Override that makes objects built from a description, apartment and key come out as
			// V029_MET_ISSL.
			return new V029_MET_ISSL(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// The new instance takes the current DataName.
			return new V029_MET_ISSL(DataName);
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
public static readonly StepString siaV029MetIsslID = new StepString("V029MetIsslID");
/// <summary>
/// Step names must stay identical to the matching a-constants.
/// </summary>
public static readonly StepString siaIDMET = new StepString("IDMET");
public static readonly StepString siaN_MET = new StepString("N_MET");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
