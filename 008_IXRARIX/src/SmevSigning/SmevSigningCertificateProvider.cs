using System;
using System.Security.Cryptography.X509Certificates;
using RaldaVia.Server;

namespace SmevSigning {
    internal class SmevSigningCertificateProvider : HolderServiceBase {
        public SmevSigningCertificateProvider() {
            Instance = this;
        }

        /// <summary>
        /// Сертификат ИС-потребителя для подписи сообщений СМЕВ 3
        /// </summary>
        public X509Certificate2 LoadSigningCertificate() {
            if (GetRegimeMode() != ExecRegimeMode.Production) {
                return null;
            }

            string storeLocationName = GetExtraServerParameter("ConsumerSigningStore");
            if (String.IsNullOrWhiteSpace(storeLocationName)) {
                throw new Exception("Не указано хранилище сертификата для подписи сообщений СМЕВ3.");
            }
            StoreLocation storeLocation;
            if (!Enum.TryParse(storeLocationName, out storeLocation)) {
                throw new Exception(
                    $"Неверно указано хранилище сертификата для подписи сообщений СМЕВ3: \"{storeLocationName}\". " +
                    $"Возможны только варианты: {String.Join(", ", Enum.GetNames(typeof(StoreLocation)))}");
            }
            string thumbprint = GetExtraServerParameter("ConsumerSigningThumbprint");
            if (String.IsNullOrWhiteSpace(thumbprint)) {
                throw new Exception("Не указан отпечаток сертификата для подписи сообщений СМЕВ3.");
            }

            X509Store store = new X509Store(StoreName.My, storeLocation);

            store.Open(OpenFlags.ReadOnly);
            try {
                // не фильтруем сертификаты по валидности, т.к. возможна ситуация, когда старый сертификат ещё не истёк, новый уже выпущен, 
                // но ещё не включён в chain, когда старый уже не проходит валидацию, но ещё нужен для обработки входящих сообщений. 
                X509Certificate2Collection foundCertificates = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (foundCertificates.Count == 0) {
                    throw new Exception($"Не найден сертификат для подписи сообщений СМЕВ3 в хранилище \"{storeLocationName}\" по отпечатку \"{thumbprint}\"");
                }
                return foundCertificates[0];
            }
            finally {
                store.Close();
            }
        }

    }
}
