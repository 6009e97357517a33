/*
 * Defines the persisted lexeme criteria item, stored under the data name
 * "IES.CRITERIA_ITEM_LEXEM", on top of the shared CriteriaItem behaviour. Field values are not
 * held in members: every property looks its field up by string name in the entity's field set on
 * each access. Construction goes through the framework hooks CreateObject and CreateCopy, and the
 * static Get and GetByKey choose between session-backed loading and standalone creation.
 * ValidateItem extends the base validation with a rule that ties the item's kind to the presence
 * of a value.
 */
using CriteriaItems2;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FlagValues;
using ItemKinds;
using Runtime2;
using TextValues;
using ValidationContexts;
using ValidationResults;

namespace Criteria
{
    [System.Serializable]
    public partial class CriteriaItemLexem : CriteriaItem
    {
        /// <summary>
        /// The data name passed here is the same literal that Get and GetByKey use, so changing one
        /// without the others makes them build entities of a different definition.
        /// </summary>
        public CriteriaItemLexem() : base("IES.CRITERIA_ITEM_LEXEM")
        {
        }

        protected CriteriaItemLexem(string DataName) : base(DataName)
        {
        }

        protected CriteriaItemLexem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected CriteriaItemLexem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns a new instance through the protected (definition, session, key) constructor, so
        /// objects produced by this hook are CriteriaItemLexem rather than the base type.
        /// </summary>
        protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
        {
            return new CriteriaItemLexem(f, s, ap);
        }

        /// <summary>
        /// Only the data name of this instance is passed on; no field values are set here.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new CriteriaItemLexem(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Shared criteria-item initialization runs first, then the value field's flag is set to
        /// false, so this step overrides whatever the shared step set for that flag.
        /// </summary>
        protected override void InitializeFields()
        {
            CriteriaItemBase.InitializeFields(this);
            FieldFlags.SetFlag(CriteriaItemFields.GetValueField(this), false);
        }

        /// <summary>
        /// Base validation runs first and its result is extended. An error is added only when all
        /// three hold: the kind field is filled, the parsed kind is not allowed, and the value
        /// field is empty. A blank kind therefore never triggers the rule.
        /// </summary>
        protected override ValidationResult ValidateItem(ValidationContext f)
        {
            ValidationResult s = ValidationBase.Validate(this, f);
            if (!FieldChecks.IsEmpty(CriteriaItemKinds.GetKindField(this)) && !ItemKindChecks.IsAllowed((ItemKind) ItemKindParser.Parse(StringFormatter.ToText(CriteriaItemKinds.GetKindField(this)))) && !ValueChecks.HasValue(CriteriaItemFields.GetValueField(this)))
            {
                ValidationErrors.Add(s, this, MakeCodeName, "Обязательно для данного фильтра");
            }
            return s;
        }

        public TextValue Condition
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Condition");
        }

        public FlagValue MakeCode
        {
            get => (FlagValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "MakeCode");
        }

        public TextValue DescriptionCondition
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DescriptionCondition");
        }

        public TextValue LinksCondition
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "LinksCondition");
        }

        /// <summary>
        /// Unlike the read-only field accessors, this reference goes through ValueConverter and
        /// ValueWriter and can be assigned.
        /// </summary>
        public Expertise2.ExpertiseError ExpertiseError
        {
            get => (Expertise2.ExpertiseError) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseError"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseError"), value);
        }

        /// <summary>
        /// With a session the entity is loaded through it, and without one it is created
        /// standalone. The flag is forwarded to either path unchanged.
        /// </summary>
        public static CriteriaItemLexem Get(bool f = true, Session s = null)
        {
            return s != null ? (CriteriaItemLexem) EntityLoader.Load(s, "IES.CRITERIA_ITEM_LEXEM", f) : (CriteriaItemLexem) EntityFactory.Create("IES.CRITERIA_ITEM_LEXEM", f);
        }

        public static CriteriaItemLexem GetByKey(object f, Session s = null)
        {
            return s != null ? (CriteriaItemLexem) EntityFinder.FindByKey(s, "IES.CRITERIA_ITEM_LEXEM", f) : (CriteriaItemLexem) EntityCreator.FromKey("IES.CRITERIA_ITEM_LEXEM", f);
        }

        /// <summary>
        /// These FieldName statics must match the string keys used by the property getters.
        /// </summary>
        static CriteriaItemLexem()
        {
            ConditionName = new FieldName("Condition");
            MakeCodeName = new FieldName("MakeCode");
            DescriptionConditionName = new FieldName("DescriptionCondition");
            LinksConditionName = new FieldName("LinksCondition");
            ExpertiseErrorName = new FieldName("ExpertiseError");
        }
    }
}
