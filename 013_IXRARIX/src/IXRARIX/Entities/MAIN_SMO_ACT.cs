/*
 * Maps the entity "IES.MAIN_SMO_ACT" with plain attributes such as Number, ActDate, ItemsCount,
 * ActSum and STRAFE, three choice fields, four references and the child list SmoActs. Every
 * property is a cast over the inherited Fields collection keyed by the string constants. The
 * nested static classes list the integers each choice field is coded with. GetInstance picks the
 * supplied Apartment if there is one and the BaseObject factory otherwise, always with _Entity.
 */
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
	[System.Serializable]
    public class MAIN_SMO_ACT : IESDataObject
	{
		#region Конструкторы
		public MAIN_SMO_ACT() : base("IES.MAIN_SMO_ACT") {}
		protected MAIN_SMO_ACT(string DataName) : base(DataName) {}
		protected MAIN_SMO_ACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected MAIN_SMO_ACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){ }
		/// <summary>
		/// Both factory overrides return MAIN_SMO_ACT, so objects built by the inherited code pass
		/// the casts in GetInstance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MAIN_SMO_ACT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject(){ return new MAIN_SMO_ACT(DataName); }
		#endregion

		#region Текстовые константы
		/// <summary>
		/// Each constant is the key passed to Fields, so it has to match the name the field carries
		/// there. The same names appear in SMO_ACT for the shared attributes.
		/// </summary>
		public const string aMainSmoActID = "MainSmoActID";
		public const string aNumber = "Number";
		public const string aActDate = "ActDate";
		public const string aItemsCount = "ItemsCount";
		public const string aActSum = "ActSum";
		public const string aSTRAFE = "STRAFE";
		public const string aSendDate = "SendDate";
		public const string chV_ACT = "V_ACT";
		public const string chR_ACT = "R_ACT";
		public const string chActType = "ActType";
		public const string pCODE_MO = "CODE_MO";
		public const string pSmoExpertiseAct = "SmoExpertiseAct";
		public const string pF002Smo = "F002Smo";
		public const string pSmoExpertiseType = "SmoExpertiseType";
		public const string cSmoActs = "SmoActs";
        #endregion

        #region Значения выбираемых и типизированных строковых полей
        /// <summary>
        /// _V_ACT lists 1 to 5 with no 0, while _R_ACT starts at 0. Compare choice values with
        /// these constants rather than bare literals.
        /// </summary>
        public static class _V_ACT
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
		}
		public static class _R_ACT
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		/// <summary>
		/// Only 1 and 2 are listed here, while SMO_ACT._ActType also lists 0, so a 0 taken from an
		/// SMO_ACT has no constant in this class.
		/// </summary>
		public static class _ActType
		{
			public const int _1 = 1;
			public const int _2 = 2;
		}
        #endregion
        #region Свойства
        public GuidField MainSmoActID { get { return (GuidField)Fields[aMainSmoActID];}}
		public StringField Number { get { return (StringField)Fields[aNumber];}}
		public DateTimeField ActDate { get { return (DateTimeField)Fields[aActDate];}}
		public IntField ItemsCount { get { return (IntField)Fields[aItemsCount];}}
		public DecimalField ActSum { get { return (DecimalField)Fields[aActSum];}}
		public DecimalField STRAFE { get { return (DecimalField)Fields[aSTRAFE];}}
		public DateTimeField SendDate { get { return (DateTimeField)Fields[aSendDate];}}
		/// <summary>
		/// The getter returns the ChoiceField object itself, and the integers it is coded with are
		/// in the nested class of the same name.
		/// </summary>
		public ChoiceField V_ACT { get { return (ChoiceField)Fields[chV_ACT];}}
		public ChoiceField R_ACT { get { return (ChoiceField)Fields[chR_ACT];}}
		public ChoiceField ActType { get { return (ChoiceField)Fields[chActType];}}
		/// <summary>
		/// The setter stores the object as given and the getter casts it back, so a value of
		/// another type set here can make the next read throw InvalidCastException.
		/// </summary>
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
		public F006_CONTROL_TYPE SmoExpertiseType
		{ 
			get { return    (F006_CONTROL_TYPE)      Fields[pSmoExpertiseType].Value; } 
			set {           Fields[pSmoExpertiseType].Value = value;}
		}
		/// <summary>
		/// SMO_ACT points back to this type through its MainSmoAct reference.
		/// </summary>
		public ChildList SmoActs { get { return (ChildList)Fields[cSmoActs];}}
        #endregion

		#region Методы класса
		public static MAIN_SMO_ACT GetInstance(bool isNew=true, Apartment apartment = null)
		{
			if (apartment == null) return (MAIN_SMO_ACT)BaseObject.GetInstance(_Entity, isNew);
			else                   return (MAIN_SMO_ACT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Loads by key, and a null result passes through the cast as null.
		/// </summary>
		public static MAIN_SMO_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (MAIN_SMO_ACT)BaseObject.GetInstance(_Entity, primaryKey);
			else                   return (MAIN_SMO_ACT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Шаблонные выражения
		/// <summary>
		/// One StepString per name constant, for use in expressions, so add or rename both
		/// together.
		/// </summary>
		public static readonly StepString siaMainSmoActID = new StepString(aMainSmoActID);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaActDate = new StepString(aActDate);
		public static readonly StepString siaItemsCount = new StepString(aItemsCount);
		public static readonly StepString siaActSum = new StepString(aActSum);
		public static readonly StepString siaSTRAFE = new StepString(aSTRAFE);
		public static readonly StepString siaSendDate = new StepString(aSendDate);
		public static readonly StepString sichV_ACT = new StepString(chV_ACT);
		public static readonly StepString sichR_ACT = new StepString(chR_ACT);
		public static readonly StepString sichActType = new StepString(chActType);
		public static readonly StepString sipCODE_MO = new StepString(pCODE_MO);
		public static readonly StepString sipSmoExpertiseAct = new StepString(pSmoExpertiseAct);
		public static readonly StepString sipF002Smo = new StepString(pF002Smo);
		public static readonly StepString sipSmoExpertiseType = new StepString(pSmoExpertiseType);
		public static readonly StepString sicSmoActs = new StepString(cSmoActs);
		#endregion

		// Хелп
		public const string  ObjectDescription = "Акт экспертизы сводный";
		// Сущность
		public const string _Entity = "IES.MAIN_SMO_ACT"; 
	}
}
