/*
 * Sets up the client side of the control registration card module. InitializeCommands reads
 * feature flags and builds two journal filters, one for current cards and one for archived cards,
 * under one menu. GetExpressions declares the process names and entity types the module answers.
 * InitProcess handles those processes on the client. CreateMenuItems adds a delete restriction and
 * an archive toggle to a card's context menu. In this file the flags are set only in
 * InitializeCommands, and both InitProcess and CreateMenuItems read them later. Archiving flips
 * IsArchive on the card's linked INSURED_RIGTH_PROTECT record, which both journal filters test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.ExpressionTerminals;
using RaldaVia.ExpressionFactories;

namespace IXRARIX.Client
{
    partial class ControlRegistrationClientModuleSecondLevel : ClientModuleBase, IClientMenuCreator
    {
        /// <summary>
        /// Reports whether the module registry holds this module under the "IES" namespace and its
        /// own class name, so other modules can branch on its presence.
        /// </summary>
        public static bool IsLoaded { get
            {
                return ClientModulesProcessor.IsModuleLoaded(new Identifier("IES", "ControlRegistrationClientModuleSecondLevel"));
            } }

        public override void InitializeCommands(RaldaVia.UI.Common.Commands.CommandCollection commands, Hashtable features)
        {
            // Each flag is true when its key is present with any non-null value; Hashtable returns
            // null for a missing key, so absent features read as false rather than throwing.
            CantDeleteCRC = features["CantDeleteCRC"] != null;
            AddMoAttribute = features["addMoAttribute2"] != null;
            OpenSecondTab = features["openSecondTab2"] != null;
            ForSPSecondLevel = (features["ForSPSecondLevelCheckBox"] != null);
            MassUnloadSSTU = features["MassUnloadSSTU"] != null;

            // The bulk unload command is only placed in the admin service menu when the feature is
            // on, though GetExpressions registers its process name regardless.
            if (MassUnloadSSTU == true)
                commands.Find("Модуль Администратора/Сервис").Add(new CommandDescriptor("Выгрузка карт в ССТУ", "UnloadSSTUCRC"));

            var insuredRightsMenu = commands.Add("Защита прав застрахованных");
            // Main journal of cards. It uses this module's Context, so InitProcess will open cards
            // from it, and it colours rows by COLOR_TYPE2 rather than the archive journal's
            // COLOR_TYPE.
            var crFilter = new EntityFilterDescriptor();
            crFilter.Title = "Электронный журнал";
            crFilter.EntityName = "IES.CONTROL_REGISTRATION_CARD";
            crFilter.Context = Context;
            crFilter.IsDefault = true;
            crFilter.ColorConditionField = "COLOR_TYPE2";
            // Without the local admin module, rows are limited to what the current insurance
            // company may see; with it, only the archive-state test is applied.
            if (!LocalAdminClientModule.IsLoaded)
            {
                // Root of the visibility filter, built with the no-argument constructor (not the
                // Or variant). It joins the company-visibility group (andfor) with the
                // not-archived group (archiveCondition).
                var andsec = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                // Or-group: a card is visible if any of the company links below points at the
                // CURRENT_INSURANCE entity.
                var andfor = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                // No-argument group pairing the rights-protection creator's company with an SMO
                // match from andfor1.
                RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory andfor2 = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();
                
                andfor2.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                    INSURED_RIGTH_PROTECT.sipCreatorUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory andfor1 = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                // Configures a comparison against IES.COMPANY with one join: COMPANY rows are
                // selected by matching their id to CURRENT_INSURANCE, and the SMO code reached
                // through COMPANY.sipSmo is the value the card side is compared with.
                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor.Joins = 1;
                smallerTablesExpressionFactor.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor.SmallTable = new Path(COMPANY.sipSmo, F002_SMO.siaSMOCOD);
                smallerTablesExpressionFactor.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                // First SMO alternative: the SMO code on the card's insured policy.
                andfor1.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD), smallerTablesExpressionFactor));

                // A separate but identically configured factory is built for the second
                // alternative instead of reusing the first instance.
                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor2 = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor2.Joins = 1;
                smallerTablesExpressionFactor2.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor2.SmallTable = new Path(COMPANY.sipSmo, F002_SMO.siaSMOCOD);
                smallerTablesExpressionFactor2.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                // Second SMO alternative: the SMO code set directly on the card.
                andfor1.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipSMO, F002_SMO.siaSMOCOD), smallerTablesExpressionFactor2));

                andfor2.Add(andfor1);
                
                andfor.Add(andfor2);

                // Direct match: the card's own company is the current insurance company.
                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));
                
                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                    INSURED_RIGTH_PROTECT.sipCreatorUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                // Match through the user who created the card, via that user's branch and company.
                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipCreationUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));
                
                // No-argument group pairing a TFOMS test on the current company with the
                // creation-user match.
                var andor = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                // Same IES.COMPANY setup as above, but it yields the company's TFOMS link instead
                // of an SMO code.
                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor3 = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor3.Joins = 1;
                smallerTablesExpressionFactor3.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor3.SmallTable = new Path(COMPANY.sipTfoms);
                smallerTablesExpressionFactor3.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                // Compares that TFOMS value with the IES.F001_TFOMS class descriptor, passing the
                // extra true flag that the plain class comparisons leave out.
                andor.Add(new GEst.Expression.NoParamaterEqualityFactory(smallerTablesExpressionFactor3, new ClassDescriptor("IES.F001_TFOMS"), true));

                andor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                andfor.Add(andor);

                andsec.Add(andfor);

                // Or-group for current (non-archived) cards: the first term compares the
                // rights-protection link with its class descriptor without the true flag; the
                // second accepts IsArchive equal to false.
                var archiveCondition = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                archiveCondition.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new ClassDescriptor("IES.INSURED_RIGTH_PROTECT")));

                archiveCondition.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive), new ParameterValue(false)));

                andsec.Add(archiveCondition);
                
                crFilter.FilterExpressionFactory = andsec;

                // Access filter kept apart from the row filter. It is an Or over three links to
                // CURRENT_INSURANCE: the card's company id, the rights-protection creator's branch
                // company, and the card creator's branch company. The last two compare the company
                // entity itself, not its id.
                var accessFilter = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipCreatorUser, USERS.sipBranch, BRANCH.sipCompany), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                crFilter.AccessExpressionFactory = accessFilter;
            }
            else
            {
                // Local-admin variant: no company restriction, only the Or test on the
                // rights-protection link and IsArchive false, the same test as archiveCondition
                // above.
                var andsec = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                andsec.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new ClassDescriptor("IES.INSURED_RIGTH_PROTECT")));

                andsec.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive), new ParameterValue(false)));

                crFilter.FilterExpressionFactory = andsec;
            }
            // The filter is turned into a command under the rights menu whichever branch built its
            // expressions.
            insuredRightsMenu.Add(CommandDescriptor.FromFilterDescriptor(crFilter));

            var archiveMenu = insuredRightsMenu.Add("Архив");
            // Archive journal. Its fixed context contains "archive", so CreateMenuItems offers
            // UndoArchive for cards opened from it.
            var crFilterArchive = new EntityFilterDescriptor();
            crFilterArchive.Title = "Электронный журнал";
            crFilterArchive.EntityName = "IES.CONTROL_REGISTRATION_CARD";
            crFilterArchive.Context = "operatorSecondLevel_archive";
            crFilterArchive.IsDefault = true;
            crFilterArchive.ColorConditionField = "COLOR_TYPE";
            // Same company-visibility tree as the main journal; only the archive condition
            // differs.
            if (!LocalAdminClientModule.IsLoaded)
            {
                var andsec = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                var andfor = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory andfor2 = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                andfor2.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                    INSURED_RIGTH_PROTECT.sipCreatorUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                var andfor1 = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor.Joins = 1;
                smallerTablesExpressionFactor.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor.SmallTable = new Path(COMPANY.sipSmo, F002_SMO.siaSMOCOD);
                smallerTablesExpressionFactor.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                andfor1.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD), smallerTablesExpressionFactor));

                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor2 = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor2.Joins = 1;
                smallerTablesExpressionFactor2.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor2.SmallTable = new Path(COMPANY.sipSmo, F002_SMO.siaSMOCOD);
                smallerTablesExpressionFactor2.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                andfor1.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipSMO, F002_SMO.siaSMOCOD), smallerTablesExpressionFactor2));

                andfor2.Add(andfor1);

                andfor.Add(andfor2);

                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                    INSURED_RIGTH_PROTECT.sipCreatorUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                andfor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(
                    CONTROL_REGISTRATION_CARD.sipCreationUser,
                    USERS.sipBranch,
                    BRANCH.sipCompany,
                    COMPANY.siaCompanyID), new ParameterEqual(
                        new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                var andor = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                GEst.Expression.Smaller2TablesExpressionFactory smallerTablesExpressionFactor3 = new GEst.Expression.Smaller2TablesExpressionFactory();
                smallerTablesExpressionFactor3.Joins = 1;
                smallerTablesExpressionFactor3.AddSmaller("IES.COMPANY");
                smallerTablesExpressionFactor3.SmallTable = new Path(COMPANY.sipTfoms);
                smallerTablesExpressionFactor3.BigTableCompareFactory = new GEst.Expression.NoParamaterEqualityFactory(new Path(COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE")));

                andor.Add(new GEst.Expression.NoParamaterEqualityFactory(smallerTablesExpressionFactor3, new ClassDescriptor("IES.F001_TFOMS"), true));

                andor.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                andfor.Add(andor);

                andsec.Add(andfor);

                // Unlike the main journal, this group uses the no-argument constructor, and its
                // class comparison passes true, so its two terms are not combined in an Or as the
                // main journal's are.
                var archiveCondition = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                archiveCondition.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new ClassDescriptor("IES.INSURED_RIGTH_PROTECT"), true));

                // Selects only cards whose rights-protection record has IsArchive set to true, the
                // value DoArchive writes.
                archiveCondition.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive), new ParameterValue(true)));

                andsec.Add(archiveCondition);

                crFilterArchive.FilterExpressionFactory = andsec;

                var accessFilter = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory(RaldaVia.Expressions.ExpressionFactories.VCLogicalOperation.Or);

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipCreatorUser, USERS.sipBranch, BRANCH.sipCompany), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                accessFilter.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany), new ParameterEqual(new EntityDescriptorWithAlias("CURRENT_INSURANCE"))));

                crFilterArchive.AccessExpressionFactory = accessFilter;
            }
            else
            {
                // Local-admin archive variant: no company restriction, just the two archive terms
                // in a no-argument group.
                var andsec = new RaldaVia.Expressions.ExpressionFactories.VCAndExpressionFactory();

                andsec.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new ClassDescriptor("IES.INSURED_RIGTH_PROTECT"), true));

                andsec.Add(new GEst.Expression.NoParamaterEqualityFactory(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive), new ParameterValue(true)));

                crFilterArchive.FilterExpressionFactory = andsec;
            }

            archiveMenu.Add(CommandDescriptor.FromFilterDescriptor(crFilterArchive));
        }

        /// <summary>
        /// Extends the base list with the process names InitProcess handles; a name and entity pair
        /// registered here is what routes a process to this module.
        /// </summary>
        public override List<ExpressionValuesEntry> GetExpressions()
        {
            var expressions = base.GetExpressions();
            expressions.Add(new ExpressionValuesEntry("COMMAND_OPEN_FORM", "IES.CONTROL_REGISTRATION_CARD"));
            // Attachment opening is claimed only when the insured rights module is absent,
            // matching the same check in InitProcess.
            if (!InsuredRightsClientModule.IsLoaded)
            {
                expressions.Add(new ExpressionValuesEntry("COMMAND_OPEN_FORM", "IES.IRP_ATTACHMENT_DOC"));
            }
            
            expressions.Add(new ExpressionValuesEntry("DoArchive", "IES.CONTROL_REGISTRATION_CARD"));
            expressions.Add(new ExpressionValuesEntry("UndoArchive", "IES.CONTROL_REGISTRATION_CARD"));
            // The bulk unload process has no entity, so null is passed as the entity name.
            expressions.Add(new ExpressionValuesEntry("UnloadSSTUCRC", null));
            return expressions;
        }

        /// <summary>
        /// Dispatches on process.Name. Every handled branch sets SendOnServer to false, so the work
        /// stays on the client.
        /// </summary>
        public override void InitProcess(Process process, ProcessOutput processOutput)
        {
            // Context may be null when the caller set no "Context" parameter; the form branch then
            // does not open a card.
            var context = process.GetParameter("Context") as string;

            EntityClass entity = null;
            // Non-entity objects leave entity null, and then every as-cast below yields null.
            if (process.Object is EntityClass)
            {
                entity = (EntityClass)process.Object;
            }

            if (process.Name == "COMMAND_OPEN_FORM")
            {
                var card = entity as CONTROL_REGISTRATION_CARD;

                // Opens the card form only when the caller's context contains this module's
                // Context as a substring. A card from another context falls to the else branch;
                // because a card is not an attachment, nothing opens there.
                if (card != null && context != null && context.Contains(Context))
                {
                    IForm form = new ControlRegistrationForm(ForSPSecondLevel, AddMoAttribute, OpenSecondTab);

                    // A fresh loader is attached before loading so the two fields below are
                    // fetched for this card; RefreshStates then runs after they are present.
                    card.SetLoader(new EntityLoader());

                    // Loads the rights-protection link and the call-centre info before the form
                    // receives the card.
                    card.GetLoader().LoadOneField(new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect));
                    card.GetLoader().LoadOneField(new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.silCallCenterInfo));
                    card.RefreshStates();

                    form.Data = card;

                    // The prepared form is passed on as a child COMMAND_OPEN_FORM process.
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }
                else
                {
                    var file = entity as IXRARIX.Entities.IRP_ATTACHMENT_DOC;

                    if (file != null && InsuredRightsClientModule.IsLoaded == false)
                    {
                        // Attachments open only when the insured rights module is not loaded,
                        // since that module is expected to claim them otherwise, as GetExpressions
                        // also assumes.
                        file.SetLoader(new EntityLoader());

                        file.GetLoader().LoadField(IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaContentB64);

                        file.GetLoader().LoadField(IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaName);

                        // Marks the document unchanged after the two loads, so the loaded content
                        // and name do not count as edits.
                        file.SetChanged(false);

                        // Convert.FromBase64String throws FormatException on malformed text and
                        // ArgumentNullException on null, and nothing here catches either.
                        var buffer = Convert.FromBase64String(file.ContentB64.GetValue());

                        ClientFile.OpenFileSimple(file.Name.GetValue(), buffer);
                    }
                }

                process.SendOnServer = false;
            }

            if (process.Name == "DoArchive")
            {
                // The direct cast throws InvalidCastException if the process object is not a card.
                var card = (IXRARIX.Entities.CONTROL_REGISTRATION_CARD)(process.Object);

                card.SetLoader(new EntityLoader());

                // Loads only the archive flag through the rights-protection link, which is enough
                // to set and save it.
                card.GetLoader().LoadOneField(new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive));
                card.RefreshStates();

                // A card without a rights-protection record has no archive flag; the user is shown
                // an error and nothing is saved.
                if (card.InsuredRigthProtect != null)
                {
                    // Setting IsArchive to true moves the card from the main journal's filter into
                    // the archive journal's.
                    card.InsuredRigthProtect.IsArchive.SetValue(true);
                    card.InsuredRigthProtect.SaveState();
                }
                else
                {
                    System.Windows.MessageBox.Show("Невозможно отправить запись в архив. Сначала нужно заполнить тип карты", "Ошибка");
                }

                process.SendOnServer = false;
            }

            if (process.Name == "UndoArchive")
            {
                var card = (IXRARIX.Entities.CONTROL_REGISTRATION_CARD)(process.Object);

                card.SetLoader(new EntityLoader());

                card.GetLoader().LoadOneField(new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive));
                card.RefreshStates();

                // Clears the flag so the card matches the main journal again.
                card.InsuredRigthProtect.IsArchive.SetValue(false);

                card.InsuredRigthProtect.SaveState();

                process.SendOnServer = false;
            }

            if (process.Name == "UnloadSSTUCRC")
            {
                // Set before the selection form runs, so the process stays on the client.
                process.SendOnServer = false;

                new UnloadSSTUSelectionForm("Выгрузка карт в ССТУ").Run();
            }
        }

        /// <summary>
        /// Builds the context menu for a single entity; it changes nothing for entities other than
        /// control registration cards.
        /// </summary>
        public void CreateMenuItems(RaldaVia.UI.Common.Commands.CommandCollection collection, EntityClass entity, string context, RequestType requestType)
        {
            if (entity is CONTROL_REGISTRATION_CARD)
            {
                // With the CantDeleteCRC feature on, the standard delete command is taken off card
                // menus.
                if (CantDeleteCRC)
                {
                    collection.Remove(EntityClass.DeleteKey);
                }

                // With no context, neither archive command is offered.
                if (context != null)
                {
                    // A context containing "archive", such as the archive journal's, offers a
                    // return from the archive; any other context offers sending the card to the
                    // archive.
                    if (context.Contains("archive"))
                        collection.Add(CommandDescriptor.FromCommand("Вернуть из архива", "UndoArchive"));
                    else
                        collection.Add(CommandDescriptor.FromCommand("В архив", "DoArchive"));
                }
            }
        }
    }
}
