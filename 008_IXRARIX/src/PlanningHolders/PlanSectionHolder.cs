/*
 * Loads the plan-section settings (PLAN_SECTION) that are in effect now into a cache keyed by base
 * classification setting meta code, and serves them to other processes on request. When state is
 * saved, each section is paired with its setting link attribute, and the resulting map is passed
 * on to RestoreState through the parameters dictionary under "_settingLinks". RestoreState then
 * brings the database structures in line with the settings and copies this holder's section scope
 * into the contexts of the dependent plan handlers. Commands let callers check the holder's
 * health, resolve a link or a section, and ask the classification settings holder to refresh.
 */
using IXRARIX.Processes.PlanFact.AggregateServices.Classification;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.DBProcessing;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.KernelX.Constants;
using RaldaVia.Kernel;
using RaldaVia.KernelX.Structures;
using RaldaVia.Common;
using RaldaVia.KernelX.Services;
using static RaldaVia.KernelX.BaseEntities;
using FOMS.Common;
using FOMS.Entities;
using IXRARIX.Common;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using IXRARIX.Processes.Properties;
using System.Threading;
using System.Data;
using RaldaVia.DBProcessing.Services;
using RaldaVia.Exceptions;
using RaldaVia.WebApi.Api;
using RaldaVia.WebApi.Json;
using RaldaVia.WebApi.Controller;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using RaldaVia.Kernel.Structures;
using RaldaVia.KernelX.Repositories;
using FilterModel;
using ValueModel;
using ResultModel;
using Evaluation;
using ProcessModel;
using PlanCut;
using PlanCutPreview;
using RecalculateFactPeriods;
using FactRecalculation;
using PlanClassification;

namespace PlanningHolders
	{
	internal partial class PlanSectionHolder : ClassificatorHolder<string, PLAN_SECTION>, IProcessContextRegistryAware
		{
		public PlanSectionHolder()
			{
		    // Starts with an empty cache; sourceSystem is fixed at 0 and the kernel entity is set
		    // to IES.PLAN_SECTION.
		    this.SetCustomAlias("Холдер классификаторов планирования");
		    kernelEntityName = "IES.PLAN_SECTION";
		    sourceSystem = 0;
		    innerHashtable = new Dictionary<string, PLAN_SECTION>();
		    }

		public override IList<HandlerKey> GetHandlerTypes()
		    {
		    IList<HandlerKey> processNames = base.GetHandlerTypes();
		    // Adds one handler key to the base list so that results of the classification
		    // structure update process reach this holder.
		    processNames.Add(new HandlerKey("IES", "UpdatePlanClassificationStructureProcessHandler"));    //для обработки результата изменений состава классификаторов
		    return processNames;
		    }


	   public override void Bind(ProcessContext context)
		    {
		    base.Bind(context);
		    // Keeps a reference to the classification settings holder, which the
		    // RefreshPlanClassificationSettings command later uses.
		    classificationSettings = context.GetHolderRegistry().GetReference(ClassificationSettingsHolder.HolderName);
		    }

		protected override ConditionGroup BuildFilter()
			{
			// Narrows the base filter to sections in effect now: DateBegin <= now, and DateEnd
			// either >= now or null. For example, a section that began yesterday with no end date
			// is loaded, but one that begins tomorrow is not.
			ConditionGroup dynamicFilterStructure = base.BuildFilter();
			dynamicFilterStructure.Add(new FilterCondition(PLAN_SECTION.siaDateBegin, new DateTimeField(SqlFunctions.Now), ComparisonOperator.LessOrEqual));
			ConditionGroup tmpFilterStructure2 = new ConditionGroup(GEst.Expression.ConditionType.Or);
			tmpFilterStructure2.Add(new FilterCondition(PLAN_SECTION.siaDateEnd, new DateTimeField(SqlFunctions.Now), ComparisonOperator.GreaterOrEqual));
			tmpFilterStructure2.Add(new FilterCondition(PLAN_SECTION.siaDateEnd, new ConstantValue((ConstantValue)null)));
			dynamicFilterStructure.Add(tmpFilterStructure2);

			return dynamicFilterStructure;
			}

		protected override AttributeList GetRequiredProperties()
			{
			// Despite its name, this is the column list to load. ResolvePlanSectionProcess reuses
			// the same list to build its answer, so any attribute added here also appears in that
			// answer.
			AttributeList orderBy = new AttributeList();
			orderBy.Add(PLAN_SECTION.siaDateBegin);
			orderBy.Add(PLAN_SECTION.siaDateEnd);
			orderBy.Add(PLAN_SECTION.siaName);
			orderBy.Add(PLAN_SECTION.siaSectionLevel);
			orderBy.Add(PLAN_SECTION.siaSectionAlias);
			orderBy.Add(PLAN_SECTION.sipEntities);
			orderBy.Add(PLAN_SECTION.sipClassificationSettingEntity);
			orderBy.Add(PLAN_SECTION.siaClassificationEntityCondition);
			orderBy.Add(PLAN_SECTION.sichClassificationType);
			orderBy.Add(PLAN_SECTION.siaSluchApplicationCondition);
			orderBy.Add(PLAN_SECTION.siaClassificationAttributes);
			orderBy.Add(PLAN_SECTION.siaHasValueControlParameters);
			orderBy.Add(PLAN_SECTION.siaIsRequired);
			orderBy.Add(PLAN_SECTION.siaPlaceholderValue);
			return orderBy;
			}

		protected override string GetItemKey(PLAN_SECTION value)
			{
			// The cache key is the string form of the base classification setting meta code, and
			// ResolvePlanSectionProcess looks sections up by this key.
			return value.sipBaseClassificationSettingMetaCode.ToString(); //КЛЮЧ КЭШИРОВАНИЯ ЭЛЕМЕНТОВ ОБЪЕКТА
			}

		protected override void OnElementChanged(EntityItem lg, EntityItem rg, string key)
			{
			// Replaces the cached item only when the absolute string forms differ, so a reload
			// with identical content leaves the existing object in place.
			if (lg.ToAbsoluteString() != rg.ToAbsoluteString())
				{
				innerHashtable[key] = (PLAN_SECTION)rg;
				}
			}

		protected override void SaveState(Dictionary<string, object> parameters)
			{
			base.SaveState(parameters);
			// For every cached section, finds the link attribute on the base setting whose
			// ClassificationSettingContext matches the section's own setting, and stores it under
			// the base context's name. TryAdd keeps the first link when two sections share a name.
			IDictionary<string, PLAN_SECTION> holderAsDictionary = base.GetHolderAsDictionary(parameters, false);
			ConcurrentDictionary<string, LINK_CLASSIFICATION_SETTING_ATTR> attrLinks = new ConcurrentDictionary<string, LINK_CLASSIFICATION_SETTING_ATTR>();
			try
				{
				foreach (PLAN_SECTION section in holderAsDictionary.Values)
					{
					ImportContext ceinAttrKey = ImportContext.FromMetaCode(section.sipBaseClassificationSettingMetaCode);
					ImportContext settingCeinMetaCode = ImportContext.FromMetaCode(section.sipClassificationSettingMetaCode);
					LINK_CLASSIFICATION_SETTING_ATTR linkAttrToLoad = ceinAttrKey.GetLinkAttributes().OfType<LINK_CLASSIFICATION_SETTING_ATTR>().FirstOrDefault(p => p.ClassificationSettingContext == settingCeinMetaCode);
					if (linkAttrToLoad != null)
						{
						attrLinks.TryAdd(ceinAttrKey.GetName(), linkAttrToLoad);
						}
					else
						{
						// A section with no matching link aborts the loop. The catch logs a
						// warning and destroys the holder, but the links collected so far are
						// still stored below.
						throw new Exception("Не найден атрибут связки справочника с настройкой планирования");
						}
					}
				}
			catch (Exception ex)
				{
				Logger.Log($"Не удалось загрузить холдер настроек планирования: {ex}", this.MachineName, RaldaVia.Common.Logging.LogLevel.Warning);
				((IHolder)this).Destroy();
				}
			parameters["_settingLinks"] = attrLinks;
			}

        protected override void RestoreState(Dictionary<string, object> parameters)
            {
            base.RestoreState(parameters);
            // Expects SaveState to have stored "_settingLinks". If the key is missing, the
            // Dictionary indexer throws KeyNotFoundException.
            settingLinks = (ConcurrentDictionary<string, LINK_CLASSIFICATION_SETTING_ATTR>)parameters["_settingLinks"];
            try
                {
                 PlanDbManager.Current.BringToShapeStructures();
                 // A successful restructure clears loadError. On failure, the message is kept so
                 // that CheckPlanClassificationHoldersState can report it.
                 loadError = null;
                 }
            catch (Exception ex)
            	{
                 loadError = $"Не удалось привести структуру БД в соответствие с настройками планирования: {ex}";
                 Logger.Log(loadError, this.MachineName, RaldaVia.Common.Logging.LogLevel.Error);
                 ((IHolder)this).Destroy();
                 }
            ProcessContext context = default;
            // serviceProvider is set only through IProcessContextRegistryAware.Initialize; until
            // then, no scope is propagated.
            if (serviceProvider != null)
            	{
            	serviceProvider.TryGetContext(holderName, ref context);
            	// Takes the section scope from this holder's own context (keyed by holderName from
            	// the static constructor). It is then copied into each of the seven handler
            	// contexts that the registry has.
            	SectionScope sectionScope = context.GetSectionScope();
            	if (serviceProvider.TryGetContext(PlanCutHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(PlanCutPreviewHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(PlanSectionDependentHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(PlanSectionLinkedHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(RecalculateFactPeriodsHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(RecalculateFactValuesProcessHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	if (serviceProvider.TryGetContext(UpdatePlanClassificationStructureHandler.ProcessKey, ref context))
            		{
            		context.SetSectionScope(sectionScope);
            		}
            	}
            }

        protected override void ResetState()
            {
            base.ResetState();
            innerHashtable = new Dictionary<string, PLAN_SECTION>();
            // Empties the shared link map in place rather than replacing it.
            settingLinks?.Clear();
            }

        public override List<ProcessDescriptor> GetProcesses()
            {
            List<ProcessDescriptor> commandItems = base.GetProcesses();
            commandItems.Add(new ProcessDescriptor("ResolveClassificationSettingLink", null));   //Команда для определения группы настройки по ид (мгновенный ответ - подходит для вызова из прикладного кода)
            commandItems.Add(new ProcessDescriptor("ResolvePlanSectionProcess", null));   //Команда для обработки атрибутов класификаторов планирования
            commandItems.Add(new ProcessDescriptor("RefreshPlanClassificationSettings", null));
            commandItems.Add(new ProcessDescriptor("CheckPlanClassificationHoldersState", null));
            return commandItems;
            }

        public override void ExecuteProcess(Process process, ProcessOutput outputXml)
            {
            string ProcessName = process.GetName();
            // Checks run in this order: refresh in progress, not started, load error, then empty
            // cache. When all checks pass, no answer is added at all, and that silence is how the
            // caller sees a healthy holder.
            if (ProcessName == "CheckPlanClassificationHoldersState")
                {
                if (this.State == SectionState.Refresh)
                	{
                	outputXml.AddCustomAnswer(process, "Refresh");
                	return;
                	}
                if (this.State != SectionState.Started)
                	{
                	outputXml.AddCustomAnswer(process, "Холдер разделов планирования не запущен");
                	return;
                	}
                if (!string.IsNullOrEmpty(loadError))
                	{
                	outputXml.AddCustomAnswer(process, loadError);
                	return;
                	}
                if (ValuesCount() == 0)
                	{
                	outputXml.AddCustomAnswer(process, "Отсутствуют записи в холдере разделов планирования");
                	}
                return;
                }
            if (ProcessName == "ResolveClassificationSettingLink")   //Команда для определения группы настройки по ид (мгновенный ответ - подходит для вызова из прикладного кода)
                {
                // Answers only when the process data is a string that is found in settingLinks.
                // Otherwise the command returns with no answer.
                if (process.GetProcessData() is string ceinMetaCode && settingLinks.TryGetValue(ceinMetaCode, out var linkAttr))
                	{
                	outputXml.AddCustomAnswer(process, new LinkAttributeKey(linkAttr.sipClassificationSettingMetaCode, linkAttr.sipReferencedClassificationSettingMetaCode));
                	}
                return;
                }
            if (ProcessName == "ResolvePlanSectionProcess")   //Команда для обработки атрибутов класификаторов планирования
                {
                ((IHolder)this).Monitor.Enter(this);

                try
                	{
               	string id = (process.GetProcessData() as string);
               	if (id != null && innerHashtable.TryGetValue(id, out PLAN_SECTION section))
                	{
                	outputXml.AddCustomAnswer(process, DynamicFieldBuilder.GetDynamicField<PLAN_SECTION>(section, GetRequiredProperties(), null));
                	}
                	}
                finally
                	{
                	((IHolder)this).Monitor.Exit(this);
                	}
                return;
                }
            if (ProcessName == "RefreshPlanClassificationSettings")
                {
                // Asks the classification settings holder to refresh, passing this holder and a
                // five-second interval.
                classificationSettings.Get<ClassificationSettingsHolder>().RequestRefresh(this, TimeSpan.FromSeconds(5));
                return;
                }
            base.ExecuteProcess(process, outputXml);
            }

        public override void OnProcessEvent(ProcessEvent processEvent, Process process, ProcessOutput answerProcessOutput)
            {
            // After a completed kernel delete of a PLAN_SECTION, runs sp_PlanClassificationPrepare
            // before the base handling.
            if (processEvent == ProcessEvent.Completed && process.GetName() == "KERNEL_DELETE" && process.GetProcessData() is PLAN_SECTION)
            	{
                Database.ExecuteProcedure("sp_PlanClassificationPrepare", null);
                }
            base.OnProcessEvent(processEvent, process, answerProcessOutput);
            }

        /// <summary>
        /// Runs a text command inside the transaction returned by Database.GetTransaction, using
        /// the configured timeout. A null or empty query does nothing, and null parameters are
        /// allowed. The token is passed by ref to GetTransaction and then handed to FetchData.
        /// </summary>
        internal static void ExecuteSql(string query, IEnumerable<IDbDataParameter> parameters)
            {
            CancellationToken cancellationToken = default;
            if (!string.IsNullOrEmpty(query))
                {
                IDbTransaction tran = Database.GetTransaction(ref cancellationToken);
                using (IDbCommand cmd = Database.CreateDbCommand())
                    {
                    cmd.Connection = tran.Connection;
                    cmd.Transaction = tran;
                    cmd.CommandText = query;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = Database.DbSettings.CommandTimeoutSeconds;
                    if (parameters != null)
                        {
                        foreach (IDbDataParameter param in parameters)
                            {
                            cmd.Parameters.Add(param);
                            }
                        }
                    cmd.FetchData(CommandBehavior2.ExecuteNonQuery, cancellationToken, null);
                    }
                }
            }

        public PLAN_SECTION[] GetAllSections()
            {
            // Throws ClientInformationException when GetFakesVersion returns no sections, so
            // callers never receive an empty array.
            PLAN_SECTION[] planSections = GetFakesVersion();
            if (planSections.Length == 0)
                {
                throw new ClientInformationException("Отсутствуют настройки разделов планирования или холдер настроек остановлен", "Ошибка выполнения операции", ClientErrorKind.ErrorIsDetected);
                }
            return planSections;
            }
        public bool IsMonthPeriodType()
            {
            // Reads the IsMonthPeriodType dynamic property and falls back to false when it is
            // absent.
            return DynamicProperty("IsMonthPeriodType", false);
            }

        void IProcessContextRegistryAware.Initialize(IProcessContextRegistry registry)
            {
            serviceProvider = registry;
            }

        static PlanSectionHolder()
            {
            // Sets the key under which RestoreState looks up this holder's own context.
            holderName = new HandlerKey("IES", "PlanSectionHolder");
            }
        }
	}
