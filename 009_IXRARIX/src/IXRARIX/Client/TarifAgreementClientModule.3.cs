/*
 * Adds the client side of a pricing section: a menu category with four list commands, default
 * permissions, a "Копировать" command on four kinds of rows, and the handling of the processes
 * those commands raise. AddCommandFor attaches a copy command to a row by its type. The command's
 * process name is the same string that ProcessCommand switches on and that GetDefaultPermissions
 * grants. Each copy branch first loads the source row and the child collections it will walk, then
 * builds new rows field by field through NewRow on the target collection. It finishes by calling
 * EndEdit on the new or parent agreement, or by queuing an update process. The COMMAND_OPEN_FORM
 * branch picks an edit form by the entity's table name and queues it as a child process with the
 * row as its data.
 */
#pragma warning disable 1591

namespace IXRARIX.Client
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using IXRARIX.Entities;
    using GEst.Expression;
    using GEst.Expression.Operand;
    using Reflex;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.WinForms.Controls;
    using GEst.UI.Common.ModuleService;
    using GEst.UI.Common.Command;
    using GEst.UI.Common.Documents;
    using GEst.UI.Common;
    using GEst.UI.Common.Forms;
    using GEst.UI.Common.Tools;
    using GEst.UI.Common.Reporting;
    using GEst.UI.Common.Reporting.Configs;

    /// <summary>
    /// Client module for the pricing tables; it also implements ICommandProvider, which is why
    /// AddCommandFor sits alongside the overridden module hooks.
    /// </summary>
    internal class TarifAgreementClientModule : ClientModuleBase, ICommandProvider
    {
        /// <summary>
        /// Puts four list entries into the pricing category. IsSelectionMode is false on each, so
        /// the lists open for browsing and editing rather than for picking a row. The other tables
        /// in this module get no menu entry here.
        /// </summary>
        public override void BuildCommands(CommandCollection commands, Hashtable features)
        {
            CommandCollection menu = commands.EnsureCategory("Ценообразование");
            menu.Add(MenuCommand.Create(CommandFactory.CreateOpenListCommand(new ListFormParameters { Caption = "Тарифные соглашения", EntityName = "IXRARIX.TARIFF_AGREEMENT", IsSelectionMode = false })));
            menu.Add(MenuCommand.Create(CommandFactory.CreateOpenListCommand(new ListFormParameters { Caption = "Годовые подушевые нормативы", EntityName = "IXRARIX.SOUL_TARIFF", IsSelectionMode = false })));
            menu.Add(MenuCommand.Create(CommandFactory.CreateOpenListCommand(new ListFormParameters { Caption = "Финансирование СМО на ведение дел", EntityName = "IXRARIX.SMO_FINANCE", IsSelectionMode = false })));
            menu.Add(MenuCommand.Create(CommandFactory.CreateOpenListCommand(new ListFormParameters { Caption = "Статичные суммы, установленные РФ", EntityName = "IXRARIX.MIN_CBRF", IsSelectionMode = false })));
        }

        /// <summary>
        /// Extends the base list with 13 open-form grants, one for each table that the
        /// COMMAND_OPEN_FORM branch maps to a form. It then adds four copy grants, keyed by the
        /// same process names ProcessCommand handles.
        /// </summary>
        public override List<Permission> GetDefaultPermissions()
        {
            List<Permission> list = base.GetDefaultPermissions();
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.COEFFICIENT_LEXEM"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_AGREEMENT"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_SECTION"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.AGREEMENT_COEFFICIENT"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_GROUP"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.AGREEMENT_TARIFF"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.SOUL_TARIFF"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.SMO_FINANCE"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.MIN_CBRF"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.CBRF_TYPE"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_PARAMETER"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_VALUE_GROUP"));
            list.Add(new Permission("COMMAND_OPEN_FORM", "IXRARIX.TARIFF_VALUE_CONDITION"));
            // Permission names here must match the process names used in AddCommandFor and the
            // case labels in ProcessCommand. If one string is renamed, the other two must be
            // renamed with it, or the copy command and its permission no longer line up.
            list.Add(new Permission("CopyTariffAgreement", "IXRARIX.TARIFF_AGREEMENT"));
            list.Add(new Permission("CopyCoefficientLexem", "IXRARIX.COEFFICIENT_LEXEM"));
            list.Add(new Permission("CopyTariffGroup", "IXRARIX.TARIFF_GROUP"));
            list.Add(new Permission("CopyCoefficient", "IXRARIX.AGREEMENT_COEFFICIENT"));
            return list;
        }

        /// <summary>
        /// Dispatches on process.Name. Process names not listed fall through and nothing happens.
        /// Each copy branch casts the process object directly to its entity type, so the process
        /// must carry a row of that type.
        /// </summary>
        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // The "as" cast yields null when the process object is not a VisualEntity. The copy
            // branches then cast that null on to their own types.
            VisualEntity entity = process.Object as VisualEntity;
            switch (process.Name)
            {
                case "CopyTariffAgreement":
                    Entities.TARIFF_AGREEMENT ta = (Entities.TARIFF_AGREEMENT)entity;
                    SelectColumns scthq = new SelectColumns();
                    scthq.Add(EntityColumn.Id);
                    // Loads the agreement's Id plus the Ids of its coefficients, its tariff groups
                    // and the tariffs inside each group. This lets the loops below walk the
                    // collections two levels deep. Without the last path, tg.AgreementTariffs
                    // would not be part of the requested columns.
                    scthq.Add(new Path(new IPathElement[] { Entities.TARIFF_AGREEMENT.sicAgreementCoefficients, EntityColumn.Id }));
                    scthq.Add(new Path(new IPathElement[] { Entities.TARIFF_AGREEMENT.sicTariffGroups, EntityColumn.Id }));
                    scthq.Add(new Path(new IPathElement[] { Entities.TARIFF_AGREEMENT.sicTariffGroups, Entities.TARIFF_GROUP.sicAgreementTariffs, EntityColumn.Id }));
                    ((VisualEntity)ta).EnsureLoaded(scthq);
                    ((VisualEntity)ta).RefreshChildrenData(true, true);
                    // The copy is a new agreement row with the same Code. Its Name gets a suffix
                    // built from DateTime.Now, formatted by the current culture, so the copy can
                    // be told apart from its source in the list.
                    Entities.TARIFF_AGREEMENT item = (Entities.TARIFF_AGREEMENT)VisualEntity.CreateEntity("IXRARIX.TARIFF_AGREEMENT", true);
                    item.Code.Value = ta.Code.Value;
                    item.Name.Value = string.Format("{0} (Копия от {1})", ta.Name.Value, DateTime.Now);
                    item.DateBegin.SetValue(ta.DateBegin.Value);
                    // The section reference is passed through ExploreRow on the source's section,
                    // as every reference copied below is. The copy points at the same section
                    // rather than a new one.
                    item.TariffSection = (Entities.TARIFF_SECTION)((VisualEntity)ta.TariffSection).ExploreRow();
                    foreach (Entities.AGREEMENT_COEFFICIENT ic in ta.AgreementCoefficients)
                    {
                        // NewRow is called on the new agreement's collection, so each copied
                        // coefficient belongs to the copy and not to the source agreement.
                        Entities.AGREEMENT_COEFFICIENT new_ic = (Entities.AGREEMENT_COEFFICIENT)item.AgreementCoefficients.NewRow();
                        new_ic.Name.Value = ic.Name.Value;
                        new_ic.Priority.SetValue(ic.Priority.Value);
                        // Coefficient and CalcCoefficient are written only when the source field
                        // is set. Otherwise the new row keeps whatever value NewRow gave it.
                        if (!((IEntityField)ic.Coefficient).IsNull())
                        {
                            new_ic.Coefficient.Set(ic.Coefficient.GetValueOrDefault());
                        }
                        if (!((IEntityField)ic.CalcCoefficient).IsNull())
                        {
                            new_ic.CalcCoefficient.Value = ic.CalcCoefficient.Value;
                        }
                        new_ic.CustomCondition.Value = ((IEntityField)ic.CustomCondition).IsNull() ? null : ic.CustomCondition.Value;
                        // Nullable flags collapse to false. A null IsRdop fails the IsNull check
                        // and short-circuits to false; a set value of true gives true. The same
                        // pattern repeats for IsRvreat, IsMTR, IsKslp, IsRound and
                        // IsCalculateAndNotMultiply.
                        new_ic.IsRdop.SetValue(!((IEntityField)ic.IsRdop).IsNull() && ic.IsRdop.Value);
                        new_ic.IsRvreat.SetValue(!((IEntityField)ic.IsRvreat).IsNull() && ic.IsRvreat.Value);
                        // A missing lexem or Lpu reference stays null on the copy. A present one
                        // is passed through ExploreRow.
                        new_ic.CoefficientLexem = ic.CoefficientLexem == null ? null : (Entities.COEFFICIENT_LEXEM)((VisualEntity)ic.CoefficientLexem).ExploreRow();
                        new_ic.Lpu = ic.Lpu == null ? null : (Entities.F003_MO)((VisualEntity)ic.Lpu).ExploreRow();
                        new_ic.IsMTR.SetValue(!((IEntityField)ic.IsMTR).IsNull() && ic.IsMTR.Value);
                        new_ic.IsKslp.SetValue(!((IEntityField)ic.IsKslp).IsNull() && ic.IsKslp.Value);
                        new_ic.IsRound.SetValue(!((IEntityField)ic.IsRound).IsNull() && ic.IsRound.Value);
                        new_ic.EntPath.Value = ((IEntityField)ic.EntPath).IsNull() ? null : ic.EntPath.Value;
                        // The null-conditional checks whether the field object itself is null,
                        // unlike the IsNull checks used on the other text fields. The coefficient
                        // branch below writes the same two lines with explicit ternaries.
                        new_ic.GroupName.Value = ic.GroupName?.Value;
                        new_ic.SysDescription.Value = ic.SysDescription?.Value;
                        new_ic.IsCalculateAndNotMultiply.SetValue(!((IEntityField)ic.IsCalculateAndNotMultiply).IsNull() && ic.IsCalculateAndNotMultiply.Value);
                        new_ic.Entities = ic.Entities == null ? null : (ENTITIES)((VisualEntity)ic.Entities).ExploreRow();
                        ((VisualEntity)new_ic).SetProperty(Entities.AGREEMENT_COEFFICIENT.siaDecimals, ((VisualEntity)ic).GetProperty(Entities.AGREEMENT_COEFFICIENT.siaDecimals));
                    }
                    // Each group is copied into the new agreement, and its tariffs are copied into
                    // the new group by calling NewRow on new_tg.AgreementTariffs. The whole
                    // group-and-tariff tree is rebuilt under the copy.
                    foreach (Entities.TARIFF_GROUP tg in ta.TariffGroups)
                    {
                        Entities.TARIFF_GROUP new_tg = (Entities.TARIFF_GROUP)item.TariffGroups.NewRow();
                        new_tg.Name.Value = tg.Name.Value;
                        new_tg.Priority.SetValue(tg.Priority.Value);
                        new_tg.Condition.Value = ((IEntityField)tg.Condition).IsNull() ? null : tg.Condition.Value;
                        new_tg.EntPath.Value = ((IEntityField)tg.EntPath).IsNull() ? null : tg.EntPath.Value;
                        new_tg.Entities = tg.Entities == null ? null : (ENTITIES)((VisualEntity)tg.Entities).ExploreRow();
                        foreach (Entities.AGREEMENT_TARIFF at in tg.AgreementTariffs)
                        {
                            Entities.AGREEMENT_TARIFF new_at = (Entities.AGREEMENT_TARIFF)new_tg.AgreementTariffs.NewRow();
                            new_at.Name.Value = at.Name.Value;
                            new_at.Priority.SetValue(at.Priority.Value);
                            // As with coefficients, Tariff and TariffLexem are copied only when
                            // set, leaving the NewRow value otherwise.
                            if (!((IEntityField)at.Tariff).IsNull())
                            {
                                new_at.Tariff.Set(at.Tariff.GetValueOrDefault());
                            }
                            if (!((IEntityField)at.TariffLexem).IsNull())
                            {
                                new_at.TariffLexem.Value = at.TariffLexem.Value;
                            }
                            new_at.CustomLexem.Value = ((IEntityField)at.CustomLexem).IsNull() ? null : at.CustomLexem.Value;
                            new_at.IsDays.SetValue(!((IEntityField)at.IsDays).IsNull() && at.IsDays.Value);
                            new_at.CoefficientLexem = at.CoefficientLexem == null ? null : (Entities.COEFFICIENT_LEXEM)((VisualEntity)at.CoefficientLexem).ExploreRow();
                            new_at.SchetTariffType = at.SchetTariffType == null ? null : (Entities.SCHET_TARIFF_TYPE)((VisualEntity)at.SchetTariffType).ExploreRow();
                            // TariffType uses GetValueOrDefault, so an empty source value becomes
                            // the type's default on the copy rather than staying empty.
                            new_at.TariffType.Set(at.TariffType.GetValueOrDefault());
                            new_at.IsNotCoefficients.SetValue(at.IsNotCoefficients.Value);
                        }
                    }
                    // The process is marked not to be sent on to the server. EndEdit is called on
                    // the new agreement only after every child row has been added, so the edit
                    // closes with the full tree in place.
                    process.SendOnServer = false;
                    ((VisualEntity)item).EndEdit();
                    return;
                // Only the lexem's Id is loaded; it has no child collections to copy. The copy
                // takes Condition only when set, plus Code and Name unchanged.
                case "CopyCoefficientLexem":
                    Entities.COEFFICIENT_LEXEM lexem = (Entities.COEFFICIENT_LEXEM)entity;
                    SelectColumns selectColumns = new SelectColumns();
                    selectColumns.Add(EntityColumn.Id);
                    lexem.EnsureLoaded(selectColumns);
                    ((VisualEntity)lexem).MoveNext();
                    Entities.COEFFICIENT_LEXEM new_lexem = (Entities.COEFFICIENT_LEXEM)VisualEntity.CreateEntity("IXRARIX.COEFFICIENT_LEXEM", true);
                    if (!((IEntityField)lexem.Condition).IsNull())
                    {
                        new_lexem.Condition.Value = lexem.Condition.Value;
                    }
                    new_lexem.Code.Value = lexem.Code.Value;
                    new_lexem.Name.Value = lexem.Name.Value;
                    // The Entities reference is assigned as it stands, without the ExploreRow call
                    // the other branches use for references.
                    new_lexem.Entities = lexem.Entities;
                    // Unlike the other copy branches, this one ends with an update process added
                    // to the current process instead of an EndEdit call.
                    process.Add(ProcessFactory.CreateUpdateProcess(new_lexem, true));
                    process.SendOnServer = false;
                    return;
                case "CopyTariffGroup":
                    Entities.TARIFF_GROUP tarrif_group = (Entities.TARIFF_GROUP)entity;
                    SelectColumns selectColumns1 = new SelectColumns();
                    selectColumns1.Add(EntityColumn.Id);
                    // Loads the parent agreement reference and the Ids of the group's tariffs. The
                    // copy needs both: the parent to host the new group, and the tariffs to copy.
                    selectColumns1.Add(new Path(Entities.TARIFF_GROUP.sipTariffAgreement));
                    selectColumns1.Add(new Path(new IPathElement[] { Entities.TARIFF_GROUP.sicAgreementTariffs, EntityColumn.Id }));
                    ((VisualEntity)tarrif_group).EnsureLoaded(selectColumns1);
                    ((VisualEntity)tarrif_group).RefreshChildrenData(true, true);
                    Entities.TARIFF_AGREEMENT parentTarrifAgreement = tarrif_group.TariffAgreement;
                    // The new group is created in the parent agreement's TariffGroups, so it
                    // appears beside the original in the same agreement. Its Name is copied
                    // without a suffix.
                    Entities.TARIFF_GROUP new_tarrif_group = (Entities.TARIFF_GROUP)parentTarrifAgreement.TariffGroups.NewRow();
                    new_tarrif_group.Name.Value = tarrif_group.Name.Value;
                    new_tarrif_group.Priority.SetValue(tarrif_group.Priority.Value);
                    new_tarrif_group.Condition.Value = ((IEntityField)tarrif_group.Condition).IsNull() ? null : tarrif_group.Condition.Value;
                    new_tarrif_group.EntPath.Value = ((IEntityField)tarrif_group.EntPath).IsNull() ? null : tarrif_group.EntPath.Value;
                    new_tarrif_group.Entities = tarrif_group.Entities == null ? null : (ENTITIES)((VisualEntity)tarrif_group.Entities).ExploreRow();
                    // Same field mapping as the inner tariff loop of the agreement copy. A change
                    // to how a tariff is copied must be made in both places to keep the two copies
                    // consistent.
                    foreach (Entities.AGREEMENT_TARIFF agType in tarrif_group.AgreementTariffs)
                    {
                        Entities.AGREEMENT_TARIFF new_at = (Entities.AGREEMENT_TARIFF)new_tarrif_group.AgreementTariffs.NewRow();
                        new_at.Name.Value = agType.Name.Value;
                        new_at.Priority.SetValue(agType.Priority.Value);
                        if (!((IEntityField)agType.Tariff).IsNull())
                        {
                            new_at.Tariff.Set(agType.Tariff.GetValueOrDefault());
                        }
                        if (!((IEntityField)agType.TariffLexem).IsNull())
                        {
                            new_at.TariffLexem.Value = agType.TariffLexem.Value;
                        }
                        new_at.CustomLexem.Value = ((IEntityField)agType.CustomLexem).IsNull() ? null : agType.CustomLexem.Value;
                        new_at.IsDays.SetValue(!((IEntityField)agType.IsDays).IsNull() && agType.IsDays.Value);
                        new_at.CoefficientLexem = agType.CoefficientLexem == null ? null : (Entities.COEFFICIENT_LEXEM)((VisualEntity)agType.CoefficientLexem).ExploreRow();
                        new_at.SchetTariffType = agType.SchetTariffType == null ? null : (Entities.SCHET_TARIFF_TYPE)((VisualEntity)agType.SchetTariffType).ExploreRow();
                        new_at.TariffType.Set(agType.TariffType.GetValueOrDefault());
                        new_at.IsNotCoefficients.SetValue(agType.IsNotCoefficients.Value);
                    }
                    // EndEdit goes to the parent agreement, which owns the new group, rather than
                    // to the group itself.
                    process.SendOnServer = false;
                    ((VisualEntity)parentTarrifAgreement).EndEdit();
                    return;
                case "CopyCoefficient":
                    Entities.AGREEMENT_COEFFICIENT coef = (Entities.AGREEMENT_COEFFICIENT)entity;
                    SelectColumns selectColumns2 = new SelectColumns();
                    selectColumns2.Add(EntityColumn.Id);
                    // Loads the coefficient's parent agreement reference, which is the collection
                    // the copy is added to.
                    selectColumns2.Add(new Path(Entities.AGREEMENT_COEFFICIENT.sipTariffAgreement));
                    ((VisualEntity)coef).EnsureLoaded(selectColumns2);
                    ((VisualEntity)coef).RefreshChildrenData(true, true);
                    Entities.TARIFF_AGREEMENT parentTarifAgreement = coef.TariffAgreement;
                    // The new coefficient is added to the same agreement as the original, with its
                    // Name unchanged.
                    Entities.AGREEMENT_COEFFICIENT new_coef = (Entities.AGREEMENT_COEFFICIENT)parentTarifAgreement.AgreementCoefficients.NewRow();
                    new_coef.Name.Value = coef.Name.Value;
                    new_coef.Priority.SetValue(coef.Priority.Value);
                    // Coefficient and CalcCoefficient follow the same copy-only-when-set rule as
                    // in the agreement copy.
                    if (!((IEntityField)coef.Coefficient).IsNull())
                    {
                        new_coef.Coefficient.Set(coef.Coefficient.GetValueOrDefault());
                    }
                    if (!((IEntityField)coef.CalcCoefficient).IsNull())
                    {
                        new_coef.CalcCoefficient.Value = coef.CalcCoefficient.Value;
                    }
                    new_coef.CustomCondition.Value = ((IEntityField)coef.CustomCondition).IsNull() ? null : coef.CustomCondition.Value;
                    // Flags use the same null-to-false collapse: a null source flag yields false,
                    // a set one keeps its value.
                    new_coef.IsRdop.SetValue(!((IEntityField)coef.IsRdop).IsNull() && coef.IsRdop.Value);
                    new_coef.IsRvreat.SetValue(!((IEntityField)coef.IsRvreat).IsNull() && coef.IsRvreat.Value);
                    new_coef.CoefficientLexem = coef.CoefficientLexem == null ? null : (Entities.COEFFICIENT_LEXEM)((VisualEntity)coef.CoefficientLexem).ExploreRow();
                    new_coef.Lpu = coef.Lpu == null ? null : (Entities.F003_MO)((VisualEntity)coef.Lpu).ExploreRow();
                    new_coef.IsMTR.SetValue(!((IEntityField)coef.IsMTR).IsNull() && coef.IsMTR.Value);
                    new_coef.IsKslp.SetValue(!((IEntityField)coef.IsKslp).IsNull() && coef.IsKslp.Value);
                    new_coef.IsRound.SetValue(!((IEntityField)coef.IsRound).IsNull() && coef.IsRound.Value);
                    new_coef.EntPath.Value = ((IEntityField)coef.EntPath).IsNull() ? null : coef.EntPath.Value;
                    // This branch copies the coefficient fields the same way as the agreement
                    // copy.
                    new_coef.GroupName.Value = coef.GroupName == null ? null : coef.GroupName.Value;
                    new_coef.SysDescription.Value = coef.SysDescription == null ? null : coef.SysDescription.Value;
                    new_coef.IsCalculateAndNotMultiply.SetValue(!((IEntityField)coef.IsCalculateAndNotMultiply).IsNull() && coef.IsCalculateAndNotMultiply.Value);
                    new_coef.Entities = coef.Entities == null ? null : (ENTITIES)((VisualEntity)coef.Entities).ExploreRow();
                    ((VisualEntity)new_coef).SetProperty(Entities.AGREEMENT_COEFFICIENT.siaDecimals, ((VisualEntity)coef).GetProperty(Entities.AGREEMENT_COEFFICIENT.siaDecimals));
                    // As in the group copy, EndEdit is called on the parent agreement that now
                    // holds the new row.
                    process.SendOnServer = false;
                    ((VisualEntity)parentTarifAgreement).EndEdit();
                    return;
                case "COMMAND_OPEN_FORM":
                    GEst.UI.Common.IForm form = null;
                    // Chooses the edit form by table name. SOUL_TARIFF, SMO_FINANCE, MIN_CBRF and
                    // CBRF_TYPE share one generic AutoDataForm. Any other table name leaves form
                    // null.
                    switch (entity.GetEntityTableName())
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
                        case "IXRARIX.SOUL_TARIFF":
                        case "IXRARIX.SMO_FINANCE":
                        case "IXRARIX.MIN_CBRF":
                        case "IXRARIX.CBRF_TYPE":
                            form = new AutoDataForm();
                            break;
                        case "IXRARIX.TARIFF_VALUE_GROUP":
                            form = new TariffValueGroupForm();
                            break;
                        case "IXRARIX.TARIFF_VALUE_CONDITION":
                            // A new value condition opened from a list whose parameters carry a
                            // TARIFF_VALUE_GROUP row is prefilled with that group's Entities and
                            // TariffAgreement. Existing rows, or new rows opened without such a
                            // parameter, are not prefilled.
                            if (entity.IsNew())
                            {
                                ListFormParameters sc_tvcg = process.GetParameter("ListFormParametersParamName") as ListFormParameters;

                                if (sc_tvcg != null)
                                {
                                    TARIFF_VALUE_GROUP tag = sc_tvcg.Row as TARIFF_VALUE_GROUP;

                                    if (tag != null)
                                    {
                                        entity.SetProperty(TARIFF_VALUE_CONDITION.sipEntities, tag.Entities.ExploreRow());
                                        entity.SetProperty(TARIFF_VALUE_CONDITION.sipTariffAgreement, tag.TariffAgreement.ExploreRow());
                                    }
                                }
                            }

                            form = new TariffValueConditionForm();
                            break;
                        case "IXRARIX.TARIFF_PARAMETER":
                            form = new TariffParameterForm();
                            break;
                    }
                    // With no matching form, no child process is queued. SendOnServer is still set
                    // to false, so an unmatched open request ends here without opening anything.
                    if (form != null)
                    {
                        form.Data = entity;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    return;
            }
        }

        /// <summary>
        /// Adds a copy command chosen by the row's type; rows of any other type get no command from
        /// this module. Agreement and group rows also get an edit-category separator, but only when
        /// AdministrationClientModule is not loaded. Lexem and coefficient rows never get the
        /// separator.
        /// </summary>
        public void AddCommandFor(CommandCollection collection, VisualEntity bo, string context, RequestType requestType)
        {
            if (bo is Entities.TARIFF_AGREEMENT)
            {
                if (!AdministrationClientModule.IsLoaded()) collection.AddSeparator(VisualEntity.CategoryEdit);

                // The second argument is the process name raised when the command runs. It must
                // equal the matching case label in ProcessCommand and the matching permission
                // name.
                collection.AddCommand(CommandFactory.CreateProcessCommand("Копировать", "CopyTariffAgreement"), null, null);
            }
            else if (bo is Entities.TARIFF_GROUP)
            {
                if (!AdministrationClientModule.IsLoaded()) collection.AddSeparator(VisualEntity.CategoryEdit);

                collection.AddCommand(CommandFactory.CreateProcessCommand("Копировать", "CopyTariffGroup"), null, null);
            }
            else if (bo is Entities.COEFFICIENT_LEXEM)
            {
                collection.AddCommand(CommandFactory.CreateProcessCommand("Копировать", "CopyCoefficientLexem"), null, null);
            }
            else if (bo is Entities.AGREEMENT_COEFFICIENT)
            {
                collection.AddCommand(CommandFactory.CreateProcessCommand("Копировать", "CopyCoefficient"), null, null);
            }
        }
    }
}
