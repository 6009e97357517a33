/*
 * Maps the entity "IES.SMO_ACT" with plain attributes, three choice fields, seven references
 * including MainSmoAct to a MAIN_SMO_ACT, and two child lists, SmoActItems and SmoActDocuments.
 * Properties cast entries of the inherited Fields collection looked up by the string constants. Of
 * all the names here, only SumSank is handled by the CalculateAttribute override, which totals the
 * SANK values of the SMO_ACT_ITEM children and hands every other attribute to the base. Instances
 * come from GetInstance, which uses the supplied Apartment or, when none is given, the BaseObject
 * factory.
 */
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
	[System.Serializable]
    public class SMO_ACT : IESDataObject
	{
		#region Конструкторы
		/// <summary>
		/// The literal here must stay equal to _Entity.
		/// </summary>
		public SMO_ACT() : base("IES.SMO_ACT") {}
		protected SMO_ACT(string DataName) : base(DataName) {}
		protected SMO_ACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected SMO_ACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){ }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new SMO_ACT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject(){ return new SMO_ACT(DataName); }
		#endregion

		#region Текстовые константы
		public const string aSmoActID = "SmoActID";
		public const string aSTRAFE = "STRAFE";
		public const string aAgreeDate = "AgreeDate";
		public const string aReceiveDate = "ReceiveDate";
		public const string aNumber = "Number";
		public const string aActDate = "ActDate";
		public const string aActSum = "ActSum";
		public const string aItemsCount = "ItemsCount";
		public const string aSendDate = "SendDate";
		public const string chR_ACT = "R_ACT";
		public const string chActType = "ActType";
		public const string chV_ACT = "V_ACT";
		public const string pOmsSchet = "OmsSchet";
		public const string pSmoExpertiseType = "SmoExpertiseType";
		public const string pMainSmoAct = "MainSmoAct";
		public const string pCODE_MO = "CODE_MO";
		public const string pSmoExpertiseAct = "SmoExpertiseAct";
		public const string pF002Smo = "F002Smo";
		public const string pMedicalExpertise = "MedicalExpertise";
		public const string cSmoActItems = "SmoActItems";
		public const string cSmoActDocuments = "SmoActDocuments";
		/// <summary>
		/// SumSank has no typed property, so read it through Fields[aSumSank]. The switch in
		/// CalculateAttribute matches on this constant.
		/// </summary>
		public const string aSumSank = "SumSank";
        #endregion

        #region Значения выбираемых и типизированных строковых полей
        public static class _R_ACT
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		/// <summary>
		/// This list includes 0, which MAIN_SMO_ACT._ActType does not.
		/// </summary>
		public static class _ActType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		public static class _V_ACT
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
		}
        #endregion
        #region Свойства
        public GuidField SmoActID { get { return (GuidField)Fields[aSmoActID];}}
		public DecimalField STRAFE { get { return (DecimalField)Fields[aSTRAFE];}}
		public DateTimeField AgreeDate { get { return (DateTimeField)Fields[aAgreeDate];}}
		public DateTimeField ReceiveDate { get { return (DateTimeField)Fields[aReceiveDate];}}
		public StringField Number { get { return (StringField)Fields[aNumber];}}
		public DateTimeField ActDate { get { return (DateTimeField)Fields[aActDate];}}
		public DecimalField ActSum { get { return (DecimalField)Fields[aActSum];}}
		public IntField ItemsCount { get { return (IntField)Fields[aItemsCount];}}
		public DateTimeField SendDate { get { return (DateTimeField)Fields[aSendDate];}}
		public ChoiceField R_ACT { get { return (ChoiceField)Fields[chR_ACT];}}
		public ChoiceField ActType { get { return (ChoiceField)Fields[chActType];}}
		public ChoiceField V_ACT { get { return (ChoiceField)Fields[chV_ACT];}}
		public OMS_SCHET OmsSchet
		{ 
			get { return    (OMS_SCHET)      Fields[pOmsSchet].Value; } 
			set {           Fields[pOmsSchet].Value = value;}
		}
		public F006_CONTROL_TYPE SmoExpertiseType
		{ 
			get { return    (F006_CONTROL_TYPE)      Fields[pSmoExpertiseType].Value; } 
			set {           Fields[pSmoExpertiseType].Value = value;}
		}
		/// <summary>
		/// Returns null when no MAIN_SMO_ACT is linked, because a null Value casts to null.
		/// </summary>
		public MAIN_SMO_ACT MainSmoAct
		{ 
			get { return    (MAIN_SMO_ACT)      Fields[pMainSmoAct].Value; } 
			set {           Fields[pMainSmoAct].Value = value;}
		}
		public F003_MO CODE_MO
		{ 
			get { return    (F003_MO)      Fields[pCODE_MO].Value; } 
			set {           Fields[pCODE_MO].Value = value;}
		}
		public SMO_EXPERTISE_ACT SmoExpertiseAct
		{ 
			get { return    (SMO_EXPERTISE_ACT)      Fields[pSmoExpertiseAct].Value; } 
			set {           Fields[pSmoExpertiseAct].Value = value;}
		}
		public F002_SMO F002Smo
		{ 
			get { return    (F002_SMO)      Fields[pF002Smo].Value; } 
			set {           Fields[pF002Smo].Value = value;}
		}
		public MEDICAL_EXPERTISE MedicalExpertise
		{ 
			get { return    (MEDICAL_EXPERTISE)      Fields[pMedicalExpertise].Value; } 
			set {           Fields[pMedicalExpertise].Value = value;}
		}
		/// <summary>
		/// The items in this list are what CalculateAttribute adds up for SumSank.
		/// </summary>
		public ChildList SmoActItems { get { return (ChildList)Fields[cSmoActItems];}}
		public ChildList SmoActDocuments { get { return (ChildList)Fields[cSmoActDocuments];}}
        #endregion

        #region Методы
        /// <summary>
        /// Dispatches on the field's description name, so any name without a case here goes to the
        /// base unchanged.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch(of.Description.Name)
			{
				case aSumSank :
					// Starting at zero means an act with no items, or with only null SANK values,
					// gets a SumSank of 0 rather than null.
					decimal value = 0;
					// The foreach casts each child to SMO_ACT_ITEM, so a child of another type
					// throws InvalidCastException.
					foreach (SMO_ACT_ITEM item in SmoActItems)
					   if(!item.SANK.IsNull) value += item.SANK.Value;
					// The total is written into the field passed in, so it reflects the items as
					// they are when this runs.
					of.Value = value;
					break;
				default:
					// Every other attribute keeps the base handling.
					base.CalculateAttribute(of, step);
					break;
			}
		}
		#endregion

		#region Методы класса
		public static SMO_ACT GetInstance(bool isNew=true, Apartment apartment = null)
		{
			if (apartment == null) return (SMO_ACT)BaseObject.GetInstance(_Entity, isNew);
			else                   return (SMO_ACT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Loads by key, and a null result passes through the cast as null.
		/// </summary>
		public static SMO_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (SMO_ACT)BaseObject.GetInstance(_Entity, primaryKey);
			else                   return (SMO_ACT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Шаблонные выражения
		public static readonly StepString siaSmoActID = new StepString(aSmoActID);
		public static readonly StepString siaSTRAFE = new StepString(aSTRAFE);
		public static readonly StepString siaAgreeDate = new StepString(aAgreeDate);
		public static readonly StepString siaReceiveDate = new StepString(aReceiveDate);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaActDate = new StepString(aActDate);
		public static readonly StepString siaActSum = new StepString(aActSum);
		public static readonly StepString siaItemsCount = new StepString(aItemsCount);
		public static readonly StepString siaSendDate = new StepString(aSendDate);
		public static readonly StepString sichR_ACT = new StepString(chR_ACT);
		public static readonly StepString sichActType = new StepString(chActType);
		public static readonly StepString sichV_ACT = new StepString(chV_ACT);
		public static readonly StepString sipOmsSchet = new StepString(pOmsSchet);
		public static readonly StepString sipSmoExpertiseType = new StepString(pSmoExpertiseType);
		public static readonly StepString sipMainSmoAct = new StepString(pMainSmoAct);
		public static readonly StepString sipCODE_MO = new StepString(pCODE_MO);
		public static readonly StepString sipSmoExpertiseAct = new StepString(pSmoExpertiseAct);
		public static readonly StepString sipF002Smo = new StepString(pF002Smo);
		public static readonly StepString sipMedicalExpertise = new StepString(pMedicalExpertise);
		public static readonly StepString sicSmoActItems = new StepString(cSmoActItems);
		public static readonly StepString sicSmoActDocuments = new StepString(cSmoActDocuments);
		/// <summary>
		/// Wraps the same constant the override switches on, for use in expressions.
		/// </summary>
		public static readonly StepString siaSumSank = new StepString(aSumSank);
		#endregion

		// Хелп
		public const string  ObjectDescription = "Акт экспертизы";
		// Сущность
		public const string _Entity = "IES.SMO_ACT"; 
	}
}
