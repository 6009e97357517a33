/*
 * Policy key variant whose comparison rule can be replaced apart from the base; its EqualsEx
 * currently repeats the base rule exactly, and both constructors only pass through to the base
 * ones.
 */
namespace IXRARIX.Server
{
    public class InsuredPolicyKey : InsuredPolicyKeys
    {
        public InsuredPolicyKey()
            : base()
        {
        }

        public InsuredPolicyKey(InsuredPolicyKeys etalon)
            : base(etalon)
        {            
        }

        /// <summary>
        /// Same order as the base: the first non-empty field of x that equals the same field of y
        /// decides, so one shared field is enough.
        /// </summary>
        protected override bool EqualsEx(InsuredPolicyKeys x, InsuredPolicyKeys y)
        {
            if (!string.IsNullOrEmpty(x.FIO_DR) && x.FIO_DR.Equals(y.FIO_DR))
            {
                return true;
            }
            else if (!string.IsNullOrEmpty(x.SERIAL_NUMBER) && x.SERIAL_NUMBER.Equals(y.SERIAL_NUMBER))
            {
                return true;
            }
            else if (!string.IsNullOrEmpty(x.FIO_DR_PR) && x.FIO_DR_PR.Equals(y.FIO_DR_PR))
            {
                return true;
            }
            else if (!string.IsNullOrEmpty(x.ENP) && x.ENP.Equals(y.ENP))
            {
                return true;
            }

            return false;
        }
    }
}
