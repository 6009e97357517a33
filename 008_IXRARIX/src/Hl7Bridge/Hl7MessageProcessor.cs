/*
 * Runs two named processes for an HL7 package taken from the process's global object. For
 * "CreateHL7Message" it builds a filter on IES.SCHET_ZAP and, if any row matches, loads a protocol
 * record with the same filter and stores a copy of it as the package result; otherwise the result
 * is null. For "SendHL7Message" it renders the message through a nested process, writes it to the
 * account's output folder, journals and saves the message, then publishes a JSON notice to the
 * package's queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using RaldaVia.Common;

namespace Hl7Bridge
{
    internal class Hl7MessageProcessor : ProcessHandler
    {
        public override void Execute(Process process, ProcessOutput outputParams)
        {
			if (AppServices.TextMatcher.EqualsIgnoreCase(AppServices.ProcessNames.GetName(process), "CreateHL7Message"))
			{
				Hl7Package objDriver = AppServices.ProcessObjects.GetGlobalObject(process) as Hl7Package;
				if(objDriver != null)
				{
					// Unboxing cast: a missing or non-bool "SendAll" input throws here.
					bool SendAll = (bool)AppServices.ProcessLookup.GetInput(process, "SendAll");
					ParameterCollection filter = new ParameterCollection();
					// Every row must match the package record's id on the account column.
					AppServices.ParameterCollections.Add(filter, new FilterClause(new ConditionGroup(new Condition[] { SchetZap.Columns.AccountId, MedicalActResultTypes.AccountEntity.Id }), new ValueCondition((object)AppServices.IdConverter.ToId(AppServices.RecordIds.GetId(AppServices.PackageAccess.GetRecord(objDriver))))));
					// Clauses in this nested group are joined with Or, so a row passes when either
					// checked-field clause holds.
					ParameterCollection alternatives = new ParameterCollection(GroupOperator.Or);
					AppServices.ParameterCollections.Add(alternatives, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.Columns.CheckedFieldA), new ValueCondition((ValueCondition)null), true));
					AppServices.ParameterCollections.Add(alternatives, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.Columns.CheckedFieldB), new ValueCondition((ValueCondition)null), true));
					AppServices.ParameterCollections.Add(filter, alternatives);
					
					if (!SendAll)
					{
						// Only for records from IES.TEMP_SCHET or IES.OMS_SCHET, and only when
						// SendAll is false, is a MessageId condition added.
						if (AppServices.TextMatcher.EqualsIgnoreCase(AppServices.TableNames.GetTableName(AppServices.PackageAccess.GetRecord(objDriver)), "IES.TEMP_SCHET") || AppServices.TextMatcher.EqualsIgnoreCase(AppServices.TableNames.GetTableName(AppServices.PackageAccess.GetRecord(objDriver)), "IES.OMS_SCHET"))
						{
						AppServices.ParameterCollections.Add(filter, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.Columns.MessageId), new ValueCondition((ValueCondition)null)));
						}
					}
					EntityQuery qe = new EntityQuery("IES.SCHET_ZAP", filter);
					((FilterableQuery)qe).CommandTimeout = IXRARIX.Server.ProcessDiagram.ComponentsDiagram.isolationLevel;
					((FilterableQuery)qe).Limit = 1; 
					if (AppServices.DataSets.Count(AppServices.Queries.Execute(qe)) > 0)
					{
						// The load reuses the same filter, with the protocol number taken from the
						// account; "as" yields null if the result is not a ProtocolRecord.
						ProtocolRecord IntId = AppServices.Records.Load(filter, Convert.ToInt32(AppServices.AccountFields.GetNumProtocol(AppServices.PackageAccess.GetAccount(objDriver))), false, false) as ProtocolRecord;

						// && binds tighter than ||, so this reads (kind 1 and event type 3) or
						// (kind 2 and sub-event type 3); kind 2 with event type 3 alone does not
						// update.
						if (Convert.ToInt32(AppServices.PackageAccess.GetKind(objDriver)) == 1 && Convert.ToInt32(AppServices.AccountFields.GetEventType(AppServices.PackageAccess.GetAccount(objDriver))) == 3 || Convert.ToInt32(AppServices.PackageAccess.GetKind(objDriver)) == 2 && Convert.ToInt32(AppServices.AccountFields.GetSubEventType(AppServices.PackageAccess.GetAccount(objDriver))) == 3)                        {
							IntId = AppServices.ProtocolNumbers.Update(filter, IntId, false) as ProtocolRecord;
						}
						// The result holds a copy, not the loaded record itself.
						AppServices.PackageAccess.SetResult(objDriver, (ProtocolRecord)AppServices.RecordCopier.Copy(IntId));
						return;
					}
					AppServices.PackageAccess.SetResult(objDriver, null);
					return;
				}
			}

			if (AppServices.TextMatcher.EqualsIgnoreCase(AppServices.ProcessNames.GetName(process), "SendHL7Message"))
			{
				Hl7Package obj = AppServices.ProcessObjects.GetGlobalObject(process) as Hl7Package;
				if(obj != null)
				{
					Process processHL7 = new Process("FOMS_HL7_Process", AppServices.PackageAccess.GetMessage(obj));
					// The nested process output becomes null here if it is not a string.
					string message = AppServices.Engine.Run(AppServices.EngineFactory.Create(processHL7), processHL7) as string;

					string fileName = Convert.ToString(AppServices.FileRegistry.Find(AppServices.MessageFields.GetFileId(AppServices.PackageAccess.GetMessage(obj)))).Trim();

					// File.WriteAllText overwrites any existing file of that name, encoding the
					// text as code page 1251.
					File.WriteAllText(Path.Combine(Convert.ToString(AppServices.AccountFolders.GetOutputFolder(AppServices.PackageAccess.GetAccount(obj))), fileName), message, Encoding.GetEncoding(1251));

					AppServices.MessageJournal.Write(AppServices.MessageHeaders.Get(AppServices.PackageAccess.GetMessage(obj)), DateTime.Now);
					AppServices.Messages.Save(AppServices.PackageAccess.GetMessage(obj));

					var json = new Dictionary<string, object>();
					var serializer = new JavaScriptSerializer();
					// Raised to the maximum so long path or name values do not make Serialize
					// throw.
					serializer.MaxJsonLength = Int32.MaxValue;
					// Only the extension is swapped, e.g. "A1.xml" becomes "A1.uprak1".
					json.Add("Filename", Path.ChangeExtension(fileName.Trim(), ".uprak1"));
					json.Add("Path", Convert.ToString(AppServices.AccountFolders.GetPath(AppServices.PackageAccess.GetAccount(obj))));
					json.Add("ListiningType", Convert.ToInt32(AppServices.AccountFields.GetKind(AppServices.PackageAccess.GetAccount(obj))));
					// JavaScriptSerializer writes DateTime values in its "\/Date(milliseconds)\/"
					// form.
					json.Add("CurrentDate", DateTime.Today.Date);
					AppServices.MessageQueue.Publish(AppServices.PackageAccess.GetQueueName(obj), serializer.Serialize(json));
					return;
				}
			}

			// Reached for this name only when the process has no Hl7Package global object, since
			// every other path above returns.
			if (AppServices.TextMatcher.EqualsIgnoreCase(AppServices.ProcessNames.GetName(process), "CreateHL7Message"))
			{
				throw new NotImplementedException("проёб-с");
			}
        }
    }
}
