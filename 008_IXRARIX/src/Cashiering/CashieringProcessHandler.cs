/*
 * Splits one incoming OMS_SCHET account into new per-insurer accounts for three process types,
 * each handled by its own branch of Execute. Each branch loads the account's ZAPs with their SMO,
 * cases and act items, then walks the ZAPs and groups them by SMO code. The first ZAP seen for a
 * code creates that code's account through CreateSchet, and the later branches also create an act
 * for it with CreateSchetAct. ZAPs are then moved onto that account directly or through
 * AttachZapToSchet. Every created or changed object is added to a BLANK_PROCESS report process,
 * which is published, and then follow-up billing or price processes run.
 */
using System;
using System.Collections.Generic;
using FOMS;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.SDProcessing.Common;
using RaldaVia.Reporting.Base;
using FOMS.Export;
using GEst.CoreLibrary.Document;
using GEst.DataAccess;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Common.Logging;
using GEst.Daf;
using GEst.BusinessLogic.Transactional;
using GEst.Application;
using RaldaVia.Common.Helper;
using RaldaVia.Entities;
using FIOS;

namespace Cashiering
{
	/// <summary>
	/// Обработчик обыного процесса раскасировки
	/// </summary>
	internal class CashieringProcessHandler : ProcessCore.ProcessHandlerBase
	{
		private static readonly HandlerKey log = new HandlerKey("IES", "CashieringProcessHandler");

		private readonly ActivityTracker<string> activityTracker = new ActivityTracker<string>();

		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			// All three process types are registered against the same entity type, so Execute
			// tells them apart only by ProcessTypeName.
			return new List<ProcessModel.ProcessDescriptor> { new ProcessModel.ProcessDescriptor("CasheringBySMO", "IES.OMS_SCHET"),
				new ProcessModel.ProcessDescriptor("EconomistCashiering", "IES.OMS_SCHET"),
				new ProcessModel.ProcessDescriptor("FullTFOMSCashiering", "IES.OMS_SCHET"),
			};
		}
		/// <summary>
		/// Обработчик процесса
		/// </summary>
		public override void Execute(Process process, ProcessOutput output)
		{

			// The three ifs are independent, so a process whose type matches none of them, or
			// whose ProcessingObject is not an OMS_SCHET, returns without doing anything.
			if (process.ProcessTypeName == "EconomistCashiering")
				if (process.ProcessingObject is OMS_SCHET schet)
				{
					try
					{
						// Begin is paired with End in the finally block, so the tracker entry is
						// closed even when the branch throws.
						activityTracker.Begin("EconomistCashiering");
						//Загружаем счет
						var exp = new AttributeList();
						exp.Add(ExpressionRoot.PathSegment.AllAttributes);
						// These paths decide what the snapshot reload at the Reload call fetches:
						// the ZAPs with their SMO's active flag, the cases with payment and act
						// items, and the account's file, sum, act and close info, all read by the
						// loop below.
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
						exp.Add(SCHET.silSchetFile);
						exp.Add(SCHET.silSchetSum);
						exp.Add(SCHET.silSchetAct);
						exp.Add(SCHET.silReestrCloseInfo);
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
						schet.LoadAttributes(exp);
						schet.Reload(isClosed: true, removeEmptyDependencyCollections: true, System.Data.IsolationLevel.Snapshot);

						//Подчищаем процесс
						var repProc = new Process("BLANK_PROCESS");
						// repProc only collects objects through AddInternalObject until
						// PublishByProcessId is called below.
						ProcessHelper.OpenProcess(repProc, true);

						//Словарь страховых компаний 
						var dictSK = new Dictionary<string, OMS_SCHET>();

						//Раскасировываем
						foreach (OMS_SCHET_ZAP item in schet.OMS_SCHET_ZAPs)
						{
							// Deleted ZAPs are skipped in this branch and stay on the source
							// account.
							if (item.siaOMS_Z_DEL)
								continue;
							var smo = item.sipSMO;
							// ZAPs with no SMO, or with a null or false active flag, are not
							// moved.
							if (smo == null || ValueHelper.IsNull(smo.siaIsActive) || !smo.siaIsActive)
								continue;
							//Ищем счет

							OMS_SCHET sk;
							// The dictionary keeps one new account per SMO code, so a second ZAP
							// with the same code reuses it; for example, codes 1, 2 and 1 give two
							// accounts.
							if (!dictSK.TryGetValue(smo.siaSMOCOD, out sk))
							{
								//Создаем новый счет
								sk = (OMS_SCHET)CreateSchet(schet, smo, "IES.OMS_SCHET");
								dictSK.Add(smo.siaSMOCOD, sk);

								//Доб. страховую в отчет
								repProc.AddInternalObject(sk.sup);
							}

							//Добавляем ЗАП со счетом в реестр
							item.sipSchet = sk;

							//Доб. ЗАП в отчет
							repProc.AddInternalObject(item.sup);
						}

						//Добавляем в отчет.
						if (schet.sipREQUEST_TYPE_0 != null)
							repProc.AddInternalObject(schet.sipREQUEST_TYPE_0.sup);
						// Request references are added only when present, so a null reference does
						// not add a null object to the report.
						if (schet.sipREQUEST_TYPE_1 != null)
							repProc.AddInternalObject(schet.sipREQUEST_TYPE_1.sup);

						//Сбрасываем состояние счета
						schet.ProcessingState.Value = 0;
						//Доб. в отчет
						repProc.AddInternalObject(schet.sup);

						#region Отчет

						// Publishing happens before SaveChanges, so the report process carries the
						// state set just above, including the reset ProcessingState.
						repProc.PublishByProcessId();

						#endregion

						// Of the three branches, only this one calls SaveChanges on the source
						// account.
						schet.SaveChanges();

						//Развязка(если счет умный вернем страховую)
						foreach (var akt in dictSK)
							IXRARIX.BusinessObjectsAccess.BillingManager.AfterCompleteCashiering(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(akt.Value)));
					}
					catch (Exception ex)
					{
						// The original exception is logged with its full message and then
						// rethrown, so the caller still sees the failure.
						ErrorLog.Write(ex.GetFullMessage(), "Ошибка раскасировки по СМО:", LogLevel.Error);
						throw ex;
					}
					finally
					{
						// The key must match the one passed to Begin.
						activityTracker.End("EconomistCashiering");
					}
				}

			// Unlike the economist branch, deleted ZAPs are not skipped here, and each new account
			// gets its own act.
			if (process.ProcessTypeName == "CasheringBySMO")
				if (process.ProcessingObject is OMS_SCHET schet)
				{
					try
					{
						activityTracker.Begin("CasheringBySMO");
						//Загружаем счет
						var exp = new AttributeList();
						exp.Add(ExpressionRoot.PathSegment.AllAttributes);
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
						exp.Add(SCHET.silSchetFile);
						exp.Add(SCHET.silSchetSum);
						exp.Add(SCHET.silSchetAct);
						exp.Add(SCHET.silReestrCloseInfo);
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
						// Beyond the economist paths, this loads the accomplished case, its act
						// items and its account, all of which AttachZapToSchet rewrites.
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, new AccomplishedFilter()));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, new AccomplishedFilter()));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchet));
						schet.LoadAttributes(exp);
						schet.Reload(isClosed: true, removeEmptyDependencyCollections: true, System.Data.IsolationLevel.Snapshot);

						//Подчищаем процесс
						var repProc = new Process("BLANK_PROCESS");
						// Same report-collecting role as in the economist branch.
						ProcessHelper.OpenProcess(repProc, true);

						//Словарь страховых компаний 
						var dictSK = new Dictionary<string, OMS_SCHET>();

						//Раскасировываем
						foreach (OMS_SCHET_ZAP item in schet.OMS_SCHET_ZAPs)
						{
							var smo = item.sipSMO;
							if (smo == null || ValueHelper.IsNull(smo.siaIsActive) || !smo.siaIsActive)
								continue;

							//Ищем счет
							OMS_SCHET skAct;
							if (!dictSK.TryGetValue(smo.siaSMOCOD, out skAct))
							{
								//Создаем новый счет
								skAct = (OMS_SCHET)CreateSchet(schet, smo, "IES.OMS_SCHET");
								// The back reference ties each per-SMO account to the source
								// account it was split from.
								skAct.sipAccomplishSchet = schet;
								dictSK.Add(smo.siaSMOCOD, skAct); 

								//Доб. страховую в отчет
								repProc.AddInternalObject(skAct.sup);

								//Создаем реестр актов
								var actReestr = CreateSchetAct(skAct);
								// The act is set on the account before any ZAP is attached,
								// because AttachZapToSchet reads schet.sipSchetAct when it relinks
								// act items.
								skAct.sipSchetAct = actReestr;
								repProc.AddInternalObject(actReestr.sup);
							}

							// Passing true moves the accomplished case's act items onto the new
							// account's act.
							AttachZapToSchet(item, skAct, repProc, true);//true - говорит про то, что надо связать ЗАП_АКТа с ЗАПом
						}

						#region Отчет

						// Published before the AfterCompleteCashiering calls, which run for each
						// new account and then for the source account.
						repProc.PublishByProcessId();

						#endregion

						//Развязка(если счет умный вернем страховую)
						foreach (var akt in dictSK)
						{
							//Таблица ОМС_АКТ - все, что до этого строили			
							IXRARIX.BusinessObjectsAccess.BillingManager.AfterCompleteCashiering(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(akt.Value)));
						}
						//ВАЖНО В АКТ_МЭК ИДЕТ ПОИСК ФАЙЛА !!!
						IXRARIX.BusinessObjectsAccess.BillingManager.AfterCompleteCashiering(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(schet)));
					}
					catch (Exception ex)
					{
						// Logged and rethrown as in the economist branch.
						ErrorLog.Write(ex.GetFullMessage(), "Ошибка раскасировки по СМО:", LogLevel.Error);
						throw ex;
					}
					finally
					{
						// Closes the tracker entry opened for this process type.
						activityTracker.End("CasheringBySMO");
					}
				}

			// Unlike the other two branches, this one can also route ZAPs to a single
			// MTR_SCHET_LPU account and ends with price calculation.
			if (process.ProcessTypeName == "FullTFOMSCashiering")
				if (process.ProcessingObject is OMS_SCHET schet)
				{
					try
					{
						// The WithErrors parameter is unboxed directly to bool, so it must be
						// present on the process as a boolean.
						activityTracker.Begin("FullTFOMSCashiering");
						//Параметры загрузки
						bool withErrors = (bool)process.GetParameter("WithErrors");

						//Загружаем счет
						var exp = new AttributeList();
						exp.Add(ExpressionRoot.PathSegment.AllAttributes);
						exp.Add(SCHET.silSchetAct);
						// Beyond the other branches, this loads the ZAP's SMO_OK flag, OKATO
						// fields and last insurance affiliation with its SMO, because the loop
						// below prefers that affiliation's SMO.
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaSMO_OK));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.siaST_OKATO));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.siaOKATOG));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipLastInsuranceAffilatiion, INSURANCE_AFFILATIION.sipSMO, F002_SMO.siaIsActive));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
						exp.UsePathFilter(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchet));
						schet.LoadAttributes(exp);
						schet.Reload(isClosed: true, removeEmptyDependencyCollections: true, System.Data.IsolationLevel.Snapshot); 

						//Подчищаем процесс
						var repProc = new Process("BLANK_PROCESS");
						// Report and batch mode are switched on only in this branch.
						ProcessHelper.OpenProcess(repProc, true);
						ProcessHelper.SetReportMode(repProc, true);
						ProcessHelper.SetBatchMode(repProc, true);

						//Словарь страховых компаний 
						var dictSK = new Dictionary<string, OMS_SCHET>();

						//Договор с ТФОМС
						MTR_SCHET_LPU mtrFomsProd = null;

						// Takes the first company settings entry; its TFOMS MTR number is compared
						// with each ZAP's siaF_P below.
						var ckin = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
						//Раскасировываем	
						foreach (OMS_SCHET_ZAP item in schet.OMS_SCHET_ZAPs)
						{
							// With WithErrors set, deleted ZAPs are kept and go through the same
							// routing as the rest.
							if (!withErrors && item.siaOMS_Z_DEL)
								continue;

							//Определяем кому относится ЗАП
							F002_SMO smo = item.sipLastInsuranceAffilatiion != null && item.sipLastInsuranceAffilatiion.sipSMO != null ? item.sipLastInsuranceAffilatiion.sipSMO : item.sipSMO;

							//Отфильтруем если удалено СМО(включено ли в реестр)
							if (smo != null && smo.siaIsActive)
							{
								//Ищем счет
								OMS_SCHET skProd;
								// ZAPs whose chosen SMO is active are grouped by SMO code, and
								// each code's account gets status 1, a back reference to the
								// source and its own act.
								if (!dictSK.TryGetValue(smo.siaSMOCOD, out skProd))
								{
									//Создаем новый счет
									skProd = (OMS_SCHET)CreateSchet(schet, smo, "IES.OMS_SCHET");
									dictSK.Add(smo.siaSMOCOD, skProd);

									//Доб. страховую в отчет
									repProc.AddInternalObject(skProd.sup);

									skProd.sipAccomplishSchet = schet;

									//Устанавливаем статус
									skProd.Status.Value = 1;

									//Создаем акт
									var actReestr = CreateSchetAct(skProd);
									skProd.sipSchetAct = actReestr;
									repProc.AddInternalObject(actReestr.sup);
								}

								//Добавляем ЗАП со счетом в реестр
								AttachZapToSchet(item, skProd, repProc, withErrors);
							}
							//Отфильтруем если не удалено, но страховая смо в активном состоянии, будет не активной, а удаленной - игнорируем
							else if (withErrors || (smo != null && !smo.siaIsActive) ||
								(smo == null && !ValueHelper.IsNull(item.siaF_P) &&
								ckin.sipFOMS != null &&
								ckin.sipFOMS.sipMTR_FOMS != null &&
								!ValueHelper.IsNull(ckin.sipFOMS.sipMTR_FOMS.siaNUM) &&
								string.Equals(ckin.sipFOMS.sipMTR_FOMS.siaNUM, item.siaF_P)))
							{
								//Ищем счет
								if (mtrFomsProd == null)
								{
									//Создаем договор со счетом
									mtrFomsProd = (MTR_SCHET_LPU)CreateSchet(schet, null, "IES.MTR_SCHET_LPU");
									//Доб. ТФОМС в отчет
									repProc.AddInternalObject(mtrFomsProd.sup);

									// Every ZAP that reaches the else branch shares one
									// MTR_SCHET_LPU with status 8. These are all non-active-SMO
									// ZAPs when WithErrors is set, ZAPs whose SMO is inactive, and
									// ZAPs with no SMO whose siaF_P equals the company's TFOMS MTR
									// siaNUM. Any other ZAP is not reassigned.
									mtrFomsProd.sipAccomplishSchet = schet;

									//Устанавливаем статус
									mtrFomsProd.Status.Value = 8;

									//Создаем акт
									var actReestr = CreateSchetAct(mtrFomsProd);
									mtrFomsProd.sipSchetAct = actReestr;
									repProc.AddInternalObject(actReestr.sup);
								}

								//Добавляем ЗАП со счетом в реестр
								AttachZapToSchet(item, mtrFomsProd, repProc, withErrors);
							}
						}

						#region Отчет
						// The report is published before any price process is built.
						repProc.PublishByProcessId();
						#endregion

						//Запускаем расчет стоимости к счету
						var priceProcI = ProcessHelper.CreatePriceProcess(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(schet)), null);

						//Если оо что то добавили к счету, то добавляем еще и процесс расчета цены	
						if (mtrFomsProd != null)
							priceProcI.AddInternalObject(ProcessHelper.CreatePriceProcess(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(mtrFomsProd)), null));

						//Считаем цену
						foreach (var item in dictSK)
							priceProcI.AddInternalObject(ProcessHelper.CreatePriceProcess(IXRARIX.BusinessObjectsAccess.BillingManager.GetBillingActFromSchet(BillingManager.GetActFromBilling(item.Value)), null));

						// The source account's price process is the root, and the MTR account and
						// each per-SMO account get nested price processes. For example, two SMOs
						// plus MTR give one root with three children.
						priceProcI.PublishByProcessId();

						//Расчет счета
						PrcSchet.Prc_MR_Cashiering(output, process, mtrFomsProd);
					}
					catch (Exception ex)
					{
						ErrorLog.Write(ex.GetFullMessage(), "Ошибка полной раскасировки:", LogLevel.Error);
						throw new Exception("Ошибка полной раскасировки =>", ex);
					}
					finally
					{
						activityTracker.End("FullTFOMSCashiering");
					}
				}
		}

		/// <summary>
		/// Создает новый счет по образцу исходного
		/// </summary>
		private static SCHET CreateSchet(OMS_SCHET source, F002_SMO smo, string typeName)
		{
			// The object is cast to OMS_SCHET, so both type names used by Execute, including
			// IES.MTR_SCHET_LPU, must yield OMS_SCHET instances; it is created in the source's
			// context.
			var newSchet = (OMS_SCHET)source.Context.CreateObject(typeName, true);

			//Копируем реквизиты исходного счета
			foreach (var attribute in new ExpressionCore.PathSegment[] { SCHET.siaCODE, SCHET.siaCOMENTS, SCHET.siaDATA, SCHET.siaDSCHET, SCHET.siaNSCHET, SCHET.siaReceivedDate, SCHET.siaReceivedTime, SCHET.siaSchetMOID, SCHET.siaVERSION, SCHET.siaYEAR, SCHET.sichMONTH, SCHET.sichSchetKind })
				newSchet.SetValue(attribute, source.GetValue(attribute));
			// The new account starts with status 0; callers in the later branches overwrite it
			// through Status.
			newSchet.SetValue(SCHET.sichStatus, 0);
			newSchet.SetValue(OMS_SCHET.sipCODE_MO, source.GetValue(OMS_SCHET.sipCODE_MO));
			newSchet.SetValue(OMS_SCHET.sipDISP, source.GetValue(OMS_SCHET.sipDISP));

			// With no SMO (the MTR case), the payer is not set and the source file name is copied
			// unchanged.
			if (smo != null)
			{
				newSchet.SetValue(OMS_SCHET.sipPLAT, smo);

				//Имя файла строим из имени исходного файла и кода СМО
				string sourceFileName = (string)source.siaFILENAME;
				// The prefix is everything before the first 'M', and only the second '_'-separated
				// part is kept. For example, "XM11S22_5" with MCOD 11 and SMO code 33 gives
				// "XM11S33_5". A name without 'M' or without '_' makes Substring or the index
				// throw.
				string[] nameParts = sourceFileName.Split('_');
				string prefix = sourceFileName.Substring(0, sourceFileName.IndexOf('M'));
				string fileName = string.Format("{3}M{0}S{1}_{2}", source.GetValue(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD)), smo.siaSMOCOD, nameParts[1], prefix);
				newSchet.SetValue(OMS_SCHET.siaFILENAME, fileName);
			}
			else
				newSchet.SetValue(OMS_SCHET.siaFILENAME, (string)source.siaFILENAME);

			newSchet.SetValue(SCHET.sipWorker, source.GetValue(SCHET.sipWorker));
			// Both sums start at zero rather than being copied; amounts on the new accounts come
			// from later processing such as the price processes.
			newSchet.SUMMAV.Value = decimal.Zero;
			newSchet.SUMMAP.Value = decimal.Zero;
			return newSchet;
		}

		/// <summary>
		/// Переносит ЗАП в счет
		/// </summary>
		private static void AttachZapToSchet(OMS_SCHET_ZAP zap, SCHET schet, Process process, bool relinkActItems)
		{
			// Both the ZAP and its accomplished case are pointed at the new account, so
			// silSchetSluchAccomplished must not be null here.
			zap.sipSchet = schet;
			zap.silSchetSluchAccomplished.sipSchet = schet;
			if (relinkActItems)
			{
				foreach (SCHET_ACT_ITEM actItem in zap.silSchetSluchAccomplished.sicSchetActItems)
				{
					// The act items move to the account's act, which the callers create and assign
					// before the first attach.
					actItem.sipSchetAct = schet.sipSchetAct;
					process.AddInternalObject(actItem.sup);
				}
			}
			// The ZAP and its accomplished case are always added to the process, whether or not
			// the act items were relinked.
			process.AddInternalObject(zap.sup);
			process.AddInternalObject(zap.silSchetSluchAccomplished.sup);
		}

		/// <summary>
		/// Создает акт к счету
		/// </summary>
		private static SCHET_ACT CreateSchetAct(SCHET schet)
		{
			// The counter key includes the account's OID, so act numbers run separately for each
			// account, for example 1 for the first act created for a given account.
			int number = Counters.GetNextNumber("IES.SCHET_ACT", string.Format("{0}-{1}", schet.OID, "IES.SCHET_ACT"));
			var act = (SCHET_ACT)EntityFactory.Create("IES.SCHET_ACT", true);
			act.SUMMAV.Value = decimal.Zero;
			act.SUMMAP.Value = decimal.Zero;
			act.NUMBER.Value = number;
			// The act date is the local time at creation, not a date taken from the source
			// account.
			act.DATE.Value = DateTime.Now;
			act.sipSchet = schet;
			return act;
		}
	}
}
