/*
 * Adds a pricing sub-group of buttons to the client command tree, tells the host which process
 * names and entity types the module handles, and runs those processes on the client.
 * ProcessCommand either opens a form for an entity or copies one. A tariff agreement is copied
 * whole into a new agreement that is saved at once. A tariff group or coefficient is copied into
 * its own parent agreement, and a coefficient lexem is copied into a new entity that opens in a
 * form. AddToRibbon adds the copy buttons whose process names ProcessCommand switches on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GEst.UI.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
namespace IXRARIX.Client
{
	/// <summary>
	/// Client module that also extends the entity ribbon, so it takes part both in building the
	/// command tree and in building per-entity ribbons.
	/// </summary>
	class TarifAgreementClientModule : ClientModuleBase, IRibbonExtender
	{
		#region ClientModuleBase

		/// <summary>
		/// Each of the four commands gets its own CommandItemGroup with one button, all under one
		/// new sub-group. Each command is tied to an entity type through EntityTypeName and starts
		/// disabled.
		/// </summary>
		public override void InitializeModule(CommandCollection commands, Hashtable features)
		{
			CommandCollection commandCollection = commands.CreateNewSubGroup("Ценообразование");
			Command item = new Command
			{
				Caption = "Тарифные соглашения",
				EntityTypeName = "IXRARIX.TARIFF_AGREEMENT",
				Enabled = false
			};
			CommandItemGroup commandItemGroup = CommandItemGroup.Create(CommandItemFactory.CreateButton(item));
			commandCollection.Add(commandItemGroup);
			Command item2 = new Command
			{
				Caption = "Годовые подушевые нормативы",
				EntityTypeName = "IXRARIX.SOUL_TARIFF",
				Enabled = false
			};
			commandItemGroup = CommandItemGroup.Create(CommandItemFactory.CreateButton(item2));
			commandCollection.Add(commandItemGroup);
			Command item3 = new Command
			{
				Caption = "Финансирование СМО на ведение дел",
				EntityTypeName = "IXRARIX.SMO_FINANCE",
				Enabled = false
			};
			commandItemGroup = CommandItemGroup.Create(CommandItemFactory.CreateButton(item3));
			commandCollection.Add(commandItemGroup);
			Command item4 = new Command
			{
				Caption = "Статичные суммы, установленные РФ",
				EntityTypeName = "IXRARIX.MIN_CBRF",
				Enabled = false
			};
			commandItemGroup = CommandItemGroup.Create(CommandItemFactory.CreateButton(item4));
			commandCollection.Add(commandItemGroup);
		}

		/// <summary>
		/// Keeps the base registrations and adds twelve open-form pairs plus four copy pairs, each
		/// a process name with an entity type. Every type registered for COMMAND_OPEN_FORM has a
		/// matching case in the form switch of ProcessCommand.
		/// </summary>
		public override List<ProcessRegistration> GetCommands()
		{
			List<ProcessRegistration> list = base.GetCommands();
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.COEFFICIENT_LEXEM"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_AGREEMENT"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_SECTION"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.AGREEMENT_COEFFICIENT"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_GROUP"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.AGREEMENT_TARIFF"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.SOUL_TARIFF"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.SMO_FINANCE"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.MIN_CBRF"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.CBRF_TYPE"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_PARAMETER"));
			list.Add(new ProcessRegistration("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_VALUE_GROUP"));
			list.Add(new ProcessRegistration("CopyTariffAgreement", "IXRARIX.TARIFF_AGREEMENT"));
			list.Add(new ProcessRegistration("CopyCoefficientLexem", "IXRARIX.COEFFICIENT_LEXEM"));
			list.Add(new ProcessRegistration("CopyTariffGroup", "IXRARIX.TARIFF_GROUP"));
			list.Add(new ProcessRegistration("CopyCoefficient", "IXRARIX.AGREEMENT_COEFFICIENT"));
			return list;
		}

		public override void ProcessCommand(Process process, ProcessOutput processOutput)
		{
			process.GetParameter("Context");
			// entity stays null when the process object is not an Entity; every case below reads
			// it.
			Entity entity = null;
			if (process.Object is Entity)
			{
				entity = (Entity)process.Object;
			}
			switch (process.Name)
			{
			case "CopyTariffAgreement":
			{
				TariffAgreement tariffAgreement = (TariffAgreement)entity;
				PropertySelection selection = new PropertySelection();
				selection.Include(Property.All);
				// The paths load the coefficients, the groups and each group's tariffs along with
				// the agreement, so the copy loops below work on fully loaded collections.
				selection.IncludePath(new PropertyPath(new PropertyReference[] { TariffAgreement.CoefficientsProperty, Property.All }));
				selection.IncludePath(new PropertyPath(new PropertyReference[] { TariffAgreement.GroupsProperty, Property.All }));
				selection.IncludePath(new PropertyPath(new PropertyReference[] { TariffAgreement.GroupsProperty, TariffGroup.TariffsProperty, Property.All }));
				tariffAgreement.Load(selection);
				tariffAgreement.LoadRelated(true, true);
				TariffAgreement copy = (TariffAgreement)Entity.CreateNew("IXRARIX.TARIFF_AGREEMENT", true);
				copy.Code.SetString(tariffAgreement.Code.GetString());
				// Only the name marks the copy: the source name gets a suffix with the current
				// local time, while the code is copied unchanged.
				copy.Name.SetString(string.Format("{0} (Копия от {1})", tariffAgreement.Name.GetString(), DateTime.Now));
				copy.Period.SetDate(tariffAgreement.Period.GetDate());
				// The copy gets a clone of the source organization rather than the same reference.
				copy.Organization = (Organization)tariffAgreement.Organization.Clone();
				foreach (AgreementCoefficient coefficient in tariffAgreement.Coefficients)
				{
					AgreementCoefficient newCoefficient = (AgreementCoefficient)copy.Coefficients.AddNew();
					// Passing true copies the default flag as well, since the whole agreement is
					// being duplicated.
					CopyCoefficientValues(coefficient, newCoefficient, true);
				}
				foreach (TariffGroup group in tariffAgreement.Groups)
				{
					TariffGroup newGroup = (TariffGroup)copy.Groups.AddNew();
					CopyTariffGroupValues(group, newGroup);
				}
				// Each handled case sets SendOnServer to false, so the process is finished here on
				// the client.
				process.SendOnServer = false;
				// The new agreement is saved with its added coefficients and groups, and no form
				// is opened for it.
				copy.Save();
				break;
			}
			case "CopyCoefficientLexem":
			{
				CoefficientLexem coefficientLexem = (CoefficientLexem)entity;
				coefficientLexem.Load(new PropertySelection(Property.All));
				coefficientLexem.Refresh();
				// Unlike the other copies, the new lexem is not saved here. It is handed to an
				// open process, so it appears in a form for the user.
				CoefficientLexem newLexem = (CoefficientLexem)Entity.CreateNew("IXRARIX.COEFFICIENT_LEXEM", true);
				// Code is set only when the source has one; name, description and expression are
				// always copied.
				if (!coefficientLexem.Code.IsEmpty())
				{
					newLexem.Code.SetString(coefficientLexem.Code.GetString());
				}
				newLexem.Name.SetString(coefficientLexem.Name.GetString());
				newLexem.Description.SetString(coefficientLexem.Description.GetString());
				newLexem.Expression = coefficientLexem.Expression;
				process.Add(ProcessFactory.CreateOpenProcess(newLexem, true));
				process.SendOnServer = false;
				break;
			}
			case "CopyTariffGroup":
			{
				TariffGroup tariffGroup = (TariffGroup)entity;
				PropertySelection selection = new PropertySelection();
				selection.Include(Property.All);
				// Loading the agreement path makes tariffGroup.Agreement usable below, and the
				// tariffs path gives CopyTariffGroupValues the tariffs to rebuild.
				selection.IncludePath(new PropertyPath(TariffGroup.AgreementProperty));
				selection.IncludePath(new PropertyPath(new PropertyReference[] { TariffGroup.TariffsProperty, Property.All }));
				tariffGroup.Load(selection);
				tariffGroup.LoadRelated(true, true);
				TariffAgreement agreement = tariffGroup.Agreement;
				TariffGroup newGroup = (TariffGroup)agreement.Groups.AddNew();
				CopyTariffGroupValues(tariffGroup, newGroup);
				process.SendOnServer = false;
				// The new group is added to the same parent agreement, so saving that agreement
				// saves the group.
				agreement.Save();
				break;
			}
			case "CopyCoefficient":
			{
				AgreementCoefficient coefficient = (AgreementCoefficient)entity;
				PropertySelection selection = new PropertySelection();
				selection.Include(Property.All);
				selection.IncludePath(new PropertyPath(AgreementCoefficient.AgreementProperty));
				coefficient.Load(selection);
				coefficient.LoadRelated(true, true);
				TariffAgreement agreement = coefficient.Agreement;
				AgreementCoefficient newCoefficient = (AgreementCoefficient)agreement.Coefficients.AddNew();
				// False leaves IsDefault unset on the duplicate in the same agreement, so the
				// source's default flag is not copied.
				CopyCoefficientValues(coefficient, newCoefficient, false);
				process.SendOnServer = false;
				agreement.Save();
				break;
			}
			case "COMMAND_OPEN_FORM":
			{
				IForm form = null;
				// Four reference types share AutoDataForm. A type with no case leaves form null,
				// so no open process is added, but SendOnServer is still cleared.
				switch (entity.GetEntityTypeName())
				{
				case "IXRARIX.COEFFICIENT_LEXEM":
					form = new CoefficientLexemForm();
					break;
				case "IXRARIX.TARIFF_SECTION":
					form = new TariffSectionForm();
					break;
				case "IXRARIX.TARIFF_AGREEMENT":
					form = new TariffAgreementForm2();
					break;
				case "IXRARIX.AGREEMENT_COEFFICIENT":
					form = new AgreementCoefficientForm();
					break;
				case "IXRARIX.TARIFF_GROUP":
					form = new TariffGroupForm();
					break;
				case "IXRARIX.AGREEMENT_TARIFF":
					form = new AgreementTariffForm();
					break;
				case "IXRARIX.MIN_CBRF":
				case "IXRARIX.CBRF_TYPE":
				case "IXRARIX.SMO_FINANCE":
				case "IXRARIX.SOUL_TARIFF":
					form = new AutoDataForm();
					break;
				case "IXRARIX.TARIFF_VALUE_GROUP":
					form = new TariffValueGroupForm();
					break;
				case "IXRARIX.TARIFF_PARAMETER":
					form = new TariffParameterForm();
					break;
				}
				if (form != null)
				{
					form.Data = entity;
					process.Add(new Process("COMMAND_OPEN_FORM", form));
				}
				process.SendOnServer = false;
				break;
			}
			}
		}
		#endregion

		/// <summary>
		/// Copies one coefficient's fields onto a new target. Priority and Code are left untouched
		/// when the source is empty, while Formula and Description are set to null.
		/// FormulaDescription and Comment are checked for a null field object rather than for
		/// emptiness. Referenced entities are cloned or set to null, and display settings are
		/// copied as a raw property value.
		/// </summary>
		private static void CopyCoefficientValues(AgreementCoefficient source, AgreementCoefficient target, bool copyIsDefault)
		{
			target.Name.SetString(source.Name.GetString());
			target.Value.SetDecimal(source.Value.GetDecimal());
			if (!source.Priority.IsEmpty())
			{
				target.Priority.SetInt32(source.Priority.GetInt32());
			}
			if (!source.Code.IsEmpty())
			{
				target.Code.SetString(source.Code.GetString());
			}
			target.Formula.SetString(source.Formula.IsEmpty() ? null : source.Formula.GetString());
			// An empty flag becomes false: empty gives false, stored false gives false, and only
			// stored true gives true. The same pattern is used for the other flags here.
			target.IsHiddenForEdit.SetBoolean(!source.IsHiddenForEdit.IsEmpty() && source.IsHiddenForEdit.GetBoolean());
			target.IsHiddenForDelete.SetBoolean(!source.IsHiddenForDelete.IsEmpty() && source.IsHiddenForDelete.GetBoolean());
			target.Lexem = source.Lexem == null ? null : (CoefficientLexem)source.Lexem.Clone();
			target.CoefficientType = source.CoefficientType == null ? null : (CoefficientType)source.CoefficientType.Clone();
			target.IsClosed.SetBoolean(!source.IsClosed.IsEmpty() && source.IsClosed.GetBoolean());
			target.ShowValue.SetBoolean(!source.ShowValue.IsEmpty() && source.ShowValue.GetBoolean());
			target.IsCalculated.SetBoolean(!source.IsCalculated.IsEmpty() && source.IsCalculated.GetBoolean());
			target.Description.SetString(source.Description.IsEmpty() ? null : source.Description.GetString());
			target.FormulaDescription.SetString(source.FormulaDescription == null ? null : source.FormulaDescription.GetString());
			target.Comment.SetString(source.Comment == null ? null : source.Comment.GetString());
			if (copyIsDefault)
			{
				target.IsDefault.SetBoolean(!source.IsDefault.IsEmpty() && source.IsDefault.GetBoolean());
			}
			target.Section = source.Section == null ? null : (TariffSection)source.Section.Clone();
			target.SetValue(AgreementCoefficient.DisplaySettingsProperty, source.GetValue(AgreementCoefficient.DisplaySettingsProperty));
		}

		/// <summary>
		/// Copies a group's own fields, then builds one new tariff in target.Tariffs for each
		/// source tariff. Both callers load the Tariffs path before calling, so the loop sees the
		/// stored tariffs.
		/// </summary>
		private static void CopyTariffGroupValues(TariffGroup source, TariffGroup target)
		{
			target.Name.SetString(source.Name.GetString());
			target.SortOrder.SetDecimal(source.SortOrder.GetDecimal());
			// Empty code or formula is written as null on the new group instead of being skipped.
			target.Code.SetString(source.Code.IsEmpty() ? null : source.Code.GetString());
			target.Formula.SetString(source.Formula.IsEmpty() ? null : source.Formula.GetString());
			target.Section = source.Section == null ? null : (TariffSection)source.Section.Clone();
			foreach (AgreementTariff tariff in source.Tariffs)
			{
				AgreementTariff newTariff = (AgreementTariff)target.Tariffs.AddNew();
				newTariff.Name.SetString(tariff.Name.GetString());
				newTariff.Amount.SetDecimal(tariff.Amount.GetDecimal());
				if (!tariff.Priority.IsEmpty())
				{
					newTariff.Priority.SetInt32(tariff.Priority.GetInt32());
				}
				if (!tariff.Code.IsEmpty())
				{
					newTariff.Code.SetString(tariff.Code.GetString());
				}
				newTariff.Formula.SetString(tariff.Formula.IsEmpty() ? null : tariff.Formula.GetString());
				newTariff.IsDisabled.SetBoolean(!tariff.IsDisabled.IsEmpty() && tariff.IsDisabled.GetBoolean());
				newTariff.Lexem = tariff.Lexem == null ? null : (CoefficientLexem)tariff.Lexem.Clone();
				newTariff.Parameter = tariff.Parameter == null ? null : (TariffParameter)tariff.Parameter.Clone();
				// The parameter value is copied untyped, so the new tariff gets whatever kind of
				// value the source holds.
				newTariff.ParameterValue.SetValue(tariff.ParameterValue.GetValue());
				newTariff.IsRounded.SetBoolean(tariff.IsRounded.GetBoolean());
			}
		}

		/// <summary>
		/// Only the first matching entity type adds a button. Each button's process name equals a
		/// copy case in ProcessCommand. For agreements and groups, the admin ribbon page is removed
		/// when the administration module is not loaded; lexems and coefficients keep it.
		/// </summary>
		public void AddToRibbon(CommandCollection collection, Entity bo, string context, RequestType requestType)
		{
			if (bo is TariffAgreement)
			{
				if (!AdministrationClientModule.IsLoaded())
				{
					collection.Remove(Entity.RIBBON_ADMIN_PAGE);
				}
				collection.AddItem(CommandItemFactory.CreateProcessButton("Копировать", "CopyTariffAgreement"), null, null);
			}
			else if (bo is TariffGroup)
			{
				if (!AdministrationClientModule.IsLoaded())
				{
					collection.Remove(Entity.RIBBON_ADMIN_PAGE);
				}
				collection.AddItem(CommandItemFactory.CreateProcessButton("Копировать", "CopyTariffGroup"), null, null);
			}
			else if (bo is CoefficientLexem)
			{
				collection.AddItem(CommandItemFactory.CreateProcessButton("Копировать", "CopyCoefficientLexem"), null, null);
			}
			else if (bo is AgreementCoefficient)
			{
				collection.AddItem(CommandItemFactory.CreateProcessButton("Копировать", "CopyCoefficient"), null, null);
			}
		}
	}
}
