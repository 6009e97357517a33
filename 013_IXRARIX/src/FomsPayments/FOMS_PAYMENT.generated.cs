namespace FomsPayments
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Record over IXRARIX.FOMS_PAYMENT. The ITOG and KOL_SCH columns have no accessors; their
    /// values are computed in AssignValue when the record is written.
    /// </summary>
    [Serializable()]
    public class FomsPaymentRecord : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Конструктор для создания таблицы без привязки к типу.
        /// </summary>
        public
        FomsPaymentRecord() : 
                base("IXRARIX.FOMS_PAYMENT")
        {
        }
        
        /// <summary>
        /// Конструктор для производных классов.
        /// </summary>
        /// <param name="DataName">Имя данных.</param>
        protected
        FomsPaymentRecord(string DataName) : 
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
        FomsPaymentRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Конструктор используется для создания объекта при десериализации XML и бинарного формата.
        /// </summary>
        /// <param name="info">Данные для десериализации объекта.</param>
        /// <param name="context">Контекст потоковой передачи для десериализуемого объекта.</param>
        protected
        FomsPaymentRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
            return (new FomsPaymentRecord(f, s, ap));
        }
        
        /// <summary>
        /// Функция создания копии объекта для массива Child.
        /// Для ручного переопределения.
        /// </summary>
        /// <returns>Копия объекта.</returns>
        protected override EntityModels.EntityInstance
        CreateCopy()
        {
            return (new FomsPaymentRecord(Runtime2.EntityHelper.GetDataName(this)));
        }
        
        [SpecialName()]
        public Types.IdValue
        FomsPaymentId()
        {
            // Each accessor's column string must match its static FieldName below, because fields
            // are looked up by this text.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsPaymentID")));
        }
        
        [SpecialName()]
        public TextTypes.TextValue
        PaymentNumber()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "N_PLPR")));
        }
        
        [SpecialName()]
        public DateTypes.DateValue
        PaymentDate()
        {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "D_PLPR")));
        }
        
        [SpecialName()]
        public TextTypes.TextValue
        Predecessor()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PRED")));
        }
        
        [SpecialName()]
        public CodeTypes.CodeValue
        PaymentKind()
        {
            return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentIs")));
        }
        
        [SpecialName()]
        public Payments.Data.PaymentData
        GetPayer()
        {
            // The payer is stored in the PayerData field and converted to a PaymentData entity on
            // read. SetPayer writes the entity back to the same field.
            return ((Payments.Data.PaymentData)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PayerData"))));
        }
        
        [SpecialName()]
        public void
        SetPayer(Payments.Data.PaymentData value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PayerData"), value);
        }
        
        [SpecialName()]
        public CollectionTypes.EntityCollection
        Orders()
        {
            // The PaymentOrders collection is returned as a plain EntityCollection, with no
            // element typing.
            return ((CollectionTypes.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrders")));
        }
        
        /// <summary>
        /// Функция возвращает одну запись из таблицы IXRARIX.FOMS_PAYMENT
        /// </summary>
        /// <param name="f">Признак того, что объект будет доступен только на чтение.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект.</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static FomsPaymentRecord Fetch(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((FomsPaymentRecord)(Runtime2.EntityFactory.Create("IXRARIX.FOMS_PAYMENT", f)));
            }
            else
            {
                return ((FomsPaymentRecord)(Runtime2.EntityLoader.Create(s, "IXRARIX.FOMS_PAYMENT", f)));
            }
        }
        
        /// <summary>
        /// Функция возвращает запись из таблицы IXRARIX.FOMS_PAYMENT по значению первичного ключа
        /// </summary>
        /// <param name="f">Значение первичного ключа записи.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static FomsPaymentRecord FetchByKey(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((FomsPaymentRecord)(Runtime2.EntityCreator.CreateByKey("IXRARIX.FOMS_PAYMENT", f)));
            }
            else
            {
                return ((FomsPaymentRecord)(Runtime2.EntityFinder.FindByKey(s, "IXRARIX.FOMS_PAYMENT", f)));
            }
        }
        
        /// <summary>
        /// Подготовка значения перед записью в БД.
        /// </summary>
        /// <param name="f">Передаваемое поле.</param>
        /// <param name="s">Имя поля.</param>
        protected override void
        AssignValue(FieldModel.FieldContext f, FieldNames.FieldName s)
        {
            // Branching is by the field's name as text, so the ITOG and KOL_SCH literals must
            // match TotalField and OrderCountField exactly.
            string ap = Runtime2.TextConverter.ToText(Runtime2.FieldInfoReader.GetFieldName(f));
            // The total is always recomputed from the orders, so any value set on ITOG before
            // saving is replaced.
            if (Runtime2.TextComparer.AreEqual(ap, "ITOG"))
            {
                // This is zero with scale 2, that is 0.00. Decimal addition keeps the larger
                // scale, so orders of 150.5 and 20 give 170.50. With no orders the total written
                // is 0.00.
                decimal re = new decimal(0, 0, 0, false, 2);
                foreach (Payments.Order.PaymentOrder p in Runtime2.PaymentOrdersAccessor.GetOrders(this))
                {
                    // Each order sum is converted to decimal and added as is. A total beyond the
                    // decimal range throws OverflowException out of AssignValue.
                    re = (re + Runtime2.MoneyConverter.ToDecimal(Runtime2.PaymentOrderAccessor.GetSum(p)));
                }
                Runtime2.ValueWriter.SetValue(f, re);
            }
            else
            {
                if (Runtime2.TextComparer.AreEqual(ap, "KOL_SCH"))
                {
                    // KOL_SCH receives the number of orders, so an empty order set writes 0.
                    int t = 0;
                    t = Runtime2.CollectionHelper.Count(Runtime2.PaymentOrdersAccessor.GetOrders(this));
                    Runtime2.ValueWriter.SetValue(f, t);
                }
                else
                {
                    // Every other field goes through the standard assignment, and only ITOG and
                    // KOL_SCH bypass it. A new computed column needs its own branch above this
                    // one.
                    Runtime2.FieldValueAssigner.AssignValue(this, f, s);
                }
            }
        }
        public static FieldNames.FieldName
        FomsPaymentIdField = new FieldNames.FieldName("FomsPaymentID");

        public static FieldNames.FieldName
        PaymentNumberField = new FieldNames.FieldName("N_PLPR");

        public static FieldNames.FieldName
        PaymentDateField = new FieldNames.FieldName("D_PLPR");

        public static FieldNames.FieldName
        PredecessorField = new FieldNames.FieldName("PRED");

        public static FieldNames.FieldName
        PaymentKindField = new FieldNames.FieldName("PaymentIs");

        public static FieldNames.FieldName
        PayerField = new FieldNames.FieldName("PayerData");

        public static FieldNames.FieldName
        OrdersField = new FieldNames.FieldName("PaymentOrders");

        /// <summary>
        /// TotalField and OrderCountField name the computed columns that AssignValue fills.
        /// </summary>
        public static FieldNames.FieldName
        TotalField = new FieldNames.FieldName("ITOG");

        public static FieldNames.FieldName
        OrderCountField = new FieldNames.FieldName("KOL_SCH");
    }
}
