/*
 * Provides the signing certificate for Smev3 messages from section settings. The constructor
 * publishes the latest instance through a static field. GetSigningCertificate reads a store
 * location name and a thumbprint, opens the personal store at that location read-only, and returns
 * the first matching certificate. It always closes the store afterwards.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using HolderModel;
using SectionModel;

namespace Smev3Integration
{
    internal class Smev3SigningHolder : HolderBase
    {
        public static Smev3SigningHolder currentHolder;

        public Smev3SigningHolder()
        {
            Caption = "Холдер взаимодействия со СМЕВ3";
            currentHolder = this;
        }

        public X509Certificate2 GetSigningCertificate()
        {
            // A disabled section yields null instead of an exception, so callers must handle a
            // null certificate.
            if (Section.State != SectionState.Enabled)
            {
                return null;
            }
            string storeLocationName = GetSettingValue("ConsumerSigningStore");
            if (string.IsNullOrEmpty(storeLocationName))
            {
                throw new Exception("Не указано хранилище сертификата для подписи сообщений СМЕВ3.");
            }
            StoreLocation storeLocation;
            // Enum.TryParse here is case-sensitive and also accepts numeric text, so "1" gives
            // CurrentUser and "2" gives LocalMachine.
            if (!Enum.TryParse<StoreLocation>(storeLocationName, out storeLocation))
            {
                throw new Exception(string.Concat("Неверно указано хранилище сертификата для подписи сообщений СМЕВ3: \"", storeLocationName, "\". Возможны только варианты: CurrentUser, LocalMachine"));
            }
            string thumbprint = GetSettingValue("ConsumerSigningThumbprint");
            if (string.IsNullOrEmpty(thumbprint))
            {
                throw new Exception("Не указан отпечаток сертификата для подписи сообщений СМЕВ3.");
            }
            X509Store store = new X509Store(StoreName.My, storeLocation);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // The last argument is false, so expired or untrusted certificates still match.
                // When several match, the first is returned.
                X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (certificates.Count == 0)
                {
                    throw new Exception(string.Concat(new string[] { "Не найден сертификат для подписи сообщений СМЕВ3 в хранилище \"", storeLocationName, "\" по отпечатку \"", thumbprint, "\"" }));
                }
                return certificates[0];
            }
            finally
            {
                store.Close();
            }
        }
    }
}
