/*
 * Declares seven persistent entity classes on IESDataObject, all built on one pattern: a public
 * constructor hands the class's _Entity name to the base, protected constructors serve cloning,
 * keyed loading and deserialization, and KernelGetObject overrides return the concrete class.
 * Typed properties read the base Fields collection by string constants declared at the bottom of
 * each class. Static GetInstance overloads either go through BaseObject or through a
 * caller-supplied Apartment. SCHET_USL_ONK_LEK_PR, SCHET_USL_ONK_LEK_PR_DATE and
 * SCHET_USL_ONK_LEK_PR_INJ also strip the delete and new commands, and the last two link back to
 * SCHET_USL_ONK_LEK_PR through a SchetUslOnkLekPr reference.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;


using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	#region SCHET_USL_MED_DEV

	/// <summary>
	/// Entity with a Guid key, a date, two string fields and one reference to SCHET_USL; it adds no
	/// behaviour beyond the shared pattern.
	/// </summary>
	[Serializable]
	public class SCHET_USL_MED_DEV : IESDataObject
	{
		/// <summary>
		/// The _Entity constant is the only name given to the base here, and the same constant
		/// feeds both GetInstance overloads, so changing it changes the name used on every creation
		/// path of this class at once.
		/// </summary>
		public SCHET_USL_MED_DEV() : base(_Entity)
		{

		}

		/// <summary>
		/// Used by the parameterless KernelGetObject to build a fresh object carrying the same data
		/// name as an existing one.
		/// </summary>
		protected SCHET_USL_MED_DEV(string DataName) : base(DataName)
		{
			
		}

		/// <summary>
		/// Reached from KernelGetObject(od, apartment, pkValue); it only forwards the description,
		/// apartment and key to the base.
		/// </summary>
		protected SCHET_USL_MED_DEV(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
			
		}

		/// <summary>
		/// Deserialization constructor in the standard ISerializable shape; it forwards everything
		/// to the base and restores nothing itself.
		/// </summary>
		protected SCHET_USL_MED_DEV(SerializationInfo info, StreamingContext context): base(info, context)
		{
			
		}

		/// <summary>
		/// Returns this class rather than a plain BaseObject, so any object the base produces
		/// through this hook can be cast to SCHET_USL_MED_DEV.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_USL_MED_DEV(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Only DataName is passed on; field values of the current object are not handed to the new
		/// one in this code.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_USL_MED_DEV(this.DataName);
		}
		
		/// <summary>
		/// Each typed accessor looks up Fields by its a-prefixed constant and casts the entry; if
		/// the field stored under that name is of another type, the cast throws
		/// InvalidCastException when the property is read.
		/// </summary>
		public GuidField SchetUslMedDevID => (GuidField) Fields[aSchetUslMedDevID];
		
		public DateTimeField DATE_MED => (DateTimeField) Fields[aDATE_MED];
		
		public StringField CODE_MEDDEV => (StringField) Fields[aCODE_MEDDEV];
		
		public StringField NUMBER_SER => (StringField) Fields[aNUMBER_SER];
		
		/// <summary>
		/// Reference properties work on the field's Value rather than the field object, so reading
		/// an unset link gives null and assigning null clears it.
		/// </summary>
		public SCHET_USL SchetUsl { get => (SCHET_USL)Fields[pSchetUsl].Value; set => Fields[pSchetUsl].Value = value; }
		
		/// <summary>
		/// Without an apartment the call goes to the static BaseObject.GetInstance, otherwise to
		/// the given apartment; for example GetInstance() becomes
		/// BaseObject.GetInstance("IES.SCHET_USL_MED_DEV", true).
		/// </summary>
		public static SCHET_USL_MED_DEV GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_MED_DEV)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (SCHET_USL_MED_DEV)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Overload for loading by key; GetInstance(true) still binds to the bool overload because
		/// bool is an exact match, while a Guid or any other key value is boxed to object and lands
		/// here.
		/// </summary>
		public static SCHET_USL_MED_DEV GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_MED_DEV)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (SCHET_USL_MED_DEV)apartment.GetInstance(_Entity, primaryKey);
		}
		#region constants
		/// <summary>
		/// a-prefixed constants are the keys into Fields for plain attributes; their text must
		/// match the field names the base holds, since the properties above index by them.
		/// </summary>
		public const string aSchetUslMedDevID = "SchetUslMedDevID";
		public const string aDATE_MED = "DATE_MED";
		public const string aCODE_MEDDEV = "CODE_MEDDEV";
		public const string aNUMBER_SER = "NUMBER_SER";
		
		/// <summary>
		/// p-prefixed constants key reference fields whose Value is another entity.
		/// </summary>
		public const string pSchetUsl = "SchetUsl";
		
		/// <summary>
		/// Human-readable caption for the entity; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Сведения о медицинских изделиях, имплантируемых в организм человека";
		/// <summary>
		/// Entity name passed to the base and to both GetInstance paths.
		/// </summary>
		public const string _Entity = "IES.SCHET_USL_MED_DEV";
		
		/// <summary>
		/// StepString copies of the same names, kept with identical text to the string constants
		/// above them.
		/// </summary>
		public static readonly StepString siaSchetUslMedDevID = new StepString("SchetUslMedDevID");
		public static readonly StepString siaDATE_MED = new StepString("DATE_MED");
		public static readonly StepString siaCODE_MEDDEV = new StepString("CODE_MEDDEV");
		public static readonly StepString siaNUMBER_SER = new StepString("NUMBER_SER");
		
		public static readonly StepString sipSchetUsl = new StepString("SchetUsl");
		
		#endregion

	}

	#endregion // SchetUslMedDev

	#region SCHET_USL_ONK_LEK_PR
	/// <summary>
	/// Entity with a Guid key, a decimal DOSE_INJ, four references and two child lists; it also
	/// hides the delete and new commands.
	/// </summary>
	[Serializable]
	public class SCHET_USL_ONK_LEK_PR : IESDataObject
	{
		public SCHET_USL_ONK_LEK_PR() : base(_Entity)
		{

		}

		protected SCHET_USL_ONK_LEK_PR(string DataName) : base(DataName)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR(SerializationInfo info, StreamingContext context): base(info, context)
		{
			
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_USL_ONK_LEK_PR(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_USL_ONK_LEK_PR(this.DataName);
		}
		
		public GuidField SchetUslOnkLekPrID => (GuidField) Fields[aSchetUslOnkLekPrID];
		
		public DecimalField DOSE_INJ => (DecimalField) Fields[aDOSE_INJ];
		
		/// <summary>
		/// The REGNUM link is typed as N020_ONK_LEKP, so the cast in the getter assumes the stored
		/// Value is of that class.
		/// </summary>
		public N020_ONK_LEKP REGNUM { get => (N020_ONK_LEKP)Fields[pREGNUM].Value; set => Fields[pREGNUM].Value = value; }
		
		public SCHET_USL_ONK SchetUslOnk { get => (SCHET_USL_ONK)Fields[pSchetUslOnk].Value; set => Fields[pSchetUslOnk].Value = value; }
		
		public V024_DOP_KR V024DopKr { get => (V024_DOP_KR)Fields[pV024DopKr].Value; set => Fields[pV024DopKr].Value = value; }
		
		/// <summary>
		/// REGNUM_DOP follows the same getter and setter pattern as REGNUM but is typed as
		/// N021_ONK_LPSH.
		/// </summary>
		public N021_ONK_LPSH REGNUM_DOP { get => (N021_ONK_LPSH)Fields[pREGNUM_DOP].Value; set => Fields[pREGNUM_DOP].Value = value; }
		
		/// <summary>
		/// Child lists are exposed get-only as ChildList casts of the field itself, so callers
		/// change their contents through the list object rather than by replacing it.
		/// </summary>
		public ChildList SchetUslOnkLekPrDates => (ChildList) Fields[cSchetUslOnkLekPrDates];
		
		public ChildList SchetUslOnkLekPrInjs => (ChildList) Fields[cSchetUslOnkLekPrInjs];
		
		public static SCHET_USL_ONK_LEK_PR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (SCHET_USL_ONK_LEK_PR)apartment.GetInstance(_Entity, isNew);
		}
		
		public static SCHET_USL_ONK_LEK_PR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (SCHET_USL_ONK_LEK_PR)apartment.GetInstance(_Entity, primaryKey);
		}

        /// <summary>
        /// The base runs first so the collection already holds whatever it defines, and only then
        /// are the delete and new commands removed; reversing the order would let the base add them
        /// back after removal.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
            collection.RemoveByName(BaseObject.NewObjectCommandName);
        }
        #region constants
        public const string aSchetUslOnkLekPrID = "SchetUslOnkLekPrID";
		public const string aDOSE_INJ = "DOSE_INJ";
		
		public const string pREGNUM = "REGNUM";
		public const string pSchetUslOnk = "SchetUslOnk";
		public const string pV024DopKr = "V024DopKr";
		public const string pREGNUM_DOP = "REGNUM_DOP";
		
		/// <summary>
		/// c-prefixed constants key child-list fields, kept apart from the a and p groups.
		/// </summary>
		public const string cSchetUslOnkLekPrDates = "SchetUslOnkLekPrDates";
		public const string cSchetUslOnkLekPrInjs = "SchetUslOnkLekPrInjs";
		
		/// <summary>
		/// Caption only; the class code does not read it.
		/// </summary>
		public const string ObjectDescription = "Сведения о введенном противоопухолевом лекарственном препарате";
		public const string _Entity = "IES.SCHET_USL_ONK_LEK_PR";
		
		public static readonly StepString siaSchetUslOnkLekPrID = new StepString("SchetUslOnkLekPrID");
		public static readonly StepString siaDOSE_INJ = new StepString("DOSE_INJ");
		
		public static readonly StepString sipREGNUM = new StepString("REGNUM");
		public static readonly StepString sipSchetUslOnk = new StepString("SchetUslOnk");
		public static readonly StepString sipV024DopKr = new StepString("V024DopKr");
		public static readonly StepString sipREGNUM_DOP = new StepString("REGNUM_DOP");
		
		/// <summary>
		/// StepString copies of the child-list names.
		/// </summary>
		public static readonly StepString sicSchetUslOnkLekPrDates = new StepString("SchetUslOnkLekPrDates");
		public static readonly StepString sicSchetUslOnkLekPrInjs = new StepString("SchetUslOnkLekPrInjs");
		
		#endregion

	}

	#endregion // SchetUslOnkLekPr

	#region SCHET_USL_ONK_LEK_PR_DATE
	/// <summary>
	/// Entity holding one DATE_INJ value and a reference back to SCHET_USL_ONK_LEK_PR; like its
	/// parent it hides delete and new.
	/// </summary>
	[Serializable]
	public class SCHET_USL_ONK_LEK_PR_DATE : IESDataObject
	{
		public SCHET_USL_ONK_LEK_PR_DATE() : base(_Entity)
		{

		}

		protected SCHET_USL_ONK_LEK_PR_DATE(string DataName) : base(DataName)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR_DATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR_DATE(SerializationInfo info, StreamingContext context): base(info, context)
		{
			
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_USL_ONK_LEK_PR_DATE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_USL_ONK_LEK_PR_DATE(this.DataName);
		}
		
		public GuidField SchetUslOnkLekPrDateID => (GuidField) Fields[aSchetUslOnkLekPrDateID];
		
		public DateTimeField DATE_INJ => (DateTimeField) Fields[aDATE_INJ];
		
		/// <summary>
		/// Link back to the owning SCHET_USL_ONK_LEK_PR, read and written through the field's
		/// Value.
		/// </summary>
		public SCHET_USL_ONK_LEK_PR SchetUslOnkLekPr { get => (SCHET_USL_ONK_LEK_PR)Fields[pSchetUslOnkLekPr].Value; set => Fields[pSchetUslOnkLekPr].Value = value; }
		
		public static SCHET_USL_ONK_LEK_PR_DATE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR_DATE)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (SCHET_USL_ONK_LEK_PR_DATE)apartment.GetInstance(_Entity, isNew);
		}
		
		public static SCHET_USL_ONK_LEK_PR_DATE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR_DATE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (SCHET_USL_ONK_LEK_PR_DATE)apartment.GetInstance(_Entity, primaryKey);
		}

        /// <summary>
        /// Same command trimming as in SCHET_USL_ONK_LEK_PR: base first, then removal of the delete
        /// and new commands by name.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
            collection.RemoveByName(BaseObject.NewObjectCommandName);
        }
        #region constants
        /// <summary>
        /// Key and date names; aDATE_INJ has the same text as the constant of that name in
        /// SCHET_USL_ONK_LEK_PR_INJ, but each class declares its own copy.
        /// </summary>
        public const string aSchetUslOnkLekPrDateID = "SchetUslOnkLekPrDateID";
		public const string aDATE_INJ = "DATE_INJ";
		
		public const string pSchetUslOnkLekPr = "SchetUslOnkLekPr";
		
		public const string ObjectDescription = "Даты введения лекарственного препарата";
		public const string _Entity = "IES.SCHET_USL_ONK_LEK_PR_DATE";
		
		public static readonly StepString siaSchetUslOnkLekPrDateID = new StepString("SchetUslOnkLekPrDateID");
		public static readonly StepString siaDATE_INJ = new StepString("DATE_INJ");
		
		public static readonly StepString sipSchetUslOnkLekPr = new StepString("SchetUslOnkLekPr");
		
		#endregion

	}

	#endregion // SchetUslOnkLekPrDate

	#region SCHET_USL_ONK_LEK_PR_INJ
	/// <summary>
	/// Entity with five decimal amounts, a date, a choice field and a reference back to
	/// SCHET_USL_ONK_LEK_PR; it also hides delete and new.
	/// </summary>
	[Serializable]
	public class SCHET_USL_ONK_LEK_PR_INJ : IESDataObject
	{

		/// <summary>
		/// Nested static class of integer constants named after their values, 0 and 1, placed
		/// beside the RED_INJ choice field so code that compares that field can use names instead
		/// of bare literals.
		/// </summary>
		public static class _RED_INJ
		{
			
			public const int _0 = 0;
			public const int _1 = 1;
			
		}

		public SCHET_USL_ONK_LEK_PR_INJ() : base(_Entity)
		{

		}

		protected SCHET_USL_ONK_LEK_PR_INJ(string DataName) : base(DataName)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR_INJ(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
			
		}

		protected SCHET_USL_ONK_LEK_PR_INJ(SerializationInfo info, StreamingContext context): base(info, context)
		{
			
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_USL_ONK_LEK_PR_INJ(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_USL_ONK_LEK_PR_INJ(this.DataName);
		}
		
		public GuidField SchetUslOnkLekPrInjID => (GuidField) Fields[aSchetUslOnkLekPrInjID];
		
		/// <summary>
		/// S_INJ, KV_INJ, KIZ_INJ, SV_INJ and SIZ_INJ are all DecimalField and are only exposed
		/// here; no arithmetic between them happens in this class.
		/// </summary>
		public DecimalField S_INJ => (DecimalField) Fields[aS_INJ];
		
		public DateTimeField DATE_INJ => (DateTimeField) Fields[aDATE_INJ];
		
		public DecimalField KV_INJ => (DecimalField) Fields[aKV_INJ];
		
		public DecimalField KIZ_INJ => (DecimalField) Fields[aKIZ_INJ];
		
		public DecimalField SV_INJ => (DecimalField) Fields[aSV_INJ];
		
		public DecimalField SIZ_INJ => (DecimalField) Fields[aSIZ_INJ];
		
		/// <summary>
		/// The choice field is keyed by the ch-prefixed constant, not an a-prefixed one, so a
		/// lookup by "RED_INJ" must use chRED_INJ.
		/// </summary>
		public ChoiceField RED_INJ => (ChoiceField) Fields[chRED_INJ];
		
		/// <summary>
		/// Link back to SCHET_USL_ONK_LEK_PR, the same reference that SCHET_USL_ONK_LEK_PR_DATE
		/// declares.
		/// </summary>
		public SCHET_USL_ONK_LEK_PR SchetUslOnkLekPr { get => (SCHET_USL_ONK_LEK_PR)Fields[pSchetUslOnkLekPr].Value; set => Fields[pSchetUslOnkLekPr].Value = value; }
		
		public static SCHET_USL_ONK_LEK_PR_INJ GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR_INJ)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (SCHET_USL_ONK_LEK_PR_INJ)apartment.GetInstance(_Entity, isNew);
		}
		
		public static SCHET_USL_ONK_LEK_PR_INJ GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_USL_ONK_LEK_PR_INJ)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (SCHET_USL_ONK_LEK_PR_INJ)apartment.GetInstance(_Entity, primaryKey);
		}

        /// <summary>
        /// Base commands are built first, then delete and new are removed, the same sequence used
        /// by the other two SCHET_USL_ONK_LEK_PR entities.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
            collection.RemoveByName(BaseObject.NewObjectCommandName);
        }
        #region constants
        public const string aSchetUslOnkLekPrInjID = "SchetUslOnkLekPrInjID";
		public const string aS_INJ = "S_INJ";
		public const string aDATE_INJ = "DATE_INJ";
		public const string aKV_INJ = "KV_INJ";
		public const string aKIZ_INJ = "KIZ_INJ";
		public const string aSV_INJ = "SV_INJ";
		public const string aSIZ_INJ = "SIZ_INJ";
		
		/// <summary>
		/// ch-prefixed constants key choice fields.
		/// </summary>
		public const string chRED_INJ = "RED_INJ";
		
		public const string pSchetUslOnkLekPr = "SchetUslOnkLekPr";
		
		public const string ObjectDescription = "Сведения о введениях противоопухолевого лекарственного препарата";
		public const string _Entity = "IES.SCHET_USL_ONK_LEK_PR_INJ";
		
		public static readonly StepString siaSchetUslOnkLekPrInjID = new StepString("SchetUslOnkLekPrInjID");
		public static readonly StepString siaS_INJ = new StepString("S_INJ");
		public static readonly StepString siaDATE_INJ = new StepString("DATE_INJ");
		public static readonly StepString siaKV_INJ = new StepString("KV_INJ");
		public static readonly StepString siaKIZ_INJ = new StepString("KIZ_INJ");
		public static readonly StepString siaSV_INJ = new StepString("SV_INJ");
		public static readonly StepString siaSIZ_INJ = new StepString("SIZ_INJ");
		
		/// <summary>
		/// StepString copy of the choice field name, prefixed sich to match chRED_INJ.
		/// </summary>
		public static readonly StepString sichRED_INJ = new StepString("RED_INJ");
		
		public static readonly StepString sipSchetUslOnkLekPr = new StepString("SchetUslOnkLekPr");
		
		#endregion

	}

	#endregion // SchetUslOnkLekPrInj

	#region TARIFF_KOEF_DATA
	/// <summary>
	/// Entity with a Guid key, a decimal KOEF, a string KOEF_TYPE and two separate references, one
	/// to SCHET_SLUCH and one to SCHET_USL.
	/// </summary>
	[Serializable]
	public class TARIFF_KOEF_DATA : IESDataObject
	{
		public TARIFF_KOEF_DATA() : base(_Entity)
		{

		}
        protected TARIFF_KOEF_DATA(string DataName) : base(DataName)
        {
			
        }

        protected TARIFF_KOEF_DATA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
			
        }

        protected TARIFF_KOEF_DATA(SerializationInfo info, StreamingContext context): base(info, context)
        {
			
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new TARIFF_KOEF_DATA(od, apartment, pkValue);
        }
		
		protected override BaseObject KernelGetObject()
		{
			return new TARIFF_KOEF_DATA(this.DataName);
		}
		
		public GuidField TariffKoefDataID => (GuidField) Fields[aTariffKoefDataID];
		
		/// <summary>
		/// KOEF is a DecimalField and KOEF_TYPE a free StringField; this class places no limit on
		/// which type strings are stored.
		/// </summary>
		public DecimalField KOEF => (DecimalField) Fields[aKOEF];
		
		public StringField KOEF_TYPE => (StringField) Fields[aKOEF_TYPE];
		
		/// <summary>
		/// Both links are independent fields, so this class does not require either one to be set
		/// or prevent both being set.
		/// </summary>
		public SCHET_SLUCH SchetSluch { get => (SCHET_SLUCH)Fields[pSchetSluch].Value; set => Fields[pSchetSluch].Value = value; }
		
		public SCHET_USL SchetUsl { get => (SCHET_USL)Fields[pSchetUsl].Value; set => Fields[pSchetUsl].Value = value; }
		
		public static TARIFF_KOEF_DATA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (TARIFF_KOEF_DATA)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (TARIFF_KOEF_DATA)apartment.GetInstance(_Entity, isNew);
		}
		
		public static TARIFF_KOEF_DATA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (TARIFF_KOEF_DATA)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (TARIFF_KOEF_DATA)apartment.GetInstance(_Entity, primaryKey);
		}
		#region constants
		public const string aTariffKoefDataID = "TariffKoefDataID";
		public const string aKOEF = "KOEF";
		public const string aKOEF_TYPE = "KOEF_TYPE";
		
		/// <summary>
		/// One p-prefixed constant per reference, each matching a property name above.
		/// </summary>
		public const string pSchetSluch = "SchetSluch";
		public const string pSchetUsl = "SchetUsl";
		
		public const string ObjectDescription = "Тарификационные коэффициенты";
		public const string _Entity = "IES.TARIFF_KOEF_DATA";
		
		public static readonly StepString siaTariffKoefDataID = new StepString("TariffKoefDataID");
		public static readonly StepString siaKOEF = new StepString("KOEF");
		public static readonly StepString siaKOEF_TYPE = new StepString("KOEF_TYPE");
		
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		public static readonly StepString sipSchetUsl = new StepString("SchetUsl");
		
		#endregion

	}

	#endregion // TariffKoefData

	#region TOOTH
	/// <summary>
	/// Entity with a Guid key, an integer NumberTooth, a deletion date, a string Code, an integer
	/// CODE_MO and references to PEOPLE and SCHET_SLUCH.
	/// </summary>
	[Serializable]
	public class TOOTH : IESDataObject
	{
		public TOOTH() : base(_Entity)
		{

		}
        protected TOOTH(string DataName) : base(DataName)
        {
			
        }

        protected TOOTH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
			
        }

        protected TOOTH(SerializationInfo info, StreamingContext context): base(info, context)
        {
			
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new TOOTH(od, apartment, pkValue);
        }
		
		protected override BaseObject KernelGetObject()
		{
			return new TOOTH(this.DataName);
		}
		
		public GuidField ToothID => (GuidField) Fields[aToothID];
		
		/// <summary>
		/// NumberTooth is an IntField; this class does not restrict its range.
		/// </summary>
		public IntField NumberTooth => (IntField) Fields[aNumberTooth];
		
		/// <summary>
		/// DateDelete is an ordinary DateTimeField; nothing in this class filters objects by it.
		/// </summary>
		public DateTimeField DateDelete => (DateTimeField) Fields[aDateDelete];
		
		public StringField Code => (StringField) Fields[aCode];
		
		public IntField CODE_MO => (IntField) Fields[aCODE_MO];
		
		/// <summary>
		/// The PEOPLE and SCHET_SLUCH links use the same Value-based getter and setter as every
		/// other reference in this file.
		/// </summary>
		public PEOPLE People { get => (PEOPLE)Fields[pPeople].Value; set => Fields[pPeople].Value = value; }
		
		public SCHET_SLUCH SchetSluch { get => (SCHET_SLUCH)Fields[pSchetSluch].Value; set => Fields[pSchetSluch].Value = value; }
		
		public static TOOTH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (TOOTH)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (TOOTH)apartment.GetInstance(_Entity, isNew);
		}
		
		public static TOOTH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (TOOTH)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (TOOTH)apartment.GetInstance(_Entity, primaryKey);
		}
		#region constants
		/// <summary>
		/// Five attribute keys; each must match a property above for its Fields lookup to resolve.
		/// </summary>
		public const string aToothID = "ToothID";
		public const string aNumberTooth = "NumberTooth";
		public const string aDateDelete = "DateDelete";
		public const string aCode = "Code";
		public const string aCODE_MO = "CODE_MO";
		
		public const string pPeople = "People";
		public const string pSchetSluch = "SchetSluch";
		
		public const string ObjectDescription = "Зубная формула (схема Виола)";
		public const string _Entity = "IES.TOOTH";
		
		public static readonly StepString siaToothID = new StepString("ToothID");
		public static readonly StepString siaNumberTooth = new StepString("NumberTooth");
		public static readonly StepString siaDateDelete = new StepString("DateDelete");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaCODE_MO = new StepString("CODE_MO");
		
		public static readonly StepString sipPeople = new StepString("People");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		
		#endregion

	}

	#endregion // Tooth

	#region ATRIBUTE_COPY_LEXEM

	/// <summary>
	/// Entity with a Guid key, two string fields pairing an attribute path with a value, and a
	/// reference to MTR_SCHET_OUT_COPY_TEMPLATE; it keeps the default commands.
	/// </summary>
	[Serializable]
	public class ATRIBUTE_COPY_LEXEM : IESDataObject
	{
		public ATRIBUTE_COPY_LEXEM() : base(_Entity)
		{

		}

		protected ATRIBUTE_COPY_LEXEM(string DataName) : base(DataName)
		{
			
		}

		protected ATRIBUTE_COPY_LEXEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
			
		}

		protected ATRIBUTE_COPY_LEXEM(SerializationInfo info, StreamingContext context): base(info, context)
		{
			
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ATRIBUTE_COPY_LEXEM(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new ATRIBUTE_COPY_LEXEM(this.DataName);
		}
		
		public GuidField AtributeCopyLexemID => (GuidField) Fields[aAtributeCopyLexemID];
		
        /// <summary>
        /// Путь до переносимого атрибута
        /// </summary>
		public StringField CopyAttributePath => (StringField) Fields[aCopyAttributePath];
		
		/// <summary>
		/// String stored next to CopyAttributePath on the same object; the class does not read or
		/// check either one.
		/// </summary>
		public StringField ValueLexem => (StringField) Fields[aValueLexem];
		
		/// <summary>
		/// Reference to the owning MTR_SCHET_OUT_COPY_TEMPLATE, stored in the field keyed by
		/// pMtrSchetOutCopyTemplate.
		/// </summary>
		public MTR_SCHET_OUT_COPY_TEMPLATE MtrSchetOutCopyTemplate { get => (MTR_SCHET_OUT_COPY_TEMPLATE)Fields[pMtrSchetOutCopyTemplate].Value; set => Fields[pMtrSchetOutCopyTemplate].Value = value; }
		
		public static ATRIBUTE_COPY_LEXEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (ATRIBUTE_COPY_LEXEM)BaseObject.GetInstance(_Entity, isNew);
			}
			else return (ATRIBUTE_COPY_LEXEM)apartment.GetInstance(_Entity, isNew);
		}
		
		public static ATRIBUTE_COPY_LEXEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (ATRIBUTE_COPY_LEXEM)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else return (ATRIBUTE_COPY_LEXEM)apartment.GetInstance(_Entity, primaryKey);
		}

		#region constants
		/// <summary>
		/// Constant text must stay exactly as written, since the Fields lookups above index by
		/// these strings.
		/// </summary>
		public const string aAtributeCopyLexemID = "AtributeCopyLexemID";
		public const string aCopyAttributePath = "CopyAttributePath";
		public const string aValueLexem = "ValueLexem";
		
		public const string pMtrSchetOutCopyTemplate = "MtrSchetOutCopyTemplate";
		
		/// <summary>
		/// Caption only; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Cущность настройки переноса атрибутов при раскассированнии";
		public const string _Entity = "IES.ATRIBUTE_COPY_LEXEM";
		
		public static readonly StepString siaAtributeCopyLexemID = new StepString("AtributeCopyLexemID");
		public static readonly StepString siaCopyAttributePath = new StepString("CopyAttributePath");
		public static readonly StepString siaValueLexem = new StepString("ValueLexem");
		
		/// <summary>
		/// StepString copy of the template reference name, matching pMtrSchetOutCopyTemplate.
		/// </summary>
		public static readonly StepString sipMtrSchetOutCopyTemplate = new StepString("MtrSchetOutCopyTemplate");
		
		#endregion

	}

	#endregion // AtributeCopyLexem
}
