namespace PaymentCases
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Record over IXRARIX.PAYMENTS_SLUCH. It holds an amount withdrawn against an accomplished
    /// case and links to a payment order.
    /// </summary>
    [Serializable()]
    public class CasePaymentRecord : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Конструктор для создания таблицы без привязки к типу.
        /// </summary>
        public
        CasePaymentRecord() : 
                base("IXRARIX.PAYMENTS_SLUCH")
        {
        }
        
        /// <summary>
        /// Конструктор для производных классов.
        /// </summary>
        /// <param name="DataName">Имя данных.</param>
        protected
        CasePaymentRecord(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор для создания таблицы будет вызываться из объекта связанным таблицей.
        /// </summary>
        /// <param name="od">Объект данных на котором создаем.</param>
        /// <param name="apartment">Тип создаваемого объекта.</param>
        /// <param name="pkValue">Значение первичного ключа.</param>
        protected
        CasePaymentRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Конструктор используется для создания объекта при десериализации XML и бинарного формата.
        /// </summary>
        /// <param name="info">Данные для десериализации объекта.</param>
        /// <param name="context">Контекст потоковой передачи для десериализуемого объекта.</param>
        protected
        CasePaymentRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Функция, создающая объект для свойства Child.
        /// Для ручного переопределения.
        /// </summary>
        /// <param name="f">Свойство объекта.</param>
        /// <param name="s">Сущность свойства объекта.</param>
        /// <param name="ap">Идентификатор объекта данных.</param>
        /// <returns>Созданный объект.</returns>
        protected override EntityModels.EntityInstance
        CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return (new CasePaymentRecord(f, s, ap));
        }
        
        /// <summary>
        /// Функция создания копии объекта для массива Child.
        /// Для ручного переопределения.
        /// </summary>
        /// <returns>Копия объекта.</returns>
        protected override EntityModels.EntityInstance
        CreateCopy()
        {
            return (new CasePaymentRecord(Runtime2.EntityHelper.GetDataName(this)));
        }
        
        [SpecialName()]
        public Types.IdValue
        CasePaymentId()
        {
            // The column string "PaymentsSluchID" must match CasePaymentIdField below.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentsSluchID")));
        }
        
        [SpecialName()]
        public MoneyTypes.MoneyValue
        Amount()
        {
            return ((MoneyTypes.MoneyValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Sum")));
        }
        
        [SpecialName()]
        public TextTypes.TextValue
        Comment()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Comment")));
        }
        
        [SpecialName()]
        public CodeTypes.CodeValue
        PaymentType()
        {
            return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentType")));
        }
        
        [SpecialName()]
        public Payments.Order.PaymentOrder
        GetPaymentOrder()
        {
            // The PaymentOrder field is read back as a PaymentOrder entity. None of the checks in
            // Validate touch it.
            return ((Payments.Order.PaymentOrder)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrder"))));
        }
        
        [SpecialName()]
        public void
        SetPaymentOrder(Payments.Order.PaymentOrder value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrder"), value);
        }
        
        [SpecialName()]
        public Medical.Billing.AccomplishedCaseInvoice
        GetAccomplishedCase()
        {
            // The accomplished case is held in the SchetSluchAccomplished field. Validate compares
            // the amount against this case's total.
            return ((Medical.Billing.AccomplishedCaseInvoice)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplished"))));
        }
        
        [SpecialName()]
        public void
        SetAccomplishedCase(Medical.Billing.AccomplishedCaseInvoice value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
        }
        
        /// <summary>
        /// Функция возвращает одну запись из таблицы IXRARIX.PAYMENTS_SLUCH
        /// </summary>
        /// <param name="f">Признак того, что объект будет доступен только на чтение.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект.</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static CasePaymentRecord Fetch(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((CasePaymentRecord)(Runtime2.EntityFactory.Create("IXRARIX.PAYMENTS_SLUCH", f)));
            }
            else
            {
                return ((CasePaymentRecord)(Runtime2.EntityLoader.Create(s, "IXRARIX.PAYMENTS_SLUCH", f)));
            }
        }
        
        /// <summary>
        /// Функция возвращает запись из таблицы IXRARIX.PAYMENTS_SLUCH по значению первичного ключа
        /// </summary>
        /// <param name="f">Значение первичного ключа записи.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static CasePaymentRecord FetchByKey(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((CasePaymentRecord)(Runtime2.EntityCreator.CreateByKey("IXRARIX.PAYMENTS_SLUCH", f)));
            }
            else
            {
                return ((CasePaymentRecord)(Runtime2.EntityFinder.FindByKey(s, "IXRARIX.PAYMENTS_SLUCH", f)));
            }
        }
        
        /// <summary>
        /// Функция дополняет описание связей объекта для указанной операции.
        /// </summary>
        /// <param name="f">Тип операции.</param>
        /// <returns>Описание связей объекта.</returns>
        public override RelationModel.ValidationResult
        BuildRelations(RelationInput.ValidationContext f)
        {
            // Relations built by the base come first, and the archive branch only appends to them.
            RelationModel.ValidationResult aj = Runtime2.QueryBuilder.Build(this, f);
            // Only an archiving context gets the extra members. Every other operation returns the
            // base description unchanged.
            if ((f is Archiving.ArchiveRule))
            {
                // For archiving, the description also carries the accomplished case, joined on the
                // invoice's Id, and the amount. These are the two members Validate reads.
                Runtime2.MemberAppender.Append(aj, AccomplishedCaseField);
                Runtime2.PropertyAdder.Add(aj, new Columns.ColumnSet(new Parameters.ParameterValue[] {
                                AccomplishedCaseField,
                                Medical.Billing.AccomplishedCaseInvoice.IdField}));
                Runtime2.MemberAppender.Append(aj, AmountField);
            }
            return aj;
        }
        
        /// <summary>
        /// Функция переопределяющая алгоритмы проверки данных.
        /// </summary>
        /// <param name="f">Контекст проверки.</param>
        /// <returns>Функция возвращает список ошибок и предупреждений, выявленных при выполнении алгоритмов.</returns>
        protected override ValidationModel.ValidationResult
        Validate(ValidationInput.ValidationContext f)
        {
            // Base checks run first. Errors added below join the same result, so callers receive
            // both sets together.
            ValidationModel.ValidationResult aj = Runtime2.ValidationRunner.Validate(this, f);
            // An empty amount skips both checks, so a record with no amount passes whether or not
            // a case is chosen.
            if ((Runtime2.ValueChecker.IsEmpty(Runtime2.CasePaymentAccessor.GetAmount(this)) == false))
            {
                // An amount without a case is an error on the Sum field, and the comparison below
                // is then skipped.
                if ((Runtime2.AccomplishedCaseAccessor.GetAccomplishedCase(this) == null))
                {
                    Runtime2.ValidationMessages.AddError(aj, this, AmountField, "Заполнена сумма, но не выбран законченный случай!");
                }
                else
                {
                    // This is an error only when the case total is strictly less than the amount.
                    // A total of 1000.00 with an amount of 1000.00 passes, while an amount of
                    // 1000.01 fails. Both values are compared as decimals.
                    if ((Runtime2.DecimalComparer.IsLessThan(Runtime2.MoneyConverter.ToDecimal(Runtime2.InvoiceAccessor.GetTotalAmount(Runtime2.AccomplishedCaseAccessor.GetAccomplishedCase(this))), Runtime2.MoneyConverter.ToDecimal(Runtime2.CasePaymentAccessor.GetAmount(this)))))
                    {
                        Runtime2.ValidationMessages.AddError(aj, this, AmountField, "Сумма снятия больше суммы принятой!");
                    }
                }
            }
            return aj;
        }
        public static FieldNames.FieldName
        CasePaymentIdField = new FieldNames.FieldName("PaymentsSluchID");

        /// <summary>
        /// Validation errors are attached to this field, and the archive relations include it.
        /// </summary>
        public static FieldNames.FieldName
        AmountField = new FieldNames.FieldName("Sum");

        public static FieldNames.FieldName
        CommentField = new FieldNames.FieldName("Comment");

        public static FieldNames.FieldName
        PaymentTypeField = new FieldNames.FieldName("PaymentType");

        public static FieldNames.FieldName
        PaymentOrderField = new FieldNames.FieldName("PaymentOrder");

        /// <summary>
        /// BuildRelations uses this together with AccomplishedCaseInvoice.IdField to describe the
        /// link to the case.
        /// </summary>
        public static FieldNames.FieldName
        AccomplishedCaseField = new FieldNames.FieldName("SchetSluchAccomplished");
    }
}
