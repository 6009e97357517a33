/*
 * Computes tariff results for a single-case expertise process and writes them to the process
 * output. Calculate loads the act with its case and account, queries the active criteria groups
 * that target invoices, and keeps each group whose condition holds for the account. Script
 * criteria in those groups are compiled into resolver instances and filed by group priority in a
 * sorted list. CalculateCase then runs the resolvers in ascending priority order, gathers their
 * result items and can write a tab-separated log. Compiled assemblies sit in a static dictionary
 * keyed by script text and shared by every instance.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;
using IXRARIX.Server.Expertise;

namespace Expertise.TariffCalculation
{
	internal partial class TariffCalculator : ProcessAction
	{
		/// <summary>
		/// Расчет тарифа
		/// </summary>
		public override void Calculate(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput pout)
		{
			// Any other process kind returns at once and writes no output.
			string slType = AppServices.ProcessNames.GetName(process);
			if (slType != "ExpertiseOneSluchProcess")
				return;
			Act act = AppServices.ProcessInstances.GetInstance(process) as Act;
			if (act != null)
			{
				SortedList<int, TariffCalculator.ResolverGroup> groups = new SortedList<int, TariffCalculator.ResolverGroup>();
				// The case, account and settings references must be loaded before GetAccount can
				// reach the account from the act.
				AppServices.EntityLoader.Load(act, new MessageList(new ConditionGroup(new Condition[] { Act.CaseRef, ActCase.AccountRef, AccountEntity.Settings })));
				AppServices.ActLoader.Reload(act, false, true, IsolationLevel.ReadUncommitted);
				AccountEntity account = AppServices.CaseAccounts.GetAccount(AppServices.ActCases.GetCase(act));

				// Selects groups with state 1 or 2, the invoice entity as target type and InSchet
				// set; the two state clauses are OR-ed in their own collection, which becomes one
				// clause of the outer filter.
				EntityQuery tariffTask = new EntityQuery("IES.CRITERIA_GROUP");
				tariffTask.DeferChecking = true;
				ParameterCollection stateFilter = new ParameterCollection(LogicalOperator.Or);
				AppServices.Parameters.Add(stateFilter, new FilterClause(CaseRecord.State, new ConstantValue(1)));
				AppServices.Parameters.Add(stateFilter, new FilterClause(CaseRecord.State, new ConstantValue(2)));
				ParameterCollection filter = new ParameterCollection();
				AppServices.Parameters.Add(filter, stateFilter);
				AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.TargetType, new ConstantValue(AppServices.EntityTypeIds.GetId(AppServices.EntityTypes.Find("IES.SCHET")))));
				AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.InSchet, new ConstantValue(true)));
				((FilterableQuery)tariffTask).Target = filter;

				// The requested fields cover everything the passes below read: priority, group
				// items, their kind and filter, and script or lexem details.
				MessageList fields = new MessageList();
				AppServices.FieldLists.Add(fields, CaseRecord.Id);
				AppServices.FieldLists.Add(fields, CaseRecord.State);
				AppServices.FieldLists.Add(fields, CaseRecord.Priority);
				AppServices.FieldLists.Add(fields, CaseRecord.InSchet);
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.TargetType, QueryType.Name }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.ResultType, QueryType.Name }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Id }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Kind }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Filter }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_CODE"), ScriptCriterion.Script }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Lexem }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Operator }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Value }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Rounding }));
				AppServices.FieldPaths.Add(fields, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Expertise, ExpertiseRecord.Name }));
				AppServices.Queries.SetFields(tariffTask, fields);
				ExecutionPlan plan = AppServices.QueryPlans.Build(tariffTask);

				MessageList accountFields = new MessageList();
				// The first pass over the plan only gathers the account fields that group
				// conditions refer to, so the account holds them before any condition is evaluated
				// in the second pass.
				IEnumerator<ActEntry> entries = AppServices.PlanReader.GetEntries(plan);
				try
				{
					while (entries.MoveNext())
					{
						CaseRecord record = (CaseRecord)entries.Current;
						if (AppServices.GroupConditions.Get(record) != null)
							AppServices.ConditionFields.Collect(AppServices.GroupConditions.Get(record), accountFields);
					}
				}
				finally
				{
					if (entries != null)
					{
						entries.Dispose();
					}
				}
				AppServices.EntityLoader.Load(account, accountFields);
				AppServices.AccountPreparation.Prepare(account);

				// Second pass over the same plan: a group with no condition always passes;
				// otherwise its condition, evaluated against the account, must be true.
				entries = AppServices.PlanReader.GetEntries(plan);
				try
				{
					while (entries.MoveNext())
					{
						CaseRecord record = (CaseRecord)entries.Current;
						if (AppServices.GroupConditions.Get(record) == null || (bool)AppServices.ConditionEvaluator.Evaluate(AppServices.GroupConditions.Get(record), account, null))
						{
							IEnumerator<ActEntry> tlrret = AppServices.ItemReader.GetEntries(AppServices.GroupItems.Get(record));
							try
							{
								while (tlrret.MoveNext())
								{
									CriterionItem obret = (CriterionItem)tlrret.Current;
									// Lexem items are skipped; of the remaining items, only script
									// criteria produce resolvers.
									if (!(obret is LexemCriterion))
									{
										// An item passes when its filter is empty or when, after
										// both are normalized, it does not exclude the account's
										// filter.
										if (AppServices.EmptyChecks.IsEmpty(AppServices.CriterionFilters.Get(obret)) || !AppServices.FilterMatcher.Excludes(AppServices.FilterNormalizer.Normalize(AppServices.CriterionFilters.Get(obret)), AppServices.FilterNormalizer.Normalize(AppServices.AccountFilters.Get(account))))
										{
											TariffCalculator.ResolverGroup resolverGroup;
											if (!groups.TryGetValue(AppServices.Priorities.ToKey(AppServices.GroupPriorities.Get(record)), out resolverGroup))
											{
												// A group entry is created for the first passing
												// item of that priority key, even if that item
												// yields no resolver. The struct is copied into the
												// sorted list, but both copies refer to the list
												// created here, so resolvers added through the local
												// copy appear in groups.
												resolverGroup = new TariffCalculator.ResolverGroup(new List<TariffCalculator.ResolverCriterion>(), AppServices.Priorities.ToKey(AppServices.GroupPriorities.Get(record)));
												groups.Add(AppServices.Priorities.ToKey(AppServices.GroupPriorities.Get(record)), resolverGroup);
											}
											if (obret is ScriptCriterion)
											{
												// Each distinct script source is compiled once into an
												// in-memory assembly that is reused on later calls; each
												// compiled assembly stays loaded in the domain.
												CSharpCodeProvider compiler = new CSharpCodeProvider();
												try
												{
													string source = AppServices.TextValues.ToText(AppServices.ScriptTexts.Get((ScriptCriterion)obret));
													var parameters = new CompilerParameters();
													parameters.ReferencedAssemblies.Add(GetLibraryPath("IES.Server.dll"));
													parameters.ReferencedAssemblies.Add(GetLibraryPath("IES.Entities.dll"));
													parameters.ReferencedAssemblies.Add(GetLibraryPath("RaldaVia.Entities.dll"));
													parameters.ReferencedAssemblies.Add(GetLibraryPath("RaldaVia.Common.dll"));
													parameters.ReferencedAssemblies.Add(GetLibraryPath("RaldaVia.Expressions.dll"));
													parameters.ReferencedAssemblies.Add("System.Xml.dll");
													parameters.ReferencedAssemblies.Add("System.dll");
													parameters.GenerateInMemory = true;
													parameters.GenerateExecutable = false;
													parameters.IncludeDebugInformation = true;
													CompilerResults compilerResults;
													// The lock covers lookup, compilation and insertion,
													// so concurrent callers wait while one source
													// compiles. Only successful results are cached, so a
													// failing source is compiled again on every call.
													lock (compiledScripts)
													{
														if (!compiledScripts.TryGetValue(source, out compilerResults))
														{
															compilerResults = compiler.CompileAssemblyFromSource(parameters, new string[] { source });
															if (!compilerResults.Errors.HasErrors)
																compiledScripts.Add(source, compilerResults);
														}
													}
													// Warnings alone do not stop the run; the message
													// counts and lists only real errors, each with its
													// line and column.
													if (compilerResults.Errors.Count > 0)
													{
														StringBuilder builder = new StringBuilder();
														int count = 0;
														foreach (CompilerError error in compilerResults.Errors)
														{
															if (error.IsWarning == false)
															{
																count += 1;
																builder.Append(String.Format("Строка:{0}, позиция:{1}, ошибка:{2}", error.Line, error.Column,
																	error.ErrorText));
															}
														}
														if (count > 0)
															throw new Exception(String.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", count, builder.ToString()));
													}

													// Exactly one compiled type must implement
													// IResolver. For example, a script with two such
													// classes throws the ambiguity error, and one with
													// none throws the undefined-type error.
													Type[] typs = compilerResults.CompiledAssembly.GetTypes();
													Type selType = null;
													foreach (Type currentType in typs)
													{
														if (currentType.GetInterface(nameof(IResolver), false) != null)
														{
															if (selType == null)
																selType = currentType;
															else
																throw new Exception("Неопределенность в выборе типа создаваемого класса");
														}
													}
													if (selType == null)
														throw new Exception("Типа создаваемого класса  не определен");
													// Activator.CreateInstance needs a public
													// parameterless constructor on the chosen type.
													var resolver = Activator.CreateInstance(selType) as IResolver;
													if (resolver != null)
														resolverGroup.Resolvers.Add(new TariffCalculator.ResolverCriterion(resolver, obret));
												}
												finally
												{
													// The provider is disposed on every path, including
													// compile errors; the cached results stay in the
													// dictionary.
													if (compiler != null)
													{
														compiler.Dispose();
													}
												}
											}
										}
									}
								}
							}
							finally
							{
								if (tlrret != null)
								{
									tlrret.Dispose();
								}
							}
						}
					}
				}
				finally
				{
					if (entries != null)
					{
						entries.Dispose();
					}
				}

				// Each resolver adds the act fields it needs, plus Amount, Tariff and Status; the
				// act is then loaded and reloaded so all of them are present before the
				// calculation.
				MessageList actFields = new MessageList();
				foreach (TariffCalculator.ResolverGroup jj in groups.Values)
					foreach (TariffCalculator.ResolverCriterion so in jj.Resolvers)
						AppServices.ResolverFields.Collect(so.Resolver, actFields, account);
				AppServices.FieldLists.Add(actFields, Act.Amount);
				AppServices.FieldLists.Add(actFields, Act.Tariff);
				AppServices.FieldLists.Add(actFields, Act.Status);
				AppServices.EntityLoader.Load(act, actFields);
				AppServices.ActLoader.Reload(act, false, true, IsolationLevel.ReadUncommitted);
				List<ResultItem> resItemStore = new List<ResultItem>();
				CalculateCase(act, groups, resItemStore);
				// Every resolver is released once CalculateCase returns, before the results are
				// written.
				foreach (var dk in groups.Values)
					foreach (TariffCalculator.ResolverCriterion criterion in dk.Resolvers)
					{
						AppServices.ResolverCleanup.Release(criterion.Resolver);
					}

				AppServices.ResponseWriter.Write(pout, process, resItemStore);
			}
		}

		/// <summary>
		/// Подсчет тарифного соответствия случаю
		/// </summary>
		private void CalculateCase(Act act, SortedList<int, ResolverGroup> groups, List<ResultItem> resItemStore)
		{
			try
			{
				// SortedList enumerates in ascending key order, so groups with a lower priority
				// key run first, and their items come first in resItemStore.
				foreach (var resolverGroup in groups.Values)
				{
					foreach (var criterion in resolverGroup.Resolvers)
					{
						string lexemName;
						IResolver resolver = criterion.Resolver;

						// Only resolvers derived from TariffCheckBase are run; any other resolver
						// is passed over.
						if (resolver != null && resolver is TariffCheckBase)
						{
							AppServices.ResolverRunner.Run(resolver, act, out lexemName, null, null);
							var resultSet = AppServices.TariffResults.Get((TariffCheckBase)resolver);
							resItemStore.AddRange(resultSet);
							// A non-null lexem name adds one more result item that carries only
							// that name.
							if (lexemName != null)
							{
								var rt = new ResultItem();
								AppServices.ResultItems.SetLexem(rt, lexemName);
								resItemStore.Add(rt);
							}
						}
					}
				}

				// The log is written only when the setting registered in the static constructor is
				// on.
				if (AppServices.SettingValues.IsOn(logEnabledSetting))
				{
					// Создание протокола расчетов
					string path = Assembly.GetExecutingAssembly().Location;
					// The CalculateLog folder sits next to this assembly and is created on first
					// use.
					path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "CalculateLog");
					if (!System.IO.Directory.Exists(path))
					{
						System.IO.Directory.CreateDirectory(path);
					}
					var sb = new StringBuilder();
					sb.AppendLine("Тип\tНаименование\tЗначение\tОкругление\tТекущее значение\tОписание");

					foreach (var item in resItemStore)
					{
						sb.AppendLine(String.Format(
							"{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
							item.Type,
							item.Name,
							item.Value,
							item.Rounding,
							item.CurrentValue,
							item.Description
							));
					}

					// The file name uses only day, month and year, so each later run on the same
					// day replaces the earlier file, since WriteAllText overwrites.
					File.WriteAllText(System.IO.Path.Combine(path,
						String.Format("{0:dd-MM-yyyy}.Log", DateTime.Now, act)), sb.ToString());
				}
			}
			catch (System.Exception ex)
			{
				// Any failure, including one in logging, is rethrown with the original exception
				// as its inner exception.
				throw new System.Exception("Ошибка в расчете случая!", ex);
			}
		}

		private string GetLibraryPath(string fileName)
		{
			// Referenced libraries are resolved from the directory of the running assembly rather
			// than the working directory.
			return Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
		}

		/// <summary>
		/// Maps script source text to its successful compilation result; guarded by locking the
		/// dictionary itself.
		/// </summary>
		private static readonly Dictionary<string, CompilerResults> compiledScripts = new Dictionary<string, CompilerResults>();

		public TariffCalculator()
		{
		}

		private partial struct ResolverCriterion
		{
			public ResolverCriterion(IResolver resolver, CriterionItem criterion)
			{
				Resolver = resolver;
				Criterion = criterion;
			}
		}

		private partial struct ResolverGroup
		{
			/// <summary>
			/// Резолверы и тип
			/// </summary>
			public ResolverGroup(List<ResolverCriterion> resolvers, int type)
			{
				Resolvers = resolvers;
				Kind = type;
			}
		}

		static TariffCalculator()
		{
			// Runs once per type load and registers the setting that turns the calculation log on,
			// with its display name and default value.
			logEnabledSetting = AppServices.SettingRegistry.Register("OneSluchTariffCheckLogEnabled", "Логирование расчета справки о стоимости", "0");
		}
	}
}
