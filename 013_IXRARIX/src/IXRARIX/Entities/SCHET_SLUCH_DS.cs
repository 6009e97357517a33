using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Expression;
using GEst.Description;
using GEst.Common.Fields;

/// <summary>
/// Describers of estimator Entity Types
/// </summary>
namespace IXRARIX.Entities
{
	/// <summary>
	/// Сведения о диагнозах в случае
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DS : IESDataObject
	{
		#region Описание полей объекта
	//	//Тип: GuidField
		public const string aSchetSluchDsID = "SchetSluchDsID";

	//Код диагноза по МКБ (Rf_MKB)	//Тип: StringField
		public const string aMKB = "MKB";

	//Признак диагноза, сопутствующего основному диагнозу in (0,1)	//Тип: BoolField
		public const string aDS2_PR = "DS2_PR";

	//Тип диагноза in (0,1)	//Тип: ChoiceField
		public const string chMKBType = "MKBType";

	//Признак поступления/перевода <S:#[1|2|3] in (РС_N013_C:1|2|3)>	//Тип: ChoiceField
		public const string chPR_DS2_N = "PR_DS2_N";

	//Случай	//Тип: SchetSluch
		public const string pSchetSluch = "SchetSluch";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		public const string ObjectDescription="Диагноз в случае";

		/// <summary>Имя описания ID=SCHET_SLUCH_DS</summary>
		public const string _Entity="IES.SCHET_SLUCH_DS";
	/// <summary>ChoiceItems for MKBType in (0,1)</summary>
		public static class _MKBType
		{
			/// <summary>
			/// Allowed stored values of MKBType are 0 and 1 only; the field comment gives no
			/// further meaning for them.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
		}

	/// <summary>ChoiceItems for PR_DS2_N in (РС_N013_C:1|2|3)</summary>
		public static class _PR_DS2_N
		{
			/// <summary>
			/// Allowed PR_DS2_N codes are 1, 2 and 3, taken from the N013 list named in the field
			/// comment; other values fall outside the choice.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		public SCHET_SLUCH_DS():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		protected SCHET_SLUCH_DS(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		protected SCHET_SLUCH_DS(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		protected SCHET_SLUCH_DS(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Builds a loaded diagnosis instance of this exact type for the base kernel.
			return new SCHET_SLUCH_DS(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName when creating a blank copy.
			return new SCHET_SLUCH_DS(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

	//Ид диагноза в случае
		public GuidField SchetSluchDsID {get {return (GuidField)Fields[aSchetSluchDsID];}}

	//Код диагноза по МКБ
		public StringField MKB {get {return (StringField)Fields[aMKB];}}

	//Признак диагноза, сопутствующего основному диагнозу in (0,1)
		public BoolField DS2_PR {get {return (BoolField)Fields[aDS2_PR];}}

	//Тип диагноза in (0,1)
		public ChoiceField MKBType {get {return (ChoiceField)Fields[chMKBType];}}

	//Признак поступления/перевода <S:#[1|2|3] in (РС_N013_C:1|2|3)>
		public ChoiceField PR_DS2_N {get {return (ChoiceField)Fields[chPR_DS2_N];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public SCHET_SLUCH SchetSluch
		{
			// Links to SCHET_SLUCH, not OMS_SCHET_SLUCH as the referral entities do; a value of
			// the wrong type makes the cast throw.
			get
			{
				return (SCHET_SLUCH) Fields[pSchetSluch].Value;
			}
			set
			{
				Fields[pSchetSluch].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// The prefixes sia, sich and sip follow the constant kinds a, ch and p; the names must
		/// match those constants exactly.
		/// </summary>
		public static readonly StepString siaSchetSluchDsID=new StepString("SchetSluchDsID");
		public static readonly StepString siaMKB=new StepString("MKB");
		public static readonly StepString siaDS2_PR=new StepString("DS2_PR");
		public static readonly StepString sichMKBType=new StepString("MKBType");
		public static readonly StepString sichPR_DS2_N=new StepString("PR_DS2_N");
		public static readonly StepString sipSchetSluch=new StepString("SchetSluch");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		public static SCHET_SLUCH_DS GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// A null apartment routes creation through BaseObject across all apartments.
			if (apartment==null)
				return (SCHET_SLUCH_DS) BaseObject.GetInstance("IES.SCHET_SLUCH_DS",isNew);
			return (SCHET_SLUCH_DS) apartment.GetInstance("IES.SCHET_SLUCH_DS",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DS Сведения о диагнозах в случае</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DS Сведения о диагнозах в случае</summary>
		public static SCHET_SLUCH_DS GetInstance(object primaryKey,Apartment apartment=null)
		{
			// Looks up an existing diagnosis by primary key; the literal must equal _Entity.
			if (apartment==null)
				return (SCHET_SLUCH_DS) BaseObject.GetInstance("IES.SCHET_SLUCH_DS",primaryKey);
			return (SCHET_SLUCH_DS) apartment.GetInstance("IES.SCHET_SLUCH_DS",primaryKey);
		}
		#endregion //More functions

		
	}
}
