/*
 * Resolves the certificate that signs outgoing SMEV3 messages from two holder parameters: a store
 * location name and a thumbprint. The constructor stores the instance in the static CurrentHolder
 * field so code can reach it without a reference.
 */
using GEst;
using GEst.Expression;
using GEst.Processes.LowLevel;
using IXRARIX.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Security.Cryptography.X509Certificates;

namespace IXRARIX.Server
{
    using GEst.Common;

    using RaldaVia.Common;
    using RaldaVia.Diagnostics;
    using RaldaVia.Entities;

    internal class SMEV3ServiceHolder : HolderBase
    {
        /// <summary>
        /// Set by every constructor call, so the most recently constructed holder is the one
        /// exposed here.
        /// </summary>
        public static SMEV3ServiceHolder CurrentHolder;

        public SMEV3ServiceHolder() : base()
        {
            Description = "Холдер взаимодействия со СМЕВ3";
            CurrentHolder = this;
        }

        /// <summary>
        /// Returns null without reading any parameter unless CI.State equals Loaded; otherwise it
        /// either returns a certificate or throws.
        /// </summary>
        public X509Certificate2 GetSigningCertificate()
        {
            if (CI.State == GEst.ExecutionState.Loaded)
            {
                var storeName = GetParameterValue("ConsumerSigningStore");
                if (string.IsNullOrEmpty(storeName))
                {
                    throw new Exception("Не указано хранилище сертификата для подписи сообщений СМЕВ3.");
                }

                // The default TryParse overload is case-sensitive, so "LocalMachine" parses but
                // "localmachine" falls into the error below.
                if (!Enum.TryParse<StoreLocation>(storeName, out StoreLocation storeLocation))
                {
                    throw new Exception("Неверно указано хранилище сертификата для подписи сообщений СМЕВ3: \"" + storeName + "\". Возможны только варианты: CurrentUser, LocalMachine");
                }

                string thumbPrint = GetParameterValue("ConsumerSigningThumbprint");
                if (string.IsNullOrEmpty(thumbPrint))
                {
                    throw new Exception("Не указан отпечаток сертификата для подписи сообщений СМЕВ3.");
                }

                // Only the personal (My) store of the chosen location is searched.
                var store = new X509Store(StoreName.My, storeLocation);

                store.Open(OpenFlags.ReadOnly);
                try
                {
                    // validOnly is false, so expired or untrusted certificates still match the
                    // thumbprint; when several match, the first is returned.
                    var certificates = store.Certificates.Find(
                        X509FindType.FindByThumbprint,
                        thumbPrint,
                        false);

                    if (certificates.Count == 0)
                    {
                        throw new Exception($"Не найден сертификат для подписи сообщений СМЕВ3 в хранилище \"{storeName}\" по отпечатку \"{thumbPrint}\"");
                    }

                    return certificates[0];

                }
                finally
                {
                    // Runs on both exits from the try block: the successful return and the
                    // not-found exception.
                    store.Close();
                }
            }

            return null;
        }
    }
}
