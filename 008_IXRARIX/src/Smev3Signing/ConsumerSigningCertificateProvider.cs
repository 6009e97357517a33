/*
 * Looks up the X.509 certificate used to sign SMEV3 messages in the personal certificate store,
 * using a store location and a thumbprint read from settings. The constructor registers the
 * instance with ServiceLocator and publishes it as Instance. GetSigningCertificate returns null
 * until the service is Started, and throws when a setting is missing or invalid or no certificate
 * matches.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Smev3Signing
{
    internal partial class ConsumerSigningCertificateProvider : ServiceBase
    {
        public ConsumerSigningCertificateProvider()
        {
            ServiceLocator.Register(this, "");
            Instance = this;
        }

        public X509Certificate2 GetSigningCertificate()
        {
            // Before the service reaches Started the caller gets null rather than an exception, so
            // callers have to handle a null certificate.
            if (State != HolderState.Started)
            {
                return null;
            }
            var storeLocationString = GetSetting("ConsumerSigningStore");
            if (string.IsNullOrEmpty(storeLocationString))
            {
                throw new Exception("Не указано хранилище сертификата для подписи сообщений СМЕВ3.");
            }
            StoreLocation storeLocation;
            // This Enum.TryParse overload is case-sensitive, so the setting has to match a
            // StoreLocation member name exactly, such as CurrentUser or LocalMachine.
            if (!Enum.TryParse(storeLocationString, out storeLocation))
            {
                throw new Exception("Неверно указано хранилище сертификата для подписи сообщений СМЕВ3: \"" + storeLocationString + "\". Возможны только варианты: CurrentUser, LocalMachine");
            }
            var thumbprint = GetSetting("ConsumerSigningThumbprint");
            if (string.IsNullOrEmpty(thumbprint))
            {
                throw new Exception("Не указан отпечаток сертификата для подписи сообщений СМЕВ3.");
            }
            var store = new X509Store(StoreName.My, storeLocation);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // validOnly is false, so a certificate matches on its thumbprint alone even if it
                // is expired or its chain does not validate; when several match, the first is
                // returned.
                var certificate = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (certificate.Count == 0)
                {
                    throw new Exception("Не найден сертификат для подписи сообщений СМЕВ3 в хранилище \"" + storeLocationString + "\" по отпечатку \"" + thumbprint + "\"");
                }
                return certificate[0];
            }
            finally
            {
                // Closing in finally releases the store on both the return path and the not-found
                // exception path.
                store.Close();
            }
        }
    }
}
