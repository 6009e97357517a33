/*
 * Wraps one record of the IES.F032_TRMO entity as typed accessors over the generic field store
 * inherited from IESDataObject. Each property looks its field up in the inherited Fields
 * collection by one of the string constants below. MCOD is the exception: it reads and writes the
 * field's Value as an F003_MO. Instances come from the static GetInstance overloads, which go
 * through a given Apartment or, failing that, through BaseObject. Initialize then sets Actual to
 * false.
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
	public class F032_TRMO: IESDataObject, IFederalDictionary
	{
		#region Constant definitions
		/// <summary>
		/// Field names used as keys into the inherited Fields collection; changing a value here
		/// changes which stored field the matching property reads.
		/// </summary>
		public const string
					aF032TrmoID = "F032TrmoID",
					aUIDMO = "UIDMO",
					aIDMO = "IDMO",
					aOKTMO_P = "OKTMO_P",
					aSUBJ = "SUBJ",
					aD_BEGIN = "D_BEGIN",
					aD_END = "D_END",
					aNAME_E = "NAME_E",
					aDATEBEG = "DATEBEG",
					aDATEEND = "DATEEND",
					aD_BEGIN_OMS = "D_BEGIN_OMS",
					aVID_MO = "VID_MO",
					aOID_MO = "OID_MO",
					aNAM_MOP = "NAM_MOP",
					aNAM_MOK = "NAM_MOK",
					aINN = "INN",
					aKPP = "KPP",
					aOGRN = "OGRN",
					aJURADDRESS_INDEX = "JURADDRESS_INDEX",
					aJURADDRESS_ADDRESS = "JURADDRESS_ADDRESS",
					aGAR_ADDRESS = "GAR_ADDRESS",
					aOKFS = "OKFS",
					aVEDPRI = "VEDPRI",
					aPHONE = "PHONE",
					aFAX = "FAX",
					aEMAIL = "EMAIL",
          aOID_SPMO = "OID_SPMO",
					aActual = "Actual",
					aHash = "Hash",
					aPARENT_IDMO = "PARENT_IDMO",
					aPARENT_UIDMO = "PARENT_UIDMO",
					chOSP = "OSP",
					pMCOD = "MCOD";
		/// <summary>
		/// Both GetInstance overloads pass _Entity, while the public constructor repeats the same
		/// text as a literal, so editing one without the other would let the two ways of creating
		/// an object name different entities.
		/// </summary>
		public const string
		  ObjectDescription = "F032 Реестр медицинских организаций, осуществляющих деятельность в сфере ОМС",
		  _Entity = "IES.F032_TRMO";
		#endregion
		#region StepDefinitions
		/// <summary>
		/// StepString objects for the same field names, written as literals rather than taken from
		/// the constants above, so renaming a field means changing both lists.
		/// </summary>
		public static readonly StepString
					siaF032TrmoID = new StepString("F032TrmoID"),
					siaUIDMO = new StepString("UIDMO"),
					siaIDMO = new StepString("IDMO"),
					siaOKTMO_P = new StepString("OKTMO_P"),
					siaSUBJ = new StepString("SUBJ"),
					siaD_BEGIN = new StepString("D_BEGIN"),
					siaD_END = new StepString("D_END"),
					siaNAME_E = new StepString("NAME_E"),
					siaDATEBEG = new StepString("DATEBEG"),
					siaDATEEND = new StepString("DATEEND"),
					siaD_BEGIN_OMS = new StepString("D_BEGIN_OMS"),
					siaVID_MO = new StepString("VID_MO"),
					siaOID_MO = new StepString("OID_MO"),
					siaNAM_MOP = new StepString("NAM_MOP"),
					siaNAM_MOK = new StepString("NAM_MOK"),
					siaINN = new StepString("INN"),
					siaKPP = new StepString("KPP"),
					siaOGRN = new StepString("OGRN"),
					siaJURADDRESS_INDEX = new StepString("JURADDRESS_INDEX"),
					siaJURADDRESS_ADDRESS = new StepString("JURADDRESS_ADDRESS"),
					siaGAR_ADDRESS = new StepString("GAR_ADDRESS"),
					siaOKFS = new StepString("OKFS"),
					siaVEDPRI = new StepString("VEDPRI"),
					siaPHONE = new StepString("PHONE"),
					siaFAX = new StepString("FAX"),
          siaEMAIL = new StepString("EMAIL"),
          siaOID_SPMO = new StepString("OID_SPMO"),
					siaActual = new StepString("Actual"),
					siaHash = new StepString("Hash"),
					siaPARENT_IDMO = new StepString("PARENT_IDMO"),
					siaPARENT_UIDMO = new StepString("PARENT_UIDMO"),
					sichOSP = new StepString("OSP"),
					sipMCOD = new StepString("MCOD");
		#endregion
		#region NestedTypes
		/// <summary>
		/// Two integer constants, 0 and 1, grouped so callers write _OSP._0 and _OSP._1 instead of
		/// bare numbers.
		/// </summary>
		public static class _OSP
		{
			public const int
						_0 = 0,
						_1 = 1;
		}
		#endregion NestedTypes
		#region Constructors
		public F032_TRMO()
			: base("IES.F032_TRMO")
		{
		}

		protected F032_TRMO(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Builds an object from a description, an apartment and a primary key value;
		/// KernelGetObject below calls it.
		/// </summary>
		protected F032_TRMO(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

    /// <summary>
    /// Deserialization constructor; the body is empty, so whatever is restored comes from the base
    /// constructor.
    /// </summary>
    protected F032_TRMO(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

    }

		/// <summary>
		/// Overrides of the base object factories that return F032_TRMO rather than a base type,
		/// each by calling the matching protected constructor.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F032_TRMO(od, apartment, pkValue);
		}

		/// <summary>
		/// Reuses this object's DataName, so the new object carries the same data name.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F032_TRMO(DataName);
		}

		

		#endregion Constructors

    
        #region Fields

        /// <summary>
        /// Each accessor fetches its field by name on every call and casts it; if the stored field
        /// has another type, the cast throws InvalidCastException.
        /// </summary>
        public GuidField F032TrmoID { get { return (GuidField)Fields[aF032TrmoID]; } }
		public StringField UIDMO { get { return (StringField)Fields[aUIDMO]; } }
		public StringField IDMO { get { return (StringField)Fields[aIDMO]; } }
		public StringField OKTMO_P { get { return (StringField)Fields[aOKTMO_P]; } }
		public StringField SUBJ { get { return (StringField)Fields[aSUBJ]; } }
		public DateTimeField D_BEGIN { get { return (DateTimeField)Fields[aD_BEGIN]; } }
		public DateTimeField D_END { get { return (DateTimeField)Fields[aD_END]; } }
		public StringField NAME_E { get { return (StringField)Fields[aNAME_E]; } }
		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
		public DateTimeField D_BEGIN_OMS { get { return (DateTimeField)Fields[aD_BEGIN_OMS]; } }
		public StringField VID_MO { get { return (StringField)Fields[aVID_MO]; } }
		public StringField OID_MO { get { return (StringField)Fields[aOID_MO]; } }
		public StringField NAM_MOP { get { return (StringField)Fields[aNAM_MOP]; } }
		public StringField NAM_MOK { get { return (StringField)Fields[aNAM_MOK]; } }
		public StringField INN { get { return (StringField)Fields[aINN]; } }
		public StringField KPP { get { return (StringField)Fields[aKPP]; } }
		public StringField OGRN { get { return (StringField)Fields[aOGRN]; } }
		public StringField JURADDRESS_INDEX { get { return (StringField)Fields[aJURADDRESS_INDEX]; } }
		public StringField JURADDRESS_ADDRESS { get { return (StringField)Fields[aJURADDRESS_ADDRESS]; } }
		public StringField GAR_ADDRESS { get { return (StringField)Fields[aGAR_ADDRESS]; } }
		public StringField OKFS { get { return (StringField)Fields[aOKFS]; } }
		public StringField VEDPRI { get { return (StringField)Fields[aVEDPRI]; } }
		public StringField PHONE { get { return (StringField)Fields[aPHONE]; } }
    public StringField FAX { get { return (StringField)Fields[aFAX]; } }
    public StringField EMAIL { get { return (StringField)Fields[aEMAIL]; } }
    public StringField OID_SPMO { get { return (StringField)Fields[aOID_SPMO]; } }
    public BoolField Actual { get { return (BoolField)Fields[aActual]; } }
		public StringField Hash { get { return (StringField)Fields[aHash]; } }
		public StringField PARENT_IDMO { get { return (StringField)Fields[aPARENT_IDMO]; } }
		public StringField PARENT_UIDMO { get { return (StringField)Fields[aPARENT_UIDMO]; } }
		/// <summary>
		/// OSP is keyed by chOSP, not an a-prefixed name, and returns the ChoiceField itself.
		/// </summary>
		public ChoiceField OSP { get { return (ChoiceField)Fields[chOSP]; } }
		/// <summary>
		/// Unlike the field accessors, MCOD gets and sets the field's Value cast to F003_MO, so
		/// assigning here replaces the referenced object held in the MCOD field.
		/// </summary>
		public F003_MO MCOD { get { return (F003_MO)Fields[pMCOD].Value; } set { Fields[pMCOD].Value = value; } }

    #endregion
    #region Factory methods
    /// <summary>
    /// A call with no arguments or a bool literal resolves to this overload, since the other one
    /// requires a primary key. GetInstance() therefore asks for a new object, because isNew
    /// defaults to true. A null apartment sends the request to BaseObject; otherwise it goes to
    /// that apartment.
    /// </summary>
    public static F032_TRMO GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F032_TRMO)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (F032_TRMO)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// A bool boxed as object resolves here, not to the isNew overload, and is passed on as a
    /// primary key.
    /// </summary>
    public static F032_TRMO GetInstance(Object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F032_TRMO)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
      {
        return (F032_TRMO)apartment.GetInstance(_Entity, primaryKey);
      }
    }
    #endregion Factory methods

    /// <summary>
    /// Actual is assigned after base.Initialize, so false is its value when initialization ends,
    /// whatever the base step set.
    /// </summary>
    protected override void Initialize()
		{
			base.Initialize();
			Actual.Value = false;
		}
	}
}
