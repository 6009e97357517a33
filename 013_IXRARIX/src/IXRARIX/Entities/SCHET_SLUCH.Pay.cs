namespace IXRARIX.Entities
{
    public partial class SCHET_SLUCH
    {
        /// <summary>The payment decision on a case (OPLATA): paid in full, refused, partly refused.</summary>
        public enum Pay
        {
            Full = 1,
            Rejected = 2,
            Partial = 3,
        }
    }

    public partial class SCHET_SLUCH_ACCOMPLISHED
    {
        /// <summary>The payment decision on an accomplished case (OPLATA), as on its cases.</summary>
        public enum PayAccomplished
        {
            Full = 1,
            Rejected = 2,
            Partial = 3,
        }
    }
}
