/*
 * Holds four identifying strings of an insured person's policy and acts as its own
 * IEqualityComparer. Two keys count as equal as soon as one non-empty field matches the same field
 * of the other, tried in the order FIO_DR, SERIAL_NUMBER, FIO_DR_PR, ENP. Equals(object) and
 * GetHashCode route through the comparer overloads, and EqualsEx is the virtual hook a subclass
 * replaces.
 */
using System.Collections.Generic;

namespace IXRARIX.Server
{
    public class InsuredPolicyKeys : IEqualityComparer<InsuredPolicyKeys>
    {
        public string FIO_DR { get; set; }
        public string SERIAL_NUMBER { get; set; }
        public string FIO_DR_PR { get; set; }
        public string ENP { get; set; }

        /// <summary>
        /// Empty strings rather than null, so an unset field is skipped by the IsNullOrEmpty checks
        /// and adds nothing to the hash string.
        /// </summary>
        public InsuredPolicyKeys()
        {
            ENP = string.Empty;
            FIO_DR = string.Empty;
            FIO_DR_PR = string.Empty;
            SERIAL_NUMBER = string.Empty;
        }

        public InsuredPolicyKeys(InsuredPolicyKeys etalon)
        {
            ENP = etalon.ENP;
            FIO_DR = etalon.FIO_DR;
            FIO_DR_PR = etalon.FIO_DR_PR;
            SERIAL_NUMBER = etalon.SERIAL_NUMBER;
        }

        public bool Equals(InsuredPolicyKeys x, InsuredPolicyKeys y)
        {
            return EqualsEx(x, y);
        }

        /// <summary>
        /// Example: x has FIO_DR "A" and ENP "1", y has FIO_DR "B" and ENP "1"; FIO_DR differs, the
        /// two empty fields are skipped, ENP matches, so the result is true.
        /// </summary>
        protected virtual bool EqualsEx(InsuredPolicyKeys x, InsuredPolicyKeys y)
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

        public override bool Equals(object obj)
        {
            if (obj is InsuredPolicyKeys)
            {
                return Equals(this, (InsuredPolicyKeys)obj);
            }

            // Any other type falls back to reference equality; a null obj fails the type test and
            // ends here with false.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        public int GetHashCode(InsuredPolicyKeys obj)
        {
            // Null fields concatenate as empty text, so a key holding only ENP "1" hashes the
            // string "1".
            string allkeys = obj.FIO_DR + obj.SERIAL_NUMBER + obj.FIO_DR_PR + obj.ENP;
            
            int res = allkeys.GetHashCode();

            return res;
        }
    }
}
