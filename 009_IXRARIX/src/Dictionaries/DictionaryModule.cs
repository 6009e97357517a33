/*
 * Registers a client module that builds a dictionaries menu branch, lists form-opening and custom
 * commands, and turns each handled command into a form, a dialog or a set of processes.
 * InitializeModule must run first: it sets the static load flag and reads two startup switches
 * that ExecuteCommand uses later when it configures generic forms. GetCommands and
 * BuildContextMenu publish command names as strings, and ExecuteCommand switches on those same
 * strings, so a name added in one place needs a matching case in the other. The private helpers
 * turn query results about dictionary lists and dictionary types into command bindings, tab nodes
 * and menu entries.
 */
namespace Dictionaries
{
    using System.Collections.Generic;
    using System.Linq;
    using __n0b2a61eeebc53a75cf450c43;
    using __n147ce539be50429bc0d2fbdd;
    using __n1864161e14702d7b1528b7c3;
    using __n2036d0977d778775d0cd8b66;
    using __n32f14a416399d7d562ebc75e;
    using __n7bb1087c4c2f0c5a65f6f9e6;
    using __n7cc9192c495cf3a5ab0ea355;
    using __n839c5b9fe2c79072dab05127;
    using __n870787c9c9ec4ed442a5c515;
    using __n9b674f63f814bd6282459c31;
    using __nac148ac903c8a85929bec2e1;
    using __nb07967bec68fb5a12ba24090;
    using __nb96969e5d4fe79465884a1a3;
    using __nf2b606be5443174106e1767a;
    using a33c7901f2654939bb6f070d1f1ffc1a;
    using c95aeb109c394747b1e249c0614c376f;
    using ceee797ab451432dbbcfddb1b0756f5b;
    using f31f49160e54484baa9a86191d542da2;
    using f5cb5d85b07845da8c68fd7c0d6b439b;
    using f7242e5d3e27478383564e5984c6e38f;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using AccessList = ParameterFactory.AccessList;
    using CommandBinding = OperationModels.CommandBinding;

    internal partial class DictionaryModule : ClientModuleBase, global::ef97db7496754e2595948316d45cf378.IClientModule2
    {
        /// <summary>
        /// Reports whether InitializeModule has finished. The field it reads is used from a static
        /// method, so it is static and shared by every instance of the class. It becomes true only
        /// on the last line of InitializeModule, so a load that threw part-way still reports false
        /// here.
        /// </summary>
        public static bool IsLoaded()
        {
            // False until InitializeModule completes; after that it stays true, because no shown
            // code resets it.
            return dkg;
        }


        /// <summary>
        /// Prepares the module once: it gets the menu node for the dictionaries branch, records two
        /// switches from the parameter table, and passes itself and that node to asj.f8495a2a. The
        /// steps run in this order so that the guard flag is set only after registration has
        /// returned without an exception.
        /// </summary>
        public override void InitializeModule(MenuNode rootNode, System.Collections.Hashtable parameters)
        {
            // Guard against a second initialization. Because the flag is static, a second instance
            // of the module in the same process is also refused, not only a second call on this
            // instance.
            if (dkg)
            {
                // The message says the dictionaries module is being loaded again. It is thrown
                // before any menu work, so the first load's nodes and flags are left as they were.
                throw new System.Exception("Повторная загрузка модуля справочников.");
            }

            // The node titled "Справочники" (Dictionaries) is created or looked up under the root
            // by ads.a01adaea and becomes the parent that asj.f8495a2a receives below.
            MenuNode dictionariesNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(rootNode, "Справочники");

            // Only the presence of the key matters: any non-null value that mse returns for
            // "IsDictionaryEdit" sets the flag, whatever that value is. ExecuteCommand's
            // generic-form branch reads this flag to decide whether adv.mtc is called.
            dbaf841d63de4ef5aaccb968290d7ce1 = AppServices.adt.mse(parameters, "IsDictionaryEdit") != null;
            // Same presence test for "ShowPrimaryKey". The flag is later passed to asm.ouq for
            // every AutoDataForm built in the default branch of ExecuteCommand.
            dkh = AppServices.adt.mse(parameters, "ShowPrimaryKey") != null;

            // Hands this module and the dictionaries node to asj.f8495a2a. If this throws, the
            // next line is not reached, so IsLoaded stays false and a later call to
            // InitializeModule is not blocked.
            AppServices.asj.f8495a2a967c492793fd67f413bfc2e3(this, dictionariesNode);
            // Set last so the flag means the whole initialization finished.
            dkg = true;
        }


        /// <summary>
        /// Builds the command list in three layers: bindings that OperationRegistry.msi returns for
        /// this module, changes made by ask.b563615a on that same list, and then fixed bindings
        /// appended in source order. Each appended name must have a matching case in
        /// ExecuteCommand, or invoking it does nothing.
        /// </summary>
        public override List<CommandBinding> GetCommands()
        {
            // The list returned here is the one that is extended and returned, so the bindings
            // added below come after whatever msi supplied.
            List<CommandBinding> commands = AppServices.OperationRegistry.msi(this);
            // Receives the list itself rather than a copy, so anything it adds or removes is
            // visible to the Add calls below.
            AppServices.ask.b563615a2cd9466c838ca011bc64ac51(this, commands);

            // Each COMMAND_OPEN_FORM binding pairs the shared command name with a type code.
            // ExecuteCommand reads the item carried by the process and chooses a form from its
            // type code, so the code here and the case string there must match exactly.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.VISIT_STANDARTS"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_DEPARTMENT_ADDRESS"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_ADDRESS"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_ADDRESS_LICENSE_WORK"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.F014_DENY_LEXEM"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.F014_DENY_REASON"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.F014_DENY_TYPE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.V018_VMP_TYPE_PREV"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.V019_VMP_METHOD_PREV"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.Q022_FLK_MPR_TYPE_MD"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.Q023_MEK_MPR_TYPE_MD"));
            // Codes in this list that have no case of their own in ExecuteCommand, such as
            // IES.SANK_TYPES, reach its default branch and get a generic AutoDataForm.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SANK_TYPES"));

            // IES.DICTIONARY_BASE is also the type code that BuildContextMenu tests before it
            // offers the history and mass-edit entries.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.DICTIONARY_BASE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_LICENSE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_MEDICAL_TYPE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_TYPE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_DATE_TYPE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_SERVICE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MES_GROUPING"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MES_MKB"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MES_NOMENCLATURE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MES_PRICE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SMO_LICENSE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_TARIFF_TYPE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_CAPITA_TARIFF"));

            // ExecuteCommand opens a form for IES.BUILD_FILE only when the process context is
            // "BF". In any other context this binding ends without opening anything.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.BUILD_FILE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_KATEGORY"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_SPECIALITY"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_INCLUDE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_EXCLUDE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_DIPLOM"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_REQUISITE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_CERTIFICATE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_UCH_ST"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERT_PREPARE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_LICENSE_USL_OK"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MO_LICENSE_PROFILE"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FIRST_NAME"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.LAST_NAME"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PATRONYMIC"));

            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.STOP_LIST_ERROR"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.REP_LIST_ERROR"));
            // IES.WEEKEND_DICTIONARY has its own case, which builds a bare AutoDataForm without
            // the generic setup done in the default branch.
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.WEEKEND_DICTIONARY"));

            // The custom commands below are handled by their own cases in ExecuteCommand. The
            // first two carry a null second argument; the explicit string cast picks the
            // constructor overload that takes a string.
            commands.Add(new CommandBinding("NewExpert", (string)null));
            commands.Add(new CommandBinding("UnloadF004", (string)null));
            // ViewHistory and MassEdit are bound to IES.DICTIONARY_BASE, the same type code for
            // which BuildContextMenu adds their menu entries.
            commands.Add(new CommandBinding("ViewHistory", "IES.DICTIONARY_BASE"));
            commands.Add(new CommandBinding("MassEdit", "IES.DICTIONARY_BASE"));

            // NewF003Mo also has no type code. Its case in ExecuteCommand builds a new
            // organization record instead of opening an existing one.
            commands.Add(new CommandBinding("NewF003Mo", (string)null));

            return commands;
        }


        /// <summary>
        /// Dispatches on the command name read from the process. Every handled case ends by calling
        /// b677765963104980b407ca4cc6b7a9ec.muc(process, false) and returning. The switch has no
        /// default case, so a name that matches none of the cases returns without that call and
        /// without any effect.
        /// </summary>
        public override void ExecuteCommand(Process process, ProcessOutput output)
        {
            // The command name extracted by msq drives the switch below. It is compared as an
            // exact, case-sensitive C# string.
            string commandName = AppServices.ec0f2bba256f48408d8eef62073c023f.msq(process);
            switch (commandName)
            {
                // Открыть форму
                case "COMMAND_OPEN_FORM":
                    {
                        // The "as string" cast yields null when the Context value is missing or is
                        // not a string. Some branches below check for null and others pass context
                        // straight to DataValueComparer.ldu.
                        string context = AppServices.fea46c8157d34f2482a00c4b627a4ae9.msm(process, "Context") as string;

                        // A direct cast: a value that is not a BusinessObject throws
                        // InvalidCastException. A null value passes the cast but fails at the
                        // first member access on item below.
                        BusinessObject item = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);

                        // Stays null when no branch picks a form, for example IES.BUILD_FILE
                        // outside the "BF" context. In that case nothing is opened, but the
                        // closing muc call still runs.
                        GEst.UI.Common.IForm form = null;

                        // This test comes before the switch and looks at ajv.nqo applied to the
                        // item's __nf84019b value, not at that value itself. When it matches
                        // IES.PLAN_DICTIONARY, this form is used and none of the cases below are
                        // considered, even one that would match the item's own code.
                        if (AppServices.DataValueComparer.ldu(AppServices.c35423988eec451eb60655051e656a24.msu(AppServices.ajv.nqo(item.__nf84019b96598809b1b04a886)), "IES.PLAN_DICTIONARY"))
                        {
                            form = new ed.af0ce91ddfb84cce9977caa14824e15a();
                        }
                        else switch (AppServices.c35423988eec451eb60655051e656a24.msu(item.__nf84019b96598809b1b04a886))
                        {
                                // Each case maps one type code, as returned by msu, to one form
                                // class. A form class is fixed per code, so giving a code a
                                // different form means changing its case here.
                                case "IES.ADDRESS":
                                    form = new c623366306504a0d9274141e30478fe0.a7dd5c1085584331a358cd319495696c(); // Форма Адрес
                                    break;

                                case "IES.STREET":
                                    form = new aea82d4514a84087bb896c24f380e6aa.tb();
                                    break;

                                case "IES.CITY":
                                    form = new a7e6d9169d794a8e95891463924e9d5a.ta();
                                    break;

                                case "IES.RAJON":
                                    form = new ge.sz();
                                    break;

                                case "IES.REGION":
                                    form = new eb59942518094186b0a6c1b8f28c0b62.b713032567be4d3ab02921eae0aaac6a();
                                    break;

                                case "IES.COUNTRY":
                                    form = new c0fdc19eefde44388a46056481398f92.dcdb7550be244517b23797cd62f35adf();
                                    break;

                                case "IES.DISTRICT":
                                    form = new ej.c94fc17fea9e4deda9ff050662370c0c();
                                    break;

                                case "IES.POLITICAL_DISTRICT":
                                    form = new fm.mf();
                                    break;

                                // Depends on context: the null check comes first, so a missing
                                // context leaves form null and the command ends without opening a
                                // form.
                                case "IES.BUILD_FILE":
                                    if (context != null && AppServices.DataValueComparer.ldu(context, "BF"))
                                    {
                                        form = new fe.cfb28065622b4eda88eb4f76cd5dd64d();
                                    }
                                    break;

                                case "IES.F004_EXPERT":
                                    form = new hp.nw();
                                    break;

                                case "IES.EXPERT_SPECIALITY":
                                    form = new bp.ns();
                                    break;

                                case "IES.F001_TFOMS":
                                    form = new b86fa782ebeb419d838c9cd96c2fbbc3.nt();
                                    break;

                                case "IES.F002_SMO":
                                    form = new ad.nu();
                                    break;

                                case "IES.F003_MO":
                                    form = new a37470f2384042ffbe3f0d4169a70f95.f87d61da4d83423ab6b757cbcc6ae848();
                                    break;

                                case "IES.MES":
                                    form = new f52d150b841847f7a1a9f63a64564f45.ac8d9388a9b942edbb1490149418a8b4();
                                    break;

                                case "IES.MKB":
                                    form = new ez.b338d301ec06429fa782eedb83b8b59e();
                                    break;

                                case "IES.T002_DOCTOR":
                                    form = new e537926d8d50457c979e2b00ee77ef88.ob();
                                    break;

                                case "IES.T001_SERVICES":
                                    form = new e695f8f4732241079d46cf441e6ddd55.oa();
                                    break;

                                case "IES.MO_CAPITA_TARIFF":
                                    form = new ci.ce1dd696b86c460e8d8bb4e0d1537c40();
                                    break;

                                case "IES.MO_SERVICE":
                                    form = new d5e341cb77b74b1fa1e3ff86c4774424.fd80de2d0b764be4b383a569a6b4782d();
                                    break;

                                case "IES.F014_DENY_LEXEM":
                                    // The extra step runs only when ddefd2b2.mtl(item) is true. It
                                    // then calls ael.mvl with a flag worked out from the context:
                                    // 1 when DataValueComparer.ldu matches context with "CalcSum",
                                    // otherwise 0. Here context reaches ldu even when it is null.
                                    if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtl(item))
                                    {
                                        // The item is cast to __n954ba538 before being passed to
                                        // asl.edcf613a. That cast throws InvalidCastException if
                                        // the item is not of that type, and nothing inside the mtl
                                        // branch guards against it.
                                        AppServices.ael.mvl(AppServices.asl.edcf613a30b548b2aad59e9e35db0406((__n34ecaf17dc827985756e2533.__n954ba5384b132231790eb149)item), AppServices.DataValueComparer.ldu(context, "CalcSum") ? 1 : 0);
                                    }
                                    // The form is created whether or not the mtl branch ran, so
                                    // the extra step only adds to opening the form and never
                                    // replaces it.
                                    form = new eg.e21dc60f36c94d5caf1e0b488c2b6b09();
                                    break;

                                case "IES.F014_DENY_REASON":
                                    form = new bd.nj();
                                    break;

                                case "IES.F014_DENY_TYPE":
                                    form = new dd.b8c6d068349f48eca02daabcc306aa47();
                                    break;

                                case "IES.EXPERT_KATEGORY":
                                    form = new be.nv();
                                    break;

                                case "IES.EXPERT_DIPLOM":
                                    form = new gg.nq();
                                    break;

                                case "IES.EXPERT_INCLUDE":
                                    form = new hf.a55626a3c91e4096a36d9d704f1f52e7();
                                    break;

                                case "IES.EXPERT_EXCLUDE":
                                    form = new cz.nr();
                                    break;

                                case "IES.EXPERT_CERTIFICATE":
                                    form = new df6c0819bbfd40cc851b88770e23b97f.cf14cdfb50fa4245bf264edc14dd7ee3();
                                    break;

                                case "IES.EXPERT_REQUISITE":
                                    form = new ek.f5e726f8c9604ef3b7bfe5323c4154fe();
                                    break;

                                case "IES.EXPERT_UCH_ST":
                                    form = new a95b17acd36940ab96fae893e683e7e4.no();
                                    break;

                                case "IES.EXPERT_PREPARE":
                                    form = new gl.nn();
                                    break;

                                case "IES.SMO_ERRORS":
                                    form = new ebf37e07afcd48f686ee4db3314618d4.b9d90251a7fc4fe0ac483d0483e06ae7();
                                    break;

                                case "IES.MO_ADDRESS":
                                    form = new gh.nk();
                                    break;

                                case "IES.MO_LICENSE":
                                    form = new w.nz();
                                    break;

                                case "IES.MO_DEPARTMENT":
                                    // A context of "MOCard" selects cl.nx; any other context,
                                    // including null, selects ca.nm. The cast on the first operand
                                    // gives the conditional operator the common IForm type that
                                    // its two different class operands otherwise lack.
                                    form = AppServices.DataValueComparer.ldu(context, "MOCard") ? (GEst.UI.Common.IForm)new cl.nx() : new ca.nm();
                                    break;

                                case "IES.V019_VMP_METHOD":
                                    form = new dx.b8e058224b1447838104ee8eba131fdc();
                                    break;

                                case "IES.WEEKEND_DICTIONARY":
                                    // Unlike the default branch, this form does not receive the
                                    // primary-key flag, the edit-mode call or any per-dictionary
                                    // field filters.
                                    form = new RaldaVia.Client.AutoDataForm();
                                    break;

                                // Generic path for every code without its own case. It builds an
                                // AutoDataForm, passes it the ShowPrimaryKey flag, binds the item
                                // to it, may call adv.mtc, and then adds field filters for some
                                // dictionary codes returned by aem.mvs.
                                default:
                                    var formValues = new RaldaVia.Client.AutoDataForm();
                                    // The flag comes from the ShowPrimaryKey key read during
                                    // InitializeModule. If InitializeModule has not run, the field
                                    // keeps its default value.
                                    AppServices.asm.ouq(formValues, dkh);
                                    form = formValues;
                                    // This binds the item to the form before the per-dictionary
                                    // setup below. The same call is made again after the outer
                                    // switch for every non-null form, so in this branch it happens
                                    // twice.
                                    AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, item);
                                    // adv.mtc(form, true) runs only when mqk() is false and the
                                    // IsDictionaryEdit switch was absent at load time. If mqk() is
                                    // false but the switch was given, or if mqk() is true, the
                                    // call is skipped.
                                    if (AppServices.ff689df39ed14aa1bf6cbf56921b17ff.mqk() == false && !dbaf841d63de4ef5aaccb968290d7ce1)
                                    {
                                        AppServices.adv.mtc((RaldaVia.Client.AutoDataForm)form, true);
                                    }
                                    // обработка справочников СММС
                                    string dictionaryCode = AppServices.aem.mvs(item);
                                    // Codes outside the NSI_ cases below get no extra setup; the
                                    // generic form is opened as already configured.
                                    switch (dictionaryCode)
                                    {
                                        // Each NSI_ case repeats one pattern. It calls asn.ous
                                        // with the form and the item's __nf84019b value. It then
                                        // looks up named field controls and, for each control that
                                        // exists, sets a filter on it. A missing control is
                                        // skipped without error, but a control that is found and
                                        // is not a DbcLinkBox2 makes the cast throw
                                        // InvalidCastException.
                                        case "NSI_MO":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control levelControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "SUBLEVEL_A");
                                                if (levelControl != null)
                                                {
                                                    // The filter compares TYPE_OBJ with the same text as
                                                    // the control's field name, here "SUBLEVEL_A". So
                                                    // the SUBLEVEL_A control is limited to records whose
                                                    // TYPE_OBJ equals "SUBLEVEL_A".
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)levelControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"SUBLEVEL_A")));
                                                }
                                                break;
                                            }

                                        // Two independent lookups, ED_IZM and GR_PLAN. Each
                                        // control gets a filter whose TYPE_OBJ value equals its
                                        // own field name, and either lookup can be absent without
                                        // affecting the other.
                                        case "NSI_SERVICE":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control unitControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "ED_IZM");
                                                if (unitControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)unitControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"ED_IZM")));
                                                }
                                                System.Windows.Forms.Control planControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "GR_PLAN");
                                                if (planControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)planControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"GR_PLAN")));
                                                }
                                                break;
                                            }

                                        // Three field controls (VID_MP, USL_OK, VOZR) are filtered
                                        // one after another with the same TYPE_OBJ pattern. Each
                                        // lookup is independent, so a form with only some of these
                                        // fields is still configured for the ones it has.
                                        case "NSI_TARIF":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control careTypeControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "VID_MP");
                                                if (careTypeControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)careTypeControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"VID_MP")));
                                                }

                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }

                                                System.Windows.Forms.Control ageControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "VOZR");
                                                if (ageControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)ageControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"VOZR")));
                                                }
                                                break;
                                            }

                                        // NSI_PROFIL, NSI_ICOEF, NSI_RSLT and NSI_ISHOD each apply
                                        // one USL_OK filter, written out separately in each case.
                                        // Keeping their behaviour the same means editing every
                                        // copy.
                                        case "NSI_PROFIL":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                break;
                                            }

                                        case "NSI_ICOEF":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                break;
                                            }

                                        case "NSI_RSLT":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                break;
                                            }

                                        case "NSI_ISHOD":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                break;
                                            }

                                        // Unlike the TYPE_OBJ cases, the SMOCOD filter uses a
                                        // two-step access path of REGION followed by REGION and
                                        // compares it with the fixed value "46000000". NSI_DVS
                                        // below repeats this case exactly.
                                        case "NSI_PVP":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control insurerControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "SMOCOD");
                                                if (insurerControl != null)
                                                {
                                                    // The path is built as an array of two
                                                    // ObjectReference items, which is why this
                                                    // AccessList uses the array constructor instead of
                                                    // the single-reference one.
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)insurerControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new AccessRightItem[] { new ObjectReference("REGION"), new ObjectReference("REGION") }), new BoolValue((object)"46000000")));
                                                }
                                                break;
                                            }

                                        case "NSI_DVS":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control insurerControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "SMOCOD");
                                                if (insurerControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)insurerControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new AccessRightItem[] { new ObjectReference("REGION"), new ObjectReference("REGION") }), new BoolValue((object)"46000000")));
                                                }
                                                break;
                                            }

                                        // NSI_DVN filters only the SEX control, with TYPE_OBJ
                                        // equal to "SEX". NSI_GDG below applies the same SEX
                                        // filter and also a compound USL_OK filter.
                                        case "NSI_DVN":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control sexControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "SEX");
                                                if (sexControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)sexControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"SEX")));
                                                }
                                                break;
                                            }

                                        // NSI_PROV filters VID_PROV and USL_OK, each with TYPE_OBJ
                                        // equal to its own field name.
                                        case "NSI_PROV":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control provisionControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "VID_PROV");
                                                if (provisionControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)provisionControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"VID_PROV")));
                                                }
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                break;
                                            }

                                        // NSI_OTD filters USL_OK and TYPE_OTD in that order. The
                                        // two lookups are independent.
                                        case "NSI_OTD":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)conditionsControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                }
                                                System.Windows.Forms.Control departmentTypeControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "TYPE_OTD");
                                                if (departmentTypeControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)departmentTypeControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"TYPE_OTD")));
                                                }
                                                break;
                                            }

                                        // NSI_GDG, NSI_ODG, NSI_KDG and NSI_KSG restrict USL_OK
                                        // more tightly than the other cases: a TYPE_OBJ condition
                                        // plus a nested group that accepts only four CODE_OBJ
                                        // values. The four copies are identical and have to be
                                        // edited together.
                                        case "NSI_GDG":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control sexControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "SEX");
                                                if (sexControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)sexControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"SEX")));
                                                }
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    GEst.UI.DbcLinkBox2 linkBox = (GEst.UI.DbcLinkBox2)conditionsControl;
                                                    // The outer group is built with the parameterless
                                                    // constructor and takes the TYPE_OBJ condition and
                                                    // then the nested group as its two members. The
                                                    // inner group is built explicitly with
                                                    // FilterOperation.Or.
                                                    FilterGroup filter = new FilterGroup();
                                                    AppServices.wa.lhp(filter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                    // Inside the Or group, a record passes when its
                                                    // CODE_OBJ equals any of "01", "02", "04" or "05".
                                                    // For example, a record with CODE_OBJ "02" matches
                                                    // the second condition, while one with "03" matches
                                                    // none of the four.
                                                    FilterGroup codeFilter = new FilterGroup(FilterOperation.Or);
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"01")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"02")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"04")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"05")));
                                                    AppServices.wa.lhp(filter, codeFilter);
                                                    // Here the whole compound group is given to vq.lfd,
                                                    // where the simpler cases pass a single condition.
                                                    AppServices.vq.lfd(linkBox, filter);
                                                }
                                                break;
                                            }

                                        case "NSI_ODG":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                // NSI_ODG first filters TYPE_EXC with the plain
                                                // TYPE_OBJ pattern, then applies the same compound
                                                // USL_OK filter as NSI_GDG.
                                                System.Windows.Forms.Control exclusionControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "TYPE_EXC");
                                                if (exclusionControl != null)
                                                {
                                                    AppServices.vq.lfd((GEst.UI.DbcLinkBox2)exclusionControl, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"TYPE_EXC")));
                                                }
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    GEst.UI.DbcLinkBox2 linkBox = (GEst.UI.DbcLinkBox2)conditionsControl;
                                                    FilterGroup filter = new FilterGroup();
                                                    AppServices.wa.lhp(filter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                    FilterGroup codeFilter = new FilterGroup(FilterOperation.Or);
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"01")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"02")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"04")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"05")));
                                                    AppServices.wa.lhp(filter, codeFilter);
                                                    AppServices.vq.lfd(linkBox, filter);
                                                }
                                                break;
                                            }

                                        // NSI_KDG and NSI_KSG set only the compound USL_OK filter.
                                        case "NSI_KDG":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    GEst.UI.DbcLinkBox2 linkBox = (GEst.UI.DbcLinkBox2)conditionsControl;
                                                    FilterGroup filter = new FilterGroup();
                                                    AppServices.wa.lhp(filter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                    FilterGroup codeFilter = new FilterGroup(FilterOperation.Or);
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"01")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"02")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"04")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"05")));
                                                    AppServices.wa.lhp(filter, codeFilter);
                                                    AppServices.vq.lfd(linkBox, filter);
                                                }
                                                break;
                                            }

                                        case "NSI_KSG":
                                            {
                                                var dictionaryForm = (RaldaVia.Client.AutoDataForm)form;
                                                AppServices.asn.ous(dictionaryForm, item.__nf84019b96598809b1b04a886);
                                                System.Windows.Forms.Control conditionsControl = AppServices.fc70e17ff057475fb7c791af0c2952aa.adabe38ddde94d85abd9cbf9765012cf(dictionaryForm, "USL_OK");
                                                if (conditionsControl != null)
                                                {
                                                    GEst.UI.DbcLinkBox2 linkBox = (GEst.UI.DbcLinkBox2)conditionsControl;
                                                    FilterGroup filter = new FilterGroup();
                                                    AppServices.wa.lhp(filter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("TYPE_OBJ")), new BoolValue((object)"USL_OK")));
                                                    FilterGroup codeFilter = new FilterGroup(FilterOperation.Or);
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"01")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"02")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"04")));
                                                    AppServices.wa.lhp(codeFilter, new __n6884c1d29126e67e9feaceb8(new AccessList(new ObjectReference("CODE_OBJ")), new BoolValue((object)"05")));
                                                    AppServices.wa.lhp(filter, codeFilter);
                                                    AppServices.vq.lfd(linkBox, filter);
                                                }
                                                break;
                                            }
                                    }

                                    break;
                            }

                        // This binding runs for every form chosen above. It is the only one for
                        // forms from named cases, and the second one for forms from the default
                        // branch.
                        if (form != null)
                        {
                            AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(form, item);
                            // The form is wrapped in a new COMMAND_OPEN_FORM process and passed to
                            // afl.nab together with the current process, the same call the
                            // creation commands use to open a new record.
                            AppServices.afl.nab(process, new Process("COMMAND_OPEN_FORM", form));
                        }

                        // Runs whether or not a form was chosen, so a command that opens nothing
                        // still ends with the same closing call.
                        AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        return;
                    }

                // Создать нового эксперта
                case "NewExpert":
                    {
                        // Builds a query over IES.F004_EXPERT, configured through mpa and aph with
                        // the same expert attribute, and takes the first returned object as the
                        // base for a suggested code. The new code is the base code plus one,
                        // unless the base code is "9999999", in which case the suggestion starts
                        // again from 0.
                        DataRequestArgs request = new DataRequestArgs("IES.F004_EXPERT");
                        AppServices.adf.mpa(request, new ActAttributeRule(fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d.df5f39eb1f614a348ba8e5f98cc7cc9a));
                        AppServices.aph.bdf922f5a05c479b9a850c91de83a3b8(request, fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d.df5f39eb1f614a348ba8e5f98cc7cc9a, true);
                        ((IDeadInfoHolder)request).e1b24fe3d9324ac0bfd9344f270a39b8 = 1;
                        // The number of returned objects decides between a dialog with a suggested
                        // code and a plain dialog. Which expert comes first depends on how mpa and
                        // aph set up the request.
                        ObjectList experts = AppServices.DataQueryService.ldy(request);

                        // Ищем максимально возможный код для нового эксперта
                        gn.np inputForm;
                        // With no experts at all, the parameterless dialog is used and no code is
                        // suggested.
                        if (AppServices.ResultCounter.add1f55bb6304ec9ac71bb605612c4e1(experts) > 0)
                        {
                            fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d lastExpert = (fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d)AppServices.d6258b22a7314a3aaeb6ab5e5d60c35b.cbe77347ee994a12afb3822c48fd5fc5(experts, 0);
                            // Worked example: if the first expert's code converts through asp.ouz
                            // to 41, the code is 42. If that code is the string "9999999", the
                            // conversion is skipped and the code is 0. A code that ouz cannot
                            // convert makes this line fail before any dialog appears.
                            int code = AppServices.DataValueComparer.ldu(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.aso.eab66334b35a4cfe93acfa26ddc3fd89(lastExpert)), "9999999") ? 0 : AppServices.asp.ouz(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.aso.eab66334b35a4cfe93acfa26ddc3fd89(lastExpert))) + 1;
                            // The "D7" format left-pads the integer with zeros to seven digits, so
                            // 42 becomes "0000042" and 0 becomes "0000000". Larger values print in
                            // full.
                            inputForm = new gn.np(code.ToString("D7"), "Введите уникальный номер добавляемого эксперта", "Код нового эксперта");
                        }
                        else
                        {
                            inputForm = new gn.np();
                        }

                        // A new record is created only when afn.naf reports DialogResult.OK.
                        // Cancelling still reaches the closing muc call below.
                        if (AppServices.afn.naf(inputForm) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The record is created by asq.ovc from the type code and the text
                            // read from the dialog, and the result is cast to the expert class.
                            // That value is passed to aes.mxt and then wrapped in a
                            // COMMAND_OPEN_FORM process, so the new expert is opened in a form.
                            fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d expert = (fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d)AppServices.asq.ovc("IES.F004_EXPERT", inputForm.d619b9ef951047d197860b6cfd7c6d56);
                            AppServices.aes.mxt(expert);
                            AppServices.afl.nab(process, new Process("COMMAND_OPEN_FORM", (BusinessObject)expert));
                        }

                        AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        return;
                    }

                // Создать нового медучреждения
                case "NewF003Mo":
                    {
                        // Same flow as NewExpert, applied to IES.F003_MO with a six-digit code:
                        // query, take the first result, add one to its code or fall back to 0 when
                        // it equals "999999", then ask for confirmation.
                        DataRequestArgs request = new DataRequestArgs("IES.F003_MO");
                        AppServices.adf.mpa(request, new ActAttributeRule(__n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1.d27a5fc01410455fadba2ebd329b0328));
                        AppServices.aph.bdf922f5a05c479b9a850c91de83a3b8(request, __n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1.d27a5fc01410455fadba2ebd329b0328, true);

                        ((IDeadInfoHolder)request).e1b24fe3d9324ac0bfd9344f270a39b8 = 1;
                        ObjectList organizations = AppServices.DataQueryService.ldy(request);

                        // Ищем максимально возможный код для новой МО
                        gn.np inputForm;
                        if (AppServices.ResultCounter.add1f55bb6304ec9ac71bb605612c4e1(organizations) > 0)
                        {
                            __n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1 lastOrganization = (__n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1)AppServices.d6258b22a7314a3aaeb6ab5e5d60c35b.cbe77347ee994a12afb3822c48fd5fc5(organizations, 0);
                            // Worked example: a base code that converts to 7 gives 8, which "D6"
                            // formats as "000008". A base code of "999999" gives "000000".
                            int code = AppServices.DataValueComparer.ldu(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.cb0c552b083c4e118e8095bb67d9092e.nji(lastOrganization)), "999999") ? 0 : AppServices.asp.ouz(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.cb0c552b083c4e118e8095bb67d9092e.nji(lastOrganization))) + 1;
                            inputForm = new gn.np(code.ToString("D6"), "Введите уникальный код МО", "Код новой МО");
                        }
                        else
                        {
                            // With no organizations, this dialog gets the prompt and caption but
                            // no suggested code. The expert command uses the parameterless
                            // constructor in the same situation.
                            inputForm = new gn.np("Введите уникальный код МО", "Код новой МО");
                        }
                        if (AppServices.afn.naf(inputForm) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The code typed in the dialog, not the suggested one, is what asq.ovc
                            // receives. A user who edits the suggestion gets the edited value.
                            __n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1 organization = (__n3364e9579f1172b033477f8a.__nf631fe3d4c7481dcabd9f7c1)AppServices.asq.ovc("IES.F003_MO", inputForm.d619b9ef951047d197860b6cfd7c6d56);
                            AppServices.aes.mxt(organization);
                            AppServices.afl.nab(process, new Process("COMMAND_OPEN_FORM", (BusinessObject)organization));
                        }

                        AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        return;
                    }

                // Выгрузить справочник F004
                case "UnloadF004":

                    // Runs only when the save dialog returns OK. The GetF004XML process is run
                    // through adp.f3930ec9, and its result is cast to string and handed to ago.ndd
                    // together with the path from the dialog and the value agn.a04906 returns for
                    // 1251. A result that is not a string makes the cast throw
                    // InvalidCastException.
                    System.Windows.Forms.SaveFileDialog saveForm = new System.Windows.Forms.SaveFileDialog();
                    // ".XML" and an empty string are passed to the dialog through agh.ncc and
                    // agh.ncb before it is shown.
                    AppServices.agh.ncc(saveForm, ".XML");
                    AppServices.agh.ncb(saveForm, "");

                    // On Cancel, no export process is started and no file is written, but the
                    // closing call still runs.
                    if (AppServices.ed100d0d9f3d40deac5786960b194a18.mur(saveForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        Process exportProcess = new Process("GetF004XML");
                        // The export runs only after a path has been chosen, so a cancelled dialog
                        // never triggers the export work.
                        ProcessOutput exportOutput = AppServices.adp.f3930ec9c39647f5a2abeca99609d717(exportProcess);

                        AppServices.ago.ndd(AppServices.agi.ncg(saveForm), (string)AppServices.afq.e4778eb5408642aebc115e7364b12a15(exportOutput, exportProcess), AppServices.agn.a04906754556409784852f1b962903fc(1251));
                    }
                    AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                    return;

                case "ViewHistory":
                    {
                        // Builds a MenuEntry titled "Изменения, связанные с записью" (changes
                        // related to the record) with the type code IES.DICTIONARY_BASE_CHANGE,
                        // and gives it a condition object built from the selected record. The
                        // entry is then passed to cf51a132.f04d7cb1 instead of being added to a
                        // menu node.
                        BusinessObject record = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
                        MenuEntry historyEntry = new MenuEntry
                        { __nca6b80311093ccb171139b8d = "Изменения, связанные с записью" };
                        ((ICodedObject)historyEntry).__n0ca277e09655b61d1a6a7447 = "IES.DICTIONARY_BASE_CHANGE";
                        // This entry sets the flag de1d339b to false, whereas AddTabLinks sets it
                        // to true on the entries it creates.
                        historyEntry.de1d339b077f47ff925f16a641d85127 = false;
                        // The record and a null string are passed to __n82f9b4bc, and that object
                        // becomes the value side of the condition, so the history shown depends on
                        // the record selected when the command ran.
                        historyEntry.__n5567404043bc1b3721e43767 = new __n6884c1d29126e67e9feaceb8(__n046ef1821c620c1477efd316.a650dd4a4e83427ea6216b419d97ab91.__n12b116e2570f0dd57bfb5771, new __n14d317ca18d59bea5328d8ee.__n82f9b4bcab89427c573938c8(record, (string)null));
                        AppServices.cf51a13209eb4aea977bdcfec7257448.f04d7cb10a3c40d5b3705946cadaf967(historyEntry);
                        AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        return;
                    }

                case "MassEdit":
                    {
                        // Bulk edit for IES.DICTIONARY_BASE records. When agq.efdaf3a5 returns 0
                        // for the calling process, the edit is defined by a filter and run as one
                        // MassDictionaryBaseEdit process. Otherwise the command is called once per
                        // selected record, and those records are collected in the caller's IDList
                        // before the new values are applied directly.
                        BusinessObject selected = (BusinessObject)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
                        // The caller process obtained here holds the count and the IDList value,
                        // so every call of MassEdit for the same caller reads and updates the same
                        // list.
                        Process caller = AppServices.aef.c0a407764ebb46a2aa0bdade3654da54(process);
                        if (AppServices.agq.efdaf3a51b6b4df0a3a1e8d228780db2(caller) == 0)
                        {
                            // The form receives the value that aem.mvs returns for the selected
                            // record, the same call ExecuteCommand uses to choose the NSI_ setups.
                            // It is run with ForceModal set to true, so its hzy value is read only
                            // after the form has been dealt with.
                            im.qq lexemForm = new im.qq(AppServices.aem.mvs(selected));
                            Process lexemProcess = AppServices.da4248f36a154bd690a7dbe78f9d01b5.ncy(lexemForm);
                            AppServices.afm.nad(lexemProcess, "ForceModal", true);
                            AppServices.adp.f3930ec9c39647f5a2abeca99609d717(lexemProcess);
                            QueryCollection lexem = lexemForm.hzy;

                            // A non-null filter skips the question. A null filter shows a warning
                            // that the filter is missing, that every item in the list will be
                            // changed and that undoing this will be long and hard, and the edit
                            // continues only on OK.
                            if (lexem != null || AppServices.f1e9c29e224242b9921e44eb98d4b6a1.fa75a741b4b64ed9ba2d90b10cd819c8("ФИЛЬТР НЕ УКАЗАН!\n\rИЗМЕНЕНИЮ ПОДВЕРГНУТСЯ все ЭЛЕМЕНТЫ СПИСКА!\n\rОТМЕНИТЬ ЭТО ДЕЙСТВИЕ БУДЕТ СЛОЖНО И очень ДОЛГО!\n\rВы уверены что хотите продолжить?", "ВНИМАНИЕ! ATTENTION! ACHTUNG!", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK)
                            {
                                // The template record comes from f7b4760a.ce711acf, applied to
                                // what amm.oay returns for the selected record together with true.
                                // The a.ol form is opened on it with ForceModal set to true, so
                                // the values it holds are whatever the user entered when the form
                                // closes.
                                BusinessObject column = AppServices.f7b4760a29a040c790354528fc3c373d.ce711acfd7c349d8a7ce6b487d1d59d8(AppServices.amm.oay(selected), true);
                                a.ol edit = new a.ol("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                                AppServices.d9e9888afc324542804cc55ddbd74680.ooy(edit, column);
                                Process editProcess = AppServices.da4248f36a154bd690a7dbe78f9d01b5.ncy(edit);
                                AppServices.afm.nad(editProcess, "ForceModal", true);
                                AppServices.adp.f3930ec9c39647f5a2abeca99609d717(editProcess);

                                // The bulk process runs only when ddefd2b2.mtm(column) is true. It
                                // receives the template as its object and the filter under
                                // "Lexem"; that filter can be null if the user confirmed the
                                // warning.
                                if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtm(column))
                                {
                                    Process massEdit = new Process("MassDictionaryBaseEdit", column);
                                    AppServices.b35b661ad6634544be88474189b146e2.nhq(massEdit, "Lexem", lexem);
                                    AppServices.adp.f3930ec9c39647f5a2abeca99609d717(massEdit);
                                }
                            }
                        }
                        else
                        {
                            // The "as" cast turns a missing or non-list IDList into null, which
                            // the next line replaces with an empty list.
                            List<BusinessObject> selectedItems = AppServices.fea46c8157d34f2482a00c4b627a4ae9.fd6dbe3205a244dfa8e37f2b6ceb467e(caller, "IDList") as List<BusinessObject>;

                            if (selectedItems == null) { selectedItems = new List<BusinessObject>(); }
                            // Worked example for a caller whose count is 3: the first call stores
                            // [A], the second stores [A, B], and the third reaches [A, B, C],
                            // which equals 3 and triggers the edit. Only an exact match triggers,
                            // so once the list is larger than the count, later calls keep storing
                            // a longer list.
                            selectedItems.Add(selected);

                            if (selectedItems.Count == AppServices.agq.efdaf3a51b6b4df0a3a1e8d228780db2(caller))
                            {
                                // Once enough records have been collected, this branch shows the
                                // same template and edit form as the filter branch, but copies the
                                // values onto the collected records one by one.
                                BusinessObject column = AppServices.f7b4760a29a040c790354528fc3c373d.ce711acfd7c349d8a7ce6b487d1d59d8(AppServices.amm.oay(selected), true);
                                a.ol edit = new a.ol("Заполните поля, которые хотите установить ВЫДЕЛЕННЫМ РАНЕЕ объектам", true);
                                AppServices.d9e9888afc324542804cc55ddbd74680.ooy(edit, column);
                                Process editProcess = AppServices.da4248f36a154bd690a7dbe78f9d01b5.ncy(edit);
                                AppServices.afm.nad(editProcess, "ForceModal", true);
                                AppServices.adp.f3930ec9c39647f5a2abeca99609d717(editProcess);

                                if (AppServices.ddefd2b2f318430e879d7aaf7783a50b.mtm(column))
                                {
                                    Process saveProcess;

                                    // Only the links of the template for which amp.f4ba693b
                                    // returns true are copied. For each one, the target path comes
                                    // from dde9a5a6.d7818960 applied to asr.ovf(link), and the
                                    // value from amq.eb896b66(link). Every collected record gets
                                    // the same value for each chosen link.
                                    foreach (ObjectLink link in AppServices.wk.lim(column))
                                    {
                                        if (AppServices.amp.f4ba693be2cd40f2a8845f9be96d021a(link))
                                        {
                                            foreach (BusinessObject selectedItem in selectedItems)
                                            {
                                                AppServices.DataValueSetter.lej(selectedItem,
                                                            new AccessList
                                                            (new ObjectReference
                                                                (AppServices.dde9a5a6cbb3489d9c32a46dd76a05cf.d7818960c2e34a3fb84fe172cb794584
                                                                    (AppServices.asr.ovf(link)))), AppServices.amq.eb896b663fe24500927c418724a12089(link));
                                            }
                                        }
                                    }
                                    // After every value has been set, one BLANK_PROCESS collects a
                                    // process from ajn.now for each collected record and is run
                                    // once, so the saves happen in a single run rather than as one
                                    // per record.
                                    saveProcess = new Process("BLANK_PROCESS");
                                    foreach (BusinessObject selectedItem in selectedItems)
                                    {
                                        AppServices.afl.nab(saveProcess, AppServices.ajn.now(selectedItem));
                                    }
                                    AppServices.adp.f3930ec9c39647f5a2abeca99609d717(saveProcess);
                                }
                            }
                            else
                            {
                                // Until the count is reached, the list is written back under
                                // IDList, so the next MassEdit call for the same caller picks it
                                // up and adds to it.
                                AppServices.c236ccf2ad7648a7bdf3c5532f48e043.oef(caller, "IDList", selectedItems);
                            }
                        }

                        AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
                        return;
                    }
            }
        }


        /// <summary>
        /// Формирование контекстного меню объекта.
        /// </summary>
        public void BuildContextMenu(MenuNode menu, BusinessObject target, string context, ActionContext actionContext)
        {

            // The first matching branch wins. An expert record gets the F004 export entry whatever
            // the context is; other records get their entries only in a selection context. A null
            // target fails this type test and then throws NullReferenceException at the member
            // access in the next condition.
            if (target is fe279394d3a24c0f975c8964e5766015.__n5600dbdd1b9c7d85b02fab9d)
            {
                // The caption means "export the F004 dictionary"; its command name must match the
                // UnloadF004 case in ExecuteCommand.
                AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("Выгрузить справочник F004", "UnloadF004"), null, null);
            }
            else if ((AppServices.ajv.nqo(target.__nf84019b96598809b1b04a886) != null && AppServices.DataValueComparer.ldu(AppServices.c35423988eec451eb60655051e656a24.msu(AppServices.ajv.nqo(target.__nf84019b96598809b1b04a886)), "IES.DICTIONARY_BASE") && AppServices.DataValueComparer.ec3bcf242bb34632b86b0ff4c0ac0acd(context, "Selection")))
            {
                // The two captions mean "change history" and "edit". They lead to the ViewHistory
                // and MassEdit cases, which GetCommands also binds to IES.DICTIONARY_BASE.
                AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("История изменений", "ViewHistory"), null, null);
                AppServices.aew.ca3c51723e9c4f3f9d89762d868af1aa(menu, AppServices.aev.mxz("Редактировать", "MassEdit"), null, null);
            }
            else if (AppServices.DataValueComparer.ldu(context, "Selection"))
            {
                // For other records in a selection context, aeu.e017c2f7 is called with three
                // BusinessObject members and then with the caption "История изменений" (change
                // history). No entry is added here.
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menu, BusinessObject.Monitor);
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menu, BusinessObject.Expertise2);
                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menu, BusinessObject.ObjectDeleted);

                AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(menu, "История изменений");
            }
        }
        /// <summary>
        /// Формирование списка форм,открываемых из справочника.
        /// </summary>
        private void AddDictionaryCommands(List<CommandBinding> commands)
        {
            // Справочники
            ObjectArray fields = new ObjectArray();
            // Two two-step access paths share the same first step and differ in their second one.
            // The same array is used for both query properties set below.
            AppServices.wb.lhr(fields, new AccessList(new AccessRightItem[] { __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n2ee08e86e3180d6df6b22e6e, ReferenceEntity.cc932d32b16c4a68b880932d021655e7 }));
            AppServices.wb.lhr(fields, new AccessList(new AccessRightItem[] { __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n2ee08e86e3180d6df6b22e6e, ReferenceEntity.__nfd5c2359646dde3da0956598 }));
            __n06842d9735b5abd984413890.__n18d18e4204d4a4b24e24dcde query = new __n06842d9735b5abd984413890.__n18d18e4204d4a4b24e24dcde();
            // The query names IES.DICTIONARY_LIST as its source, and its result is cast straight
            // to List<object[]>. Any other result type throws InvalidCastException, and a null
            // result makes the foreach throw NullReferenceException.
            AppServices.vn.lev(query, "IES.DICTIONARY_LIST");
            query.__n36af5b258b2938096a3898fc = fields;
            query.__n901504687a5a2043a01adbc9 = fields;

            List<object[]> rows = (List<object[]>)AppServices.agx.f6b3611f027741c29a904053b95f36e6(query);
            foreach (object[] row in rows)
            {
                // Rows with fewer than two columns are skipped. Otherwise the type code is built
                // from the pattern "{0}.{1}" with the second column first. If act.mnw fills the
                // pattern in order, a row {"MKB", "IES"} becomes "IES.MKB".
                if (row.Length > 1)
                commands.Add(new CommandBinding("COMMAND_OPEN_FORM", AppServices.act.mnw("{0}.{1}", row[1], row[0])));
            }
        }
        /// <summary>
        /// Создаем закладки скрывающие многообразие справочников
        /// </summary>
        private void BuildDictionaryTabs(MenuNode rootNode)
        {
            // Maps each dictionary-type code to its tab path. Because a child's entry is made by
            // looking up its parent's path, the query must return every parent code before any
            // code that contains it.
            Dictionary<string, string> tabPaths = new Dictionary<string, string>();

            DataRequestArgs request = new DataRequestArgs();
            AppServices.vn.lev(request, "IES.DICTIONARY_TYPE");
            // The request is set up through several calls. The two lcg calls name fields of the
            // dictionary-type class, the lcs calls add access paths from that class into related
            // objects, and the ObjectArray assigned below holds one access path. The shown code
            // does not reveal what each call does to the request.
            AppServices.adf.mpa(request, new ActAttributeRule());

            AppServices.b9e592f68aae41018d83c2768528cd21.lcg(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.__n1a9c5a4b42123966aaeecd4f);
            AppServices.b9e592f68aae41018d83c2768528cd21.lcg(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.__n171770a262cc51917c90bad5);
            AppServices.DataValueService.lcs(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), new AccessList(new AccessRightItem[] { __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.ae24526dfbc14a10980d72b8f77485d6, __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n05ce1e81a92bfe167214f5fc }));
            AppServices.DataValueService.lcs(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), new AccessList(new AccessRightItem[] { __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.ae24526dfbc14a10980d72b8f77485d6, __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.f3d5821560cf4e8bb909e57d86232ebe }));
            AppServices.DataValueService.lcs(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), new AccessList(new AccessRightItem[] { __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.ae24526dfbc14a10980d72b8f77485d6, __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.abe2e9ddec6e433e8a507a32b084ba0f, f3c5c8915f104639980196ebc1470a3a.b739085e1d004aab9f3e77ddf2aea376.__n8721dd17cbf041688d7630f3, da970b0036474e27b7bc59678f6c7e31.__nf7a861483bad130b6a333612.c195aa390fbc43eeb459a27e3ac3d434 }));
            AppServices.DataValueService.lcs(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), new AccessList(new AccessRightItem[] { __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.ae24526dfbc14a10980d72b8f77485d6, __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n2ee08e86e3180d6df6b22e6e, ReferenceEntity.cc932d32b16c4a68b880932d021655e7 }));
            AppServices.DataValueService.lcs(AppServices.vi.c515b83a75774c30a6de504f75ad6756(request), new AccessList(new AccessRightItem[] { __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.ae24526dfbc14a10980d72b8f77485d6, __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n2ee08e86e3180d6df6b22e6e, ReferenceEntity.__nfd5c2359646dde3da0956598 }));

            ((IDeadInfoHolder)request).d938cb6869c04def9941c9c3fac3a689 = new ObjectArray(new AccessRightItem[] { new AccessList(__nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f.__n1a9c5a4b42123966aaeecd4f) });


            // The enumerator from d4c2613b.mpc is advanced with c26cb910.mpo, and Current is cast
            // to the dictionary-type class. An object of another type throws InvalidCastException.
            IEnumerator<BusinessObject> types = AppServices.d4c2613b437e4eff96bf483672225c7f.mpc(AppServices.DataQueryService.ldy(request));
            try
            {
                while (AppServices.c26cb9105b3d46cd9355fe828d2cbb07.mpo(types))
                {
                    __nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f dictionaryType = (__nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f)types.Current;
                    // Определяем закладку
                    if (!tabPaths.ContainsKey(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType))))
                    {
                        // For a code where vv.lgj(code, ".") is true, the parent code is the part
                        // that fd05a3e2 cuts out from position 0 up to where ast.ovm finds ".". If
                        // those work as substring and last index, "01.02.03" gives the parent
                        // "01.02".
                        if (AppServices.vv.lgj(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), "."))
                        {
                            string parentCode = AppServices.e0c7853016d242269089685097317965.fd05a3e2c9174687aeab44a7537989fa(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), 0, AppServices.ast.ovm(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), "."));
                            // The path is the parent's path, "/", and this type's name, joined by
                            // aaj.mca. For example, parent "Base" and name "Tariffs" give
                            // "Base/Tariffs". The Dictionary indexer throws KeyNotFoundException
                            // if the parent has not been added yet.
                            tabPaths.Add(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), AppServices.aaj.mca(tabPaths[parentCode], "/", AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.ovi(dictionaryType))));
                        }
                        else
                        {
                            // A code without the separator starts a new path that consists only of
                            // its own name.
                            tabPaths.Add(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.ovi(dictionaryType)));
                        }
                    }

                    // Placement uses the parent's path, not the type's own path. The menu node at
                    // the parent's path is obtained under the root and receives this type, while a
                    // code without the separator is attached straight to the root.
                    if (AppServices.vv.lgj(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), "."))
                    {
                        string parentCode = AppServices.e0c7853016d242269089685097317965.fd05a3e2c9174687aeab44a7537989fa(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), 0, AppServices.ast.ovm(AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.dc52f9f7976f46d48ffb7092a072fba1(dictionaryType)), "."));
                        if (tabPaths.ContainsKey(parentCode))
                        {
                            MenuNode tabNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(rootNode, tabPaths[parentCode]);
                            // Passes this module, the dictionary type and the target node to
                            // asu.c4c8cddd; the parameters match those of AddTabLinks.
                            AppServices.asu.c4c8cddd9ae04663919be689f682fc33(this, dictionaryType, tabNode);
                        }
                    }
                    else
                    {
                        AppServices.asu.c4c8cddd9ae04663919be689f682fc33(this, dictionaryType, rootNode);
                    }
                }
            }
            finally
            {
                // yt.lvr runs in finally, so the enumerator is handled there even when a cast or a
                // KeyNotFoundException ends the loop early.
                if (types != null)
                {
                    AppServices.yt.lvr(types);
                }
            }
        }

        /// <summary>
        /// Добавление ссылок для закладок
        /// </summary>
        private void AddTabLinks(__nc91a2312b663adb1fce5cd2c.__n38300a34cab85e17c974fc0f dictionaryType, MenuNode parentNode)
        {
            // The node is named after the type and is obtained before the loop, so it is requested
            // from ads whether or not any entry is added to it.
            MenuNode tabNode = AppServices.ads.a01adaea24e04ff6a47359efee267695(parentNode, AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.ass.ovi(dictionaryType)));
            // asw.dfdc0a85 is called with the type's collection from asv.ovr and an ObjectArray
            // holding one access path, before afw.nbb enumerates that same collection. Moving this
            // call after the loop changes the order in which the two calls reach the collection.
            AppServices.asw.dfdc0a85161b454c929235f8046cc516(AppServices.asv.ovr(dictionaryType), new ObjectArray(new AccessRightItem[] { new AccessList(__nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7.__n05ce1e81a92bfe167214f5fc) }));
            IEnumerator<BusinessObject> dictionaries = AppServices.afw.nbb(AppServices.asv.ovr(dictionaryType));
            try
            {
                while (AppServices.c26cb9105b3d46cd9355fe828d2cbb07.mpo(dictionaries))
                {
                    __nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7 dictionary = (__nd47280bc0fe1f7a0bf94a682.b980279326fb428aa3a67b8161b3e9d7)dictionaries.Current;
                    // A new ItemFilter is made for each dictionary, and its d9c4d456 field is set
                    // from aal.a825856f applied to aak.mcf(). So each test uses the value those
                    // calls return at that moment.
                    ItemFilter filter = new ItemFilter();
                    filter.d9c4d45658ae40589890e33a03b64fac = AppServices.aal.a825856faa3b4275803c185e8f4c8e4c(AppServices.aak.mcf());
                    // The dictionary is listed only when at least one element of
                    // asx.ovu(dictionary) passes the ItemFilter predicate c16cdca2. FirstOrDefault
                    // stops at the first match, so the rest of the elements are not checked.
                    if (AppServices.asx.ovu(dictionary).Where<BusinessObject>(filter.c16cdca245714207a2239b583bcf2298).FirstOrDefault() != null)
                    {
                        MenuEntry entry = new MenuEntry();
                        // The caption comes from c050fec7.ovw of the dictionary. The type code is
                        // joined with "." from two values taken from the object that asy.c42df651
                        // returns for it.
                        entry.__nca6b80311093ccb171139b8d = AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.c050fec74b46423ca8496e31b0db5551.ovw(dictionary));
                        ((ICodedObject)entry).__n0ca277e09655b61d1a6a7447 = AppServices.aaj.mca(AppServices.aem.mvr(AppServices.asz.ovz(AppServices.asy.c42df651b04549c4a20338a1c21507f7(dictionary))), ".", AppServices.cb18eb30eed04506b23aaccdef5e0ed7.ldo(AppServices.d278e8e09f8f411dba31570aff96632b.nki(AppServices.asy.c42df651b04549c4a20338a1c21507f7(dictionary))));
                        // Entries from this method set de1d339b to true, unlike the history entry
                        // built in ExecuteCommand.
                        entry.de1d339b077f47ff925f16a641d85127 = true;
                        // The entry goes through aff.eb8ffe14 and then afg.ec5d4c45, and the
                        // result is cast to IMenuEntry before being added. Any other result type
                        // throws InvalidCastException.
                        tabNode.Add((IMenuEntry)AppServices.afg.ec5d4c45d3094ae0ba710b8d549cb4c1(AppServices.aff.eb8ffe14550a4a62872dead53af21c04(entry)));
                    }
                }
            }
            finally
            {
                // The enumerator from afw.nbb is passed to yt.lvr in finally, the same way
                // BuildDictionaryTabs handles its own enumerator.
                if (dictionaries != null)
                {
                    AppServices.yt.lvr(dictionaries);
                }
            }
        }

        private sealed partial class ItemFilter
        {
        }
    }
}
