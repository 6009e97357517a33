/*
 * Holds a tariff that is either a fixed decimal amount or a lexem worked out against a
 * CalcContext, chosen by the isLexem flag. The constructor stores its arguments, and Evaluate
 * returns either the stored amount or a decimal taken from the lexem's result.
 */
namespace Pricing
{
    using System;

    public partial struct Tariff
    {
        public Tariff(
            decimal tariff,
            bool isDays,
            string name,
            int schetTariffType,
            bool isNoCoeffs,
            bool isLexem,
            fbdc1cb2ba5345c9b13cac0bf8f4668b.__n5caff4fa14f921b4dc733501 tariffLexem,
            string tarifAgrementName,
            string comment
        )
        {
            cacc443713594a0e936ad19a64b6c40f = tariff;
            fjl = isDays;
            fcc9fae4c2cc422fb5fb36d8578497cd = name;
            // fjm is always set to false here, whatever arguments are passed.
            fjm = false;
            fjo = schetTariffType;
            fjn = isNoCoeffs;
            fce69fcfbbf04e7eb6741555d0004252 = isLexem;
            edae9ddb573a4404bfb398d6221f2e5a = tariffLexem;
            fjp = tarifAgrementName;
            affa1e14f5d74d08bc0629ef4bb7c9c4 = comment;
        }

        public decimal Evaluate(ef3ad085ddbc413cb19657c655907139.CalcContext a)
        {
            object rt;
            double? rtDouble;
            decimal val = default;

            if (fce69fcfbbf04e7eb6741555d0004252)
            {
                try
                {
                    // Any result is accepted; null becomes 0, and other values go through the two
                    // conversions below.
                    rt = ak.azo.ljk(edae9ddb573a4404bfb398d6221f2e5a, a, null);

                    if (rt == null)
                    {
                        return 0m;
                    }

                    // Only a boxed double matches here; a boxed int such as 5 gives null and falls
                    // through to the second conversion.
                    rtDouble = rt as double?;

                    if (rtDouble.HasValue)
                    {
                        return ak.bba.a5552e2dd94e49509cb8ddb3e81e517f(rtDouble.Value);
                    }
                    else if (ak.bbb.lpb(ak.tq.e941140e9d754d4c833a5a0bfc69397d(rt), ref val))
                    {
                        return val;
                    }

                    // A result that neither conversion accepts also yields 0.
                    return 0m;
                }
                catch (Exception ex)
                {
                    // The tariff name goes into the new message, and the original exception is
                    // kept as the inner exception.
                    throw new Exception(ak.xw.hov("", fcc9fae4c2cc422fb5fb36d8578497cd), ex);
                }
            }
            else
            {
                return cacc443713594a0e936ad19a64b6c40f;
            }
        }
    }
}
