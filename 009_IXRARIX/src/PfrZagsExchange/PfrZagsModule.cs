/*
 * Adds a client module that puts two import menu entries, coded "IES.PFR_PACK" and
 * "IES.ZAGS_PACK", under the "Импорт" (Import) node and sets a static flag that IsInitialized
 * reports. It also declares the commands it handles and runs them against a target object read
 * from the process. The command strings bound in the command list are the same strings used as
 * case labels in the dispatch method and as item commands in BuildContextMenu. Numeric status
 * values written by the person and pack commands are read back by BuildContextMenu to decide which
 * items to offer.
 */
namespace PfrZagsExchange
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using RaldaVia.Client;
    using ef97db7496754e2595948316d45cf378;
    using dp;
    using OperationModels;
    using __nac148ac903c8a85929bec2e1;
    using __n2036d0977d778775d0cd8b66;
    using __nb07967bec68fb5a12ba24090;
    using __nb96969e5d4fe79465884a1a3;
    using __n4eff8c599b9777b85a9838c8;
    using __n7cc9192c495cf3a5ab0ea355;
    using __n870787c9c9ec4ed442a5c515;
    using __n147ce539be50429bc0d2fbdd;
    using __n1864161e14702d7b1528b7c3;
    using __n237f251379018ec9d5919053;
    using __nd66a7e0feafa45131ef5c63b;
    using __nd3ac3b43c2cbffda29bfa724;
    using a33c7901f2654939bb6f070d1f1ffc1a;
    using bd1b6fef1672454ca3c7b750bfc9fdf0;
    using ceee797ab451432dbbcfddb1b0756f5b;
    using f5cb5d85b07845da8c68fd7c0d6b439b;
    using f7242e5d3e27478383564e5984c6e38f;

    /// <summary>
    /// Holds no instance state: its only field is static, and all other work goes through
    /// AppServices calls.
    /// </summary>
    internal class PfrZagsModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Set to true by InitializeModule and never reset in this class, so every instance sees
        /// true once any instance has been initialized.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Sets the flag before building menus, so it is already true if a later menu call throws.
        /// It then gets the "Импорт" (Import) node from AppServices.ads and adds the ПФР entry and
        /// the ЗАГС entry to it; the parameters table is not read.
        /// </summary>
        public override void InitializeModule(MenuNode menuRoot, Hashtable parameters)
        {
            initialized = true;
            MenuNode importNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(menuRoot, "Импорт");
            MenuEntry pfrEntry = new MenuEntry();

            // Title "Данные от ПФР" (Data from ПФР); the code "IES.PFR_PACK" is the same string
            // bound to COMMAND_OPEN_FORM and compared with the target's source name when that
            // command runs.
            pfrEntry.__nca6b80311093ccb171139b8d = "Данные от ПФР";
            ((ICodedObject)pfrEntry).__n0ca277e09655b61d1a6a7447 = "IES.PFR_PACK";
            ((ICodedObject)pfrEntry).__n750c0b0a57640867e2efbe3d = "operator";
            // These four settings are the same as those of the ЗАГС entry below; only the title
            // and the code differ between the two entries.
            pfrEntry.__n29a2da6d682e4de94ae7e54e = "COLOR_TYPE";
            pfrEntry.de1d339b077f47ff925f16a641d85127 = false;
            pfrEntry.__n9f24c34b4d7cd9aef7ae96eb = false;

            ((Collection<IMenuEntry>)importNode).Add((IMenuEntry)AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(AppServices.aff.eb8ffe14550a4a62872dead53af21c04(pfrEntry)));

            // Built the same way with title "Данные от ЗАГС" (Data from ЗАГС) and code
            // "IES.ZAGS_PACK"; Collection<T>.Add appends, so this entry comes after the ПФР entry
            // in the node's list.
            MenuEntry zagsEntry = new MenuEntry();

            zagsEntry.__nca6b80311093ccb171139b8d = "Данные от ЗАГС";
            ((ICodedObject)zagsEntry).__n0ca277e09655b61d1a6a7447 = "IES.ZAGS_PACK";
            ((ICodedObject)zagsEntry).__n750c0b0a57640867e2efbe3d = "operator";
            zagsEntry.__n29a2da6d682e4de94ae7e54e = "COLOR_TYPE";
            zagsEntry.de1d339b077f47ff925f16a641d85127 = false;
            zagsEntry.__n9f24c34b4d7cd9aef7ae96eb = false;

            ((Collection<IMenuEntry>)importNode).Add((IMenuEntry)AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(AppServices.aff.eb8ffe14550a4a62872dead53af21c04(zagsEntry)));
        }

        /// <summary>
        /// Returns the shared static flag, which is false until InitializeModule has run on some
        /// instance.
        /// </summary>
        public static bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Starts from the list that OperationRegistry.msi returns for this module and appends
        /// eleven bindings, each pairing a command name with an object code. A command string here
        /// must match a case label in the dispatch method, or the command reaches the default
        /// branch and nothing happens.
        /// </summary>
        public override List<CommandBinding> __nf13d57b72880fd3073844564()
        {
            List<CommandBinding> commands = AppServices.OperationRegistry.msi(this);
            // COMMAND_OPEN_FORM is bound for both pack codes; the dispatch method tells them apart
            // by the target's source name, not by the binding.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PFR_PACK"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.ZAGS_PACK"));
            // Message commands are bound to "IES.PFR_PACK", the person moves to
            // "IES.ZAGS_DEAD_INFO" (the code PackProcessing queries), and the pack status commands
            // to "IES.ZAGS_PACK".
            commands.Add(new CommandBinding("SendMessage", "IES.PFR_PACK"));
            commands.Add(new CommandBinding("LoadMessageAnswer", "IES.PFR_PACK"));
            commands.Add(new CommandBinding("ProcessAndSend", "IES.PFR_PACK"));
            commands.Add(new CommandBinding("SetInner", "IES.ZAGS_DEAD_INFO"));
            commands.Add(new CommandBinding("SetOuter", "IES.ZAGS_DEAD_INFO"));
            commands.Add(new CommandBinding("SetMB", "IES.ZAGS_DEAD_INFO"));
            commands.Add(new CommandBinding("PackClose", "IES.ZAGS_PACK"));
            commands.Add(new CommandBinding("PackOpen", "IES.ZAGS_PACK"));
            commands.Add(new CommandBinding("PackProcessing", "IES.ZAGS_PACK"));
            return commands;
        }

        /// <summary>
        /// Reads the optional target and the command name from the process, then switches on the
        /// name. Each handled case ends with muc(process, false). Message commands accept only a
        /// MessageItem through "as" and otherwise do nothing, while person and package commands
        /// cast the target directly and so expect that exact type.
        /// </summary>
        public override void __ne273f26b33410ddabbd7a85b(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            AppServices.fea46c8157d34f2482a00c4b627a4ae9.msm(process, "Context");
            BusinessObject target = null;

            // The target stays null unless mso returns a BusinessObject; mso is called a second
            // time for the cast.
            if (AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) is BusinessObject)
            {
                target = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
            }

            string command = AppServices.ec0f2bba256f48408d8eef62073c023f.msq(process);

            switch (command)
            {
                // Shows a file dialog or builds a form depending on the source name and on
                // mtl(target); with a null target nothing is shown and control goes straight to
                // the final muc call.
                case "COMMAND_OPEN_FORM":
                {
                    DocumentPickerForm form = null;

                    if (target != null)
                    {
                        string sourceName = AppServices.c35423988eec451eb60655051e656a24.msu(target.__nf84019b96598809b1b04a886);

                        // The ПФР code is checked first, and the ЗАГС code only when it does not
                        // match; a source name matching neither does nothing.
                        if (AppServices.DataValueComparer.ldu(sourceName, "IES.PFR_PACK"))
                        {
                            // When mtl(target) is false for a ПФР target nothing opens, because
                            // only the ЗАГС branch has a form fallback.
                            if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtl(target))
                            {
                                OpenFileDialog openDialog = new OpenFileDialog();
                                // This dialog gets true through e03a…, whereas LoadMessageAnswer
                                // passes false; this branch later reads every entry of the
                                // selected-files array.
                                AppServices.e3d74f69c3904252b84e24ca62380379.e03a4cff0aa44c2fa9ad7b600998a2d5(openDialog, true);
                                AppServices.agh.ncb(openDialog, "");

                                // The Length > 0 test guards the [0] index below, and && evaluates
                                // it only after the dialog has returned OK.
                                if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(openDialog) == DialogResult.OK &&
                                    AppServices.akd.nsc(openDialog).Length > 0)
                                {
                                    // The directory is taken from the first selected file alone,
                                    // and that single value is passed along with all of the
                                    // selected names.
                                    string directory = AppServices.aca.mkv(AppServices.akd.nsc(openDialog)[0]);
                                    directory = AppServices.aai.badd4c9d6d774e3ead3d744bd4ea3a95(directory, AppServices.vu.lfr(directory) - 1);
                                    List<string> fileNames = new List<string>();

                                    // Each selected path is mapped through aca.f866… into
                                    // fileNames in dialog order, and the whole array goes to
                                    // ake.nse together with that directory.
                                    foreach (string fileName in AppServices.akd.nsc(openDialog))
                                    {
                                        fileNames.Add(AppServices.aca.f866b49c1f454f9fa0035175f18789d0(fileName));
                                    }

                                    AppServices.ake.nse(fileNames.ToArray(), directory);
                                }
                            }
                        }
                        else
                        {
                            // Unlike the ПФР branch, this dialog does not get the e03a… setting,
                            // and only the single path from agi.ncg is used.
                            if (AppServices.DataValueComparer.ldu(sourceName, "IES.ZAGS_PACK"))
                            {
                                if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtl(target))
                                {
                                    OpenFileDialog openDialog = new OpenFileDialog();
                                    AppServices.agh.ncb(openDialog, "");

                                    // After OK, the chosen path goes through both aei.mve and
                                    // aca.mku, and the two results are passed to nsg; a cancelled
                                    // dialog does nothing.
                                    if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(openDialog) == DialogResult.OK)
                                    {
                                        AppServices.a866a060d2de472dbb3a990393b937ef.nsg(
                                            AppServices.aei.mve(AppServices.agi.ncg(openDialog)),
                                            AppServices.aca.mku(AppServices.agi.ncg(openDialog)));
                                    }
                                }
                                else
                                {
                                    // This is the only place a form is created: a ЗАГС target for
                                    // which mtl returns false gets a DocumentPickerForm instead of
                                    // a file dialog.
                                    form = new DocumentPickerForm();
                                }
                            }
                        }
                    }

                    // The form is first handed to adu together with the target, then opened by
                    // raising a new COMMAND_OPEN_FORM process that carries it, through afl.nab.
                    if (form != null)
                    {
                        AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, target);
                        AppServices.afl.nab(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", (object)form));
                    }

                    break;
                }

                // Prepares the message and, if its content passes the check, lets the user save an
                // XML copy formatted with the writer settings; otherwise an error box is shown.
                case "SendMessage":
                {
                    MessageItem message = target as MessageItem;

                    if (message != null)
                    {
                        // These four calls run before the content check, so their effects remain
                        // even when the error box is shown. The two lcg calls take the same
                        // message-derived argument with two different MessageItem fields.
                        AppServices.adw.e6efa6f3c17644fa82adb68f7de4b4e5(message, new ActAttributeRule());
                        AppServices.b9e592f68aae41018d83c2768528cd21.lcg(AppServices.b888ebbc2b22478fbb3944fbea140805.b16862e85e354423bfff666f695c62d1(message), MessageItem.db8c9468d16d465681877205ddb18fae);
                        AppServices.b9e592f68aae41018d83c2768528cd21.lcg(AppServices.b888ebbc2b22478fbb3944fbea140805.b16862e85e354423bfff666f695c62d1(message), MessageItem.bcb097a2f7fb4d0abed0824a573541a7);
                        AppServices.ddefd2b2f318430e879d7aaf7783a50b.b206f25e361e4d33a6c5486654efb3a9(message);

                        // The same ldo(nsj(message)) value is computed again and loaded into the
                        // document below; the save path runs only when d3ff… returns false for it.
                        if (!AppServices.DataValueChecker.d3ff487d6a3940beb62ea368a0615358(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.b5dd74f784a24b6f85dcef711d04d228.nsj(message))))
                        {
                            XmlDocument document = new XmlDocument();
                            // With a null XmlResolver, the document does not fetch external DTDs
                            // or entities while loading.
                            document.XmlResolver = null;
                            AppServices.akf.nsm(document, AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.b5dd74f784a24b6f85dcef711d04d228.nsj(message)));
                            StringBuilder builder = new StringBuilder();
                            XmlWriterSettings settings = new XmlWriterSettings();
                            AppServices.ccde7d1dd6904c298159eb61486c92c4.nso(settings, true);

                            // The writer is disposed before builder is read, which flushes all
                            // buffered output into builder; reading builder inside the using block
                            // could miss text.
                            using (XmlWriter writer = AppServices.akg.eb42690610a34e69932008fe70c6d4fe(builder, settings))
                            {
                                AppServices.akh.nsr(document, writer);
                            }

                            SaveFileDialog saveDialog = new SaveFileDialog();
                            AppServices.agh.ncc(saveDialog, ".xml");
                            // The suggested file name is built by mbx from ldo(nsk(message)) and
                            // ".xml", and ".xml" is also set as the default extension.
                            AppServices.agh.bb286a9ea49942e382db229ebe4dc3f3(saveDialog, AppServices.c50dd50bca7a4f54afa5d39a0ffafa7b.mbx(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.b5dd74f784a24b6f85dcef711d04d228.nsk(message)), ".xml"));
                            AppServices.agh.ncb(saveDialog, "");

                            if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(saveDialog) == DialogResult.OK)
                            {
                                // Writes the builder's text, converted through abx, to the chosen
                                // path; cancelling the dialog discards the formatted text.
                                AppServices.adq.mrx(AppServices.agi.ncg(saveDialog), AppServices.abx.e81296d5deec42b5a7e737beea851978(builder));
                            }
                        }
                        else
                        {
                            // The error box says an error occurred while forming the message.
                            AppServices.ady.mtq("Ошибка при формировании сообщения, ", "Ошибка");
                        }
                    }

                    break;
                }

                // For a MessageItem target, lets the user pick one answer file and passes its
                // directory and its content, read by nst, to d4c… together with the message; other
                // target types do nothing.
                case "LoadMessageAnswer":
                {
                    MessageItem answerMessage = target as MessageItem;

                    if (answerMessage != null)
                    {
                        OpenFileDialog openDialog = new OpenFileDialog();
                        AppServices.e3d74f69c3904252b84e24ca62380379.e03a4cff0aa44c2fa9ad7b600998a2d5(openDialog, false);
                        AppServices.agh.ncb(openDialog, "");

                        if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(openDialog) == DialogResult.OK)
                        {
                            string directory = AppServices.aca.mkv(AppServices.agi.ncg(openDialog));
                            string content = AppServices.fc20d345a00b4d2e8b8f7712e092ab8e.nst(AppServices.agi.ncg(openDialog), AppServices.d39a96a9b96246649133102bd3a15eb4.be889177f5d7442a9ba647949e9af64e());
                            AppServices.d4c62cc9860a4545b00f7bee6676efe8.d006774a36654893b7d48b539f1a33dc(answerMessage, content, directory);
                        }
                    }

                    break;
                }

                // Sends what nsw derives from the message, with the main form and OnPackagesSent
                // as the completion callback; this case does not inspect the outcome itself.
                case "ProcessAndSend":
                {
                    MessageItem resultMessage = target as MessageItem;

                    if (resultMessage != null)
                    {
                        AppServices.ahd.nfp(AppServices.fd39cffd279c4a66a747a41344cccada.nsw(resultMessage), RaldaVia.Client.UserInterface.MainForm.Form,
                                new CompletionCallback(OnPackagesSent),
                                new SendRequestSettings(hq.tc.dcf48ad3650e475ebd4dd6b62a81f73a), null);
                    }

                    break;
                }

                // Writes 1 to the value from aki.nsy(person), then passes the person to aes.mxr;
                // BuildContextMenu leaves SetInner out once that value is 1.
                case "SetInner":
                {
                    PersonItem person = (PersonItem)target;
                    AppServices.ael.mvl(AppServices.aki.nsy(person), 1);
                    AppServices.aes.mxr(person);
                    break;
                }

                // Same pattern with 2; BuildContextMenu leaves SetOuter out when the value is 2.
                case "SetOuter":
                {
                    PersonItem person = (PersonItem)target;
                    AppServices.ael.mvl(AppServices.aki.nsy(person), 2);
                    AppServices.aes.mxr(person);
                    break;
                }

                // Same pattern with 0; BuildContextMenu leaves SetMB out when the value is 0.
                case "SetMB":
                {
                    PersonItem person = (PersonItem)target;
                    AppServices.ael.mvl(AppServices.aki.nsy(person), 0);
                    AppServices.aes.mxr(person);
                    break;
                }

                // Writes 0 to akj.nta(package). BuildContextMenu then offers only PackClose,
                // because outside context 0 it shows Close when this value is 0.
                case "PackOpen":
                {
                    PackageItem package = (PackageItem)target;
                    AppServices.ael.mvl(AppServices.akj.nta(package), 0);
                    AppServices.aes.mxr(package);
                    break;
                }

                // Writes 1. Outside context 0, BuildContextMenu then offers PackOpen and
                // PackProcessing, so each pack command leads to a menu that offers the other.
                case "PackClose":
                {
                    PackageItem package = (PackageItem)target;
                    AppServices.ael.mvl(AppServices.akj.nta(package), 1);
                    AppServices.aes.mxr(package);
                    break;
                }

                // Counts "IES.ZAGS_DEAD_INFO" records matching two filter conditions and, if any
                // match, asks for confirmation before passing the package to akk.b2f….
                case "PackProcessing":
                {
                    PackageItem package = (PackageItem)target;
                    DataRequestArgs request = new DataRequestArgs();
                    AppServices.vn.lev(request, "IES.ZAGS_DEAD_INFO");

                    FilterGroup filter = new FilterGroup();
                    // The first condition compares PersonItem's __n22… field with a value that
                    // e0a7… derives from the package.
                    AppServices.wa.lhp(filter, new c95aeb109c394747b1e249c0614c376f.__n6884c1d29126e67e9feaceb8(
                            (AccessRightItem)PersonItem.__n22ad4299ac38586543210880,
                            (AccessRightItem)new BoolValue(AppServices.b97a89784484445daf18d2ca670b5d2f.e0a78e84f0b24995a39f0215d930ebfd(package))));
                    // The second condition compares PersonItem.cd76… with 0; the warning text
                    // below calls the people it matches unreviewed.
                    AppServices.wa.lhp(filter, new c95aeb109c394747b1e249c0614c376f.__n6884c1d29126e67e9feaceb8(
                            (AccessRightItem)PersonItem.cd76d16d6587428f9fccc4818e5ba610,
                            (AccessRightItem)new BoolValue((object)0)));
                    ((IDeadInfoHolder)request).ebb17276a27f44328d8d496f6d96956f = filter;

                    // Because || short-circuits, a zero count goes on with no dialog. A non-zero
                    // count shows the warning ("the package has unreviewed people, they will not
                    // be sent to ЕРЗ"). For example, with a count of 3 and Cancel pressed, akk is
                    // not called, but muc still runs after the break.
                    if (AppServices.ResultCounter.add1f55bb6304ec9ac71bb605612c4e1(AppServices.DataQueryService.ldy(request)) == 0 ||
                        AppServices.f1e9c29e224242b9921e44eb98d4b6a1.fa75a741b4b64ed9ba2d90b10cd819c8(
                            "В пакете имеются нерассмотренные люди, они не будут отправлены в ЕРЗ",
                            "Внимание",
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        AppServices.akk.b2f58cb2926a445a8a5073b6abc33e25(package);
                    }

                    break;
                }

                // Unknown commands return here, so the muc call below runs only for the handled
                // cases.
                default:
                    return;
            }

            // Reached after every handled case, including those that did nothing because the
            // target type or the dialog result did not qualify.
            AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
        }

        /// <summary>
        /// Completion callback for ProcessAndSend: it shows "Пакеты в ЦС успешно отправлены"
        /// (packages sent to ЦС successfully) without reading process or e, so the same text
        /// appears every time it is called.
        /// </summary>
        private void OnPackagesSent(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput e)
        {
            AppServices.f1e9c29e224242b9921e44eb98d4b6a1.fa75a741b4b64ed9ba2d90b10cd819c8(
                    "Пакеты в ЦС успешно отправлены",
                    "Информация",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
        }

        /// <summary>
        /// Adds command items for MessageItem, PackageItem and PersonItem targets, and nothing for
        /// other types. A context of 0 gets every item for the type, while other contexts get only
        /// the items the object's current values allow; objectName is not read.
        /// </summary>
        public void BuildContextMenu(MenuNode menu, BusinessObject target, string objectName,
                          ActionContext context)
        {
            if (target is MessageItem)
            {
                // Context 0 offers all three message commands without checking the message.
                if (context == 0)
                {
                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                            menu,
                            AppServices.aev.mxz("Запросить ненайденных В ПФР", "SendMessage"),
                            null,
                            null);
                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                            menu,
                            AppServices.aev.mxz(
                                    "Загрузить дополнительный файл",
                                    "LoadMessageAnswer"),
                            null,
                            null);
                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                            menu,
                            AppServices.aev.mxz(
                                    "Обработать результаты сообщений",
                                    "ProcessAndSend"),
                            null,
                            null);
                }
                else
                {
                    // A non-null ntd(message) offers only ProcessAndSend; a null result offers
                    // SendMessage and LoadMessageAnswer, so outside context 0 the three items
                    // never appear together.
                    if (AppServices.cc3db1e82fb8410995bdc4e532570d0b.ntd(
                                (MessageItem)target) != null)
                    {
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz(
                                        "Обработать результаты сообщений",
                                        "ProcessAndSend"),
                                null,
                                null);
                    }
                    else
                    {
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz("Запросить ненайденных В ПФР", "SendMessage"),
                                null,
                                null);
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz(
                                        "Загрузить дополнительный файл",
                                        "LoadMessageAnswer"),
                                null,
                                null);
                    }
                }
            }
            else
            {
                if (target is PackageItem)
                {
                    // Context 0 offers Open, Close and PackProcessing whatever the package value
                    // is.
                    if (context == 0)
                    {
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz("Открыть", "PackOpen"),
                                null,
                                null);
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz("Закрыть", "PackClose"),
                                null,
                                null);
                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                menu,
                                AppServices.aev.mxz(
                                        "Сформировать сообщения в ЕРЗ",
                                        "PackProcessing"),
                                null,
                                null);
                    }
                    else
                    {
                        // Reads the value that PackOpen (0) and PackClose (1) write: 0 offers
                        // Close only, and any other value offers Open and PackProcessing.
                        if (AppServices.acs.mnq(
                                    AppServices.akj.nta((PackageItem)target)) ==
                            0)
                        {
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz("Закрыть", "PackClose"),
                                    null,
                                    null);
                        } else {
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz("Открыть", "PackOpen"),
                                    null,
                                    null);
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz(
                                            "Сформировать сообщения в ЕРЗ",
                                            "PackProcessing"),
                                    null,
                                    null);
                        }
                    }
                }
                else
                {
                    if (target is PersonItem)
                    {
                        // These two aeu calls, with Monitor and Expertise2, run for every
                        // PersonItem before the context check and regardless of its result.
                        AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(
                                menu, BusinessObject.Monitor);
                        AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(
                                menu, BusinessObject.Expertise2);

                        // Context 0 offers all three moves, including the one matching the
                        // person's current value.
                        if (context == 0)
                        {
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz("Переместить в идентифицированные", "SetInner"),
                                    null,
                                    null);
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz(
                                            "Переместить в неидентифицированные",
                                            "SetOuter"),
                                    null,
                                    null);
                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                    menu,
                                    AppServices.aev.mxz(
                                            "Переместить в рассматриваемые",
                                            "SetMB"),
                                    null,
                                    null);
                        }
                        else
                        {
                            PersonItem person =
                                (PersonItem)target;

                            // Outside context 0, moves are offered only when the person's package
                            // value (reached through akl.ntf, then akj.nta) is 0, the value
                            // PackOpen writes; any other value adds no move items.
                            if (AppServices.acs.mnq(AppServices.akj.nta(AppServices.akl.ntf(person))) == 0)
                            {
                                // Offers the person's moves by current value: 0 gives SetInner and
                                // SetOuter, 1 gives SetOuter and SetMB, and 2 gives SetInner and
                                // SetMB. SetInner writes 1, SetOuter 2 and SetMB 0, so the move to
                                // the current value is the one left out; a value outside 0 to 2
                                // gets no moves.
                                if (AppServices.acs.mnq(AppServices.aki.nsy(person)) == 0)
                                {
                                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                            menu,
                                            AppServices.aev.mxz(
                                                    "Переместить в идентифицированные",
                                                    "SetInner"),
                                            null,
                                            null);
                                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                            menu,
                                            AppServices.aev.mxz(
                                                    "Переместить в неидентифицированные",
                                                    "SetOuter"),
                                            null,
                                            null);
                                } else {
                                    if (AppServices.acs.mnq(AppServices.aki.nsy(person)) == 1)
                                    {
                                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                                menu,
                                                AppServices.aev.mxz(
                                                        "Переместить в неидентифицированные",
                                                        "SetOuter"),
                                                null,
                                                null);
                                        AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                                menu,
                                                AppServices.aev.mxz(
                                                        "Переместить в рассматриваемые",
                                                        "SetMB"),
                                                null,
                                                null);
                                    }
                                    else
                                    {
                                        // mnq is called again for each comparison rather than read
                                        // once and stored.
                                        if (AppServices.acs.mnq(AppServices.aki.nsy(person)) == 2)
                                        {
                                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                                    menu,
                                                    AppServices.aev.mxz(
                                                            "Переместить в идентифицированные",
                                                            "SetInner"),
                                                    null,
                                                    null);
                                            AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(
                                                    menu,
                                                    AppServices.aev.mxz(
                                                            "Переместить в рассматриваемые",
                                                            "SetMB"),
                                                    null,
                                                    null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does no setup; menus and the initialized flag are set only in InitializeModule.
        /// </summary>
        public PfrZagsModule()
        {
        }
    }
}
