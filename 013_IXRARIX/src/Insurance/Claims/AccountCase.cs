/*
 * Defines the persisted billing case bound to the IXRARIX.SCHET_SLUCH definition. It exposes that
 * record's columns, references and child collections as typed properties over the base Fields
 * store. It also computes several read-only fields on demand: the first sum, the day span, joined
 * diagnosis codes and a cached payment list. For colouring, BuildValidation declares the related
 * columns a context needs, and ResolveColor reads those same columns to choose a colour. Static
 * FieldName keys are built once in the static constructor and are used for path lookups and
 * GetValue reads.
 */
using System;
using System.Collections;
using System.Linq;
using App.InsurancePolicy;
using App.Specialties;
using App.VmpTypes;
using ArchiveRules;
using Billing.SchetLpu;
using Billing6;
using ColoredRecords;
using Columns;
using Common.Data;
using Data2;
using DateValues;
using Diagnoses;
using Domain;
using EntityCollections;
using EntityModels;
using FieldContexts;
using FieldNames;
using FlagValues;
using Ixrarix.BedProfiles;
using Ixrarix.CZab;
using Ixrarix.Kpc;
using Ixrarix.MedSpecs;
using Ixrarix.ModPacs;
using IxrarixKsg;
using IxrarixMedicalTerms;
using IxrarixMedicalType;
using IxrarixResult;
using IxrarixRfSluch;
using Insurance.Persons;
using InsuranceClaimsExport;
using KeyAttributes;
using Medical.Billing;
using Medical.Expertise;
using MedicalBilling;
using MedicalBilling.ActItems;
using MedicalExpertiseErrorModel;
using MedicalForms;
using MoneyValues;
using Outcomes;
using Parameters;
using PaymentCases;
using Payments2;
using Profiles;
using Reporting.Oncology;
using SchetSluch;
using Specialities;
using TextValues;
using Types;
using Validation;
using ValidationResults;
using VmpMethodModel;

namespace Insurance.Claims
{
	/// <summary>
	/// Об оказанных медицинских услугах_ случай
	/// </summary>
	[Serializable]
	public class AccountCase : PersistentObjectBase
	{
		/// <summary>
		/// Column keys shared by all instances, assigned in the static constructor. They are used
		/// both as path segments in BuildValidation and the ItemsA–ItemsF getters, and as direct
		/// keys for GetValue/GetString. The strings must match the definition's column names
		/// exactly, including mixed casing such as "DS2asString".
		/// </summary>
		public static readonly FieldName schetSluchIdName;
		public static readonly FieldName idCaseName;
		public static readonly FieldName nHistoryName;
		public static readonly FieldName date1Name;
		public static readonly FieldName date2Name;
		public static readonly FieldName ds0Name;
		public static readonly FieldName ds1Name;
		public static readonly FieldName ds2Name;
		public static readonly FieldName codeMes1Name;
		public static readonly FieldName codeMes2Name;
		public static readonly FieldName edColName;
		public static readonly FieldName tarifName;
		public static readonly FieldName sumvName;
		public static readonly FieldName sumpName;
		public static readonly FieldName sankMekName;
		public static readonly FieldName sankMeeName;
		public static readonly FieldName sankEkmpName;
		public static readonly FieldName comentslName;
		public static readonly FieldName lpuName;
		public static readonly FieldName ourPriceName;
		public static readonly FieldName vnovMName;
		public static readonly FieldName sankItName;
		public static readonly FieldName reabName;
		public static readonly FieldName slIdName;
		public static readonly FieldName kdName;
		public static readonly FieldName versSpecName;
		public static readonly FieldName talDName;
		public static readonly FieldName dsOnkName;
		public static readonly FieldName isDeleteName;
		public static readonly FieldName sankMekPovtName;
		public static readonly FieldName isToExpertiseName;
		public static readonly FieldName holdDateName;
		public static readonly FieldName ourTarifCommentName;
		public static readonly FieldName weiName;
		public static readonly FieldName detName;
		public static readonly FieldName oplataName;
		public static readonly FieldName extrName;
		public static readonly FieldName correctedName;
		public static readonly FieldName dnName;
		public static readonly FieldName uslOkName;
		public static readonly FieldName vidpomName;
		public static readonly FieldName profilName;
		public static readonly FieldName rsltName;
		public static readonly FieldName ishodName;
		public static readonly FieldName prvsName;
		public static readonly FieldName idspName;
		public static readonly FieldName schetZapName;
		public static readonly FieldName schetSluchMainName;
		public static readonly FieldName mesName;
		public static readonly FieldName mkbName;
		public static readonly FieldName prvs2Name;
		public static readonly FieldName forPomName;
		public static readonly FieldName vidHmpName;
		public static readonly FieldName metodHmpName;
		public static readonly FieldName v019VmpMethodPrevName;
		public static readonly FieldName v018VmpTypePrevName;
		public static readonly FieldName peopleName;
		public static readonly FieldName pCelName;
		public static readonly FieldName prvs3Name;
		public static readonly FieldName schetSluchAccomplishedName;
		public static readonly FieldName profilKName;
		public static readonly FieldName cZabName;
		public static readonly FieldName mtrSchetLpuName;
		public static readonly FieldName v022ModpacName;
		public static readonly FieldName schetActItemName;
		public static readonly FieldName schetSluchCorrectName;
		public static readonly FieldName rfSluchName;
		public static readonly FieldName schetSluchPayName;
		public static readonly FieldName ksgKpgName;
		public static readonly FieldName schetSluchOnkName;
		public static readonly FieldName schetUslsName;
		public static readonly FieldName schetSluchsName;
		public static readonly FieldName schetSluchSumsName;
		public static readonly FieldName refreasonsName;
		public static readonly FieldName schetSluchDssName;
		public static readonly FieldName schetSluchSanksName;
		public static readonly FieldName schetSluchSumvpartsName;
		public static readonly FieldName smoBankSchetSluchsName;
		public static readonly FieldName schetItemFaktsName;
		public static readonly FieldName schetItemLinksName;
		public static readonly FieldName schetSluchNazsName;
		public static readonly FieldName tariffKoefDatasName;
		public static readonly FieldName schetSluchConssName;
		public static readonly FieldName medicalErrorsName;
		public static readonly FieldName schetUslNaprsName;
		public static readonly FieldName medicalRequestSubitemsName;
		public static readonly FieldName medicalExpertiseErrorsName;
		public static readonly FieldName oncologySluchsName;
		public static readonly FieldName schetSluchLekPrsName;
		public static readonly FieldName paymentsSluchsName;
		public static readonly FieldName dateSpanName;
		public static readonly FieldName ds2AsStringName;
		public static readonly FieldName ds3AsStringName;
		public static readonly FieldName schetSluchSumName;

		/// <summary>
		/// Per-instance lock object taken in ReadField. Every constructor assigns it, including the
		/// deserialization one, so a deserialized instance also has a lock to take.
		/// </summary>
		private object syncRoot;
		/// <summary>
		/// Holds the PaymentsSluchs collection filled on the first read. Later reads copy from it
		/// instead of walking SchetSluchAccomplished.CasePayments again, so it reflects the
		/// payments present at that first read.
		/// </summary>
		private EntityCollection paymentsCache;
		/// <summary>
		/// Plain in-memory reference kept outside the Fields store, so it is only as set through
		/// OwnerRef on this instance.
		/// </summary>
		private InsurancePolicyRecord ownerRef;

		/// <summary>
		/// The public constructor binds the entity to the IXRARIX.SCHET_SLUCH definition, the same
		/// name Load and LoadFrom use.
		/// </summary>
		public AccountCase() :
				base("IXRARIX.SCHET_SLUCH")
		{
			syncRoot = new object();
		}

		protected AccountCase(string DataName)
			: base(DataName)
		{
			syncRoot = new object();
		}

		/// <summary>
		/// Used by CreateEntity when the base materializes an instance for a definition, session
		/// and primary-key value.
		/// </summary>
		protected AccountCase(
			ObjectDefinition od,
			Session apartment,
			object pkValue)
			: base(od, apartment, pkValue)
		{
			syncRoot = new object();
		}

		/// <summary>
		/// Serialization constructor; syncRoot is recreated here as well as in the other
		/// constructors.
		/// </summary>
		protected AccountCase(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			syncRoot = new object();
		}

		/// <summary>
		/// Factory hook that makes the base build AccountCase objects for this definition, so casts
		/// to AccountCase in Load, LoadFrom and the SchetSluchMain/SchetSluchCorrect getters
		/// succeed.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object ap)
		{
			return new AccountCase(f, s, ap);
		}

		/// <summary>
		/// Returns a fresh instance with the same data name; this method itself copies no field
		/// values.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new AccountCase(DataName);
		}

		/// <summary>
		/// Идентификатор случая учета
		/// </summary>
		public IdValue SchetSluchID
		{
			// Scalar properties return the typed field object from Fields, not its raw value, so
			// callers check IsNull/Value on the result. A field stored under another type would
			// make the cast throw.
			get { return (IdValue)Fields["SchetSluchID"]; }
		}

		public TextValue NHistory
		{
			get { return (TextValue)Fields["NHISTORY"]; }
		}

		/// <summary>
		/// Дата начала
		/// </summary>
		public DateValue Date1
		{
			get { return (DateValue)Fields["DATE_1"]; }
		}

		/// <summary>
		/// Дата окончания
		/// </summary>
		public DateValue Date2
		{
			get { return (DateValue)Fields["DATE_2"]; }
		}

		public TextValue Ds0
		{
			get { return (TextValue)Fields["DS0"]; }
		}

		public TextValue Ds1
		{
			get { return (TextValue)Fields["DS1"]; }
		}

		public TextValue Ds2
		{
			get { return (TextValue)Fields["DS2"]; }
		}

		public TextValue CodeMes1
		{
			get { return (TextValue)Fields["CODE_MES1"]; }
		}

		public TextValue CodeMes2
		{
			get { return (TextValue)Fields["CODE_MES2"]; }
		}

		public MoneyValue EdCol
		{
			get { return (MoneyValue)Fields["ED_COL"]; }
		}

		public MoneyValue Tarif
		{
			get { return (MoneyValue)Fields["TARIF"]; }
		}

		public MoneyValue Sumv
		{
			get { return (MoneyValue)Fields["SUMV"]; }
		}

		public MoneyValue Sump
		{
			get { return (MoneyValue)Fields["SUMP"]; }
		}

		/// <summary>
		/// Размер санкции через МЭК
		/// </summary>
		public MoneyValue SankMek
		{
			get { return (MoneyValue)Fields["SANK_MEK"]; }
		}

		public MoneyValue SankMee
		{
			get { return (MoneyValue)Fields["SANK_MEE"]; }
		}

		/// <summary>
		/// Размер санкции через ЭКМП
		/// </summary>
		public MoneyValue SankEkmp
		{
			get { return (MoneyValue)Fields["SANK_EKMP"]; }
		}

		public TextValue Comentsl
		{
			get { return (TextValue)Fields["COMENTSL"]; }
		}

		public MoneyValue OurPrice
		{
			get { return (MoneyValue)Fields["OurPrice"]; }
		}

		/// <summary>
		/// Размер санкции
		/// </summary>
		public MoneyValue SankIt
		{
			get { return (MoneyValue)Fields["SANK_IT"]; }
		}

		/// <summary>
		/// Признак реабилитации
		/// </summary>
		public CodeValues.CodeValue Reab
		{
			get { return (CodeValues.CodeValue)Fields["REAB"]; }
		}

		public TextValue SlId
		{
			get { return (TextValue)Fields["SL_ID"]; }
		}

		public CodeValues.CodeValue Kd
		{
			get { return (CodeValues.CodeValue)Fields["KD"]; }
		}

		public TextValue VersSpec
		{
			get { return (TextValue)Fields["VERS_SPEC"]; }
		}

		public DateValue TalD
		{
			get { return (DateValue)Fields["TAL_D"]; }
		}

		public CodeValues.CodeValue DsOnk
		{
			get { return (CodeValues.CodeValue)Fields["DS_ONK"]; }
		}

		public FlagValue IsDelete
		{
			get { return (FlagValue)Fields["IsDelete"]; }
		}

		public MoneyValue SankMekPovt
		{
			get { return (MoneyValue)Fields["SANK_MEK_POVT"]; }
		}

		public FlagValue IsToExpertise
		{
			get { return (FlagValue)Fields["IsToExpertise"]; }
		}

		public DateValue HoldDate
		{
			get { return (DateValue)Fields["HoldDate"]; }
		}

		public TextValue OurTarifComment
		{
			get { return (TextValue)Fields["OurTarifComment"]; }
		}

		public MoneyValue Wei
		{
			get { return (MoneyValue)Fields["WEI"]; }
		}

		public NumericCodes.CodeValue Det
		{
			get { return (NumericCodes.CodeValue)Fields["DET"]; }
		}

		public NumericCodes.CodeValue Oplata
		{
			get { return (NumericCodes.CodeValue)Fields["OPLATA"]; }
		}

		public NumericCodes.CodeValue Extr
		{
			get { return (NumericCodes.CodeValue)Fields["EXTR"]; }
		}

		public NumericCodes.CodeValue Corrected
		{
			get { return (NumericCodes.CodeValue)Fields["Corrected"]; }
		}

		public NumericCodes.CodeValue Dn
		{
			get { return (NumericCodes.CodeValue)Fields["DN"]; }
		}

		/// <summary>
		/// Профиль
		/// </summary>
		public Profile Profil
		{
			// Reference properties differ from scalar ones: they read and write through the
			// field's Value, giving the related entity itself.
			get { return (Profile)Fields["PROFIL"].Value; }
			set { Fields["PROFIL"].Value = value; }
		}

		/// <summary>
		/// Специальность
		/// </summary>
		public Speciality Prvs
		{
			get { return (Speciality)Fields["PRVS"].Value; }
			set { Fields["PRVS"].Value = value; }
		}

		public InvoiceRecord SchetZap
		{
			get { return (InvoiceRecord)Fields["SchetZap"].Value; }
			set { Fields["SchetZap"].Value = value; }
		}

		public AccountCase SchetSluchMain
		{
			get { return (AccountCase)Fields["SchetSluchMain"].Value; }
			set { Fields["SchetSluchMain"].Value = value; }
		}

		public MedicalSpecialty Prvs2
		{
			get { return (MedicalSpecialty)Fields["PRVS2"].Value; }
			set { Fields["PRVS2"].Value = value; }
		}

		/// <summary>
		/// Вид высокотехнологичной медицинской помощи
		/// </summary>
		public VmpType VidHmp
		{
			get { return (VmpType)Fields["VID_HMP"].Value; }
			set { Fields["VID_HMP"].Value = value; }
		}

		/// <summary>
		/// Метод высокотехнологичной медицинской помощи
		/// </summary>
		public VmpMethod MetodHmp
		{
			get { return (VmpMethod)Fields["METOD_HMP"].Value; }
			set { Fields["METOD_HMP"].Value = value; }
		}

		/// <summary>
		/// Человек
		/// </summary>
		public Person People
		{
			get { return (Person)Fields["People"].Value; }
			set { Fields["People"].Value = value; }
		}

		/// <summary>
		/// Цель посещения
		/// </summary>
		public KpcRecord PCel
		{
			get { return (KpcRecord)Fields["P_CEL"].Value; }
			set { Fields["P_CEL"].Value = value; }
		}

		/// <summary>
		/// Специальность медицинского работника, оказавшего медицинскую услугу
		/// </summary>
		public MedSpec Prvs3
		{
			get { return (MedSpec)Fields["PRVS3"].Value; }
			set { Fields["PRVS3"].Value = value; }
		}

		public AccomplishedCaseInvoice SchetSluchAccomplished
		{
			get { return (AccomplishedCaseInvoice)Fields["SchetSluchAccomplished"].Value; }
			set { Fields["SchetSluchAccomplished"].Value = value; }
		}

		/// <summary>
		/// Профиль койки
		/// </summary>
		public BedProfile ProfilK
		{
			get { return (BedProfile)Fields["PROFIL_K"].Value; }
			set { Fields["PROFIL_K"].Value = value; }
		}

		public ZabRecord CZab
		{
			get { return (ZabRecord)Fields["C_ZAB"].Value; }
			set { Fields["C_ZAB"].Value = value; }
		}

		public MtrSchetLpu MtrSchetLpu
		{
			get { return (MtrSchetLpu)Fields["MtrSchetLpu"].Value; }
			set { Fields["MtrSchetLpu"].Value = value; }
		}

		public ModPac V022Modpac
		{
			get { return (ModPac)Fields["V022Modpac"].Value; }
			set { Fields["V022Modpac"].Value = value; }
		}

		public ActItem SchetActItem
		{
			get { return (ActItem)Fields["SchetActItem"].Value; }
			set { Fields["SchetActItem"].Value = value; }
		}

		public AccountCase SchetSluchCorrect
		{
			get { return (AccountCase)Fields["SchetSluchCorrect"].Value; }
			set { Fields["SchetSluchCorrect"].Value = value; }
		}

		public RfSluchRecord RfSluch
		{
			get { return (RfSluchRecord)Fields["RfSluch"].Value; }
			set { Fields["RfSluch"].Value = value; }
		}

		public CasePayment SchetSluchPay
		{
			get { return (CasePayment)Fields["SchetSluchPay"].Value; }
			set { Fields["SchetSluchPay"].Value = value; }
		}

		/// <summary>
		/// Дополнительные признаки для расчета КСГ и КПГ.
		/// </summary>
		public KsgRecord KsgKpg
		{
			get { return (KsgRecord)Fields["KsgKpg"].Value; }
			set { Fields["KsgKpg"].Value = value; }
		}

		/// <summary>
		/// Сведения о случае оказания медицинской помощи, онкологического заболевания
		/// </summary>
		public OncologyCase SchetSluchOnk
		{
			get { return (OncologyCase)Fields["SchetSluchOnk"].Value; }
			set { Fields["SchetSluchOnk"].Value = value; }
		}

		/// <summary>
		/// Услуги учета
		/// </summary>
		public EntityCollection SchetUsls
		{
			// Child collections are returned as the field object itself, so callers enumerate or
			// change the live collection held by this entity.
			get { return (EntityCollection)Fields["SchetUsls"]; }
		}

		/// <summary>
		/// Случаи учета
		/// </summary>
		public EntityCollection SchetSluchs
		{
			get { return (EntityCollection)Fields["SchetSluchs"]; }
		}

		/// <summary>
		/// Суммы учета
		/// </summary>
		public EntityCollection SchetSluchSums
		{
			get { return (EntityCollection)Fields["SchetSluchSums"]; }
		}

		public EntityCollection Refreasons
		{
			get { return (EntityCollection)Fields["Refreasons"]; }
		}

		public EntityCollection SchetSluchDss
		{
			get { return (EntityCollection)Fields["SchetSluchDss"]; }
		}

		public EntityCollection SchetSluchSanks
		{
			get { return (EntityCollection)Fields["SchetSluchSanks"]; }
		}

		public EntityCollection SchetSluchSumvparts
		{
			get { return (EntityCollection)Fields["SchetSluchSumvparts"]; }
		}

		public EntityCollection SmoBankSchetSluchs
		{
			get { return (EntityCollection)Fields["SmoBankSchetSluchs"]; }
		}

		public EntityCollection SchetItemFakts
		{
			get { return (EntityCollection)Fields["SchetItemFakts"]; }
		}

		public EntityCollection SchetItemLinks
		{
			get { return (EntityCollection)Fields["SchetItemLinks"]; }
		}

		public EntityCollection SchetSluchNazs
		{
			get { return (EntityCollection)Fields["SchetSluchNazs"]; }
		}

		public EntityCollection TariffKoefDatas
		{
			get { return (EntityCollection)Fields["TariffKoefDatas"]; }
		}

		public EntityCollection SchetSluchConss
		{
			get { return (EntityCollection)Fields["SchetSluchConss"]; }
		}

		public EntityCollection MedicalErrors
		{
			get { return (EntityCollection)Fields["MedicalErrors"]; }
		}

		public EntityCollection SchetUslNaprs
		{
			get { return (EntityCollection)Fields["SchetUslNaprs"]; }
		}

		public EntityCollection MedicalRequestSubitems
		{
			get { return (EntityCollection)Fields["MedicalRequestSubitems"]; }
		}

		public EntityCollection MedicalExpertiseErrors
		{
			get { return (EntityCollection)Fields["MedicalExpertiseErrors"]; }
		}

		public EntityCollection OncologySluchs
		{
			get { return (EntityCollection)Fields["OncologySluchs"]; }
		}

		public EntityCollection SchetSluchLekPrs
		{
			get { return (EntityCollection)Fields["SchetSluchLekPrs"]; }
		}

		/// <summary>
		/// Creates a new case of this definition, passing f through unchanged. With no session it
		/// uses the base static Create; otherwise the given session's Create.
		/// </summary>
		public static AccountCase Load(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (AccountCase)Create("IXRARIX.SCHET_SLUCH", f);
			}
			return (AccountCase)s.Create("IXRARIX.SCHET_SLUCH", f);
		}

		/// <summary>
		/// Looks up an existing case by key f, through the given session if one is supplied,
		/// otherwise through the base static Find.
		/// </summary>
		public static AccountCase LoadFrom(object f, Session s = null)
		{
			if (s == null)
			{
				return (AccountCase)Find("IXRARIX.SCHET_SLUCH", f);
			}
			return (AccountCase)s.Find("IXRARIX.SCHET_SLUCH", f);
		}

		/// <summary>
		/// Extends the base validation with the column paths that later evaluation needs, so they
		/// can be fetched together. Each ColumnSet is a path from this case through related
		/// entities to a column.
		/// </summary>
		public override ValidationResult BuildValidation(ValidationContext f)
		{
			ValidationResult r = base.BuildValidation(f);
			// Any context other than a deferred-validation one also requests the act item's
			// status.
			if (!(f is DeferredValidation.ValidationContext))
			{
				r.Add(new ColumnSet(new ParameterValue[] { schetActItemName, ActItem.statusName }));
			}
			// For a coloured record, the requested paths depend on which colour property is asked
			// for. They match the data ResolveColor reads for that property.
			if (f is ColoredRecord)
			{
				if (((ColoredRecord)f).PropertyName == "COLOR_TYPE2")
				{
					// COLOR_TYPE2 needs the expertise errors' owning case and IsTaking flag, plus
					// each expertise item's reason, for the distinct-reason and BLUE checks.
					r.Add(new ColumnSet(new ParameterValue[] { medicalExpertiseErrorsName, MedicalExpertiseError.schetSluchName }));
					r.Add(new ColumnSet(new ParameterValue[] { medicalExpertiseErrorsName, MedicalExpertiseError.isTakingName }));
					r.Add(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.expertiseItemsName, MedicalExpertiseItem.reasonName }));
				}
				else
				{
					// Any other colour property needs refusal reasons, missed days and the act
					// item status on the accomplished record.
					r.Add(new ColumnSet((KeyAttributeInfo)refreasonsName));
					r.Add(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.missedDaysName }));
					r.Add(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.schetActItemName, ActItem.statusName }));
				}
			}
			else if (f is ArchiveRule)
			{
				// Archive rules need the main case link and the status of the statement that owns
				// this case's invoice record.
				r.Add(new ColumnSet((KeyAttributeInfo)schetSluchMainName));
				r.Add(new ColumnSet(new ParameterValue[] { schetZapName, InvoiceRecord.InvoiceKey, BillingStatement.statusKey }));
			}
			return r;
		}

		/// <summary>
		/// Chooses a colour name for property p. For COLOR_TYPE it always returns from this block,
		/// RED, GREEN or null, so the base is never consulted for that property.
		/// </summary>
		public override string ResolveColor(
			string p,
			string p1)
		{
			if (p == "COLOR_TYPE")
			{
				// SchetSluch2 instances are judged only on the accomplished record. Any missed day
				// gives RED before the exceeded-days check runs.
				if (this is SchetSluch2)
				{
					if (SchetSluchAccomplished.MissedDays.Count() > 0)
						return "RED";
					// Exceeded days flagged red give GREEN while not yet taken and RED once taken.
					// Example: one exceeded entry with IsTaken false yields GREEN.
					if (SchetSluchAccomplished.ExceededDaysCoefRed.Count() > 0)
					{
						if (!SchetSluchAccomplished.IsTaken)
							return "GREEN";
						return "RED";
					}
				}
				else
				{
					// Other cases check in a fixed order: refusal reasons, then KSG/KPG data, then
					// exceeded days. The first branch that applies decides the colour.
					if (Refreasons.Count() > 0)
						return "RED";
					// When KsgKpg is set it decides alone: GREEN unless NotPaidPenalties is true.
					// The exceeded-days check below is then never reached.
					if (KsgKpg != null)
					{
						if (!KsgKpg.NotPaidPenalties.Value)
							return "GREEN";
						return "RED";
					}
					if (SchetSluchAccomplished.ExceededDaysCoefRed.Count() > 0)
					{
						if (!SchetSluchAccomplished.IsTaken)
							return "GREEN";
						return "RED";
					}
				}
				// No rule matched, so no colour.
				return null;
			}
			// COLOR_TYPE2 is handled only when expertise items exist. Otherwise, and when neither
			// check below matches, the base decides.
			if (p == "COLOR_TYPE2" && SchetSluchAccomplished.ExpertiseItems.Count() > 0)
			{
				// Used as a set of distinct reason codes. Items without a reason are skipped.
				// Example: reasons with codes A, A keep the count at 1, while A then B reaches 2
				// and returns RED at once.
				Hashtable targetCounter = new Hashtable();
				foreach (MedicalExpertiseItem item in SchetSluchAccomplished.ExpertiseItems)
				{
					if (item.Reason != null)
					{
						targetCounter[item.Reason.Code.Value] = true;
						if (targetCounter.Count > 1)
							return "RED";
					}
				}
				// BLUE when an expertise error whose case is this very instance has IsTaking true.
				// The RED distinct-reason check above takes precedence.
				foreach (MedicalExpertiseError option in MedicalExpertiseErrors)
				{
					if (option.SchetSluch != null && option.SchetSluch == this)
					{
						if (option.IsTaking.Value.Equals(true))
							return "BLUE";
					}
				}
			}
			return base.ResolveColor(p, p1);
		}

		/// <summary>
		/// Computes the virtual fields named in the switch under the instance lock. Any other field
		/// falls through to the base reader.
		/// </summary>
		protected override void ReadField(FieldContext p, FieldName p1)
		{
			lock (syncRoot)
			{
				switch (p.FieldName.ToString())
				{
					// Exposes the first element of SchetSluchSums; with an empty collection the
					// field is marked null.
					case "SchetSluchSum":
						if (SchetSluchSums.Count() > 0)
						{
							p.Value = SchetSluchSums[0];
							return;
						}
						p.IsNull = true;
						return;
					// Whole days between the dates through TimeSpan.Days, with any partial day
					// truncated. Example: Date1 on the 1st and Date2 on the 11th give 10. If Date2
					// precedes Date1 the result is negative, and if either date is null it is 0,
					// not null.
					case "DateSpan":
						if (!Date2.IsNull && !Date1.IsNull)
						{
							TimeSpan span = Date2.Value - Date1.Value;
							p.Value = span.Days;
							return;
						}
						p.Value = 0;
						return;
					// Joins the Mkb codes of diagnosis rows with Ords 0 using "; ". Example: codes
					// X then Y give "X; Y"; with no such rows the result is an empty string.
					case "DS2asString":
						string tempResult = string.Empty;
						foreach (DiagnosisCase obj in SchetSluchDss)
						{
							if (obj.Ords.Value == 0)
							{
								tempResult = string.Format("{0}{1}{2}", tempResult, (tempResult == string.Empty ? string.Empty : "; "), obj.Mkb.Code);
							}
						}
						p.Value = tempResult;
						return;
					// Same join as DS2asString but for rows with Ords 1.
					case "DS3asString":
						string tempResult2 = string.Empty;
						foreach (DiagnosisCase obj in SchetSluchDss)
						{
							if (obj.Ords.Value == 1)
							{
								tempResult2 = string.Format("{0}{1}{2}", tempResult2, (tempResult2 == string.Empty ? string.Empty : "; "), obj.Mkb.Code);
							}
						}
						p.Value = tempResult2;
						return;
					// The first read adopts the incoming collection as the cache and fills it from
					// the accomplished record's case payments. Later reads copy the cached items
					// into each new incoming collection.
					case "PaymentsSluchs":
						if (paymentsCache == null)
						{
							paymentsCache = (EntityCollection)p.Value;
							var cacheItems = paymentsCache.Items;
							foreach (CasePaymentRecord payment in SchetSluchAccomplished.CasePayments)
							{
								cacheItems.Add(payment);
							}
							return;
						}
						var items = ((EntityCollection)p.Value).Items;
						foreach (EntityInstance item in paymentsCache)
						{
							items.Add(item);
						}
						return;
				}
				base.ReadField(p, p1);
			}
		}

		/// <summary>
		/// After the base links are set up, Vid is reset to 0 on every initialization.
		/// </summary>
		protected override void InitializeLinks()
		{
			base.InitializeLinks();
			Vid.Value = 0;
		}

		public InsurancePolicyRecord OwnerRef
		{
			get { return ownerRef; }
			set { ownerRef = value; }
		}

		/// <summary>
		/// Read by key through GetValue and cast to a nullable int.
		/// </summary>
		public int? IdCase
		{
			get { return (int?)GetValue(idCaseName); }
		}

		public string Lpu
		{
			get { return GetString(lpuName); }
		}

		public int? VnovM
		{
			get { return (int?)GetValue(vnovMName); }
		}

		/// <summary>
		/// ItemsA through ItemsF each read one reference column from the accomplished record by
		/// following the path SchetSluchAccomplished then the named column.
		/// </summary>
		public MedicalTerm ItemsA
		{
			get { return (MedicalTerm)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.uslOkName })); }
		}

		public MedicalType ItemsB
		{
			get { return (MedicalType)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.vidpomName })); }
		}

		public Result ItemsC
		{
			get { return (Result)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.rsltName })); }
		}

		public OutcomeRecord ItemsD
		{
			get { return (OutcomeRecord)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.ishodName })); }
		}

		public PaymentRecord ItemsE
		{
			get { return (PaymentRecord)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.idspName })); }
		}

		public MedicalFormRecord ItemsF
		{
			get { return (MedicalFormRecord)GetByPath(new ColumnSet(new ParameterValue[] { schetSluchAccomplishedName, AccomplishedCaseInvoice.forPomName })); }
		}

		/// <summary>
		/// Runs once before first use of the type and assigns every FieldName key above.
		/// BuildValidation, GetValue and the path getters depend on these being set.
		/// </summary>
		static AccountCase()
		{
			schetSluchIdName = new FieldName("SchetSluchID");
			idCaseName = new FieldName("IDCASE");
			nHistoryName = new FieldName("NHISTORY");
			date1Name = new FieldName("DATE_1");
			date2Name = new FieldName("DATE_2");
			ds0Name = new FieldName("DS0");
			ds1Name = new FieldName("DS1");
			ds2Name = new FieldName("DS2");
			codeMes1Name = new FieldName("CODE_MES1");
			codeMes2Name = new FieldName("CODE_MES2");
			edColName = new FieldName("ED_COL");
			tarifName = new FieldName("TARIF");
			sumvName = new FieldName("SUMV");
			sumpName = new FieldName("SUMP");
			sankMekName = new FieldName("SANK_MEK");
			sankMeeName = new FieldName("SANK_MEE");
			sankEkmpName = new FieldName("SANK_EKMP");
			comentslName = new FieldName("COMENTSL");
			lpuName = new FieldName("LPU");
			ourPriceName = new FieldName("OurPrice");
			vnovMName = new FieldName("VNOV_M");
			sankItName = new FieldName("SANK_IT");
			reabName = new FieldName("REAB");
			slIdName = new FieldName("SL_ID");
			kdName = new FieldName("KD");
			versSpecName = new FieldName("VERS_SPEC");
			talDName = new FieldName("TAL_D");
			dsOnkName = new FieldName("DS_ONK");
			isDeleteName = new FieldName("IsDelete");
			sankMekPovtName = new FieldName("SANK_MEK_POVT");
			isToExpertiseName = new FieldName("IsToExpertise");
			holdDateName = new FieldName("HoldDate");
			ourTarifCommentName = new FieldName("OurTarifComment");
			weiName = new FieldName("WEI");
			detName = new FieldName("DET");
			oplataName = new FieldName("OPLATA");
			extrName = new FieldName("EXTR");
			correctedName = new FieldName("Corrected");
			dnName = new FieldName("DN");
			uslOkName = new FieldName("USL_OK");
			vidpomName = new FieldName("VIDPOM");
			profilName = new FieldName("PROFIL");
			rsltName = new FieldName("RSLT");
			ishodName = new FieldName("ISHOD");
			prvsName = new FieldName("PRVS");
			idspName = new FieldName("IDSP");
			schetZapName = new FieldName("SchetZap");
			schetSluchMainName = new FieldName("SchetSluchMain");
			mesName = new FieldName("Mes");
			mkbName = new FieldName("Mkb");
			prvs2Name = new FieldName("PRVS2");
			forPomName = new FieldName("FOR_POM");
			vidHmpName = new FieldName("VID_HMP");
			metodHmpName = new FieldName("METOD_HMP");
			v019VmpMethodPrevName = new FieldName("V019VmpMethodPrev");
			v018VmpTypePrevName = new FieldName("V018VmpTypePrev");
			peopleName = new FieldName("People");
			pCelName = new FieldName("P_CEL");
			prvs3Name = new FieldName("PRVS3");
			schetSluchAccomplishedName = new FieldName("SchetSluchAccomplished");
			profilKName = new FieldName("PROFIL_K");
			cZabName = new FieldName("C_ZAB");
			mtrSchetLpuName = new FieldName("MtrSchetLpu");
			v022ModpacName = new FieldName("V022Modpac");
			schetActItemName = new FieldName("SchetActItem");
			schetSluchCorrectName = new FieldName("SchetSluchCorrect");
			rfSluchName = new FieldName("RfSluch");
			schetSluchPayName = new FieldName("SchetSluchPay");
			ksgKpgName = new FieldName("KsgKpg");
			schetSluchOnkName = new FieldName("SchetSluchOnk");
			schetUslsName = new FieldName("SchetUsls");
			schetSluchsName = new FieldName("SchetSluchs");
			schetSluchSumsName = new FieldName("SchetSluchSums");
			refreasonsName = new FieldName("Refreasons");
			schetSluchDssName = new FieldName("SchetSluchDss");
			schetSluchSanksName = new FieldName("SchetSluchSanks");
			schetSluchSumvpartsName = new FieldName("SchetSluchSumvparts");
			smoBankSchetSluchsName = new FieldName("SmoBankSchetSluchs");
			schetItemFaktsName = new FieldName("SchetItemFakts");
			schetItemLinksName = new FieldName("SchetItemLinks");
			schetSluchNazsName = new FieldName("SchetSluchNazs");
			tariffKoefDatasName = new FieldName("TariffKoefDatas");
			schetSluchConssName = new FieldName("SchetSluchConss");
			medicalErrorsName = new FieldName("MedicalErrors");
			schetUslNaprsName = new FieldName("SchetUslNaprs");
			medicalRequestSubitemsName = new FieldName("MedicalRequestSubitems");
			medicalExpertiseErrorsName = new FieldName("MedicalExpertiseErrors");
			oncologySluchsName = new FieldName("OncologySluchs");
			schetSluchLekPrsName = new FieldName("SchetSluchLekPrs");
			paymentsSluchsName = new FieldName("PaymentsSluchs");
			dateSpanName = new FieldName("DateSpan");
			ds2AsStringName = new FieldName("DS2asString");
			ds3AsStringName = new FieldName("DS3asString");
			schetSluchSumName = new FieldName("SchetSluchSum");
		}
	}
}
