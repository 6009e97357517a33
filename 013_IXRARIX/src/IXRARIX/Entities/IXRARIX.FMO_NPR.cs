/*
 * Represents a referral record stored under the entity name "IES.FMO_NPR" as a typed view over the
 * field collection of its IESDataObject base. Each value property looks up a field by one of the
 * name constants and casts it to a typed field. Parent properties read and write the Value of a
 * field that holds another entity, and FmoDss exposes a child list. Static GetInstance overloads
 * create or load an instance through the base class or through a given Apartment, and the
 * StepString fields wrap the same name constants for use in expressions.
 */
using GEst.Attributes;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Сведения о направлении в ФМО
	/// </summary>
	[Serializable]
	public class FMO_NPR : IESDataObject
	{
		#region Init
		/// <summary>
		/// The public constructor binds the object to _Entity, so a plain new FMO_NPR() refers to
		/// "IES.FMO_NPR".
		/// </summary>
		public FMO_NPR() : base(_Entity) { }
		protected FMO_NPR(string DataName) : base(DataName) { }
		protected FMO_NPR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Deserialization of this [Serializable] type goes through this constructor, which passes
		/// the SerializationInfo on to the base.
		/// </summary>
		protected FMO_NPR(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Overriding both KernelGetObject methods makes the base create FMO_NPR instances rather
		/// than its own type. The parameterless overload reuses the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new FMO_NPR(od, apartment, pkValue);
		protected override BaseObject KernelGetObject() => new FMO_NPR(DataName);
		#endregion

		#region Properties
		/// <summary>
		/// Each accessor indexes Fields by its name constant on every call. If the field stored
		/// under that name has a different type, the cast throws InvalidCastException.
		/// </summary>
		public GuidField FmoNprID => (GuidField)Fields[aFmoNprID];
		public StringField TAL_NUM => (StringField)Fields[aTAL_NUM];
		public DateTimeField TAL_D => (DateTimeField)Fields[aTAL_D];
		public StringField IDNPR_MIS => (StringField)Fields[aIDNPR_MIS];
		public StringField IDNPR => (StringField)Fields[aIDNPR];
		public StringField DS1 => (StringField)Fields[aDS1];
		public IntField GR_HMP => (IntField)Fields[aGR_HMP];
		public StringField PODR => (StringField)Fields[aPODR];
		public StringField PODR_NAME => (StringField)Fields[aPODR_NAME];
		public DateTimeField TAL_P => (DateTimeField)Fields[aTAL_P];
		#endregion

		#region Module Property
		/// <summary>
		/// These constants are the only place the field names are spelled out. The accessors above
		/// and the StepStrings below both use them, so changing one constant changes every lookup
		/// together.
		/// </summary>
		public const string aFmoNprID = "FmoNprID", aTAL_NUM = "TAL_NUM", aTAL_D = "TAL_D", aIDNPR_MIS = "IDNPR_MIS", aIDNPR = "IDNPR", aDS1 = "DS1", aGR_HMP = "GR_HMP", aPODR = "PODR", aPODR_NAME = "PODR_NAME", aTAL_P = "TAL_P";
		#endregion

		#region Parent Property
		/// <summary>
		/// Each parent getter casts the field's Value. A null Value comes back as null, and a value
		/// of another entity type throws on the cast. Setters store the given object unchanged.
		/// </summary>
		public F003_MO NPR_MO { get => (F003_MO)Fields[pNPR_MO].Value; set => Fields[pNPR_MO].Value = value; }
		public FMO_POVOD POVOD { get => (FMO_POVOD)Fields[pPOVOD].Value; set => Fields[pPOVOD].Value = value; }
		public V006_MEDICAL_TERMS USL_OK { get => (V006_MEDICAL_TERMS)Fields[pUSL_OK].Value; set => Fields[pUSL_OK].Value = value; }
		public V008_MEDICAL_TYPE VIDPOM { get => (V008_MEDICAL_TYPE)Fields[pVIDPOM].Value; set => Fields[pVIDPOM].Value = value; }
		public V014_MEDICAL_FORM FOR_POM { get => (V014_MEDICAL_FORM)Fields[pFOR_POM].Value; set => Fields[pFOR_POM].Value = value; }
		public V002_PROFILE PROFIL { get => (V002_PROFILE)Fields[pPROFIL].Value; set => Fields[pPROFIL].Value = value; }
		public V018_VMP_TYPE VID_HMP { get => (V018_VMP_TYPE)Fields[pVID_HMP].Value; set => Fields[pVID_HMP].Value = value; }
		public FMO_RESH_HMP RESH_HMP { get => (FMO_RESH_HMP)Fields[pRESH_HMP].Value; set => Fields[pRESH_HMP].Value = value; }
		public FMO_RESH_SMP RESH { get => (FMO_RESH_SMP)Fields[pRESH].Value; set => Fields[pRESH].Value = value; }
		public V020_BED_PROFILE PROFIL_K { get => (V020_BED_PROFILE)Fields[pPROFIL_K].Value; set => Fields[pPROFIL_K].Value = value; }
		public SCHET_ZAP SchetZap { get => (SCHET_ZAP)Fields[pSchetZap].Value; set => Fields[pSchetZap].Value = value; }
		#endregion
		
		#region Parent Property Module
		public const string pNPR_MO = "NPR_MO", pPOVOD = "POVOD", pUSL_OK = "USL_OK", pVIDPOM = "VIDPOM", pFOR_POM = "FOR_POM", pPROFIL = "PROFIL", pVID_HMP = "VID_HMP", pRESH_HMP = "RESH_HMP", pRESH = "RESH", pPROFIL_K = "PROFIL_K", pSchetZap = "SchetZap";
		#endregion

		#region Children
		/// <summary>
		/// Returns the field stored under "FmoDss", cast to ChildList, which holds the child
		/// records of this referral.
		/// </summary>
		public ChildList FmoDss => (ChildList)Fields[cFmoDss];
		#endregion

		#region Module Children
		public const string cFmoDss = "FmoDss";
		#endregion

		#region SQL Info
		public const string _Entity = "IES.FMO_NPR";
		public const string ObjectDescription = "Сведения о направлении в ФМО";
		#endregion

		#region Factory
		/// <summary>
		/// Without an apartment, the inherited static GetInstance is used; otherwise the apartment
		/// creates the object. isNew defaults to true, so a bare call requests a new object.
		/// </summary>
		public static FMO_NPR GetInstance(bool isNew = true, Apartment apartment = null) => apartment == null ? (FMO_NPR)GetInstance(_Entity, isNew) : (FMO_NPR)apartment.GetInstance(_Entity, isNew);
		/// <summary>
		/// Uses the same apartment routing as the overload above, but loads by primary key. The key
		/// is typed as object, so any check on it is left to the GetInstance that is called.
		/// </summary>
		public static FMO_NPR GetInstance(object primaryKey, Apartment apartment = null) => apartment == null ? (FMO_NPR)GetInstance(_Entity, primaryKey) : (FMO_NPR)apartment.GetInstance(_Entity, primaryKey);
		#endregion

		#region Expression
		/// <summary>
		/// Each StepString wraps one name constant, so an expression names a field with the same
		/// string its accessor uses.
		/// </summary>
		public static readonly StepString siaFmoNprID = new StepString(aFmoNprID);
		public static readonly StepString siaTAL_NUM = new StepString(aTAL_NUM);
		public static readonly StepString siaTAL_D = new StepString(aTAL_D);
		public static readonly StepString siaIDNPR_MIS = new StepString(aIDNPR_MIS);
		public static readonly StepString siaIDNPR = new StepString(aIDNPR);
		public static readonly StepString siaDS1 = new StepString(aDS1);
		public static readonly StepString siaGR_HMP = new StepString(aGR_HMP);
		public static readonly StepString siaPODR = new StepString(aPODR);
		public static readonly StepString siaPODR_NAME = new StepString(aPODR_NAME);
		public static readonly StepString siaTAL_P = new StepString(aTAL_P);
		#endregion

		#region Step Parent
		// Parent
		public static readonly StepString sipNPR_MO = new StepString(pNPR_MO);
		/// <summary>
		/// The parent step strings follow the same pattern for all eleven parent links, beginning
		/// with NPR_MO on the line above.
		/// </summary>
		public static readonly StepString sipPOVOD = new StepString(pPOVOD);
		public static readonly StepString sipUSL_OK = new StepString(pUSL_OK);
		public static readonly StepString sipVIDPOM = new StepString(pVIDPOM);
		public static readonly StepString sipFOR_POM = new StepString(pFOR_POM);
		public static readonly StepString sipPROFIL = new StepString(pPROFIL);
		public static readonly StepString sipVID_HMP = new StepString(pVID_HMP);
		public static readonly StepString sipRESH_HMP = new StepString(pRESH_HMP);
		public static readonly StepString sipRESH = new StepString(pRESH);
		public static readonly StepString sipPROFIL_K = new StepString(pPROFIL_K);
		public static readonly StepString sipSchetZap = new StepString(pSchetZap);
		#endregion

		#region Step Child
		// Children
		public static readonly StepString sicFmoDss = new StepString(cFmoDss);
		#endregion
	}
}
