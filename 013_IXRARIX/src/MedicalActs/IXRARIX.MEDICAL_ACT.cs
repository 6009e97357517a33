/*
 * Defines a persistent medical act entity whose values live in a runtime field set and are reached
 * by string field name. Typed getters and setters read and write that set, while Get and GetByKey
 * create or load instances with or without a session. Overrides hook the entity into the base
 * lifecycle: default values, field changes, required-field lists and date validation.
 * ReadFieldValue computes three fields on read instead of loading them. The error list and request
 * item list come from item sets picked by the act's control type code, and IsSended depends on
 * whether a link is present.
 */
namespace MedicalActs
{
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Serializable so instances can go through the serialization constructor below. All field
    /// storage is handled by PersistentObjectBase, and this class only names and types the fields.
    /// </summary>
    [Serializable()]
    public class MedicalAct : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Static keys naming stored fields. Each string must match the field name exactly.
        /// GetRequiredFields uses isConfirmKey, workerKey, dateConfirmKey, dateOfPayKey and
        /// isArchiveKey, and ValidateDates attaches its error to dateOfPayKey.
        /// </summary>
        public static readonly FieldNames.FieldName medicalActIdKey = new FieldNames.FieldName("MedicalActID");
        public static readonly FieldNames.FieldName numberKey = new FieldNames.FieldName("Number");
        public static readonly FieldNames.FieldName isConfirmKey = new FieldNames.FieldName("IsConfirm");
        public static readonly FieldNames.FieldName datePostKey = new FieldNames.FieldName("DatePost");
        public static readonly FieldNames.FieldName dateConfirmKey = new FieldNames.FieldName("DateConfirm");
        public static readonly FieldNames.FieldName itemsCountKey = new FieldNames.FieldName("ItemsCount");
        public static readonly FieldNames.FieldName actSumKey = new FieldNames.FieldName("ActSum");
        public static readonly FieldNames.FieldName expertiseDateKey = new FieldNames.FieldName("ExpertiseDate");
        public static readonly FieldNames.FieldName additionalNumberKey = new FieldNames.FieldName("AdditionalNumber");
        public static readonly FieldNames.FieldName dateOfPayKey = new FieldNames.FieldName("DateOfPay");
        public static readonly FieldNames.FieldName isArchiveKey = new FieldNames.FieldName("IsArchive");
        public static readonly FieldNames.FieldName numberByTypeInYearKey = new FieldNames.FieldName("NumberByTypeInYear");
        public static readonly FieldNames.FieldName numberTotalByTypeInYearKey = new FieldNames.FieldName("NumberTotalByTypeInYear");
        public static readonly FieldNames.FieldName numberInYearKey = new FieldNames.FieldName("NumberInYear");
        public static readonly FieldNames.FieldName descriptionKey = new FieldNames.FieldName("Description");
        public static readonly FieldNames.FieldName numberByExpCodeInYearKey = new FieldNames.FieldName("NumberByExpCodeInYear");
        public static readonly FieldNames.FieldName medicalActTypeKey = new FieldNames.FieldName("MedicalActType");
        public static readonly FieldNames.FieldName medicalRequestKey = new FieldNames.FieldName("MedicalRequest");
        public static readonly FieldNames.FieldName usersKey = new FieldNames.FieldName("Users");
        public static readonly FieldNames.FieldName schetKey = new FieldNames.FieldName("Schet");
        public static readonly FieldNames.FieldName f006ControlTypeKey = new FieldNames.FieldName("F006ControlType");
        public static readonly FieldNames.FieldName mainMedicalActKey = new FieldNames.FieldName("MainMedicalAct");
        public static readonly FieldNames.FieldName workerKey = new FieldNames.FieldName("Worker");
        public static readonly FieldNames.FieldName medicalActSumKey = new FieldNames.FieldName("MedicalActSum");
        public static readonly FieldNames.FieldName medicalRequestItemsMeeKey = new FieldNames.FieldName("MedicalRequestItemsMEE");
        public static readonly FieldNames.FieldName medicalRequestItemsEkmpKey = new FieldNames.FieldName("MedicalRequestItemsEKMP");
        public static readonly FieldNames.FieldName medicalRequestItemsMekKey = new FieldNames.FieldName("MedicalRequestItemsMEK");
        public static readonly FieldNames.FieldName medicalRequestItemsKey = new FieldNames.FieldName("MedicalRequestItems");
        public static readonly FieldNames.FieldName medicalErrorsKey = new FieldNames.FieldName("MedicalErrors");
        public static readonly FieldNames.FieldName isSendedKey = new FieldNames.FieldName("IsSended");

        /// <summary>
        /// Public constructor bound to the entity name "IXRARIX.MEDICAL_ACT", the same string that
        /// Get and GetByKey pass to the runtime factories. The name must stay identical in all
        /// these places.
        /// </summary>
        public MedicalAct()
            :
                base("IXRARIX.MEDICAL_ACT")
        {
        }

        /// <summary>
        /// Lets a derived entity reuse this class under its own data name. CloneEntity also uses
        /// it.
        /// </summary>
        protected MedicalAct(string DataName)
            :
                base(DataName)
        {
        }

        /// <summary>
        /// Called only through CreateNew, which the base uses when it needs a new instance bound to
        /// a definition, session and primary key.
        /// </summary>
        protected MedicalAct(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            :
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor. All state is restored by the base from the serialization
        /// info.
        /// </summary>
        protected MedicalAct(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            :
                base(info, context)
        {
        }

        /// <summary>
        /// Factory hook so the base can produce instances of this concrete type rather than of the
        /// base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
        {
            return new MedicalAct(definition, session, primaryKey);
        }

        /// <summary>
        /// Builds a fresh instance from this object's data name alone. No field values are passed
        /// to the new object here.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEntity()
        {
            return (new MedicalAct(Runtime2.EntityHelper.GetDataName(this)));
        }

        /// <summary>
        /// Pattern for every plain value getter below: fetch this entity's field set, look the
        /// field up by its string name and cast the result to the expected value type. A misspelt
        /// name or mismatched type fails at run time, not at compile time. These value fields have
        /// no setter in this class, so callers change them through the returned value object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Types.IdValue MedicalActId()
        {
            return (((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalActID"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Number()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Number"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __n3bc8671d28339bdca1440b46.FlagValue IsConfirm()
        {
            return (((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "IsConfirm"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue DatePost()
        {
            return (((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DatePost"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue DateConfirm()
        {
            return (((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DateConfirm"))));
        }

        /// <summary>
        /// ActSum is typed as a money value, while the other numeric-looking fields such as
        /// NumberInYear are typed as text values.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __nc5b769568b2452f55dc268ed.MoneyValue ActSum()
        {
            return (((__nc5b769568b2452f55dc268ed.MoneyValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "ActSum"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue ExpertiseDate()
        {
            return (((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "ExpertiseDate"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue AdditionalNumber()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "AdditionalNumber"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue DateOfPay()
        {
            return (((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DateOfPay"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __n3bc8671d28339bdca1440b46.FlagValue IsArchive()
        {
            return (((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "IsArchive"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue NumberByTypeInYear()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "NumberByTypeInYear"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue NumberTotalByTypeInYear()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "NumberTotalByTypeInYear"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue NumberInYear()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "NumberInYear"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Description()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Description"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue NumberByExpCodeInYear()
        {
            return (((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "NumberByExpCodeInYear"))));
        }

        /// <summary>
        /// MedicalActType is a code value. The control type code that ReadFieldValue branches on is
        /// read through ActTypeAccessor, not through this getter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue MedicalActType()
        {
            return (((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalActType"))));
        }

        /// <summary>
        /// Reference getters differ from the value getters above: the field object is passed
        /// through ValueConverter.GetValue, which yields the referenced entity before the cast.
        /// Each matching Set method writes the entity back into the same named field with
        /// ValueWriter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public MedicalRequests.MedicalRequest MedicalRequest()
        {
            return (((MedicalRequests.MedicalRequest)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalRequest")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetMedicalRequest(MedicalRequests.MedicalRequest value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalRequest"), value);
        }

        /// <summary>
        /// The getter is named Users but returns a single user reference, matching the stored field
        /// name "Users".
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Accounts.User Users()
        {
            return (((Accounts.User)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Users")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetUsers(Accounts.User value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Users"), value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public MedicalBilling.BillingStatement Schet()
        {
            return (((MedicalBilling.BillingStatement)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetSchet(MedicalBilling.BillingStatement value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet"), value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Ixrarix.Entities.ControlTypeEntity F006ControlType()
        {
            return (((Ixrarix.Entities.ControlTypeEntity)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "F006ControlType")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetF006ControlType(Ixrarix.Entities.ControlTypeEntity value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "F006ControlType"), value);
        }

        /// <summary>
        /// Links this act to a main act entity. The getter and setter both go through the same
        /// "MainMedicalAct" field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public MedicalActModels.MainMedicalAct MainMedicalAct()
        {
            return (((MedicalActModels.MainMedicalAct)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MainMedicalAct")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetMainMedicalAct(MedicalActModels.MainMedicalAct value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MainMedicalAct"), value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Staff.Worker Worker()
        {
            return (((Staff.Worker)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Worker")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetWorker(Staff.Worker value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Worker"), value);
        }

        /// <summary>
        /// MedicalActSum is a reference to a separate sum entity and is distinct from the ActSum
        /// money value above.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Medical.Acts.MedicalActSum MedicalActSum()
        {
            return (((Medical.Acts.MedicalActSum)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalActSum")))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetMedicalActSum(Medical.Acts.MedicalActSum value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalActSum"), value);
        }

        /// <summary>
        /// Collection getters return the collection object itself, without ValueConverter
        /// unwrapping, so callers edit the live collection. The method names use Mee, Ekmp and Mek,
        /// while the stored field names are upper case, as in "MedicalRequestItemsMEE".
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __nef40760483bc017dbaefce9e.EntityCollection MedicalRequestItemsMee()
        {
            return (((__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalRequestItemsMEE"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __nef40760483bc017dbaefce9e.EntityCollection MedicalRequestItemsEkmp()
        {
            return (((__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalRequestItemsEKMP"))));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public __nef40760483bc017dbaefce9e.EntityCollection MedicalRequestItemsMek()
        {
            return (((__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "MedicalRequestItemsMEK"))));
        }

        /// <summary>
        /// Creates a new act. Without a session the stand-alone EntityFactory is used; with a
        /// session, EntityLoader creates the act within that session. The initialize flag is
        /// forwarded unchanged in both cases.
        /// </summary>
        public static MedicalAct Get(bool initialize = true, Domain.Session session = null)
        {
            if (session == null)
            {
                return (((MedicalAct)(Runtime2.EntityFactory.Create("IXRARIX.MEDICAL_ACT", initialize))));
            }

            return (((MedicalAct)(Runtime2.EntityLoader.Create(session, "IXRARIX.MEDICAL_ACT", initialize))));
        }

        /// <summary>
        /// Loads an act by primary key, through EntityCreator when no session is given and through
        /// EntityFinder inside the given session otherwise. The result is cast to MedicalAct, so
        /// the key must identify an entity of this type.
        /// </summary>
        public static MedicalAct GetByKey(object key, Domain.Session session = null)
        {
            if (session == null)
            {
                return (((MedicalAct)(Runtime2.EntityCreator.GetByKey("IXRARIX.MEDICAL_ACT", key))));
            }

            return (((MedicalAct)(Runtime2.EntityFinder.GetByKey(session, "IXRARIX.MEDICAL_ACT", key))));
        }

        /// <summary>
        /// Default values are applied first, and then the id field is marked non-updatable. The id
        /// can therefore be set during initialization but is locked for later edits.
        /// </summary>
        protected override void InitializeDefaults()
        {
            Runtime2.DefaultsInitializer.Initialize(this);
            Runtime2.FieldStateWriter.SetUpdatable(Runtime2.IdFieldAccessor.GetIdField(this), false);
        }

        /// <summary>
        /// Delegates the actual value change to EntityInitializer, then puts the change context
        /// into the Editable state. As a result, every field change through this path leaves the
        /// context editable.
        /// </summary>
        public override void SetFieldValue(b4ac912222a4416694ef1c75f5b893d7.ChangeContext context, EntityModels.EntityInstance entity, string name, __nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo change)
        {
            Runtime2.EntityInitializer.SetFieldValue(this, context, entity, name, change);
            Runtime2.FieldRegistry.SetState(context, EntityModels.EntityInstance.Editable);
        }

        /// <summary>
        /// Starts from the required fields the runtime derives for this entity and appends more.
        /// IsConfirm, Worker and IsArchive are added in every context. DateConfirm and DateOfPay
        /// are added only when the context is of the specific validation-context type tested below,
        /// so the same act can pass validation in one context and fail in another.
        /// </summary>
        public override f66a78535f394dee8f973086ff9aeca8.ValidationResult GetRequiredFields(__n80f474ed0ca38e45698de3c5.ValidationContext context)
        {
            f66a78535f394dee8f973086ff9aeca8.ValidationResult result = Runtime2.QueryBuilder.GetRequiredFields(this, context);
            Runtime2.MemberAppender.Append(result, isConfirmKey);
            Runtime2.MemberAppender.Append(result, workerKey);
            if (context is __nb4e874d8b55b362c48396b2b.ValidationContext)
            {
                Runtime2.MemberAppender.Append(result, dateConfirmKey);
                Runtime2.MemberAppender.Append(result, dateOfPayKey);
            }

            Runtime2.MemberAppender.Append(result, isArchiveKey);
            return (result);
        }

        /// <summary>
        /// Runs the base validation first and keeps its result. One extra rule is then added: if
        /// both the first and second dates are non-empty and the first is earlier than the second,
        /// an error is attached to the DateOfPay field. For example, a first date of 10 March and a
        /// second date of 15 March gives an error. Equal dates, or either date empty, give none.
        /// </summary>
        protected override __n7cd98456cb1672a09b5420af.ValidationResult ValidateDates(__nb4e874d8b55b362c48396b2b.ValidationContext context)
        {
            __n7cd98456cb1672a09b5420af.ValidationResult result = Runtime2.BaseValidator.Validate(this, context);
            // Both dates are checked for emptiness before conversion, so an unset date never
            // reaches ToDateTime and skips the comparison entirely.
            if (!Runtime2.ValueChecks.IsEmpty(Runtime2.DateAccessor.GetFirstDate(this)) && !Runtime2.ValueChecks.IsEmpty(Runtime2.DateAccessor.GetSecondDate(this)) && Runtime2.DateComparer.IsBefore(Runtime2.DateConverter.ToDateTime(Runtime2.DateAccessor.GetFirstDate(this)), Runtime2.DateConverter.ToDateTime(Runtime2.DateAccessor.GetSecondDate(this))))
            {
                Runtime2.ErrorReporter.AddError(result, this, dateOfPayKey, "Дата закрытия не может быть меньше даты направления на оплату");
            }

            return (result);
        }

        /// <summary>
        /// Intercepts reads of three computed fields by comparing the requested field name as text.
        /// Each handled case returns early, so the base reader runs only for every other field
        /// name.
        /// </summary>
        protected override void ReadFieldValue(__nbba38d68956decc36b190432.FieldContext context, FieldNames.FieldName field)
        {
            string name = Runtime2.FieldNameReader.GetName(Runtime2.FieldContextAccessor.GetField(context));
            // MedicalErrors is filled from the errors of the items in all three item sets (types
            // one, two and zero). AddMatchingErrors keeps only errors whose control type code
            // equals the act's, so the set an item comes from does not decide whether its errors
            // are kept.
            if (Runtime2.TextMatcher.AreEqual(name, "MedicalErrors"))
            {
                // The target list is taken from the collection that is the value being read, so
                // the gathered errors are added into that collection's item list.
                __n9081727f9cba4b0175ff5904.EntityList errors = Runtime2.CollectionAccessor.GetItems((__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.ValueConverter.GetValue(context));
                AddMatchingErrors(errors, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeOne(this)));
                AddMatchingErrors(errors, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeTwo(this)));
                AddMatchingErrors(errors, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeZero(this)));
                return;
            }

            // MedicalRequestItems gets the items of exactly one set, picked by the act's control
            // type code: 1 selects set one, 2 selects set two and 0 selects set zero. Any other
            // code adds nothing and leaves the list as it was. For example, an act with code 2
            // lists only the type-two items.
            if (Runtime2.TextMatcher.AreEqual(name, "MedicalRequestItems"))
            {
                __n9081727f9cba4b0175ff5904.EntityList items = Runtime2.CollectionAccessor.GetItems((__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.ValueConverter.GetValue(context));
                if (Runtime2.NumberConverter.ToInt32(Runtime2.ActTypeAccessor.GetControlTypeCode(this)) == 1)
                {
                    AddItems(items, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeOne(this)));
                }
                else if (Runtime2.NumberConverter.ToInt32(Runtime2.ActTypeAccessor.GetControlTypeCode(this)) == 2)
                {
                    AddItems(items, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeTwo(this)));
                }
                else if (Runtime2.NumberConverter.ToInt32(Runtime2.ActTypeAccessor.GetControlTypeCode(this)) == 0)
                {
                    AddItems(items, Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.RequestItemSets.GetItemsOfTypeZero(this)));
                }

                return;
            }

            // IsSended is not stored but derived. It reads as 1 when the act has a link and as 0
            // when the link is null.
            if (Runtime2.TextMatcher.AreEqual(name, "IsSended"))
            {
                if (Runtime2.LinkAccessor.GetLink(this) != null)
                {
                    Runtime2.ValueWriter.SetValue(context, 1);
                }
                else
                {
                    Runtime2.ValueWriter.SetValue(context, 0);
                }

                return;
            }

            Runtime2.BaseFieldReader.ReadFieldValue(this, context, field);
        }

        /// <summary>
        /// Walks each request item, then each error on that item. An error is added only when its
        /// control type code equals the act's code. For example, with act code 1, an error coded 1
        /// is added and one coded 2 is skipped. Each item must be a MedicalRequestItem, or the cast
        /// throws. No duplicate check is made, so the same error reachable through two items is
        /// added twice.
        /// </summary>
        private void AddMatchingErrors(__n9081727f9cba4b0175ff5904.EntityList errors, IEnumerator<EntityModels.EntityInstance> items)
        {
            try
            {
                // The outer finally disposes the item enumerator even if the inner loop or a cast
                // throws.
                while (Runtime2.EnumeratorHelper.MoveNext(items))
                {
                    IEnumerator<EntityModels.EntityInstance> itemErrors = Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.ItemErrorAccessor.GetErrors((MedicalRequests2.MedicalRequestItem)items.Current));
                    try
                    {
                        while (Runtime2.EnumeratorHelper.MoveNext(itemErrors))
                        {
                            Medical.MedicalError error = (Medical.MedicalError)itemErrors.Current;
                            // The act's code is re-read and converted for every error, and both
                            // codes go through ToInt32, so codes are compared as integers rather
                            // than as their raw values.
                            if (Runtime2.NumberConverter.ToInt32(Runtime2.ErrorTypeAccessor.GetControlTypeCode(error)) == Runtime2.NumberConverter.ToInt32(Runtime2.ActTypeAccessor.GetControlTypeCode(this)))
                            {
                                Runtime2.ListWriter.Add(errors, error);
                            }
                        }
                    }
                    finally
                    {
                        // Each item's error enumerator gets its own try/finally, so it is disposed
                        // before the next item is read, including when an error cast fails.
                        if (itemErrors != null)
                        {
                            Runtime2.Disposer.Dispose(itemErrors);
                        }
                    }
                }
            }
            finally
            {
                if (items != null)
                {
                    Runtime2.Disposer.Dispose(items);
                }
            }
        }

        /// <summary>
        /// Copies every item from the enumerator into the target list, casting each to
        /// MedicalRequestItem, which throws for any other entity type. It keeps no instance state,
        /// hence static. The enumerator is disposed in the finally block, also when it yields no
        /// items.
        /// </summary>
        private static void AddItems(__n9081727f9cba4b0175ff5904.EntityList target, IEnumerator<EntityModels.EntityInstance> items)
        {
            try
            {
                while (Runtime2.EnumeratorHelper.MoveNext(items))
                {
                    MedicalRequests2.MedicalRequestItem item = (MedicalRequests2.MedicalRequestItem)items.Current;
                    Runtime2.ListWriter.Add(target, item);
                }
            }
            finally
            {
                if (items != null)
                {
                    Runtime2.Disposer.Dispose(items);
                }
            }
        }

        /// <summary>
        /// An explicit static constructor, even an empty one, makes the runtime initialize the
        /// static FieldName keys when the type is first used rather than at an earlier point of its
        /// choosing.
        /// </summary>
        static MedicalAct()
        {
        }
    }
}
