/*
 * Sets up a client module that adds a command group with a current and an archive electronic
 * journal over IES.CONTROL_REGISTRATION_CARD, and handles the processes those journals and cards
 * raise. InitializeModule reads feature flags into fields and builds both journals from static
 * filter builders; unless LocalAdminClientModule is loaded, those filters limit the cards to the
 * current insurance company. GetProcessKeys subscribes to form-opening, archive and unload
 * processes, and Prepare handles them on the client: it opens the card form or an attachment file,
 * or sets IsArchive on the card's protection record. DefineCommands adds the matching archive
 * command to each card. InitializeModule must run before Prepare and DefineCommands, because both
 * read the flags it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RaldaVia.Client;
using System.Collections;
using GEst.Client.ClientModules;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Common;
using IXRARIX.Entities;
using GEst.Client;
using System.Windows;

namespace IXRARIX.Client
{
    partial class ControlRegistrationClientModuleSecondLevel : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Each flag is true only when its feature key is present with a non-null value. A missing
        /// key yields null from the Hashtable indexer, so the flag stays false, and the value
        /// itself is never read.
        /// </summary>
        bool CantDeleteCRC, AddMoAttribute, OpenSecondTab, ForSPSecondLevel, MassUnloadSSTU;

        public static bool IsLoaded
        {
            get
            {
                // Checks the module registry under the "IES" key. The other modules' IsLoaded
                // checks used below work the same way.
                return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "ControlRegistrationClientModuleSecondLevel"));
            }
        }

        /// <summary>
        /// Инициализация модуля согласно указанным настройкам
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            CantDeleteCRC = features["CantDeleteCRC"] != null;
            // These feature keys differ from the field names they set, so renaming one side alone
            // would silently turn the flag off.
            AddMoAttribute = features["addMoAttribute2"] != null;
            OpenSecondTab = features["openSecondTab2"] != null;
            ForSPSecondLevel = features["ForSPSecondLevelCheckBox"] != null;
            MassUnloadSSTU = features["MassUnloadSSTU"] != null;

            if (MassUnloadSSTU)
            {
                // The command's process name, UnloadSSTUCRC, is the one handled in Prepare. The
                // subscription in GetProcessKeys is added even when this flag is off.
                commands["Модуль Администратора/Сервис"].Add(new CustomCommand("Выгрузка карт в ССТУ", "UnloadSSTUCRC"));
            }

            var controlRegistration = commands.AddCommand("Защита прав застрахованных");

            EntityCommand electronicJournalAllSpSecondLevel = new EntityCommand();
            electronicJournalAllSpSecondLevel.Name = "Электронный журнал";
            electronicJournalAllSpSecondLevel.TableName = "IES.CONTROL_REGISTRATION_CARD";
            // Passes the module's Context string as the journal's Features. Prepare opens the card
            // form only when the process context contains this Context.
            electronicJournalAllSpSecondLevel.Features = Context;
            electronicJournalAllSpSecondLevel.ShowFilterToolStrip = true;
            // The current journal colours rows by COLOR_TYPE2, while the archive journal uses
            // COLOR_TYPE.
            electronicJournalAllSpSecondLevel.CoverColumn = "COLOR_TYPE2";

            // When the local admin module is loaded, the journal is filtered only by archive
            // state: there is no company restriction and no JoinSource.
            if (!LocalAdminClientModule.IsLoaded)
            {
                var electronicJournalFilter = new Join();
                electronicJournalFilter.Add(CreateCompanyFilter());
                electronicJournalFilter.Add(CreateArchiveFilter(false));
                electronicJournalAllSpSecondLevel.ExpressionSource = electronicJournalFilter;
                electronicJournalAllSpSecondLevel.JoinSource = CreateJoinSource();
            }
            else
            {
                electronicJournalAllSpSecondLevel.ExpressionSource = CreateArchiveFilter(false);
            }

            controlRegistration.Add(electronicJournalAllSpSecondLevel);

            var archive = controlRegistration.AddCommand("Архив");

            EntityCommand archiveElectronicJournalAllSpSecondLevel = new EntityCommand();
            archiveElectronicJournalAllSpSecondLevel.Name = "Электронный журнал";
            archiveElectronicJournalAllSpSecondLevel.TableName = "IES.CONTROL_REGISTRATION_CARD";
            // DefineCommands looks for "archive" in the context, and this Features string contains
            // it, so cards from this journal get the return-from-archive command.
            archiveElectronicJournalAllSpSecondLevel.Features = "operatorSecondLevel_archive";
            archiveElectronicJournalAllSpSecondLevel.ShowFilterToolStrip = true;
            archiveElectronicJournalAllSpSecondLevel.CoverColumn = "COLOR_TYPE";

            if (!LocalAdminClientModule.IsLoaded)
            {
                var archiveElectronicJournalFilter = new Join();
                archiveElectronicJournalFilter.Add(CreateCompanyFilter());
                archiveElectronicJournalFilter.Add(CreateArchiveFilter(true));
                archiveElectronicJournalAllSpSecondLevel.ExpressionSource = archiveElectronicJournalFilter;
                archiveElectronicJournalAllSpSecondLevel.JoinSource = CreateJoinSource();
            }
            else
            {
                archiveElectronicJournalAllSpSecondLevel.ExpressionSource = CreateArchiveFilter(true);
            }

            archive.Add(archiveElectronicJournalAllSpSecondLevel);
        }

        /// <summary>
        /// Значение текущей страховой компании
        /// </summary>
        private static ParameterValue CurrentInsurance()
        {
            // Builds a new ParameterValue on each call, so every filter gets its own instance of
            // the CURRENT_INSURANCE parameter.
            return new ParameterValue(new Parameter("CURRENT_INSURANCE"));
        }

        /// <summary>
        /// Подзапрос к текущей страховой компании
        /// </summary>
        /// <param name="field">Выбираемое поле компании</param>
        private static SubQuery CompanySubQuery(FieldPath field)
        {
            var subQuery = new SubQuery();
            // With Top = 1, the subquery yields at most one company row, which gives the Equal
            // comparisons a single value.
            subQuery.Top = 1;
            subQuery.SetTable("IES.COMPANY");
            subQuery.Field = field;
            subQuery.Where = new Equal(new FieldPath(COMPANY.siaCompanyID), CurrentInsurance());
            return subQuery;
        }

        /// <summary>
        /// Отбор карт, относящихся к текущей страховой компании
        /// </summary>
        private static Join CreateCompanyFilter()
        {
            // The first alternative requires that the protection record's creator user belongs to
            // a branch of the current company, and that the SMO code matches too.
            var protectedByCompany = new Join();
            protectedByCompany.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipCreatorUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID),
                                             CurrentInsurance()));

            // The SMO code can come from the card's insured policy or from the card itself. Either
            // one may equal the current company's SMO code.
            var companyRegion = new Join(JoinType.Or);
            companyRegion.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD),
                                        CompanySubQuery(new FieldPath(COMPANY.sipSmo, F002_SMO.siaSMOCOD))));
            companyRegion.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipSMO, F002_SMO.siaSMOCOD),
                                        CompanySubQuery(new FieldPath(COMPANY.sipSmo, F002_SMO.siaSMOCOD))));
            protectedByCompany.Add(companyRegion);

            // The outer Or accepts a card if any of four alternatives holds. For example, a card
            // whose creation user's branch belongs to the current company passes through the third
            // added condition, whatever its SMO codes are.
            var companyFilter = new Join(JoinType.Or);
            companyFilter.Add(protectedByCompany);
            companyFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), CurrentInsurance()));
            companyFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipCreatorUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID),
                                        CurrentInsurance()));
            companyFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID),
                                        CurrentInsurance()));

            var tfomsCompany = new Join();
            // This compares the current company's TFOMS reference with an empty F001_TFOMS
            // reference, passing true as the third argument. The result is combined with the
            // condition that the card's creation user belongs to the current company.
            tfomsCompany.Add(new Equal(CompanySubQuery(new FieldPath(COMPANY.sipTfoms)), new RecordReference("IES.F001_TFOMS", null, null), true));
            tfomsCompany.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany, COMPANY.siaCompanyID),
                                       CurrentInsurance()));
            companyFilter.Add(tfomsCompany);

            return companyFilter;
        }

        /// <summary>
        /// Отбор карт по признаку архива
        /// </summary>
        /// <param name="archived">Отбирать архивные карты</param>
        private static Join CreateArchiveFilter(bool archived)
        {
            // An archived filter uses the default Join type, and a non-archived filter uses Or.
            var archiveFilter = archived ? new Join() : new Join(JoinType.Or);
            if (archived)
            {
                // The two branches build the same comparison with an empty protection reference.
                // They differ only in the trailing true argument, which is passed for archived
                // cards.
                archiveFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new RecordReference("IES.INSURED_RIGTH_PROTECT", null, null), true));
            }
            else
            {
                archiveFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect), new RecordReference("IES.INSURED_RIGTH_PROTECT", null, null)));
            }
            // Compares the protection record's IsArchive with the requested state. For example,
            // CreateArchiveFilter(false) ends up as Or(reference comparison, IsArchive = false).
            archiveFilter.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive), new Constant(archived)));
            return archiveFilter;
        }

        /// <summary>
        /// Связь карт с текущей страховой компанией
        /// </summary>
        private static Join CreateJoinSource()
        {
            // Used as JoinSource only when LocalAdminClientModule is not loaded. It has three Or
            // alternatives, and each compares a company link of the card with CURRENT_INSURANCE.
            var joinSource = new Join(JoinType.Or);
            joinSource.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipCompany, COMPANY.siaCompanyID), CurrentInsurance()));
            joinSource.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipCreatorUser, USERS.sipBranch, BRANCH.sipCompany),
                                     CurrentInsurance()));
            joinSource.Add(new Equal(new FieldPath(CONTROL_REGISTRATION_CARD.sipCreationUser, USERS.sipBranch, BRANCH.sipCompany),
                                     CurrentInsurance()));
            return joinSource;
        }

        /// <summary>
        /// Процессы, на которые подписан модуль
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Starts from the base class's subscriptions and appends to them, so subscriptions
            // inherited from the base are kept.
            var subscriptions = base.GetProcessKeys();

            subscriptions.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CONTROL_REGISTRATION_CARD"));
            // This mirrors the check in Prepare: attachment documents are handled here only when
            // InsuredRightsClientModule is absent.
            if (!InsuredRightsClientModule.IsLoaded)
            {
                subscriptions.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.IRP_ATTACHMENT_DOC"));
            }
            subscriptions.Add(new ProcessKey("DoArchive", "IES.CONTROL_REGISTRATION_CARD"));
            subscriptions.Add(new ProcessKey("UndoArchive", "IES.CONTROL_REGISTRATION_CARD"));
            subscriptions.Add(new ProcessKey("UnloadSSTUCRC", null));

            return subscriptions;
        }

        /// <summary>
        /// Обработка подписанных процессов
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // The as cast gives null when the parameter is missing or is not a string, so later
            // uses check context for null.
            string context = process.GetParameter("Context") as string;
            BaseObject entity = null;
            if (process.Object is BaseObject)
            {
                // entity stays null for objects that are not BaseObject, so both as casts below
                // then give null and nothing is opened.
                entity = (BaseObject)process.Object;
            }
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        var controlRegistrationCard = entity as CONTROL_REGISTRATION_CARD;
                        // The context null check must come first; otherwise Contains would throw a
                        // NullReferenceException.
                        if (controlRegistrationCard != null && context != null && context.Contains(Context))
                        {
                            // The card's protection record is read before the form is built.
                            controlRegistrationCard.FetchAttributes.Add(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect));
                            controlRegistrationCard.Fetch();

                            // The form receives the flags read in InitializeModule. If that method
                            // has not run, they are all false.
                            var controlRegistrationForm = new ControlRegistrationForm(ForSPSecondLevel, AddMoAttribute, OpenSecondTab);
                            controlRegistrationForm.Data = controlRegistrationCard;
                            // The built form is not shown here. It is attached to the current
                            // process as a child COMMAND_OPEN_FORM process whose object is the
                            // form.
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", controlRegistrationForm));
                        }
                        else
                        {
                            var irpAttachmentDoc = entity as IRP_ATTACHMENT_DOC;
                            if (irpAttachmentDoc != null && !InsuredRightsClientModule.IsLoaded)
                            {
                                irpAttachmentDoc.FetchAttributes.Add(IRP_ATTACHMENT_DOC.siaName);
                                irpAttachmentDoc.FetchAttributes.Add(IRP_ATTACHMENT_DOC.siaContentB64);
                                irpAttachmentDoc.Fetch();
                                // The file content is stored as Base64 text.
                                // Convert.FromBase64String throws a FormatException when the text
                                // is not valid Base64.
                                var fileBody = Convert.FromBase64String(irpAttachmentDoc.ContentB64.Value);
                                ClientFile.OpenFileSimple(irpAttachmentDoc.Name.Value, fileBody, null, false, null, null);
                            }
                        }
                    }
                    // Set after both branches, so a COMMAND_OPEN_FORM that neither branch handles
                    // is still kept off the server.
                    process.SendOnServer = false;
                    break;
                case "DoArchive":
                    {
                        // This is a direct cast, so it throws InvalidCastException if the process
                        // object is not a CONTROL_REGISTRATION_CARD.
                        var controlRegistrationCard = (CONTROL_REGISTRATION_CARD)process.Object;
                        // Only the protection record's IsArchive path is fetched, which is the one
                        // value this case changes.
                        controlRegistrationCard.FetchAttributes.Add(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive));
                        controlRegistrationCard.Fetch();
                        // A card without its protection record (whose IsArchive the journals read) cannot
                        // be archived; the user gets an error message and the card is left unchanged.
                        if (controlRegistrationCard.InsuredRigthProtect != null)
                        {
                            controlRegistrationCard.InsuredRigthProtect.IsArchive.Value = true;
                            // Saves the protection record, not the card. The journals filter on
                            // this record's IsArchive, so the card moves between the current and
                            // archive journals.
                            controlRegistrationCard.InsuredRigthProtect.Save();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Невозможно отправить запись в архив. Сначала нужно заполнить тип карты", "Ошибка");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "UndoArchive":
                    {
                        // As in DoArchive, the direct cast requires the process object to be a
                        // CONTROL_REGISTRATION_CARD.
                        var controlRegistrationCard = (CONTROL_REGISTRATION_CARD)process.Object;
                        controlRegistrationCard.FetchAttributes.Add(new FieldPath(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaIsArchive));
                        controlRegistrationCard.Fetch();
                        // As in DoArchive, a card without its protection record is left unchanged
                        // and the user gets an error message.
                        if (controlRegistrationCard.InsuredRigthProtect != null)
                        {
                            controlRegistrationCard.InsuredRigthProtect.IsArchive.Value = false;
                            controlRegistrationCard.InsuredRigthProtect.Save();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Невозможно вернуть запись из архива. Сначала нужно заполнить тип карты", "Ошибка");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "UnloadSSTUCRC":
                    // The unload runs entirely through the selection form on the client, so the
                    // process is not sent to the server.
                    process.SendOnServer = false;
                    new GEst.Client.UI.Forms.UnloadSSTUSelectionForm("Выгрузка карт в ССТУ").Run();
                    break;
            }
        }

        /// <summary>
        /// Обработчик события окончания инициализации коллекции команд карточки
        /// </summary>
        /// <param name="collection">Коллекция команд</param>
        /// <param name="bo">Карточка</param>
        /// <param name="context">Контекст</param>
        /// <param name="requestType">Тип запроса</param>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Commands for any other object type are left untouched.
            if (bo is CONTROL_REGISTRATION_CARD)
            {
                // When the CantDeleteCRC feature is set, the standard delete command is removed
                // from every card.
                if (CantDeleteCRC) collection.RemoveByName(BaseObject.DeleteObjectCommandName);

                // With a null context, a card gets neither the archive nor the unarchive command.
                if (context != null)
                {
                    // This is a substring test. Any context containing "archive" counts as the
                    // archive journal and gets UndoArchive; every other context gets DoArchive, so
                    // each card gets exactly one of the two.
                    if (context.Contains("archive"))
                    {
                        // The process names UndoArchive and DoArchive match the subscriptions in
                        // GetProcessKeys, so running these commands reaches Prepare.
                        collection.AddToAll(ProcessCommand.CreateForObject("Вернуть из архива", "UndoArchive"), null, null);
                    }
                    else
                    {
                        collection.AddToAll(ProcessCommand.CreateForObject("В архив", "DoArchive"), null, null);
                    }
                }

            }
        }

    }
}
