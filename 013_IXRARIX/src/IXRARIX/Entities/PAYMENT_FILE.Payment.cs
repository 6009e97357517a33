namespace IXRARIX.Entities
{
    using GEst.Common.Fields;
    using GEst.Expression;

    /// <summary>The flags CreatePaymentOrderXmlProcessHandler sets on the stored PL file.</summary>
    public partial class PAYMENT_FILE
    {
        /// <summary>Признак даты применения: 'ApplayDate'.</summary>
        public const string aApplayDate = "ApplayDate";
        public IntField ApplayDate { get { return (IntField)Fields[aApplayDate]; } }
        public static readonly StepString siaApplayDate = new StepString(aApplayDate);
        /// <summary>Признак даты обработки: 'ProcessDate'.</summary>
        public const string aProcessDate = "ProcessDate";
        public IntField ProcessDate { get { return (IntField)Fields[aProcessDate]; } }
        public static readonly StepString siaProcessDate = new StepString(aProcessDate);
    }
}
