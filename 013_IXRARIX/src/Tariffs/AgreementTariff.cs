namespace Tariffs
{
    using System.Runtime.Serialization;
    using Ixrarix.SchetTariffTypes;
    #region Usings
    using Coefficients2;
    using ColumnSets;
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityModels;
    using FlagValues;
    using KeyAttributes;
    using MoneyValues;
    using Runtime2;
    using Tariffs4;
    using TextValues;
    using Types;

    #endregion
    /// <summary>
    /// Сущность "Тариф из договора"
    /// </summary>
    [System.Serializable]
    public class AgreementTariff : PersistentObjectBase
    {
        /// <summary>
        /// Конструктор для класса "Тариф из договора" /// </summary>
        public AgreementTariff()
            : base("IXRARIX.AGREEMENT_TARIFF")
        {
        }

        /// <summary>
        /// Конструктор для наследника /// </summary>
        protected AgreementTariff(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор объектов /// </summary>
        /// <param name="od"> Базовый объект </param> /// <param name="apartment"> Секция объекта </param> /// <param name="pkValue"> Значение первичного ключа </param>
        protected AgreementTariff(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор для сериализации /// </summary>
        /// <param name="info"> Хранилище сериализованных данных </param> /// <param name="context"> Контекст сериализации </param>
        protected AgreementTariff(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// создание сущности. Используется при десериализации
        /// </summary>
        /// <param name="f"> Базовый объект сущности </param>
        /// <param name="s"> Секция </param>
        /// <param name="ap"> Ключ </param>
        /// <returns> Сущность </returns>
        protected override EntityInstance CreateInstance(
            ObjectDefinition f, Session s, object ap)
        {
            // Must build this exact class so that entities rebuilt from a definition and key keep
            // the AgreementTariff type. A derived class needs its own override.
            return new AgreementTariff(f, s, ap);
        }

        /// <summary>
        /// Копирование сущности
        /// </summary>
        /// <returns> Копия сущности </returns>
        protected override EntityInstance CreateCopy()
        {
            // The copy is built from this.Base through the base-object constructor, not from the
            // field accessors.
            return new AgreementTariff(this.Base);
        }

        #region Бизнес-логика

        /// <summary>
        /// ID
        /// </summary>
        public IdValue AgreementTariffId()
        {
            // The stored name is "AgreementTariffID" with upper-case ID. It must stay equal to the
            // string in AgreementTariffIdColumn.
            return (IdValue)AsPersistent["AgreementTariffID"];
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public TextValue Name()
        {
            return (TextValue)AsPersistent["Name"];
        }

        /// <summary>
        /// Приоритет
        /// </summary>
        public CodeValues.CodeValue Priority()
        {
            return (CodeValues.CodeValue)AsPersistent["Priority"];
        }

        /// <summary>
        /// Тариф в справочнике тарифов
        /// </summary>
        public MoneyValue Tariff()
        {
            // The fixed money tariff. It may be empty only when TariffLexem holds a calculated
            // tariff; Validate enforces this.
            return (MoneyValue)AsPersistent["Tariff"];
        }

        /// <summary>
        /// Пользовательский тариф
        /// </summary>
        public TextValue CustomLexem()
        {
            return (TextValue)AsPersistent["CustomLexem"];
        }

        /// <summary>
        /// Тариф оплачивается за количество дней
        /// </summary>
        public FlagValue IsDays()
        {
            return (FlagValue)AsPersistent["IsDays"];
        }

        /// <summary>
        /// Без использования коэффицентов
        /// </summary>
        public FlagValue IsNotCoefficients()
        {
            return (FlagValue)AsPersistent["IsNotCoefficients"];
        }

        /// <summary>
        /// Дата изменения
        /// </summary>
        public DateValue EditDate()
        {
            return (DateValue)AsPersistent["EditDate"];
        }

        /// <summary>
        /// Вычисляемый тариф
        /// </summary>
        public TextValue TariffLexem()
        {
            return (TextValue)AsPersistent["TariffLexem"];
        }

        /// <summary>
        /// Комментарий
        /// </summary>
        public TextValue Comment()
        {
            return (TextValue)AsPersistent["Comment"];
        }

        /// <summary>
        /// Тип тарифа
        /// </summary>
        public CodeValues2.CodeValue TariffType()
        {
            // The type is CodeValues2.CodeValue, while Priority uses CodeValues.CodeValue. The two
            // casts are not interchangeable.
            return (CodeValues2.CodeValue)AsPersistent["TariffType"];
        }

        /// <summary>
        /// Коэффиценты
        /// </summary>
        public CoefficientLexem CoefficientLexem()
        {
            return (CoefficientLexem)AsPersistent["CoefficientLexem"];
        }

        /// <summary>
        /// Коэффиценты
        /// </summary>
        public void SetCoefficientLexem(CoefficientLexem value)
        {
            // Reference fields are set through AssignObject on the persistent slot rather than by
            // direct assignment. TariffGroup and SchetTariffType follow the same rule.
            AssignObject(AsPersistent["CoefficientLexem"], value);
        }

        /// <summary>
        /// Группа тарифов
        /// </summary>
        public TariffGroup TariffGroup()
        {
            return (TariffGroup)AsPersistent["TariffGroup"];
        }

        /// <summary>
        /// Группа тарифов
        /// </summary>
        public void SetTariffGroup(TariffGroup value)
        {
            AssignObject(AsPersistent["TariffGroup"], value);
        }

        /// <summary>
        /// Тип тарифа
        /// </summary>
        public SchetTariffType SchetTariffType()
        {
            return (SchetTariffType)AsPersistent["SchetTariffType"];
        }

        /// <summary>
        /// Тип тарифа
        /// </summary>
        public void SetSchetTariffType(SchetTariffType value)
        {
            AssignObject(AsPersistent["SchetTariffType"], value);
        }
        #endregion Бизнес-логика

        #region Статические данные

        /// <summary>
        /// Класс "Тариф из договора"
        /// </summary>
        /// <param name="f"> Заполнять ли данными </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса "Тариф из договора" </returns>
        public static AgreementTariff Create(bool f = true, Session s = null)
        {
            // With no session, the entity comes from EntityFactory. With a session, it comes from
            // EntityLoader in that session. The type name must match the one in the public
            // constructor, or the cast fails.
            if ((object)s == null)
            {
                return (AgreementTariff)EntityFactory.New("IXRARIX.AGREEMENT_TARIFF", f);
            }

            return (AgreementTariff)EntityLoader.New(s, "IXRARIX.AGREEMENT_TARIFF", f);
        }

        /// <summary>
        /// Ключ класса
        /// </summary>
        /// <param name="f"> Значение </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса по ключу </returns>
        public static AgreementTariff GetByKey(object f, Session s = null)
        {
            // With no session, EntityCreator.AsIs builds the entity from the key. With a session,
            // EntityFinder looks it up there. The cast assumes the registered type
            // "IXRARIX.AGREEMENT_TARIFF" maps to this class.
            if ((object)s == null)
            {
                return (AgreementTariff)EntityCreator.AsIs("IXRARIX.AGREEMENT_TARIFF", f);
            }

            return (AgreementTariff)EntityFinder.Find(s, "IXRARIX.AGREEMENT_TARIFF", f);
        }

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName AgreementTariffIdColumn = new FieldNames.FieldName("AgreementTariffID");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName PriorityColumn = new FieldNames.FieldName("Priority");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName TariffColumn = new FieldNames.FieldName("Tariff");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName CustomLexemColumn = new FieldNames.FieldName("CustomLexem");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName IsDaysColumn = new FieldNames.FieldName("IsDays");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName IsNotCoefficientsColumn = new FieldNames.FieldName("IsNotCoefficients");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName EditDateColumn = new FieldNames.FieldName("EditDate");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName TariffLexemColumn = new FieldNames.FieldName("TariffLexem");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName CommentColumn = new FieldNames.FieldName("Comment");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName TariffTypeColumn = new FieldNames.FieldName("TariffType");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName CoefficientLexemColumn = new FieldNames.FieldName("CoefficientLexem");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName TariffGroupColumn = new FieldNames.FieldName("TariffGroup");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName SchetTariffTypeColumn = new FieldNames.FieldName("SchetTariffType");
        #endregion Статические данные

        #region Методы BPL
        /// <summary>
        /// Обработка вычислений BPL
        /// </summary>
        protected override void Initialize()
        {
            // The handler is notified before the two rule warnings are registered. Both warnings
            // are raised on every Initialize call with the same false argument.
            EntityNotifier.NotifyHandler(this);
            // Norm and IsNotCoefficients are registered as warnings, not as critical errors. Only
            // the empty-tariff check in Validate can block the record.
            RuleWarnings.Warning(TariffRules.Norm(this), false);
            RuleWarnings.Warning(TariffRules.IsNotCoefficients(this), false);
        }

        /// <summary>
        /// Выбор проверки
        /// </summary>
        /// <param name="f"> Поле, для которого происходит проверка </param>
        /// <returns> Крит. выражение </returns>
        public override RuleResults.ValidationResult CollectRules(RuleContexts.ValidationContext f)
        {
            // For field-level validation, both Tariff and TariffLexem are added as column sets.
            // This ties the rule to the two columns Validate reads. Dropping either would leave
            // the "one of the two must be filled" check unattached to that column.
            var result = QueryBuilder.GetAlternatives(this, f);
            if (f is FieldValidation.ValidationContext)
            {
                result.Add(new ColumnSet((KeyAttributeInfo)TariffColumn));
                result.Add(new ColumnSet((KeyAttributeInfo)TariffLexemColumn));
            }

            return result;
        }

        /// <summary>
        /// Шаблон проверки
        /// </summary>
        /// <param name="f"> Поле </param>
        /// <returns> Шаблон </returns>
        protected override ValidationResults.ValidationResult Validate(FieldValidation.ValidationContext f)
        {
            // Starts from the default critical result for this context. The tariff rule below only
            // adds a message to it and never clears an earlier one.
            var result = ValidationDefaults.DefaultCritical(this, f);
            // The record is rejected only when both the calculated tariff text and the fixed money
            // tariff are empty. Filling either one passes, and filling both is allowed. The
            // message is attached to TariffLexemColumn, so it shows against the calculated tariff
            // field rather than the money field.
            if (TextValueChecks.IsEmpty(TariffLexem()) && MoneyValueChecks.IsEmpty(Tariff()))
            {
                ValidationMessages.AddNew(result, this, TariffLexemColumn, "При не заполнении поля тарифа необходимо заполнить вычислимый тариф!");
            }

            return result;
        }
        #endregion Методы BPL
    }
}
