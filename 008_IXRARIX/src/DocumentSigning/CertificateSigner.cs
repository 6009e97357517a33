/*
 * Provides CMS signing helpers: reading barcode text from an image, adding signatures to existing
 * or new CMS data, and finding a certificate by thumbprint in the local machine's personal store.
 * The three methods share no state and can be called in any order.
 */
namespace DocumentSigning
{
    internal class CertificateSigner : ProcessHandlerBase
    {
        private string ReadBarcode(byte[] image)
        {
            // A new BarcodeService is created on each call and passed with the image to the
            // decoder; the decoded text is returned unchanged.
            string text = AppServices.BarcodeDecoder.Decode(new Pc.Shared.Barcode.Services.BarcodeService(), image);
            return text;
        }

        private byte[] SignData(byte[] data, System.Collections.Generic.List<System.Security.Cryptography.Pkcs.CmsSigner> signers)
        {
            System.Security.Cryptography.Pkcs.SignedCms signedCms;
            // If data decodes as existing signed CMS, the signatures below are added to it; any
            // exception from decoding instead makes data the content of a new SignedCms.
            try
            {
                signedCms = new System.Security.Cryptography.Pkcs.SignedCms();
                AppServices.SignedCmsDecoder.Decode(signedCms, data);
            }
            catch
            {
                signedCms = new System.Security.Cryptography.Pkcs.SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(data));
            }

            // Signers are applied in list order; an empty list adds no signature, but the object
            // is still encoded and returned.
            foreach (System.Security.Cryptography.Pkcs.CmsSigner signer in signers)
            {
                AppServices.SignedCmsSigner.ComputeSignature(signedCms, signer, false);
            }

            byte[] signed = AppServices.SignedCmsEncoder.Encode(signedCms);
            return signed;
        }

        public static System.Security.Cryptography.X509Certificates.X509Certificate2 FindCertificateByThumbprint(string thumbprint)
        {
            // Stays null when no certificate in the store matches, and null is then returned to
            // the caller.
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = null;
            CertificateStore store = new CertificateStore(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
            // The store is opened before the try, so if opening throws, the finally block that
            // closes it never runs.
            AppServices.CertificateStoreOpener.Open(store, System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
            try
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection found = AppServices.CertificateFinder.Find(store, System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, thumbprint, false);
                if (AppServices.CertificateCounter.Count(found) > 0)
                {
                    // Only the first match is returned, even if several certificates share the
                    // thumbprint.
                    certificate = AppServices.CertificateItems.Get(found, 0);
                }
            }
            finally
            {
                AppServices.CertificateStoreCloser.Close(store);
            }

            return certificate;
        }
    }
}
