/*
 * Builds corrected invoices for a set of outer act items after the CreateSchetCorrectProcess
 * prerequisite has finished. Execute reads the act items and their cases in snapshot queries. It
 * stops with a warning, or asks the client a yes/no question, when a correction seems to exist
 * already. Otherwise it copies each case, its record, its invoice and its accomplished case into
 * new transfer partitions and runs them, with the re-pointed act items, in one subprocess. Reports
 * and zero-case invoices are handled next. RunStep then records the item's current corrected
 * accomplished case at BeforeFinish and deletes it at AfterCommit.
 */
using PriteTra.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using System.Linq;
using RaldaVia.Tools;
using System.Text;
using System.Data;
using RaldaVia.Entities;

namespace App.CorrectedInvoice
{
	internal sealed class CorrectedInvoiceProcess : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// Adds CreateSchetCorrectProcess to the base prerequisites. Execute does its work only
		/// when GetFinishedSubProcessCode reports that this prerequisite is the one that finished.
		/// </summary>
		public override List<ProcessModel.ProcessDescriptor> GetPrerequisites()
		{
			var rules = base.GetPrerequisites();
			rules.Add(new ProcessModel.ProcessDescriptor("CreateSchetCorrectProcess", null));
			return rules;
		}

		/// <summary>
		/// Adds a KERNEL_UPDATE trigger on IES.OUTER_ACT_ITEM to the triggers that the base class
		/// returns.
		/// </summary>
		public override List<ProcessModel.ProcessDescriptor> GetUpdateTriggers()
		{
			var rules = base.GetUpdateTriggers();
			rules.Add(new ProcessModel.ProcessDescriptor("KERNEL_UPDATE", "IES.OUTER_ACT_ITEM"));
			return rules;
		}

		public override void Execute(Process proc, ProcessOutput output)
		{
			// Any other finished subprocess, or an input that is not a Lexem, makes Execute return
			// without doing anything.
			if (GetFinishedSubProcessCode(proc) == "CreateSchetCorrectProcess")
			{
				if(proc.Input is Lexem acts)
				{
					// Only the first common settings entry is used, so an empty CurrentCommon list
					// throws here.
					COMPANY_SETTINGS settings = CompanySettingsHolder.CurrentHolder.CurrentCommon[0];
					// These are the act item fields that later steps read: the accomplished case,
					// the act's IsCreatedCorrect flag and the invoice of the corrected
					// accomplished case, which the schetGUIDs loop reads.
					Attributes.AttributeList filterActItemSchetSluch = new Attributes.AttributeList();
					filterActItemSchetSluch.AddColumns(OUTER_ACT_ITEM.sipSchetSluchAccomplished);
					filterActItemSchetSluch.AddFilter(new Path(new ExpressionCore.PathSegment[] { OUTER_ACT_ITEM.sipOuterAct, OUTER_ACT.siaIsCreatedCorrect }));
					filterActItemSchetSluch.AddFilter(new Path(new ExpressionCore.PathSegment[] { OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect, SCHET_SLUCH_ACCOMPLISHED.sipSchet }));

					QueryModel.EntityQuery pSS_ACT_ITEM = new QueryModel.EntityQuery("IES.OUTER_ACT_ITEM", acts);
					pSS_ACT_ITEM.isSelectionOnly = true;
					// Snapshot isolation gives the act item read a consistent view. The case query
					// below uses the same setting.
					pSS_ACT_ITEM.SetIsolationLevel(System.Data.IsolationLevel.Snapshot);
					pSS_ACT_ITEM.SetAttributes(filterActItemSchetSluch);
					QueryResults.QueryResult srSS_ACT_ITEM = pSS_ACT_ITEM.Execute();

					// Проверка наличия уже сформированного исправленного счета
					if (!Base.DataModelUtils.HasCorrectInDatabase(settings))
					{
						// This check runs only when HasCorrectInDatabase returns false. A single
						// act flagged IsCreatedCorrect is enough to abort the whole run with a
						// client warning.
						if (srSS_ACT_ITEM.Cast<OUTER_ACT_ITEM>().Any(a => a.OUTER_ACT.IsCreatedCorrect))
						{
							throw new ClientInformationException(
										"По данному счету уже сформирован исправленный счет, пересоздание приведет к дублированию информации, формирование отменено",
										"Формирование счета в работе",
										ClientErrors.ClientErrorKind.WARNING,
										null,
										null);
						}
					}

					// If FORCE is absent and any item already has a corrected accomplished case,
					// the client gets a yes/no box carrying this process under the
					// CreateSchetCorrectProcess key. Execute then returns before anything is
					// written. If FORCE is present, this question is skipped.
					if (proc.GetNameValuePairProcess("FORCE") == null)
					{
						if (srSS_ACT_ITEM.Cast<OUTER_ACT_ITEM>().Any(a => a.SchetSluchAccomplishedCorrect != null))
						{
							StringBuilder message = new StringBuilder();
							message.AppendLine("");
							message.AppendLine("");
							ClientMessages.MessageBoxInfo info = new ClientMessages.MessageBoxInfo()
							{
								Buttons = ClientDialogs.DialogButtons.YesNo,
								Caption = "Формирование счета в работе",
								MessageType = ClientErrors.ClientErrorKind.QUESTION,
								Text = message.ToString()
							};
							Process question = new Process("GenerateMessageBoxOnClient", info);
							question.AddNameValuePair("CreateSchetCorrectProcess", proc);
							output.RunSubprocessOnClient(proc, question);
							return;
						}
					}

					// Создание прототипов бизнес-объектов результата
					Attributes.AttributeList filterSchet = new Attributes.AttributeList();
					// Invoice columns for the copies. The same list is nested under SCHET_ZAP's
					// invoice link, so records and invoices are loaded together.
					filterSchet.AddColumns(
						SCHET.siaVERSION, SCHET.siaYEAR,
						SCHET.sichMONTH, SCHET.siaDATA,
						SCHET.siaDSCHET, SCHET.siaCODE, SCHET.siaNSCHET, SCHET.siaNSCHET, SCHET.sipSchetMain);

					// These paths reach fields that exist only on the MTR_SCHET and MTR_SCHET_OUT
					// subtypes, selected through entity references.
					filterSchet.AddFilter(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET"), MTR_SCHET.siaOKATO_OMS }));
					filterSchet.AddFilter(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET"), MTR_SCHET.siaC_OKATO1 }));
					filterSchet.AddFilter(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sipCODE_MO }));

					Attributes.AttributeList filterSchetZap = new Attributes.AttributeList();
					filterSchetZap.AddColumns(ExpressionRoot.PathSegment.All);
					filterSchetZap.AddFilter(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET_OUT_ZAP"), ExpressionRoot.PathSegment.All }));

					// Bind attaches the list to the SCHET_ZAP type so that GetLink can resolve the
					// invoice link before filterSchet is nested under it.
					filterSchetZap = Attributes.AttributeList.Bind(EntityRegistrator.GetEntityType("IES.SCHET_ZAP"), filterSchetZap);
					filterSchetZap.GetLink(SCHET_ZAP.sipSchet).AddRange(filterSchet);

					Attributes.AttributeList filterSluchAccomplished = new Attributes.AttributeList(
						Attributes.AttributeList.Bind(EntityRegistrator.GetEntityType("IES.SCHET_SLUCH_ACCOMPLISHED"), new Attributes.AttributeList(ExpressionRoot.PathSegment.All)));

					// Loads each accomplished case together with its concatenated act items'
					// accomplished case path.
					filterSluchAccomplished.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sipOuterActItemConcat, OUTER_ACT_ITEM_CONCAT.sipSchetSluchAccomplished }));

					Attributes.AttributeList filterSched = new Attributes.AttributeList();
					filterSched.AddColumns(ExpressionRoot.PathSegment.All);
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET_SLUCH"), ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silKsgKpg, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKslps, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKsgCrits, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetUsls, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetUsls, new EntityTypeLookup.EntityReference("IES.MTR_SCHET_USL"), ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetSluchDss, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetSluchConss, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetUslNaprs, ExpressionRoot.PathSegment.All }));
					filterSched.AddFilter(new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetSluchSanks, ExpressionRoot.PathSegment.All }));

					// Nesting the record and accomplished case lists under the case type lets one
					// query return each case with its record, invoice and accomplished case.
					filterSched = Attributes.AttributeList.Bind(EntityRegistrator.GetEntityType("IES.SCHET_SLUCH"), filterSched);
					filterSched.GetLink(SCHET_SLUCH.sipSchetZap).AddRange(filterSchetZap);
					filterSched.GetLink(SCHET_SLUCH.sipSchetSluchAccomplished).AddRange(filterSluchAccomplished);
					
					// The cases are selected through a subquery over the given act items. It
					// follows the path from a case through its accomplished case to that case's
					// outer act items.
					QueryModel.EntityQuery pSS_SLUCH = new QueryModel.EntityQuery("IES.SCHET_SLUCH", new SubQueries.DeathInfoQuery("IES.OUTER_ACT_ITEM", new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems }), acts));
					pSS_SLUCH.isSelectionOnly = true;
					pSS_SLUCH.SetIsolationLevel(System.Data.IsolationLevel.Snapshot);
					pSS_SLUCH.SetAttributes(filterSched);
					QueryResults.QueryResult srSS_SLUCH = pSS_SLUCH.Execute();

					// subpr gathers the new objects. Nothing from this method is written until
					// subpr.Run in the try block.
					Process subpr = new Process("BLANK_PROCESS");
					subpr.SetShowProgress(true);

					TransferModel.PartitionsForTransferchTypes tParts = new TransferModel.PartitionsForTransferchTypes();
					// These dictionaries are keyed by source Guid, so a shared parent is copied
					// only once. For example, three cases in one record of one invoice give one
					// MTR_SCHET_OUT, one MTR_SCHET_OUT_ZAP and three case copies.
					Dictionary<Guid, MTR_SCHET_OUT> outDict = new Dictionary<Guid, MTR_SCHET_OUT>();
					Dictionary<Guid, MTR_SCHET_OUT_ZAP> outZapDict = new Dictionary<Guid, MTR_SCHET_OUT_ZAP>();
					Dictionary<Guid, SCHET_SLUCH_ACCOMPLISHED> schetSluchAccomplishedDict = new Dictionary<Guid, SCHET_SLUCH_ACCOMPLISHED>();
					// All invoice copies get the same D_DATE and D_TIME from this single
					// timestamp.
					DateTime now = DateTime.Now;

					foreach (MTR_SCHET_SLUCH mtr in srSS_SLUCH.Cast<MTR_SCHET_SLUCH>())
					{
						MTR_SCHET_SLUCH n_mtr_sch = tParts.SetPartition<MTR_SCHET_SLUCH>(true);
						TransferComponents.SetLinksInTransferModel(mtr, n_mtr_sch, filterSched, null);

						MTR_SCHET_OUT mtr_sch = null;
						// A new invoice copy starts with OUT_VERSION 1, ACTUAL_OUT_VERSION 0,
						// STATUS 1 and APPENDICES_SUMMA 0. Its SCHET points to the main invoice
						// when SchetMain is set and loads. Otherwise it points to the source
						// invoice itself.
						if (!outDict.TryGetValue(mtr.MTR_SCHET_OUT_ZAP.Schet.SchetID, out mtr_sch))
						{
							mtr_sch = tParts.SetPartition<MTR_SCHET_OUT>(true);
							TransferComponents.SetLinksInTransferModel(mtr.MTR_SCHET_OUT_ZAP.Schet, mtr_sch, filterSchet, null);
							mtr_sch.ACTUAL_OUT_VERSION = 0;
							mtr_sch.APPENDICES_SUMMA = 0;
							mtr_sch.D_DATE = now.Date;
							mtr_sch.D_TIME = now;
							mtr_sch.OUT_VERSION = 1;
							mtr_sch.STATUS = 1;
							mtr_sch.SCHET = mtr.MTR_SCHET_OUT_ZAP.Schet.SchetMain?.TryLoadFromTransferChType<SCHET>(null);
							if(mtr_sch.SCHET == null)
							{
								mtr_sch.SCHET = mtr.MTR_SCHET_OUT_ZAP.Schet.TryLoadFromTransferChType<SCHET>(null);
							}
							outDict.Add(mtr.MTR_SCHET_OUT_ZAP.Schet.SchetID, mtr_sch);
							// Only invoice copies, case copies and act items are added to subpr
							// directly. Records and accomplished cases are reached only through
							// their links.
							subpr.AddNameValuePair(mtr_sch);
						}
						
						MTR_SCHET_OUT_ZAP mtr_sch_zap;
						if (!outZapDict.TryGetValue(mtr.MTR_SCHET_OUT_ZAP.NzapID, out mtr_sch_zap))
						{
							mtr_sch_zap = tParts.SetPartition<MTR_SCHET_OUT_ZAP>(true);
							TransferComponents.SetLinksInTransferModel(mtr.MTR_SCHET_OUT_ZAP, mtr_sch_zap, filterSchetZap, null);
							// The record copy links to the invoice copy found or created for the
							// case that first reached this record.
							mtr_sch_zap.SCHET_OUT = mtr_sch;
							outZapDict.Add(mtr.MTR_SCHET_OUT_ZAP.NzapID, mtr_sch_zap);
						}
						
	                n_mtr_sch.SCHET_ZAP = mtr_sch_zap;

						// A case without an accomplished case throws before subpr runs, so none of
						// the copies built so far are run.
						if (mtr.SCHET_SLUCH_ACCOMPLISHED == null)
						{
							throw new Exception($"У случая с идентификатором {mtr.SchetSluchID} не заполнено поле \"Законченный случай\"");
						}

						SCHET_SLUCH_ACCOMPLISHED ss_acc;
						if (!schetSluchAccomplishedDict.TryGetValue(mtr.SCHET_SLUCH_ACCOMPLISHED.SchetSluchAccomplishedID, out ss_acc))
						{
							ss_acc = tParts.SetPartition<SCHET_SLUCH_ACCOMPLISHED>(true);
							TransferComponents.SetLinksInTransferModel(mtr.SCHET_SLUCH_ACCOMPLISHED, ss_acc, filterSluchAccomplished, null);
							// The accomplished copy gets SCHET_ZAP only when its source had a
							// record. OUT is always set to the current invoice copy.
							if (mtr.SCHET_SLUCH_ACCOMPLISHED.MTR_SCHET_OUT_ZAP != null)
							{
								ss_acc.SCHET_ZAP = mtr_sch_zap;
							}
							ss_acc.OUT = mtr_sch;
							schetSluchAccomplishedDict.Add(mtr.SCHET_SLUCH_ACCOMPLISHED.SchetSluchAccomplishedID, ss_acc);
						}
						n_mtr_sch.SCHET_SLUCH_ACCOMPLISHED = ss_acc;

						// The copy's SCHET_SLUCH points to the source's SCHET_SLUCH when it is set
						// and loads. Otherwise it points to the source case. MTR_SCHET_SLUCH then
						// holds that same object, cast.
						SCHET_SLUCH sluch = mtr.SCHET_SLUCH?.TryLoadFromTransferChType<SCHET_SLUCH>(null);
						if (sluch == null)
						{
							sluch = mtr.TryLoadFromTransferChType<MTR_SCHET_SLUCH>(null);
						}
						n_mtr_sch.SCHET_SLUCH = sluch;
						// Case copies start with STATUS 0, while invoice copies start with STATUS
						// 1.
						n_mtr_sch.STATUS = 0;
						n_mtr_sch.MTR_SCHET_SLUCH = (MTR_SCHET_SLUCH)n_mtr_sch.SCHET_SLUCH;

						// Each copied sanction is re-pointed to the new accomplished case, so it
						// follows the copy rather than the source.
						foreach (SCHET_SLUCH_SANK sank in n_mtr_sch.MTR_SCHET_SLUCH_SANKS.Cast<SCHET_SLUCH_SANK>())
						{
							sank.SCHET_SLUCH_ACCOMPLISHED = n_mtr_sch.SCHET_SLUCH_ACCOMPLISHED;
						}

						subpr.AddNameValuePair(n_mtr_sch);
					}
					// Second pass over the act items. Invoice ids of existing corrected
					// accomplished cases are collected for the zero-case cleanup. Each item whose
					// accomplished case was copied gets a partition keyed by its own id, pointing
					// SchetSluchAccomplishedCorrect at the copy. Items whose accomplished case was
					// not copied are left as they are.
					HashSet<Guid> schetGUIDs = new HashSet<Guid>();
					foreach (OUTER_ACT_ITEM actItem in srSS_ACT_ITEM.Cast<OUTER_ACT_ITEM>())
					{
						if (actItem.SchetSluchAccomplishedCorrect != null)
						{
							schetGUIDs.Add(actItem.SchetSluchAccomplishedCorrect.Schet.SchetID);
						}
						SCHET_SLUCH_ACCOMPLISHED ss_acc;
						if (schetSluchAccomplishedDict.TryGetValue(actItem.SchetSluchAccomplished.SchetSluchAccomplishedID, out ss_acc))
						{
							OUTER_ACT_ITEM act_item = tParts.SetPartition<OUTER_ACT_ITEM>(actItem.OuterActItemId);
							act_item.SchetSluchAccomplishedCorrect = ss_acc;
							subpr.AddNameValuePair(act_item);
						}
					}
					try
					{
						// After the copies are written, each invoice copy gets a report process
						// queued in only and a report generated on the client, keyed by its
						// SchetID.
						subpr.Run();
						Process only = new Process("BLANK_PROCESS");
						foreach (MTR_SCHET_OUT mtr_schet_out in outDict.Values)
						{
							only.AddNameValuePair(STANDARD_REPORT.CreateReportProcess(mtr_schet_out.SchetID, null));
							output.RunSubprocessOnClient(mtr_schet_out.SchetID,
                                mtr_schet_out.GetReport().CreateReportRequest(null).GenerateReport(false, "Work"));
						}
						// Selects invoices whose id is in schetGUIDs and whose SluchCount equals
						// 0. These are added to only and run with the report processes.
						FilterGroups.ConditionGroup schetFilter = new FilterGroups.ConditionGroup();
						schetFilter.Add(new FilterModel.FilterCondition(SCHET.siaSchetID, new ValueModel.ConstantValue(schetGUIDs.ToArray()), Comparisons.ComparisonOperator.InArray));
						schetFilter.Add(new FilterModel.FilterCondition(SCHET.siaSluchCount, new ValueModel.ConstantValue(0)));

						QueryModel.EntityQuery pSCHET = new QueryModel.EntityQuery("IES.SCHET", schetFilter);
						QueryResults.QueryResult schetSel = pSCHET.Execute();
						foreach(SCHET schet in schetSel.Cast<SCHET>())
						{
							only.AddNameValuePair(schet);
						}
						only.Run();
					}
					catch (Exception ex)
					{
						// Only failures inside this try block are wrapped. The throws earlier in
						// Execute pass through unchanged.
						throw new Exception("Ошибка формирования исправленного счета!", ex);
					}
				}
			}
		}

		public override void RunStep(ProcessEvents.ProcessEvent state, Process proc, ProcessOutput output)
		{
			switch (state)
			{
				case ProcessEvents.ProcessEvent.BeforeFinish:
					{
						// At BeforeFinish, when HasCorrectInDatabase is false and the act's Concat
						// contains the corrected accomplished path, the item is reloaded with that
						// accomplished case's cases. CorrectAccountCreated is set, and the case is
						// stored under DELETE_OLD_ACCOMPLISHED.
						if (!Base.DataModelUtils.HasCorrectInDatabase(CompanySettingsHolder.CurrentHolder.CurrentCommon[0]))
						{
							if ((proc.Input as OUTER_ACT_ITEM) is OUTER_ACT_ITEM outItem)
							{
								if (outItem.OUTER_ACT.Concat.ContainedPaths.Contains(OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect))
								{
									OUTER_ACT_ITEM fSchetItem = outItem.TryLoadFromTransferChType<OUTER_ACT_ITEM>(null);
									fSchetItem.LoadAttributes(new Attributes.AttributeList(new Path(new ExpressionCore.PathSegment[] { OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs })));
									fSchetItem.CorrectAccountCreated = true;

									proc.AddNameValuePair("DELETE_OLD_ACCOMPLISHED", fSchetItem.SchetSluchAccomplishedCorrect);
								}
							}
						}
					}
					break;
				case ProcessEvents.ProcessEvent.AfterCommit:
					// The stored accomplished case is removed with DeleteSa on its primary key and
					// then Delete. Because this runs at AfterCommit, it happens only after the
					// commit step.
					if(proc.GetNameValuePairProcess("DELETE_OLD_ACCOMPLISHED")?.Input is SCHET_SLUCH_ACCOMPLISHED ss_acc)
					{
						SCHET_SLUCH_ACCOMPLISHED.DeleteSa(ss_acc.PrimaryKeyValue);

						ss_acc.Delete();
					}
					break;
				default: break;
			}
			// The base step runs for every state, after any handling above.
			base.RunStep(state, proc, output);
		}
	}
}
