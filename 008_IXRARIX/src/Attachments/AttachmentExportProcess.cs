/*
 * Dispatches a named billing process to one of several attachment jobs. It can stage CSV uploads
 * for bulk import with a follow-up stored procedure, push unsent insured persons to active remote
 * MIS servers in rounds grouped by MO, run an uploaded XML file through a stored procedure inside
 * a transaction, publish attachment packages of up to 50 items per MO to a message queue, or start
 * file exports. The two sending branches always write a result, as does the JSON branch. The XML
 * branch writes one only when its procedure returns a row, and the CSV staging, export and default
 * branches write none. Both sending branches set the export busy flag, select each insured's last
 * policy with SendSigned false, mark sent insureds as signed in one batched save process, and
 * clear the busy flag in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GEst.Expression;
using IXRARIX.Entities;

namespace Attachments
{
	internal sealed partial class AttachmentExportProcess : ValidationCore.ProcessBase
	{
		/// <summary>
		/// Entry point that runs exactly one case, chosen by the process name read below. Every
		/// case ends with return, so no case runs another's code.
		/// </summary>
		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			// The process name alone selects the job, and it must match a case label exactly.
			string processName = BillingServices.ProcessInfo2.GetName(process);
			switch (processName)
			{
				// Stages a response CSV for bulk loading rather than reading it. The file path,
				// target table, format and loader flags are stored on the process, and
				// sp_CheckErrorsAttachment is attached to the same process as a child item.
				case "LoadRespCsAttachmentsFilesProcess":
				{
					string text = (string)BillingServices.ProcessParameters.GetValue(process, "CSVFilePath");
					// When no path was supplied, the raw bytes in CSVFileContent are written to a
					// fresh temp file and that path is used instead. A supplied path is used as it
					// is, and CSVFileContent is then never read.
					if (text == null)
					{
						BillingServices.ProgressReporter.Report(process, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");
						byte[] array2 = (byte[])BillingServices.ProcessParameters.GetValue(process, "CSVFileContent");
						text = BillingServices.TempFiles.GetTempFileName();
						BillingServices.FileWriter.WriteAllBytes(text, array2);
					}
					// Name of the table the file is mapped to in the FileEntry below. The options
					// also ask for table creation in the dbo schema and treat the first row as a
					// header.
					string text3 = "ErrorsAttachmentTable";
					CsvBulkImportOptions importOptions = new CsvBulkImportOptions();
					importOptions.FirstRowIsHeader = true;
					importOptions.Files = new List<FileEntry>
					{
						new FileEntry(text, text3)
					};
					importOptions.CreateTables = true;
					importOptions.SchemaName = "dbo";
					// Load mode 6 and code page 1251, the Windows Cyrillic encoding, are passed to
					// the loader. A semicolon is set as the only field delimiter.
					BillingServices.ImportOptionsSetter.SetLoadMode(importOptions, 6);
					BillingServices.ImportEncodingSetter.SetEncoding(importOptions, Encoding.GetEncoding(1251));
					importOptions.Delimiters = new char[1]
					{
						';'
					};
					BillingServices.ProcessImportOptions.Set(process, importOptions);
					// The stored options and the bulk-load flag are the only effect of this case.
					// Nothing is imported here, and no result is written to output.
					BillingServices.ProcessFlags.SetBulkLoad(process, true);
					BillingServices.ProcessItemAdder.Add(process, BillingServices.StoredProcedureProcesses.Create("sp_CheckErrorsAttachment", null));
					BillingServices.ProgressReporter.Report(process, 30, "Загружаем ответы ЦС. Это может занять несколько минут. Пожалуйста, подождите...");
					return;
				}
				// Sends insureds not yet marked SendSigned to every active remote server, grouped
				// by the MO found from their address. The busy flag set next is cleared in finally
				// whatever happens, and success is written to output only after the try block.
				case "ProcessSendMisInsureds":
				{
					BillingServices.ProgressReporter.Report(process, 5, "Экспорт данных в РМИС ...");
					BillingServices.ExportState.SetBusy(true);
					bool success = false;
					try
					{
						// Loads only servers whose siaIsActive is true, with their IP, endpoint
						// name and the MCOD of each linked MO. The list is materialised so that
						// the same servers are passed to every send round below.
						Lexems.EntityQuery serverQuery = new Lexems.EntityQuery("IES.REMOTE_SERVERS", new FieldCondition(REMOTE_SERVERS.siaIsActive, new ConstantValue(true)));
						BillingServices.ProcessInvoker.SetColumns(serverQuery, new ColumnSet((FieldReference)REMOTE_SERVERS.siaIP));
						BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(serverQuery), REMOTE_SERVERS.siaEndpointName);
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(serverQuery), new Path(new PathSegment[] { REMOTE_SERVERS.sicRemoteServersLinks, REMOTE_SERVERS_LINK.sipF003Mo, F003_MO.siaMCOD }));
						QueryResult serverResult = BillingServices.QueryFactory.Execute(serverQuery);
						List<REMOTE_SERVERS> servers = new List<REMOTE_SERVERS>();
						foreach (REMOTE_SERVERS server in serverResult)
						{
							servers.Add(server);
						}
						// With no active server, nothing is queried or sent. The process message
						// is set and success is still reported as true.
						if (servers.Count > 0)
						{
							BillingServices.ProgressReporter.Report(process, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");
							// Selects houses by four conditions: a null comparison on the street
							// code made with the extra true flag, a state of category 1, a state
							// actual date that is null or later than today, and a state profile of
							// 1 or 2. The two date tests form an Or group nested inside the outer
							// group.
							ConditionGroup addressCondition = new ConditionGroup();
							BillingServices.CriteriaBuilder.Add(addressCondition, new FieldCondition(new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaCode }), new ConstantValue((ConstantValue)null), true));
							BillingServices.CriteriaBuilder.Add(addressCondition, new FieldCondition(new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichCategory }), new ConstantValue(1)));
							ConditionGroup actualDateCondition = new ConditionGroup(ComparisonKind.Or);
							BillingServices.CriteriaBuilder.Add(actualDateCondition, new FieldCondition(new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate }), new ConstantValue((ConstantValue)null)));
							BillingServices.CriteriaBuilder.Add(actualDateCondition, new FieldCondition(new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate }), new ConstantValue(BillingServices.Clock.Now().Date), ComparisonOperator.Greater));
							BillingServices.CriteriaBuilder.Add(addressCondition, actualDateCondition);
							BillingServices.CriteriaBuilder.Add(addressCondition, new FieldCondition(new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichStateProfile }), new ConstantValue(new int[] { 1, 2 }), ComparisonOperator.In));
							Lexems.EntityQuery houseQuery = new Lexems.EntityQuery("IES.STATE_ADDRESS_HOUSE", addressCondition);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), STATE_ADDRESS_HOUSE.siaHouse);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), STATE_ADDRESS_HOUSE.siaBlock);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), STATE_ADDRESS_HOUSE.siaFlat);
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaCode }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichCategory }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichStateProfile }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sipMo }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaStreetType }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(houseQuery), new Path(new PathSegment[] { STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.sipCity, CITY.siaCityType }));
							// The house rows carry street code, state category, profile, actual
							// date, MO, and street and city types. They form the lookup set handed
							// to FindMoByAddress for every policy below.
							QueryResult houses = BillingServices.QueryFactory.Execute(houseQuery);
							// An empty house set only sets a process message. The run continues
							// rather than stopping.
							if (BillingServices.QueryCounter.Count(houses) == 0)
							{
								BillingServices.ProcessMessages.SetMessage(process, "");
							}
							// Builds a subquery that picks one INSURED_POLICY id. It takes the top
							// 1 row, ordered first by a SortOrder function of DateStop and the
							// constant 9999-01-01 and then by the policy's OMS type, with the true
							// flag passed to OrderByBuilder for both keys.
							ConditionGroup policyCondition = new ConditionGroup();
							QueryRequest lastPolicyRequest = new QueryRequest();
							lastPolicyRequest.Top = 1;
							BillingServices.EntityNameSetter.SetEntityName(lastPolicyRequest, "IES.INSURED_POLICY");
							lastPolicyRequest.Expression = new Path((FieldReference)INSURED_POLICY.siaInsuredPolicyID);
							SortOrder dateStopOrder = new SortOrder();
							BillingServices.SortOrderArguments.Add(dateStopOrder, new Path((FieldReference)INSURED_POLICY.siaDateStop));
							BillingServices.SortOrderArguments.Add(dateStopOrder, new ConstantValue(new DateTime(9999, 1, 1)));
							BillingServices.OrderByBuilder.Add(lastPolicyRequest, new FunctionExpression(dateStopOrder), true);
							BillingServices.OrderByBuilder.Add(lastPolicyRequest, new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.sipOmsType }), true);
							// The two paths are identical except that the inner one is set to
							// level 1. The equality therefore ties the subquery's insured to the
							// outer query's row, so the Top 1 is taken per insured.
							Path outerInsuredPath = new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaInsuredID });
							Path innerInsuredPath = new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaInsuredID });
							BillingServices.PathLevelSetter.SetLevel(innerInsuredPath, 1);
							lastPolicyRequest.Condition = new FieldCondition(outerInsuredPath, innerInsuredPath);
							// The outer condition keeps a policy only when its id equals the
							// subquery result and its insured's SendSigned is false. Insureds
							// marked after a successful send therefore drop out of later runs.
							BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path((FieldReference)INSURED_POLICY.siaInsuredPolicyID), lastPolicyRequest));
							BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaSendSigned }), new ConstantValue(false)));
							// An argument that is not a dictionary yields null here and applies no
							// period filter. A dictionary must hold DateTime values under both
							// DateBegin and DateEnd, or the lookup or cast throws and the outer
							// catch reports it. Both bounds are inclusive on the insured's create
							// time.
							Dictionary<string, object> period = BillingServices.ProcessArguments.GetArgument(process) as Dictionary<string, object>;
							if (period != null)
							{
								BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime }), new ConstantValue((DateTime)period["DateBegin"]), ComparisonOperator.GreaterOrEqual));
								BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime }), new ConstantValue((DateTime)period["DateEnd"]), ComparisonOperator.LessOrEqual));
							}
							// Requests these columns: names, birthday, policy dates, sex id,
							// registration state, SNILS, death date, document fields, policy
							// series and number, SMO code, and both address sets (P and G) with
							// their street and city codes and names. These are the values
							// available to AddInsuredRecord and the address lookup.
							Lexems.EntityQuery policyQuery = new Lexems.EntityQuery("IES.INSURED_POLICY");
							policyQuery.Condition = policyCondition;
							BillingServices.ProcessInvoker.SetColumns(policyQuery, new ColumnSet((FieldReference)INSURED_POLICY.siaFirstName));
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaLastName);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaPatronymic);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaBirhday);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaDateBegin);
							BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaDateStop);
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipSex, FieldReference.Id }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sichRegistrationState }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaSNILS }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaDateDeath }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaDOCNAME }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaSeries }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaNumber }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path((FieldReference)INSURED_POLICY.siaEqualAddresses));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaAddress }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaCityText }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaStreetText }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaHouse }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaBlock }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaFlat }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaCode }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaName }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.sipCity, CITY.siaCode }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.sipCity, CITY.siaName }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaStreetText }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaCityText }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaHouse }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaBlock }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaFlat }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaCode }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaName }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.sipCity, CITY.siaCode }));
							BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.sipCity, CITY.siaName }));
							QueryResult policies = BillingServices.QueryFactory.Execute(policyQuery);
							if (BillingServices.QueryCounter.Count(policies) > 0)
							{
								// packageNumber counts the rounds actually sent and drives the
								// progress percentage.
								int packageNumber = 0;
								// Estimates the package count for the progress text as the row
								// count divided by 50, rounded half away from zero, with a minimum
								// of 1. For example, 120 rows give 2.4, which rounds to 2, and 125
								// rows give 2.5, which rounds to 3. Ten rows give 0.2, which
								// rounds to 0, and Max lifts that to 1.
								int packageCount = Math.Max(1, Convert.ToInt32(Math.Round(Convert.ToDouble(BillingServices.QueryCounter.Count(policies)) / 50, 0, MidpointRounding.AwayFromZero)));
								BillingServices.ProgressReporter.Report(process, 60, string.Format("Формирование данных на отправку... (всего {0} записей в {1} пакетах)", BillingServices.QueryCounter.Count(policies), packageCount));
								// Groups records under the MO code text, so each policy lands in
								// at most one group.
								Dictionary<string, List<DataRecord>> recordsByMo = new Dictionary<string, List<DataRecord>>();
								foreach (INSURED_POLICY policy in policies)
								{
									// Tries the P address first and the G address only when P
									// yields no MO. A policy with neither match is logged with its
									// policy id and is not sent.
									F003_MO mo = FindMoByAddress(houses, BillingServices.PolicyAddressReader.GetAddressP(policy));
									if (mo == null)
									{
										mo = FindMoByAddress(houses, BillingServices.PolicyAddressReader.GetAddressG(policy));
									}
									if (mo != null)
									{
										List<DataRecord> records = null;
										// A new list is added the first time an MO code is seen.
										// AddInsuredRecord then receives that list together with
										// the same code text.
										if (!recordsByMo.TryGetValue(BillingServices.Stringifier.ToText(BillingServices.MoCodeReader.GetMcod(mo)), out records))
										{
											records = new List<DataRecord>();
											recordsByMo.Add(BillingServices.Stringifier.ToText(BillingServices.MoCodeReader.GetMcod(mo)), records);
										}
										AddInsuredRecord(policy, BillingServices.Stringifier.ToText(BillingServices.MoCodeReader.GetMcod(mo)), records);
									}
									else
									{
										BillingServices.ExportLog.Write(string.Format("В выгрузке изменения состояния регистра МИС для полиса ЗЛ с идентификатором: {0} по адресу не найдена МО", BillingServices.GuidValueReader.GetGuid(BillingServices.PolicyIdReader.GetPolicyId(policy))));
									}
								}
								// Each round builds a package with at most one record per MO by
								// taking and removing the head of each list, and the loop stops
								// when every list is empty. For example, with 3 records for MO A
								// and 1 for MO B, the rounds send {A,B}, then {A}, then {A}, and
								// the fourth round finds nothing and breaks.
								while (true)
								{
									Dictionary<string, DataRecord> package = new Dictionary<string, DataRecord>();
									foreach (KeyValuePair<string, List<DataRecord>> pair in recordsByMo)
									{
										if (pair.Value.Count > 0)
										{
											DataRecord first = pair.Value.First();
											package.Add(pair.Key, first);
											pair.Value.Remove(first);
										}
									}
									if (package.Count == 0)
									{
										break;
									}
									// Each package goes to all active servers through
									// SendToRemoteServers. Responses are checked independently,
									// and a null response or one not named PERSON_PACK_resp is
									// skipped.
									List<ResponseSlot> responses = SendToRemoteServers(servers, package);
									// Collects the save work for the current round only, so each
									// round starts with nothing to save.
									RaldaVia.Common.Process saveProcess = null;
									foreach (ResponseSlot response in responses)
									{
										if (response.Response != null && BillingServices.RecordNameReader.GetName(response.Response) == "PERSON_PACK_resp")
										{
											foreach (DataRecord personInfo in BillingServices.RecordListReader.GetList(response.Response, "PersonInfoList_resp"))
											{
												// Marks only entries whose Processed value is 1. The
												// INSURED_POLICY is loaded by the id in the entry's
												// InsuredID value, through the entity context of the
												// first policy row, and its insured's SendSigned is
												// set to true.
												if (BillingServices.RecordIntReader.GetInt(personInfo, "Processed") == 1)
												{
													INSURED_POLICY sentPolicy = (INSURED_POLICY)BillingServices.EntityLoader.GetById(BillingServices.EntityContextReader.GetContext(BillingServices.QueryItemReader.GetItem(policies, 0)), "IES.INSURED_POLICY", BillingServices.IdConverter.ToId(BillingServices.RecordValueReader.GetValue(personInfo, "InsuredID")));
													BillingServices.BoolSetter.SetValue(BillingServices.InsuredSendSignedReader.GetSendSigned(BillingServices.PolicyInsuredReader.GetInsured(sentPolicy)), true);
													// The first insured's save process becomes the
													// container, and later ones are added to it as
													// items. Each round therefore ends with a single
													// save run that covers every insured marked in that
													// round.
													if (saveProcess == null)
													{
														saveProcess = BillingServices.TaskItemConverter.ToSaveProcess(BillingServices.PolicyInsuredReader.GetInsured(sentPolicy));
													}
													else
													{
														BillingServices.ProcessItemAdder.Add(saveProcess, BillingServices.TaskItemConverter.ToSaveProcess(BillingServices.PolicyInsuredReader.GetInsured(sentPolicy)));
													}
												}
											}
										}
									}
									if (saveProcess != null)
									{
										BillingServices.ProcessCompleter.Run(saveProcess);
									}
									packageNumber++;
									// Progress moves up from 60 by packageNumber*35/packageCount.
									// The product is divided as integers before the conversion to
									// double, so with packageCount 3 the first round reports 60 +
									// 35/3 = 71.
									BillingServices.ProgressReporter.Report(process, 60 + Convert.ToInt32(Math.Round(Convert.ToDouble(packageNumber * 35 / packageCount), 0, MidpointRounding.AwayFromZero)), string.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", BillingServices.QueryCounter.Count(policies), packageCount, packageNumber));
								}
							}
							else
							{
								BillingServices.ProcessMessages.SetMessage(process, "");
							}
						}
						else
						{
							BillingServices.ProcessMessages.SetMessage(process, "");
						}
						success = true;
					}
					catch (Exception ex)
					{
						success = false;
						string message = string.Format("В процессе выгрузки возникли следующие ошибки: {0}", BillingServices.ExceptionText.GetText(ex));
						BillingServices.ExportLog.Write(message);
						BillingServices.ProcessMessages.SetMessage(process, message);
					}
					finally
					{
						BillingServices.ExportState.SetBusy(false);
					}
					// The result is set after finally has cleared the busy flag, on both the
					// success and the failure paths.
					BillingServices.ProcessOutputWriter.SetResult(output, process, success);
					return;
				}
				// The argument is cast directly, so an argument of any other type than
				// PROCESS_IMPORT_OBJECT throws here. The value returned by ProcessAttachmentJson
				// becomes the output result.
				case "ProcessAttachmentProcessJson":
					BillingServices.ProcessOutputWriter.SetResult(output, process, ProcessAttachmentJson((PROCESS_IMPORT_OBJECT)BillingServices.ProcessArguments.GetArgument(process)));
					return;
				// Stores the uploaded XML as an ATTACHMENT_INFO_FILE and runs a load procedure,
				// chosen by data type, inside one transaction. It then overwrites the stored bytes
				// with the text the procedure returns and records the procedure's result or the
				// error.
				case "ProcessAttachmentProcessXml":
				{
					PROCESS_IMPORT_OBJECT processImportObject = (PROCESS_IMPORT_OBJECT)BillingServices.ProcessArguments.GetArgument(process);
					// Reads the content with the false flag. These bytes are both stored on the
					// entity and decoded into the Xml parameter.
					byte[] array = BillingServices.ImportObjectContent.GetContent(processImportObject, false);
					// The file entity is created and saved before the database call, and its id is
					// read afterwards as AttachmentFileID. Its name is the import object's file
					// name with .xml appended, and its load date is the current time.
					ATTACHMENT_INFO_FILE attachmentInfoFile = (ATTACHMENT_INFO_FILE)BillingServices.EntityFactory.Create("IES.ATTACHMENT_INFO_FILE", true);
					BillingServices.BinarySetter.SetValue(BillingServices.AttachmentFileData.GetFileData(attachmentInfoFile), array);
					BillingServices.DateSetter.SetValue(BillingServices.AttachmentFileDates.GetLoadDate(attachmentInfoFile), BillingServices.Clock.NowNullable());
					BillingServices.PropertySetter.SetValue(BillingServices.AttachmentFileNames.GetFileName(attachmentInfoFile), string.Concat(BillingServices.Stringifier.ToText(BillingServices.ImportObjectFields.GetFileName(processImportObject)), ".xml"));
					BillingServices.EntitySaver.Save(attachmentInfoFile);
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					// The Xml parameter is the uploaded bytes decoded with the provider's
					// encoding. The same encoding turns the returned text back into bytes after
					// the call.
					dictionary.Add("Xml", BillingServices.EncodingProvider.GetEncoding().GetString(array));
					dictionary.Add("AttachmentFileID", BillingServices.AttachmentFileIds.GetId(attachmentInfoFile));
					string text2 = string.Empty;
					string a2 = BillingServices.Stringifier.ToText(BillingServices.ImportObjectFields.GetDataType(processImportObject));
					// ATTACH_DATA maps to sp_LoadAttachData and AREA_DATA maps to
					// sp_LoadAttachArea. The comparison is exact and case-sensitive.
					if (a2 == "ATTACH_DATA")
					{
						text2 = "sp_LoadAttachData";
					}
					else if (a2 == "AREA_DATA")
					{
						text2 = "sp_LoadAttachArea";
					}
					try
					{
						// The connection, command and parameters all come from the configured
						// provider. The command is bound to the open transaction before it runs,
						// which ADO.NET providers require once a transaction exists on the
						// connection.
						using (IDbConnection dbConnection = BillingServices.ConnectionFactory.Create(BillingServices.DatabaseSettings.GetProvider()))
						{
							dbConnection.Open();
							using (IDbTransaction dbTransaction = dbConnection.BeginTransaction())
							{
								using (IDbCommand dbCommand = BillingServices.CommandFactory.Create(BillingServices.DatabaseSettings.GetProvider()))
								{
									dbCommand.Transaction = dbTransaction;
									dbCommand.CommandText = text2;
									dbCommand.Connection = dbConnection;
									dbCommand.CommandType = CommandType.StoredProcedure;
									dbCommand.CommandTimeout = BillingServices.CommandTimeouts.GetDefault();
									// Each dictionary entry becomes a named parameter, so the
									// procedure receives exactly Xml and AttachmentFileID.
									foreach (KeyValuePair<string, object> keyValuePair in dictionary)
									{
										dbCommand.Parameters.Add(BillingServices.ParameterFactory.Create(BillingServices.DatabaseSettings.GetProvider(), keyValuePair.Key, keyValuePair.Value));
									}
									// Reads only the first row. Column 0 is the text stored back
									// as file data, and column 1 is the status saved on the entity
									// and returned as the output result. Values that are not
									// strings become null through as, and when no row comes back,
									// output gets no result.
									using (IDataReader dataReader = dbCommand.ExecuteReader())
									{
										if (dataReader.Read())
										{
											string s = dataReader.GetValue(0) as string;
											string value = dataReader.GetValue(1) as string;
											BillingServices.BinarySetter.SetValue(BillingServices.AttachmentFileData.GetFileData(attachmentInfoFile), BillingServices.EncodingProvider.GetEncoding().GetBytes(s));
											BillingServices.PropertySetter.SetValue(BillingServices.AttachmentFileStatus.GetResult(attachmentInfoFile), value);
											BillingServices.ProcessOutputWriter.SetResult(output, process, value);
										}
									}
								}
								// Commit runs only after the reader and command have been
								// disposed. An exception anywhere before this point skips Commit,
								// and the transaction is disposed uncommitted.
								dbTransaction.Commit();
							}
							dbConnection.Close();
						}
					}
					catch (Exception ex)
					{
						// Writes the full exception text to the entity's error field and the
						// server log. The exception is not rethrown, so the process ends normally.
						BillingServices.PropertySetter.SetValue(BillingServices.AttachmentFileStatus.GetError(attachmentInfoFile), ex.ToString());
						BillingServices.ServerLog.Write(ex.ToString(), "ProcessAttachmentProcessXml", RaldaVia.Common.Logging.LogLevel.ERROR);
					}
					finally
					{
						// The second save persists whatever was set above, whether the returned
						// data and status or the error, on success and on failure alike.
						BillingServices.EntitySaver.Save(attachmentInfoFile);
					}
					return;
				}
				// Publishes attachment data for unsent insureds to a message queue in packages of
				// up to 50 items per MO. It records the run in a LOG_ROW_DATA_BUS row and marks
				// the insureds whose MO packages published without error.
				case "CreateMisAttachment":
				{
					BillingServices.ProgressReporter.Report(process, 5, "Импорт данных по прикрепленному населению в РМИС ...");
					BillingServices.ExportState.SetBusy(true);
					LOG_ROW_DATA_BUS logRow = null;
					bool result = false;
					try
					{
						// The log row starts with the process name, direction 1 and success false.
						// It is saved in finally, and when the run fails it carries the error
						// text.
						logRow = (LOG_ROW_DATA_BUS)BillingServices.EntityFactory.Create("IES.LOG_ROW_DATA_BUS", true);
						BillingServices.PropertySetter.SetValue(BillingServices.LogRowFields.GetProcessName(logRow), "CreateMisAttachment");
						BillingServices.IntSetter.SetValue(BillingServices.LogRowDirectionReader.GetDirection(logRow), 1);
						BillingServices.BoolSetter.SetValue(BillingServices.LogRowSuccessReader.GetSuccess(logRow), false);
						BillingServices.ProgressReporter.Report(process, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");
						// Uses the same last-policy-per-insured subquery, SendSigned filter and
						// optional period dictionary rules as the MIS send branch.
						ConditionGroup policyCondition = new ConditionGroup();
						QueryRequest lastPolicyRequest = new QueryRequest();
						lastPolicyRequest.Top = 1;
						BillingServices.EntityNameSetter.SetEntityName(lastPolicyRequest, "IES.INSURED_POLICY");
						lastPolicyRequest.Expression = new Path((FieldReference)INSURED_POLICY.siaInsuredPolicyID);
						SortOrder dateStopOrder = new SortOrder();
						BillingServices.SortOrderArguments.Add(dateStopOrder, new Path((FieldReference)INSURED_POLICY.siaDateStop));
						BillingServices.SortOrderArguments.Add(dateStopOrder, new ConstantValue(new DateTime(9999, 1, 1)));
						BillingServices.OrderByBuilder.Add(lastPolicyRequest, new FunctionExpression(dateStopOrder), true);
						BillingServices.OrderByBuilder.Add(lastPolicyRequest, new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.sipOmsType }), true);
						Path outerInsuredPath = new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaInsuredID });
						Path innerInsuredPath = new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaInsuredID });
						BillingServices.PathLevelSetter.SetLevel(innerInsuredPath, 1);
						lastPolicyRequest.Condition = new FieldCondition(outerInsuredPath, innerInsuredPath);
						BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path((FieldReference)INSURED_POLICY.siaInsuredPolicyID), lastPolicyRequest));
						BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaSendSigned }), new ConstantValue(false)));
						Dictionary<string, object> period = BillingServices.ProcessArguments.GetArgument(process) as Dictionary<string, object>;
						if (period != null)
						{
							BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime }), new ConstantValue((DateTime)period["DateBegin"]), ComparisonOperator.GreaterOrEqual));
							BillingServices.CriteriaBuilder.Add(policyCondition, new FieldCondition(new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime }), new ConstantValue((DateTime)period["DateEnd"]), ComparisonOperator.LessOrEqual));
						}
						Lexems.EntityQuery policyQuery = new Lexems.EntityQuery("IES.INSURED_POLICY");
						// Distinct is set here, unlike in the MIS send query. The columns add the
						// insured's attachment infos (type, date, MO type and MO code) and RAJON
						// and REGION data for both addresses.
						policyQuery.Distinct = true;
						policyQuery.Condition = policyCondition;
						BillingServices.ProcessInvoker.SetColumns(policyQuery, new ColumnSet((FieldReference)INSURED_POLICY.siaFirstName));
						BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaLastName);
						BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaPatronymic);
						BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaBirhday);
						BillingServices.ListAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), INSURED_POLICY.siaDateStop);
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipSex, FieldReference.Id }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sichRegistrationState }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaSNILS }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaDateDeath }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichAttacmentType }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaAttachDate }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichMoType }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipMo, F003_MO.siaMCOD }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaDOCNAME }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaSeries }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaNumber }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path((FieldReference)INSURED_POLICY.siaEqualAddresses));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaAddress }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaCityText }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaStreetText }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaHouse }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaBlock }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.siaFlat }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCityType }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaStreetText }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaCityText }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaHouse }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaBlock }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.siaFlat }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCityType }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode }));
						BillingServices.PathAdder.Add(BillingServices.QueueAccessor.GetColumns(policyQuery), new Path(new PathSegment[] { INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName }));
						QueryResult policies = BillingServices.QueryFactory.Execute(policyQuery);
						BillingServices.ProgressReporter.Report(process, 50, "Формирование пакета...");
						// recordCount counts only policies that have an actual attachment.
						// packageCount is filled in by the counting pass below.
						int recordCount = 0;
						int packageCount = 0;
						Dictionary<string, List<AttachmentItem>> itemsByMo = new Dictionary<string, List<AttachmentItem>>();
						List<Guid> failedPolicyIds = new List<Guid>();
						foreach (INSURED_POLICY policy in policies)
						{
							// GetActualAttachment supplies the attachment for this policy.
							// Policies with none are not counted and go straight to the failed
							// list, so they are never marked SendSigned below.
							ATTACHMENT_INFO attachment = GetActualAttachment(policy);
							List<AttachmentItem> items = null;
							if (attachment != null)
							{
								recordCount++;
								// Groups items by the MCOD of the attachment's MO, and every item
								// is created with false as its third argument.
								if (itemsByMo.TryGetValue(BillingServices.Stringifier.ToText(BillingServices.MoCodeReader.GetMcod(BillingServices.AttachmentInfoMoReader.GetMo(attachment))), out items))
								{
									items.Add(new AttachmentItem(policy, attachment, false));
								}
								else
								{
									itemsByMo.Add(BillingServices.Stringifier.ToText(BillingServices.MoCodeReader.GetMcod(BillingServices.AttachmentInfoMoReader.GetMo(attachment))), new List<AttachmentItem>
									{
										new AttachmentItem(policy, attachment, false)
									});
								}
							}
							else
							{
								failedPolicyIds.Add(BillingServices.GuidValueReader.GetGuid(BillingServices.PolicyIdReader.GetPolicyId(policy)));
							}
						}
						// Counts packages exactly as the publishing loop cuts them, so
						// packageNumber ends at packageCount. The post-increment compares the old
						// index. For 120 items of one MO, the 51st and 101st items each close a
						// package and reset the index to 1, and the 20 items left over close a
						// third package. Exactly 50 items give one package, and a list here always
						// holds at least one item.
						foreach (KeyValuePair<string, List<AttachmentItem>> pair in itemsByMo)
						{
							int itemIndex = 0;
							foreach (AttachmentItem item in pair.Value)
							{
								if (itemIndex++ >= 50)
								{
									packageCount++;
									itemIndex = 1;
								}
							}
							if (itemIndex != 0)
							{
								packageCount++;
							}
						}
						BillingServices.ProgressReporter.Report(process, 60, string.Format("Отправка пакетов... (всего {0} записей в {1} пакетах)", recordCount, packageCount));
						// Looks up one IES.RABBIT_QUEUE row with state 1 and process name code 8,
						// reading only its id. When no such row exists, packages go to the
						// configured default queue instead.
						Lexems.EntityQuery queueQuery = new Lexems.EntityQuery();
						BillingServices.EntityNameSetter.SetEntityName(queueQuery, "IES.RABBIT_QUEUE");
						BillingServices.ProcessInvoker.SetColumns(queueQuery, new ColumnSet((FieldReference)FieldReference.Id));
						ConditionGroup queueCondition = new ConditionGroup();
						BillingServices.CriteriaBuilder.Add(queueCondition, new FieldCondition(new Path((FieldReference)INTEGRATION_QUEUE.sichState), new ConstantValue(1)));
						BillingServices.CriteriaBuilder.Add(queueCondition, new FieldCondition(new Path((FieldReference)INTEGRATION_QUEUE.sichProcessNameCode), new ConstantValue(8)));
						queueQuery.Condition = queueCondition;
						queueQuery.Top = 1;
						QueryResult queues = BillingServices.QueryFactory.Execute(queueQuery);
						RABBIT_QUEUE queue = null;
						if (BillingServices.QueryCounter.Count(queues) > 0)
						{
							queue = (RABBIT_QUEUE)BillingServices.QueryItemReader.GetItem(queues, 0);
						}
						// errors stays null until an MO fails, so a non-null value after the loop
						// means at least one MO was not published in full.
						StringBuilder errors = null;
						int packageNumber = 0;
						// Each MO gets its own writer and package object. The package's item list
						// is refilled for each chunk and cleared after each publish, and the MCOD
						// is passed as the key of every publish.
						foreach (KeyValuePair<string, List<AttachmentItem>> pair in itemsByMo)
						{
							try
							{
								ArchiveWriter writer = new ArchiveWriter();
								AttachmentPackage package = new AttachmentPackage();
								BillingServices.PackageItemsSetter.SetItems(package, new List<AttachmentItem>());
								int itemIndex = 0;
								foreach (AttachmentItem item in pair.Value)
								{
									// On the 51st, 101st and later such items, the full package of
									// 50 is published and cleared first. The current item then
									// starts the next package with the index set to 1.
									if (itemIndex++ >= 50)
									{
										packageNumber++;
										// Progress is 60 plus packageNumber*35/packageCount in
										// integer arithmetic. With 4 packages, the second reports
										// 60 + 70/4 = 77 and the last reports 95. packageCount is
										// at least 1 here because every MO list holds an item.
										BillingServices.ProgressReporter.Report(process, 60 + Convert.ToInt32(Math.Round(Convert.ToDouble(packageNumber * 35 / packageCount), 0, MidpointRounding.AwayFromZero)), string.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", recordCount, packageCount, packageNumber));
										if (queue != null)
										{
											BillingServices.QueuePublisher.Publish(writer, queue, pair.Key, package, "Attachment", true, PublishMode.Default);
										}
										else
										{
											BillingServices.ConfiguredQueuePublisher.Publish(writer, IXRARIX.Server.Configuration.DefaultRabbitQueue, pair.Key, package, "Attachment", true, PublishMode.Default);
										}
										itemIndex = 1;
										BillingServices.PackageItemsReader.GetItems(package).Clear();
									}
									BillingServices.PackageItemsReader.GetItems(package).Add(item);
								}
								// Publishes the remaining items, between 1 and 50 of them, after
								// the loop.
								if (itemIndex != 0)
								{
									packageNumber++;
									BillingServices.ProgressReporter.Report(process, 60 + Convert.ToInt32(Math.Round(Convert.ToDouble(packageNumber * 35 / packageCount), 0, MidpointRounding.AwayFromZero)), string.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", recordCount, packageCount, packageNumber));
									if (queue != null)
									{
										BillingServices.QueuePublisher.Publish(writer, queue, pair.Key, package, "Attachment", true, PublishMode.Default);
									}
									else
									{
										BillingServices.ConfiguredQueuePublisher.Publish(writer, IXRARIX.Server.Configuration.DefaultRabbitQueue, pair.Key, package, "Attachment", true, PublishMode.Default);
									}
									BillingServices.PackageItemsReader.GetItems(package).Clear();
								}
							}
							catch (Exception ex)
							{
								// A failure for one MO does not stop the others. All of that MO's
								// policy ids are added to the failed list, including items from
								// chunks published before the exception, and the exception text is
								// appended to errors.
								foreach (AttachmentItem item in pair.Value)
								{
									failedPolicyIds.Add(BillingServices.AttachmentItemReader.GetPolicyId(item));
								}
								if (errors == null)
								{
									errors = new StringBuilder();
									errors.Append(BillingServices.ExceptionText.GetText(ex));
								}
								else
								{
									errors.Append(BillingServices.ExceptionText.GetText(ex));
								}
							}
						}
						BillingServices.ProgressReporter.Report(process, 98, "Сохранение данных...");
						RaldaVia.Common.Process saveProcess = null;
						// Marking runs over the policies result a second time, and nothing is
						// marked when no MO group exists. A policy is marked unless it is in the
						// failed list, which also holds the policies without an actual attachment.
						// An empty failed list skips the Contains search.
						if (itemsByMo.Count > 0)
						{
							foreach (INSURED_POLICY policy in policies)
							{
								if (failedPolicyIds.Count <= 0 || !failedPolicyIds.Contains(BillingServices.GuidValueReader.GetGuid(BillingServices.PolicyIdReader.GetPolicyId(policy))))
								{
									BillingServices.BoolSetter.SetValue(BillingServices.InsuredSendSignedReader.GetSendSigned(BillingServices.PolicyInsuredReader.GetInsured(policy)), true);
									if (saveProcess == null)
									{
										saveProcess = BillingServices.TaskItemConverter.ToSaveProcess(BillingServices.PolicyInsuredReader.GetInsured(policy));
									}
									else
									{
										BillingServices.ProcessItemAdder.Add(saveProcess, BillingServices.TaskItemConverter.ToSaveProcess(BillingServices.PolicyInsuredReader.GetInsured(policy)));
									}
								}
							}
							if (saveProcess != null)
							{
								BillingServices.ProcessCompleter.Run(saveProcess);
							}
						}
						// Collected publish errors are thrown only after the successful MOs have
						// been saved. The run then reports failure while those insureds stay
						// marked.
						if (errors != null)
						{
							throw new Exception(errors.ToString());
						}
						result = true;
					}
					catch (Exception ex)
					{
						result = false;
						// The error text is stored on the log row and, with the standard prefix,
						// set as the process message, while the result stays false.
						BillingServices.PropertySetter.SetValue(BillingServices.LogRowErrorReader.GetError(logRow), BillingServices.ExceptionText.GetText(ex).ToString());
						BillingServices.ProcessMessages.SetMessage(process, string.Format("В процессе выгрузки возникли следующие ошибки: {0}", BillingServices.ExceptionText.GetText(ex)));
					}
					finally
					{
						// The log row is saved and the busy flag cleared on every path.
						BillingServices.EntitySaver.Save(logRow);
						BillingServices.ExportState.SetBusy(false);
					}
					BillingServices.ProcessOutputWriter.SetResult(output, process, result);
					return;
				}
				// Stages an attachments CSV for bulk import into the table named by
				// CSVTempTableName. It adds sp_LoadCSVAttachments with that table name as its
				// TableName parameter.
				case "LoadAttachmentsFilesProcess":
				{
					string filePath = (string)BillingServices.ProcessParameters.GetValue(process, "CSVFilePath");
					string tableName = (string)BillingServices.ProcessParameters.GetValue(process, "CSVTempTableName");
					byte[] content = (byte[])BillingServices.ProcessParameters.GetValue(process, "CSVFileContent");
					// An empty path, or a path with a .zip extension compared case-insensitively,
					// means CSVFileContent is an archive. Only its first file's content is kept,
					// and an archive with no files leaves content null. The path is used only for
					// this test, because the data always comes from CSVFileContent.
					if (string.IsNullOrEmpty(filePath) || string.Equals(System.IO.Path.GetExtension(filePath), ".zip", StringComparison.InvariantCultureIgnoreCase))
					{
						BillingServices.ProgressReporter.Report(process, 10, "Распаковываем архив. Это может занять несколько минут. Пожалуйста, подождите...");
						ProcessFileCollection archive = new ProcessFileCollection();
						BillingServices.ArchiveExtractor.Extract(archive, content);
						if (BillingServices.ProcessFileList.GetFiles(archive).Count > 0)
						{
							content = BillingServices.ProcessFileList.GetFiles(archive)[0].Content;
						}
						else
						{
							content = null;
						}
					}
					BillingServices.ProgressReporter.Report(process, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");
					// Writes the content to a new temp file, which is the file the import options
					// point at.
					string tempFile = BillingServices.TempFiles.GetTempFileName();
					BillingServices.FileWriter.WriteAllBytes(tempFile, content);
					Hashtable hashtable = new Hashtable();
					hashtable.Add("TableName", tableName);
					// The procedure item is added before the import options are set. Unlike the
					// response CSV case, this case sets no delimiter.
					BillingServices.ProcessItemAdder.Add(process, BillingServices.StoredProcedureProcesses.Create("sp_LoadCSVAttachments", hashtable));
					CsvBulkImportOptions importOptions = new CsvBulkImportOptions();
					importOptions.FirstRowIsHeader = true;
					importOptions.Files = new List<FileEntry>
					{
						new FileEntry(tempFile, tableName)
					};
					importOptions.CreateTables = true;
					importOptions.SchemaName = "dbo";
					BillingServices.ImportOptionsSetter.SetLoadMode(importOptions, 6);
					BillingServices.ImportEncodingSetter.SetEncoding(importOptions, Encoding.GetEncoding(1251));
					BillingServices.ProcessImportOptions.Set(process, importOptions);
					BillingServices.ProcessFlags.SetBulkLoad(process, true);
					BillingServices.ProgressReporter.Report(process, 30, "Загружаем прикрепления. Это может занять несколько минут. Пожалуйста, подождите...");
					return;
				}
				// Each export case passes a process name, a result file path key and a code to
				// ExportAttachmentFiles. None of them writes an output result here.
				case "ExportAttachmentsFiles_M1_Process":
					ExportAttachmentFiles("ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M1_FilePath", "MLE");
					return;
				case "ExportAttachmentsFiles_M2_Process":
					ExportAttachmentFiles("ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M2_FilePath", "MLE");
					return;
				case "ExportAttachmentsFiles_G_Process":
					ExportAttachmentFiles("ExportAttachmentsFiles_G_Process", "ExportAttachments2AlritoResult_G_FilePath", "GXW");
					return;
				// An unrecognised process name does nothing and leaves output untouched.
				default:
					return;
			}
		}
	}
}
