/*
 * Wraps one record of the IES.F035_UMO entity over the field store inherited from IESDataObject.
 * String, date and bool properties return their field objects, looked up by name and cast. IDMO
 * and MCOD instead return and set the object held in a field's Value. Instances come from the
 * GetInstance overloads, through an Apartment if one is given and otherwise through BaseObject.
 * Initialize sets Actual to false.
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
	public class F035_UMO: IESDataObject, IFederalDictionary
	{
		#region Constant definitions
		/// <summary>
		/// a-prefixed names key plain fields and p-prefixed names key object-valued fields. Each
		/// property reads by one of these strings.
		/// </summary>
		public const string
					aF035UmoID = "F035UmoID",
					aOID_MO = "OID_MO",
					aNAM_UMOP = "NAM_UMOP",
					aNAM_UMOK = "NAM_UMOK",
					aINN_U = "INN_U",
					aKPP_U = "KPP_U",
					aNAM_PRO_U = "NAM_PRO_U",
					aOKTMO_U = "OKTMO_U",
					aDATEBEG = "DATEBEG",
					aDATEEND = "DATEEND",
					aActual = "Actual",
					aUIDMO = "UIDMO",
					aHash = "Hash",
					pIDMO = "IDMO",
					pMCOD = "MCOD";
		/// <summary>
		/// GetInstance passes _Entity, while the public constructor repeats the same literal, so
		/// changing one alone would split the two creation paths.
		/// </summary>
		public const string
		  ObjectDescription = "Справочник учредителей МО",
		  _Entity = "IES.F035_UMO";
		#endregion
		#region StepDefinitions
		/// <summary>
		/// StepString forms of the same names, written as separate literals rather than from the
		/// constants.
		/// </summary>
		public static readonly StepString
					siaF035UmoID = new StepString("F035UmoID"),
					siaOID_MO = new StepString("OID_MO"),
					siaNAM_UMOP = new StepString("NAM_UMOP"),
					siaNAM_UMOK = new StepString("NAM_UMOK"),
					siaINN_U = new StepString("INN_U"),
					siaKPP_U = new StepString("KPP_U"),
					siaNAM_PRO_U = new StepString("NAM_PRO_U"),
					siaOKTMO_U = new StepString("OKTMO_U"),
					siaDATEBEG = new StepString("DATEBEG"),
					siaDATEEND = new StepString("DATEEND"),
					siaActual = new StepString("Actual"),
					siaUIDMO = new StepString("UIDMO"),
					siaHash = new StepString("Hash"),
					sipIDMO = new StepString("IDMO"),
					sipMCOD = new StepString("MCOD");
		#endregion
		#region NestedTypes
		#endregion NestedTypes
		#region Constructors
		public F035_UMO()
			: base("IES.F035_UMO")
		{
		}

		protected F035_UMO(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Builds an object from a description, an apartment and a primary key; the first
		/// KernelGetObject override calls it.
		/// </summary>
		protected F035_UMO(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

    protected F035_UMO(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

    }

		/// <summary>
		/// Makes the base factory hooks produce F035_UMO through the protected constructors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F035_UMO(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F035_UMO(DataName);
		}

		

		#endregion Constructors
        #region Fields

        /// <summary>
        /// Each getter looks its field up on every call; a field of another type under that name
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public GuidField F035UmoID { get { return (GuidField)Fields[aF035UmoID]; } }
		public StringField OID_MO { get { return (StringField)Fields[aOID_MO]; } }
		public StringField NAM_UMOP { get { return (StringField)Fields[aNAM_UMOP]; } }
		public StringField NAM_UMOK { get { return (StringField)Fields[aNAM_UMOK]; } }
		public StringField INN_U { get { return (StringField)Fields[aINN_U]; } }
		public StringField KPP_U { get { return (StringField)Fields[aKPP_U]; } }
		public StringField NAM_PRO_U { get { return (StringField)Fields[aNAM_PRO_U]; } }
		public StringField OKTMO_U { get { return (StringField)Fields[aOKTMO_U]; } }
		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
		public BoolField Actual { get { return (BoolField)Fields[aActual]; } }
		public StringField UIDMO { get { return (StringField)Fields[aUIDMO]; } }
		public StringField Hash { get { return (StringField)Fields[aHash]; } }
		/// <summary>
		/// In this class IDMO holds an F031_ERMO object in the field's Value, whereas F032_TRMO has
		/// IDMO as a string field. Assigning replaces the referenced object.
		/// </summary>
		public F031_ERMO IDMO { get { return (F031_ERMO)Fields[pIDMO].Value; } set { Fields[pIDMO].Value = value; } }
		/// <summary>
		/// MCOD follows the same pattern as IDMO, storing and returning an F003_MO through the
		/// field's Value.
		/// </summary>
		public F003_MO MCOD { get { return (F003_MO)Fields[pMCOD].Value; } set { Fields[pMCOD].Value = value; } }
    #endregion
    #region Factory methods
    /// <summary>
    /// The no-argument call resolves here with isNew true; without an apartment the request goes to
    /// BaseObject.
    /// </summary>
    public static F035_UMO GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F035_UMO)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (F035_UMO)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// Non-bool arguments, including a boxed bool, take this overload and are used as the primary
    /// key.
    /// </summary>
    public static F035_UMO GetInstance(Object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (F035_UMO)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
      {
        return (F035_UMO)apartment.GetInstance(_Entity, primaryKey);
      }
    }
    #endregion Factory methods

    /// <summary>
    /// Actual is set only after base.Initialize returns, so the false default is the value that
    /// remains.
    /// </summary>
    protected override void Initialize()
		{
			base.Initialize();
			Actual.Value = false;
		}
	}
}
