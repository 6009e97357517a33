/*
 * Wraps one record of the IES.F034_VUP entity over the field store inherited from IESDataObject.
 * It holds string, date and bool fields, plus MPVID, MPUSL and MPROF. Those three expose the
 * referenced object held in a field's Value, not the field wrapper. Objects are obtained through
 * the GetInstance overloads, which use the given Apartment or else BaseObject. Initialize sets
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
	public class F034_VUP: IESDataObject, IFederalDictionary
	{
		#region Constant definitions
		/// <summary>
		/// The a-prefixed names key plain fields; the p-prefixed ones key fields whose Value is
		/// another object.
		/// </summary>
		public const string
					aF034VupID = "F034VupID",
					aIDSPMO = "IDSPMO",
          aUIDSPMO = "UIDSPMO",
          aIDADDRESS = "IDADDRESS",
					aDATEBEG = "DATEBEG",
					aDATEEND = "DATEEND",
					aActual = "Actual",
					aHash = "Hash",
					pMPVID = "MPVID",
					pMPUSL = "MPUSL",
					pMPROF = "MPROF",
					pF033Spmo = "F033Spmo",
					pF038Addrmp = "F038Addrmp";
		/// <summary>
		/// _Entity feeds both GetInstance overloads, while the public constructor repeats the
		/// literal, so the two must stay identical.
		/// </summary>
		public const string
		  ObjectDescription = "Справочник видов, услови и профилей МП, оказываемой МО",
		  _Entity = "IES.F034_VUP";
		#endregion
		#region StepDefinitions
		/// <summary>
		/// StepString copies of the same names, typed again as literals, so a rename touches both
		/// lists.
		/// </summary>
		public static readonly StepString
					siaF034VupID = new StepString("F034VupID"),
					siaIDSPMO = new StepString("IDSPMO"),
          siaUIDSPMO = new StepString("UIDSPMO"),
          siaIDADDRESS = new StepString("IDADDRESS"),
					siaDATEBEG = new StepString("DATEBEG"),
					siaDATEEND = new StepString("DATEEND"),
					siaActual = new StepString("Actual"),
					siaHash = new StepString("Hash"),
					sipMPVID = new StepString("MPVID"),
					sipMPUSL = new StepString("MPUSL"),
					sipMPROF = new StepString("MPROF"),
					sipF033Spmo = new StepString("F033Spmo"),
					sipF038Addrmp = new StepString("F038Addrmp");
		#endregion
		#region NestedTypes
		#endregion NestedTypes
		#region Constructors
		public F034_VUP()
			: base("IES.F034_VUP")
		{
		}

		protected F034_VUP(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Builds an object from a description, an apartment and a primary key; KernelGetObject
		/// below uses it.
		/// </summary>
		protected F034_VUP(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

    protected F034_VUP(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

    }

		/// <summary>
		/// Makes the base factory hooks return F034_VUP through the protected constructors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F034_VUP(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F034_VUP(DataName);
		}

		

		#endregion Constructors
        #region Fields

        /// <summary>
        /// Fetched by name and cast on each call; a mismatched field type throws
        /// InvalidCastException.
        /// </summary>
        public GuidField F034VupID { get { return (GuidField)Fields[aF034VupID]; } }
		public StringField IDSPMO { get { return (StringField)Fields[aIDSPMO]; } }
		public StringField UIDSPMO { get { return (StringField)Fields[aUIDSPMO]; } }
		public StringField IDADDRESS { get { return (StringField)Fields[aIDADDRESS]; } }
		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
		public BoolField Actual { get { return (BoolField)Fields[aActual]; } }
		public StringField Hash { get { return (StringField)Fields[aHash]; } }
		/// <summary>
		/// These setters write into the field's Value, so assigning replaces the referenced
		/// V008_MEDICAL_TYPE, V006_MEDICAL_TERMS or V002_PROFILE object. The getters cast that
		/// Value back to the declared type.
		/// </summary>
		public V008_MEDICAL_TYPE MPVID { get { return (V008_MEDICAL_TYPE)Fields[pMPVID].Value; } set { Fields[pMPVID].Value = value; } }
		public V006_MEDICAL_TERMS MPUSL { get { return (V006_MEDICAL_TERMS)Fields[pMPUSL].Value; } set { Fields[pMPUSL].Value = value; } }
		public V002_PROFILE MPROF { get { return (V002_PROFILE)Fields[pMPROF].Value; } set { Fields[pMPROF].Value = value; } }
    #endregion
    #region Factory methods
    /// <summary>
    /// With no arguments this overload wins, creating a new object; passing an apartment sends the
    /// request there instead of to BaseObject.
    /// </summary>
    public static F034_VUP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F034_VUP)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (F034_VUP)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// A boxed bool or any other object argument is treated as a primary key here.
    /// </summary>
    public static F034_VUP GetInstance(Object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F034_VUP)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
      {
        return (F034_VUP)apartment.GetInstance(_Entity, primaryKey);
      }
    }
    #endregion Factory methods

    /// <summary>
    /// The false default for Actual is applied after the base initialization, so it is the value
    /// left in place.
    /// </summary>
    protected override void Initialize()
		{
			base.Initialize();
			Actual.Value = false;
		}
	}
}
