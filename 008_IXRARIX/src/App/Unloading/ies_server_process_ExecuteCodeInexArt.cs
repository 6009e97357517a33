/*
 * Builds and packs archives of XML and report files for OMS_SCHET records, and answers two system
 * process requests. SchetActUnloadProcess.RunUnload picks its work from proc.Name.
 * "SchetUnloadToDataBus" packs one schet's XML files and passes them to SendFilesInZENDATRA.
 * "UnloadSchetsProcess" and "UnloadActsProcess" query schets by close date, build one archive per
 * schet and return them in a Hashtable through procOut. Each branch reads the XML through the
 * stored procedure sp_GetSchetOmsXml on a connection it opens and disposes itself.
 * SystemProcessHandler returns configuration values and calls sp_GenerateNumber inside the current
 * server transaction.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;

namespace App.Unloading
{
	/// <summary>
	/// Process handler for schet and act unloads; all of its work is in RunUnload.
	/// </summary>
	internal class SchetActUnloadProcess : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// The three name checks are separate ifs rather than else-ifs, and only the
		/// "UnloadSchetsProcess" branch returns early. The first branch also needs proc.Argument to
		/// be an OMS_SCHET; otherwise it is skipped.
		/// </summary>
		public override void RunUnload(Process proc, ProcessOutput procOut)
		{
			if(StringUtils.InvariantEquals(proc.Name, "SchetUnloadToDataBus") && proc.Argument is OMS_SCHET)
			{
				OMS_SCHET selectedOneSchet;
				selectedOneSchet = (OMS_SCHET)proc.Argument;

				// Expands the path silSchetFile → siaName and marks FILENAME as modified before
				// Save, so the save covers that field; FILENAME is then used below to name the
				// archive and its files.
				selectedOneSchet.Expand(new SortSpecifications.PathSelector(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silSchetFile, FILE.siaName })));
				selectedOneSchet.ModifiedFields.Add(OMS_SCHET.siaFILENAME);
				selectedOneSchet.Save();

				SmoTransfer curSchetUnloader = new SmoTransfer();
				curSchetUnloader.Kind = "SMOUnload";
				curSchetUnloader.Archive = new ArchiveModel.ArchiveEntryList();
				// The archive name is FILENAME plus ".zip", for example "HM123" gives "HM123.zip".
				curSchetUnloader.Archive.FileName = Convert.ToString(selectedOneSchet.FILENAME) + ".zip";

				// The command is created before the connection, and the nested finally blocks
				// dispose the connection first and the command second.
				IDbCommand curCommand = DataProvider.Get().CreateCommand();

				try
				{
					IDbConnection curConnect = DataProvider.Get().GetConnection();
				
					try
					{
						curConnect.Open();
						curCommand.Connection = curConnect;

						curCommand.CommandType = CommandType.StoredProcedure;
						curCommand.CommandTimeout = ServerSettings.CommandTimeout;
						// Here the procedure name is used as written; the schets branch passes it
						// through Utils.RenameForCurrentServer.
						curCommand.CommandText = "sp_GetSchetOmsXml";
					
						curCommand.Parameters.Add(DataProvider.Get().CreateParameter("SchetID", selectedOneSchet.SchetId));

						IDataReader dataReader = (IDataReader)CommandExecutor.Execute(curCommand, DataAccess.CommandBehavior.Reader, CancellationToken.None, null);
						while(dataReader.Read())
						{
							// Column 0 holds a file name and column 1 the XML text; both are cast
							// straight to string, so a DBNull in either column throws.
							string curFileName = (string)dataReader.GetValue(0);
							string curContent = (string)dataReader.GetValue(1);

							XmlDocument toWrite = new XmlDocument();

							// The XML is written to a temporary file as indented text in code page
							// 1251, read back as bytes, and the file is then deleted.
							string curTempFileForWrite = Path.GetTempFileName();

							using(StringReader toRead = new StringReader(curContent))
							{
								toWrite.Load(toRead);

								using(XmlTextWriter writer = new XmlTextWriter(curTempFileForWrite, Encoding.GetEncoding(1251)))
								{
									writer.Formatting = Formatting.Indented;
									toWrite.WriteTo(writer);
								}
							}

							// The entry name is the returned name plus FILENAME without its first
							// character, plus ".xml": "L" with FILENAME "HM123" gives "LM123.xml".
							// FILENAME must be at least one character long, or Substring(1)
							// throws.
							ExportFiles.ExportFile curZendatraFile = new ExportFiles.ExportFile(
								String.Format("{0}{1}.xml", curFileName, Convert.ToString(selectedOneSchet.FILENAME).Substring(1)),
								File.ReadAllBytes(curTempFileForWrite)
							);

							File.Delete(curTempFileForWrite);

							curSchetUnloader.Archive.Files.Add(curZendatraFile);
						}

					}
					finally
					{
						if (curConnect != null) 
							curConnect.Dispose();
					}
				}
				finally
				{
					if (curCommand != null) 
						curCommand.Dispose();
				}

				// The sender code comes from the settings for the current company kind and the
				// receiver code from F002_SMO.GetCurrent().SMOCOD.
				PersonName zendatraFont = new PersonName();
				COMPANY_SETTINGS companySetting = CompanySettingsHolder.CurrentHolder.Get(ServerContext.Current.CompanyKind.ToString());
				zendatraFont.SendFilesInZENDATRA(Convert.ToString(companySetting.OTPRAVCOD), Convert.ToString(F002_SMO.GetCurrent().SMOCOD), curSchetUnloader, "Schet", true, SerializationFormat.Xml);
			}
			// Selects schets of type 693 whose close date is on or after DateBegin at midnight and
			// before DateEnd plus one day. DateEnd keeps its time of day, so an end of 15:00 puts
			// the upper bound at 15:00 on the next day.
			if(StringUtils.InvariantEquals(proc.Name, "UnloadSchetsProcess"))
			{
				proc.SendMessageToCallee(0, "Выгрузка счетов...");

				DateTime curDateBegin;
				DateTime curDateEnd;

				curDateBegin = (DateTime)proc.GetParameter("DateBegin");
				curDateEnd = (DateTime)proc.GetParameter("DateEnd");
				EntityQuery dataQuery = new EntityQuery("IES.OMS_SCHET");

				ConditionGroups.ConditionGroup common_criteria = new ConditionGroups.ConditionGroup();
				common_criteria.Add(new FieldConditions.BinaryCondition(SCHET.sichSchetType, new ConstantValue(693)));

				common_criteria.Add(
					new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(curDateBegin.Date), ComparisonOperators.ComparisonOperator.GreaterOrEqual)
				);

				common_criteria.Add(
					new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(curDateEnd.AddDays(1)), ComparisonOperators.ComparisonOperator.Less)
				);

				dataQuery.MainCriteria = common_criteria;

				// Sorting by SMOCOD, then MCOD, then FILENAME lists each payer's archives
				// together; the Include calls load PLAT and CODE_MO, which the loop reads.
				SortSpecifications.PathSelector groupingOMS_SCHETS = new SortSpecifications.PathSelector(new GEst.Expression.Path(new EntityModel.EntityField[] { OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD }));
				groupingOMS_SCHETS.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
				groupingOMS_SCHETS.Add(new GEst.Expression.Path(OMS_SCHET.siaFILENAME));
				dataQuery.Sort = groupingOMS_SCHETS;
				dataQuery.Include(OMS_SCHET.sipPLAT);
				dataQuery.Include(OMS_SCHET.sipCODE_MO);

				// Maps each SMOCOD to a Hashtable with "REPORT" (always null here) and "FILES".
				// "FILES" maps CODE_MO.ToString() to a list of (archive name, packed archive)
				// entries.
				Hashtable result = new Hashtable();

				QueryModel.QueryResult oneSchetTable = dataQuery.Execute();
				int idx = 0;
				foreach(OMS_SCHET oneSchet in oneSchetTable)
				{
					idx++;
					// idx is raised before the division, so the last record reports 100: the third
					// of four gives 75. Schets skipped by the null check below still advance the
					// progress.
					int persent = idx * 100 / oneSchetTable.RecordCount;
					// Schets with no CODE_MO or no PLAT are left out of the result.
					if(oneSchet.CODE_MO != null && oneSchet.PLAT != null)
					{
						proc.SendMessageToCallee(persent, String.Format("Выгрузка счетов... {0} -> {1}", Convert.ToString(oneSchet.PLAT.SMOCOD), Convert.ToString(oneSchet.CODE_MO.MCOD)));

						Hashtable oneSmoSchetsForEmailSending;
						Hashtable filesByMo;

						if(!result.ContainsKey(Convert.ToString(oneSchet.PLAT.SMOCOD)))
						{
							oneSmoSchetsForEmailSending = new Hashtable();
							filesByMo = new Hashtable();

							oneSmoSchetsForEmailSending.Add("REPORT", null);
							oneSmoSchetsForEmailSending.Add("FILES", filesByMo);

							result.Add(Convert.ToString(oneSchet.PLAT.SMOCOD), oneSmoSchetsForEmailSending);
						}
						else
						{
							oneSmoSchetsForEmailSending = (Hashtable)result[Convert.ToString(oneSchet.PLAT.SMOCOD)];
							filesByMo = (Hashtable)oneSmoSchetsForEmailSending["FILES"];
						}

						SmoTransfer curSchetUnloader = new SmoTransfer();
						curSchetUnloader.Kind = "SMOUnload";
						curSchetUnloader.Archive = new ArchiveModel.ArchiveEntryList();
						curSchetUnloader.Archive.FileName = Convert.ToString(oneSchet.FILENAME) + ".zip";

						IDbCommand curCommand = DataProvider.Get().CreateCommand();

						try
						{
							IDbConnection curConnect = DataProvider.Get().GetConnection();
							try
							{
								curConnect.Open();
								curCommand.Connection = curConnect;

								curCommand.CommandType = CommandType.StoredProcedure;
								curCommand.CommandTimeout = ServerSettings.CommandTimeout;
								// The procedure name goes through Utils.RenameForCurrentServer for
								// the current provider.
								curCommand.CommandText = Utils.RenameForCurrentServer(ProviderHolder.CurrentProvider, "sp_GetSchetOmsXml");

								curCommand.Parameters.Add(DataProvider.Get().CreateParameter("SchetID", oneSchet.SchetId));

								IDataReader dataReader = (IDataReader)CommandExecutor.Execute(curCommand, DataAccess.CommandBehavior.Reader, CancellationToken.None, null);

								while(dataReader.Read())
								{
									string curFileName = (string)dataReader.GetValue(0);
									string curContent = (string)dataReader.GetValue(1);

									// A returned name longer than one character is used as is; a
									// one-character name is completed the same way as in the
									// single-schet branch.
									string fileNameForSend = curFileName.Length > 1 ? curFileName : String.Format("{0}{1}.xml", curFileName, Convert.ToString(oneSchet.FILENAME).Substring(1));
									// A full name that does not start with 'L' also names the
									// archive: "HM123.xml" gives "HM123.zip". If several rows
									// qualify, the last one sets the name.
									if(curFileName.Length > 1 && curFileName[0] != 'L')
									{
										curSchetUnloader.Archive.FileName = Path.GetFileNameWithoutExtension(curFileName) + ".zip";
									}

									XmlDocument toWrite = new XmlDocument();

									using(StringReader toRead = new StringReader(curContent))
									{
										toWrite.Load(toRead);

										// Unlike the single-schet branch, the XML is written to a
										// memory stream, so no temporary file is needed.
										MemoryStream sb = new MemoryStream();

										XmlWriterSettings settings = new XmlWriterSettings();
										settings.Indent = true;
										settings.Encoding = Encoding.GetEncoding("Windows-1251");
									
										using(XmlWriter writer = XmlWriter.Create(sb, settings))
										{
											toWrite.WriteTo(writer);
										}

										// The stream writer declares Windows-1251 in the XML
										// header and encodes the bytes as Windows-1251.
										curSchetUnloader.Archive.Files.Add(new ExportFiles.ExportFile(fileNameForSend, sb.ToArray()));
									}
								}

							}
							finally
							{
								if (curConnect != null) 
									curConnect.Dispose();
							}
						}
						finally
						{
							if (curCommand != null) 
								curCommand.Dispose();
						}

						List<DictionaryEntry> moArchives = null;

						// Archives are grouped under the text of the CODE_MO entity itself, not
						// its MCOD. The first schet for an MO creates that MO's list.
						if(!filesByMo.ContainsKey(oneSchet.CODE_MO.ToString()))
						{
							moArchives = new List<DictionaryEntry>();
							filesByMo.Add(oneSchet.CODE_MO.ToString(), moArchives);
						}
						else
						{
							moArchives = (List<DictionaryEntry>)filesByMo[oneSchet.CODE_MO.ToString()];
						}

						// Each schet adds one entry, named by its archive's final file name,
						// holding the packed bytes.
						moArchives.Add(new DictionaryEntry(curSchetUnloader.Archive.FileName, curSchetUnloader.Archive.Pack()));
					}
				}

				proc.SendMessageToCallee(100, "Процесс завершен!");

				// The nested Hashtable goes back to the caller as the process result.
				procOut.SetProcessResult(proc, result);
				return;
			}
			// Builds one protocol archive per schet for the same type and close-date range, keyed
			// by archive name.
			if(StringUtils.InvariantEquals(proc.Name, "UnloadActsProcess"))
			{
				// The first company settings record supplies the SMOCOD used to find the F002_SMO
				// for act generation.
				COMPANY_SETTINGS curCompany = CompanySettingsHolder.CurrentHolder.GetValues()[0];

				proc.SendMessageToCallee(0, "Выгрузка актов...");

				DateTime curDateBegin;
				DateTime curDateEnd;

				curDateBegin = (DateTime)proc.GetParameter("DateBegin");
				curDateEnd = (DateTime)proc.GetParameter("DateEnd");
				EntityQuery schetsQuery = new EntityQuery("IES.OMS_SCHET");

				ConditionGroups.ConditionGroup common_criteria = new ConditionGroups.ConditionGroup();
				
				common_criteria.Add(new FieldConditions.BinaryCondition(SCHET.sichSchetType, new ConstantValue(693)));
				
				common_criteria.Add(
					new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(curDateBegin.Date), ComparisonOperators.ComparisonOperator.GreaterOrEqual)
				);

				common_criteria.Add(
					new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(curDateEnd.AddDays(1)), ComparisonOperators.ComparisonOperator.Less)
				);

				schetsQuery.MainCriteria = common_criteria;

				// Sorted by MCOD, FILENAME and NSCHET; only CODE_MO is included, because PLAT is
				// not read in this branch.
				SortSpecifications.PathSelector groupingOMS_SCHETS = new SortSpecifications.PathSelector();
				groupingOMS_SCHETS.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
				groupingOMS_SCHETS.Add(new GEst.Expression.Path(OMS_SCHET.siaFILENAME));
				groupingOMS_SCHETS.Add(new GEst.Expression.Path(SCHET.siaNSCHET));
				schetsQuery.Sort = groupingOMS_SCHETS;
				schetsQuery.Include(OMS_SCHET.sipCODE_MO);

				QueryModel.QueryResult oneSchetTable = schetsQuery.Execute();

				Hashtable result = new Hashtable();

				int idx = 0;
				foreach(OMS_SCHET oneSchet in oneSchetTable)
				{
					// Unlike the schets branch, idx rises only after a schet is processed, so the
					// first schet reports 0 and the final 100 comes from the message after the
					// loop.
					int persent = idx * 100 / oneSchetTable.RecordCount;
					if(oneSchet.CODE_MO != null)
					{
						proc.SendMessageToCallee(persent, String.Format("Выгрузка акта в МО {0} для счета № {1}", Convert.ToString(oneSchet.CODE_MO.MCOD), Convert.ToString(oneSchet.NSCHET)));

						string schetKindInfo = string.Empty;

						// The first letter of FILENAME picks the suffix added to the protocol
						// name: 'T', 'D' or 'C'. Any other letter, or an empty FILENAME, adds
						// nothing.
						if(!string.IsNullOrEmpty(Convert.ToString(oneSchet.FILENAME)) && Convert.ToString(oneSchet.FILENAME)[0] == 'T')
						{
							schetKindInfo = " ВМП";
						}
						else if(!string.IsNullOrEmpty(Convert.ToString(oneSchet.FILENAME)) && Convert.ToString(oneSchet.FILENAME)[0] == 'D')
						{
							schetKindInfo = " Диспансеризация";
						}
						else if(!string.IsNullOrEmpty(Convert.ToString(oneSchet.FILENAME)) && Convert.ToString(oneSchet.FILENAME)[0] == 'C')
						{
							schetKindInfo = " ЗНО";
						}

						// For example, MCOD "123", NSCHET "7", idx 0 and a FILENAME starting with
						// 'T' give "123-№7-0 Протокол ВМП". The running idx keeps names distinct
						// when MCOD and NSCHET repeat, since result.Add throws on a duplicate key.
						string fileNameForSend = String.Format("{0}-№{1}-{2} Протокол{3}", Convert.ToString(oneSchet.CODE_MO.MCOD), Convert.ToString(oneSchet.NSCHET), idx, schetKindInfo);

						SmoTransfer curSchetUnloader = new SmoTransfer();
						curSchetUnloader.Kind = "SMOUnload";
						curSchetUnloader.Archive = new ArchiveModel.ArchiveEntryList();
						curSchetUnloader.Archive.FileName = fileNameForSend + ".zip";
						
						// A result with more than one entry stops the whole process with an
						// exception; an empty result makes First() throw below.
						Dictionary<string, byte[]> schetActMODics = SchetActGenerator.Generate(oneSchet, F002_SMO.FindByCode(curCompany.SMOCOD), null);

						if(schetActMODics.Count > 1)
						{
							throw new Exception("Акт с дополнительными суммами не должен выгружаться");
						}
						
						// Each archive holds the generated act as "A" plus FILENAME plus ".zip",
						// an .xls built from report "SCHET_ACT_MEK" and named after the act's key,
						// and "PersSchet.xls" from report "SchetReeMain".
						curSchetUnloader.Archive.Files.Add(new ExportFiles.ExportFile(String.Format("A{0}.zip", Convert.ToString(oneSchet.FILENAME)), schetActMODics.First().Value));

						curSchetUnloader.Archive.Files.Add(new ExportFiles.ExportFile(Path.GetFileNameWithoutExtension(schetActMODics.First().Key) + ".xls", oneSchet.BuildReport("SCHET_ACT_MEK")));
						
						curSchetUnloader.Archive.Files.Add(new ExportFiles.ExportFile("PersSchet.xls", oneSchet.BuildReport("SchetReeMain")));

						// The result maps the archive name, for example "123-№7-0 Протокол
						// ВМП.zip", to the packed archive.
						result.Add(curSchetUnloader.Archive.FileName, curSchetUnloader.Archive.Pack());

						idx = idx + 1;
					}

				}

				proc.SendMessageToCallee(100, "Процесс завершен!");

				procOut.SetProcessResult(proc, result);

			}
		}
	}
}

namespace App.SystemServices
{
	/// <summary>
	/// Handles the system processes "GenerateNumberProcess" and "ServerConfigurationProcess".
	/// </summary>
	internal class SystemProcessHandler : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// Only marks "GenerateNumberProcess" as synchronous, so the number is made in
		/// RunGenerateNumber; any process other than "ServerConfigurationProcess" is ignored.
		/// </summary>
		public override void RunQuery(Process proc, ProcessOutput procOut)
		{
			string processName = proc.Name;
			if(StringUtils.InvariantEquals(processName, "GenerateNumberProcess"))
			{
				proc.IsSynchronous = true;
				return;
			}
			if(!StringUtils.InvariantEquals(processName, "ServerConfigurationProcess"))
			{
				return;
			}

			// proc.Argument is the event name; if it is not a string, the cast gives null.
			string eventName = proc.Argument as string;

			// The configured value is looked up before the event is checked, even though the two
			// special events below do not use it.
			string configurationValue = ServerConfigurationHolder.Get().GetValue(eventName);

			if(StringUtils.InvariantEquals(eventName, "GetDateTime"))
			{
				// Returns the server's local time.
				procOut.SetProcessResult(proc, DateTime.Now);
			}
			else if(StringUtils.InvariantEquals(eventName, "GetPlanSectionPeriodType"))
			{
				procOut.SetProcessResult(proc, ServerConfigurationHolder.GetSetting(ConfigurationSetting.PlanSectionPeriodType));
			}
			else
			{
				procOut.SetProcessResult(proc, configurationValue);
			}
		}	

		/// <summary>
		/// Gets the next number for an entity and number name from sp_GenerateNumber, inside the
		/// current server transaction.
		/// </summary>
		public override void RunGenerateNumber(Process proc, ProcessOutput procOut)
		{
			if(StringUtils.InvariantEquals(proc.Name, "GenerateNumberProcess"))
			{
				int entityId = (int)proc.GetParameter("EntityID");
				string numberName = (string)proc.GetParameter("NumberName");

				// "Count" is optional; when present it must be a boxed int, and it is passed as
				// the "count" parameter.
				object count = proc.GetParameter("Count");
				// The default token is passed by ref to ServerTransaction.GetCurrent, and that
				// same variable is then used for the call.
				CancellationToken cancellationToken = default(CancellationToken);
				IDbTransaction transaction = ServerTransaction.GetCurrent(ref cancellationToken);
				IDbCommand curCommand = DataProvider.Get().CreateCommand();
				
				try
				{
					// The connection belongs to the transaction, so it is neither opened nor
					// disposed here; the command is also enlisted in that transaction.
					curCommand.Connection = transaction.Connection;
					ServerSDUtility.EnlistOracleCommand(curCommand, transaction);
					curCommand.CommandText = "sp_GenerateNumber";
					curCommand.CommandType = CommandType.StoredProcedure;
				
					curCommand.Parameters.Add(DataProvider.Get().CreateParameter("EntityID", entityId));
					curCommand.Parameters.Add(DataProvider.Get().CreateParameter("NumberName", numberName));
				
					if(count != null)
					{
						curCommand.Parameters.Add(DataProvider.Get().CreateParameter("count", (int)count));
					}
					// The number comes back through a ReturnValue parameter rather than a result
					// set.
					IDbDataParameter resultsParameter = DataProvider.Get().CreateParameter("Result", null);
				
					resultsParameter.Direction = ParameterDirection.ReturnValue;
					curCommand.Parameters.Add(resultsParameter);

					int newNumber = (int)CommandExecutor.Execute(curCommand, DataAccess.CommandBehavior.ReturnValue, cancellationToken, null);

					// A result of -1 sets an error on the process, but -1 is still stored as the
					// result.
					if(newNumber == -1)
					{
						proc.SetError("Ошибка выполнения процедуры 'sp_GenerateNumber'.");
					}

					procOut.SetProcessResult(proc, newNumber);

				}
				finally
				{
					if (curCommand != null) 
						curCommand.Dispose();
				}
			}
		}
	}
}
