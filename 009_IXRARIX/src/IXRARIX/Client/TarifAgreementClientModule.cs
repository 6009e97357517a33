/*
 * Adds the pricing submenu entries, opens editing forms, and copies tariff agreements, tariff
 * groups, coefficient lexems and agreement coefficients. InitializeModule adds list commands to
 * the menu, and GetProcessKeys declares the process name and entity pairs that match the cases in
 * Prepare. DefineCommands adds "Копировать" context-menu commands whose process names are the copy
 * cases in Prepare. Each copy case fetches the source with the child paths its loops read, then
 * builds new children with AddNewChild and copies field by field. Every handled case clears
 * process.SendOnServer.
 */
namespace IXRARIX.Client
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using RaldaVia.Common;
	using RaldaVia.Client;
	using RaldaVia.Entities;
	using RaldaVia.Expressions;
	using GEst.Expression;
	using GEst.Processes.UI;
	using GEst.UI.Common;

	/// <summary>
	/// Implements IContextCommandProvider through DefineCommands at the end of the class, which
	/// supplies the process names that Prepare handles.
	/// </summary>
	internal class TarifAgreementClientModule : ClientModuleBase, IContextCommandProvider
	{
		#region Команды формирующие систему меню, панель инструментов и контекстное меню
		/// <summary>
		/// Метод вызывается для определения команд системы меню относящихся к модулю.
		/// </summary>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
			// The submenu is looked up by its caption, and all four list commands below are
			// appended to it in this order.
			RaldaVia.Commands.Commands pricing = commands["Ценообразование"];

			// Each list command pairs a caption with an entity name. All four of these entity
			// names also appear in GetProcessKeys as COMMAND_OPEN_FORM keys.
			OpenListCommand agreements = new OpenListCommand("Тарифные соглашения", "IES.TARIFF_AGREEMENT");
			// The command is assigned to a variable of the base Command type before Add, and that
			// variable is reused for each entry.
			RaldaVia.Commands.Command menuItem = agreements;
			pricing.Add(menuItem);

			OpenListCommand soulTariffs = new OpenListCommand("Годовые подушевые нормативы", "IES.SOUL_TARIFF");
			menuItem = soulTariffs;
			pricing.Add(menuItem);

			OpenListCommand smoFinance = new OpenListCommand("Финансирование СМО на ведение дел", "IES.SMO_FINANCE");
			menuItem = smoFinance;
			pricing.Add(menuItem);

			OpenListCommand staticSums = new OpenListCommand("Статичные суммы, установленные РФ", "IES.MIN_CBRF");
			menuItem = staticSums;
			pricing.Add(menuItem);
		}
		#endregion

		#region Команды открывающие формы

		public override List<ProcessKey> GetProcessKeys()
		{
			// Starts from the base list and appends 13 COMMAND_OPEN_FORM keys followed by 4 copy
			// keys, each pairing a process name with an entity name.
			List<ProcessKey> commands = base.GetProcessKeys();
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COEFFICIENT_LEXEM"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_AGREEMENT"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_SECTION"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.AGREEMENT_COEFFICIENT"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_GROUP"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.AGREEMENT_TARIFF"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SOUL_TARIFF"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_FINANCE"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MIN_CBRF"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CBRF_TYPE"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_PARAMETER"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_VALUE_GROUP"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TARIFF_VALUE_CONDITION"));
			// These four process names are the ones DefineCommands attaches to context-menu
			// commands and the ones Prepare switches on.
			commands.Add(new ProcessKey("CopyTariffAgreement", "IES.TARIFF_AGREEMENT"));
			commands.Add(new ProcessKey("CopyCoefficientLexem", "IES.COEFFICIENT_LEXEM"));
			commands.Add(new ProcessKey("CopyTariffGroup", "IES.TARIFF_GROUP"));
			commands.Add(new ProcessKey("CopyCoefficient", "IES.AGREEMENT_COEFFICIENT"));
			return commands;
		}

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			// The return value is discarded.
			process.GetParameter("Context");

			// ce stays null unless process.Object is a BaseObject. Every case below casts or reads
			// ce, so each one relies on the process carrying a BaseObject.
			BaseObject ce = null;
			if (process.Object is BaseObject)
			{
				ce = (BaseObject)process.Object;
			}
			// A process name with no matching case does nothing and leaves SendOnServer as it was.
			switch (process.Name)
			{
				case "CopyTariffAgreement":
				{
					// This is a hard cast, so an object of another type throws
					// InvalidCastException.
					var tariffAgreement = (IXRARIX.Entities.TARIFF_AGREEMENT)ce;
					// The fetch paths load all of the agreement's own attributes, its
					// coefficients, its groups and the tariffs inside each group. The copy loops
					// below read all of these.
					var expandTariffAgreement = new PathsCollection();
					expandTariffAgreement.Add(Step.All);
					expandTariffAgreement.Add(new Path(new ILexem[] { IXRARIX.Entities.TARIFF_AGREEMENT.sicAgreementCoefficients, Step.All }));
					expandTariffAgreement.Add(new Path(new ILexem[] { IXRARIX.Entities.TARIFF_AGREEMENT.sicTariffGroups, Step.All }));
					expandTariffAgreement.Add(new Path(new ILexem[] { IXRARIX.Entities.TARIFF_AGREEMENT.sicTariffGroups, IXRARIX.Entities.TARIFF_GROUP.sicAgreementTariffs, Step.All }));
					tariffAgreement.FetchAttributes = expandTariffAgreement;
					tariffAgreement.Fetch(true, true);
					// Builds a brand-new agreement that only receives values. The source agreement
					// is read but never saved.
					var ta = (IXRARIX.Entities.TARIFF_AGREEMENT)BaseObject.GetInstance("IES.TARIFF_AGREEMENT", true);
					// Code is copied unchanged, so the source and the copy share a code. Only the
					// name gets a suffix, built from DateTime.Now formatted for the current
					// culture.
					ta.Code.Value = tariffAgreement.Code.Value;
					ta.Name.Value = String.Format("{0} (Копия от {1})", tariffAgreement.Name.Value, DateTime.Now);
					ta.DateBegin.Value = tariffAgreement.DateBegin.Value;
					// Unlike the optional references further down, TariffSection goes to
					// CreateOrCopy with no null check.
					ta.TariffSection = EntityFactory.CreateOrCopy<IXRARIX.Entities.TARIFF_SECTION>(tariffAgreement.TariffSection, (ObjectModelData)null);
					// For each source coefficient, a child is added to the new agreement and its
					// fields are copied. The same field list is repeated in the CopyCoefficient
					// case, so a field change must be made in both places.
					foreach (IXRARIX.Entities.AGREEMENT_COEFFICIENT a in tariffAgreement.AgreementCoefficients)
					{
						var coefficient = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)ta.AgreementCoefficients.AddNewChild();
						coefficient.Name.Value = a.Name.Value;
						coefficient.Priority.Value = a.Priority.Value;
						// Coefficient and CalcCoefficient are assigned only when set, so the new
						// child keeps its own default otherwise. The boolean flags below turn null
						// into false: for example, a null IsRdop becomes false.
						if (!a.Coefficient.IsNull)
							coefficient.Coefficient.Value = a.Coefficient.Value;
						if (!a.CalcCoefficient.IsNull)
							coefficient.CalcCoefficient.Value = a.CalcCoefficient.Value;
						coefficient.CustomCondition.Value = a.CustomCondition.IsNull ? null : a.CustomCondition.Value;
						coefficient.IsRdop.Value = !a.IsRdop.IsNull && a.IsRdop.Value;
						coefficient.IsRvreat.Value = !a.IsRvreat.IsNull && a.IsRvreat.Value;
						coefficient.CoefficientLexem = a.CoefficientLexem == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.COEFFICIENT_LEXEM>(a.CoefficientLexem, (ObjectModelData)null);
						coefficient.Lpu = a.Lpu == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.F003_MO>(a.Lpu, (ObjectModelData)null);
						coefficient.IsMTR.Value = !a.IsMTR.IsNull && a.IsMTR.Value;
						coefficient.IsKslp.Value = !a.IsKslp.IsNull && a.IsKslp.Value;
						coefficient.IsRound.Value = !a.IsRound.IsNull && a.IsRound.Value;
						coefficient.EntPath.Value = a.EntPath.IsNull ? null : a.EntPath.Value;
						// GroupName and SysDescription are tested as references rather than with
						// IsNull.
						coefficient.GroupName.Value = a.GroupName == null ? null : a.GroupName.Value;
						coefficient.SysDescription.Value = a.SysDescription == null ? null : a.SysDescription.Value;
						coefficient.IsCalculateAndNotMultiply.Value = !a.IsCalculateAndNotMultiply.IsNull && a.IsCalculateAndNotMultiply.Value;
						coefficient.Entities = a.Entities == null ? null : EntityFactory.CreateOrCopy<RaldaVia.Entities.ENTITIES>(a.Entities, (ObjectModelData)null);
						// Decimals goes through the raw attribute get/set rather than a typed
						// property.
						coefficient.SetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals, a.GetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals));
					}
					// Copies groups two levels deep: each new group gets new copies of its
					// agreement tariffs. The tariff field list matches the loop in
					// CopyTariffGroup.
					foreach (IXRARIX.Entities.TARIFF_GROUP a in tariffAgreement.TariffGroups)
					{
						var tariffGroup = (IXRARIX.Entities.TARIFF_GROUP)ta.TariffGroups.AddNewChild();
						tariffGroup.Name.Value = a.Name.Value;
						tariffGroup.Priority.Value = a.Priority.Value;
						tariffGroup.Condition.Value = a.Condition.IsNull ? null : a.Condition.Value;
						tariffGroup.EntPath.Value = a.EntPath.IsNull ? null : a.EntPath.Value;
						tariffGroup.Entities = a.Entities == null ? null : EntityFactory.CreateOrCopy<RaldaVia.Entities.ENTITIES>(a.Entities, (ObjectModelData)null);
						foreach (IXRARIX.Entities.AGREEMENT_TARIFF t in a.AgreementTariffs)
						{
							var tariff = (IXRARIX.Entities.AGREEMENT_TARIFF)tariffGroup.AgreementTariffs.AddNewChild();
							tariff.Name.Value = t.Name.Value;
							tariff.Priority.Value = t.Priority.Value;
							if (!t.Tariff.IsNull)
								tariff.Tariff.Value = t.Tariff.Value;
							if (!t.TariffLexem.IsNull)
								tariff.TariffLexem.Value = t.TariffLexem.Value;
							tariff.CustomLexem.Value = t.CustomLexem.IsNull ? null : t.CustomLexem.Value;
							tariff.IsDays.Value = !t.IsDays.IsNull && t.IsDays.Value;
							tariff.CoefficientLexem = t.CoefficientLexem == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.COEFFICIENT_LEXEM>(t.CoefficientLexem, (ObjectModelData)null);
							tariff.SchetTariffType = t.SchetTariffType == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.SCHET_TARIFF_TYPE>(t.SchetTariffType, (ObjectModelData)null);
							// TariffType and IsNotCoefficients are copied with no null check,
							// unlike the nullable fields above.
							tariff.TariffType.Value = t.TariffType.Value;
							tariff.IsNotCoefficients.Value = t.IsNotCoefficients.Value;
						}
					}
					process.SendOnServer = false;
					// A single Save call is made here, on the new agreement only.
					ta.Save();
					break;
				}
				case "CopyCoefficientLexem":
				{
					// Nothing is saved in this case. The new lexem is handed to a nested
					// COMMAND_OPEN_FORM process instead.
					var lexem = (IXRARIX.Entities.COEFFICIENT_LEXEM)ce;
					// Only the lexem's own attributes are fetched, with the parameterless Fetch.
					lexem.FetchAttributes = new PathsCollection(Step.All);
					lexem.Fetch();
					var newLexem = (IXRARIX.Entities.COEFFICIENT_LEXEM)BaseObject.GetInstance("IES.COEFFICIENT_LEXEM", true);
					if (!lexem.Condition.IsNull) newLexem.Condition.Value = lexem.Condition.Value;
					newLexem.Code.Value = lexem.Code.Value;
					newLexem.Name.Value = lexem.Name.Value;
					// Entities is assigned directly rather than through CreateOrCopy, which every
					// other case uses.
					newLexem.Entities = lexem.Entities;
					process.Add(new Process("COMMAND_OPEN_FORM", newLexem));
					process.SendOnServer = false;
					break;
				}
				case "CopyTariffGroup":
				{
					// The fetch paths cover the group's own attributes, its parent agreement and
					// all of its tariffs.
					var tariffGroup = (IXRARIX.Entities.TARIFF_GROUP)ce;
					var expand = new PathsCollection();
					expand.Add(Step.All);
					expand.Add(new Path(IXRARIX.Entities.TARIFF_GROUP.sipTariffAgreement));
					expand.Add(new Path(new ILexem[] { IXRARIX.Entities.TARIFF_GROUP.sicAgreementTariffs, Step.All }));
					tariffGroup.FetchAttributes = expand;
					tariffGroup.Fetch(true, true);
					var tariffAgreement = tariffGroup.TariffAgreement;

					// The copy is added to the same parent agreement as the source, making it a
					// sibling, and its name is copied without any suffix.
					var newTariffGroup = (IXRARIX.Entities.TARIFF_GROUP)tariffAgreement.TariffGroups.AddNewChild();
					newTariffGroup.Name.Value = tariffGroup.Name.Value;
					newTariffGroup.Priority.Value = tariffGroup.Priority.Value;
					newTariffGroup.Condition.Value = tariffGroup.Condition.IsNull ? null : tariffGroup.Condition.Value;
					newTariffGroup.EntPath.Value = tariffGroup.EntPath.IsNull ? null : tariffGroup.EntPath.Value;
					newTariffGroup.Entities = tariffGroup.Entities == null ? null : EntityFactory.CreateOrCopy<RaldaVia.Entities.ENTITIES>(tariffGroup.Entities, (ObjectModelData)null);

					foreach (IXRARIX.Entities.AGREEMENT_TARIFF a in tariffGroup.AgreementTariffs)
					{
						var newTariff = (IXRARIX.Entities.AGREEMENT_TARIFF)newTariffGroup.AgreementTariffs.AddNewChild();
						newTariff.Name.Value = a.Name.Value;
						newTariff.Priority.Value = a.Priority.Value;
						if (!a.Tariff.IsNull) {
							newTariff.Tariff.Value = a.Tariff.Value;
						}
						if (!a.TariffLexem.IsNull) {
							newTariff.TariffLexem.Value = a.TariffLexem.Value;
						}
						newTariff.CustomLexem.Value = a.CustomLexem.IsNull ? null : a.CustomLexem.Value;
						newTariff.IsDays.Value = !a.IsDays.IsNull && a.IsDays.Value;
						newTariff.CoefficientLexem = a.CoefficientLexem == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.COEFFICIENT_LEXEM>(a.CoefficientLexem, (ObjectModelData)null);
						newTariff.SchetTariffType = a.SchetTariffType == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.SCHET_TARIFF_TYPE>(a.SchetTariffType, (ObjectModelData)null);
						newTariff.TariffType.Value = a.TariffType.Value;
						newTariff.IsNotCoefficients.Value = a.IsNotCoefficients.Value;
					}
					process.SendOnServer = false;
					// The parent agreement that now holds the new group is the object saved.
					tariffAgreement.Save();
					break;
				}
				case "CopyCoefficient":
				{
					// Works like CopyTariffGroup: the parent agreement is fetched, the copy is
					// added beside the source, and the parent is saved.
					var coefficient = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)ce;
					var expandCoefficient = new PathsCollection();
					expandCoefficient.Add(Step.All);
					expandCoefficient.Add(new Path(IXRARIX.Entities.AGREEMENT_COEFFICIENT.sipTariffAgreement));
					coefficient.FetchAttributes = expandCoefficient;
					coefficient.Fetch(true, true);
					var tariffAgreement = coefficient.TariffAgreement;
					var newCoefficient = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)tariffAgreement.AgreementCoefficients.AddNewChild();
					newCoefficient.Name.Value = coefficient.Name.Value;
					newCoefficient.Priority.Value = coefficient.Priority.Value;
					if (!coefficient.Coefficient.IsNull)
						newCoefficient.Coefficient.Value = coefficient.Coefficient.Value;
					if (!coefficient.CalcCoefficient.IsNull)
						newCoefficient.CalcCoefficient.Value = coefficient.CalcCoefficient.Value;
					newCoefficient.CustomCondition.Value = coefficient.CustomCondition.IsNull ? null : coefficient.CustomCondition.Value;
					newCoefficient.IsRdop.Value = !coefficient.IsRdop.IsNull && coefficient.IsRdop.Value;
					newCoefficient.IsRvreat.Value = !coefficient.IsRvreat.IsNull && coefficient.IsRvreat.Value;
					newCoefficient.CoefficientLexem = coefficient.CoefficientLexem == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.COEFFICIENT_LEXEM>(coefficient.CoefficientLexem, (ObjectModelData)null);
					newCoefficient.Lpu = coefficient.Lpu == null ? null : EntityFactory.CreateOrCopy<IXRARIX.Entities.F003_MO>(coefficient.Lpu, (ObjectModelData)null);
					newCoefficient.IsMTR.Value = !coefficient.IsMTR.IsNull && coefficient.IsMTR.Value;
					newCoefficient.IsKslp.Value = !coefficient.IsKslp.IsNull && coefficient.IsKslp.Value;
					newCoefficient.IsRound.Value = !coefficient.IsRound.IsNull && coefficient.IsRound.Value;
					newCoefficient.EntPath.Value = coefficient.EntPath.IsNull ? null : coefficient.EntPath.Value;
					newCoefficient.GroupName.Value = coefficient.GroupName == null ? null : coefficient.GroupName.Value;
					newCoefficient.SysDescription.Value = coefficient.SysDescription == null ? null : coefficient.SysDescription.Value;
					newCoefficient.IsCalculateAndNotMultiply.Value = !coefficient.IsCalculateAndNotMultiply.IsNull && coefficient.IsCalculateAndNotMultiply.Value;
					newCoefficient.Entities = coefficient.Entities == null ? null : EntityFactory.CreateOrCopy<RaldaVia.Entities.ENTITIES>(coefficient.Entities, (ObjectModelData)null);
					newCoefficient.SetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals, coefficient.GetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals));
					process.SendOnServer = false;
					tariffAgreement.Save();
					break;
				}
				case "COMMAND_OPEN_FORM":
				{
					IForm form = null;
					// Picks a form by the object's DataName, matched against a mix of string
					// literals and _Entity constants. A DataName that matches no case leaves form
					// null, so no form process is added, but SendOnServer is still cleared.
					switch (ce.DataName)
					{
						case "IES.COEFFICIENT_LEXEM":
							form = new CoefficientLexemForm();
							break;
						case IXRARIX.Entities.TARIFF_SECTION._Entity:
							form = new TariffSectionForm();
							break;
						case IXRARIX.Entities.TARIFF_AGREEMENT._Entity:
							form = new TariffAgreementForm2();
							break;
						case "IES.AGREEMENT_COEFFICIENT":
							form = new AgreementCoefficientForm();
							break;
						case IXRARIX.Entities.TARIFF_GROUP._Entity:
							form = new TariffGroupForm();
							break;
						case "IES.AGREEMENT_TARIFF":
							form = new AgreementTariffForm();
							break;
						// These four entities share the generic AutoDataForm, and IES.CBRF_TYPE is
						// matched by a literal.
						case IXRARIX.Entities.SOUL_TARIFF._Entity:
						case IXRARIX.Entities.SMO_FINANCE._Entity:
						case IXRARIX.Entities.MIN_CBRF._Entity:
						case "IES.CBRF_TYPE":
							form = new AutoDataForm();
							break;
						case "IES.TARIFF_VALUE_GROUP":
							form = new TariffValueGroupForm();
							break;
						case IXRARIX.Entities.TARIFF_VALUE_CONDITION._Entity:
							// New conditions get prefilled only when the list parameters carry a
							// TARIFF_VALUE_GROUP parent. In every other case the form opens with
							// the object left as it is.
							if (ce.IsNew)
							{
								var groupParameter = process.GetParameter("ListFormParametersParamName") as GEst.Common.UI.StandardListFormParameters;
								if (groupParameter != null)
								{
									var group = groupParameter.ParentObject as IXRARIX.Entities.TARIFF_VALUE_GROUP;
									if (group != null)
									{
										// ce is typed BaseObject, so SetAttribute with path
										// constants is used. The group's Entities and
										// TariffAgreement both go through CreateOrCopy.
										ce.SetAttribute(IXRARIX.Entities.TARIFF_VALUE_CONDITION.sipEntities, EntityFactory.CreateOrCopy<RaldaVia.Entities.ENTITIES>(group.Entities, (ObjectModelData)null));
										ce.SetAttribute(IXRARIX.Entities.TARIFF_VALUE_CONDITION.sipTariffAgreement, EntityFactory.CreateOrCopy<IXRARIX.Entities.TARIFF_AGREEMENT>(group.TariffAgreement, (ObjectModelData)null));
									}
								}
							}
							form = new TariffValueConditionForm();
							break;
						case IXRARIX.Entities.TARIFF_PARAMETER._Entity:
							form = new TariffParameterForm();
							break;
					}
					if (form != null)
					{
						// The form receives the object and this module as its SchemaComponent, and
						// is then opened through a nested COMMAND_OPEN_FORM process.
						form.Data = ce;
						form.SchemaComponent = this;
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
					break;
				}
			}
		}
		#endregion

		#region Методы вызывающиеся при получении увеличения команд в контекстном меню списочной формы

		/// <summary>
		/// Adds one "Копировать" command per matching entity type, bound to the copy process names
		/// that Prepare handles. For agreements and groups, the delete command is removed unless
		/// AdministrationClientModule.IsLoaded() returns true. Lexems and coefficients keep their
		/// delete command. context and requestType are not read.
		/// </summary>
		public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			if (bo is IXRARIX.Entities.TARIFF_AGREEMENT)
			{
				if (!AdministrationClientModule.IsLoaded())
				{
					collection.RemoveByName(BaseObject.DeleteObjectCommandName);
				}
				// The two null arguments are passed to AddToAll the same way in all four branches.
				collection.AddToAll(ProcessCommand.CreateForObject("Копировать", "CopyTariffAgreement"), null, null);
			}
			else if (bo is IXRARIX.Entities.TARIFF_GROUP)
			{
				if (!AdministrationClientModule.IsLoaded())
				{
					collection.RemoveByName(BaseObject.DeleteObjectCommandName);
				}
				collection.AddToAll(ProcessCommand.CreateForObject("Копировать", "CopyTariffGroup"), null, null);
			}
			else if (bo is IXRARIX.Entities.COEFFICIENT_LEXEM)
			{
				collection.AddToAll(ProcessCommand.CreateForObject("Копировать", "CopyCoefficientLexem"), null, null);
			}
			else if (bo is IXRARIX.Entities.AGREEMENT_COEFFICIENT)
			{
				collection.AddToAll(ProcessCommand.CreateForObject("Копировать", "CopyCoefficient"), null, null);
			}
		}

		#endregion
	}
}
