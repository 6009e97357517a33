/*
 * Provides a support handler that lists a set of process keys. It also holds helpers that read a
 * barcode from file bytes, CMS-sign a byte array with a list of signers, and find a certificate by
 * thumbprint in the local machine's personal store. The helpers share no state; each call creates
 * its own service, message or store.
 */
namespace IXRARIX.Server
{
	using System.Collections.Generic;
	using System.Security;
	using System.Security.Cryptography.Pkcs;
	using System.IO.Compression;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;


	using Pc.Shared.Barcode.Services;

	using RaldaVia.Common;

	internal class SupportProcessHandler : BaseHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "SupportProcessHandler");

		public SupportProcessHandler()
		{
		}

		#region Methods

		/// <summary>
		/// Считывает баркод с файла
		/// </summary>
		/// <param name="fileNameWithBarcode">Содержимое файла с баркодом</param>
		/// <returns></returns>
		private string ReadBarcode(byte[] fileNameWithBarcode)
		{
			// A new service is created on each call, and the decoded text is returned exactly as
			// the service gives it.
			BarcodeService barcodeService = new BarcodeService();

			string recognizedStringFromTiff = barcodeService.Decode(fileNameWithBarcode);
			return recognizedStringFromTiff;
		}

		private byte[] SignFile(byte[] source, List<CmsSigner> listSigners)
		{
			SignedCms signedCms;
			// If source already decodes as a CMS signed message, new signatures are added to it;
			// otherwise the catch treats the bytes as raw content and wraps them in a new attached
			// message.
			try
			{
				signedCms = new SignedCms();
				signedCms.Decode(source);
			}
			catch
			{
				signedCms = new SignedCms(new ContentInfo(source));
			}
			foreach (CmsSigner cmsSigner in listSigners)
			{
				// Each signer adds one signature, in list order; silent is false, so signing may
				// show a prompt, such as one for a key PIN.
				signedCms.ComputeSignature(cmsSigner, false);
			}
			return signedCms.Encode();
		}

		public static X509Certificate2 FindCertificateByThumbprint(string thumbprint)
		{
			X509Certificate2 cert = null;

			// The store is opened read-only and closed in finally, even when Find throws.
			CertificateStore store = new CertificateStore(StoreName.My, StoreLocation.LocalMachine);
			store.Open(OpenFlags.ReadOnly);
			try
			{
				// validOnly is false, so expired or untrusted certificates match too; with several
				// matches the first is returned, and with none the result stays null.
				X509Certificate2Collection coll = store.Find(X509FindType.FindByThumbprint, thumbprint, false);
				if (coll.Count > 0)
				{
					cert = coll[0];
				}
			}
			finally
			{
				store.Close();
			}
			return cert;
		}


		#endregion
		/// <summary>
		/// Returns a new list on every call holding the process names this handler advertises.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey>
				{
					new ProcessKey("OncologyProcess", null),
					new ProcessKey("PatientProcess", null),
					new ProcessKey("ReadBarcode", null),
					new ProcessKey("GetF004XML", null),
					new ProcessKey("MassSchetClose", null),
					new ProcessKey("MassSchetOpen", null),
					new ProcessKey("MassSchetExpertise", null),
					new ProcessKey("MassCreateMtrSchetOut", null),
					new ProcessKey("MassSchetActFile", null),
					new ProcessKey("MassSchetGenFile", null),
					new ProcessKey("MassActPrint", null),
					new ProcessKey("GetReportName", null),
					new ProcessKey("UnZip", null),
					new ProcessKey("LoadSchetsFileToDB", null),
					new ProcessKey("MassReportUnload", null),
					new ProcessKey("MassAttachmentUnload", null),
					new ProcessKey("MassDictionaryBaseEdit", null),
					new ProcessKey("GenerateResponse", null),
					new ProcessKey("CheckAttachmentByAddress", null),
					new ProcessKey("SavePaymentsSluch", null),
					new ProcessKey("SendMessageProcess", null)
				};
		}
	}
}
