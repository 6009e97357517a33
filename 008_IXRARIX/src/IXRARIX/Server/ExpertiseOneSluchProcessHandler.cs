/*
 * Builds a cost breakdown for one case record (SCHET_SLUCH) when the process
 * "ExpertiseOneSluchProcess" is prepared. Prepare first reads the parent invoice's received date.
 * It then queries active material or technical criteria groups that target invoices and hold
 * tariff or code items, fetches the invoice attributes their conditions need, and turns each
 * applicable item into a resolver. Code items are compiled from source at run time through a
 * static cache shared by all instances. After fetching the case attributes the resolvers require,
 * DoExpertise runs them into a TariffList, the resolvers are disposed, and the list becomes the
 * process output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using RaldaVia.Common;
using IXRARIX.Entities.Common_Classes;
using System.IO;
using GEst.Expression;
using System.Xml;
using System.Diagnostics;
using IXRARIX.Entities;
using GEst;
using GEst.Common;
using System.Reflection;
using RaldaVia.Expressions;
using RaldaVia.Diagnostics;
using RaldaVia.Diagnostics.Configuration;
using RaldaVia.Tools;
using RaldaVia.Exceptions;
using GEst.Server;
using GEst.Common.UI;
using GEst.Processes;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Expertise;
using Path = GEst.Expression.Path;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server
{
	class ExpertiseOneSluchProcessHandler : BaseHandler
	{
		/// <summary>
		/// Switch "OneSluchTariffCheckLogEnabled" with default "0"; when enabled, DoExpertise
		/// appends the computed rows to a daily tab-separated file.
		/// </summary>
		static BooleanSwitch OneSluchTariffCalculateLog = BooleanSwitchHolder.Create("OneSluchTariffCheckLogEnabled", "Логирование расчета справки о стоимости", "0");
		/// <summary>
		/// Keyed by the full source text of a code criterion and guarded by locking the dictionary
		/// itself. Failed compilations are stored as well, so a source with errors throws on every
		/// later case without being compiled again.
		/// </summary>
		static readonly Dictionary<string, System.CodeDom.Compiler.CompilerResults> compiledCriteria = new Dictionary<string, System.CodeDom.Compiler.CompilerResults>();

		/// <summary>
		/// Filled in Initialize and passed to every TariffValueGroupResolver built for tariff
		/// items, so Initialize must run before Prepare.
		/// </summary>
		ComponentInfo _tariffHolderInfo;

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> ret = base.GetProcessKeys();

			ret.Add(new ProcessKey("ExpertiseOneSluchProcess"));

			return ret;
		}

		/// <summary>
		/// Declares the tariff value groups holder as a dependency so that Initialize can look up
		/// its component info.
		/// </summary>
		public override IList<ComponentKey> GetReferences()
		{
			IList<ComponentKey> ret = base.GetReferences();

			ret.Add(TariffValueGroupsHolder.Key);

			return ret;
		}

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);

			_tariffHolderInfo = info.Provider.GetComponentInfo(TariffValueGroupsHolder.Key);
		}

		/// <summary>
		/// Any other process name, or an object that is not a SCHET_SLUCH, leaves processOutput
		/// unchanged.
		/// </summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			SCHET_SLUCH sch_sluch =null;
			if (process.Name == "ExpertiseOneSluchProcess" && (sch_sluch = process.Object as SCHET_SLUCH) != null)
			{
				List<Resolver> criteriaCollection = new List<Resolver>();

				// Only the invoice's received date is loaded here; it is needed below to drop
				// criteria items whose DateEnd is earlier.
				sch_sluch.FetchAttributes = new PathsCollection(
					new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaReceivedDate));

				sch_sluch.Fetch(false, true, System.Data.IsolationLevel.ReadUncommitted);

				SCHET sch = sch_sluch.SchetZap.Schet;

				Query q = new Query("IES.CRITERIA_GROUP");
				q.TempTableMode = true;

				// Combined condition: (material OR technical expertise) AND active AND the group's
				// entities include the IES.SCHET description index AND at least one child item is
				// a tariff or code item.
				Criteria c = new Criteria();

				Criteria c0 = new Criteria(ConditionType.Or);
				c0.Add(new Criterion(
					new Path(CRITERIA_GROUP.sichExpertiseType),
					new ChoiceOperand((int)ExpertiseType.Material, "IES.CRITERIA_GROUP", "ExpertiseType")));
				c0.Add(new Criterion(
					new Path(CRITERIA_GROUP.sichExpertiseType),
					new ChoiceOperand((int)ExpertiseType.Technical, "IES.CRITERIA_GROUP", "ExpertiseType")));
				c.Add(c0);
				c.Add(new Criterion(new Path(CRITERIA_GROUP.siaIsActive), new ConstOperand(true)));
				c.Add(new Criterion(
					CRITERIA_GROUP.sipEntities,
					new ConstOperand(BaseObject.GetObjectDescription("IES.SCHET").Index)));

				Criteria c1 = new Criteria(ConditionType.Or);
				c1.Add(new Criterion(
					new Path(BaseObject.SSObjectTypeID),
					new ConstOperand("IES.CRITERIA_ITEM_TARIFF"),
					CriterionOperator.IsObjectType));
				c1.Add(new Criterion(
					new Path(BaseObject.SSObjectTypeID),
					new ConstOperand("IES.CRITERIA_ITEM_CODE"),
					CriterionOperator.IsObjectType));

				CriterionChildExists e = new CriterionChildExists();
				e.Path = new Path(CRITERIA_GROUP.sicCriteriaItems);
				e.EntityName = "IES.CRITERIA_ITEM";
				e.Condition = c1;

				c.Add(e);

				q.Condition = c;
				q.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);

				QueryResult criteriaGroups = q.Run();

				// Attributes from all groups' compiled conditions are merged first, so the invoice
				// is fetched once before any condition is evaluated.
				PathsCollection returnAttrs = new PathsCollection();

				foreach (BaseObject obj in criteriaGroups)
				{
					CRITERIA_GROUP group = (CRITERIA_GROUP)obj;
					if (group.CompiledCondition != null)
					{
						Utilities.CollectRequiredAttributes(group.CompiledCondition, returnAttrs);
					}
				}

				sch.FetchAttributes = returnAttrs;

				sch.Fetch();

				foreach (BaseObject obj in criteriaGroups)
				{
					CRITERIA_GROUP group = (CRITERIA_GROUP)obj;

					// A group without a compiled condition applies unconditionally; otherwise its
					// condition, evaluated against the invoice, must return true.
					if (group.CompiledCondition == null || (bool)group.CompiledCondition.Evaluate(sch, null))
					{
						foreach (CRITERIA_ITEM item in group.CriteriaItems)
						{
							if (item is CRITERIA_ITEM_LEXEM)
							{
								continue;
							}

							// The comparison is strict, so an item ending on the receipt day is
							// still used, while one ending the day before is skipped.
							if (!item.DateEnd.IsNull && item.DateEnd.Value < sch.ReceivedDate.Value)
							{
								continue;
							}

							if (item is CRITERIA_ITEM_CODE)
							{
								using (Microsoft.CSharp.CSharpCodeProvider pcp = new Microsoft.CSharp.CSharpCodeProvider())
								{
									List<string> usings = new List<string>();

									using (StringReader sr = new StringReader((item as CRITERIA_ITEM_CODE).Source.Value))
									{
										string line;
										while ((line = sr.ReadLine()) != null)
										{
											line = line.Trim(new char[] { ' ', '\t' });
											if (line != string.Empty) usings.Add(line);
										}
									}

									// Project assemblies are resolved from the directory of the
									// executing assembly; framework assemblies are given by name.
									System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters();
									cp.ReferencedAssemblies.Add(GetFileNameWithPath("IES.Server.dll"));
									cp.ReferencedAssemblies.Add(GetFileNameWithPath("IES.Entities.dll"));
									cp.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Entities.dll"));
									cp.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Common.dll"));
									cp.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Expressions.dll"));
									cp.ReferencedAssemblies.Add("System.Xml.dll");
									cp.ReferencedAssemblies.Add("System.dll");

									cp.GenerateInMemory = true;
									cp.GenerateExecutable = false;
									cp.IncludeDebugInformation = true;

									// Each distinct source is compiled once and its assembly reused for later cases.
									System.CodeDom.Compiler.CompilerResults cr;
									lock (compiledCriteria)
									{
										if (!compiledCriteria.TryGetValue((item as CRITERIA_ITEM_CODE).Source.Value, out cr))
										{
											cr = pcp.CompileAssemblyFromSource(cp, (item as CRITERIA_ITEM_CODE).Source.Value);
											compiledCriteria[(item as CRITERIA_ITEM_CODE).Source.Value] = cr;
										}
									}

									// Only errors that are not warnings are counted, so a
									// compilation that produced only warnings still proceeds.
									if (cr.Errors.Count > 0)
									{
										StringBuilder errorMsg = new StringBuilder();

										int errorcount = 0;

										foreach (System.CodeDom.Compiler.CompilerError error in cr.Errors)
										if (!error.IsWarning)
										{
											errorcount++;
											errorMsg.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", 
												error.Line, error.Column, error.ErrorText));
										}

										if (errorcount > 0)
											throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errorcount,
												errorMsg.ToString()));
									}

									// Exactly one compiled type may implement an interface named
									// IResolver; finding none or several throws.
									Type[] ccTypes = cr.CompiledAssembly.GetTypes();

									Type t = null;
									foreach (Type ccType in ccTypes)
									{
										if (ccType.GetInterface("IResolver") != null)
										{
											if (t == null)
											{
												t = ccType;
											}
											else
											{
												throw new Exception("Неопределенность в выборе типа создаваемого класса");
											}
										}
									}
									if (t == null)
										throw new Exception("Типа создаваемого класса  не определен");

									IResolver obj1 = Activator.CreateInstance(t) as IResolver;
									// An instance that is neither a TariffCheckBase nor a
									// TariffValueGroupResolver is dropped without an error.
									if (obj1 != null && (
										obj1 is Expertise.TariffCheckBase ||
										obj1 is Expertise.TariffValueGroupResolver))
									{
										criteriaCollection.Add(new Resolver(obj1, item));
									}

								}
							}
							else
							{
								// Tariff items need no compilation; they are wrapped in a resolver
								// built from the holder info and the item's tariff agreement.
								if (item is CRITERIA_ITEM_TARIFF tCriteria)
								{
									criteriaCollection.Add(new Resolver(new Expertise.TariffValueGroupResolver(_tariffHolderInfo, tCriteria.TariffAgreement), item));
								}
							}
						}
					}
				}

				// The second case fetch covers what every resolver reports it needs, plus three
				// attributes that are always loaded.
				PathsCollection otherAttributes = new PathsCollection();
				foreach (var k in criteriaCollection)
				{
					k.resolver.CollectRequiredAttributes(otherAttributes, sch);
				}

				//Будут присутствовать обязательно, без условий и выбора провреиваемых колонок.
				otherAttributes.Add(SCHET_SLUCH.siaIDCASE);
				otherAttributes.Add(SCHET_SLUCH.siaSUMV);
				otherAttributes.Add(SCHET_SLUCH.sichOPLATA);

				sch_sluch.FetchAttributes = otherAttributes;

				sch_sluch.Fetch(false, true, System.Data.IsolationLevel.ReadUncommitted);

				TariffList calulatelist = new TariffList();

				DoExpertise(sch_sluch, criteriaCollection, calulatelist);

				// Resolvers are disposed only after DoExpertise has read all their rows.
				foreach(var k in criteriaCollection)
				{
					k.resolver.Dispose();
				}

				processOutput[process] = calulatelist;
			}
		}

		/// <summary>
		/// Runs the resolvers in list order. For each one, its innerListItem rows are appended
		/// after Evaluate, followed by one extra row holding only the description when that is
		/// non-empty. Any failure, including one in logging, is rethrown wrapped with the original
		/// as the inner exception.
		/// </summary>
		void DoExpertise(
			SCHET_SLUCH item, List<Resolver> resolvers, TariffList calulatelist)
		{
			try
			{
				foreach (Resolver k in resolvers)
				{
					if (k.resolver == null)
						continue;

					IResolver r = k.resolver;

					string descr;
					if (r is Expertise.TariffCheckBase)
					{
						r.Evaluate(item, out descr);

						calulatelist.TariffItems.AddRange((r as Expertise.TariffCheckBase).innerListItem);

						if (!string.IsNullOrEmpty(descr))
						{
							calulatelist.TariffItems.Add(new TariffItem() { Descr = descr });
						}
					}
					else if (r is Expertise.TariffValueGroupResolver valueGroup)
					{
						valueGroup.Evaluate(item, out descr);

						calulatelist.TariffItems.AddRange(valueGroup.innerListItem);

						if (!string.IsNullOrEmpty(descr))
						{
							calulatelist.TariffItems.Add(new TariffItem() { Descr = descr });
						}
					}
				}
				// The log goes into a CalculateLog folder beside the assembly, in a file named by
				// the current date such as 05-03-2024.Log. Text is appended, so every case logged
				// that day adds its own header line and rows.
				if (OneSluchTariffCalculateLog.Enabled)
				{
					string logPath = Assembly.GetExecutingAssembly().Location;
					logPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(logPath), "CalculateLog");
					if (!Directory.Exists(logPath))
					{
						Directory.CreateDirectory(logPath);
					}
					StringBuilder sb = new StringBuilder();
					sb.Append("Тип\tНаименование\tЗначение\tОкругление\tТекущее значение\tОписание").AppendLine();
					foreach (TariffItem item1 in calulatelist.TariffItems)
					{
						sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", item1.Type, item1.Name, item1.Value, item1.RoundValue, item1.StepValue, item1.Descr).AppendLine();
					}
					System.IO.File.AppendAllText(System.IO.Path.Combine(logPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now, item)), sb.ToString());
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка в расчете случая!", ex);
			}
		}

		/// <summary>
		/// Resolves a file name against the directory containing the executing assembly.
		/// </summary>
		string GetFileNameWithPath(string fileName)
		{
			return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
		}

		/// <summary>
		/// Pairs a resolver with the criteria item it was created from.
		/// </summary>
		struct Resolver
		{
			public IResolver resolver;
			public CRITERIA_ITEM criteria;

			public Resolver(IResolver resolver, CRITERIA_ITEM criteria)
			{
				this.resolver = resolver;
				this.criteria = criteria;
			}
		}
	}
}
