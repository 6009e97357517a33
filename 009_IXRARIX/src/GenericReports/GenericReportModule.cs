/*
 * Ties two client commands to report objects: one builds and submits a report document, the other
 * opens a viewer form for report data. GetCommandDescriptors lists both command names,
 * AddContextMenuItems offers the generate command on the menu of ReportField objects, and
 * ExecuteCommand dispatches on the command name it reads from the process. Generating applies an
 * access rule to the report, renders it to text, and packs that text with the report's Guid into a
 * document. It then stores query parameters on the process under "Params" and submits the
 * document. Viewing parses XML from the "Data" field into a definition and opens a form built from
 * it.
 */
namespace GenericReports
{
    using AccessRightItem = __n147ce539be50429bc0d2fbdd.AccessRightItem;
    using CommandBinding = OperationModels.CommandBinding;
    using SortKind = __n45cb008e7d15ea12c00a4bf9.SortKind;
    using ActAttributeRule = __n7cc9192c495cf3a5ab0ea355.ActAttributeRule;
    using MenuNode = __nb07967bec68fb5a12ba24090.MenuNode;
    using ActionContext = __nb96969e5d4fe79465884a1a3.ActionContext;
    using ReportFieldKind = __nd968f7066b7c4de6f0659515.ReportFieldKind;
    using ConstantValue = __ne00ed1ea1c1f52438d33b8ff.ConstantValue;
    using BusinessObject = a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject;
    using ReportTemplate = a500d0df5b864bfabe0efb4184c1ac42.ReportTemplate;
    using AccessLevel = aa290584fc4344248b0373d6369cc1c2.AccessLevel;
    using ReportField = b88f30d6e70f4f659e2ff1d3fd437e3f.ReportField;
    using ResultKind = c1022fbe562943a7b2b2031789f314a8.ResultKind;
    using FilterOperator = c41883fbd75547e6a05f4c561ac41cea.FilterOperator;
    using GroupingKind = db087c3a6f244d53b9ad31e5cf4c9810.GroupingKind;
    using GroupByKind = e9b778e95abf426fbb9acd1259679138.GroupByKind;
    using IClientModule2 = ef97db7496754e2595948316d45cf378.IClientModule2;
    using ReferenceEntity = f31f49160e54484baa9a86191d542da2.ReferenceEntity;
    using StaticGroupKind = f7a5d76f8fe74c82a41f45e2fa2e1a06.StaticGroupKind;

    /// <summary>
    /// Client module that also implements IClientModule2, which is what supplies
    /// AddContextMenuItems. It keeps no fields, so each call works only from its arguments and the
    /// AppServices calls it makes.
    /// </summary>
    internal class GenericReportModule : RaldaVia.Client.ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Static check that returns mzj's answer for an object built from the two strings. Nothing
        /// in this class calls it, so callers elsewhere decide what to do with the result.
        /// </summary>
        public static bool IsContractClientModuleLoaded()
        {
            return AppServices.a6d4d1424a694df39da8d83fffd21e5a.mzj(new __n2f30d86601a2da0d6a45a6cc.__n54bf1689d611872cadb82654("IES", "ContractClientModule"));
        }

        /// <summary>
        /// Has no body, so loading the module adds nothing to the menu it is given and ignores the
        /// parameters. The only menu entry this class adds comes from AddContextMenuItems.
        /// </summary>
        public override void InitializeModule(MenuNode menu, System.Collections.Hashtable parameters)
        {
        }

        /// <summary>
        /// Adds both commands to the list msi returns. Only the generate command is tied to
        /// "RaldaVia.GENERIC_REPORT_MAIN", the same name used when submitting the document.
        /// </summary>
        public override System.Collections.Generic.List<CommandBinding> GetCommandDescriptors()
        {
            // Starts from the list msi builds for this module, so any bindings it already holds
            // are kept ahead of the two added here.
            var commands = AppServices.OperationRegistry.msi(this);
            commands.Add(new CommandBinding("GenerateGenericReportFromVCRS", "RaldaVia.GENERIC_REPORT_MAIN"));
            // The cast gives the null a type, so the call binds to the constructor overload that
            // takes a string.
            commands.Add(new CommandBinding("ViewGenericReportFromVCRS", (string)null));
            return commands;
        }

        /// <summary>
        /// Handles only the two command names registered in GetCommandDescriptors and returns at
        /// once for any other. Generate ends by submitting a document. View ends by calling muc on
        /// the process.
        /// </summary>
        public override void ExecuteCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            var command = AppServices.ec0f2bba256f48408d8eef62073c023f.msq(process);
            // Both names are compared through ldu rather than with ==, so the match follows
            // whatever comparison ldu applies. A command matching neither name leaves the process
            // untouched.
            if (AppServices.DataValueComparer.ldu(command, "GenerateGenericReportFromVCRS") == false
                && AppServices.DataValueComparer.ldu(command, "ViewGenericReportFromVCRS") == false)
                return;
            if (AppServices.DataValueComparer.ldu(command, "GenerateGenericReportFromVCRS") == true)
            {
                // The explicit cast throws InvalidCastException if mso returns something that is
                // not a ReportField. A null passes the cast and reaches lcs and the calls after
                // it.
                var report = (ReportField)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process);
                // Every lcs call adds one path of access items to the rule, and every path starts
                // from a ReportField member. Later paths repeat a shared prefix and add one more
                // item. For example, the entries from here through 78 share the same first five
                // items and differ only in what follows. This includes the ConstantValue strings
                // paired with GroupByKind or StaticGroupKind values.
                var rule = new ActAttributeRule();
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(AccessLevel.Edit));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n6b197c21cdadb3d59d1effcb, AccessLevel.Edit }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n6b197c21cdadb3d59d1effcb, ReportTemplate.ccd259ceecfc4fb3a31dcc3b071d9a7e, __naccd422368b6139120389e38.c0e89d88ca134b528f21381d184ed2b4.__nb17e5ef72a325fc93f8d0114 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n6b197c21cdadb3d59d1effcb, ReportTemplate.__nc8de13ceb7edc39fce0730be }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n4a3dd0ab6abc081349fde877 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n979abd3a85a1d2afe4ff36eb }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, AccessLevel.Edit }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.d5d4d118424c4d5eb0f3fcce07b95247, ReferenceEntity.cc932d32b16c4a68b880932d021655e7 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, AccessLevel.Edit }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, AccessLevel.Edit }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, __n200b96e2d17636a295fa377b.__n8a320dfc61728c340cec5316.b9b7e13e363740409c8e1f42dba30a96, ReferenceEntity.cc932d32b16c4a68b880932d021655e7 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, AccessLevel.Edit }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.GENERIC_REPORT_GROUPBY"), GroupByKind.cd0b716a7a044828bc8f0e5153e85317 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.GENERIC_REPORT_GROUPBY"), GroupByKind.__n2e7ebf42d54387a2c8108855 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.GENERIC_REPORT_GROUPBY"), GroupByKind.__nc6245d2b40c7bab7dfd9d670 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.STATIC_GROUPS"), StaticGroupKind.d6b5445ee492489ba5af2803699a9359 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.STATIC_GROUPS"), StaticGroupKind.e85b7217490e4f99a97a43c90724623f }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, new ConstantValue("RaldaVia.STATIC_GROUPS"), StaticGroupKind.__nf12e140735d7768465179ec6 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, __n84c18495d9121d3a000b212f.b115e46f30b24b4bb3560b8880544daf.__na0fd6e364b56a9b7f7e4527c }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, __n84c18495d9121d3a000b212f.b115e46f30b24b4bb3560b8880544daf.__n9382ff4be5ae3ed4ed1aedd8 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nb94ad8fe831d80aa65ca658a, GroupingKind.__ne77b0ddabf0edd7f5b555f56, SortKind.__n704b96a9272362b5ee63f912, __n84c18495d9121d3a000b212f.b115e46f30b24b4bb3560b8880544daf.__n41eca8efa5ee1e0f6ff23c8e }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nafcab97e4ca820a346c6471b, ResultKind.c91edabd9b064877ae2641240af31c93 }));
                AppServices.DataValueService.lcs(rule, new ParameterFactory.AccessList(new AccessRightItem[] { ReportField.__n771061120053c50262caa77b, FilterOperator.__n716bc82b7a8aef944fadc2da, ReportFieldKind.__nafcab97e4ca820a346c6471b, ResultKind.__nf487a5cf47ec08a88f1717da }));
                // Applies the finished rule to the report only after all the paths above have been
                // added. Work done on the report from here on happens with this rule in place.
                AppServices.adw.e6efa6f3c17644fa82adb68f7de4b4e5(report, rule);

                // Called before the report is rendered to text, so the rendering at the next step
                // sees whatever state this call leaves on the report.
                AppServices.fb8c6b902aea4e9aa1c2a89831dff434.noj(report, true, true);

                // Формируем отчет.
                string reportText = AppServices.alo.nxk(new __n8fcea7145f3a100c99478392.fc74e4b4777b45e49edefdd564b5b150(), report);

                // The document is created under the "GENERIC_REPORT" name and filled with two
                // fields before submission. "ObjectID" holds the report's Guid and "Report" holds
                // the rendered text.
                var document = AppServices.alp.a2bd6352b5144f9fa009237ff244df75("GENERIC_REPORT");
                // The (Guid) cast unboxes the value, so it throws InvalidCastException if the
                // value is not a boxed Guid, and NullReferenceException if it is null.
                AppServices.alq.nxn(document, "ObjectID", (System.Guid)AppServices.b97a89784484445daf18d2ca670b5d2f.e0a78e84f0b24995a39f0215d930ebfd(report));
                AppServices.alr.nxp(document, "Report", reportText);

                // Failures in building parameters are logged in the catch block and do not stop
                // the method. Control then falls through and the document is still submitted at
                // 107.
                try
                {
                    var queries = AppServices.als.c0f1b1e04ffb47b99f322ae6f3509014(report);
                    var parameters = AppServices.aec.bf8d45b483b94cd1ad3018c2fe6473a4(queries);
                    // Count is read only when parameters is null. With null parameters and two
                    // queries, the method returns here and the document is never submitted. With
                    // null parameters and zero queries, it goes on with an empty dictionary.
                    if (parameters == null && queries.Count > 0)
                        return;
                    if (parameters == null)
                        parameters = new System.Collections.Generic.Dictionary<string, AccessRightItem>();
                    // Stores the dictionary on the process under "Params". Every path that reaches
                    // this line stores a dictionary, even when it is empty.
                    AppServices.a9e51df4ee4349bfafbabc5c533bfc66.c409bfa83b2149ada6a9064da74e227b(process, "Params", parameters);
                }
                catch (System.Exception ex)
                {
                    // Hands the exception to lbs and swallows it. In that case "Params" may not
                    // have been set on the process before the submission below.
                    AppServices.d1ca3c23c8b943aeaa1d640a9c8ac364.lbs(ex);
                }

                // Submits the document, converted by nxs, under the same name bound to the
                // generate command in GetCommandDescriptors. This step runs last, after the
                // document is fully filled in.
                AppServices.a7032a328f7e41ec906ea4279fa22cc4.mux(process, "RaldaVia.GENERIC_REPORT_MAIN", AppServices.alt.nxs(document, __n868b6c6c0f367e945c84db9e.df05b50d3251428a9ce36c607b4b93d2.b1e6e29d312247469cde7f5ee3d6598b.None));
            }
            else
                // обработка команды отображения результата
            {
                // The view branch expects mso to return a string this time, unlike the ReportField
                // in the generate branch. The explicit cast throws InvalidCastException if it is
                // anything else.
                var data = AppServices.alu.nxu((string)AppServices.a5100d56fd3d40a3be21c17583bc22f9.mso(process), __n868b6c6c0f367e945c84db9e.df05b50d3251428a9ce36c607b4b93d2.b1e6e29d312247469cde7f5ee3d6598b.None);
                var definition = new __n706c47036719f82d39a86dfb.a11def6808254b01b4ff32a33db5a1b5();
                // The "Data" field is read as text, wrapped in a StringReader, and then in an XML
                // reader that nxz reads to fill the definition. The nested using blocks dispose
                // the XML reader first and the StringReader after it.
                using (var reader = new System.IO.StringReader(AppServices.alv.e43e4b7712734f2f89ad657e577828ce(data, "Data")))
                using (var xmlReader = AppServices.alw.nxx(reader))
                    AppServices.alx.nxz(definition, xmlReader);

                if (definition != null)
                {
                    // Открываем форму
                    var form = new RaldaVia.Client.GenericReportViewerForm(definition);
                    // Opens the viewer by sending a new process named "COMMAND_OPEN_FORM" that
                    // carries the form, instead of showing the form directly.
                    AppServices.adp.f3930ec9c39647f5a2abeca99609d717(
                        new RaldaVia.Common.Process(
                            "COMMAND_OPEN_FORM", form));
                }

                // Runs after the view branch whether or not a form was opened, passing false for
                // the incoming process.
                AppServices.b677765963104980b407ca4cc6b7a9ec.muc(process, false);
            }
        }

        /// <summary>
        /// Adds at most one entry, and only for ReportField objects. The context and actionContext
        /// arguments are not used.
        /// </summary>
        public void AddContextMenuItems(MenuNode menu, BusinessObject obj, string context, ActionContext actionContext)
        {
            // A null obj fails the is test, so nulls return here as well.
            if (!(obj is ReportField))
                return;
            // The label string is shown as given. The entry is bound to the generate command name
            // that ExecuteCommand checks, so choosing it leads to the generate branch there.
            AppServices.aew.myd(menu, AppServices.aev.mxz("Выполнить на ЦС", "GenerateGenericReportFromVCRS"), null, null);
        }
    }
}
