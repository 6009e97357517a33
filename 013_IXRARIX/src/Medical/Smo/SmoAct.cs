/*
 * Models one SMO act as a persistent entity bound to the data name "IXRARIX.SMO_ACT", with each
 * accessor reaching its attribute by a string literal passed to the runtime field accessor.
 * Instances come from the two static Create factories, which take one runtime path when no session
 * is given and another when one is. The overrides CreateFromRecord and CreateCopy build SmoAct
 * objects for loaded records and copies. ComputeSumSank fills "SumSank" from the act's items and
 * hands other cases to the runtime. Reference attributes pass through a value converter on read
 * and have setters, while plain values and the item collection are only read here.
 */
namespace Medical.Smo
{
    /// <summary>
    /// Акт СМО
    /// </summary>
    [System.Serializable]
    public class SmoAct : Common.Data.PersistentObjectBase
    {
        // Static entity vars
        #region static fields

        /// <summary>
        /// Идентификатор акта
        /// </summary>
        private static FieldNames.FieldName smoActIdField = new FieldNames.FieldName("SmoActID");

        /// <summary>
        /// Штраф
        /// </summary>
        private static FieldNames.FieldName strafeField = new FieldNames.FieldName("STRAFE");

        /// <summary>
        /// Дата согласования
        /// </summary>
        private static FieldNames.FieldName agreeDateField = new FieldNames.FieldName("AgreeDate");

        /// <summary>
        /// Дата получения акта
        /// </summary>
        private static FieldNames.FieldName receiveDateField = new FieldNames.FieldName("ReceiveDate");

        /// <summary>
        /// Номер акта
        /// </summary>
        private static FieldNames.FieldName numberField = new FieldNames.FieldName("Number");

        /// <summary>
        /// Дата составления акта
        /// </summary>
        private static FieldNames.FieldName actDateField = new FieldNames.FieldName("ActDate");

        /// <summary>
        /// Сумма акта
        /// </summary>
        private static FieldNames.FieldName actSumField = new FieldNames.FieldName("ActSum");

        /// <summary>
        /// Количество позиций акта
        /// </summary>
        private static FieldNames.FieldName itemsCountField = new FieldNames.FieldName("ItemsCount");

        /// <summary>
        /// Дата отправки акта
        /// </summary>
        private static FieldNames.FieldName sendDateField = new FieldNames.FieldName("SendDate");

        /// <summary>
        /// Names the "R_ACT" attribute, the same string that RAct() passes to the field accessor.
        /// </summary>
        private static FieldNames.FieldName rActField = new FieldNames.FieldName("R_ACT");

        /// <summary>
        /// Тип акта
        /// </summary>
        private static FieldNames.FieldName actTypeField = new FieldNames.FieldName("ActType");

        /// <summary>
        /// Names the "V_ACT" attribute, the same string that VAct() passes to the field accessor.
        /// </summary>
        private static FieldNames.FieldName vActField = new FieldNames.FieldName("V_ACT");

        /// <summary>
        /// Счет ОМС
        /// </summary>
        private static FieldNames.FieldName omsSchetField = new FieldNames.FieldName("OmsSchet");

        /// <summary>
        /// Тип экспертизы
        /// </summary>
        private static FieldNames.FieldName smoExpertiseTypeField = new FieldNames.FieldName("SmoExpertiseType");

        /// <summary>
        /// Основной акт
        /// </summary>
        private static FieldNames.FieldName mainSmoActField = new FieldNames.FieldName("MainSmoAct");

        /// <summary>
        /// Код МО
        /// </summary>
        private static FieldNames.FieldName codeMoField = new FieldNames.FieldName("CODE_MO");

        /// <summary>
        /// Акт экспертизы СМО
        /// </summary>
        private static FieldNames.FieldName smoExpertiseActField = new FieldNames.FieldName("SmoExpertiseAct");

        /// <summary>
        /// СМО (F002)
        /// </summary>
        private static FieldNames.FieldName f002SmoField = new FieldNames.FieldName("F002Smo");

        /// <summary>
        /// Экспертиза
        /// </summary>
        private static FieldNames.FieldName medicalExpertiseField = new FieldNames.FieldName("MedicalExpertise");

        /// <summary>
        /// Позиции акта
        /// </summary>
        private static FieldNames.FieldName smoActItemsField = new FieldNames.FieldName("SmoActItems");

        /// <summary>
        /// Сумма санкций
        /// </summary>
        private static FieldNames.FieldName sumSankField = new FieldNames.FieldName("SumSank");
        #endregion static fields

        // Constructors

        public SmoAct()
            :
            base("IXRARIX.SMO_ACT")
        {
        }

        /// <summary>
        /// Lets a subclass bind the entity to a data name other than "IXRARIX.SMO_ACT", which the
        /// public constructor always uses.
        /// </summary>
        protected SmoAct(string DataName)
            :
            base(DataName)
        {
        }

        // Constructors from definition and session

        protected SmoAct(
            Data2.ObjectDefinition od,
            Domain.Session apartment,
            object pkValue
            )
            :
            base(od, apartment, pkValue)
        {
        }

        // Serialization constructor

        protected SmoAct(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context
        )
            : base(info, context)
        { }

        /// <summary>
        /// Passes the definition, session and key value unchanged to the three-argument protected
        /// constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromRecord(
            Data2.ObjectDefinition f,
            Domain.Session s,
            object ap
        )
        {
            // Must return SmoAct and not the base type, so that records loaded for
            // "IXRARIX.SMO_ACT" can be cast to SmoAct by the factory methods below.
            return new SmoAct(f, s, ap);
        }

        // Clone the object
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The only one-argument constructor takes a data name, so the copy is built through
            // SmoAct(string) with whatever osj returns for this instance.
            return new SmoAct(Runtime2.EntityHelper.osj(this));
        }

        // Factories
        /// <summary>
        /// Создание сущности
        /// </summary>
        /// <param name="f">Признак сохраняемой сущности.
        /// </param>
        /// <param name="s">Сессия (необязательно).
        /// </param>
        /// <returns>Сущность</returns>
        public static SmoAct Create(
        bool f = true, Domain.Session s = null)
        {
            // Static Equals is true for a null session, which is also the default, so Create() and
            // Create(false) take this path. A call with no arguments binds to this overload with f
            // = true, because the key overload has no default for f. Either path casts the result
            // to SmoAct and throws InvalidCastException if the returned entity is another type.
            if (Equals(s, null))
                return (SmoAct)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.SMO_ACT", f);
            // With a session, the same data name and flag go to the session-aware loader instead.
            return (SmoAct)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.SMO_ACT", f);
        }

        /// <summary>
        /// Получение сущности по значению ключа.
        /// </summary>
        /// <param name="f">Значение ключа.</param>
        /// <param name="s">Сессия (необязательно).
        /// </param>
        /// <returns>Сущность
        /// </returns>
        public static SmoAct Create(
        object f, Domain.Session s = null)
        {
            // This overload gets any non-bool key, including a boxed bool such as
            // Create((object)true). An unboxed bool literal binds to the flag overload above
            // instead.
            if (Equals(s, null))
                return (SmoAct)Runtime2.EntityCreator.osz("IXRARIX.SMO_ACT", f);
            // With a session, the lookup by key runs within that session. The result is cast to
            // SmoAct, so the key must refer to a "IXRARIX.SMO_ACT" record.
            return (SmoAct)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.SMO_ACT", f);
        }

        /// <summary>
        /// Overrides the computation of the SumSank field. It computes the value here only when the
        /// test below passes, and otherwise passes the same arguments to the runtime.
        /// </summary>
        protected override void ComputeSumSank(__nbba38d68956decc36b190432.FieldContext f, FieldNames.FieldName s)
        {
            // The field context goes through a chain of runtime calls, and the result is tested
            // together with the literal "SumSank". Only a passing test computes the total locally.
            if (Runtime2.avm.cbcb5c28c5ca425c9b37d106ed922170(Runtime2.axs.pbc(Runtime2.baq.ba6f691e1b134b00ad23e7f3edf5d853(f)), "SumSank"))
            {
                // Starts at 0m, so an act with no items, or with every item skipped, writes 0.
                decimal sum = 0m;
                // The runtime call on this yields the elements, which are enumerated through the
                // non-generic IEnumerable.
                foreach (EntityModels.EntityInstance item in (System.Collections.IEnumerable)Runtime2.bkl.fc0a041b7fc8434aa21678db95b51e2f(this))
                {
                    // Each element must be a SmoActItem; any other entity type throws
                    // InvalidCastException and stops the computation before anything is written.
                    var actItem = (global::SmoActItems.SmoActItem)item;
                    // The same value is read from the item twice, once for this test and once for
                    // the conversion below. Items for which the test returns true leave sum
                    // unchanged. For the rest, the converted value and the running sum go to the
                    // combining call, and its result becomes the new sum.
                    if (!Runtime2.auq.c4f286ae5a2e4e149edb0900d5a14267(Runtime2.f31e0e3c300940cc8d37d478d956b9bd.d657fff260754239954ca843e90010a4(actItem)))
                        sum = Runtime2.bfu.b1df293bb83d441395807a73cd610f12(sum,
                                (Runtime2.d2d4c99ec25345d1b7ae1e08b6e6b798.a0ab02e76c774919a7a0e74212992c58((Runtime2.f31e0e3c300940cc8d37d478d956b9bd.d657fff260754239954ca843e90010a4(actItem)))));
                }
                // The result is written into the field context that was passed in, not through an
                // accessor on this entity.
                Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                    f, sum);
                // Returning here keeps the runtime handler below from also processing the field.
                return;
            }
            // Any case that fails the test goes to the runtime with this entity, the field context
            // and the field name, unchanged.
            Runtime2.bau.plm(this, f, s);
        }

        #region attribute accessors
        /// <summary>
        /// Reads "SmoActID", whose spelling differs in case from the method name. The stored object
        /// is cast to IdValue, and the cast throws if the runtime holds another type.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Types.IdValue SmoActId()
        {
            var s = (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoActID");
            return s;
        }

        /// <summary>
        /// The key is the upper-case "STRAFE", read as a MoneyValue. This class has no setter for
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __nc5b769568b2452f55dc268ed.MoneyValue Strafe()
        {
            var s = (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "STRAFE");
            return s;
        }

        /// <summary>
        /// AgreeDate, ReceiveDate, ActDate and SendDate all cast to the same DateValue type and
        /// differ only in the key string.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue AgreeDate()
        {
            var s = (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "AgreeDate");
            return s;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue ReceiveDate()
        {
            var s = (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "ReceiveDate");
            return s;
        }

        /// <summary>
        /// Reads "Number" as a TextValue. The cast happens directly, without the value converter
        /// that the reference accessors use.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Number()
        {
            var s = (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "Number");
            return s;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue ActDate()
        {
            var s = (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "ActDate");
            return s;
        }

        /// <summary>
        /// Reads "ActSum" as a MoneyValue. It is stored separately from "SumSank", which
        /// ComputeSumSank derives from the items.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __nc5b769568b2452f55dc268ed.MoneyValue ActSum()
        {
            var s = (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "ActSum");
            return s;
        }

        /// <summary>
        /// ItemsCount casts to the CodeValue type from namespace b1c603af8c644ee58514013cfeecb0ef.
        /// RAct, ActType and VAct use the CodeValue type from d750f4b30bed4173934c2a4d543d0eb1, so
        /// the two kinds are not interchangeable.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ItemsCount()
        {
            var s = (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "ItemsCount");
            return s;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public b48ed280d5714673a5a2285833469aac.DateValue SendDate()
        {
            var s = (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SendDate");
            return s;
        }

        /// <summary>
        /// The key is "R_ACT", while the method is named RAct.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue RAct()
        {
            var s = (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "R_ACT");
            return s;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ActType()
        {
            var s = (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "ActType");
            return s;
        }

        /// <summary>
        /// The key is "V_ACT", while the method is named VAct.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue VAct()
        {
            var s = (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "V_ACT");
            return s;
        }

        /// <summary>
        /// The method name differs from its key, "OmsSchet". Unlike plain values, the accessor's
        /// object passes through ValueConverter.ovy before the cast to OmsSchet.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public OmsInvoices.OmsSchet OmsAccount()
        {
            var s = (OmsInvoices.OmsSchet)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "OmsSchet"));
            return s;
        }

        /// <summary>
        /// Writes into the accessor object for "OmsSchet" directly, without the ovy conversion that
        /// the getter applies when reading.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetOmsAccount(OmsInvoices.OmsSchet value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "OmsSchet"), value);
        }

        /// <summary>
        /// Reads "SmoExpertiseType" through ovy and casts it to ControlTypeEntity.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Ixrarix.Entities.ControlTypeEntity SmoExpertiseType()
        {
            var s = (Ixrarix.Entities.ControlTypeEntity)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoExpertiseType"));
            return s;
        }

        /// <summary>
        /// Uses the same write pattern as the other setters: ValueWriter receives the field
        /// accessor for "SmoExpertiseType" and the new value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSmoExpertiseType(Ixrarix.Entities.ControlTypeEntity value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoExpertiseType"), value);
        }

        /// <summary>
        /// The return type is fully qualified because a bare MainSmoAct inside the class would
        /// resolve to this method rather than to the type.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public IxrarixSmoActs.MainSmoAct MainSmoAct()
        {
            var s = (IxrarixSmoActs.MainSmoAct)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "MainSmoAct"));
            return s;
        }

        /// <summary>
        /// Writes the "MainSmoAct" reference using the same pattern as the other setters.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetMainSmoAct(IxrarixSmoActs.MainSmoAct value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "MainSmoAct"), value);
        }

        /// <summary>
        /// The global:: prefix makes the lookup start at the root namespace, so Medical.OrgRegistry
        /// resolves from there rather than relative to Medical.Smo. The key is "CODE_MO".
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public global::Medical.OrgRegistry.MedicalOrgForm CodeMo()
        {
            var s = (global::Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "CODE_MO"));
            return s;
        }

        /// <summary>
        /// Writes "CODE_MO" through ValueWriter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetCodeMo(global::Medical.OrgRegistry.MedicalOrgForm value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "CODE_MO"), value);
        }

        /// <summary>
        /// Reads "SmoExpertiseAct" through ovy. The method shares its name with the type, which is
        /// qualified by its namespace.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public SmoExpertiseActs.SmoExpertiseAct SmoExpertiseAct()
        {
            var s = (SmoExpertiseActs.SmoExpertiseAct)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoExpertiseAct"));
            return s;
        }

        /// <summary>
        /// Writes "SmoExpertiseAct" through ValueWriter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSmoExpertiseAct(SmoExpertiseActs.SmoExpertiseAct value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoExpertiseAct"), value);
        }

        /// <summary>
        /// Reads "F002Smo" through ovy as an insurer registry SmoRecord.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public HealthInsurer.Registry.SmoRecord F002Smo()
        {
            var s = (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "F002Smo"));
            return s;
        }

        /// <summary>
        /// Writes "F002Smo" through ValueWriter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetF002Smo(HealthInsurer.Registry.SmoRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "F002Smo"), value);
        }

        /// <summary>
        /// The key is "MedicalExpertise", but the value is cast to MedicalExpertise2.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public global::App.MedicalExpertise.MedicalExpertise2 MedicalExpertise()
        {
            var s = (global::App.MedicalExpertise.MedicalExpertise2)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "MedicalExpertise"));
            return s;
        }

        /// <summary>
        /// Writes "MedicalExpertise" through ValueWriter and accepts only a MedicalExpertise2.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void SetMedicalExpertise(global::App.MedicalExpertise.MedicalExpertise2 value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
                Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "MedicalExpertise"), value);
        }

        /// <summary>
        /// Returns the "SmoActItems" collection as stored, without ovy and without a setter.
        /// Callers change its contents instead of replacing it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public __nef40760483bc017dbaefce9e.EntityCollection SmoActItems()
        {
            var s = (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
                Runtime2.EntityAccess.phc(this), "SmoActItems");
            return s;
        }

        #endregion attribute accessors
    }
}
