/*
 * Signs data as CMS messages, reads barcodes through BarcodeService, and finds a certificate by
 * thumbprint in the local machine's personal store.
 */
using System.Collections.Generic;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Pc.Shared.Barcode.Services;
using ProcessCore;

namespace Signing
{
    internal class SignatureHelper : ProcessHandlerBase
    {
        private string ReadBarcode(byte[] image)
        {
            return new BarcodeService().Decode(image);
        }

        private byte[] Sign(byte[] data, List<CmsSigner> signers)
        {
            SignedCms signedCms;
            // Data that already decodes as a CMS message keeps its existing signatures and gains
            // the new ones. Anything else is wrapped as new attached content.
            try
            {
                signedCms = new SignedCms();
                signedCms.Decode(data);
            }
            catch
            {
                signedCms = new SignedCms(new ContentInfo(data));
            }
            foreach (CmsSigner signer in signers)
            {
                // Passing false lets the signer prompt the user, for example for a PIN.
                signedCms.ComputeSignature(signer, false);
            }
            return signedCms.Encode();
        }

        public static X509Certificate2 FindCertificateByThumbprint(string thumbprint)
        {
            X509Certificate2 certificate = null;
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // With validOnly set to false, expired or untrusted certificates are found too.
                // Only the first match is used, and null is returned when none is found.
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (found.Count > 0)
                {
                    certificate = found[0];
                }
            }
            finally
            {
                store.Close();
            }
            return certificate;
        }
    }
}
