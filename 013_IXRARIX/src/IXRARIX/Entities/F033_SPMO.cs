/*
 * Wraps one record of the IES.F033_SPMO entity as typed field accessors over the store inherited
 * from IESDataObject. Each property looks up its field in Fields by a name constant and casts it.
 * There are no object-reference properties here. Instances come from the GetInstance overloads,
 * through an Apartment when one is given and otherwise through BaseObject. Initialize defaults
 * Actual to false.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class F033_SPMO: IESDataObject, IFederalDictionary
	{
		#region Constant definitions
		/// <summary>
		/// Keys into the inherited Fields collection; the properties below read their fields by
		/// these exact strings.
		/// </summary>
		public const string
					aF033SpmoID = "F033SpmoID",
					aIDSPMO = "IDSPMO",
					aNAM_SPMO = "NAM_SPMO",
					aNAM_SK_SPMO = "NAM_SK_SPMO",
					aPHONE = "PHONE",
					aOSP = "OSP",
					aVID_SPMO = "VID_SPMO",
					aOID_SPMO = "OID_SPMO",
					aDATEBEG = "DATEBEG",
					aDATEEND = "DATEEND",
					aActual = "Actual",
					aUIDSPMO = "UIDSPMO",
					aHash = "Hash";
		/// <summary>
		/// _Entity is what GetInstance passes on; the public constructor spells the same name as a
		/// literal, so both must change together.
		/// </summary>
		public const string
		  ObjectDescription = "Структурные подразделения МО осуществляющие деятельность в сфере ОМС",
		  _Entity = "IES.F033_SPMO";
		#endregion
		#region StepDefinitions
		/// <summary>
		/// Same names as StepString objects, written out again as literals rather than built from
		/// the constants.
		/// </summary>
		public static readonly StepString
					siaF033SpmoID = new StepString("F033SpmoID"),
					siaIDSPMO = new StepString("IDSPMO"),
					siaNAM_SPMO = new StepString("NAM_SPMO"),
					siaNAM_SK_SPMO = new StepString("NAM_SK_SPMO"),
					siaPHONE = new StepString("PHONE"),
					siaOSP = new StepString("OSP"),
					siaVID_SPMO = new StepString("VID_SPMO"),
					siaOID_SPMO = new StepString("OID_SPMO"),
					siaDATEBEG = new StepString("DATEBEG"),
					siaDATEEND = new StepString("DATEEND"),
					siaActual = new StepString("Actual"),
					siaUIDSPMO = new StepString("UIDSPMO"),
					siaHash = new StepString("Hash");
		#endregion
		#region NestedTypes
		#endregion NestedTypes
		#region Constructors
		public F033_SPMO()
			: base("IES.F033_SPMO")
		{
		}

		protected F033_SPMO(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Called by KernelGetObject to build an object from a description, an apartment and a
		/// primary key value.
		/// </summary>
		protected F033_SPMO(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

    protected F033_SPMO(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

    }

		/// <summary>
		/// Returns F033_SPMO from the base factory hooks by calling the matching protected
		/// constructor.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F033_SPMO(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F033_SPMO(DataName);
		}

		

		#endregion Constructors
        #region Fields

        /// <summary>
        /// Accessors look the field up on each call; a field of a different type under the same
        /// name makes the cast throw InvalidCastException.
        /// </summary>
        public GuidField F033SpmoID { get { return (GuidField)Fields[aF033SpmoID]; } }
		public StringField IDSPMO { get { return (StringField)Fields[aIDSPMO]; } }
		public StringField NAM_SPMO { get { return (StringField)Fields[aNAM_SPMO]; } }
		public StringField NAM_SK_SPMO { get { return (StringField)Fields[aNAM_SK_SPMO]; } }
		public StringField PHONE { get { return (StringField)Fields[aPHONE]; } }
		/// <summary>
		/// OSP is a plain StringField in this class, not a ChoiceField as in F032_TRMO.
		/// </summary>
		public StringField OSP { get { return (StringField)Fields[aOSP]; } }
		public StringField VID_SPMO { get { return (StringField)Fields[aVID_SPMO]; } }
		public StringField OID_SPMO { get { return (StringField)Fields[aOID_SPMO]; } }
		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
		public BoolField Actual { get { return (BoolField)Fields[aActual]; } }
		public StringField UIDSPMO { get { return (StringField)Fields[aUIDSPMO]; } }
		public StringField Hash { get { return (StringField)Fields[aHash]; } }
    #endregion
    #region Factory methods
    /// <summary>
    /// GetInstance() with no arguments resolves here with isNew true; a null apartment routes the
    /// call to BaseObject.
    /// </summary>
    public static F033_SPMO GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F033_SPMO)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (F033_SPMO)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// Any non-bool argument, or a boxed bool, takes this primary-key overload instead.
    /// </summary>
    public static F033_SPMO GetInstance(Object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F033_SPMO)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
      {
        return (F033_SPMO)apartment.GetInstance(_Entity, primaryKey);
      }
    }
    #endregion Factory methods

    /// <summary>
    /// Setting Actual after base.Initialize means false is its value when initialization finishes.
    /// </summary>
    protected override void Initialize()
		{
			base.Initialize();
			Actual.Value = false;
		}
	}
}
