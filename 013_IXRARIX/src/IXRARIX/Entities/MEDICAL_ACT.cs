/*
 * Defines three persistent entities on a shared data-object base: a medical act, additional sums
 * attached to an act, and settings for grouping acts. Each class exposes typed properties by
 * indexing the base Fields collection with string attribute-name constants, and pairs each
 * attribute name with a static StepString for building attribute paths. Each class also offers
 * GetInstance factories that use an Apartment when one is given and the base class otherwise. The
 * medical act also sets defaults on Initialize, hides the new-object command, declares the
 * attributes that validation and command checks need loaded, checks its two dates against each
 * other, and fills three calculated attributes from its child lists.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// The act entity. Every typed property below is a cast over the base Fields collection, looked
    /// up by one of the name constants further down, so the field kind declared in the entity
    /// description must match the property type.
    /// </summary>
    [System.Serializable()]
	public class MEDICAL_ACT : IESDataObject
	{

		#region Constructors
     
		/// <summary>
		/// Public constructor binds the object to the _Entity name, so a plain new MEDICAL_ACT()
		/// describes the same entity the GetInstance factories ask for.
		/// </summary>
		public MEDICAL_ACT() : base(_Entity) {}
		
		/// <summary>
		/// Used by the parameterless KernelGetObject override to build a blank object that keeps
		/// the current DataName instead of _Entity.
		/// </summary>
		protected MEDICAL_ACT (string DataName) : base(DataName) {}

		/// <summary>
		/// Used by the three-argument KernelGetObject override when the base creates an act for a
		/// given description, apartment and key.
		/// </summary>
		protected MEDICAL_ACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
  
		/// <summary>
		/// Serialization constructor for the [Serializable] class; it hands the whole state to the
		/// base.
		/// </summary>
		protected MEDICAL_ACT(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#endregion

		/// <summary>
		/// Factory hook called by the base, so objects it loads or creates are the concrete
		/// MEDICAL_ACT type rather than the base type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MEDICAL_ACT(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates an empty act with the same DataName as this one, through the protected string
		/// constructor.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new MEDICAL_ACT(DataName);
		}

        #region Fields
        #region MedicalActID
        
		/// <summary>
		/// Scalar fields return the field object itself, not its value, so callers read and write
		/// through .Value and can test .IsNull, as InternalValidate does with the two dates.
		/// </summary>
		public GuidField MedicalActID { get { return (GuidField)Fields[aMedicalActID]; } }
        #endregion	// MedicalActID
        #region Number
        
		public StringField Number { get { return (StringField)Fields[aNumber]; } }
        #endregion	// Number
        #region IsConfirm
        
		public BoolField IsConfirm { get { return (BoolField)Fields[aIsConfirm]; } }
        #endregion	// IsConfirm
        #region DatePost
        
		public DateTimeField DatePost { get { return (DateTimeField)Fields[aDatePost]; } }
        #endregion	// DatePost
        #region DateConfirm
        
		public DateTimeField DateConfirm { get { return (DateTimeField)Fields[aDateConfirm]; } }
        #endregion	// DateConfirm
        #region ActSum
        
		public DecimalField ActSum { get { return (DecimalField)Fields[aActSum]; } }
        #endregion	// ActSum
        #region ExpertiseDate
        
		public DateTimeField ExpertiseDate { get { return (DateTimeField)Fields[aExpertiseDate]; } }
        #endregion	// ExpertiseDate
        #region AdditionalNumber
        
		public StringField AdditionalNumber { get { return (StringField)Fields[aAdditionalNumber]; } }
        #endregion	// AdditionalNumber
        #region DateOfPay
        
		public DateTimeField DateOfPay { get { return (DateTimeField)Fields[aDateOfPay]; } }
        #endregion	// DateOfPay
        #region IsArchive
        
		public BoolField IsArchive { get { return (BoolField)Fields[aIsArchive]; } }
        #endregion	// IsArchive
        #region NumberByTypeInYear
        
		public StringField NumberByTypeInYear { get { return (StringField)Fields[aNumberByTypeInYear]; } }
        #endregion	// NumberByTypeInYear
        #region NumberTotalByTypeInYear
        
		public StringField NumberTotalByTypeInYear { get { return (StringField)Fields[aNumberTotalByTypeInYear]; } }
        #endregion	// NumberTotalByTypeInYear
        #region NumberInYear
        
		public StringField NumberInYear { get { return (StringField)Fields[aNumberInYear]; } }
        #endregion	// NumberInYear
        #region Description
        
		public StringField Description { get { return (StringField)Fields[aDescription]; } }
        #endregion	// Description
        #region NumberByExpCodeInYear
        
		public StringField NumberByExpCodeInYear { get { return (StringField)Fields[aNumberByExpCodeInYear]; } }
        #endregion	// NumberByExpCodeInYear
        #region MedicalActType
        
		/// <summary>
		/// Stored as an integer choice. CalculateAttribute compares its Value with the
		/// _MedicalActType constants and with each error's SanctionType.
		/// </summary>
		public ChoiceField MedicalActType { get { return (ChoiceField)Fields[chMedicalActType]; } }
        #endregion	// MedicalActType
        #region MedicalRequest
        
		/// <summary>
		/// Reference properties differ from the field properties above: they cast and assign the
		/// field's Value, so they return or set the referenced entity object itself.
		/// </summary>
		public MEDICAL_REQUEST MedicalRequest { 
			get { return (MEDICAL_REQUEST)Fields[pMedicalRequest].Value; }
			set { Fields[pMedicalRequest].Value = value; }
		}
        #endregion	// MedicalRequest

        #region Users
        
		public USERS Users { 
			get { return (USERS)Fields[pUsers].Value; }
			set { Fields[pUsers].Value = value; }
		}
        #endregion	// Users

        #region Schet
        
		public SCHET Schet { 
			get { return (SCHET)Fields[pSchet].Value; }
			set { Fields[pSchet].Value = value; }
		}
        #endregion	// Schet

        #region F006ControlType
        
		public F006_CONTROL_TYPE F006ControlType { 
			get { return (F006_CONTROL_TYPE)Fields[pF006ControlType].Value; }
			set { Fields[pF006ControlType].Value = value; }
		}
        #endregion	// F006ControlType

        #region MainMedicalAct
        
		public MAIN_MEDICAL_ACT MainMedicalAct { 
			get { return (MAIN_MEDICAL_ACT)Fields[pMainMedicalAct].Value; }
			set { Fields[pMainMedicalAct].Value = value; }
		}
        #endregion	// MainMedicalAct

        #region Worker
        
		/// <summary>
		/// CalculateAttribute reads this reference to derive IsSended, and GetRequiredAttributes
		/// always asks for it to be loaded.
		/// </summary>
		public WORKER Worker { 
			get { return (WORKER)Fields[pWorker].Value; }
			set { Fields[pWorker].Value = value; }
		}
        #endregion	// Worker

        #region MedicalActSum
        
		/// <summary>
		/// Reference to the extra-sums entity, stored under the MedicalActSum name. MEDICAL_ACT_SUM
		/// keeps its own MedicalAct reference in the other direction.
		/// </summary>
		public MEDICAL_ACT_SUM MedicalActSum { 
			get { return (MEDICAL_ACT_SUM)Fields[lMedicalActSum].Value; }
			set { Fields[lMedicalActSum].Value = value; }
		}
        #endregion	// MedicalActSum

        #region MedicalRequestItemsMEE
        
		/// <summary>
		/// Child lists return the ChildList field itself. The three item lists are iterated by
		/// CalculateAttribute to build MedicalErrors and MedicalRequestItems.
		/// </summary>
		public ChildList MedicalRequestItemsMEE { get { return (ChildList)Fields[cMedicalRequestItemsMEE]; } }
        #endregion	// MedicalRequestItemsMEE
        #region MedicalRequestItemsEKMP
        
		public ChildList MedicalRequestItemsEKMP { get { return (ChildList)Fields[cMedicalRequestItemsEKMP]; } }
        #endregion	// MedicalRequestItemsEKMP
        #region MedicalRequestItemsMEK
        
		public ChildList MedicalRequestItemsMEK { get { return (ChildList)Fields[cMedicalRequestItemsMEK]; } }
        #endregion	// MedicalRequestItemsMEK
        #region MedicalActSanks
        
		public ChildList MedicalActSanks { get { return (ChildList)Fields[cMedicalActSanks]; } }
        #endregion	// MedicalActSanks
        #region MtrSchetOutLinks
        
		public ChildList MtrSchetOutLinks { get { return (ChildList)Fields[cMtrSchetOutLinks]; } }
        #endregion	// MtrSchetOutLinks

        #endregion Fields

		/// <summary>
		/// Hides the base static factory so callers get a typed act. With no apartment it calls
		/// BaseObject.GetInstance. With one it goes through that apartment. isNew defaults to true.
		/// </summary>
		public static new MEDICAL_ACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT)BaseObject.GetInstance(_Entity, isNew);
            }
			return (MEDICAL_ACT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same apartment choice as the overload above, but it fetches the act by primary key
		/// instead of by the isNew flag.
		/// </summary>
		public static new MEDICAL_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT)BaseObject.GetInstance(_Entity, primaryKey);
            }
			return (MEDICAL_ACT)apartment.GetInstance(_Entity, primaryKey);
		}

        #region MEDICAL attributes - dynamically calculated at runtime


        #region Identifier

		/// <summary>
		/// Each attribute has a const name, used as the Fields key and as the switch label in
		/// CalculateAttribute, and a StepString wrapping that name, used to build the
		/// PathsCollection in GetRequiredAttributes.
		/// </summary>
		public static readonly StepString siaMedicalActID = new StepString(aMedicalActID); 
		public const string aMedicalActID = "MedicalActID"; 
        #endregion Identifier
		#region Number

		public static readonly StepString siaNumber = new StepString(aNumber); 
		public const string aNumber = "Number"; 
        #endregion Number
		#region IsConfirm

		public static readonly StepString siaIsConfirm = new StepString(aIsConfirm); 
		public const string aIsConfirm = "IsConfirm"; 
        #endregion IsConfirm
		#region DatePost

		public static readonly StepString siaDatePost = new StepString(aDatePost); 
		public const string aDatePost = "DatePost"; 
        #endregion DatePost
		#region DateConfirm

		public static readonly StepString siaDateConfirm = new StepString(aDateConfirm); 
		public const string aDateConfirm = "DateConfirm"; 
        #endregion DateConfirm
		#region ItemsCount

		public static readonly StepString siaItemsCount = new StepString(aItemsCount); 
		public const string aItemsCount = "ItemsCount"; 
        #endregion ItemsCount
		#region ActSum

		public static readonly StepString siaActSum = new StepString(aActSum); 
		public const string aActSum = "ActSum"; 
        #endregion ActSum
		#region ExpertiseDate

		public static readonly StepString siaExpertiseDate = new StepString(aExpertiseDate); 
		public const string aExpertiseDate = "ExpertiseDate"; 
        #endregion ExpertiseDate
		#region AdditionalNumber

		public static readonly StepString siaAdditionalNumber = new StepString(aAdditionalNumber); 
		public const string aAdditionalNumber = "AdditionalNumber"; 
        #endregion AdditionalNumber
		#region DateOfPay

		public static readonly StepString siaDateOfPay = new StepString(aDateOfPay); 
		public const string aDateOfPay = "DateOfPay"; 
        #endregion DateOfPay
		#region IsArchive

		public static readonly StepString siaIsArchive = new StepString(aIsArchive); 
		public const string aIsArchive = "IsArchive"; 
        #endregion IsArchive
		#region NumberByTypeInYear

		public static readonly StepString siaNumberByTypeInYear = new StepString(aNumberByTypeInYear); 
		public const string aNumberByTypeInYear = "NumberByTypeInYear"; 
        #endregion NumberByTypeInYear
		#region NumberTotalByTypeInYear

		public static readonly StepString siaNumberTotalByTypeInYear = new StepString(aNumberTotalByTypeInYear); 
		public const string aNumberTotalByTypeInYear = "NumberTotalByTypeInYear"; 
        #endregion NumberTotalByTypeInYear
		#region NumberInYear

		public static readonly StepString siaNumberInYear = new StepString(aNumberInYear); 
		public const string aNumberInYear = "NumberInYear"; 
        #endregion NumberInYear
		#region Description

		public static readonly StepString siaDescription = new StepString(aDescription); 
		public const string aDescription = "Description"; 
        #endregion Description
		#region NumberByExpCodeInYear

		public static readonly StepString siaNumberByExpCodeInYear = new StepString(aNumberByExpCodeInYear); 
		public const string aNumberByExpCodeInYear = "NumberByExpCodeInYear"; 
        #endregion NumberByExpCodeInYear
		#region MedicalActType

        /// <summary>
        /// Values of the MedicalActType choice. For MedicalRequestItems, CalculateAttribute maps _1
        /// to the MEE list, _2 to the EKMP list and _0 to the MEK list.
        /// </summary>
        public static class _MedicalActType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		public static readonly StepString sichMedicalActType = new StepString(chMedicalActType); 
		public const string chMedicalActType = "MedicalActType"; 
        #endregion MedicalActType
		#region MedicalRequest

		public static readonly StepString sipMedicalRequest = new StepString(pMedicalRequest); 
		public const string pMedicalRequest = "MedicalRequest"; 

        #endregion MedicalRequest
		#region Users

		public static readonly StepString sipUsers = new StepString(pUsers); 
		public const string pUsers = "Users"; 

        #endregion Users
		#region Schet

		public static readonly StepString sipSchet = new StepString(pSchet); 
		public const string pSchet = "Schet"; 

        #endregion Schet
		#region F006ControlType

		public static readonly StepString sipF006ControlType = new StepString(pF006ControlType); 
		public const string pF006ControlType = "F006ControlType"; 

        #endregion F006ControlType
		#region MainMedicalAct

		public static readonly StepString sipMainMedicalAct = new StepString(pMainMedicalAct); 
		public const string pMainMedicalAct = "MainMedicalAct"; 

        #endregion MainMedicalAct
		#region Worker

		public static readonly StepString sipWorker = new StepString(pWorker); 
		public const string pWorker = "Worker"; 

        #endregion Worker
		#region MedicalActSum

		public static readonly StepString silMedicalActSum = new StepString(lMedicalActSum); 
		public const string lMedicalActSum = "MedicalActSum"; 

        #endregion MedicalActSum
		#region MedicalRequestItemsMEE

		public static readonly StepString sicMedicalRequestItemsMEE = new StepString(cMedicalRequestItemsMEE); 
		public const string cMedicalRequestItemsMEE = "MedicalRequestItemsMEE"; 
        #endregion MedicalRequestItemsMEE
		#region MedicalRequestItemsEKMP

		public static readonly StepString sicMedicalRequestItemsEKMP = new StepString(cMedicalRequestItemsEKMP); 
		public const string cMedicalRequestItemsEKMP = "MedicalRequestItemsEKMP"; 
        #endregion MedicalRequestItemsEKMP
		#region MedicalRequestItemsMEK

		public static readonly StepString sicMedicalRequestItemsMEK = new StepString(cMedicalRequestItemsMEK); 
		public const string cMedicalRequestItemsMEK = "MedicalRequestItemsMEK"; 
        #endregion MedicalRequestItemsMEK
		#region MedicalActSanks

		public static readonly StepString sicMedicalActSanks = new StepString(cMedicalActSanks); 
		public const string cMedicalActSanks = "MedicalActSanks"; 
        #endregion MedicalActSanks
		#region MtrSchetOutLinks

		public static readonly StepString sicMtrSchetOutLinks = new StepString(cMtrSchetOutLinks); 
		public const string cMtrSchetOutLinks = "MtrSchetOutLinks"; 
        #endregion MtrSchetOutLinks
		#region MedicalRequestItems

		/// <summary>
		/// MedicalRequestItems and MedicalErrors have no typed property in this class. Their
		/// contents come only from the matching cases in CalculateAttribute.
		/// </summary>
		public static readonly StepString sicMedicalRequestItems = new StepString(cMedicalRequestItems); 
		public const string cMedicalRequestItems = "MedicalRequestItems"; 
        #endregion MedicalRequestItems
		#region MedicalErrors

		public static readonly StepString sicMedicalErrors = new StepString(cMedicalErrors); 
		public const string cMedicalErrors = "MedicalErrors"; 
        #endregion MedicalErrors
		#region IsSended

        /// <summary>
        /// Values of the calculated IsSended choice: CalculateAttribute sets _0 when Worker is null
        /// and _1 when it is not.
        /// </summary>
        public static class _IsSended
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		public static readonly StepString sichIsSended = new StepString(chIsSended); 
		public const string chIsSended = "IsSended"; 
        #endregion IsSended
        #endregion MEDICAL attributes - dynamically calculated at runtime

        /// <summary>
        /// Display text for the entity. It is a const, so it can be read without an instance.
        /// </summary>
        public const string ObjectDescription = "Акт медицинской экспертизы";


        /// <summary>
        /// Runs the base initialization first, so these defaults replace anything the base set. A
        /// new act starts unarchived and unconfirmed, with DatePost set to the time returned by
        /// LocalConfiguration.GetDateTime.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            IsArchive.Value = false;
            IsConfirm.Value = false;
            DatePost.Value = LocalConfiguration.GetDateTime();
        }


        /// <summary>
        /// The base adds its commands first and the new-object command is removed afterwards.
        /// Removing it before the base call would leave nothing to remove, and the command would
        /// come back.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(NewObjectCommandName);

        }

        /// <summary>
        /// Hides the base _Entity. The public constructor and both GetInstance overloads use this
        /// name, so it must match the entity's registered name.
        /// </summary>
        public new const string _Entity = "IXRARIX.MEDICAL_ACT";


        /// <summary>
        /// IsConfirm, Worker and IsArchive are requested in every context. The two type checks are
        /// separate if blocks, so a context that is of both types gets both extra sets.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection paths = base.GetRequiredAttributes(context);
            paths.Add(siaIsConfirm);
            paths.Add(sipWorker);

            // InternalValidate compares DateConfirm and DateOfPay, so both must be loaded when
            // validating.
            if (context is ValidationContext)
            {
                paths.Add(siaDateConfirm);
                paths.Add(siaDateOfPay);
            }

            if (context is CommandValidationContext)
            {
                // The first path loads the child link list itself. The second walks from each link
                // through its MtrSchetOut reference to the SCHET Status choice.
                paths.Add(new Path(sicMtrSchetOutLinks));
                paths.Add(new Path(sicMtrSchetOutLinks, MTR_SCHET_OUT_LINK.sipMtrSchetOut, SCHET.sichStatus));
            }

            paths.Add(siaIsArchive);
            return paths;
        }

        /// <summary>
        /// The base validation runs first, and the date rule adds to its collection. The check is
        /// skipped unless both dates are set. For example, DateConfirm on the 10th and DateOfPay on
        /// the 15th records the message under DateOfPay. Equal dates, or DateConfirm on the 20th,
        /// pass.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            var errors = base.InternalValidate(context);

            if (!DateConfirm.IsNull && !DateOfPay.IsNull)
            {
                if (DateConfirm.Value < DateOfPay.Value)
                {
                    errors[this, siaDateOfPay] = "Дата закрытия не может быть меньше даты направления на оплату";
                }
            }

            return errors;
        }

		/// <summary>
		/// Fills calculated attributes by matching the field's description name. Names this switch
		/// does not handle go to the base implementation.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{

           
            switch (of.Description.Name)
            {
                // Collects errors from every item in the MEE, EKMP and MEK lists, in that order,
                // keeping only those whose SanctionType equals this act's MedicalActType. For
                // example, with type 2, an item with errors of sanction types 2 and 1 adds only
                // the first. The errors are added straight to the field's real list.
                case cMedicalErrors:
            {
                var ce = (ChildList)of.Value;
                IChildFieldRealList list = ce.GetRealList();

                    foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsMEE)
                    {
                        foreach (MEDICAL_ERROR me in rec.MedicalErrors)
                        {
                            if (me.SanctionType.Value == MedicalActType.Value)
                            {
                                list.Add(me);
                            }
                        }
                    }

                    foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsEKMP)
                    {
                        foreach (MEDICAL_ERROR me in rec.MedicalErrors)
                        {
                            if (me.SanctionType.Value == MedicalActType.Value)
                            {
                                list.Add(me);
                            }
                        }
                    }

                    foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsMEK)
                    {
                        foreach (MEDICAL_ERROR me in rec.MedicalErrors)
                        {
                            if (me.SanctionType.Value == MedicalActType.Value)
                            {
                                list.Add(me);
                            }
                        }
                    }
                }
                break;
                // Copies the items of exactly one child list into the field's real list, chosen by
                // MedicalActType. A type of 1 takes MEE, 2 takes EKMP and 0 takes MEK. Any other
                // value, or a null-valued choice that matches none of them, leaves the list as it
                // was.
                case cMedicalRequestItems:
            {
                var ce = (ChildList)of.Value;
                IChildFieldRealList list = ce.GetRealList();
                    if (MedicalActType.Value == _MedicalActType._1)
                    {
                        foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsMEE)
                        {
                            list.Add(rec);
                        }
                    }
                    else
                    {
                        if (MedicalActType.Value == _MedicalActType._2)
                        {
                            foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsEKMP)
                            {
                                list.Add(rec);
                            }
                        }
                        else
                        {
                            if (MedicalActType.Value == _MedicalActType._0)
                            {
                                foreach (MEDICAL_REQUEST_ITEM rec in MedicalRequestItemsMEK)
                                {
                                    list.Add(rec);
                                }
                            }
                        }
                    }
                }
                break;
                // Derived only from whether the Worker reference is set. No other field affects
                // it.
                case chIsSended:
                    {
                        if (Worker == null)
                        {
                            of.Value=0;
                        }
                        else
                        {
                            of.Value=1;
                        }
                    }
                    break;
                // Every attribute not handled above is calculated by the base, so new calculated
                // attributes need their own case before this default.
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
		}

    }

    /// <summary>
	/// Дополнительные суммы акта
	/// </summary>
	[System.Serializable()]
	public class MEDICAL_ACT_SUM :IESDataObject
	{

		#region Constructors
     
		/// <summary>
		/// Public constructor binds to this class's own _Entity, not the act's.
		/// </summary>
		public MEDICAL_ACT_SUM() : base(_Entity) {}
		
		/// <summary>
		/// Used by the parameterless KernelGetObject override to build a blank object that keeps
		/// the current DataName.
		/// </summary>
		protected MEDICAL_ACT_SUM (string DataName) : base(DataName) {}

		protected MEDICAL_ACT_SUM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
  
		/// <summary>
		/// Serialization constructor for the [Serializable] class; all state goes through the base.
		/// </summary>
		protected MEDICAL_ACT_SUM(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#endregion

		/// <summary>
		/// Lets the base create MEDICAL_ACT_SUM instances when loading by description, apartment
		/// and key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MEDICAL_ACT_SUM(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new MEDICAL_ACT_SUM(DataName);
		}

        #region Fields
        #region MedicalActSumID
        
		public GuidField MedicalActSumID { get { return (GuidField)Fields[aMedicalActSumID]; } }
        #endregion	// MedicalActSumID
        #region ItemsCount
        
		/// <summary>
		/// Integer count, unlike ActSum, which is decimal. Both are stored on this entity, not on
		/// the act.
		/// </summary>
		public IntField ItemsCount { get { return (IntField)Fields[aItemsCount]; } }
        #endregion	// ItemsCount
        #region ActSum
        
		public DecimalField ActSum { get { return (DecimalField)Fields[aActSum]; } }
        #endregion	// ActSum
        #region MedicalAct
        
		/// <summary>
		/// Back reference to the owning act, read and written through the field's Value like the
		/// act's own references.
		/// </summary>
		public MEDICAL_ACT MedicalAct { 
			get { return (MEDICAL_ACT)Fields[pMedicalAct].Value; }
			set { Fields[pMedicalAct].Value = value; }
		}
        #endregion	// MedicalAct

        #endregion Fields

		/// <summary>
		/// Typed factory. It uses the given apartment if there is one, otherwise the base static
		/// GetInstance, with isNew defaulting to true.
		/// </summary>
		public static new MEDICAL_ACT_SUM GetInstance(bool isNew = true, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT_SUM)BaseObject.GetInstance(_Entity, isNew);
            }
			return (MEDICAL_ACT_SUM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads a sums object by primary key through the given apartment, or through the base when
		/// none is given.
		/// </summary>
		public static new MEDICAL_ACT_SUM GetInstance(object primaryKey, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT_SUM)BaseObject.GetInstance(_Entity, primaryKey);
            }
			return (MEDICAL_ACT_SUM)apartment.GetInstance(_Entity, primaryKey);
		}

        #region MEDICAL_ACT_SUM attributes - dynamically calculated at runtime


        #region Identifier

		public static readonly StepString siaMedicalActSumID = new StepString(aMedicalActSumID); 
		public const string aMedicalActSumID = "MedicalActSumID"; 
        #endregion Identifier
		#region ItemsCount

		/// <summary>
		/// These names repeat the act's ItemsCount and ActSum constants, but they belong to this
		/// class and key this entity's Fields collection.
		/// </summary>
		public static readonly StepString siaItemsCount = new StepString(aItemsCount); 
		public const string aItemsCount = "ItemsCount"; 
        #endregion ItemsCount
		#region ActSum

		public static readonly StepString siaActSum = new StepString(aActSum); 
		public const string aActSum = "ActSum"; 
        #endregion ActSum
		#region MedicalAct

		public static readonly StepString sipMedicalAct = new StepString(pMedicalAct); 
		public const string pMedicalAct = "MedicalAct"; 

        #endregion MedicalAct
        #endregion MEDICAL_ACT_SUM attributes - dynamically calculated at runtime

        public const string ObjectDescription = "Дополнительные суммы акта";


        /// <summary>
        /// Hides the base _Entity. The constructor and factories of this class depend on it.
        /// </summary>
        public new const string _Entity = "IXRARIX.MEDICAL_ACT_SUM";
    }

    /// <summary>
	/// Настройки группировки мед. актов
	/// </summary>
	[System.Serializable()]
	public class MEDICAL_ACT_GROUPING :IESDataObject
	{

		#region Constructors
     
		/// <summary>
		/// Public constructor binds to the grouping entity's _Entity name.
		/// </summary>
		public MEDICAL_ACT_GROUPING() : base(_Entity) {}
		
		/// <summary>
		/// Used by the parameterless KernelGetObject override to build an empty object with the
		/// same DataName.
		/// </summary>
		protected MEDICAL_ACT_GROUPING (string DataName) : base(DataName) {}

		protected MEDICAL_ACT_GROUPING(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
  
		/// <summary>
		/// Serialization constructor. The base restores all state.
		/// </summary>
		protected MEDICAL_ACT_GROUPING(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#endregion

		/// <summary>
		/// Lets the base create MEDICAL_ACT_GROUPING instances when it loads them.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MEDICAL_ACT_GROUPING(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new MEDICAL_ACT_GROUPING(DataName);
		}

        #region Fields
        #region MedicalActGroupingID
        
		public GuidField MedicalActGroupingID { get { return (GuidField)Fields[aMedicalActGroupingID]; } }
        #endregion	// MedicalActGroupingID
        #region Name
        
		public StringField Name { get { return (StringField)Fields[aName]; } }
        #endregion	// Name
        #region GroupingLexem
        
		/// <summary>
		/// Text field read and written through .Value, like Name.
		/// </summary>
		public StringField GroupingLexem { get { return (StringField)Fields[aGroupingLexem]; } }
        #endregion	// GroupingLexem

        #endregion Fields

		/// <summary>
		/// Typed factory. It uses the apartment when given, otherwise the base static GetInstance.
		/// </summary>
		public static new MEDICAL_ACT_GROUPING GetInstance(bool isNew = true, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT_GROUPING)BaseObject.GetInstance(_Entity, isNew);
            }
			return (MEDICAL_ACT_GROUPING)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Fetches a grouping setting by primary key, with the same apartment choice as above.
		/// </summary>
		public static new MEDICAL_ACT_GROUPING GetInstance(object primaryKey, Apartment apartment = null)
		{
            if (apartment == null)
            {
                return (MEDICAL_ACT_GROUPING)BaseObject.GetInstance(_Entity, primaryKey);
            }
			return (MEDICAL_ACT_GROUPING)apartment.GetInstance(_Entity, primaryKey);
		}

        #region MEDICAL_ACT_GROUPING attributes - dynamically calculated at runtime


        #region Identifier

		public static readonly StepString siaMedicalActGroupingID = new StepString(aMedicalActGroupingID); 
		public const string aMedicalActGroupingID = "MedicalActGroupingID"; 
        #endregion Identifier
		#region Name

		public static readonly StepString siaName = new StepString(aName); 
		public const string aName = "Name"; 
        #endregion Name
		#region GroupingLexem

		public static readonly StepString siaGroupingLexem = new StepString(aGroupingLexem); 
		public const string aGroupingLexem = "GroupingLexem"; 
        #endregion GroupingLexem

        #endregion MEDICAL_ACT_GROUPING attributes - dynamically calculated at runtime

        public const string ObjectDescription = "Настройки группировки мед. актов";

        /// <summary>
        /// Name is the field object looked up in Fields. When that lookup yields null the base text
        /// is used. Otherwise the stored Name string is returned as the display text.
        /// </summary>
        public override string ToString()
        {
            if (Name == null)
            {
                return base.ToString();
            }
            else
            {
                return Name.Value;
            }
        }

        /// <summary>
        /// Hides the base _Entity. It is used by this class's constructor and both GetInstance
        /// overloads.
        /// </summary>
        public new const string _Entity = "IXRARIX.MEDICAL_ACT_GROUPING";
    }
}
