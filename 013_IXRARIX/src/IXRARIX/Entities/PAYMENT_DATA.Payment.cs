namespace IXRARIX.Entities
{
    using GEst.Common.Fields;
    using GEst.Expression;

    /// <summary>The requisites copied from the fund's F001_TFOMS when CreatePaymentOrderXmlProcessHandler makes the record.</summary>
    public partial class PAYMENT_DATA
    {
        /// <summary>ОКПО: 'OKPO'.</summary>
        public const string aOKPO = "OKPO";
        public StringField OKPO { get { return (StringField)Fields[aOKPO]; } }
        public static readonly StepString siaOKPO = new StepString(aOKPO);
        /// <summary>ОКПО района: 'OKPODist'.</summary>
        public const string aOKPODist = "OKPODist";
        public StringField OKPODist { get { return (StringField)Fields[aOKPODist]; } }
        public static readonly StepString siaOKPODist = new StepString(aOKPODist);
        /// <summary>Телефон: 'Phone'.</summary>
        public const string aPhone = "Phone";
        public StringField Phone { get { return (StringField)Fields[aPhone]; } }
        public static readonly StepString siaPhone = new StepString(aPhone);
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
    }
}
