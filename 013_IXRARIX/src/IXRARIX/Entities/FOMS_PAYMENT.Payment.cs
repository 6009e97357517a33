namespace IXRARIX.Entities
{
    using GEst.Common.Fields;
    using GEst.Expression;

    /// <summary>The payment's direction, set when CreatePaymentOrderXmlProcessHandler converts a payment order; it orders the funds' codes in the PL file name.</summary>
    public partial class FOMS_PAYMENT
    {
        /// <summary>Направление оплаты: 0 - по исходящему счету МТР, 1 - по входящему: 'PaymentType'.</summary>
        public const string aPaymentType = "PaymentType";
        public IntField PaymentType { get { return (IntField)Fields[aPaymentType]; } }
        public static readonly StepString siaPaymentType = new StepString(aPaymentType);
    }
}
