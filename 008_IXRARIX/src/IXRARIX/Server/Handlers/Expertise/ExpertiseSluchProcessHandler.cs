/*
 * Runs the technical expertise on one case (SCHET_SLUCH) using the criteria groups the caller
 * picked. Prepare makes sure the case's account has an act, loads the chosen groups and builds a
 * Resolver per criterion, lets the resolvers add the attributes they need, fetches the case once
 * with them and evaluates it against the resolvers. Results are saved after the account, and the
 * run ends by adding act items, running repeat-expertise logic when needed and recalculating the
 * account. The act is the process output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml.Schema;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.LogFile;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Expertise;
using IXRARIX.Server.Holders.Logging;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using GEst.Server.Processing;
using System.Collections.Concurrent;
using GEst.Processes;
using System.Diagnostics;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions;
using RaldaVia.Server.ProcessTaskExtensions;
using RaldaVia.Diagnostics;
using System.Collections;


namespace IXRARIX.Server.Handlers.Expertise
{
	/// <summary>
	/// Bundles a resolver with the criterion it came from, the control type and an integer type, so
	/// one list carries everything the evaluation step is given.
	/// </summary>
	struct Resolver
	{
		public IResolver resolver;
		public CRITERIA_ITEM criteria;
		public F006_CONTROL_TYPE expType;
		public int type;

		public Resolver(IResolver resolver, CRITERIA_ITEM criteria, F006_CONTROL_TYPE expType, int type)
		{
			this.resolver = resolver;
			this.criteria = criteria;
			this.expType = expType;
			this.type = type;
		}
	}

	class ExpertiseSluchProcessHandler : BaseExpertiseProcessHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ExpertiseSluchProcessHandler");

		public ExpertiseSluchProcessHandler()
		{ }

		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey>() { new ProcessKey("ExpertiseSluch", "IES.SCHET_SLUCH") };
		}

		protected override Criteria GetCriteriaGroupsFilter(RaldaVia.Common.Process process)
		{
			IList<BaseObject> lst = (process.GetParameterValue("CriteriaGroupsList") as IList<BaseObject>);
			// Same IN filter as the by-group handler: the chosen groups replace the base filter,
			// and each list item must be a CRITERIA_GROUP.
			Guid[] guids = Array.CreateInstance(typeof(Guid), lst.Count) as Guid[];
			for (int i = 0; i < guids.Length; i++)
				guids.SetValue(((CRITERIA_GROUP)lst[i]).CriteriaGroupID.Value, i);
			Criteria crit = new Criteria();
			crit.Add(new Criterion(CRITERIA_GROUP.siaCriteriaGroupID, new ConstOperand(guids), CriterionOperator.In));
			return crit;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if ((process.Name == "ExpertiseSluch") && (process.Object is SCHET_SLUCH))
			{
				SCHET_SLUCH caseObject = (process.Object as SCHET_SLUCH);
				LogObject logObjAttr = new LogObject(caseObject.DataName, caseObject.PrimaryKey, null);
				using (MedicalExpertiseLogContext log = GetLogContext(process, logObjAttr))
				{
					process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК по случаю");
					try
					{
						IList<BaseObject> criteriaGroupsList = process.GetParameterValue("CriteriaGroupsList") as IList<BaseObject>;
						// Without a chosen group list nothing is checked or saved, although the
						// status has already been set to 0.
						if (criteriaGroupsList == null)
							return;
						using (ProcessTokenProvider cs = new ProcessTokenProvider(process))
						{
							var token = cs.Token;
							SCHET sc = caseObject.SchetZap.Schet;
							SCHET_ACT sa = null;
							// A new act is numbered from the account's data index and attached to
							// the account, so the later act item step can read sc.SchetAct.
							if (sc.SchetAct == null)
							{
								sa = SCHET_ACT.GetInstance(true, sc.Apartment);
								sa.Number.Value = SCHET_ACT.GenerateNumber(sc.DataIndex);
								sc.SchetAct = sa;
							}
							else
							{
								sa = sc.SchetAct;
							}

							// The final log line subtracts this start time to report the total
							// duration.
							var mekStTime = DateTime.Now;
							log.LogInformation($"Начало проведения МЭК: {mekStTime}");
							log.LogInformation("Выполняется вычитка фильтров");

							QueryResult criteria = LoadCriteriaGroups(process);

							GetExpertisePathCollection(criteria, sc, log);
							log.LogInformation($"Завершена вычитка всех фильтров. Затраченное время: {DateTime.Now - mekStTime}");
							List<Resolver> resolvers = new List<Resolver>();
							SortedList<string, SCHET_RESULTS> results = null;
							// Earlier results come from the inbound MTR account itself, or for a
							// correction from its main account; for other accounts results stays
							// null.
							MTR_SCHET_IN inn = sc as MTR_SCHET_IN;
							if (inn != null)
							{
								results = GetResultsBySchet(inn);
							}
							else if (sc is MTR_SCHET_CORRECT)
							{
								results = GetResultsBySchet(sc.SchetMain as MTR_SCHET_IN);
							}
							ResolversParse(criteria, sc, resolvers, null, log);
							// pc gathers every attribute path the single case fetch will load.
							PathsCollection pc = new PathsCollection();
							bool filterByCriteria = false; //Применяется ли фильтр

							Stopwatch sw = new Stopwatch();

							if (resolvers.Count > 0)
								log.LogInformation($"Выполнение запросов к базе по фильтрам:");

							// Each resolver adds the paths it needs to pc; timing is logged only
							// for lexem criteria whose MakeCode is set. Any resolver at all turns
							// filtering on.
							foreach (Resolver cg in resolvers)
							{
								filterByCriteria = true;
								sw.Start();
								cg.resolver.CollectRequiredAttributes(pc, sc);
								sw.Stop();

								if (cg.criteria is CRITERIA_ITEM_LEXEM check && !check.MakeCode.IsNull && check.MakeCode.Value)
								{
									log.LogInformation($"| Критерий \"{cg.criteria.Description.Value} ({cg.criteria.PrimaryKey})\": {sw.Elapsed}\t");
								}
								

								sw.Reset();
							}
							if (filterByCriteria)
							{
								process.SetProcesStatus(10, @"Подготовка случаев для проведения МЭК");

								// These case attributes are added to the resolver paths so all of
								// them load in the same single fetch.
								pc.Add(SCHET_SLUCH.siaIDCASE);
								pc.Add(SCHET_SLUCH.siaSL_ID);
								pc.Add(SCHET_SLUCH.siaSUMV);
								pc.Add(SCHET_SLUCH.siaDATE_2);
								pc.Add(SCHET_SLUCH.sichOPLATA);
								pc.Add(SCHET_SLUCH.siaSANK_MEK);
								pc.Add(SCHET_SLUCH.siaSUMP);
								pc.Add(SCHET_SLUCH.siaSANK_IT);
								pc.Add(new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
								pc.Add(new Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
								pc.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
								//Получаем случай по критерию

								caseObject.FetchAttributes = pc;
								log.LogInformation("Выполняется вычитка данных для экспертизы случая");
								sw.Start();
								caseObject.Fetch(false);
								sw.Stop();
								log.LogInformation($"Завершена вычитка данных для экспертизы случая. Затраченное время: {sw.Elapsed}     (1 случаев)");
								sw.Reset();
								process.SetProcesStatus(20, @"Подготовка завершена.");

								ConcurrentQueue<RaldaVia.Common.Process> evaluateProcesses = new ConcurrentQueue<RaldaVia.Common.Process>();

								// The total is 1 because only one case is checked: one Complit
								// call sets the status to 1 * 80 / 1 + 20 = 100.
								ExpertiseCounter counter = new ExpertiseCounter(process, 1);
								ConcurrentDictionary<F014_DENY_REASON, bool> concurentFDTAdd = new ConcurrentDictionary<F014_DENY_REASON, bool>();
								bool isMtrResultsCheck = CompanySettingsProcess.GetBoolParamValue("IsMtrResultsCheck");

								ConcurrentQueue<string> concurentQueue = new ConcurrentQueue<string>();
								string criteriaRef = string.Empty;

								log.LogInformation($"Выполнение фильтров в памяти:");

								// An evaluation exception is queued instead of thrown, so every
								// resolver is disposed first; the queued text is then thrown as
								// one exception.
								try
								{
									var timerSpan = EvaluateSluchByResolvers(process, caseObject, sc, resolvers, criteriaRef, evaluateProcesses, results, isMtrResultsCheck, concurentFDTAdd, counter, sa, token, false, null);

									
									log.FillDictionaryTimespan(timerSpan);
									log.CurrentCriteriaTimeLogger($"общее затраченное время на обработку");
								}
								catch (Exception e)
								{
									concurentQueue.Enqueue($"Критерия: {criteriaRef}, Ошибка: {e}");
								}
								resolvers.ForEach(r => r.resolver.Dispose());
								if (concurentQueue.Count > 0)
								{
									StringBuilder sb = new StringBuilder();
									foreach (string mes in concurentQueue)
									{
										sb.AppendLine(mes);
										sb.AppendLine(@"========>");
									}
									throw new Exception(sb.ToString());
								}
								// Only when evaluation succeeds are the account saved and the
								// queued evaluation processes run, in that order.
								process.SetProcesStatus(100, @"Экспертиза проведена. Сохранение результатов");

								log.LogInformation("Выполняется процесс сохранения результатов экспертизы");
								sw.Start();
								SaveProcess.Create(sc).Run();
								GroupProcess.Run(evaluateProcesses.ToList(), false, null);
								sw.Stop();
								log.LogInformation($"Завершено сохранение результатов. Затраченное время: {sw.Elapsed}");
								sw.Reset();
							}
							else
							{
								// With no resolvers the case is neither fetched nor evaluated; the
								// account is only saved.
								log.LogInformation($"Фильтры для проведения экспертизы не обнаружены");
								log.LogInformation("Выполняется процесс сохранения счета");
								sw.Start();
								SaveProcess.Run(sc);
								sw.Stop();
								log.LogInformation($"Завершено сохранение счета. Затраченное время: {sw.Elapsed}");
								sw.Reset();
							}

							var parentName = (string)process.GetParameterValue("ParentProcessName");
							var fromReportReEkExpertise = parentName == "ReestrReMek" || parentName == "ReExpertiseSluch";
							// Repeat-expertise logic runs only for the same parent processes that
							// ExpertiseSchetProcessHandler treats as repeat runs.
							if (fromReportReEkExpertise)
							{
								RepeatMekLogic(sc, process, sw);
							}

							// Act items and the recalculation run on both branches, after the
							// save, using the account and act IDs.
							SchetReestrProcess.SchetActItemAddRun(sc.SchetID.Value, sc.SchetAct.SchetActID.Value);
							log.LogInformation($"Выполняется перерасчет счета");
							sw.Start();
							SchetRecalcProcess.Run(sc.SchetID.Value, process.Name);
							sw.Stop();
							log.LogInformation($"Завершен перерасчет счета. Затраченное время: {sw.Elapsed}");
							sw.Reset();
							log.LogInformation($"Проведение МЭК завершено: {DateTime.Now}  ({DateTime.Now - mekStTime}) \r\n");
							processOutput[process] = sa.GetTheSame<SCHET_ACT>();
						}
					}
					catch (Exception e)
					{
						// Any failure, including the rethrown evaluation errors, is logged and
						// wrapped with a case-level message.
						string mess = @"Ошибка при проведении технической экспертизы случая";
						log.LogError(e, mess);
						throw new Exception(mess, e);
					}
				}
			}
		}
	}
}
