// Stands in for the framework's certificate check (RaldaVia.Common.SignatureUtils.CheckCertificate): the chain of a
// signer's certificate is built with the revocation mode and verification flags given; what fails is told in the message.
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace RaldaVia.Common
{
    public static partial class SignatureUtils
    {
        public static bool CheckCertificate(X509Certificate2 certificate, X509RevocationMode revocationMode, out string exceptionMessage, X509VerificationFlags verificationFlags)
        {
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = revocationMode;
                chain.ChainPolicy.VerificationFlags = verificationFlags;
                if (chain.Build(certificate))
                {
                    exceptionMessage = null;
                    return true;
                }
                exceptionMessage = $"Сертификат {certificate.Subject}: " + string.Join("; ", chain.ChainStatus.Select(s => s.StatusInformation.Trim()));
                return false;
            }
        }
    }
}
