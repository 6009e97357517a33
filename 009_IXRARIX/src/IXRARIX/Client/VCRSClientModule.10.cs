/*
 * Adds a client-side module that sends a generic report main object to be run on a central server,
 * and opens the stored results in a viewer. DefineCommands offers a command on GENERIC_REPORT_MAIN
 * objects that starts the "GenerateGenericReportFromVCRS" process, and GetProcessKeys registers
 * that process and the viewing one. Prepare then handles each process by name: for generation it
 * loads the needed object graph, saves it, builds the report text and wraps it in a VCRSReport.
 * CollectUCOValues supplies the expressions whose signer dictionary is passed along as the
 * "Params" parameter. For viewing, it rebuilds a GenericReport from stored XML and opens a form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.IO;

using RaldaVia.Common;
using GEst.Client;
using RaldaVia.Entities;
using RaldaVia.Client;
using GEst.Common;
using IXRARIX.Client;

using GEst.Expression;

using RaldaVia.SDProcessing;
using RaldaVia.Expressions;
using GEst.Client.ClientModules;

namespace IXRARIX.Client
{
    using Expression = RaldaVia.Expressions.Expression;
    /// <summary>
    /// Both inherits module plumbing from ClientModuleBase and supplies context commands through
    /// IContextCommandProvider; no instance state is kept, so all work happens per call.
    /// </summary>
    class VCRSClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Reports whether the module registered under the component key ("IES",
        /// "ContractClientModule") is loaded, asking ClientModulesProcessor each time rather than
        /// caching the answer.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "ContractClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }

        /// <summary>
        /// Extends the base list of process keys so the two process names handled in Prepare are
        /// known to the process machinery.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> infos = base.GetProcessKeys();

            infos.Add(new ProcessKey("GenerateGenericReportFromVCRS", "RaldaVia.GENERIC_REPORT_MAIN"));
            // This key is registered with a null second argument, unlike the generation key, which
            // names the GENERIC_REPORT_MAIN class.
            infos.Add(new ProcessKey("ViewGenericReportFromVCRS", (string)null));

            return infos;
        }

        /// <summary>
        /// Dispatches on the process name; names other than the two registered here fall through to
        /// the default branch and leave the process untouched.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            var name = process.Name;
            switch (name)
            {
                case "GenerateGenericReportFromVCRS":
                    GENERIC_REPORT_MAIN grm = (GENERIC_REPORT_MAIN)process.Object;
                    // Collects the attribute paths that ReportBuilder and CollectUCOValues later
                    // read: templates and their file format handler, main items with link name and
                    // condition, each report's entities, generator links, groups, and generator
                    // parameters.
                    GEst.Expression.PathsCollection path = new GEst.Expression.PathsCollection();
                    path.Expand(new GEst.Expression.Path(AllAttributesLexem.Instance));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportTemplates, AllAttributesLexem.Instance }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sipReportFileFormat, ReportFileFormat.siaHandlerName }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sichProcessingWay }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaLinkName }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, AllAttributesLexem.Instance }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sipEntities, ENTITIES.siaEntName }));
                    // Путь к генератору
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, AllAttributesLexem.Instance }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, AllAttributesLexem.Instance }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GENERIC_REPORT_GENERATOR.sipEntities, ENTITIES.siaEntName }));
                    // Пути к генераторам и параметрам
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, AllAttributesLexem.Instance }));
                    // The ClassLexem steps narrow the group collection to one subtype, so
                    // GroupByPaths, DisplayFormat and OrderBy are requested only for
                    // GENERIC_REPORT_GROUPBY groups, and Condition, MathType and ValueCondition
                    // only for STATIC_GROUPS.
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaGroupByPaths }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaDisplayFormat }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.sichOrderBy }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaCondition }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.sichMathType }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaValueCondition }));
                    // OrderNum, Name and Link are requested for every group, whatever its subtype.
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaOrderNum }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaName }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaLink }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaName }));
                    path.Expand(new GEst.Expression.Path(new Expression[] { GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser }));

                    // Requesting all paths in one call happens before the save and before report
                    // building, so the later reads walk an already loaded graph.
                    grm.EnsurePathsLoaded(path);
                    grm.SaveGenericReportMain(true, true);

                    // The report text is built from the saved object and stored, together with the
                    // object's ID, as properties of a new "GENERIC_REPORT" VCRSReport.
                    string report = new ReportBuilder().BuildGenericReport(grm);

                    VCRSReport vcrsReport = VCRSReport.CreateVCRSReport("GENERIC_REPORT");
                    vcrsReport.SetPropertyValue("ObjectID", (Guid)grm.ObjectID);
                    vcrsReport.SetPropertyValue("Report", report);
                    try
                    {
                        // Any exception in this block, such as an InvalidCastException raised in
                        // CollectUCOValues, is passed to ExceptionHandler.Catch; "Params" is then
                        // left unset, but the report main parameter is still set below.
                        var ucoValues = CollectUCOValues(grm);
                        var dict = SDHelper.GetCertSignersDict(ucoValues);

                        // A null signer dictionary means two things: with parameters present, the
                        // process is kept off the server and Prepare returns without setting the
                        // report main parameter; with no parameters at all, an empty dictionary is
                        // sent instead.
                        if (dict == null && ucoValues.Count > 0)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        else if (dict == null)
                            dict = new Dictionary<string, Expression>();

                        // The signer dictionary, keyed by parameter name, travels with the process
                        // as "Params".
                        process.SetParameterValue("Params", dict);
                    }
                    catch (Exception ex)
                    {
                        GEst.Client.ExceptionHandler.Catch(ex);
                    }

                    // Reached after a successful parameter step or a caught exception, but not
                    // after the early return above.
                    process.SetParameterValue("RaldaVia.GENERIC_REPORT_MAIN", VCRSReport.CreateVCRSReportMain(vcrsReport));

                    break;
                case "ViewGenericReportFromVCRS":
                    // process.Object holds the key of the configured report, and its "Data"
                    // property holds the XML that GenericReport.ReadXml parses.
                    var reportRecord = VCRSReport.GetConfiguredReport((string)process.Object);
                    GenericReport gr = new GenericReport();

                    using (StringReader sr = new StringReader(reportRecord.GetPropertyValueAsString("Data")))
                    using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(sr))
                        gr.ReadXml(xmlReader);

                    if (gr != null)
                    {
                        GenericReportViewerForm form = new GenericReportViewerForm(gr);
                        // The viewer form is opened by running a separate "COMMAND_OPEN_FORM"
                        // process rather than showing the form directly.
                        RaldaVia.Common.Process formProcess = new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form);
                        formProcess.Run();
                    }

                    // Viewing is handled entirely on the client, so the process is not sent to the
                    // server.
                    process.SendOnServer = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the "Выполнить на ЦС" command only when the context object is a
        /// GENERIC_REPORT_MAIN; its process name is the one Prepare handles for generation, and
        /// other objects get no command from here.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is GENERIC_REPORT_MAIN)
                collection.AddCommand(RaldaVia.Client.UI.Command.Create("Выполнить на ЦС", "GenerateGenericReportFromVCRS"), null, null);
        }

        /// <summary>
        /// Gathers parameter expressions from main item conditions, user-made generator parameters,
        /// static group conditions and group-by paths, and returns one expression per distinct key.
        /// </summary>
        static List<Expression> CollectUCOValues(GENERIC_REPORT_MAIN grm)
        {
            // The list is reused: it gathers lexems from each main item's condition across
            // iterations and is finally refilled from the dictionary.
            List<Expression> list = new List<Expression>();
            // Keys are lexem names, except for generator parameters, which use the parameter's
            // name; a later entry with the same key replaces an earlier one. For example, if two
            // items' conditions both yield a lexem named "A", only the last one remains.
            Dictionary<string, Expression> dict = new Dictionary<string, Expression>();

            foreach (GENERIC_REPORT_MAIN_ITEM mainItem in grm.GenericReportMainItems)
            {
                // Items with a null condition contribute nothing here but are still scanned for
                // parameters and generators below.
                if (!mainItem.Condition.IsNull)
                {
                    // Получим лексемы для формирования запроса
                    SDHelper.FExpressDCToListParams(new RaldaVia.Expressions.Expression(mainItem.Condition.Value), list);

                    foreach (var param in list) // сохраняем их в словарь
                        dict[param.Name] = param;
                }

                // Only parameters whose MakeUser value is not null are parsed; the others are
                // skipped.
                foreach (GENERATOR_PARAMS generatorParam in mainItem.GenericReport.GeneratorParams)
                {
                    if (!generatorParam.MakeUser.IsNull)
                    {
                        List<Expression> ucos = new List<Expression>(1);
                        SDHelper.FExpressDCToListParams(new RaldaVia.Expressions.Expression(generatorParam.Value.Value), ucos);
                        // Only the first parsed lexem is kept, keyed by the generator parameter's
                        // own name rather than the lexem name; an empty parse result adds nothing.
                        if (ucos.Count > 0)
                            dict[generatorParam.Name.Value] = ucos[0];
                    }
                }

                // Each generator link is cast to GENERATOR_LINK, so any link of another type
                // throws an InvalidCastException.
                foreach (var baseGenerators in mainItem.GenericReport.GeneratorLinks)
                {
                    foreach (GENERIC_REPORT_GROUP genericReportGroups in ((GENERATOR_LINK)baseGenerators).GrCommonGenerator.GenericReportGroups)
                    {
                        // Groups are checked first as STATIC_GROUPS and then as
                        // GENERIC_REPORT_GROUPBY; a group of any other type adds nothing.
                        STATIC_GROUPS staticGroups = genericReportGroups as STATIC_GROUPS;
                        if (staticGroups != null)
                        {
                            // Static groups with an empty or null condition are skipped.
                            if (!staticGroups.Condition.IsEmpty() && !staticGroups.Condition.IsNull)
                            {
                                List<Expression> ucos = new List<Expression>();
                                SDHelper.FExpressDCToListParams(new RaldaVia.Expressions.Expression(staticGroups.Condition.Value), ucos);
                                foreach (var u in ucos)
                                    dict[u.Name] = u;
                            }
                        }
                        else
                        {
                            GENERIC_REPORT_GROUPBY groupBy = genericReportGroups as GENERIC_REPORT_GROUPBY;
                            if (groupBy != null)
                            {
                                List<Expression> ucos = new List<Expression>();
                                SDHelper.FExpressDCToListParams(new RaldaVia.Expressions.Expression(groupBy.GroupByPaths.Value), ucos);
                                foreach (var u in ucos)
                                    dict[u.Name] = u;
                            }
                        }
                    }
                }
            }

            // Replaces the collected lexems with the deduplicated dictionary values, so the result
            // has exactly one entry per key.
            list.Clear();
            foreach (var item in dict.Values)
                list.Add(item);
            return list;
        }
    }
}
