/*
 * Runs the preparation step for five named processes, picking a branch by process name and by the
 * type of process.Object, and returns results through processOutput. For a medical act it
 * distributes the matching account records into cash accounts: it creates cash accounts and link
 * rows in one batch process, then recalculates each cash account it used. For an outgoing MTR
 * account it either repacks the stored file, checks whether a corrected account may be built, or
 * builds that corrected account by moving each corrected case to a copy, a held LPU account or
 * another open outgoing account. For a single account record it moves the record to the open
 * outgoing account matching an OKATO parameter, then recalculates the old and new accounts. The
 * medical-act and correction branches hold a shared lock (CashLocker or SchetBDLocker) for their
 * whole run and release it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Entities.RequiredAttributeContexts;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server
{
	//	Класс обработчиков событий процесса
	internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
	{

		/// <summary>
		/// Подготовка, срабатывает на операции Before процесса.
		/// </summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			// Only a CreateMtrSchetOutProcess run on a MEDICAL_ACT enters this branch. Because the
			// tests form one else-if chain, any other name and object pair falls through to the
			// later tests. A pair that matches none of them leaves processOutput untouched.
			if (process.Name == "CreateMtrSchetOutProcess" && process.Object is MEDICAL_ACT)
			{
				//#156210 Определяем статус выполнения процесса.
				process.SetProcesStatus(0, "Подготовка");
				MEDICAL_ACT medicalAct = (MEDICAL_ACT)process.Object;
				//Проверка наличия кассировки
				Query query0 = new Query();
				// Top = 1 turns this into an existence probe. Whether one link exists matters, not
				// how many.
				query0.Top = 1;
				query0.TempTableMode = true;
				query0.IsolationLevel = IsolationLevel.Snapshot;
				query0.EntityName = "IES.MTR_SCHET_OUT_LINK";
				// Matches link rows whose medical act is this act. Link rows are written below
				// only for newly created cash accounts, so they mark an act that has already been
				// distributed.
				query0.Condition = new Criterion(new Path(MTR_SCHET_OUT_LINK.sipMedicalAct), new BaseObjectOperand(medicalAct, null));

				QueryResult result0 = query0.Run();
				// Zero links means the act has not been distributed yet. When a link exists, the
				// whole distribution is skipped and processOutput[process] is not set. A second
				// run for an act that already produced a link therefore does nothing.
				if (result0.Count == 0)
				{
					try
					{
						// The wait on CashLocker for CashLockerKey keeps distribution runs that
						// share this key from overlapping. The matching Set is in the finally
						// block, so it runs on every exit from the try. That covers both a
						// completed run and one whose exception is wrapped and rethrown.
						CashLocker.Wait(CashLockerKey);
						//Дополняем данные
						medicalAct.FetchAttributes = new PathsCollection();
						// The fresh FetchAttributes collection limits the fetch to the act number,
						// its confirmation date and the IDVID of the control type reached through
						// the act's medical request. The fetch uses Snapshot isolation, as the
						// queries below do.
						medicalAct.FetchAttributes.Add(new Path(MEDICAL_ACT.siaNumber));
						medicalAct.FetchAttributes.Add(new Path(MEDICAL_ACT.siaDateConfirm));
						medicalAct.FetchAttributes.Add(
							new Path(MEDICAL_ACT.sipMedicalRequest,MEDICAL_REQUEST.sipF006ControlType,F006_CONTROL_TYPE.siaIDVID));
						medicalAct.Fetch(true, IsolationLevel.Snapshot);

						//Выгружаем СЗ
						Query query = new Query("IES.OMS_SCHET_ZAP");
						// TempTableMode and Snapshot isolation are set on this query. The record
						// list it returns drives the whole distribution loop.
						query.TempTableMode = true;
						query.IsolationLevel = IsolationLevel.Snapshot;
						// GetRequiredAttributes supplies the base attribute list for a
						// SchetDistributionContext, and the Add calls below widen it. Several
						// appended paths are read in the loop: MtrSchetOut with its SchetID, and
						// its CorrectSchets with SchetKind, Status and RealType. The rest are
						// loaded with the records that are passed on to CreateMtrSchet and
						// CopyZap.
						query.ReturnAttributes =
							OMS_SCHET_ZAP.GetRequiredAttributes("IES.OMS_SCHET_ZAP",
							                                    new SchetDistributionContext());

						// StepAs("IES.MTR_SCHET_LPU") reads the record's account as an
						// MTR_SCHET_LPU. Version, year, month and the MO attributes therefore come
						// from that view. The loop later casts omsSchetZap.Schet to MTR_SCHET_LPU
						// for the link row.
						query.ReturnAttributes.Add(
							new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), SCHET.siaVERSION));
						query.ReturnAttributes.Add(
							new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), SCHET.siaYEAR));
						query.ReturnAttributes.Add(
							new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), SCHET.sichMONTH));
						query.ReturnAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet,
						                                    new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO,
						                                    F003_MO.siaIsSelfMtr));
						query.ReturnAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet,
						                                    new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO,
						                                    F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
						// Paths that start with StepAs("IES.OMS_SCHET_ZAP") load the outgoing
						// account the record already points to (MtrSchetOut) and its header
						// fields. That loaded account is the source object later passed to
						// CreateMtrSchet when a new cash account is needed.
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.sipMtrSchetOut));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaVERSION));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, MTR_SCHET.siaC_OKATO1));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaCODE));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaCOMENTS));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaDATA));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaDSCHET));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaYEAR));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sichMONTH));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, MTR_SCHET.siaOKATO_OMS));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaNSCHET));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaReceivedDate));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaReceivedTime));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSUMMAV));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSUMMAP));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSANK_MEE));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSANK_EKMP));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSANK_MEK));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sichSchetKind));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.siaSchetMOID));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sipWorker));
						// The correction accounts of the record's outgoing account are loaded with
						// kind, status and real type. The loop can then pick an existing
						// correction account from memory without another query.
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sicCorrectSchets, SCHET.sichSchetKind));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sicCorrectSchets, SCHET.sichStatus));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sicCorrectSchets, 
															new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
						// The main account's outer act, and the MO terms and self-MTR flag of the
						// outgoing account's MO, are loaded with the other header fields of the
						// source account.
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, SCHET.sipSchetMain, SCHET.silOuterAct));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, MTR_SCHET_OUT.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
						query.ReturnAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"),
						                                    OMS_SCHET_ZAP.sipMtrSchetOut, MTR_SCHET_OUT.sipCODE_MO, F003_MO.siaIsSelfMtr));

						// The outer criteria group collects the year test, the object-type test,
						// the hold test, the two child-existence tests and the MtrSchetOut test.
						// query.Condition receives it only after all of them are added.
						Criteria criteria;
						criteria = new Criteria();
						//Счет полностью перезагружен, только СМО - новый + те что из счетов за 22-23 года без повторного выставления кроме пустых словников
						Criteria expCriteria = new Criteria(ConditionType.Or);
						//счет за 22 год добавляется только если он перевыставлен
						Criteria expCriteria23 = new Criteria();
						// expCriteria23 pairs YEAR equal to 2022 with a MONTH whose choice value
						// is greater than 11. As one member of the Or group, it admits only those
						// months of that year.
						expCriteria23.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, SCHET.siaYEAR), new ConstOperand(2022)));
						expCriteria23.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, SCHET.sichMONTH),
							new ChoiceOperand(11, "IES.SCHET", "MONTH"),CriterionOperator.More ));
						expCriteria.Add(expCriteria23);
						//после или равно 23 году 
						expCriteria.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, SCHET.siaYEAR), new ConstOperand(2022), CriterionOperator.More));
						criteria.Add(expCriteria);
						// Only records whose account's object type is IES.MTR_SCHET_LPU are taken by
						// type. The IsHold group below also reads through the MTR_SCHET_LPU alias
						// on the same account.
						criteria.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, BaseObject.SSObjectTypeID),
							new ConstOperand("IES.MTR_SCHET_LPU")));
						
						// MTRSchetOk accepts an LPU account whose IsHold is false or not set.
						// Records whose LPU account has IsHold true are not taken into the
						// distribution.
						Criteria MTRSchetOk = new Criteria(ConditionType.Or);
						//Для 2.1 проверку только на словник, текущего СМО нет (не заполняется)
						MTRSchetOk.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.siaIsHold), new ConstOperand(false)));
						MTRSchetOk.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.siaIsHold), new ConstOperand(null)));
						criteria.Add(MTRSchetOk);
						//Или добавляем, если есть непропатченные посылки 
						CriterionChildExists exists1 = new CriterionChildExists();
						// exists1 looks at the medical request items under the record's
						// accomplished case. Its condition holds two tests: the item names this
						// act as its MEK, MEE or EKMP act, and the item has at least one
						// MEDICAL_ERROR child.
						exists1.Path = new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems);
						exists1.EntityName = "IES.MEDICAL_REQUEST_ITEM";
						Criteria critExists1 = new Criteria();
						Criteria critExists1OR = new Criteria(ConditionType.Or);
						critExists1OR.Add(new Criterion(
						                  	new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK), new BaseObjectOperand(medicalAct, null)));
						critExists1OR.Add(new Criterion(
											new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE), new BaseObjectOperand(medicalAct, null)));
						critExists1OR.Add(new Criterion(
											new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP), new BaseObjectOperand(medicalAct, null)));
						critExists1.Add(critExists1OR);
						// The child-exists test on sicMedicalErrors is evaluated per request item,
						// inside exists1's condition, next to the act test.
						CriterionChildExists criterionMedRequestItemMedErrors = new CriterionChildExists();
						criterionMedRequestItemMedErrors.Path = new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors);
						criterionMedRequestItemMedErrors.EntityName = "IES.MEDICAL_ERROR";
						critExists1.Add(criterionMedRequestItemMedErrors);
						exists1.Condition = critExists1;
						criteria.Add(exists1);
						//Или добавляем, если есть непропатченные санкции
						CriterionChildExists exists2 = new CriterionChildExists();
						// exists2 looks at the sanctions of the record's accomplished case. It
						// matches a sanction whose medical error leads, through its request item,
						// to this act as its MEK, MEE or EKMP act.
						exists2.Path = new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks);
						exists2.EntityName = "IES.SCHET_SLUCH_SANK";
						Criteria critExists2 = new Criteria();
						// NotEqual to 0 leaves out sanctions with a zero S_SUM. Positive and
						// negative sums both pass.
						critExists2.Add(new Criterion(new Path(SCHET_SLUCH_SANK.siaS_SUM),new ConstOperand(0),CriterionOperator.NotEqual));
						Criteria critExists2OR = new Criteria(ConditionType.Or);
						critExists2OR.Add(new Criterion(new Path(SCHET_SLUCH_SANK.sipMedicalError, MEDICAL_ERROR.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActMEK), new BaseObjectOperand(medicalAct, null)));
						critExists2OR.Add(new Criterion(new Path(SCHET_SLUCH_SANK.sipMedicalError, MEDICAL_ERROR.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActMEE), new BaseObjectOperand(medicalAct, null)));
						critExists2OR.Add(new Criterion(new Path(SCHET_SLUCH_SANK.sipMedicalError, MEDICAL_ERROR.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActEKMP), new BaseObjectOperand(medicalAct, null)));
						critExists2.Add(critExists2OR);

						exists2.Condition = critExists2;
						criteria.Add(exists2);
						//Оставляем только записи с заполненной кассировкой
						criteria.Add(new Criterion(new Path(OMS_SCHET_ZAP.sipMtrSchetOut), new BaseObjectOperand("IES.MTR_SCHET_OUT", null, null), true));
						
						query.Condition = criteria;
						// The result is walked once, and its Count also serves as the denominator
						// of the progress figure.
						QueryResult omsSchetZaps = query.Run();

						//Выгружаем ежемесячные кассы по СМО по году
						Process process0 = new Process("BLANK_PROCESS");
						// process0 is a blank container process that collects the inserts built
						// below and commits them together when process0.Run is called. The inserts
						// are cash accounts, link rows, and whatever CopyZap is given to queue.
						// NeedTransaction makes that commit a single transaction.
						process0.DisableSorting = true;
						process0.DisableMoving = true;
						process0.NeedTransaction = true;
						// This one Apartment is shared by every CopyZap call of this run.
						Apartment apartment = new Apartment();
						//Вытаскиваем текущие и создаем ежемесячные лпу кассы для каждого отдельного Счета
						//Персистим инфу о кассировке
						int rowNumber = 0;
						//Открытые и те, которые могут быть открыты (к ним страхуемся, что она закроется
						Dictionary<Guid, MTR_SCHET_OUT> kassaDict = new Dictionary<Guid, MTR_SCHET_OUT>();
						// kassaDict maps the SchetID of each source outgoing account to the cash
						// account chosen for it, so records that share an outgoing account land in
						// one cash account. For example, three records on the same MtrSchetOut
						// find or create that cash account once and then reuse it twice.
						foreach (OMS_SCHET_ZAP omsSchetZap in omsSchetZaps)
						{
							// Records with no outgoing account are skipped before rowNumber is
							// incremented, so they do not advance the progress figure.
							if(omsSchetZap.MtrSchetOut == null)
								continue;
							//Определяем процент выполнения процесса с помощью номера записи и количества записей.
							process.SetProcesStatus(95 * rowNumber / omsSchetZaps.Count, "Подготовка");
							rowNumber++;
							MTR_SCHET_OUT kassa = null;
							//Проверяем наличие кассы
							MTR_SCHET_OUT kassaWasAdded;
							// SchetID.Value is read without a null test, so each record that
							// reaches here needs an outgoing account that has an identifier.
							if (kassaDict.TryGetValue(omsSchetZap.MtrSchetOut.SchetID.Value, out kassaWasAdded))
							{
								kassa = kassaWasAdded;
							}
							else
							{
								//Если записи есть в БД, то записи новые не нужно создавать, добавляем в них
								//#180819 Не должны присоединять данные, если эти данные связаны с верным счетом
								if(omsSchetZap.MtrSchetOut.CorrectSchets.Count > 0 
									&& !CompanySettingsProcess.GetBoolParamValue("CreateNewMtrSchet"))
								{
									// An existing correction account is reused only when the
									// outgoing account has correction accounts and the company
									// setting CreateNewMtrSchet is off. The first one with
									// SchetKind 2, Status 0 and RealType 0 is taken.
									// FirstOrDefault yields null when none matches, which leads to
									// the creation step below.
									kassa = omsSchetZap.MtrSchetOut.CorrectSchets
										.Cast<MTR_SCHET_OUT>()
										.FirstOrDefault(x => x.SchetKind.Value == 2 
											&& x.Status.Value == 0 
											&& x.RealType.Value == 0);
								}
								// Reached when no correction account was reused, either because
								// none matched or because the setting was on.
								if (kassa == null)
								{
									// The new cash account is built by CreateMtrSchet from the
									// source outgoing account, with arguments 0 and 2, and queued
									// for insert in process0.
									kassa = CreateMtrSchet(omsSchetZap.MtrSchetOut, 0, 2);
									process0.Add(KernelInsertProcess.Create(kassa));
									//Создаем связку
									MTR_SCHET_OUT_LINK kassaLink = MTR_SCHET_OUT_LINK.GetInstance();
									// The link row ties this act, the record's LPU account and the
									// new cash account. Only new cash accounts get a link row, and
									// any one of these rows makes the next run for this act stop
									// at the existence probe.
									kassaLink.MedicalAct = medicalAct;
									kassaLink.MtrSchetLpu = (MTR_SCHET_LPU)omsSchetZap.Schet;
									kassaLink.MtrSchetOut = kassa;
									process0.Add(KernelInsertProcess.Create(kassaLink));
								}
								// The chosen account is stored whether it was reused or created.
								// The correction-account lookup and creation therefore run once
								// per distinct SchetID.
								kassaDict.Add(omsSchetZap.MtrSchetOut.SchetID.Value, kassa);
							}
							// CopyZap receives the shared apartment, the source record, the chosen
							// cash account, process0 and the act.
							MTR_SCHET_ZAP copyZap = CopyZap(apartment, omsSchetZap, kassa, process0, medicalAct);
						}
						// Progress is set to 95 before the single commit of process0. The queued
						// inserts are written there in one transaction.
						process.SetProcesStatus(95, "Сохранение...");
						process0.Run();
						//Перегружаем кассы
						foreach (MTR_SCHET_OUT good in kassaDict.Values)
						{
							// Recalculation runs after the commit, for each cash account in
							// kassaDict, whether reused or new. SchetOuterRecalcRun comes first
							// and SchetOutIDRecalcRun second, both keyed by the cash account's
							// SchetID.
							SchetReestrProcess.SchetOuterRecalcRun(good.SchetID.Value);
							//Пересчитываем СХАОТД счетов
							SchetReestrProcess.SchetOutIDRecalcRun(good.SchetID.Value);
						}
						//Возвращаем процессу ненужное содержимое (IES-735)
						processOutput[process] = medicalAct;
					}
					catch (Exception e)
					{
						// Any failure in the distribution is rethrown as a new Exception that
						// carries the original as InnerException. This includes failures in the
						// lock wait, the queries, the commit and the recalculation. Callers see
						// one message for this branch.
						throw new Exception(@"Ошибка раскассирования по Мед. акту", e);
					}
					finally
					{
						CashLocker.Set(CashLockerKey);
					}
				}
			}
			else if (process.Name == "CreateMtrSchetOutFileProcess" && process.Object is MTR_SCHET_OUT)
			{
				// The file branch fetches the account kind and the name of its stored file, then
				// acts on the CreateSchetOutResult parameter. A missing or non-string value
				// becomes null through the as cast and takes the final else.
				MTR_SCHET_OUT schet = (MTR_SCHET_OUT) process.Object;
				schet.FetchAttributes = new PathsCollection();
				schet.FetchAttributes.Add(SCHET.sichSchetKind);
				schet.FetchAttributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
				schet.Fetch(true, IsolationLevel.Snapshot);
				// The string comparisons below put the literal first, so a null result compares as
				// unequal rather than throwing.
				string result = process.GetParameterValue(@"CreateSchetOutResult") as string;
				// With "Again", the stored file is repacked. Its name without extension plus .XML
				// becomes the entry name in a new FileZip that holds the stored content. The
				// archive bytes are returned under the same base name with .OMS. For a stored name
				// "A1.zip", the entry is "A1.XML" and the dictionary key is "A1.OMS".
				if ("Again" == result)
				{
					SCHET_FILE schet23File = schet.SchetFile;
					//Сейчас выгрузка по умолчанию - свежие файлы, конвертация 
					string fileName = System.IO.Path.GetFileNameWithoutExtension(schet23File.Name.Value);
					FileZip fz = new FileZip();
					fz.Files.Add(new File(fileName + @".XML", RaldaVia.Processes.GetFileContentProcess.Run(schet23File)));
					// Status is set to 1 and written at once by a KernelUpdateProcess. After that,
					// the archive is handed back in processOutput as a name-to-bytes dictionary.
					schet.Status.Value=1;
					KernelUpdateProcess.Create(schet).Run();
					//Кладем xml в любом случае, какой выбран
					Dictionary<String, Byte[]> dict = new Dictionary<string, byte[]>();
					dict.Add(fileName + @".OMS",fz.GetContent());
					processOutput[process] = dict;
				}
				else if ("ReCreateFileWithoutName" == result)
				{
					// Both remaining results only switch NeedTransaction on for the process.
					// Neither writes an output value here.
					process.NeedTransaction = true;
				}
				else
				{
					//Выставляем признак транзакции, иначе будет предупреждение при выгрузке файла
					process.NeedTransaction = true;
				}
			}
			else if (process.Name == "CreateCanCreateCorrectProcess" && process.Object is MTR_SCHET_OUT)
			{
				// The check branch answers through processOutput[process]. It gives true when a
				// corrected account may be built, and false with a message box otherwise. It
				// writes nothing to the database.
				MTR_SCHET_OUT schet = (MTR_SCHET_OUT)process.Object;
				#region Проверка наличия перевыставленных случаев
				//Получим наличие исправленных записей
				Query query = new Query("IES.SCHET_SLUCH");
				query.Top = 1;
				query.IsolationLevel = IsolationLevel.Snapshot;
				Criteria criteria = new Criteria();
				// Cases are tied to the account through their record's Schet reference.
				criteria.Add(new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new BaseObjectOperand(schet, null)));
				Criteria whereCriteria = new Criteria(ConditionType.Or);
				Criteria wCriteria1 = new Criteria();
				wCriteria1.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ConstOperand(null), true));
				wCriteria1.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ChoiceOperand(0, "IES.SCHET_SLUCH", "Corrected"), true));
				whereCriteria.Add(wCriteria1);
				Criteria accomplishedCriteria = new Criteria();
				accomplishedCriteria.Add(new Criterion(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ConstOperand(null), true));
				accomplishedCriteria.Add(new Criterion(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ChoiceOperand(0, "IES.SCHET_SLUCH_ACCOMPLISHED", "Corrected"), true));
				whereCriteria.Add(accomplishedCriteria);
				criteria.Add(whereCriteria);
				query.Condition = criteria;
				QueryResult res = query.Run();
				if (res.Count > 0)
				{
					// When such a case exists, the account is fetched deeply, down to the
					// IsConfirm flag of the MEK, MEE and EKMP acts of each request item. The loops
					// below then read everything from the fetched objects.
					schet.FetchAttributes = new PathsCollection();
					schet.FetchAttributes.Add(new Path(SCHET.sicSchetZaps,SCHET_ZAP.sicSchetSluchs,SCHET_SLUCH.sichCorrected));
					schet.FetchAttributes.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalActMEE,MEDICAL_ACT.siaIsConfirm));
					schet.FetchAttributes.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
					schet.FetchAttributes.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
					schet.FetchAttributes.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected));
					schet.Fetch(true, true, IsolationLevel.Snapshot);
					foreach(SCHET_ZAP schetZap in schet.SchetZaps)
					{
						foreach (SCHET_SLUCH schetSluch in schetZap.SchetSluchs)
						{
							// cnt ends true when the case does not block correction. That happens
							// in three ways: neither Corrected value is non-zero, or the case is
							// corrected and has no request items, or at least one of its request
							// items has a confirmed MEK, MEE or EKMP act. For example, a case with
							// Corrected 3 and two request items whose acts are all unconfirmed
							// leaves cnt false.
							bool cnt = false;
							if ((!schetSluch.Corrected.IsNull && schetSluch.Corrected.Value != 0)
								|| (!schetSluch.SchetSluchAccomplished.Corrected.IsNull && schetSluch.SchetSluchAccomplished.Corrected.Value != 0))
							{
								// A corrected case with no request items passes at once.
								if(schetSluch.SchetSluchAccomplished.MedicalRequestItems.Count > 0)
								{
									foreach (MEDICAL_REQUEST_ITEM medicalRequestItem in schetSluch.SchetSluchAccomplished.MedicalRequestItems)
									{
										// The first confirmed act ends the scan of that case's
										// request items. The null tests come before each IsConfirm
										// read, so missing acts are skipped.
										if((medicalRequestItem.MedicalActMEK != null && medicalRequestItem.MedicalActMEK.IsConfirm.Value)
											||(medicalRequestItem.MedicalActMEE != null && medicalRequestItem.MedicalActMEE.IsConfirm.Value)
											||(medicalRequestItem.MedicalActEKMP != null && medicalRequestItem.MedicalActEKMP.IsConfirm.Value))
										{
											cnt = true;
											break;
										}
									}
								}
								else
								{
									cnt = true;
								}
							}
							else
							{
								cnt = true;
							}
							// The first blocking case ends the whole check with a warning box and
							// false. Later cases and records are not examined.
							if (!cnt)
							{
								ClientUtils.appendMessageBox(processOutput, "Формирование исправленного счета", "Случаи из счета находятся на МЭЭ/ЭКМП, завершите экспертизу, закрыв акт, или удалите отборы",
												 MessageBoxButtons.OK, MessageBoxIcon.Warning);
								processOutput[process] = false;
								return;
							}
						}
					}
					// Reached only when every case of every record of the account passed the test
					// above.
					processOutput[process] = true;
				}
				else
				{
					// No case matched the probe, so the account has nothing corrected. The answer
					// is an error box and false, and the return leaves the method.
					ClientUtils.appendMessageBox(processOutput, "Формирование исправленного счета", "В счете нет исправленных записей!",
													 MessageBoxButtons.OK, MessageBoxIcon.Error);
					processOutput[process] = false;
					return;
				}
				#endregion
			}
			else if (process.Name == "CreateMtrSchetOutCorrectProcess" && process.Object is MTR_SCHET_OUT)
			{
				//Инициируем запрет дополнительного пересчета при сохранении
				MTR_SCHET_OUT schet = (MTR_SCHET_OUT) process.Object;
				// The account's primary key, as a Guid, is the key for SchetBDLocker. The finally
				// block releases it on every exit from the try, including when no corrected
				// records are found.
				Guid id23Schet = (Guid)(schet).PrimaryKey;
				SchetReestrProcessHandler.SchetBDLocker.Wait(id23Schet);
				try
				{
					// The fetch loads the header fields of the account being corrected, including
					// its main account's outer act and its MO's terms and self-MTR flag.
					// CreateMtrSchet builds the correction copy from this object.
					schet.FetchAttributes = new PathsCollection(SCHET.siaVERSION);
					schet.FetchAttributes.Add(new Path(MTR_SCHET.siaC_OKATO1));
					schet.FetchAttributes.Add(new Path(SCHET.siaCODE));
					schet.FetchAttributes.Add(new Path(SCHET.siaCOMENTS));
					schet.FetchAttributes.Add(new Path(SCHET.siaDATA));
					schet.FetchAttributes.Add(new Path(SCHET.siaDSCHET));
					schet.FetchAttributes.Add(new Path(SCHET.siaYEAR));
					schet.FetchAttributes.Add(new Path(SCHET.sichMONTH));
					schet.FetchAttributes.Add(new Path(MTR_SCHET.siaOKATO_OMS));
					schet.FetchAttributes.Add(new Path(SCHET.siaNSCHET));
					schet.FetchAttributes.Add(new Path(SCHET.siaReceivedDate));
					schet.FetchAttributes.Add(new Path(SCHET.siaReceivedTime));
					schet.FetchAttributes.Add(new Path(SCHET.siaSUMMAV));
					schet.FetchAttributes.Add(new Path(SCHET.siaSUMMAP));
					schet.FetchAttributes.Add(new Path(SCHET.siaSANK_MEE));
					schet.FetchAttributes.Add(new Path(SCHET.siaSANK_EKMP));
					schet.FetchAttributes.Add(new Path(SCHET.siaSANK_MEK));
					schet.FetchAttributes.Add(new Path(SCHET.sichSchetKind));
					schet.FetchAttributes.Add(new Path(SCHET.siaSchetMOID));
					schet.FetchAttributes.Add(new Path(SCHET.sipWorker));
					schet.FetchAttributes.Add(new Path(SCHET.sipSchetMain,SCHET.silOuterAct));
					schet.FetchAttributes.Add(new Path(MTR_SCHET_OUT.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
					schet.FetchAttributes.Add(new Path(MTR_SCHET_OUT.sipCODE_MO, F003_MO.siaIsSelfMtr));
					schet.Fetch(true, true, IsolationLevel.Snapshot);


					#region Выгрузки
					//Выгрузим все записи, которые были исправлены


					Query queryZap = new Query("IES.MTR_SCHET_OUT_ZAP");
					// queryZap loads the account's records with their accomplished case, the SMO
					// OKATO values and a tree of cases, services, oncology data, sanctions and
					// errors. The moves and copies below read from this loaded tree.
					queryZap.TempTableMode = true;
					queryZap.IsolationLevel = IsolationLevel.Snapshot;
					PathsCollection returnAttrZap = new PathsCollection();
					queryZap.ReturnAttributes = returnAttrZap;
					// Step.All on the record loads all of its own attributes. The field-by-field
					// copies below read these: FAM, IM, DOCNUM, SNILS, ENP and the rest.
					returnAttrZap.Add(new Path(Step.All));
					returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished));
					// The SMO's own TF_OKATO and its TFOMS's TF_OKATO are loaded with each record.
					returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO));
					returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sipSMO, F002_SMO.siaTF_OKATO));
					//Если счет 2.1 то все признаки
					if (schet.VERSION.Value.StartsWith(@"2"))
					{
						// For a VERSION beginning with "2", the cases hang directly off the
						// record, so the tree is loaded through sicSchetSluchs. Any other version
						// reaches the cases through the record's accomplished case.
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipCorrectedSchetSluchFromAct));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKslps, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicMedicalErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicMedicalExpertiseErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicMedicalRequestSubitems));
						//Добавляем алиас МТР_Сету на икзистанс
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, new StepAs("IES.MTR_SCHET_USL"), Step.All));
						//Принимаем сразу в тех же полях
						//#140046 Нужно иметь возможность делать сравнение с другими признаками
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, Step.All));
						// The accomplished case is loaded under each case too, with its sanction
						// sums, the errors of its request items and its expertise items.
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaS_SUM));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems));
					}
					else
					{
						// Non-"2" versions load the accomplished case's own fields and then the
						// same dependent tree under each of its cases. Those fields are the dates,
						// LPU, Corrected, payment type, sums and sanction totals.
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipLPU));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sichCorrected));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipUSL_OK));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipVIDPOM));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipFOR_POM));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipNPR_MO));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaNPR_DATE));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaP_DISP2));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaKD_Z));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaVNOV_M));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipRSLT));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.sipISHOD));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaOS_SLUCH));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished,SCHET_SLUCH_ACCOMPLISHED.siaVB_P));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaRSLT_D_HIDDEN));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDSP_HIDDEN));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaS_SUM));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSL_ID));
						//Добавляем алиас МТР_Сету на икзистанс
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), Step.All));
						// The MTR_SCHET_SLUCH view of each case brings its link to the corrected
						// case from the act.
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipCorrectedSchetSluchFromAct));
						//#140437 Важно добавлять в айдам данные по КСГ, т. к. происходит изменение данных по КСГ, но не по КТ/Сетаусл (отчислил ошибку с КТ)
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKslps, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, Step.All));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicMedicalErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicMedicalExpertiseErrors));
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicMedicalRequestSubitems));
						//#113030: для выгрузки непосредственно алиаса
						returnAttrZap.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, new StepAs("IES.MTR_SCHET_USL"), Step.All));

					}

					//Фильтруем
					Criteria criteriaZap = new Criteria();
					// Only records of this account are kept, and the correction test is added next
					// to this condition.
					criteriaZap.Add(new Criterion(new Path(SCHET_ZAP.sipSchet), new BaseObjectOperand(schet, null)));
					if (schet.VERSION.Value.StartsWith(@"2"))
					{
						// For "2" versions, a record qualifies when at least one of its cases,
						// seen as MTR_SCHET_SLUCH, has Corrected equal to 1, 3, 4 or 5. Records
						// whose cases have only other values or null are not loaded.
						CriterionChildExists criterionChildExists = new CriterionChildExists();
						criterionChildExists.EntityName = "IES.MTR_SCHET_SLUCH";
						criterionChildExists.Path = new Path(OMS_SCHET_ZAP.sicSchetSluchs);
						Criteria critCorrected = new Criteria(ConditionType.Or);
						critCorrected.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ConstOperand(1)));
						critCorrected.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ConstOperand(3)));
						critCorrected.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ConstOperand(4)));
						critCorrected.Add(new Criterion(new Path(SCHET_SLUCH.sichCorrected), new ConstOperand(5)));
						criterionChildExists.Condition = critCorrected;
						criteriaZap.Add(criterionChildExists);
					}
					else
					{
						// Other versions test Corrected on the record's accomplished case against
						// the same four values.
						Criteria critCorrected = new Criteria(ConditionType.Or);
						critCorrected.Add(new Criterion(new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ConstOperand(1)));
						critCorrected.Add(new Criterion(new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ConstOperand(3)));
						critCorrected.Add(new Criterion(new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ConstOperand(4)));
						critCorrected.Add(new Criterion(new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected), new ConstOperand(5)));
						criteriaZap.Add(critCorrected);
					}

					queryZap.Condition = criteriaZap;
					QueryResult qResultZap = queryZap.Run();
					#endregion
					//Если есть забранные неправильные счета то идем дальше
					if (qResultZap.Count > 0)
					{
						//Сначала создаем правильный и заполняем кассу
						MTR_SCHET_OUT copy = CreateMtrSchet(schet, 0, schet.SchetKind.Value);
						// idsToRecalc collects each account that received cases, and the Contains
						// tests keep each id once. It feeds SchetRecalcProcess after the commit.
						List<Guid> idsToRecalc = new List<Guid>();
						// kassaDict maps an OutSchet key to a held LPU account. The key is built
						// from an OKATO string, year, month, iduslok and MO code, as in the
						// SetZapOKATOProcess branch. With AlwaysCreateHoldedSchet on it starts
						// empty, so each new key gets a fresh held account; otherwise it starts
						// from the open LPU accounts, and keys already present reuse them.
						Dictionary<OutSchet, MTR_SCHET_LPU> kassaDict = new Dictionary<OutSchet, MTR_SCHET_LPU>();
						//Отменяем перезагрузку открытой кассы иначе начинает кассировать непонятно куда
						if (!CompanySettingsProcess.GetBoolParamValue("AlwaysCreateHoldedSchet"))
						{
							kassaDict = DataLoadUtils.GetOpenedLpuDict();
						}
						// omsOuterDict is filled by GetOpenedOutDict(3) the first time a Corrected
						// 4 case needs it. Count 0 is the not-yet-loaded test, so an empty result
						// is requested again on the next such case.
						Dictionary<OutSchet, MTR_SCHET_OUT> omsOuterDict = new Dictionary<OutSchet, MTR_SCHET_OUT>();
						// neutralizeProcess gathers every insert, update and delete of the moves
						// and commits them once, in one transaction, after the loop.
						Process neutralizeProcess = new Process("BLANK_PROCESS");
						neutralizeProcess.DisableSorting = true;
						neutralizeProcess.DisableMoving = true;
						neutralizeProcess.NeedTransaction = true;
						neutralizeProcess.Add(KernelInsertProcess.Create(copy));
						foreach (MTR_SCHET_OUT_ZAP copyZap in qResultZap)
						{
							// omsZap is reset for each source record. A new source record
							// therefore starts another record in copy.
							MTR_SCHET_OUT_ZAP omsZap = null;
							//Выгруженная для заполнения
							MTR_SCHET_OUT schetOut = null;
							// accomplished holds the accomplished case used by the switch,
							// whichever of the two branches below is taken.
							SCHET_SLUCH_ACCOMPLISHED accomplished = null;
							//Перевыставленые заново случаи attention
							if (copyZap.SchetSluchAccomplished != null)
							{
								// A record with an accomplished case is handled as a whole
								// according to that case's Corrected value. A null Corrected, or a
								// value other than 1, 3, 4 or 5, leaves the record where it is.
								accomplished = copyZap.SchetSluchAccomplished;
								if (!accomplished.Corrected.IsNull)
								{
									switch (accomplished.Corrected.Value)
									{
										case 1:
											{
												//Создается новый счет (мтр_шопут) - заполняем заново
												if (omsZap == null)
												{
													// Corrected 1: a new record is created in copy's
													// apartment and filled field by field from the
													// source record's person, document and policy data.
													// DOCTYPE, SMO, W and W_P are re-resolved with
													// GetTheSame only when they are set.
													omsZap = (MTR_SCHET_OUT_ZAP)copy.Apartment.GetInstance("IES.MTR_SCHET_OUT_ZAP", true);
													omsZap.COMENTP.Value = copyZap.COMENTP.Value;
													omsZap.DOCNUM.Value = copyZap.DOCNUM.Value;
													omsZap.DOCSER.Value = copyZap.DOCSER.Value;
													if(copyZap.DOCTYPE != null)
														omsZap.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
													omsZap.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
													omsZap.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
													omsZap.FAM.Value = copyZap.FAM.Value;
													omsZap.FAM_P.Value = copyZap.FAM_P.Value;
													omsZap.IM.Value = copyZap.IM.Value;
													omsZap.IM_P.Value = copyZap.IM_P.Value;
													omsZap.MR.Value = copyZap.MR.Value;
													omsZap.N_ZAP.Value = copyZap.N_ZAP.Value;
													omsZap.NOVOR.Value = copyZap.NOVOR.Value;
													omsZap.NPOLIS.Value = copyZap.NPOLIS.Value;
													omsZap.OKATOG.Value = copyZap.OKATOG.Value;
													omsZap.OKATOP.Value = copyZap.OKATOP.Value;
													omsZap.OT.Value = copyZap.OT.Value;
													omsZap.OT_P.Value = copyZap.OT_P.Value;
													omsZap.SNILS.Value = copyZap.SNILS.Value;
													omsZap.SPOLIS.Value = copyZap.SPOLIS.Value;
													omsZap.ENP.Value = copyZap.ENP.Value;
													omsZap.DOST.Value = copyZap.DOST.Value;
													omsZap.DOST_P.Value = copyZap.DOST_P.Value;
													omsZap.DOCORG.Value = copyZap.DOCORG.Value;
													omsZap.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
													if (!copyZap.VNOV_D.IsNull)
													{
														omsZap.VNOV_D.Value = copyZap.VNOV_D.Value;
													}
													omsZap.ST_OKATO.Value = copyZap.ST_OKATO.Value;
													if (copyZap.SMO != null)
													{
														omsZap.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
													}
													omsZap.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
													if (copyZap.W != null)
														omsZap.W = copyZap.W.GetTheSame<V005_SEX>();
													if (copyZap.W_P != null)
													{
														omsZap.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
													}
													// The new record is attached to copy and queued for
													// insert before the accomplished case and its cases
													// are redirected to it.
													copy.SchetZaps.Add(omsZap);
													neutralizeProcess.Add(KernelInsertProcess.Create(omsZap));
												}
												// The accomplished case is repointed to the new
												// record and to copy, and each of its cases gets the
												// new record as SchetZap. All of these are queued as
												// updates, so the cases move over without being
												// copied.
												accomplished.SchetZap = omsZap.GetTheSame<MTR_SCHET_OUT_ZAP>();
												accomplished.Schet = copy.GetTheSame<MTR_SCHET_OUT>();
												neutralizeProcess.Add(KernelUpdateProcess.Create(accomplished));
												foreach (SCHET_SLUCH omsSluch in accomplished.SchetSluchs)
												{
													SCHET_SLUCH exSluch = omsSluch.GetTheSame<SCHET_SLUCH>();
													exSluch.SchetZap = omsZap.GetTheSame<MTR_SCHET_OUT_ZAP>();
													neutralizeProcess.Add(KernelUpdateProcess.Create(exSluch));
												}
											}
											break;
										case 3:
											{
												//SCHET_LPU
												OMS_SCHET_ZAP schetZap = null;
												SCHET_SLUCH_ACCOMPLISHED schetAccomp = null;
												//У 2.1 массив month не работает....
												OutSchet outSchetDel;
												// Corrected 3 sends the case to a held LPU account.
												// With IsByDateMTRCashering on, the key uses the
												// year and month of DATE_Z_2; otherwise it uses
												// those of the account being corrected. The MO code
												// comes from the accomplished case's LPU. For
												// example, DATE_Z_2 in month 7 of 2021 keys year
												// 2021 and month 7.
												if (CompanySettingsProcess.GetBoolParamValue("IsByDateMTRCashering"))
												{
													outSchetDel = new OutSchet(string.Empty, accomplished.DATE_Z_2.Value.Year, 
														accomplished.DATE_Z_2.Value.Month, 0, accomplished.LPU.MCOD.Value);
												}
												else
												{
													outSchetDel = new OutSchet(string.Empty, schet.YEAR.Value, 
														schet.MONTH.Value, 0, accomplished.LPU.MCOD.Value);
												}
												
												MTR_SCHET_LPU schetOutDel;
												// A missing key creates a held LPU account with
												// IsHold true, Status 0, SchetKind 0, zero SUMMAV
												// and CODE "1". Its insert is queued and it is
												// stored under the key, so later cases with the same
												// key reuse it within this run.
												if (!kassaDict.TryGetValue(outSchetDel, out schetOutDel))
												{
													schetOutDel = (MTR_SCHET_LPU)BaseObject.GetInstance("IES.MTR_SCHET_LPU", true);
													schetOutDel.VERSION.Value = schet.VERSION.Value;
													schetOutDel.YEAR.Value = schet.YEAR.Value;
													schetOutDel.MONTH.Value = schet.MONTH.Value;
													schetOutDel.Status.Value = 0;
													// DATA is the first day of the new account's year
													// and month, and it also sets DSCHET and NSCHET.
													// YEAR 2021 with MONTH 7 gives NSCHET "2107" through
													// the "yyMM" format.
													schetOutDel.DATA.Value = new DateTime(schetOutDel.YEAR.Value, schetOutDel.MONTH.Value, 1);
													schetOutDel.DSCHET.Value = schetOutDel.DATA.Value;
													schetOutDel.NSCHET.Value = schetOutDel.DATA.Value.ToString("yyMM");
													schetOutDel.CODE.Value = "1";
													schetOutDel.SUMMAV.Value = decimal.Zero;
													// The received date and time come from one read of
													// the local configuration's current time, taken once
													// per new account.
													DateTime dt = LocalConfiguration.GetDateTime();
													schetOutDel.ReceivedDate.Value = dt.Date;
													schetOutDel.ReceivedTime.Value = dt;
													schetOutDel.SchetKind.Value = 0;
													// The MO reference is obtained by GetInstance with
													// the F003_MO entity name and the LPU's MCOD value.
													schetOutDel.CODE_MO = (F003_MO)BaseObject.GetInstance("IES.F003_MO", accomplished.LPU.MCOD.Value);
													schetOutDel.IsHold.Value = true;
													// The new held account points at the main account of
													// the account being corrected, resolved with
													// GetTheSame.
													schetOutDel.MtrSchetOut = (MTR_SCHET_OUT)schet.SchetMain.GetTheSame<SCHET>();
													neutralizeProcess.Add(KernelInsertProcess.Create(schetOutDel));
													kassaDict.Add(outSchetDel, schetOutDel);
												}
												// schetZap is declared null just above, so this
												// block runs each time. Each Corrected 3 record gets
												// its own new OMS_SCHET_ZAP in a fresh Apartment,
												// attached to the held account and filled from the
												// source record.
												if (schetZap == null)
												{
													Apartment apart = new Apartment();
													schetZap = (OMS_SCHET_ZAP)apart.GetInstance("IES.OMS_SCHET_ZAP", true);
													schetZap.Schet = schetOutDel.GetTheSame<MTR_SCHET_LPU>();
													schetZap.COMENTP.Value = copyZap.COMENTP.Value;
													schetZap.DOCNUM.Value = copyZap.DOCNUM.Value;
													schetZap.DOCSER.Value = copyZap.DOCSER.Value;
													if(copyZap.DOCTYPE != null)
														schetZap.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
													schetZap.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
													schetZap.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
													schetZap.FAM.Value = copyZap.FAM.Value;
													schetZap.FAM_P.Value = copyZap.FAM_P.Value;
													schetZap.IM.Value = copyZap.IM.Value;
													schetZap.IM_P.Value = copyZap.IM_P.Value;
													schetZap.MR.Value = copyZap.MR.Value;
													schetZap.N_ZAP.Value = copyZap.N_ZAP.Value;
													schetZap.NOVOR.Value = copyZap.NOVOR.Value;
													schetZap.NPOLIS.Value = copyZap.NPOLIS.Value;
													schetZap.OKATOG.Value = copyZap.OKATOG.Value;
													schetZap.OKATOP.Value = copyZap.OKATOP.Value;
													schetZap.OT.Value = copyZap.OT.Value;
													schetZap.OT_P.Value = copyZap.OT_P.Value;
													schetZap.SNILS.Value = copyZap.SNILS.Value;
													schetZap.SPOLIS.Value = copyZap.SPOLIS.Value;
													schetZap.ENP.Value = copyZap.ENP.Value;
													schetZap.DOST.Value = copyZap.DOST.Value;
													schetZap.DOST_P.Value = copyZap.DOST_P.Value;
													schetZap.DOCORG.Value = copyZap.DOCORG.Value;
													schetZap.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
													if (!copyZap.VNOV_D.IsNull)
													{
														schetZap.VNOV_D.Value = copyZap.VNOV_D.Value;
													}
													schetZap.ST_OKATO.Value = copyZap.ST_OKATO.Value;
													if (copyZap.SMO != null)
													{
														schetZap.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
													}
													if(copyZap.VPOLIS != null)
														schetZap.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
													if (copyZap.W != null)
														schetZap.W = copyZap.W.GetTheSame<V005_SEX>();
													if (copyZap.W_P != null)
													{
														schetZap.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
													}
													schetOutDel.SchetZaps.Add(schetZap);
													neutralizeProcess.Add(KernelInsertProcess.Create(schetZap));
												}
												// CopyAccomplished copies the accomplished case into
												// a new apartment and is given neutralizeProcess.
												// The copy is then pointed at the new record and at
												// the held account.
												schetAccomp = CopyAccomplished(new Apartment(), neutralizeProcess, accomplished);
												schetAccomp.SchetZap = schetZap.GetTheSame<OMS_SCHET_ZAP>();
												schetAccomp.Schet = (MTR_SCHET_LPU)schetZap.Schet.GetTheSame<SCHET>();
												// Each case is copied to the held side by
												// CopySluchReverse, and its original is queued for
												// delete, so the case no longer belongs to the
												// outgoing account.
												foreach (
													SCHET_SLUCH omsSluch in accomplished.SchetSluchs)
												{
													CopySluchReverse(neutralizeProcess, schetZap, omsSluch, schetAccomp);
													neutralizeProcess.Add(KernelDeleteProcess.Create(omsSluch));
												}
												// The held account is queued for recalculation once,
												// however many cases reach it.
												if (!idsToRecalc.Contains(schetOutDel.SchetID.Value))
												{
													idsToRecalc.Add(schetOutDel.SchetID.Value);
												}
											}
											break;
										case 4:
											// Corrected 4 moves the whole record to another open
											// outgoing account. GetMtrSchetOut looks that account
											// up using omsOuterDict and kind 3. A true result is
											// followed by queuing an insert of the returned
											// account.
											if(omsOuterDict.Count == 0)
												omsOuterDict = DataLoadUtils.GetOpenedOutDict(3);
											if (DataLoadUtils.GetMtrSchetOut(copyZap, schet, omsOuterDict, 3, out schetOut))
											{
												neutralizeProcess.Add(KernelInsertProcess.Create(schetOut));
											}
											// A null result leaves this record unchanged: continue
											// moves on to the next source record with nothing
											// queued for it.
											if(schetOut == null) continue;
											// The record and its accomplished case are repointed
											// to the found account, the record is added to its
											// SchetZaps, and both updates are queued.
											copyZap.Schet = schetOut.GetTheSame<MTR_SCHET_OUT>();
											accomplished.Schet = schetOut.GetTheSame<MTR_SCHET_OUT>();
											schetOut.SchetZaps.Add(copyZap);
											neutralizeProcess.Add(KernelUpdateProcess.Create(copyZap));
											neutralizeProcess.Add(KernelUpdateProcess.Create(accomplished));
											if (!idsToRecalc.Contains(schetOut.SchetID.Value))
											{
												idsToRecalc.Add(schetOut.SchetID.Value);
											}
											break;
										// Corrected 5 is rejected unless the accomplished case has
										// sanctions and at least one of them has S_SUM above zero.
										// The exception ends the run before neutralizeProcess.Run,
										// so none of the changes queued there are written.
										case 5:
											//Не вырезаем, так как шаблон 3 положили, потом добавится
											if(accomplished.SchetSluchSanks.Count == 0)
												throw new Exception("Ошибка создания исправленного счёта, случай с частичным удержанием не содержит санкций");
											if(!accomplished.SchetSluchSanks.Any(x => ((SCHET_SLUCH_SANK)x).S_SUM.Value > decimal.Zero))
												throw new Exception("Ошибка создания исправленного счёта, у случая с частичным удержанием нет санкции с суммой больше 0");
											//SCHET_LPU
											OMS_SCHET_ZAP schetZap2 = null;
											SCHET_SLUCH_ACCOMPLISHED schetAccomp2 = null;
											//У 2.1 массив month не работает....
											OutSchet outSchetDel2;
											// The held-account part of Corrected 5 builds the key
											// and uses kassaDict exactly as Corrected 3 does. A
											// Corrected 3 case and a Corrected 5 case with the
											// same key therefore share one held account.
											if (CompanySettingsProcess.GetBoolParamValue("IsByDateMTRCashering"))
											{
												outSchetDel2 = new OutSchet(string.Empty, accomplished.DATE_Z_2.Value.Year,
													accomplished.DATE_Z_2.Value.Month, 0, accomplished.LPU.MCOD.Value);
											}
											else
											{
												outSchetDel2 = new OutSchet(string.Empty, schet.YEAR.Value,
													schet.MONTH.Value, 0, accomplished.LPU.MCOD.Value);
											}

											MTR_SCHET_LPU schetOutDel2;
											if (!kassaDict.TryGetValue(outSchetDel2, out schetOutDel2))
											{
												schetOutDel2 = (MTR_SCHET_LPU)BaseObject.GetInstance("IES.MTR_SCHET_LPU", true);
												schetOutDel2.VERSION.Value = schet.VERSION.Value;
												schetOutDel2.YEAR.Value = schet.YEAR.Value;
												schetOutDel2.MONTH.Value = schet.MONTH.Value;
												schetOutDel2.Status.Value = 0;
												schetOutDel2.DATA.Value = new DateTime(schetOutDel2.YEAR.Value, schetOutDel2.MONTH.Value, 1);
												schetOutDel2.DSCHET.Value = schetOutDel2.DATA.Value;
												schetOutDel2.NSCHET.Value = schetOutDel2.DATA.Value.ToString("yyMM");
												schetOutDel2.CODE.Value = "1";
												schetOutDel2.SUMMAV.Value = decimal.Zero;
												DateTime dt = LocalConfiguration.GetDateTime();
												schetOutDel2.ReceivedDate.Value = dt.Date;
												schetOutDel2.ReceivedTime.Value = dt;
												schetOutDel2.SchetKind.Value = 0;
												schetOutDel2.CODE_MO = (F003_MO)BaseObject.GetInstance("IES.F003_MO", accomplished.LPU.MCOD.Value);
												schetOutDel2.IsHold.Value = true;
												schetOutDel2.MtrSchetOut = (MTR_SCHET_OUT)schet.SchetMain.GetTheSame<SCHET>();
												neutralizeProcess.Add(KernelInsertProcess.Create(schetOutDel2));
												kassaDict.Add(outSchetDel2, schetOutDel2);
											}
											if (schetZap2 == null)
											{
												Apartment apart = new Apartment();
												schetZap2 = (OMS_SCHET_ZAP)apart.GetInstance("IES.OMS_SCHET_ZAP", true);
												schetZap2.Schet = schetOutDel2.GetTheSame<MTR_SCHET_LPU>();
												schetZap2.COMENTP.Value = copyZap.COMENTP.Value;
												schetZap2.DOCNUM.Value = copyZap.DOCNUM.Value;
												schetZap2.DOCSER.Value = copyZap.DOCSER.Value;
												if (copyZap.DOCTYPE != null)
													schetZap2.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
												schetZap2.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
												schetZap2.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
												schetZap2.FAM.Value = copyZap.FAM.Value;
												schetZap2.FAM_P.Value = copyZap.FAM_P.Value;
												schetZap2.IM.Value = copyZap.IM.Value;
												schetZap2.IM_P.Value = copyZap.IM_P.Value;
												schetZap2.MR.Value = copyZap.MR.Value;
												schetZap2.N_ZAP.Value = copyZap.N_ZAP.Value;
												schetZap2.NOVOR.Value = copyZap.NOVOR.Value;
												schetZap2.NPOLIS.Value = copyZap.NPOLIS.Value;
												schetZap2.OKATOG.Value = copyZap.OKATOG.Value;
												schetZap2.OKATOP.Value = copyZap.OKATOP.Value;
												schetZap2.OT.Value = copyZap.OT.Value;
												schetZap2.OT_P.Value = copyZap.OT_P.Value;
												schetZap2.SNILS.Value = copyZap.SNILS.Value;
												schetZap2.SPOLIS.Value = copyZap.SPOLIS.Value;
												schetZap2.ENP.Value = copyZap.ENP.Value;
												schetZap2.DOST.Value = copyZap.DOST.Value;
												schetZap2.DOST_P.Value = copyZap.DOST_P.Value;
												schetZap2.DOCORG.Value = copyZap.DOCORG.Value;
												schetZap2.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
												if (!copyZap.VNOV_D.IsNull)
												{
													schetZap2.VNOV_D.Value = copyZap.VNOV_D.Value;
												}
												schetZap2.ST_OKATO.Value = copyZap.ST_OKATO.Value;
												if (copyZap.SMO != null)
												{
													schetZap2.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
												}
												if (copyZap.VPOLIS != null)
													schetZap2.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
												if (copyZap.W != null)
													schetZap2.W = copyZap.W.GetTheSame<V005_SEX>();
												if (copyZap.W_P != null)
												{
													schetZap2.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
												}
												schetOutDel2.SchetZaps.Add(schetZap2);
												neutralizeProcess.Add(KernelInsertProcess.Create(schetZap2));
											}
											// Here CopyAccomplished and CopySluchReverse get true
											// as their last argument, and the original cases are
											// not queued for delete.
											schetAccomp2 = CopyAccomplished(new Apartment(), neutralizeProcess, accomplished,true);
											schetAccomp2.SchetZap = schetZap2.GetTheSame<OMS_SCHET_ZAP>();
											schetAccomp2.Schet = (MTR_SCHET_LPU)schetZap2.Schet.GetTheSame<SCHET>();
											foreach (
												SCHET_SLUCH omsSluch in accomplished.SchetSluchs)
											{
												CopySluchReverse(neutralizeProcess, schetZap2, omsSluch, schetAccomp2,true);
											}
											if (!idsToRecalc.Contains(schetOutDel2.SchetID.Value))
											{
												idsToRecalc.Add(schetOutDel2.SchetID.Value);
											}
											// A new record in copy is then built from the source
											// record as in Corrected 1, and the accomplished case
											// and its cases are redirected to it. A Corrected 5
											// case thus ends up with a copy on the held LPU
											// account and its original on the correction account.
											MTR_SCHET_OUT_ZAP schetZapCopy = (MTR_SCHET_OUT_ZAP)copy.Apartment.GetInstance("IES.MTR_SCHET_OUT_ZAP", true);
											schetZapCopy.COMENTP.Value = copyZap.COMENTP.Value;
											schetZapCopy.DOCNUM.Value = copyZap.DOCNUM.Value;
											schetZapCopy.DOCSER.Value = copyZap.DOCSER.Value;
											if (copyZap.DOCTYPE != null)
												schetZapCopy.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
											schetZapCopy.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
											schetZapCopy.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
											schetZapCopy.FAM.Value = copyZap.FAM.Value;
											schetZapCopy.FAM_P.Value = copyZap.FAM_P.Value;
											schetZapCopy.IM.Value = copyZap.IM.Value;
											schetZapCopy.IM_P.Value = copyZap.IM_P.Value;
											schetZapCopy.MR.Value = copyZap.MR.Value;
											schetZapCopy.N_ZAP.Value = copyZap.N_ZAP.Value;
											schetZapCopy.NOVOR.Value = copyZap.NOVOR.Value;
											schetZapCopy.NPOLIS.Value = copyZap.NPOLIS.Value;
											schetZapCopy.OKATOG.Value = copyZap.OKATOG.Value;
											schetZapCopy.OKATOP.Value = copyZap.OKATOP.Value;
											schetZapCopy.OT.Value = copyZap.OT.Value;
											schetZapCopy.OT_P.Value = copyZap.OT_P.Value;
											schetZapCopy.SNILS.Value = copyZap.SNILS.Value;
											schetZapCopy.SPOLIS.Value = copyZap.SPOLIS.Value;
											schetZapCopy.ENP.Value = copyZap.ENP.Value;
											schetZapCopy.DOST.Value = copyZap.DOST.Value;
											schetZapCopy.DOST_P.Value = copyZap.DOST_P.Value;
											schetZapCopy.DOCORG.Value = copyZap.DOCORG.Value;
											schetZapCopy.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
											if (!copyZap.VNOV_D.IsNull)
											{
												schetZapCopy.VNOV_D.Value = copyZap.VNOV_D.Value;
											}
											schetZapCopy.ST_OKATO.Value = copyZap.ST_OKATO.Value;
											if (copyZap.SMO != null)
											{
												schetZapCopy.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
											}
											schetZapCopy.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
											if (copyZap.W != null)
												schetZapCopy.W = copyZap.W.GetTheSame<V005_SEX>();
											if (copyZap.W_P != null)
											{
												schetZapCopy.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
											}
											copy.SchetZaps.Add(schetZapCopy);
											neutralizeProcess.Add(KernelInsertProcess.Create(schetZapCopy));
											accomplished.SchetZap = schetZapCopy.GetTheSame<MTR_SCHET_OUT_ZAP>();
											accomplished.Schet = copy.GetTheSame<MTR_SCHET_OUT>();
											neutralizeProcess.Add(KernelUpdateProcess.Create(accomplished));
											foreach (
												SCHET_SLUCH omsSluch in accomplished.SchetSluchs)
											{
												SCHET_SLUCH exSluch = omsSluch.GetTheSame<SCHET_SLUCH>();
												exSluch.SchetZap = schetZapCopy.GetTheSame<MTR_SCHET_OUT_ZAP>();
												neutralizeProcess.Add(KernelUpdateProcess.Create(exSluch));
											}
											break;
									}
								}
							}
							//Список перевыставленных учитывая что осталось
							else
							{
								// A record without an accomplished case is handled one case at a
								// time from copyZap.SchetSluchs, each by its own Corrected value.
								// Cases with a null Corrected stay where they are.
								foreach (SCHET_SLUCH sluch in copyZap.SchetSluchs)
								{
									if (!sluch.Corrected.IsNull)
									{
										accomplished = sluch.SchetSluchAccomplished;
										switch (sluch.Corrected.Value)
										{
											case 1:
												{
													//Создается новый счет (мтр_шопут) - заполняем заново
													//Должны вытащить только те, которые перевыставили - корректно перекопируем dbsche
													if (omsZap == null)
													{
														// At case level, the new record in copy is made once
														// per source record and reused for that record's
														// later Corrected 1 cases. Each case is added to it
														// and repointed.
														omsZap = (MTR_SCHET_OUT_ZAP)copy.Apartment.GetInstance("IES.MTR_SCHET_OUT_ZAP", true);
														omsZap.COMENTP.Value = copyZap.COMENTP.Value;
														omsZap.DOCNUM.Value = copyZap.DOCNUM.Value;
														omsZap.DOCSER.Value = copyZap.DOCSER.Value;
														if (copyZap.DOCTYPE != null)
															omsZap.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
														omsZap.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
														omsZap.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
														omsZap.FAM.Value = copyZap.FAM.Value;
														omsZap.FAM_P.Value = copyZap.FAM_P.Value;
														omsZap.IM.Value = copyZap.IM.Value;
														omsZap.IM_P.Value = copyZap.IM_P.Value;
														omsZap.MR.Value = copyZap.MR.Value;
														omsZap.N_ZAP.Value = copyZap.N_ZAP.Value;
														omsZap.NOVOR.Value = copyZap.NOVOR.Value;
														omsZap.NPOLIS.Value = copyZap.NPOLIS.Value;
														omsZap.OKATOG.Value = copyZap.OKATOG.Value;
														omsZap.OKATOP.Value = copyZap.OKATOP.Value;
														omsZap.OT.Value = copyZap.OT.Value;
														omsZap.OT_P.Value = copyZap.OT_P.Value;
														omsZap.SNILS.Value = copyZap.SNILS.Value;
														omsZap.SPOLIS.Value = copyZap.SPOLIS.Value;
														omsZap.ENP.Value = copyZap.ENP.Value;
														omsZap.DOST.Value = copyZap.DOST.Value;
														omsZap.DOST_P.Value = copyZap.DOST_P.Value;
														omsZap.DOCORG.Value = copyZap.DOCORG.Value;
														omsZap.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
														if (!copyZap.VNOV_D.IsNull)
														{
															omsZap.VNOV_D.Value = copyZap.VNOV_D.Value;
														}
														omsZap.ST_OKATO.Value = copyZap.ST_OKATO.Value;
														if (copyZap.SMO != null)
														{
															omsZap.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
														}
														omsZap.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
														if (copyZap.W != null)
															omsZap.W = copyZap.W.GetTheSame<V005_SEX>();
														if (copyZap.W_P != null)
														{
															omsZap.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
														}
														copy.SchetZaps.Add(omsZap);
														neutralizeProcess.Add(KernelInsertProcess.Create(omsZap));
													}
													SCHET_SLUCH exSluch = sluch.GetTheSame<SCHET_SLUCH>();
													omsZap.SchetSluchs.Add(exSluch);
													exSluch.SchetZap = omsZap.GetTheSame<MTR_SCHET_OUT_ZAP>();
													// The accomplished case's Schet becomes copy, and
													// both the case and the accomplished case are queued
													// for update.
													accomplished.Schet = copy.GetTheSame<MTR_SCHET_OUT>();
													neutralizeProcess.Add(KernelUpdateProcess.Create(exSluch));
													neutralizeProcess.Add(KernelUpdateProcess.Create(accomplished));
												}
												break;
											case 3:
												{
													//SCHET_LPU
													OMS_SCHET_ZAP schetZap = null;
													SCHET_SLUCH_ACCOMPLISHED schetAccomp = null;
													//У 2.1 массив month не работает....
													OutSchet outSchetDel;
													// Corrected 3 at case level builds the same key and
													// held account as at record level. Because schetZap
													// is declared inside this case block, each such case
													// gets its own new OMS_SCHET_ZAP on the held
													// account.
													if (CompanySettingsProcess.GetBoolParamValue("IsByDateMTRCashering"))
													{
														outSchetDel = new OutSchet(string.Empty, accomplished.DATE_Z_2.Value.Year,
															accomplished.DATE_Z_2.Value.Month, 0, accomplished.LPU.MCOD.Value);
													}
													else
													{
														outSchetDel = new OutSchet(string.Empty, schet.YEAR.Value,
															schet.MONTH.Value, 0, accomplished.LPU.MCOD.Value);
													}

													MTR_SCHET_LPU schetOutDel;
													if (!kassaDict.TryGetValue(outSchetDel, out schetOutDel))
													{
														schetOutDel = (MTR_SCHET_LPU)BaseObject.GetInstance("IES.MTR_SCHET_LPU", true);
														schetOutDel.VERSION.Value = schet.VERSION.Value;
														schetOutDel.YEAR.Value = schet.YEAR.Value;
														schetOutDel.MONTH.Value = schet.MONTH.Value;
														schetOutDel.Status.Value = 0;
														schetOutDel.DATA.Value = new DateTime(schetOutDel.YEAR.Value, schetOutDel.MONTH.Value, 1);
														schetOutDel.DSCHET.Value = schetOutDel.DATA.Value;
														schetOutDel.NSCHET.Value = schetOutDel.DATA.Value.ToString("yyMM");
														schetOutDel.CODE.Value = "1";
														schetOutDel.SUMMAV.Value = decimal.Zero;
														DateTime dt = LocalConfiguration.GetDateTime();
														schetOutDel.ReceivedDate.Value = dt.Date;
														schetOutDel.ReceivedTime.Value = dt;
														schetOutDel.SchetKind.Value = 0;
														schetOutDel.CODE_MO = (F003_MO)BaseObject.GetInstance("IES.F003_MO", accomplished.LPU.MCOD.Value);
														schetOutDel.IsHold.Value = true;
														schetOutDel.MtrSchetOut = (MTR_SCHET_OUT)schet.SchetMain.GetTheSame<SCHET>();
														neutralizeProcess.Add(KernelInsertProcess.Create(schetOutDel));
														kassaDict.Add(outSchetDel, schetOutDel);
													}
													if (schetZap == null)
													{
														Apartment apart = new Apartment();
														schetZap = (OMS_SCHET_ZAP)apart.GetInstance("IES.OMS_SCHET_ZAP", true);
														schetZap.Schet = schetOutDel.GetTheSame<MTR_SCHET_LPU>();
														schetZap.COMENTP.Value = copyZap.COMENTP.Value;
														schetZap.DOCNUM.Value = copyZap.DOCNUM.Value;
														schetZap.DOCSER.Value = copyZap.DOCSER.Value;
														if (copyZap.DOCTYPE != null)
															schetZap.DOCTYPE = copyZap.DOCTYPE.GetTheSame<F011_DOCUMENT_TYPE>();
														schetZap.SetAttribute(SCHET_ZAP.siaDR, copyZap.GetAttribute(SCHET_ZAP.siaDR));
														schetZap.SetAttribute(SCHET_ZAP.siaDR_P, copyZap.GetAttribute(SCHET_ZAP.siaDR_P));
														schetZap.FAM.Value = copyZap.FAM.Value;
														schetZap.FAM_P.Value = copyZap.FAM_P.Value;
														schetZap.IM.Value = copyZap.IM.Value;
														schetZap.IM_P.Value = copyZap.IM_P.Value;
														schetZap.MR.Value = copyZap.MR.Value;
														schetZap.N_ZAP.Value = copyZap.N_ZAP.Value;
														schetZap.NOVOR.Value = copyZap.NOVOR.Value;
														schetZap.NPOLIS.Value = copyZap.NPOLIS.Value;
														schetZap.OKATOG.Value = copyZap.OKATOG.Value;
														schetZap.OKATOP.Value = copyZap.OKATOP.Value;
														schetZap.OT.Value = copyZap.OT.Value;
														schetZap.OT_P.Value = copyZap.OT_P.Value;
														schetZap.SNILS.Value = copyZap.SNILS.Value;
														schetZap.SPOLIS.Value = copyZap.SPOLIS.Value;
														schetZap.ENP.Value = copyZap.ENP.Value;
														schetZap.DOST.Value = copyZap.DOST.Value;
														schetZap.DOST_P.Value = copyZap.DOST_P.Value;
														schetZap.DOCORG.Value = copyZap.DOCORG.Value;
														schetZap.SetAttribute(SCHET_ZAP.siaDOCDATE, copyZap.GetAttribute(SCHET_ZAP.siaDOCDATE));
														if (!copyZap.VNOV_D.IsNull)
														{
															schetZap.VNOV_D.Value = copyZap.VNOV_D.Value;
														}
														schetZap.ST_OKATO.Value = copyZap.ST_OKATO.Value;
														if (copyZap.SMO != null)
														{
															schetZap.SMO = copyZap.SMO.GetTheSame<F002_SMO>();
														}
														if (copyZap.VPOLIS != null)
															schetZap.VPOLIS = copyZap.VPOLIS.GetTheSame<F008_OMS_TYPE>();
														if (copyZap.W != null)
															schetZap.W = copyZap.W.GetTheSame<V005_SEX>();
														if (copyZap.W_P != null)
														{
															schetZap.W_P = copyZap.W_P.GetTheSame<V005_SEX>();
														}
														schetOutDel.SchetZaps.Add(schetZap);
														neutralizeProcess.Add(KernelInsertProcess.Create(schetZap));
													}
													// For each such case, the accomplished case is
													// copied onto the held account, the case itself is
													// copied by CopySluchReverse, and the original case
													// is queued for delete.
													schetAccomp = CopyAccomplished(new Apartment(), neutralizeProcess, accomplished);
													schetAccomp.Schet = (MTR_SCHET_LPU)schetZap.Schet.GetTheSame<SCHET>();
													CopySluchReverse(neutralizeProcess, schetZap, sluch, schetAccomp);
													neutralizeProcess.Add(KernelDeleteProcess.Create(sluch));
													if (!idsToRecalc.Contains(schetOutDel.SchetID.Value))
													{
														idsToRecalc.Add(schetOutDel.SchetID.Value);
													}
												}
												break;
											case 4:
												// Corrected 4 at case level repoints the whole
												// source record, not just this case, to the found
												// outgoing account. It uses the same lazy loading of
												// omsOuterDict.
												if (omsOuterDict.Count == 0)
													omsOuterDict = DataLoadUtils.GetOpenedOutDict(3);
												//#182808 Перевыставил, удалил. Пробуем повторно создать счет, нужно чтобы после отката счет не создавался, 
												//т.к. счет может повиснуть, когда приходят штраф и перевыставление.
												if (DataLoadUtils.GetMtrSchetOut(copyZap, schet, omsOuterDict, 3, out schetOut))
												{
													neutralizeProcess.Add(KernelInsertProcess.Create(schetOut));
												}
												// continue inside the inner foreach moves to the
												// next case of this record, not to the next record.
												if (schetOut == null) continue;
												copyZap.Schet = schetOut.GetTheSame<MTR_SCHET_OUT>();
												accomplished.Schet = schetOut.GetTheSame<MTR_SCHET_OUT>();
												schetOut.SchetZaps.Add(copyZap);
												neutralizeProcess.Add(KernelUpdateProcess.Create(copyZap));
												neutralizeProcess.Add(KernelUpdateProcess.Create(accomplished));
												if (!idsToRecalc.Contains(schetOut.SchetID.Value))
												{
													idsToRecalc.Add(schetOut.SchetID.Value);
												}
												break;
											case 5:
												// Corrected 5 without an accomplished case throws
												// NotImplementedException. This ends the run before
												// neutralizeProcess is committed.
												throw new NotImplementedException("Для 2.1 счетов не реализовано частичное удержание!");
										}
									}
								}
							}
						}
						//Отмечаем реестры счетов как имеющие пересчитанные реестры
						if (schet.SchetMain.OuterAct != null)
						{
							// When the main account has an outer act, its IsCreatedCorrect flag is
							// set, and the update joins the same transaction as the moves.
							schet.SchetMain.OuterAct.IsCreatedCorrect.Value = true;
							neutralizeProcess.Add(KernelUpdateProcess.Create(schet.SchetMain.OuterAct));
						}
						// One commit writes the copy, the new records, the held accounts, the
						// moves and the deletes together. The recalculations follow only after it
						// returns.
						neutralizeProcess.Run();

						//Если существуют счета, которые могут быть в связи со старым отбором реестрами, пересчитаем их статус
						foreach (Guid guid in idsToRecalc)
							SchetRecalcProcess.Run(guid, process.Name);
						//Если хоть что-то скопировалось, сохраняем выгружаем правильный счет и перебиваем кассы
						if(copy.SchetZaps.Count > 0)
						{
							// A copy that received records is saved and recalculated. An empty
							// one, already inserted by the commit, is removed with DeleteProcess.
							SaveProcess.Run(copy);
							SchetRecalcProcess.Run(copy.SchetID.Value, process.Name);
						}
						else
						{
							DeleteProcess.Run(copy);
						}

						//Очищаем пустые счета (ошибка: перевыставил все случай без связи с актом) -
						Query queryZap1 = new Query("IES.SCHET_ZAP");
						// After the moves, some records of the corrected account may have no cases
						// left. This query finds them and hands them to processZap for delete.
						queryZap1.ReturnAttributes = new PathsCollection();
						queryZap1.TempTableMode = true;
						Criteria criteria1 = new Criteria();
						CriterionChildExists childExists = new CriterionChildExists();
						// Not = true turns the child-exists test into "has no SCHET_SLUCH child".
						childExists.Not = true;
						childExists.Path = new Path(SCHET_ZAP.sicSchetSluchs);
						childExists.EntityName = "IES.SCHET_SLUCH";
						criteria1.Add(childExists);
						criteria1.Add(new Criterion(new Path(SCHET_ZAP.sipSchet), new BaseObjectOperand(schet, null)));
						queryZap1.Condition = criteria1;
						queryZap1.IsolationLevel = IsolationLevel.Snapshot;
						QueryResult qrZapZero = queryZap1.Run();
						Process processZap = new Process("BLANK_PROCESS");
						processZap.DisableSorting = true;
						processZap.DisableMoving = true;
						processZap.NeedTransaction = true;
						foreach (var o in qrZapZero)
						{
							SCHET_ZAP schetZap = (SCHET_ZAP) o;
							processZap.Add(KernelDeleteProcess.Create(schetZap));
						}
						// processZap deletes the empty records in its own transaction, separate
						// from the earlier commit. It runs even when nothing was found.
						processZap.Run();
						//Если не осталось Заданий на формирование или связанных с ними МЭЭ/ЭКМП счетов/реестров/файлов 2.2 - удаляем верный счет
						Query cOmsSchetZ = new Query("IES.SCHET_ZAP");
						// Two probes with Top = 1 follow: any remaining record of the account, and
						// any MEDICAL_EXPERTISE_SCHET pointing at it. With neither present the
						// account itself is deleted. Otherwise it stays, the lock is released
						// early and its outer recalculation runs.
						cOmsSchetZ.Top = 1;
						Query queryJob = cOmsSchetZ;
						Criteria jobCriteria = new Criteria();
						jobCriteria.Add(new Criterion(new Path(SCHET_ZAP.sipSchet), new BaseObjectOperand(schet, null)));
						queryJob.Condition = jobCriteria;
						queryJob.IsolationLevel = IsolationLevel.Snapshot;
						Query cEx1 = new Query("IES.MEDICAL_EXPERTISE_SCHET");
						cEx1.Top = 1;
						Query queryEx1 = cEx1;
						Criteria exCriteria1 = new Criteria();
						exCriteria1.Add(new Criterion(new Path(MEDICAL_EXPERTISE_SCHET.sipSchet), new BaseObjectOperand(schet, null)));
						queryEx1.Condition = exCriteria1;
						queryEx1.IsolationLevel = IsolationLevel.Snapshot;
						if (queryJob.Run().Count == 0 && queryEx1.Run().Count == 0)
						{
							DeleteProcess.Run(schet);
						}
						else
						{
							//Если пересчитаем кассы, для него необходимо снять ожидание... IES-658
							SchetReestrProcessHandler.SchetBDLocker.Set(id23Schet);
							//Для удкаляемых счетов не пересчитываем
							SchetReestrProcess.SchetOuterRecalcRun(schet.SchetID.Value);
						}
					}
				}
				finally
				{
					// This Set also runs after the early release on the recalculation path. It is
					// the only release when the account is deleted, when nothing corrected was
					// found, or when an exception leaves the try.
					SchetReestrProcessHandler.SchetBDLocker.Set(id23Schet);
				}
			}
			else if (process.Object is SCHET_ZAP && process.Name == "SetZapOKATOProcess")
			{
				// SetZapOKATOProcess moves one account record to the open outgoing account that
				// matches the OKATO parameter and the record's period, creating that account when
				// none matches. The open accounts are loaded with GetOpenedOutDict(0) first.
				Dictionary<OutSchet, MTR_SCHET_OUT> schetDict = DataLoadUtils.GetOpenedOutDict(0);
				// The OKATO value is cast directly to string, so a value of another type throws
				// InvalidCastException.
				string okato = (string)process.GetParameterValue("OKATO");
				OMS_SCHET_ZAP zap = (OMS_SCHET_ZAP)process.Object;
				zap.FetchAttributes = new PathsCollection();
				// The record is fetched with its full case tree, the accomplished case and
				// sanctions, the SMO OKATO values, and the LPU account's MO terms and self-MTR
				// flag. Its current outgoing record and that record's account are fetched too.
				// CopyZap below receives this fetched record.
				zap.FetchAttributes.Add(new Path(Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, new StepAll()));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKslps, new StepAll()));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, new StepAll()));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, new StepAs("IES.OMS_SCHET_SLUCH"),Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, new StepAs("IES.OMS_SCHET_USL"), Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSMO, F002_SMO.siaTF_OKATO));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchDss, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchConss, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUslNaprs, Step.All));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipVPOLIS,F008_OMS_TYPE.siaIDDOC));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, SCHET.siaYEAR));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, SCHET.sichMONTH));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, SCHET.siaVERSION));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipDISP));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaIsSelfMtr));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipUSL_OK, V006_MEDICAL_TERMS.siaIDUMP));
				zap.FetchAttributes.Add(new Path(OMS_SCHET_ZAP.silMtrSchetOutZap, SCHET_ZAP.sipSchet));
				zap.Fetch(false, IsolationLevel.Snapshot);
				//#143009
				Guid oldSchetId = Guid.Empty;
				// oldSchetId keeps the outgoing account the record sat on before the move, so that
				// account can be recalculated afterwards. Guid.Empty means there was none.
				if (zap.MtrSchetOutZap != null)
				{
					oldSchetId = (Guid) zap.MtrSchetOutZap.Schet.PrimaryKey;
				}
				// iduslok and codemo complete the lookup key. Both stay at 0 and empty unless the
				// MO is self-MTR, which sets codemo, or a case's USL_OK IDUMP equals the MO's V006
				// IDUMP, which sets both.
				int iduslok = 0;
				string codemo = string.Empty;
				// The record's account is cast to MTR_SCHET_LPU, so this branch needs records that
				// sit on LPU accounts.
				MTR_SCHET_LPU lpuSchet = (MTR_SCHET_LPU)zap.Schet;
				//При вызове из виджета блокированные услуги доступны только если лпу самостоятельный (Иначе КСГ затрабатывает)
				if (!lpuSchet.CODE_MO.IsSelfMtr.IsNull && lpuSchet.CODE_MO.IsSelfMtr.Value)
				{
					codemo = lpuSchet.CODE_MO.MCOD.Value;
				}
				// Every case is checked against the one fixed MO IDUMP, so all matches give the
				// same values. Example: an MO IDUMP of 2 with cases of IDUMP 1 and 2 gives iduslok
				// 2 and codemo set to the MCOD.
				if (lpuSchet.CODE_MO.V006MedicalTerms != null)
				{
					foreach (SCHET_SLUCH sluch in zap.SchetSluchs)
					{
						if (sluch.USL_OK.IDUMP.Value == lpuSchet.CODE_MO.V006MedicalTerms.IDUMP.Value)
						{
							//Для режима блокированных услуг - подставляет режим, который затрабатывает + подставляем для этого случая ЛПУ
							iduslok = sluch.USL_OK.IDUMP.Value;
							codemo = lpuSchet.CODE_MO.MCOD.Value;
						}
					}
				}
				// default10, the first entry of the current company settings, supplies C_OKATO1
				// when a new account is created below.
				COMPANY_SETTINGS default10 = CompanySettingsHolder.CurrentHolder.GetValues().First();
				OutSchet outSchetTemplate;
				// With IsByDateMTRCashering on and an accomplished case present, the key uses the
				// year and month of DATE_Z_2. Otherwise it uses the record's account year and
				// month.
				if (CompanySettingsProcess.GetBoolParamValue("IsByDateMTRCashering") && zap.SchetSluchAccomplished != null)
				{
					outSchetTemplate = new OutSchet(okato, zap.SchetSluchAccomplished.DATE_Z_2.Value.Year,
						zap.SchetSluchAccomplished.DATE_Z_2.Value.Month, iduslok,
						codemo);
				}
				else
				{
					outSchetTemplate = new OutSchet(okato, zap.Schet.YEAR.Value, zap.Schet.MONTH.Value, iduslok,
						codemo);
				}
				
				MTR_SCHET_OUT schetOut;
				// When no open account matches the key, a new MTR_SCHET_OUT is created in the
				// record's apartment. It gets the given OKATO, Status 0, SchetKind 0, RealType 0,
				// zero SUMMAV and a number from GenerateNumberProceses.
				if (!schetDict.TryGetValue(outSchetTemplate, out schetOut))
				{
					schetOut = (MTR_SCHET_OUT)zap.Apartment.GetInstance("IES.MTR_SCHET_OUT", true);
					schetOut.OKATO_OMS.Value = okato;
					// C_OKATO1 is the TFOMS OKATO of default10. Without it, the value is the first
					// two characters of the default region code followed by "000": region code
					// "12345" gives "12000", and no default region gives "000".
					if (default10 != null)
					{
						schetOut.C_OKATO1.Value = default10.Company.Tfoms.TF_OKATO.Value;
					}
					else
					{
						schetOut.C_OKATO1.Value = string.Format("{0}{1}", LocalConfiguration.DefaultRegion == null ? String.Empty : LocalConfiguration.DefaultRegion.Code.Value.Substring(0, 2), "000");
					}
					schetOut.VERSION.Value = zap.Schet.VERSION.Value;
					DateTime now = LocalConfiguration.GetDateTime();
					schetOut.YEAR.Value = zap.Schet.YEAR.Value;
					schetOut.MONTH.Value = zap.Schet.MONTH.Value;
					schetOut.Status.Value = 0;
					// DATA and DSCHET are the first day of the record's account year and month.
					schetOut.DATA.Value = new DateTime(schetOut.YEAR.Value, schetOut.MONTH.Value, 1);
					schetOut.DSCHET.Value = schetOut.DATA.Value;
					// CODE comes from the numbering process for the SchetNumber attribute of
					// MTR_SCHET_OUT, converted to a string.
					schetOut.CODE.Value = GenerateNumberProceses.Run("IES.MTR_SCHET_OUT", "SchetNumber").ToString();
					schetOut.SUMMAV.Value = decimal.Zero;
					schetOut.ReceivedDate.Value = now.Date;
					schetOut.ReceivedTime.Value = now;
					// CODE_MO is set only when codemo was filled, by the self-MTR flag or by an
					// IDUMP match.
					if(!string.IsNullOrEmpty(codemo))
						schetOut.CODE_MO = (F003_MO)BaseObject.GetInstance("IES.F003_MO", codemo);
					schetOut.SchetKind.Value = 0;
					schetOut.RealType.Value = 0;
					// Save writes the new account at once, outside any batch, before the record is
					// moved to it.
					schetOut.Save();
				}
				// A record that already has an outgoing record has that record repointed to the
				// target account with one update.
				if (zap.MtrSchetOutZap != null)
				{
					zap.MtrSchetOutZap.Schet = schetOut;
					KernelUpdateProcess.Create(zap.MtrSchetOutZap).Run();
				}
				else
				{
					// Otherwise CopyZap builds the outgoing record in a fresh apartment inside
					// process2, which commits it in one transaction.
					Process process2 = new Process("BLANK_PROCESS");
					process2.DisableSorting = true;
					process2.DisableMoving = true;
					process2.NeedTransaction = true;
					MTR_SCHET_ZAP schetZap = CopyZap(new Apartment(), zap, schetOut, process2);
					process2.Run();
				}

				//Если существует старый счет, пересчитаем его (если новый счет - нулевой, его подсчитает ядро)
				if (!oldSchetId.Equals(Guid.Empty))
				{
					// The previous account is recalculated first, when there was one, and then the
					// target account. Both calls pass this process name.
					SchetRecalcProcess.Run(oldSchetId, process.Name);	
				}

				SchetRecalcProcess.Run(schetOut.SchetID.Value, process.Name);
			}
		}
	}
}
