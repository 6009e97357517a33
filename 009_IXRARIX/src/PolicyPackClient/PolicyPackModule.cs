/*
 * Wires a policy-pack client module into the host. It builds menu entries, declares the commands
 * it accepts, runs each command and adds context-menu items for policy-pack objects.
 * InitializeModule always adds an "open" and a "closed" entry under a registry node, and adds an
 * actions node only when an access lookup returns zero. GetCommandList names every command string,
 * and the override at the handler reads that string from the process and runs the matching branch.
 * The context codes set on the two entries, "OpenContext" and "ClosedContext", are the strings
 * AddContextMenuItems compares against to decide which items to offer.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using System.Diagnostics ;
using System.Text ;
using System.Xml ;
using System.Xml.Schema ;
using System.Windows.Forms ;
using RaldaVia.Expressions ;
namespace PolicyPackClient
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;
    using PriteTra.UI.Common;
    using __n1636da766633314dd8d539e9;
    using __nb07967bec68fb5a12ba24090;
    using a33c7901f2654939bb6f070d1f1ffc1a;


    /// <summary>
    /// Acts both as a client module, through the base class, and as an IClientModule2, which is
    /// what AddContextMenuItems serves.
    /// </summary>
    public class PolicyPackModule : RaldaVia.Client.ClientModuleBase, ef97db7496754e2595948316d45cf378.IClientModule2 {

        public override void InitializeModule(__nb07967bec68fb5a12ba24090.MenuNode rootNode, System.Collections.Hashtable settings) {
            // Every entry built below is added to this node, found or created at the
            // slash-separated path.
            __nb07967bec68fb5a12ba24090.MenuNode registryNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(rootNode, "Регистр полисов/Пакеты полисов");
            __n2036d0977d778775d0cd8b66.MenuEntry entry;
            // Only when this chained lookup returns 0 are the bulk-create and SMO-load actions
            // added. The same expression is evaluated again as fullAccess in the open-form branch,
            // so the two places must be changed together.
            if (AppServices.acs.mnq(AppServices.acq.mnk(AppServices.agt.ndq(((__n1636da766633314dd8d539e9.__nf2347c89df383b364b2de584<string, __n242648fc6da222a26aa02594.CommandHandler>)__n7e1d3462fa6dae969f50377c.FolderIndex.__n94295715f580d8ae572d3405).__na1bfcd5c13b0b5960214c861()[0]))) == 0) {
                __nb07967bec68fb5a12ba24090.MenuNode actionsNode = AppServices.ads.ab75362eee95498097fa127bb6d56572(rootNode, "Действия");
                AppServices.afe.af70e9df586c4a3c92b380ef86277437(actionsNode, new f0a66e2764714bc89c53e37e4f929b14.MenuCommand("Создать пакеты полисов на даты", "CreateAllPolicyPacks"));
                // The load action is bound to a Process named "LoadSMOPolicyPack", while the
                // create action uses a plain command string; both names must match the strings
                // listed in GetCommandList and tested in the handler.
                RaldaVia.Common.Process loadProcess = new RaldaVia.Common.Process("LoadSMOPolicyPack");
                AppServices.afe.af70e9df586c4a3c92b380ef86277437(actionsNode, new f0a66e2764714bc89c53e37e4f929b14.MenuCommand("Загрузка пакета полисов от СМО", loadProcess));
            }
            // The open and closed entries differ only in caption, context code and the boolean
            // paired with the same PolicyPackObject attribute.
            entry = new __n2036d0977d778775d0cd8b66.MenuEntry();
            entry.__nca6b80311093ccb171139b8d = "Открытые";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)entry).__n0ca277e09655b61d1a6a7447 = "IXRARIX.POLICY_PACK";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)entry).__n750c0b0a57640867e2efbe3d = "OpenContext";
            entry.de1d339b077f47ff925f16a641d85127 = false;
            // BoolValue(false) here against BoolValue(true) at the closed entry is what separates
            // the two lists over the same object type.
            entry.__n5567404043bc1b3721e43767 = new c95aeb109c394747b1e249c0614c376f.__n6884c1d29126e67e9feaceb8(__n712d157716eca450b952cb1f.PolicyPackObject.ca0c177a76a24660ba511af393aa4e16, new __n870787c9c9ec4ed442a5c515.BoolValue(false));
            ((System.Collections.ObjectModel.Collection<f5cb5d85b07845da8c68fd7c0d6b439b.IMenuEntry>)registryNode).Add(AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(AppServices.aff.eb8ffe14550a4a62872dead53af21c04(entry)));
            // A new instance is required because the first entry has already been added to the
            // registry node.
            entry = new __n2036d0977d778775d0cd8b66.MenuEntry();
            entry.__nca6b80311093ccb171139b8d = "Закрытые";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)entry).__n0ca277e09655b61d1a6a7447 = "IXRARIX.POLICY_PACK";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)entry).__n750c0b0a57640867e2efbe3d = "ClosedContext";
            entry.de1d339b077f47ff925f16a641d85127 = false;
            entry.__n5567404043bc1b3721e43767 = new c95aeb109c394747b1e249c0614c376f.__n6884c1d29126e67e9feaceb8(__n712d157716eca450b952cb1f.PolicyPackObject.ca0c177a76a24660ba511af393aa4e16, new __n870787c9c9ec4ed442a5c515.BoolValue(true));
            ((System.Collections.ObjectModel.Collection<f5cb5d85b07845da8c68fd7c0d6b439b.IMenuEntry>)registryNode).Add(AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(AppServices.aff.eb8ffe14550a4a62872dead53af21c04(entry)));

        }

        /// <summary>
        /// Starts from the list the registry returns for this module and appends six bindings. The
        /// two global actions carry a null type, and the four object commands are tied to
        /// IXRARIX.POLICY_PACK.
        /// </summary>
        public override System.Collections.Generic.List<OperationModels.CommandBinding> GetCommandList() {
            System.Collections.Generic.List<OperationModels.CommandBinding> commands = AppServices.OperationRegistry.msi(this);
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.POLICY_PACK"));
            commands.Add(new OperationModels.CommandBinding("CreateAllPolicyPacks", null));
            commands.Add(new OperationModels.CommandBinding("A08ByHand", "IXRARIX.POLICY_PACK"));
            commands.Add(new OperationModels.CommandBinding("ZP1ByHand", "IXRARIX.POLICY_PACK"));
            commands.Add(new OperationModels.CommandBinding("ReplistByHand", "IXRARIX.POLICY_PACK"));
            commands.Add(new OperationModels.CommandBinding("LoadSMOPolicyPack", null));
            return commands;
        }
        /// <summary>
        /// Dispatches on the command string taken from the process. An unrecognized command falls
        /// through every test and the method ends without doing anything.
        /// </summary>
        public override void __ne273f26b33410ddabbd7a85b(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            AppServices.fea46c8157d34f2482a00c4b627a4ae9.msm(process, "Context");
            BusinessObject businessObject = null;
            // The object is fetched twice and cast only when it is a BusinessObject; in every
            // other case businessObject stays null, which makes the open-form branch skip creating
            // a form.
            if (AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) is BusinessObject) {
                businessObject = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
            }
            string command = AppServices.ec0f2bba256f48408d8eef62073c023f.msq(process);
            // Separates the two global actions, which need no selected object, from the
            // object-bound commands below.
            if (AppServices.DataValueComparer.ldu(command, "CreateAllPolicyPacks") || AppServices.DataValueComparer.ldu(command, "LoadSMOPolicyPack")) {
                if (AppServices.DataValueComparer.ldu(command, "CreateAllPolicyPacks")) {
                    // Nothing is executed if the date dialog is not confirmed. On OK, the begin
                    // and end dates from the dialog plus the value from mgv are passed under the
                    // keys "DateBegin", "DateEnd" and "date" to sp_CreateAllPolicyPacks.
                    c2b3133f2dfb4760a2c3338d367a34fd.md dateDialog = new c2b3133f2dfb4760a2c3338d367a34fd.md();
                    AppServices.aoa.f0b52b94965a4a7ea963a0a4c25f8a82(dateDialog, "Укажите даты");
                    if (AppServices.afn.naf(dateDialog) == System.Windows.Forms.DialogResult.OK) {
                        System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
                        parameters.Add("DateBegin", AppServices.aob.ogb(dateDialog));
                        parameters.Add("DateEnd", AppServices.aob.ogc(dateDialog));
                        parameters.Add("date", AppServices.c78700e9491d49209ebc4915a519c8a4.mgv());
                        AppServices.aoc.oge("sp_CreateAllPolicyPacks", parameters);
                    }
                    // Runs whether or not the dialog was confirmed.
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return ;
                }
                else {
                    // On OK the file's bytes are stored on the process as "Content" and its name,
                    // passed through mku, as "FileName". Unlike the other branches, muc(process,
                    // false) is called here only on cancel.
                    OpenFileDialog openDialog = new OpenFileDialog();
                    try {
                        AppServices.agh.ncb(openDialog, "");
                        AppServices.e3d74f69c3904252b84e24ca62380379.e03a4cff0aa44c2fa9ad7b600998a2d5(openDialog, false);
                        if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(openDialog) == System.Windows.Forms.DialogResult.OK) {
                            byte[] content = AppServices.aei.mve(AppServices.agi.ncg(openDialog));
                            AppServices.a9e51df4ee4349bfafbabc5c533bfc66.c409bfa83b2149ada6a9064da74e227b(process, "Content", content);
                            AppServices.a7032a328f7e41ec906ea4279fa22cc4.mux(process, "FileName", AppServices.aca.mku(AppServices.agi.ncg(openDialog)));
                        }
                        else {
                            AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        }
                        return ;
                    }
                    finally {
                        // The dialog is released in finally, so it is freed even if reading the
                        // file throws.
                        if ((openDialog != null)) {
                            AppServices.yt.lvr(openDialog);
                        }
                    }
                }
            }
            else {
                // The form stays null unless the object's code, read through msu, equals
                // "IXRARIX.POLICY_PACK".
                if (AppServices.DataValueComparer.ldu(command, "COMMAND_OPEN_FORM")) {
                    IForm form = null;
                    if ((businessObject != null) && (AppServices.DataValueComparer.ldu(AppServices.c35423988eec451eb60655051e656a24.msu(businessObject.__nf84019b96598809b1b04a886), "IXRARIX.POLICY_PACK"))) {
                        bool fullAccess = AppServices.acs.mnq(AppServices.acq.mnk(AppServices.agt.ndq(((__n1636da766633314dd8d539e9.__nf2347c89df383b364b2de584<string, __n242648fc6da222a26aa02594.CommandHandler>)__n7e1d3462fa6dae969f50377c.FolderIndex.__n94295715f580d8ae572d3405).__na1bfcd5c13b0b5960214c861()[0]))) == 0;
                        // When mtl holds, full access opens a fresh form with no object, and
                        // limited access instead imports a file. When mtl does not hold, a form is
                        // opened on the existing object.
                        if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtl(businessObject)) {
                            if (fullAccess) {
                                // Clearing the object makes the form be set up with null at the
                                // adu call rather than with the selected pack.
                                businessObject = null;
                                form = new ib.e6618e42c0e44b079759881c95c1adc0(fullAccess);
                            }
                            else {
                                OpenFileDialog fileDialog = new OpenFileDialog();
                                try {
                                    AppServices.agh.ncb(fileDialog, "");
                                    AppServices.e3d74f69c3904252b84e24ca62380379.e03a4cff0aa44c2fa9ad7b600998a2d5(fileDialog, false);
                                    if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(fileDialog) == System.Windows.Forms.DialogResult.OK) {
                                        // The load call returns a result whose type chooses the
                                        // outcome. An Exception is rethrown, a string is saved as
                                        // a text file, and a bool shows a message; any other
                                        // result is ignored.
                                        object loadResult = AppServices.aod.b9b8e649b2a94094b64bfa6c803d25c7(AppServices.aei.mve(AppServices.agi.ncg(fileDialog)), AppServices.aca.mku(AppServices.agi.ncg(fileDialog)), __nc267d9b9793f714993b1bd78.__n8e02ee07e70d00d37ef24d5d.f3dcf52ff7564d499abaf89a6d81416d.Load, null);
                                        if (loadResult is Exception) {
                                            throw (Exception)loadResult;
                                        }
                                        if (loadResult is string) {
                                            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                                            AppServices.agm.nda(folderDialog, true);
                                            // The folder dialog is seeded from the chosen file's
                                            // path through mkt before it is shown.
                                            AppServices.eea503303f6e44daa687967ab3052d33.eb729cb0c7f8404db55823a11509a8ad(folderDialog, AppServices.aca.mkt(AppServices.agi.ncg(fileDialog)));
                                            if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(folderDialog) == System.Windows.Forms.DialogResult.OK) {
                                                // The output name is the chosen folder joined by mby
                                                // with "FLK_" plus mkv of the source path, then
                                                // ".txt". For folder D and an mkv result X, the text
                                                // goes to mby(D, "FLK_X") + ".txt".
                                                AppServices.ago.ndd(AppServices.c50dd50bca7a4f54afa5d39a0ffafa7b.mbx(AppServices.c50dd50bca7a4f54afa5d39a0ffafa7b.mby(AppServices.c7441303413c4746b5dd511d0542f5e1.mut(folderDialog), AppServices.c50dd50bca7a4f54afa5d39a0ffafa7b.mbx("FLK_", AppServices.aca.mkv(AppServices.agi.ncg(fileDialog)))), ".txt"), ((string)loadResult), AppServices.agn.a04906754556409784852f1b962903fc(1251));
                                            }
                                        }
                                        else {
                                            // Any bool, true or false, leads to the same
                                            // completion message.
                                            if (loadResult is bool) {
                                                AppServices.f34925b789d44d558dbc0ef87a29e855.a0003c51d71a490da6182695e882a2c4("Загрузка завершена успешно");
                                            }
                                        }
                                    }
                                }
                                finally {
                                    // Released in finally, so an exception rethrown from the load
                                    // result still frees the dialog.
                                    if ((fileDialog != null)) {
                                        AppServices.yt.lvr(fileDialog);
                                    }
                                }
                            }
                        }
                        else {
                            // The existing object is kept and passed to the form, together with
                            // whatever fullAccess evaluated to.
                            form = new ib.e6618e42c0e44b079759881c95c1adc0(fullAccess);
                        }
                    }
                    // The form is initialized with the object, which may have been cleared above,
                    // then wrapped in a new COMMAND_OPEN_FORM process handed to nab.
                    if ((form != null)) {
                        AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, businessObject);
                        AppServices.afl.nab(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                    // Runs on every open-form path, including the file-import path that creates no
                    // form.
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return ;
                }
                if (AppServices.DataValueComparer.ldu(command, "A08ByHand")) {
                    // A selection that is not a PolicyPackObject gives null, so the branch does
                    // nothing except call muc.
                    __n712d157716eca450b952cb1f.PolicyPackObject a08Pack = AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) as __n712d157716eca450b952cb1f.PolicyPackObject;
                    if ((a08Pack != null)) {
                        bj.cf85aae754a54df580f9aff68b0d29b9 a08Dialog = new bj.cf85aae754a54df580f9aff68b0d29b9();
                        if (AppServices.afn.naf(a08Dialog) == System.Windows.Forms.DialogResult.OK) {
                            // The value read from the dialog's foo is passed along with the
                            // RecordA08 kind, and only when the dialog returns OK.
                            AppServices.aoe.ogh(a08Pack, e29965eff476410e8609ff1ad62b17ec.__nd29e10a519b8a03b4c5cb0a9.__ndc0d7a41f00f09f08a2a182f.RecordA08, a08Dialog.foo);
                        }
                    }
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return ;
                }
                if (AppServices.DataValueComparer.ldu(command, "ZP1ByHand")) {
                    __n712d157716eca450b952cb1f.PolicyPackObject zp1Pack = AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) as __n712d157716eca450b952cb1f.PolicyPackObject;
                    if ((zp1Pack != null)) {
                        // ZP1 needs no dialog, so the same ogh call is made with RecordZP1 and 0
                        // as the third argument.
                        AppServices.aoe.ogh(zp1Pack, e29965eff476410e8609ff1ad62b17ec.__nd29e10a519b8a03b4c5cb0a9.__ndc0d7a41f00f09f08a2a182f.RecordZP1, 0);
                    }
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return ;
                }
                if (AppServices.DataValueComparer.ldu(command, "ReplistByHand")) {
                    __n712d157716eca450b952cb1f.PolicyPackObject replistPack = AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process) as __n712d157716eca450b952cb1f.PolicyPackObject;
                    if ((replistPack != null)) {
                        // Two calls are made on the pack, a rule over one of its attributes
                        // followed by b206, before its content is read through ogj for the XML
                        // document.
                        AppServices.adw.e6efa6f3c17644fa82adb68f7de4b4e5(replistPack, new __n7cc9192c495cf3a5ab0ea355.ActAttributeRule(__n712d157716eca450b952cb1f.PolicyPackObject.__n45cb46fa1c9105623b9b46b0));
                        AppServices.ddefd2b2f318430e879d7aaf7783a50b.b206f25e361e4d33a6c5486654efb3a9(replistPack);
                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                        // Setting XmlResolver to null stops the document from resolving external
                        // references while the text is loaded.
                        document.XmlResolver = null;
                        AppServices.akf.nsm(document, AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.a9f3375434bc4186b79c6dc38136120f.ogj(replistPack)));
                        // The FILENAME node is read before serialization because its value becomes
                        // the default name offered in the save dialog.
                        System.Xml.XmlNode fileNameNode = AppServices.ami.eb93760e5ece4ff2882eae9d69efb7ea(document, "REPLIST/FILENAME");
                        StringBuilder builder = new StringBuilder();
                        // target and builder refer to the same StringBuilder; the writer fills it
                        // through target, and the text is read back through builder when saving.
                        StringBuilder target = builder;
                        System.Xml.XmlWriterSettings writerSettings = new System.Xml.XmlWriterSettings();
                        AppServices.ccde7d1dd6904c298159eb61486c92c4.nso(writerSettings, true);
                        System.Xml.XmlWriter writer = AppServices.akg.eb42690610a34e69932008fe70c6d4fe(target, writerSettings);
                        // The writer is released in finally, even if writing throws, and before
                        // the builder's text is saved.
                        try {
                            AppServices.akh.nsr(document, writer);
                        }
                        finally {
                            if ((writer != null)) {
                                AppServices.yt.lvr(writer);
                            }
                        }
                        System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                        // The default file name comes from nzv applied to the FILENAME node found
                        // earlier.
                        AppServices.agh.bb286a9ea49942e382db229ebe4dc3f3(saveDialog, AppServices.f6c2437b3d70496792a74e60ce66c5c6.nzv(fileNameNode));
                        AppServices.agh.ncd(saveDialog, "");
                        if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(saveDialog) == System.Windows.Forms.DialogResult.OK) {
                            // Nothing is written unless the save dialog is confirmed. The encoding
                            // comes from the same call and argument used for the FLK text file.
                            AppServices.ago.ndd(AppServices.agi.ncg(saveDialog), AppServices.abx.e81296d5deec42b5a7e737beea851978(builder), AppServices.agn.a04906754556409784852f1b962903fc(1251));
                        }
                    }
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return ;
                }
            }
        }


        /// <summary>
        /// Adds items only for PolicyPackObject instances. The two resend items appear only in
        /// "OpenContext", while protocol export appears in every context.
        /// </summary>
        public void AddContextMenuItems(__nb07967bec68fb5a12ba24090.MenuNode menu, BusinessObject item, string contextName, __nb96969e5d4fe79465884a1a3.ActionContext context) {
            if (item is __n712d157716eca450b952cb1f.PolicyPackObject) {
                if (AppServices.DataValueComparer.ldu(contextName, "OpenContext")) {
                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("Отправить повторный A08", "A08ByHand"), null, null);
                    AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("Отправить повторный ZP1", "ZP1ByHand"), null, null);
                }
                AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("Выгрузить протокол обработки", "ReplistByHand"), null, null);
                // The Expertise2 entry is added only when mqk returns false.
                if (!AppServices.ff689df39ed14aa1bf6cbf56921b17ff.mqk()) {
                    AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menu, BusinessObject.Expertise2);
                }
            }
        }
    }
}
