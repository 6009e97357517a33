/*
 * Maps a record of the IXRARIX.AGREEMENT_COEFFICIENT table to a persistent entity whose typed
 * properties read columns by name from the entity's field set. Static Create and FetchByKey each
 * choose between a session-bound and a session-less path depending on whether a session is passed.
 * The overrides fill defaults for new records, add the two coefficient columns to report links,
 * and reject a record that has neither a fixed nor a computed coefficient. They also derive HRPath
 * from EntPath, using the same entity that the defaults bind to Entities.
 */
using System;
using System.Data;
using Runtime2;


namespace Billing.AgreementCoefficients
{
    /// <summary>
    /// Таблица: AGREEMENT_COEFFICIENT
    /// </summary>
    [System.Serializable]
    public class AgreementCoefficient : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Static field-name objects shared by all instances. Validation and report links use
        /// coefficientName and calcCoefficientName, but the getters below use string literals, so
        /// renaming a column means changing both places.
        /// </summary>
        private static readonly FieldNames.FieldName agreementCoefficientIdName = new FieldNames.FieldName("AgreementCoefficientID");
        private static readonly FieldNames.FieldName nameName = new FieldNames.FieldName("Name");
        private static readonly FieldNames.FieldName priorityName = new FieldNames.FieldName("Priority");
        private static readonly FieldNames.FieldName coefficientName = new FieldNames.FieldName("Coefficient");
        private static readonly FieldNames.FieldName customConditionName = new FieldNames.FieldName("CustomCondition");
        private static readonly FieldNames.FieldName isRdopName = new FieldNames.FieldName("IsRdop");
        private static readonly FieldNames.FieldName isRvreatName = new FieldNames.FieldName("IsRvreat");
        private static readonly FieldNames.FieldName isMtrName = new FieldNames.FieldName("IsMTR");
        private static readonly FieldNames.FieldName isRoundName = new FieldNames.FieldName("IsRound");
        private static readonly FieldNames.FieldName decimalsName = new FieldNames.FieldName("Decimals");
        private static readonly FieldNames.FieldName editDateName = new FieldNames.FieldName("EditDate");
        private static readonly FieldNames.FieldName calcCoefficientName = new FieldNames.FieldName("CalcCoefficient");
        private static readonly FieldNames.FieldName sysDescriptionName = new FieldNames.FieldName("SysDescription");
        private static readonly FieldNames.FieldName entPathName = new FieldNames.FieldName("EntPath");
        private static readonly FieldNames.FieldName groupNameName = new FieldNames.FieldName("GroupName");
        private static readonly FieldNames.FieldName commentName = new FieldNames.FieldName("Comment");
        private static readonly FieldNames.FieldName isKslpName = new FieldNames.FieldName("IsKslp");
        private static readonly FieldNames.FieldName isCalculateAndNotMultiplyName = new FieldNames.FieldName("IsCalculateAndNotMultiply");
        private static readonly FieldNames.FieldName isSumName = new FieldNames.FieldName("IsSum");
        private static readonly FieldNames.FieldName coefficientLexemName = new FieldNames.FieldName("CoefficientLexem");
        private static readonly FieldNames.FieldName tariffAgreementName = new FieldNames.FieldName("TariffAgreement");
        private static readonly FieldNames.FieldName lpuName = new FieldNames.FieldName("Lpu");
        private static readonly FieldNames.FieldName entitiesName = new FieldNames.FieldName("Entities");
        private static readonly FieldNames.FieldName hrPathName = new FieldNames.FieldName("HRPath");

        // constructor
        public AgreementCoefficient() : base("IXRARIX.AGREEMENT_COEFFICIENT")
        {
        }

        /// <summary>
        /// Lets a subclass or a copy bind to a different data name. CreateCopy calls it with this
        /// instance's data name.
        /// </summary>
        protected AgreementCoefficient(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Builds an instance from a definition, a session and a primary key value. CreateWithOwner
        /// is its only caller in this class.
        /// </summary>
        protected AgreementCoefficient
            (
                Data2.ObjectDefinition od,
                Domain.Session apartment, object pkValue
            ) : base(od, apartment, pkValue)
        {

        }

        /// <summary>
        /// Deserialization constructor that hands all state to the base class, as the
        /// [Serializable] attribute on this type requires.
        /// </summary>
        protected AgreementCoefficient(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWithOwner
        (
            Data2.ObjectDefinition f,
            Domain.Session s,
            Object ap
        )
        {
            // Forwards its three arguments unchanged to the protected constructor, so the base
            // class gets an AgreementCoefficient rather than a base-type instance.
            return new AgreementCoefficient(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy reuses this instance's data name instead of the fixed table name, so a copy
            // of an instance built with another data name keeps that name.
            return new AgreementCoefficient(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Each getter looks the field up by name on every access and casts it to its value type.
        /// The literal must match the field set's spelling exactly, such as
        /// "AgreementCoefficientID" and "IsMTR". These scalar properties have no setter.
        /// </summary>
        public Types.IdValue AgreementCoefficientId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "AgreementCoefficientID"); } }
        public TextValue Name { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); } }
        public CodeValue Priority { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Priority"); } }
        public MoneyValue Coefficient { get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Coefficient"); } }
        public TextValue CustomCondition { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CustomCondition"); } }
        public FlagValue IsRdop { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsRdop"); } }
        public FlagValue IsRvreat { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsRvreat"); } }
        public FlagValue IsMtr { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsMTR"); } }
        public FlagValue IsRound { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsRound"); } }
        public CodeValue Decimals { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Decimals"); } }
        public DateValue EditDate { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EditDate"); } }
        public TextValue CalcCoefficient { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CalcCoefficient"); } }
        public TextValue SysDescription { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SysDescription"); } }
        public TextValue EntPath { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EntPath"); } }
        public TextValue GroupName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "GroupName"); } }
        public TextValue Comment { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment"); } }
        public FlagValue IsKslp { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsKslp"); } }
        public FlagValue IsCalculateAndNotMultiply { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCalculateAndNotMultiply"); } }
        public FlagValue IsSum { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsSum"); } }
        /// <summary>
        /// Reference properties convert the stored field through ValueConverter on read and write
        /// through ValueWriter. The read casts to the concrete referenced type.
        /// </summary>
        public Coefficients2.CoefficientLexem CoefficientLexem { get { return (Coefficients2.CoefficientLexem)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "CoefficientLexem")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "CoefficientLexem"), value); } }
        public Tariff.Agreement.TariffAgreement TariffAgreement { get { return (Tariff.Agreement.TariffAgreement)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreement")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreement"), value); } }
        public Medical.OrgRegistry.MedicalOrgForm Lpu { get { return (Medical.OrgRegistry.MedicalOrgForm)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Lpu")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Lpu"), value); } }
        /// <summary>
        /// ConfigureAssociations seeds Entities, and ApplyHrPath returns an empty HRPath while
        /// Entities is null.
        /// </summary>
        public EntityCollection Entities { get { return (EntityCollection)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities"), value); } }

        public static AgreementCoefficient Create(bool f = true, Domain.Session s = null)
        {
            // Without a session the record comes from EntityFactory. With one it comes from
            // EntityLoader, scoped to that session. f is passed through unchanged in both
            // branches.
            if (s == null)
            {
                return (AgreementCoefficient)EntityFactory.Create("IXRARIX.AGREEMENT_COEFFICIENT", f);
            }
            else
            {
                return (AgreementCoefficient)EntityLoader.Create(s, "IXRARIX.AGREEMENT_COEFFICIENT", f);
            }
        }

        public static AgreementCoefficient FetchByKey(object f, Domain.Session s = null)
        {
            // f is the key value and is passed through unchanged. A null session fetches through
            // EntityCreator, and a non-null one through EntityFinder within that session.
            if (s == null)
            {
                return (AgreementCoefficient)EntityCreator.Fetch("IXRARIX.AGREEMENT_COEFFICIENT", f);
            }
            else
            {
                return (AgreementCoefficient)EntityFinder.Fetch(s, "IXRARIX.AGREEMENT_COEFFICIENT", f);
            }
        }

        /// <summary>
        /// Sets the defaults for a new record. All flags start false, rounding precision starts at
        /// 2 decimals, and Entities is bound to the IXRARIX.SCHET_SLUCH entity. ApplyHrPath relies
        /// on that binding to build HRPath.
        /// </summary>
        protected override void ConfigureAssociations()
        {
            // Initialization runs first, and the defaults below are written after it.
            EntityInitializer.Initialize(this);
            FlagWriter.SetValue(FlagFields.GetIsRdop(this), false);
            FlagWriter.SetValue(FlagFields.GetIsRvreat(this), false);
            FlagWriter.SetValue(FlagFields.GetIsMtr(this), false);
            FlagWriter.SetValue(FlagFields.GetIsRound(this), false);
            // Decimals is the only non-flag scalar given a default, and it is set to 2.
            CodeWriter.SetValue(CodeFields.GetDecimals(this), 2);
            FlagWriter.SetValue(FlagFields.GetIsKslp(this), false);
            FlagWriter.SetValue(FlagFields.GetIsCalculateAndNotMultiply(this), false);
            FlagWriter.SetValue(FlagFields.GetIsSum(this), false);
            // Resolves the entity id of IXRARIX.SCHET_SLUCH, converts it to a key and fetches the
            // matching row of RaldaVia.ENTITIES, which becomes the Entities reference.
            EntitiesWriter.SetEntities(this, (EntityCollection)EntityCreator.Fetch("RaldaVia.ENTITIES", KeyConverter.ToKey(EntityIdLookup.GetEntityId("IXRARIX.SCHET_SLUCH"))));
        }

        /// <summary>
        /// Starts from the result built by QueryBuilder for this record and appends column sets for
        /// Coefficient and CalcCoefficient.
        /// </summary>
        public override ValidationResult AddReportLinks(ValidationContext f)
        {
            ValidationResult s = QueryBuilder.Build(this, f);

            // Because f is already declared as ValidationContext, this test is false only when f
            // is null, so the columns are added whenever a context is passed.
            if (f is ValidationContext)
            {
                PropertyAdder.Add(s, new ColumnSet((KeyAttributeInfo)coefficientName));
                PropertyAdder.Add(s, new ColumnSet((KeyAttributeInfo)calcCoefficientName));
            }

            return s;
        }

        /// <summary>
        /// Appends to the result of the relation checks instead of replacing it, so errors found
        /// there are kept.
        /// </summary>
        protected override ValidationResult ValidateCoefficient(ValidationContext f)
        {
            ValidationResult s = RelationValidator.Validate(this, f);

            // Only one of the two needs a value. For example, Coefficient 1.2 with an empty
            // CalcCoefficient passes, an empty Coefficient with a formula in CalcCoefficient
            // passes, and both empty fails.
            if (MoneyChecker.IsEmpty(MoneyFields.GetCoefficient(this)) && TextChecker.IsEmpty(TextFields.GetCalcCoefficient(this)))
            {
                // The error is attached to the CalcCoefficient field. The message says that when
                // the coefficient is left empty, the computed coefficient must be filled.
                ValidationWriter.AddError(s, this, 
                    calcCoefficientName,
                    "При не заполнении поля коэффицента необходимо заполнить вычислимый коэффицент!") ;
            }

            return s;
        }

        /// <summary>
        /// Intercepts only the HRPath field and computes its value itself. Every other field goes
        /// to the base handler unchanged.
        /// </summary>
        protected override void ApplyHrPath(FieldContext f, FieldNames.FieldName s)
        {
            // The field is recognised by comparing its name with the literal "HRPath", not with
            // the static hrPathName object.
            if (NameComparer.AreEqual(FieldNameReader.GetName(FieldContextReader.GetField(f)), "HRPath"))
            {
                // Both conditions must hold. A missing Entities reference or an empty EntPath
                // leads to the else branch.
                if (ReferenceFields.GetEntities(this) != null && !TextChecker.IsEmpty(TextFields.GetEntPath(this)))
                {
                    // EntPath is parsed into a column set and resolved against the
                    // IXRARIX.SCHET_SLUCH entity. This is the same entity ConfigureAssociations
                    // uses to seed Entities, so the path and the Entities reference agree.
                    ColumnSet ap = ColumnSetParser.Parse(StringFormatter.Format(TextFields.GetEntPath(this)));
                    ValueWriter.SetValue(f, PathBuilder.Build(ap, EntityIdLookup.GetEntityId("IXRARIX.SCHET_SLUCH")));
                }
                else
                {
                    // Writes an empty string in these cases, so HRPath is always assigned and
                    // never left with an earlier value.
                    ValueWriter.SetValue(f, String.Empty);
                }

                // Returning here keeps the base handler from processing HRPath a second time and
                // overwriting the computed path.
                return;
            }

            // Every field other than HRPath falls through to the base handler with the original
            // arguments.
            BaseFieldHandler.Apply(this, f, s);
        }

    }
}
