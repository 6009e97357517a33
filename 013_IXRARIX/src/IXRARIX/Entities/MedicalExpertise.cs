/*
 * Declares three persistent entity classes on the GEst object model: a selection group, a selected
 * case and a selected invoice. Each class reads and writes its data through the inherited Fields
 * indexer, keyed by its string constants. The StepString statics carry the same names for use as
 * attribute paths. The group and the case each reference a MEDICAL_EXPERTISE_SCHET, and the SCHET
 * exposes child lists named for cases, groups and request links. Instances come from the static
 * GetInstance overloads, which use either a given Apartment or the global BaseObject lookup; the
 * KernelGetObject overrides supply the concrete type when the base class builds an object. Beyond
 * field access, the case computes its IsTaking flag from its error children, adjusts validation
 * and hides create and delete commands; the invoice starts ItemCount at zero.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Expression;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;

using ZENDATRA.Entities;

namespace IXRARIX.Entities 
{
    /// <summary>
    /// Entity bound to "IES.MEDICAL_EXPERTISE_GROUP", with a GUID key, case and person counters,
    /// and references to a MEDICAL_EXPERTISE_SCHET and an EXPERTISE_ERROR. TakingItemsCount has a
    /// name constant and a StepString but no typed property, so it is read through
    /// Fields[aTakingItemsCount].
    /// </summary>
    [Serializable]
    public class MEDICAL_EXPERTISE_GROUP : IESDataObject
    {    
        //Константы      
        /// <summary>
        /// Идентификатор группы медицинской экспертизы
        /// </summary>
        public const string aMedicalExpertiseGroupID = @"MedicalExpertiseGroupID";        
        /// <summary>
        /// К-во случаев в группе экспертизы
        /// </summary>
        public const string aItemsCount = @"ItemsCount";
        /// <summary>
        /// К-во случаев, для которых есть хотя бы одна ошибка, отмеченная как принимаемая
        /// </summary>
        public const string aTakingItemsCount = @"TakingItemsCount";
        /// <summary>
        ///  Количество людей, которые попали в данную группу по обоим параметрам (выбранный период и категория экспертизы)
        /// </summary>
        public const string aPeoplesCount = @"PeoplesCount";
        /// <summary>
        /// Реестр, к которому относится данная группа экспертизы
        /// </summary>
        public const string pMedicalExpertiseReestr = @"MedicalExpertiseReestr";
        /// <summary>
        /// Ошибка, к которой приписана данная группа экспертизы
        /// </summary>
        public const string pExpertiseError = @"ExpertiseError";
        /// <summary>
        /// Описание объекта IES.MEDICAL_EXPERTISE_GROUP
        /// </summary>
        public const string ObjectDescription = @"Группа отбора медицинской экспертизы";
        /// <summary>
        /// Полное имя объекта IES.MEDICAL_EXPERTISE_GROUP
        /// </summary>
        public const string _Entity = @"IES.MEDICAL_EXPERTISE_GROUP";
        /// <summary>
        /// The entity name passed here has to stay identical to _Entity, because GetInstance looks
        /// objects up by _Entity while this constructor tags new objects with the literal.
        /// </summary>
        public MEDICAL_EXPERTISE_GROUP() 
        : base(@"IES.MEDICAL_EXPERTISE_GROUP") {}

        /// <summary>
        /// Takes an arbitrary data name; the parameterless KernelGetObject uses it to build a fresh
        /// object under this instance's DataName.
        /// </summary>
        protected MEDICAL_EXPERTISE_GROUP(string DataName) : base(DataName) {}
         
        /// <summary>
        /// Builds an object for a given description, apartment and primary key; the three-argument
        /// KernelGetObject routes through here.
        /// </summary>
        protected MEDICAL_EXPERTISE_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {} 

        /// <summary>
        /// The serialization constructor that the [Serializable] pattern needs; it hands the stream
        /// data straight to the base.
        /// </summary>
        protected MEDICAL_EXPERTISE_GROUP(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Overridden so that objects the base class creates from a description and key come back
        /// as MEDICAL_EXPERTISE_GROUP instead of a base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_EXPERTISE_GROUP(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_EXPERTISE_GROUP(DataName);
        }
        /// <summary>
        /// Typed accessors cast the stored field object directly. If the field registered under the
        /// name has a different type, the cast throws InvalidCastException.
        /// </summary>
        public GuidField MedicalExpertiseGroupID {
            get { return (GuidField) Fields[aMedicalExpertiseGroupID]; }
        }
        public IntField ItemsCount {
            get { return (IntField) Fields[aItemsCount]; }
        }
        public IntField PeoplesCount {
            get { return (IntField) Fields[aPeoplesCount]; }
        }
        /// <summary>
        /// Reference properties work on the field's Value rather than on the field itself. The
        /// getter casts whatever object is stored, and the setter replaces it.
        /// </summary>
        public MEDICAL_EXPERTISE_SCHET MedicalExpertiseReestr
        {
            get { return (MEDICAL_EXPERTISE_SCHET) Fields[pMedicalExpertiseReestr].Value; }
            set { Fields[pMedicalExpertiseReestr].Value = value; }
        }
        public EXPERTISE_ERROR ExpertiseError
        {
            get { return (EXPERTISE_ERROR) Fields[pExpertiseError].Value; }
            set { Fields[pExpertiseError].Value = value; }
        }
        /// <summary>
        /// With a null apartment the call goes to the static BaseObject.GetInstance; otherwise that
        /// apartment resolves the object. A bool argument such as GetInstance(false) binds to this
        /// overload, while any non-bool key binds to the primaryKey overload.
        /// </summary>
        public static MEDICAL_EXPERTISE_GROUP GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_GROUP)BaseObject.GetInstance(MEDICAL_EXPERTISE_GROUP._Entity, isNew);
            }
            else
                return (MEDICAL_EXPERTISE_GROUP)apartment.GetInstance(MEDICAL_EXPERTISE_GROUP._Entity, isNew);            
        }

        /// <summary>
        /// Loads an existing object by key, through the apartment when one is given and through
        /// BaseObject otherwise. A key statically typed as object, even a boxed bool, binds here
        /// and not to the isNew overload.
        /// </summary>
        public static MEDICAL_EXPERTISE_GROUP GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_GROUP)BaseObject.GetInstance(MEDICAL_EXPERTISE_GROUP._Entity, primaryKey);
            }
            return (MEDICAL_EXPERTISE_GROUP)apartment.GetInstance(MEDICAL_EXPERTISE_GROUP._Entity, primaryKey);
        }
        /// <summary>
        /// Идентификатор группы медицинской экспертизы
        /// </summary>
        public static readonly StepString siaMedicalExpertiseGroupID = new StepString("MedicalExpertiseGroupID");        
        /// <summary>
        /// К-во случаев в группе экспертизы
        /// </summary>
        public static readonly StepString siaItemsCount = new StepString("ItemsCount");
        /// <summary>
        /// К-во случаев, для которых есть хотя бы одна ошибка, отмеченная как принимаемая
        /// </summary>
        public static readonly StepString siaTakingItemsCount = new StepString("TakingItemsCount");
        /// <summary>
        ///  Количество людей, которые попали в данную группу по обоим параметрам (выбранный период и категория экспертизы)
        /// </summary>
        public static readonly StepString siaPeoplesCount = new StepString("PeoplesCount");
        /// <summary>
        /// Реестр, к которому относится данная группа экспертизы
        /// </summary>
        public static readonly StepString sipMedicalExpertiseReestr = new StepString("MedicalExpertiseReestr");
        /// <summary>
        /// Ошибка, к которой приписана данная группа экспертизы
        /// </summary>
        public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");
    }
    /// <summary>
    /// Entity bound to "IES.MEDICAL_EXPERTISE_ITEM". It references a MEDICAL_EXPERTISE_SCHET, a
    /// SCHET_SLUCH_ACCOMPLISHED, an SMO_ACT_ITEM and a MEDICAL_EXPERTISE, and owns a child list of
    /// MEDICAL_EXPERTISE_ERROR objects. Its IsTaking value is computed from that list rather than
    /// stored through a property.
    /// </summary>
    [Serializable]
    public class MEDICAL_EXPERTISE_ITEM : IESDataObject
    {    
        //Константы      
        /// <summary>
        /// Идентификатор экспертного случая
        /// </summary>
        public const string aMedicalExpertiseItemID = @"MedicalExpertiseItemID";        
        /// <summary>
        /// Разметка счетов, в которой случай попал в отбор
        /// </summary>
        public const string pMedicalExpertiseSchet = @"MedicalExpertiseSchet";
        /// <summary>
        /// Оконченный случай
        /// </summary>
        public const string pSchetSluchAccomplished = @"SchetSluchAccomplished";
        /// <summary>
        /// Позиция акта
        /// </summary>
        public const string pSmoActItem = @"SmoActItem";
        /// <summary>
        /// Объект экспертизы
        /// </summary>
        public const string pMedicalExpertise = @"MedicalExpertise";
        /// <summary>
        /// Коллекция всех ошибок МЭ случая
        /// </summary>
        public const string cMedicalExpertiseErrors = @"MedicalExpertiseErrors";
        /// <summary>
        /// Name of a calculated attribute that has no typed property; CalculateAttribute fills it
        /// in from the error children.
        /// </summary>
        public const string aIsTaking = @"IsTaking";
        /// <summary>
        /// Описание объекта IES.MEDICAL_EXPERTISE_ITEM
        /// </summary>
        public const string ObjectDescription = @"Случай, вошедший в отбор";
        /// <summary>
        /// Полное имя объекта IES.MEDICAL_EXPERTISE_ITEM
        /// </summary>
        public const string _Entity = @"IES.MEDICAL_EXPERTISE_ITEM";
        /// <summary>
        /// As with the group, the literal must match _Entity for GetInstance lookups to find
        /// objects made here.
        /// </summary>
        public MEDICAL_EXPERTISE_ITEM() 
        : base(@"IES.MEDICAL_EXPERTISE_ITEM") {}

        protected MEDICAL_EXPERTISE_ITEM(string DataName) : base(DataName) {}
         
        protected MEDICAL_EXPERTISE_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {} 

        protected MEDICAL_EXPERTISE_ITEM(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Gives the base class a MEDICAL_EXPERTISE_ITEM, so the CalculateAttribute, validation and
        /// command overrides below apply to objects it builds.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_EXPERTISE_ITEM(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_EXPERTISE_ITEM(DataName);
        }
        public GuidField MedicalExpertiseItemID {
            get { return (GuidField) Fields[aMedicalExpertiseItemID]; }
        }
        public MEDICAL_EXPERTISE_SCHET MedicalExpertiseSchet
        {
            get { return (MEDICAL_EXPERTISE_SCHET) Fields[pMedicalExpertiseSchet].Value; }
            set { Fields[pMedicalExpertiseSchet].Value = value; }
        }
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get { return (SCHET_SLUCH_ACCOMPLISHED) Fields[pSchetSluchAccomplished].Value; }
            set { Fields[pSchetSluchAccomplished].Value = value; }
        }
        public SMO_ACT_ITEM SmoActItem
        {
            get { return (SMO_ACT_ITEM) Fields[pSmoActItem].Value; }
            set { Fields[pSmoActItem].Value = value; }
        }
        public MEDICAL_EXPERTISE MedicalExpertise
        {
            get { return (MEDICAL_EXPERTISE) Fields[pMedicalExpertise].Value; }
            set { Fields[pMedicalExpertise].Value = value; }
        }
        /// <summary>
        /// CalculateAttribute iterates this list and casts each element to MEDICAL_EXPERTISE_ERROR.
        /// </summary>
        public ChildList MedicalExpertiseErrors
        {
            get { return (ChildList) Fields[cMedicalExpertiseErrors]; }
        }
        /// <summary>
        /// Same routing as the group's factory: the given apartment if there is one, otherwise
        /// BaseObject, with isNew passed through unchanged.
        /// </summary>
        public static MEDICAL_EXPERTISE_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_ITEM)BaseObject.GetInstance(MEDICAL_EXPERTISE_ITEM._Entity, isNew);
            }
            else
                return (MEDICAL_EXPERTISE_ITEM)apartment.GetInstance(MEDICAL_EXPERTISE_ITEM._Entity, isNew);            
        }

        /// <summary>
        /// Looks the case up by key through the chosen apartment or the global lookup.
        /// </summary>
        public static MEDICAL_EXPERTISE_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_ITEM)BaseObject.GetInstance(MEDICAL_EXPERTISE_ITEM._Entity, primaryKey);
            }
            return (MEDICAL_EXPERTISE_ITEM)apartment.GetInstance(MEDICAL_EXPERTISE_ITEM._Entity, primaryKey);
        }
        /// <summary>
        /// Chooses the calculation by field name. IsTaking becomes true when at least one error
        /// child has a non-null IsTaking equal to true. Every other field goes to the base
        /// implementation along with the step.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            switch (of.Description.Name)
            {     
                 case aIsTaking:
                    // Setting false first means an empty error list, or one whose flags are all
                    // null or false, yields false rather than leaving the value unset.
                    of.Value = false;
                    // Each element is cast to MEDICAL_EXPERTISE_ERROR, so a child of any other
                    // type throws InvalidCastException here.
                    foreach (MEDICAL_EXPERTISE_ERROR error in this.MedicalExpertiseErrors)
                    {
                        // IsNull is checked before Value, so an unset flag counts as not taking.
                        // For errors flagged [null, false, true], the first two are skipped and
                        // the third sets true.
                        if (error.IsTaking.IsNull == false
                         && error.IsTaking.Value == true)
                        {
                            of.Value = true;
                            // The first true flag settles the result, so the rest of the list is
                            // not read.
                            break;
                        }
                    }
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
        /// <summary>
        /// During validation the expertise, the accomplished case and the invoice markup are added
        /// to the base required paths. For any other RequiredAttributeContext the base list comes
        /// back unchanged.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);
            if (context is ValidationContext)
            {
                result.Add(sipMedicalExpertise);
                result.Add(sipSchetSluchAccomplished);
                result.Add(sipMedicalExpertiseSchet);
            }
            return result;
        }
        /// <summary>
        /// For the "web_expertise" context, a missing MedicalExpertiseSchet is tolerated when both
        /// SchetSluchAccomplished and MedicalExpertise are set. The required-field error that
        /// GetRequiredAttributes produced for it is then dropped. Other contexts return the base
        /// result as is.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            var result = base.InternalValidate(context);
            switch (context.Context)
            {
                case "web_expertise":
                    // The else branch runs only when the invoice markup is null and the other two
                    // references are set. For example, Schet null with both others present removes
                    // the error, while Schet null with MedicalExpertise also null leaves it.
                    if (this.MedicalExpertiseSchet != null
                     || this.SchetSluchAccomplished == null
                     || this.MedicalExpertise == null)
                     {
                         
                     }
                    else
                    {
                        // Only the error tied to this object and the pMedicalExpertiseSchet path
                        // is removed; errors on other fields stay.
                        result.RemoveErrorMessage(this, pMedicalExpertiseSchet);
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// The base builds the full command set first and the two standard commands are removed
        /// afterwards. Removing them before the base call would let the base add them back.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            // Without the new-object command, cases cannot be created from this command set.
            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }
        /// <summary>
        /// Идентификатор экспертного случая
        /// </summary>
        public static readonly StepString siaMedicalExpertiseItemID = new StepString("MedicalExpertiseItemID");
        /// <summary>
        /// Разметка счетов, в которой случай попал в отбор
        /// </summary>
        public static readonly StepString sipMedicalExpertiseSchet = new StepString("MedicalExpertiseSchet");
        /// <summary>
        /// Оконченный случай
        /// </summary>
        public static readonly StepString sipSchetSluchAccomplished = new StepString("SchetSluchAccomplished");
        /// <summary>
        /// Позиция акта
        /// </summary>
        public static readonly StepString sipSmoActItem = new StepString("SmoActItem");
        /// <summary>
        /// Объект экспертизы
        /// </summary>
        public static readonly StepString sipMedicalExpertise = new StepString("MedicalExpertise");
        /// <summary>
        /// Коллекция всех ошибок МЭ случая
        /// </summary>
        public static readonly StepString sicMedicalExpertiseErrors = new StepString("MedicalExpertiseErrors");
        /// <summary>
        /// Path for the calculated IsTaking attribute; it has no matching property.
        /// </summary>
        public static readonly StepString siaIsTaking = new StepString("IsTaking");
    }
    /// <summary>
    /// Entity bound to "IES.MEDICAL_EXPERTISE_SCHET". It references a MEDICAL_EXPERTISE and a SCHET
    /// and exposes child lists named for cases, groups and request links. ItemCount starts at zero
    /// on initialization. ActualItemsCount and MedicalRequest have name constants and StepStrings
    /// but no typed properties, so they are reached through Fields.
    /// </summary>
    [Serializable]
    public class MEDICAL_EXPERTISE_SCHET : IESDataObject
    {    
        //Константы      
        /// <summary>
        /// Идентификатор счета, попавшего в отбор
        /// </summary>
        public const string aMedicalExpertiseSchetID = @"MedicalExpertiseSchetID";        
        /// <summary>
        /// К-во случаев в разметке счета
        /// </summary>
        public const string aItemCount = @"ItemCount";
        /// <summary>
        /// Количество фактических случаев, то есть без учета исключенных обращений
        /// </summary>
        public const string aActualItemsCount = @"ActualItemsCount";
        /// <summary>
        /// Отбор
        /// </summary>
        public const string pMedicalExpertise = @"MedicalExpertise";
        /// <summary>
        /// Счет
        /// </summary>
        public const string pSchet = @"Schet";
        /// <summary>
        /// Запрос по реестру
        /// </summary>
        public const string pMedicalRequest = @"MedicalRequest";
        /// <summary>
        /// Коллекция позиции счета (случаи счета)
        /// </summary>
        public const string cMedicalExpertiseItems = @"MedicalExpertiseItems";
        /// <summary>
        /// Name of the child collection returned by MedicalExpertiseGroups.
        /// </summary>
        public const string cMedicalExpertiseGroups = @"MedicalExpertiseGroups";
        /// <summary>
        /// Коллекция связей с запросом
        /// </summary>
        public const string cMedicalRequestSchets = @"MedicalRequestSchets";
        /// <summary>
        /// Описание объекта IES.MEDICAL_EXPERTISE_SCHET
        /// </summary>
        public const string ObjectDescription = @"Счет, вошедший в отбор";
        /// <summary>
        /// Полное имя объекта IES.MEDICAL_EXPERTISE_SCHET
        /// </summary>
        public const string _Entity = @"IES.MEDICAL_EXPERTISE_SCHET";
        /// <summary>
        /// The literal must equal _Entity so that objects created here are the ones GetInstance
        /// finds by entity name.
        /// </summary>
        public MEDICAL_EXPERTISE_SCHET() 
        : base(@"IES.MEDICAL_EXPERTISE_SCHET") {}

        protected MEDICAL_EXPERTISE_SCHET(string DataName) : base(DataName) {}
         
        protected MEDICAL_EXPERTISE_SCHET(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {} 

        protected MEDICAL_EXPERTISE_SCHET(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Returns this concrete type, so objects the base class builds get the Initialize override
        /// below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_EXPERTISE_SCHET(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_EXPERTISE_SCHET(DataName);
        }
        /// <summary>
        /// Like the other typed accessors, this casts the field object and throws if it is
        /// registered with another field type.
        /// </summary>
        public GuidField MedicalExpertiseSchetID {
            get { return (GuidField) Fields[aMedicalExpertiseSchetID]; }
        }
        public IntField ItemCount {
            get { return (IntField) Fields[aItemCount]; }
        }
        public MEDICAL_EXPERTISE MedicalExpertise
        {
            get { return (MEDICAL_EXPERTISE) Fields[pMedicalExpertise].Value; }
            set { Fields[pMedicalExpertise].Value = value; }
        }
        public SCHET Schet
        {
            get { return (SCHET) Fields[pSchet].Value; }
            set { Fields[pSchet].Value = value; }
        }
        /// <summary>
        /// These three collection properties return the ChildList field objects themselves, not
        /// copies of their contents.
        /// </summary>
        public ChildList MedicalExpertiseItems
        {
            get { return (ChildList) Fields[cMedicalExpertiseItems]; }
        }
        public ChildList MedicalExpertiseGroups
        {
            get { return (ChildList) Fields[cMedicalExpertiseGroups]; }
        }
        public ChildList MedicalRequestSchets
        {
            get { return (ChildList) Fields[cMedicalRequestSchets]; }
        }
        /// <summary>
        /// Creates or obtains an invoice entry, through the given apartment when one is passed and
        /// through BaseObject otherwise.
        /// </summary>
        public static MEDICAL_EXPERTISE_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_SCHET)BaseObject.GetInstance(MEDICAL_EXPERTISE_SCHET._Entity, isNew);
            }
            else
                return (MEDICAL_EXPERTISE_SCHET)apartment.GetInstance(MEDICAL_EXPERTISE_SCHET._Entity, isNew);            
        }

        /// <summary>
        /// Loads an existing entry by key through the chosen apartment or the global lookup.
        /// </summary>
        public static MEDICAL_EXPERTISE_SCHET GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (MEDICAL_EXPERTISE_SCHET)BaseObject.GetInstance(MEDICAL_EXPERTISE_SCHET._Entity, primaryKey);
            }
            return (MEDICAL_EXPERTISE_SCHET)apartment.GetInstance(MEDICAL_EXPERTISE_SCHET._Entity, primaryKey);
        }
        /// <summary>
        /// The base initialization runs first, and the zero is assigned after it, so it is the
        /// value left in ItemCount when Initialize returns.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            this.ItemCount.Value = 0;
        }
        /// <summary>
        /// In a validation context, both the expertise and the invoice references become required;
        /// MedicalRequest is not added. Any other context returns the base list unchanged.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);
            if (context is ValidationContext)
            {
                result.Add(sipMedicalExpertise);
                result.Add(sipSchet);
            }
            return result;
        }
        /// <summary>
        /// Идентификатор счета, попавшего в отбор
        /// </summary>
        public static readonly StepString siaMedicalExpertiseSchetID = new StepString("MedicalExpertiseSchetID");
        /// <summary>
        /// К-во случаев в разметке счета
        /// </summary>
        public static readonly StepString siaItemCount = new StepString("ItemCount");
        /// <summary>
        /// Количество фактических случаев, то есть без учета исключенных обращений
        /// </summary>
        public static readonly StepString siaActualItemsCount = new StepString("ActualItemsCount");
        /// <summary>
        /// Отбор
        /// </summary>
        public static readonly StepString sipMedicalExpertise = new StepString("MedicalExpertise");
        /// <summary>
        /// Счет
        /// </summary>
        public static readonly StepString sipSchet = new StepString("Schet");
        /// <summary>
        /// Запрос по реестру
        /// </summary>
        public static readonly StepString sipMedicalRequest = new StepString("MedicalRequest");
        /// <summary>
        /// Коллекция позиции счета (случаи счета)
        /// </summary>
        public static readonly StepString sicMedicalExpertiseItems = new StepString("MedicalExpertiseItems");
        /// <summary>
        /// Path for the group child collection, matching cMedicalExpertiseGroups.
        /// </summary>
        public static readonly StepString sicMedicalExpertiseGroups = new StepString("MedicalExpertiseGroups");
        /// <summary>
        /// Коллекция связей с запросом
        /// </summary>
        public static readonly StepString sicMedicalRequestSchets = new StepString("MedicalRequestSchets");
    }
}
