/*
 * Builds the XML export of medical acts for one invoice and passes it on. The input is either an
 * act, whose linked invoice is loaded, or the invoice itself. Both branches preload the same four
 * fields. A stored procedure then returns XML rows, which are reindented and encoded as
 * Windows-1251 files. A company setting decides whether the files go back as a raw archive or
 * through FOMS validation.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Server.Properties;
using GEst.Expression;
using Path = GEst.Expression.Path;

namespace App.Billing.Exports
{

	internal class MedicalActXmlProcess : ProcessCore.ProcessHandlerBase
	{

		public override void Execute(RaldaVia.Common.Process process, ProcessOutput eventTarget)
		{
			// Any other process name or input type is ignored and produces no output.
			if (process.GetName() == "GetMedicalActXmlProcess" && (process.GetInputParam(0) is MEDICAL_ACT || process.GetInputParam(0) is SCHET))
			{
				SCHET schet = null;
				if (process.GetInputParam(0) is MEDICAL_ACT)
				{
					MEDICAL_ACT medicalAct = (MEDICAL_ACT)process.GetInputParam(0);
					SortSpecifications.PathSelector olPath = new SortSpecifications.PathSelector();
					// These paths are rooted at the act, so each one first follows the act's
					// invoice link. They load the date, the number, and the code and payer reached
					// through OMS_SCHET, all of which the file name below needs.
					olPath.Add(new Path(new EntityModel.EntityField[]{MEDICAL_ACT.sipSchet,SCHET.siaDSCHET}));
					olPath.Add(new Path(new EntityModel.EntityField[]{MEDICAL_ACT.sipSchet,SCHET.siaNSCHET}));
					olPath.Add(new Path(new EntityModel.EntityField[]{MEDICAL_ACT.sipSchet, new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO}));
					olPath.Add(new Path(new EntityModel.EntityField[]{MEDICAL_ACT.sipSchet, new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipPLAT}));
					medicalAct.SetRecursivePropsToInit(olPath);
					medicalAct.TryInit();
					schet = medicalAct.Schet;
				}
				else {
					schet = (SCHET)process.GetInputParam(0);
					SortSpecifications.PathSelector olPath = new SortSpecifications.PathSelector();
					// These are the same four fields as in the act branch, but rooted at the
					// invoice itself.
					olPath.Add(new Path(SCHET.siaDSCHET));
					olPath.Add(new Path(SCHET.siaNSCHET));
					olPath.Add(new Path(new EntityModel.EntityField[]{new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO}));
					olPath.Add(new Path(new EntityModel.EntityField[]{new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipPLAT}));
					schet.SetRecursivePropsToInit(olPath);
					schet.TryInit();
				}
				// These are characters that Windows forbids in file names. Each is replaced with
				// an underscore, so a number "a/b" becomes "A_B".
				char[] chrReplace = @"\/:*?""<>|".ToCharArray();
				string strSchetName, strFileName;
				strSchetName = schet.NSCHET.ToUpper();
				foreach (char chrSymbol in chrReplace)
					strSchetName = strSchetName.Replace(chrSymbol, '_');
				// The casts require the invoice to be an OMS_SCHET, and DSCHET must have a value,
				// otherwise this line throws. Every row read below gets this same file name.
				strFileName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.XML", ((OMS_SCHET)schet).CODE_MO.ID, ((OMS_SCHET)schet).PLAT.ID, schet.DSCHET.Value, strSchetName);
				COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetValue(Settings.Default.CompanyID.ToString());
				ArchiveModel.ArchiveEntryList arrFilesToUnload = new ArchiveModel.ArchiveEntryList();
				using (IDbCommand dbCmd = DataProvider.Factory.CreateCommand())
				{
					using (IDbConnection dbConnection = DataProvider.Factory.CreateConnection())
					{
						dbConnection.Open();
						dbCmd.Connection = dbConnection;
						dbCmd.CommandType = CommandType.StoredProcedure;
						dbCmd.CommandTimeout = DataProvider.CommandTimeout;
						dbCmd.CommandText = "sp_GetMedicalActXml";
						dbCmd.Parameters.Add(DataProvider.Factory.CreateParameter("SchetID", schet.ID));
						// The first column of each row holds one whole XML document as a string.
						IDataReader rdr = (IDataReader)DataProvider.ExecuteReader(dbCmd, CommandBehavior.Default, DataProvider.RetryPolicy, null);
						while (rdr.Read())
						{
							string strMedicalAct = (string)rdr.GetValue(0);
							XmlDocument xmlDoc = new XmlDocument();
							using (StringReader strReader = new StringReader(strMedicalAct))
							{
								// Parsing and then rewriting with Indent reformats the XML.
								// Malformed text throws from Load and ends the process.
								xmlDoc.Load(strReader);
								StringBuilder stringWriter = new StringBuilder();
								using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
								{
									xmlDoc.WriteTo(xmlWriter);
								}
								arrFilesToUnload.Files.Add(new ExportFiles.ExportFile(strFileName, Encoding.GetEncoding("Windows-1251").GetBytes(stringWriter.ToString())));
							}
						}
					}
				}
				// When validation is off, the archive is returned as the process output. When it
				// is on, the files go to FOMS validation, and no output parameter is added here.
				if (!UlBoolean.IsTrue(cs.AllowFomsValidation))
				{
					eventTarget.AddOutputParam(process, Data.GetRawFilesArchive(arrFilesToUnload));
				}
				else{
					SmoTransfer unload = new SmoTransfer();
					unload.GroupName = "SMOUnloadAct";
					unload.UnloadData = arrFilesToUnload;
					// The archive name uses the upper-cased number without the character
					// replacement applied to the file names.
					unload.UnloadData.ArchiveName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip", ((OMS_SCHET)schet).CODE_MO.ID, ((OMS_SCHET)schet).PLAT.ID, schet.DSCHET.Value, schet.NSCHET.ToUpper());
					Functions.FOMSValidation.ValidateForecastedStreams(new PersonName(), cs.ValidationSettings.ToUpper(), SmoInfo.Current.SmoCode.ToUpper(), unload, "SMOAct", true, SerializationFormat.Xml);
				}

			}
		}

		public MedicalActXmlProcess()
		{
		}

	}
}
