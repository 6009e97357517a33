/*
 * Defines the persistent entity stored under "IXRARIX.SCHET_ITEM_FAKT". It exposes read-only
 * wrappers for its amount, flags, calculation date, year and month/quarter codes, plus settable
 * links to three related entities. The static Create/FromObject choose a session-bound or
 * sessionless path, while CreateWith/CreateEmpty let the base class build instances of this type.
 * InitializeFields seeds a new item with the current time, an amount of 1 and two false flags.
 * ConfigureView registers both editable and read-only states after the base configuration in every
 * mode.
 */
namespace SchetItemFaktModels {
    using System;
    using System.Runtime.Serialization;
    
    
    [Serializable()]
    public partial class SchetItemFakt : Common.Data.PersistentObjectBase {
        /// <summary>
        /// Creates an unsaved item bound to "IXRARIX.SCHET_ITEM_FAKT", the same name the static
        /// Create and FromObject use.
        /// </summary>
        public SchetItemFakt() : 
                base("IXRARIX.SCHET_ITEM_FAKT") {
        }
        /// <summary>
        /// Lets a derived type use a different data name; CreateEmpty passes the current instance's
        /// name through here.
        /// </summary>
        protected SchetItemFakt(string DataName) : 
                base(DataName) {
        }
        /// <summary>
        /// Used by CreateWith when the base class builds an item from a definition, a session and a
        /// primary key.
        /// </summary>
        protected SchetItemFakt(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        /// <summary>
        /// Serialization constructor required by the [Serializable] attribute, so formatters can
        /// restore the instance.
        /// </summary>
        protected SchetItemFakt(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Factory hook that makes the base class produce SchetItemFakt instances instead of the
        /// base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
            return new SchetItemFakt(definition, session, primaryKey);
        }
        
        /// <summary>
        /// Reuses this instance's data name rather than the fixed one, so an empty copy keeps
        /// whatever name the original was bound to.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEmpty() {
            return new SchetItemFakt(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>Наименование поля: SchetItemFaktID</summary>
        public Types.IdValue SchetItemFaktId {
            get {
                // The stored name is "SchetItemFaktID" with an uppercase ID, while the property is
                // SchetItemFaktId; lookups use the stored spelling.
                return ((Types.IdValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetItemFaktID"))));
            }
        }
        /// <summary>Наименование поля: Value</summary>
        public MoneyFields.MoneyValue Value {
            get {
                // Returns the money field wrapper itself; like the other plain fields, it has no
                // setter and no value conversion.
                return ((MoneyFields.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Value"))));
            }
        }
        /// <summary>Наименование поля: IsFull</summary>
        public FlagFields.FlagValue IsFull {
            get {
                return ((FlagFields.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsFull"))));
            }
        }
        /// <summary>Наименование поля: CalcDate</summary>
        public DateFields.DateValue CalcDate {
            get {
                return ((DateFields.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CalcDate"))));
            }
        }
        /// <summary>Наименование поля: PeriodYear</summary>
        public NumberFields.CodeValue PeriodYear {
            get {
                return ((NumberFields.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PeriodYear"))));
            }
        }
        /// <summary>Наименование поля: IsMek</summary>
        public FlagFields.FlagValue IsMek {
            get {
                return ((FlagFields.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsMek"))));
            }
        }
        /// <summary>Наименование поля: LateValueCalculation</summary>
        public FlagFields.FlagValue LateValueCalculation {
            get {
                return ((FlagFields.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LateValueCalculation"))));
            }
        }
        /// <summary>Наименование поля: PlanMonth</summary>
        public ReferenceFields.CodeValue PlanMonth {
            get {
                return ((ReferenceFields.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanMonth"))));
            }
        }
        /// <summary>Наименование поля: PlanQuarter</summary>
        public ReferenceFields.CodeValue PlanQuarter {
            get {
                return ((ReferenceFields.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanQuarter"))));
            }
        }
        /// <summary>Наименование поля: SchetSluch</summary>
        public Insurance.Claims.AccountCase SchetSluch {
            get {
                // The link to the related account case goes through ValueConverter before the
                // cast, unlike the wrapper fields above. The setter writes through ValueWriter to
                // the same "SchetSluch" field.
                return ((Insurance.Claims.AccountCase)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"))));
            }

            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }
        /// <summary>Наименование поля: ItemFact</summary>
        public Planning.Items.ItemFact ItemFact {
            get {
                // Follows the same converted-get and ValueWriter-set pattern as SchetSluch, keyed
                // by "ItemFact".
                return ((Planning.Items.ItemFact)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ItemFact"))));
            }

            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ItemFact"), value);
            }
        }
        /// <summary>Наименование поля: PlanCutItem</summary>
        public PlanCutItems.PlanCutItem PlanCutItem {
            get {
                return ((PlanCutItems.PlanCutItem)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanCutItem"))));
            }

            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanCutItem"), value);
            }
        }
        
        /// <summary>
        /// With no session, EntityFactory creates the item from the data name; with a session,
        /// EntityLoader creates it within that session. isNew is forwarded unchanged.
        /// </summary>
        new public static SchetItemFakt Create(bool isNew = true, Domain.Session session = null) {
            if (((object)session == null)) {
                return ((SchetItemFakt)((object)(Runtime2.EntityFactory.Create("IXRARIX.SCHET_ITEM_FAKT", isNew))));
            }
            else {
                return ((SchetItemFakt)((object)(Runtime2.EntityLoader.Create(session, "IXRARIX.SCHET_ITEM_FAKT", isNew))));
            }
        }
        
        /// <summary>
        /// Without a session, EntityCreator builds the item from the source; with one, EntityFinder
        /// resolves it within that session. Both use the constructor's data name.
        /// </summary>
        new public static SchetItemFakt FromObject(object source, Domain.Session session = null) {
            if (((object)session == null)) {
                return ((SchetItemFakt)((object)(Runtime2.EntityCreator.FromObject("IXRARIX.SCHET_ITEM_FAKT", source))));
            }
            else {
                return ((SchetItemFakt)((object)(Runtime2.EntityFinder.FromObject(session, "IXRARIX.SCHET_ITEM_FAKT", source))));
            }
        }
        
        protected override void InitializeFields() {
            // Base initialization runs first; the four writes below then set this type's defaults.
            Runtime2.BaseInitializer.InitializeFields(this);
            // Stamps a date field with Clock.Now() at the moment the fields are initialized.
            Runtime2.DateWriter.SetValue(Runtime2.ItemDateAccess.GetDate(this), Runtime2.Clock.Now());
            // The money default is exactly 1 (decimal.One), not zero, so a new item starts with a
            // unit amount.
            Runtime2.MoneyWriter.SetValue(Runtime2.ItemMoneyAccess.GetMoney(this), decimal.One);
            // Both flags returned by ItemFlagAccess start false.
            Runtime2.FlagWriter.SetValue(Runtime2.ItemFlagAccess.GetFirstFlag(this), false);
            Runtime2.FlagWriter.SetValue(Runtime2.ItemFlagAccess.GetSecondFlag(this), false);
        }
        
        public override void ConfigureView(Views.ChangeContext context, EntityModels.EntityInstance instance, string mode, Changes.ChangeInfo changes) {
            Runtime2.EntityInitializer.ConfigureView(this, context, instance, mode, changes);
            // Unlike PlanSection, registration here does not depend on mode: every call registers
            // Editable and then ReadOnly, in that order, after the base configuration.
            Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.Editable);
            Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.ReadOnly);
        }
        
        /// <summary>
        /// Creates one FieldName per stored field, once per type. Each string must match the
        /// literal its accessor uses, since both address the same stored field.
        /// </summary>
        static SchetItemFakt() {
            SchetItemFaktIdProperty = new FieldNames.FieldName("SchetItemFaktID");
            ValueProperty = new FieldNames.FieldName("Value");
            IsFullProperty = new FieldNames.FieldName("IsFull");
            CalcDateProperty = new FieldNames.FieldName("CalcDate");
            PeriodYearProperty = new FieldNames.FieldName("PeriodYear");
            IsMekProperty = new FieldNames.FieldName("IsMek");
            LateValueCalculationProperty = new FieldNames.FieldName("LateValueCalculation");
            PlanMonthProperty = new FieldNames.FieldName("PlanMonth");
            PlanQuarterProperty = new FieldNames.FieldName("PlanQuarter");
            SchetSluchProperty = new FieldNames.FieldName("SchetSluch");
            ItemFactProperty = new FieldNames.FieldName("ItemFact");
            PlanCutItemProperty = new FieldNames.FieldName("PlanCutItem");
        }
    }
}
