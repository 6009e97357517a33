/*
 * Registers the client-side menu entries, privileges, record commands and form dispatch for tariff
 * agreements and related pricing entities. DefineCommands offers a copy command on agreements,
 * tariff groups, coefficient lexems and agreement coefficients, and the process names it uses are
 * the ones GetPrivileges registers and SendCommand switches on. SendCommand does those copies on
 * the client, copying fields and child collections one by one onto new objects and saving them.
 * The lexem copy is the exception: it is handed to a form unsaved. SendCommand also maps each
 * entity type name to the form class that edits it for the open-form command, and every branch it
 * handles clears SendOnServer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.Expression;
using GEst.UI.Common;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module for the tariff agreement entities: it overrides the base module's menu,
    /// privilege and command hooks, and as an ICommandsProvider it supplies per-record commands
    /// through DefineCommands.
    /// </summary>
    class TarifAgreementClientModule : ClientModuleBase, ICommandsProvider
    {
        #region Методы

        /// <summary>
        /// Appends four function entries to an existing command bar section. Each entry pairs a
        /// caption with the full entity type name it lists, and those same type names appear in
        /// GetPrivileges and in the open-form switch of SendCommand.
        /// </summary>
        public override void DoVueFilter(CommandBarSectionDefinitionBuilder commands, Hashtable features)
        {
            // The section is looked up by its caption string; the four entries below are appended
            // to it in this order.
            CommandBarSectionDefinitionBuilder commandBarSection = commands.FindSection("Ценообразование");
            commandBarSection.Add(new CommandBarFunctionDefinition("Тарифные соглашения", "IES.TARIFF_AGREEMENT") { AllowInheritance = false });
            commandBarSection.Add(new CommandBarFunctionDefinition("Годовые подушевые нормативы", "IES.SOUL_TARIFF") { AllowInheritance = false });
            commandBarSection.Add(new CommandBarFunctionDefinition("Финансирование СМО на ведение дел", "IES.SMO_FINANCE") { AllowInheritance = false });
            commandBarSection.Add(new CommandBarFunctionDefinition("Статичные суммы, установленные РФ", "IES.MIN_CBRF") { AllowInheritance = false });
        }

        /// <summary>
        /// Starts from the base module's list and appends to it, so base privileges are kept. The
        /// thirteen open-form entries cover the same thirteen type names that the open-form switch
        /// in SendCommand handles. The four copy entries pair each copy process name with the type
        /// that DefineCommands offers it on.
        /// </summary>
        public override List<Privilege> GetPrivileges()
        {
            List<Privilege> items = base.GetPrivileges();
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.COEFFICIENT_LEXEM"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_AGREEMENT"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_SECTION"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.AGREEMENT_COEFFICIENT"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_GROUP"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.AGREEMENT_TARIFF"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.SOUL_TARIFF"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.SMO_FINANCE"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.MIN_CBRF"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.CBRF_TYPE"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_PARAMETER"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_VALUE_GROUP"));
            items.Add(new Privilege("COMMAND_OPEN_FORM", "IES.TARIFF_VALUE_CONDITION"));
            // Each copy privilege name is also a process name handled in SendCommand and a command
            // name added in DefineCommands, so renaming one means renaming it in all three places.
            items.Add(new Privilege("CopyTariffAgreement", "IES.TARIFF_AGREEMENT"));
            items.Add(new Privilege("CopyCoefficientLexem", "IES.COEFFICIENT_LEXEM"));
            items.Add(new Privilege("CopyTariffGroup", "IES.TARIFF_GROUP"));
            items.Add(new Privilege("CopyCoefficient", "IES.AGREEMENT_COEFFICIENT"));
            return items;
        }

        /// <summary>
        /// Dispatches on the process name. Each copy branch casts the process object to the entity
        /// type its command was defined for, so the object must be non-null and of that type; a
        /// wrong type fails at the cast. Names that no case handles fall to default and leave
        /// SendOnServer as it was.
        /// </summary>
        public override void SendCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            GEstObject context = process.GetParameter("Context") as GEstObject;
            GEstObject instance = null;
            // The type test leaves instance null, instead of throwing, when the process carries an
            // object that is not a GEstObject.
            if (process.Object is GEstObject)
                instance = (GEstObject)process.Object;

            switch (process.Name)
            {
                // Copies a whole agreement into a new one: its scalar fields, every agreement
                // coefficient, and every tariff group together with that group's agreement
                // tariffs. The new agreement is then saved.
                case "CopyTariffAgreement":
                    {
                        IXRARIX.Entities.TARIFF_AGREEMENT _tariffAgreement = (IXRARIX.Entities.TARIFF_AGREEMENT)instance;
                        // The loader asks for all fields plus the coefficient and group
                        // collections, and through the two-step path the tariffs inside each
                        // group. The loops below walk these collections, so they must be loaded
                        // with the source first.
                        ExpandLoader loader = new ExpandLoader();
                        loader.AddField(ObjectField.All);
                        loader.AddExpand(new Path(IXRARIX.Entities.TARIFF_AGREEMENT.sicAgreementCoefficients, ObjectField.All));
                        loader.AddExpand(new Path(IXRARIX.Entities.TARIFF_AGREEMENT.sicTariffGroups, ObjectField.All));
                        loader.AddExpand(new Path(IXRARIX.Entities.TARIFF_AGREEMENT.sicTariffGroups, IXRARIX.Entities.TARIFF_GROUP.sicAgreementTariffs, ObjectField.All));
                        _tariffAgreement.Load(loader);
                        _tariffAgreement.Load(true, true);
                        // The new agreement starts empty, and the values copied below are set on
                        // it one by one.
                        IXRARIX.Entities.TARIFF_AGREEMENT res = (IXRARIX.Entities.TARIFF_AGREEMENT)GEstObject.NewObject("IES.TARIFF_AGREEMENT", true);
                        // The code is carried over unchanged, so the source and the copy share the
                        // same code; only the name marks the copy.
                        res.Code.SetValue(_tariffAgreement.Code.Value);
                        // DateTime.Now is formatted with the current culture's default date and
                        // time format. A source named "A" becomes "A" followed by the copy caption
                        // and the current date and time, all inside parentheses.
                        res.Name.SetValue(string.Format("{0} (Копия от {1})", _tariffAgreement.Name.Value, DateTime.Now));
                        res.DateBegin.SetValue(_tariffAgreement.DateBegin.Value);
                        // The section reference is set from a Clone of the source's section rather
                        // than assigned directly.
                        res.TariffSection = (IXRARIX.Entities.TARIFF_SECTION)_tariffAgreement.TariffSection.Clone();
                        foreach (var old in _tariffAgreement.AgreementCoefficients)
                        {
                            // Add() creates the child inside the new agreement's own collection,
                            // and its fields are then filled from the matching source coefficient.
                            var new1 = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)res.AgreementCoefficients.Add();
                            new1.Name.SetValue(old.Name.Value);
                            new1.Priority.SetValue(old.Priority.Value);
                            // Coefficient and CalcCoefficient are written only when the source has
                            // a value. A null source leaves the new object's initial value in
                            // place instead of writing null.
                            if (!old.Coefficient.IsNull)
                                new1.Coefficient.SetValue(old.Coefficient.Value);
                            if (!old.CalcCoefficient.IsNull)
                                new1.CalcCoefficient.SetValue(old.CalcCoefficient.Value);
                            new1.CustomCondition.SetValue(old.CustomCondition.IsNull ? null : old.CustomCondition.Value);
                            // A null source flag is written as false, so these boolean flags on
                            // the copy get false rather than null.
                            new1.IsRdop.SetValue(old.IsRdop.IsNull ? false : old.IsRdop.Value);
                            new1.IsRvreat.SetValue(old.IsRvreat.IsNull ? false : old.IsRvreat.Value);
                            // Referenced objects such as the lexem, Lpu and Entities are set
                            // through Clone, and stay null when the source reference is null.
                            new1.CoefficientLexem = old.CoefficientLexem == null ? null : (IXRARIX.Entities.COEFFICIENT_LEXEM)old.CoefficientLexem.Clone();
                            new1.Lpu = old.Lpu == null ? null : (IXRARIX.Entities.F003_MO)old.Lpu.Clone();
                            new1.IsMTR.SetValue(old.IsMTR.IsNull ? false : old.IsMTR.Value);
                            new1.IsKslp.SetValue(old.IsKslp.IsNull ? false : old.IsKslp.Value);
                            new1.IsRound.SetValue(old.IsRound.IsNull ? false : old.IsRound.Value);
                            new1.EntPath.SetValue(old.EntPath.IsNull ? null : old.EntPath.Value);
                            new1.GroupName.SetValue(old.GroupName == null ? null : old.GroupName.Value);
                            new1.SysDescription.SetValue(old.SysDescription == null ? null : old.SysDescription.Value);
                            new1.IsCalculateAndNotMultiply.SetValue(old.IsCalculateAndNotMultiply.IsNull ? false : old.IsCalculateAndNotMultiply.Value);
                            new1.Entities = old.Entities == null ? null : (RaldaVia.Entities.ENTITIES)old.Entities.Clone();
                            // The decimals value is moved at the attribute level with GetAttribute
                            // and SetAttribute rather than through a typed property.
                            new1.SetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals, old.GetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals));
                        }
                        // Each group is recreated under the new agreement, and the inner loop
                        // recreates its agreement tariffs under the new group.
                        foreach (var old in _tariffAgreement.TariffGroups)
                        {
                            var new1 = (IXRARIX.Entities.TARIFF_GROUP)res.TariffGroups.Add();
                            new1.Name.SetValue(old.Name.Value);
                            new1.Priority.SetValue(old.Priority.Value);
                            new1.Condition.SetValue(old.Condition.IsNull ? null : old.Condition.Value);
                            new1.EntPath.SetValue(old.EntPath.IsNull ? null : old.EntPath.Value);
                            new1.Entities = old.Entities == null ? null : (RaldaVia.Entities.ENTITIES)old.Entities.Clone();
                            // This inner loop copies the same fields, in the same way, as the loop
                            // in the CopyTariffGroup branch. A change to one should be made in
                            // both.
                            foreach (var old2 in old.AgreementTariffs)
                            {
                                var new2 = (IXRARIX.Entities.AGREEMENT_TARIFF)new1.AgreementTariffs.Add();
                                new2.Name.SetValue(old2.Name.Value);
                                new2.Priority.SetValue(old2.Priority.Value);
                                if (!old2.Tariff.IsNull)
                                    new2.Tariff.SetValue(old2.Tariff.Value);
                                if (!old2.TariffLexem.IsNull)
                                    new2.TariffLexem.SetValue(old2.TariffLexem.Value);
                                new2.CustomLexem.SetValue(old2.CustomLexem.IsNull ? null : old2.CustomLexem.Value);
                                new2.IsDays.SetValue(old2.IsDays.IsNull ? false : old2.IsDays.Value);
                                new2.CoefficientLexem = old2.CoefficientLexem == null ? null : (IXRARIX.Entities.COEFFICIENT_LEXEM)old2.CoefficientLexem.Clone();
                                new2.SchetTariffType = old2.SchetTariffType == null ? null : (IXRARIX.Entities.SCHET_TARIFF_TYPE)old2.SchetTariffType.Clone();
                                new2.TariffType.Value = old2.TariffType.Value;
                                new2.IsNotCoefficients.SetValue(old2.IsNotCoefficients.Value);
                            }
                        }
                        // The branch adds no process of its own, so no form is opened for the new
                        // agreement; it is only saved.
                        process.SendOnServer = false;
                        // A single save on the new agreement; the coefficients, groups and tariffs
                        // were all created through its collections.
                        res.Save();
                        return;
                    }

                // Builds a copy of a coefficient lexem. Unlike the other copy branches it does not
                // save: the new object goes into a form command instead.
                case "CopyCoefficientLexem":
                    {
                        IXRARIX.Entities.COEFFICIENT_LEXEM _coefficientLexem = (IXRARIX.Entities.COEFFICIENT_LEXEM)instance;
                        // All fields are loaded before Condition, Code, Name and Entities are read
                        // from the source.
                        _coefficientLexem.Load(new ExpandLoader(ObjectField.All));
                        _coefficientLexem.Load();
                        IXRARIX.Entities.COEFFICIENT_LEXEM newCoefficientLexem = (IXRARIX.Entities.COEFFICIENT_LEXEM)GEstObject.NewObject("IES.COEFFICIENT_LEXEM", true);
                        // Condition is copied only when it is set. Code and Name are copied
                        // unconditionally, so the copy keeps the source's code.
                        if (!((IXRARIX.Entities.COEFFICIENT_LEXEM)_coefficientLexem).Condition.IsNull)
                            ((IXRARIX.Entities.COEFFICIENT_LEXEM)newCoefficientLexem).Condition.SetValue(((IXRARIX.Entities.COEFFICIENT_LEXEM)_coefficientLexem).Condition.Value);
                        ((IXRARIX.Entities.COEFFICIENT_LEXEM)newCoefficientLexem).Code.SetValue(((IXRARIX.Entities.COEFFICIENT_LEXEM)_coefficientLexem).Code.Value);
                        ((IXRARIX.Entities.COEFFICIENT_LEXEM)newCoefficientLexem).Name.SetValue(((IXRARIX.Entities.COEFFICIENT_LEXEM)_coefficientLexem).Name.Value);
                        ((IXRARIX.Entities.COEFFICIENT_LEXEM)newCoefficientLexem).Entities = ((IXRARIX.Entities.COEFFICIENT_LEXEM)_coefficientLexem).Entities;
                        // Adds to this process a form command built by FormHelper for the copy,
                        // which has not been saved.
                        process.Add(RaldaVia.Forms.FormHelper.GetFormCommand(newCoefficientLexem, true));
                        process.SendOnServer = false;
                        return;
                    }

                // Duplicates one tariff group inside its own agreement. The parent agreement is
                // loaded through sipTariffAgreement, the new group is added to that agreement's
                // TariffGroups, and the agreement is then saved.
                case "CopyTariffGroup":
                    {
                        IXRARIX.Entities.TARIFF_GROUP _tariffGroup = (IXRARIX.Entities.TARIFF_GROUP)instance;
                        ExpandLoader loader = new ExpandLoader();
                        loader.AddField(ObjectField.All);
                        // Expanding the parent reference is what lets TariffAgreement be read
                        // below. The tariffs collection is expanded with all its fields for the
                        // copy loop.
                        loader.AddExpand(new Path(IXRARIX.Entities.TARIFF_GROUP.sipTariffAgreement));
                        loader.AddExpand(new Path(IXRARIX.Entities.TARIFF_GROUP.sicAgreementTariffs, ObjectField.All));
                        _tariffGroup.Load(loader);
                        _tariffGroup.Load(true, true);
                        IXRARIX.Entities.TARIFF_AGREEMENT _tariffAgreement = (IXRARIX.Entities.TARIFF_AGREEMENT)_tariffGroup.TariffAgreement;
                        // The new group is attached to the source group's own agreement, not to a
                        // new one.
                        IXRARIX.Entities.TARIFF_GROUP new1 = (IXRARIX.Entities.TARIFF_GROUP)_tariffAgreement.TariffGroups.Add();
                        // The name is copied as it is, with no copy suffix, so the agreement ends
                        // up with two groups of the same name and priority.
                        new1.Name.SetValue(_tariffGroup.Name.Value);
                        new1.Priority.SetValue(_tariffGroup.Priority.Value);
                        new1.Condition.SetValue(_tariffGroup.Condition.IsNull ? null : _tariffGroup.Condition.Value);
                        new1.EntPath.SetValue(_tariffGroup.EntPath.IsNull ? null : _tariffGroup.EntPath.Value);
                        new1.Entities = _tariffGroup.Entities == null ? null : (RaldaVia.Entities.ENTITIES)_tariffGroup.Entities.Clone();
                        foreach (var old2 in _tariffGroup.AgreementTariffs)
                        {
                            var new2 = (IXRARIX.Entities.AGREEMENT_TARIFF)new1.AgreementTariffs.Add();
                            new2.Name.SetValue(old2.Name.Value);
                            new2.Priority.SetValue(old2.Priority.Value);
                            if (!old2.Tariff.IsNull)
                                new2.Tariff.SetValue(old2.Tariff.Value);
                            if (!old2.TariffLexem.IsNull)
                                new2.TariffLexem.SetValue(old2.TariffLexem.Value);
                            new2.CustomLexem.SetValue(old2.CustomLexem.IsNull ? null : old2.CustomLexem.Value);
                            new2.IsDays.SetValue(old2.IsDays.IsNull ? false : old2.IsDays.Value);
                            new2.CoefficientLexem = old2.CoefficientLexem == null ? null : (IXRARIX.Entities.COEFFICIENT_LEXEM)old2.CoefficientLexem.Clone();
                            new2.SchetTariffType = old2.SchetTariffType == null ? null : (IXRARIX.Entities.SCHET_TARIFF_TYPE)old2.SchetTariffType.Clone();
                            new2.TariffType.Value = old2.TariffType.Value;
                            new2.IsNotCoefficients.SetValue(old2.IsNotCoefficients.Value);
                        }
                        process.SendOnServer = false;
                        // Saves the parent agreement, whose TariffGroups collection received the
                        // new group.
                        _tariffAgreement.Save();
                        return;
                    }

                // Duplicates one agreement coefficient inside its parent agreement. It copies the
                // same fields as the coefficient loop of the agreement copy, so the two lists
                // should be kept in step.
                case "CopyCoefficient":
                    {
                        IXRARIX.Entities.AGREEMENT_COEFFICIENT _agreementCoefficient = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)instance;
                        ExpandLoader loader = new ExpandLoader();
                        loader.AddField(ObjectField.All);
                        // The parent reference is expanded so that TariffAgreement can be read and
                        // its coefficient collection extended.
                        loader.AddExpand(new Path(IXRARIX.Entities.AGREEMENT_COEFFICIENT.sipTariffAgreement));
                        _agreementCoefficient.Load(loader);
                        _agreementCoefficient.Load(true, true);
                        IXRARIX.Entities.TARIFF_AGREEMENT _tariffAgreement = (IXRARIX.Entities.TARIFF_AGREEMENT)_agreementCoefficient.TariffAgreement;
                        IXRARIX.Entities.AGREEMENT_COEFFICIENT new1 = (IXRARIX.Entities.AGREEMENT_COEFFICIENT)_tariffAgreement.AgreementCoefficients.Add();
                        new1.Name.SetValue(_agreementCoefficient.Name.Value);
                        new1.Priority.SetValue(_agreementCoefficient.Priority.Value);
                        if (!_agreementCoefficient.Coefficient.IsNull)
                            new1.Coefficient.SetValue(_agreementCoefficient.Coefficient.Value);
                        if (!_agreementCoefficient.CalcCoefficient.IsNull)
                            new1.CalcCoefficient.SetValue(_agreementCoefficient.CalcCoefficient.Value);
                        new1.CustomCondition.SetValue(_agreementCoefficient.CustomCondition.IsNull ? null : _agreementCoefficient.CustomCondition.Value);
                        new1.IsRdop.SetValue(_agreementCoefficient.IsRdop.IsNull ? false : _agreementCoefficient.IsRdop.Value);
                        new1.IsRvreat.SetValue(_agreementCoefficient.IsRvreat.IsNull ? false : _agreementCoefficient.IsRvreat.Value);
                        new1.CoefficientLexem = _agreementCoefficient.CoefficientLexem == null ? null : (IXRARIX.Entities.COEFFICIENT_LEXEM)_agreementCoefficient.CoefficientLexem.Clone();
                        new1.Lpu = _agreementCoefficient.Lpu == null ? null : (IXRARIX.Entities.F003_MO)_agreementCoefficient.Lpu.Clone();
                        new1.IsMTR.SetValue(_agreementCoefficient.IsMTR.IsNull ? false : _agreementCoefficient.IsMTR.Value);
                        new1.IsKslp.SetValue(_agreementCoefficient.IsKslp.IsNull ? false : _agreementCoefficient.IsKslp.Value);
                        new1.IsRound.SetValue(_agreementCoefficient.IsRound.IsNull ? false : _agreementCoefficient.IsRound.Value);
                        new1.EntPath.SetValue(_agreementCoefficient.EntPath.IsNull ? null : _agreementCoefficient.EntPath.Value);
                        new1.GroupName.SetValue(_agreementCoefficient.GroupName == null ? null : _agreementCoefficient.GroupName.Value);
                        new1.SysDescription.SetValue(_agreementCoefficient.SysDescription == null ? null : _agreementCoefficient.SysDescription.Value);
                        new1.IsCalculateAndNotMultiply.SetValue(_agreementCoefficient.IsCalculateAndNotMultiply.IsNull ? false : _agreementCoefficient.IsCalculateAndNotMultiply.Value);
                        new1.Entities = _agreementCoefficient.Entities == null ? null : (RaldaVia.Entities.ENTITIES)_agreementCoefficient.Entities.Clone();
                        new1.SetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals, _agreementCoefficient.GetAttribute(IXRARIX.Entities.AGREEMENT_COEFFICIENT.siaDecimals));
                        process.SendOnServer = false;
                        // The parent agreement is saved because the new coefficient was added
                        // through its AgreementCoefficients collection.
                        _tariffAgreement.Save();
                        return;
                    }

                // Picks a form class by the entity's full type name and queues an open-form
                // process that carries the form, with the entity set as the form's data.
                case "COMMAND_OPEN_FORM":
                    {
                        IForm form = null;
                        // GetFullName is called on instance directly, so this branch needs a
                        // non-null entity.
                        switch (instance.GetFullName())
                        {
                            case "IES.COEFFICIENT_LEXEM":
                                form = new CoefficientLexemForm();
                                break;
                            case "IES.TARIFF_SECTION":
                                form = new TariffSectionForm();
                                break;
                            case "IES.TARIFF_AGREEMENT":
                                form = new TariffAgreementForm2();
                                break;
                            case "IES.AGREEMENT_COEFFICIENT":
                                form = new AgreementCoefficientForm();
                                break;
                            case "IES.TARIFF_GROUP":
                                form = new TariffGroupForm();
                                break;
                            case "IES.AGREEMENT_TARIFF":
                                form = new AgreementTariffForm();
                                break;
                            // These four reference types have no form of their own and share the
                            // generic AutoDataForm.
                            case "IES.SOUL_TARIFF":
                            case "IES.SMO_FINANCE":
                            case "IES.MIN_CBRF":
                            case "IES.CBRF_TYPE":
                                form = new AutoDataForm();
                                break;
                            case "IES.TARIFF_VALUE_GROUP":
                                form = new TariffValueGroupForm();
                                break;
                            case "IES.TARIFF_VALUE_CONDITION":
                                // Only a new condition is prefilled; an existing one opens with
                                // the values it already has.
                                if (instance.IsNew)
                                {
                                    // The parameter is optional. Without it, or when its Value is
                                    // not a TARIFF_VALUE_GROUP, the new condition opens with no
                                    // presets.
                                    CommandBarFunctionDefinition value = process.GetParameter("ListFormParametersParamName") as CommandBarFunctionDefinition;
                                    if (value != null)
                                    {
                                        IXRARIX.Entities.TARIFF_VALUE_GROUP _group = value.Value as IXRARIX.Entities.TARIFF_VALUE_GROUP;
                                        if (_group != null)
                                        {
                                            // Clones of the group's Entities and TariffAgreement
                                            // are set as attributes on the new condition before
                                            // the form is created and given the condition.
                                            instance.SetAttribute(IXRARIX.Entities.TARIFF_VALUE_CONDITION.sipEntities, _group.Entities.Clone());
                                            instance.SetAttribute(IXRARIX.Entities.TARIFF_VALUE_CONDITION.sipTariffAgreement, _group.TariffAgreement.Clone());
                                        }
                                    }
                                }
                                form = new TariffValueConditionForm();
                                break;
                            case "IES.TARIFF_PARAMETER":
                                form = new TariffParameterForm();
                                break;
                            // An unknown type leaves form null, so no open-form process is added,
                            // but SendOnServer is still cleared below.
                            default:
                                break;
                        }
                        if (form != null)
                        {
                            // The form gets the same instance that was passed in, including any
                            // presets set above for a new condition.
                            form.Data = instance;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }
                        // Cleared for every type, whether or not a form was found.
                        process.SendOnServer = false;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Adds per-record copy commands for the object being shown. A null bo matches none of the
        /// is checks, so nothing is added. Each Command's process name is also a SendCommand case
        /// and a privilege registered in GetPrivileges.
        /// </summary>
        public void DefineCommands(CommandBarSectionDefinitionBuilder collection, GEstObject bo, string context, RequestTypes requestType)
        {
            if (bo is IXRARIX.Entities.TARIFF_AGREEMENT)
            {
                // Agreement and group records also get the administration module's common lists,
                // but only when that module is not loaded itself.
                if (!ClientModuleBase.IsLoaded<AdministrationClientModule>())
                    collection.AddCommonLists(AdministrationClientModule.MODULE_NAME);
                collection.Add(new Command("Копировать", "CopyTariffAgreement"));
            }
            if (bo is IXRARIX.Entities.TARIFF_GROUP)
            {
                if (!ClientModuleBase.IsLoaded<AdministrationClientModule>())
                    collection.AddCommonLists(AdministrationClientModule.MODULE_NAME);
                collection.Add(new Command("Копировать", "CopyTariffGroup"));
            }
            // This check and the next form an if/else chain, while the two checks above are
            // independent of it and of each other.
            if (bo is IXRARIX.Entities.COEFFICIENT_LEXEM)
            {
                collection.Add(new Command("Копировать", "CopyCoefficientLexem"));
            }
            else
                if (bo is IXRARIX.Entities.AGREEMENT_COEFFICIENT)
            {
                collection.Add(new Command("Копировать", "CopyCoefficient"));
            }
        }

        #endregion
    }
}
