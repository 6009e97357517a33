/*
 * Represents a record stored under "IES.KSG" as a typed view over the fields of its IESDataObject
 * base. Value accessors cast fields looked up by name constants, and parent properties read and
 * write entity references. Kslps and KsgCrits expose child lists. Static GetInstance overloads
 * create or load instances through the base or through a supplied Apartment. Initialize extends
 * the base setup by setting the three Boolean flags to false, so a new record starts with known
 * flag values.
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
	/// Сведения о КСГ
	/// </summary>
	[Serializable]
	public class KSG : IESDataObject
	{
		#region Init
		/// <summary>
		/// The public constructor ties the object to _Entity, which is "IES.KSG".
		/// </summary>
		public KSG() : base(_Entity) { }
		protected KSG(string DataName) : base(DataName) { }
		protected KSG(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected KSG(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// These overrides make the base produce KSG objects. The parameterless overload keeps the
		/// current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new KSG(od, apartment, pkValue);
		protected override BaseObject KernelGetObject() => new KSG(DataName);
		#endregion

		#region Properties
		/// <summary>
		/// Every accessor looks the field up by its constant on each call. A field stored under
		/// that name with another type makes the cast throw.
		/// </summary>
		public GuidField KsgID => (GuidField)Fields[aKsgID];
		public BoolField KSG_PG => (BoolField)Fields[aKSG_PG];
		public BoolField SL_K => (BoolField)Fields[aSL_K];
		public DecimalField IT_SL => (DecimalField)Fields[aIT_SL];
		public StringField N_KSG => (StringField)Fields[aN_KSG];
		public IntField VER_KSG => (IntField)Fields[aVER_KSG];
		public DecimalField KOEF_Z => (DecimalField)Fields[aKOEF_Z];
		public DecimalField KOEF_UP => (DecimalField)Fields[aKOEF_UP];
		public DecimalField BZTSZ => (DecimalField)Fields[aBZTSZ];
		public DecimalField KOEF_D => (DecimalField)Fields[aKOEF_D];
		public DecimalField KOEF_U => (DecimalField)Fields[aKOEF_U];
		public StringField GR => (StringField)Fields[aGR];
		public DecimalField K_ZP => (DecimalField)Fields[aK_ZP];
		public BoolField NOT_ONK_SL => (BoolField)Fields[aNOT_ONK_SL];
		public DecimalField KOEF_PR => (DecimalField)Fields[aKOEF_PR];
		#endregion

		#region Module Property
		/// <summary>
		/// These constants are shared by the accessors and the StepStrings, so a name changed here
		/// changes both together.
		/// </summary>
		public const string aKsgID = "KsgID", aKSG_PG = "KSG_PG", aSL_K = "SL_K", aIT_SL = "IT_SL", aN_KSG = "N_KSG", aVER_KSG = "VER_KSG", aKOEF_Z = "KOEF_Z", aKOEF_UP = "KOEF_UP", aBZTSZ = "BZTSZ", aKOEF_D = "KOEF_D", aKOEF_U = "KOEF_U", aGR = "GR", aK_ZP = "K_ZP", aNOT_ONK_SL = "NOT_ONK_SL", aKOEF_PR = "KOEF_PR";
		#endregion

		#region Parent Property
		/// <summary>
		/// Each getter casts the field's Value, so a null Value yields null and a value of another
		/// type throws. Each setter writes the given object as is.
		/// </summary>
		public SCHET_SLUCH SchetSluch { get => (SCHET_SLUCH)Fields[pSchetSluch].Value; set => Fields[pSchetSluch].Value = value; }
		public V026_KPG N_KPG { get => (V026_KPG)Fields[pN_KPG].Value; set => Fields[pN_KPG].Value = value; }
		public V024_DOP_KR DKK2 { get => (V024_DOP_KR)Fields[pDKK2].Value; set => Fields[pDKK2].Value = value; }
		public V024_DOP_KR DKK1 { get => (V024_DOP_KR)Fields[pDKK1].Value; set => Fields[pDKK1].Value = value; }
		public V042_ABORT_SL_PAY_REASON PR_PR { get => (V042_ABORT_SL_PAY_REASON)Fields[pPR_PR].Value; set => Fields[pPR_PR].Value = value; }
		#endregion
		
		#region Parent Property Module
		/// <summary>
		/// The list holds six names, but only five have typed properties. V023Ksg is reached only
		/// by name, through Fields or sipV023Ksg.
		/// </summary>
		public const string pSchetSluch = "SchetSluch", pN_KPG = "N_KPG", pDKK2 = "DKK2", pDKK1 = "DKK1", pV023Ksg = "V023Ksg", pPR_PR = "PR_PR";
		#endregion

		#region Children
		/// <summary>
		/// Both child collections are fetched by name and cast to ChildList on each access.
		/// </summary>
		public ChildList Kslps => (ChildList)Fields[cKslps];
		public ChildList KsgCrits => (ChildList)Fields[cKsgCrits];
		#endregion

		#region Module Children
		public const string cKslps = "Kslps", cKsgCrits = "KsgCrits";
		#endregion

		#region SQL Info
		public const string _Entity = "IES.KSG";
		public const string ObjectDescription = "Сведения о КСГ";
		#endregion

		#region Factory
		/// <summary>
		/// When apartment is null, the object comes from the inherited static GetInstance;
		/// otherwise the apartment creates it. isNew is true unless stated.
		/// </summary>
		public static KSG GetInstance(bool isNew = true, Apartment apartment = null) => apartment == null ? (KSG)GetInstance(_Entity, isNew) : (KSG)apartment.GetInstance(_Entity, isNew);
		/// <summary>
		/// Uses the same routing as above, but loads by primary key. The key is passed as object to
		/// the chosen GetInstance.
		/// </summary>
		public static KSG GetInstance(object primaryKey, Apartment apartment = null) => apartment == null ? (KSG)GetInstance(_Entity, primaryKey) : (KSG)apartment.GetInstance(_Entity, primaryKey);
		#endregion

		#region Expression
		/// <summary>
		/// Each StepString wraps one name constant, so expressions and accessors use the same field
		/// names.
		/// </summary>
		public static readonly StepString siaKsgID = new StepString(aKsgID);
		public static readonly StepString siaKSG_PG = new StepString(aKSG_PG);
		public static readonly StepString siaSL_K = new StepString(aSL_K);
		public static readonly StepString siaIT_SL = new StepString(aIT_SL);
		public static readonly StepString siaN_KSG = new StepString(aN_KSG);
		public static readonly StepString siaVER_KSG = new StepString(aVER_KSG);
		public static readonly StepString siaKOEF_Z = new StepString(aKOEF_Z);
		public static readonly StepString siaKOEF_UP = new StepString(aKOEF_UP);
		public static readonly StepString siaBZTSZ = new StepString(aBZTSZ);
		public static readonly StepString siaKOEF_D = new StepString(aKOEF_D);
		public static readonly StepString siaKOEF_U = new StepString(aKOEF_U);
		public static readonly StepString siaGR = new StepString(aGR);
		public static readonly StepString siaK_ZP = new StepString(aK_ZP);
		public static readonly StepString siaNOT_ONK_SL = new StepString(aNOT_ONK_SL);
		public static readonly StepString siaKOEF_PR = new StepString(aKOEF_PR);
		#endregion

		#region Step Parent
		// Parent
		public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
		public static readonly StepString sipN_KPG = new StepString(pN_KPG);
		public static readonly StepString sipDKK2 = new StepString(pDKK2);
		public static readonly StepString sipDKK1 = new StepString(pDKK1);
		public static readonly StepString sipV023Ksg = new StepString(pV023Ksg);
		public static readonly StepString sipPR_PR = new StepString(pPR_PR);
		#endregion

		#region Step Child
		// Children
		public static readonly StepString sicKslps = new StepString(cKslps);
		public static readonly StepString sicKsgCrits = new StepString(cKsgCrits);
		#endregion

		/// <summary>
		/// The base setup runs first, and the three flags are set after it, so they end up false
		/// whatever the base left in them. All other fields keep their state from the base.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			KSG_PG.Value = false;
			SL_K.Value = false;
			NOT_ONK_SL.Value = false;
		}
	}
}
