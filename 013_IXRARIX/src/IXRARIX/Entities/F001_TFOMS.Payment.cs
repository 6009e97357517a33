namespace IXRARIX.Entities
{
    using GEst.Common.Fields;
    using GEst.Expression;

    /// <summary>The fund's payment requisites that CreatePaymentOrderXmlProcessHandler copies into a payer's (payee's) PAYMENT_DATA.</summary>
    public partial class F001_TFOMS
    {
        /// <summary>The key of the fund directory is its code TF_KOD (a payment's funds are found by code).</summary>
        public const string _PrimaryKey = aTF_KOD;
        /// <summary>ОКПО плательщика: 'OKPO'.</summary>
        public const string aOKPO = "OKPO";
        public StringField OKPO { get { return (StringField)Fields[aOKPO]; } }
        public static readonly StepString siaOKPO = new StepString(aOKPO);
        /// <summary>ОКПО района плательщика: 'OKPODist'.</summary>
        public const string aOKPODist = "OKPODist";
        public StringField OKPODist { get { return (StringField)Fields[aOKPODist]; } }
        public static readonly StepString siaOKPODist = new StepString(aOKPODist);
        /// <summary>ОКПО получателя: 'OKPOOut'.</summary>
        public const string aOKPOOut = "OKPOOut";
        public StringField OKPOOut { get { return (StringField)Fields[aOKPOOut]; } }
        public static readonly StepString siaOKPOOut = new StepString(aOKPOOut);
        /// <summary>ОКПО района получателя: 'OKPODistOut'.</summary>
        public const string aOKPODistOut = "OKPODistOut";
        public StringField OKPODistOut { get { return (StringField)Fields[aOKPODistOut]; } }
        public static readonly StepString siaOKPODistOut = new StepString(aOKPODistOut);
        /// <summary>Адрес получателя: 'AddressOut'.</summary>
        public const string aAddressOut = "AddressOut";
        public StringField AddressOut { get { return (StringField)Fields[aAddressOut]; } }
        public static readonly StepString siaAddressOut = new StepString(aAddressOut);
        /// <summary>Исполнитель: 'Executor'.</summary>
        public const string aExecutor = "Executor";
        public StringField Executor { get { return (StringField)Fields[aExecutor]; } }
        public static readonly StepString siaExecutor = new StepString(aExecutor);
        /// <summary>Телефон исполнителя: 'ExecutorPhone'.</summary>
        public const string aExecutorPhone = "ExecutorPhone";
        public StringField ExecutorPhone { get { return (StringField)Fields[aExecutorPhone]; } }
        public static readonly StepString siaExecutorPhone = new StepString(aExecutorPhone);
        /// <summary>Главный бухгалтер: 'Assistant'.</summary>
        public const string aAssistant = "Assistant";
        public StringField Assistant { get { return (StringField)Fields[aAssistant]; } }
        public static readonly StepString siaAssistant = new StepString(aAssistant);
        /// <summary>Телефон главного бухгалтера: 'AssistantPhone'.</summary>
        public const string aAssistantPhone = "AssistantPhone";
        public StringField AssistantPhone { get { return (StringField)Fields[aAssistantPhone]; } }
        public static readonly StepString siaAssistantPhone = new StepString(aAssistantPhone);
        /// <summary>Номер платежного поручения по умолчанию: 'OrderNum'.</summary>
        public const string aOrderNum = "OrderNum";
        public StringField OrderNum { get { return (StringField)Fields[aOrderNum]; } }
        public static readonly StepString siaOrderNum = new StepString(aOrderNum);
    }
}
