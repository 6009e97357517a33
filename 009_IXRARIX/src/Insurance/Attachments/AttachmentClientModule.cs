/*
 * Wires attachment features into the client: InitializeModule adds menu and toolbar commands,
 * GetCommandDescriptors declares the command names this module answers, and the process handler
 * routes each incoming process by its command name. A menu command created here comes back as a
 * process whose name matches one of the handler's branches. The handler opens the attachment
 * journal, picks and opens a form for three kinds of business object, or asks for a period, runs a
 * server unload and writes the returned files into a folder. ApplyAttachmentCommandRights makes a
 * similar choice of object type and context for the menu buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;

namespace Insurance.Attachments {
    internal partial class AttachmentClientModule : RaldaVia.Client.ClientModuleBase, IClientModule2 {
        /// <summary>
        /// Builds a key from the pair "IES" and "AttachmentClientModule" and returns the answer of
        /// AppServices.a6d4d1424a694df39da8d83fffd21e5a.mzj unchanged.
        /// </summary>
        public static bool IsAttachmentModuleEnabled() {
            return AppServices.a6d4d1424a694df39da8d83fffd21e5a.mzj(new __n2f30d86601a2da0d6a45a6cc.__n54bf1689d611872cadb82654("IES", "AttachmentClientModule"));
        }

        public override void InitializeModule(MenuNode menuRoot, Hashtable parameters) {
            // Each flag depends only on whether mse finds a non-null value for the parameter name,
            // whatever that value is; for example, any value stored under "AttachmentPacketUnload"
            // turns on the XML unload toolbar button further down.
            aff01f3d80ef4be091a8243d9bd197e1 = AppServices.adt.mse(parameters, "AttachmentPacketUnload") != null;
            dfk = AppServices.adt.mse(parameters, "InsuredAttachmentOpenForm") != null;
            // Создаем процесс открытия журнала прикреплений
            MenuNode serviceNode = AppServices.ads.ab75362eee95498097fa127bb6d56572(menuRoot, "Модуль Администратора/Сервис");
            // The process name is the same string the handler tests first, so choosing "Журнал
            // прикреплений" ends in the journal branch of this module.
            RaldaVia.Common.Process journalProcess = new RaldaVia.Common.Process(
                "OpenAttachmentJournalProcessClient");
            AppServices.afe.af70e9df586c4a3c92b380ef86277437(serviceNode, new MenuCommand("Журнал прикреплений",
                journalProcess));

            // Задаем необходимые данные для Дела для формы Журнала застрахованных
            if (dfk) {
                // The entry carries the code "IES.INSURED" and the context "WorkWithAttachments";
                // that context string is the one the handler and ApplyAttachmentCommandRights pass
                // to AppServices.vv.lgk when choosing a form and setting button rights.
                MenuNode journalsNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(menuRoot, "Журналы");
                MenuEntry insuredEntry = new MenuEntry();
                insuredEntry.__nca6b80311093ccb171139b8d = "Застрахованные(прикрепления)";
                ((ICodedObject)insuredEntry).
                    __n0ca277e09655b61d1a6a7447 = "IES.INSURED";
                ((ICodedObject)insuredEntry).
                    __n750c0b0a57640867e2efbe3d = "WorkWithAttachments";
                ((System.Collections.ObjectModel.Collection<IMenuEntry>)journalsNode).
                    Add((IMenuEntry)AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(
                    AppServices.aff.eb8ffe14550a4a62872dead53af21c04(
                    insuredEntry)));
            }
            if (aff01f3d80ef4be091a8243d9bd197e1) {
                // The command name "UnloadAttachment" matches the unload branch of the handler,
                // which shows the period dialog.
                AppServices.c3c1c85b1fd348ad82f2425064ff2cc9.a358eb60c80145b6852ec3f3e8ddb9fa(AppServices.ads.a01adaea24e04ff6a47359efee267695(menuRoot, "ТулбарДляОператоров"), new MenuCommand("Выгрузка прикреплений XML", "UnloadAttachment"),
                    "IES.Client", @"IES.Client.Resources.ActualSizeHS.ico", __n2f668ae01e768c2adf54cc99.__ne75b221f3dcabbea74ca5df7.ImageAndText);
            }
        }

        public override System.Collections.Generic.List<OperationModels.CommandBinding> GetCommandDescriptors() {
            // Starts from whatever list the registry returns for this module and appends five
            // bindings; "COMMAND_OPEN_FORM" is bound three times, once for each form code, while
            // the two plain commands get a null second argument.
            List<OperationModels.CommandBinding> descriptors = AppServices.OperationRegistry.msi(this);

            descriptors.Add(new OperationModels.CommandBinding("UnloadAttachment", (string)null));
            descriptors.Add(new OperationModels.CommandBinding("OpenAttachmentJournalProcessClient", (string)null));
            descriptors.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.ATTACHMENT_DATA_FILE"));
            descriptors.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.ATTACHMENT_INFO_FILE"));
            descriptors.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.INSURED"));
            return descriptors;
        }

        /// <summary>
        /// The business object is taken from the process only when it is a BusinessObject,
        /// otherwise it stays null; a command name that matches none of the three branches makes
        /// the method return without doing anything.
        /// </summary>
        public override void __ne273f26b33410ddabbd7a85b(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            BusinessObject businessObject = null;
            // mso is called a second time for the cast, so both calls must return the same object
            // for the check to hold.
            if (AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) is BusinessObject) {
                businessObject = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
            }
            string commandName = AppServices.ec0f2bba256f48408d8eef62073c023f.msq(process);
            // The journal branch hands a new dy.fbbea3b38fdc42fc88a4f534b2e52d73 to afh.mzp with
            // false and then closes the process with muc, like every other branch.
            if (AppServices.DataValueComparer.ldu(commandName, "OpenAttachmentJournalProcessClient")) {
                AppServices.afh.mzp(new dy.fbbea3b38fdc42fc88a4f534b2e52d73(
                    ), false);
                AppServices.b677765963104980b407ca4cc6b7a9ec.muc(
                    process,
                    false);
                return;
            } else if (AppServices.DataValueComparer.ldu(commandName, "COMMAND_OPEN_FORM")) {
                // A "Context" value that is not a string becomes null here, and both
                // InsuredContact tests below then see null.
                string context = AppServices.fea46c8157d34f2482a00c4b627a4ae9.msm(process, "Context") as string;
                __n697e6d01d2947690cf621152.__n3daf87ac31724ac9ef14a2b1 attachmentObject = businessObject as __n697e6d01d2947690cf621152.__n3daf87ac31724ac9ef14a2b1;
                GEst.UI.Common.IForm form;

                // The form is chosen by the runtime type of the business object; if the object
                // matches none of the three types, no form is created and only muc runs.
                if (attachmentObject != null) {
                    form = new eu.rl();
                    AppServices.adw.e6efa6f3c17644fa82adb68f7de4b4e5(
                        attachmentObject,
                        new ActAttributeRule(
                        new ParameterFactory.AccessList(
                            (AccessLevel)__n697e6d01d2947690cf621152.__n3daf87ac31724ac9ef14a2b1.f030ddbd57c54decb92eb265dde94692
                            )));
                    AppServices.b1e8edf67557403dafbeb7eaba45c515.mzs(
                        attachmentObject,
                        false);
                    // The form is bound and opened only when afi.mzv returns non-null; otherwise
                    // the rule and the mzs call still apply, but nothing opens.
                    if (AppServices.afi.mzv(attachmentObject) != null) {
                        AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, AppServices.afi.mzv(attachmentObject));
                        AppServices.adp.f3930ec9c39647f5a2abeca99609d717(
                            AppServices.afj.mzx(form,
                            true, null));
                    }
                } else if (businessObject is __n8fc4f171c595c1977b7622a1.b5ed5d84086549909bdf15bde26856cc attachmentInfo) {
                    // For attachment info the form goes through afk.mzz with true before binding,
                    // and a nested "COMMAND_OPEN_FORM" process that carries it is handed to
                    // afl.nab along with the current process.
                    form = new bd4a8faf6c8e4da490752d154701bafa.pl();
                    AppServices.afk.mzz(
                        form,
                        true);
                    AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, attachmentInfo);
                    AppServices.afl.nab(process,
                        new RaldaVia.Common.Process(
                            "COMMAND_OPEN_FORM",
                            form));
                } else if (businessObject is InsuredContact insured) {
                    // Управляем версиями формы, чтобы корректно открывалось окно нужного типа
                    if (AppServices.DataValueChecker.d3ff487d6a3940beb62ea368a0615358(context) || !AppServices.vv.lgk(context, "WorkWithAttachments")) {
                        // The two InsuredContact conditions are exact opposites, so exactly one
                        // runs: this one when d3ff487d6a3940beb62ea368a0615358 reports true for
                        // the context or vv.lgk reports false. Both set ForceModal to true and
                        // differ only in the form type.
                        form = new eu.rl();
                        AppServices.afm.nad(process, "ForceModal", true);
                        AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, insured);
                        AppServices.afl.nab(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    } else if (!AppServices.DataValueChecker.d3ff487d6a3940beb62ea368a0615358(context) && AppServices.vv.lgk(context, "WorkWithAttachments")) {
                        form = new ir.pm();
                        AppServices.afm.nad(process, "ForceModal", true);
                        AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, insured);
                        AppServices.afl.nab(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                }
                // Runs after any of the three open-form cases, and also when none matched.
                AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                return;
            } else if (AppServices.DataValueComparer.ldu(commandName, "UnloadAttachment")) {
                DateRangeDialog periodDialog = new DateRangeDialog(
                    "Выгрузка прикреплений за период");
                NameValueCollection settings = AppServices.acm.fe2d2339f6ed4ddb827318dd5a044bc6();
                // A missing settings collection yields a null path, so the dialog keeps its own
                // default folder.
                string savedPath = settings == null ? null : AppServices.c2ae840bd8e94f4cb76d1df731ecb44c.bf31a06a4695480a8e99c67291dff208(settings, "UnloadAttachmentProcessPath");
                if (savedPath != null && !AppServices.DataValueChecker.d3ff487d6a3940beb62ea368a0615358(savedPath)) {
                    periodDialog.jip = savedPath;
                }
                if (AppServices.afn.naf(periodDialog) == DialogResult.OK) {
                    // The chosen folder is saved before the unload runs, so it is remembered even
                    // when the unload returns no files.
                    AppServices.aeg.muv(AppServices.acm.fe2d2339f6ed4ddb827318dd5a044bc6(),
                        "UnloadAttachmentProcessPath",
                        periodDialog.jip);
                    // Создаем процесс выгрузки прикреплений
                    RaldaVia.Common.Process unloadProcess = new RaldaVia.Common.Process(
                        "MassAttachmentUnload");
                    // Устанавливаем параметры процесса выгрузки
                    AppServices.afo.nah(unloadProcess, "DateBegin", periodDialog.
                        jin);
                    AppServices.afo.nah(unloadProcess, "DateEnd", periodDialog.
                        jio);
                    AppServices.afp.naj(unloadProcess,
                        true,
                        true,
                        true,
                        100,
                        "Выгрузка отчетов за период...");
                    // Запускаем процесс выгрузки
                    Hashtable unloadedFiles = AppServices.afq.e4778eb5408642aebc115e7364b12a15(AppServices.adp.f3930ec9c39647f5a2abeca99609d717(unloadProcess),
                        unloadProcess) as Hashtable;

                    // A result that is not a Hashtable becomes null, and then nothing is written;
                    // nothing is written either when afr.nam counts zero entries.
                    if (unloadedFiles != null && AppServices.afr.nam(unloadedFiles) > 0) {
                        // afs.fb287effbcf246d494657d60f2c238ea receives the folder only when lde
                        // reports false for it, and this happens before any file is written into
                        // it.
                        if (!AppServices.DataValueChecker.lde(periodDialog.jip)) {
                            AppServices.afs.fb287effbcf246d494657d60f2c238ea(periodDialog.jip);
                        }
                        // Each entry's key is combined with the folder through mby to make a path,
                        // and its value is written there as bytes; a key that is not a string, or
                        // a value that is not a byte array, throws InvalidCastException and stops
                        // the loop.
                        foreach (DictionaryEntry unloadedFile in unloadedFiles) {
                            AppServices.aej.mvg(AppServices.c50dd50bca7a4f54afa5d39a0ffafa7b.mby(periodDialog.jip,
                                (string)unloadedFile.Key),
                                (byte[])unloadedFile.Value);
                        }
                    }
                }
                // Also reached when the dialog is cancelled, so the process is closed on either
                // result.
                AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
            }
        }

        /// <summary>
        /// For an attachment info object, and for an InsuredContact whose context passes the same
        /// checks as the second InsuredContact form branch, aeu applies Expertise2 and then Monitor
        /// to menuNode; in every other case menuNode is left untouched.
        /// </summary>
        public void ApplyAttachmentCommandRights(MenuNode menuNode, BusinessObject businessObject, string context, ActionContext actionContext) {
            // Устанавливаем доступность для групп операторов кнопок
            if (businessObject is __n8fc4f171c595c1977b7622a1.b5ed5d84086549909bdf15bde26856cc) {
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menuNode,
                    BusinessObject.Expertise2);
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menuNode,
                    BusinessObject.Monitor);
            }
            // Для формы заявлений устанавливаем доступность групп операторов кнопок
            if (businessObject is InsuredContact &&
                !AppServices.DataValueChecker.d3ff487d6a3940beb62ea368a0615358(context) &&
                AppServices.vv.lgk(context, "WorkWithAttachments")) {
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menuNode,
                    BusinessObject.Expertise2);
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menuNode,
                    BusinessObject.Monitor);
            }
        }
    }
}
