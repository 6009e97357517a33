/*
 * Adds client-side handling for two generic report processes. When a report main object is run
 * with the generate process, it loads nested template, report, generator, group and parameter
 * data, serializes the object to XML inside a data element, and gathers named literal values from
 * conditions, generator parameters and groups into a "Params" dictionary. Both are set as process
 * parameters, unless the values cannot be turned into parameters, in which case the process is
 * kept from the server. The view process works the other way: it reads report XML out of a
 * serialized data element and opens it in a viewer form on the client only. DefineCommands offers
 * the generate process as a context command on report main objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Association;
using GEst.DataAccess;
using GEst.Presentation;
using GEst.PresentationWin;
using GEst.Expression;
using RaldaVia.BusinessModel;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Client.Management;
using RaldaVia.Entities;
using RaldaVia.Reports;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    /// <summary>
    /// Registers processes through ClientModuleBase and supplies per-object context commands
    /// through IContextMenuProvider.
    /// </summary>
    internal class VCRSClientModule : ClientModuleBase, IContextMenuProvider
    {
        /// <summary>
        /// Asks the shared module processor whether the module registered under the qualified name
        /// IXRARIX/ContractClientModule is loaded, independent of this instance.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new QName("IXRARIX", "ContractClientModule"));
            }
        }

        /// <summary>
        /// Contributes no module-level commands; the generate command is offered only per object
        /// through DefineCommands.
        /// </summary>
        public override void DefineModuleCommands(RaldaVia.Client.Management.ICommandCollection commands, Hashtable features)
        {
        }

        /// <summary>
        /// Extends the base list with the two process names handled in ProcessOnClient, so the
        /// strings must match the comparisons there exactly. Only the generate definition is paired
        /// with the report main class name.
        /// </summary>
        public override List<ProcessDefinition> GetProcessDefinitions()
        {
            List<ProcessDefinition> processDefinitions = base.GetProcessDefinitions();

            processDefinitions.Add(new ProcessDefinition("GenerateGenericReportFromVCRS", "RaldaVia.GENERIC_REPORT_MAIN"));
            processDefinitions.Add(new ProcessDefinition("ViewGenericReportFromVCRS"));

            return processDefinitions;
        }

        public override void ProcessOnClient(Process process, ProcessOutput processOutput)
        {
            string processName = process.Name;

            // Only the two names registered in GetProcessDefinitions are handled; any other
            // process passes through this method untouched.
            if (processName == "GenerateGenericReportFromVCRS")
            {
                // The process object must be a report main; any other type makes this cast throw
                // before any parameter is set.
                GENERIC_REPORT_MAIN grm = (GENERIC_REPORT_MAIN)process.Object;

                // Each path names data reachable from the report main that
                // FillContainingDataElements loads. Among them are the fields CollectUCOValues
                // reads later: item conditions, generator parameter values and MakeUser flags,
                // static group conditions and group-by paths. Loading happens before both the XML
                // serialization and the value collection, which read this graph.
                ExpressionCollector collector = new ExpressionCollector();
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sichName));

                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sichName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sipReportFileFormat, ReportFileFormat.siaHandlerName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sichProcessingWay));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaLinkName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition));

                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sichName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sipEntities, ENTITIES.siaEntName));

                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sichName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GENERIC_REPORT_GENERATOR.sichName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GENERIC_REPORT_GENERATOR.sipEntities, ENTITIES.siaEntName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.sichName));

                // The class step narrows the group collection to the group-by subclass so that its
                // own attributes can follow; the static group paths below use the same pattern for
                // that subclass.
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaGroupByPaths));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaDisplayFormat));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.sichOrderBy));

                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaCondition));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.sichMathType));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new ClassLexem("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaValueCondition));

                // These attributes belong to the group base type, so they need no class step.
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaOrderNum));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaName));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaLink));

                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue));
                collector.AddPathIfNotNull(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser));

                grm.FillContainingDataElements(collector);
                grm.MakeAllExpressionCalculable(true, true);

                string xmlString = new ObjectXmlSerializer().SaveToXml(grm);

                // The envelope carries the object's primary key and its full XML under fixed
                // attribute names. It is serialized into the process only at the end of this
                // branch, after the parameter handling.
                DataElement dataElement = DataElement.Create("GENERIC_REPORT");
                dataElement.SetAttributeValue("ObjectID", grm.PrimaryKey);
                dataElement.SetAttributeValue("Report", xmlString);

                // Send filter parameters to Client in a Dictionary
                try
                {
                    List<UCOLexem> extractedVCOValuesFromReport = CollectUCOValues(grm);

                    Dictionary<string, GEst.Expression.LiteralLexem> specParams = UCOLexem.ToParamsDictionary(extractedVCOValuesFromReport);

                    // A null dictionary with a non-empty lexem list means the values could not be
                    // turned into parameters. Returning here leaves both "Params" and
                    // "RaldaVia.GENERIC_REPORT_MAIN" unset, so the process is kept from the server.
                    if (specParams == null)
                    {
                        if (extractedVCOValuesFromReport.Count > 0)
                        {
                            // SPEC PARAMS cannot be extracted (typically conversion from CHAR to something has been performed so potentially a user should complete this on the client)
                            process.SendOnServer = false;
                            return;
                        }
                        else
                        {
                            // No values were found at all, so an empty dictionary replaces the
                            // null one.
                            specParams = new Dictionary<string, LiteralLexem>();
                        }
                    }

                    // specParams are sent always, if there is some specParams so they are extracted on client, if they are empty - no specParams
                    process.SetParameterValue("Params", specParams);
                }
                catch (Exception ex)
                {
                    // A failure anywhere in collection or conversion is reported here and not
                    // rethrown. This includes a parsed condition that is not a LiteralLexem, which
                    // fails its cast. Control then falls through, so the report parameter is still
                    // set, but without "Params".
                    GEst.Client.ExceptionHandler.Catch(ex);
                }

                // Unbounded mode is also the mode the view branch uses to read its incoming data
                // element.
                process.SetParameterValue("RaldaVia.GENERIC_REPORT_MAIN", DataElement.Serialize(dataElement, DataElement.DataSerializeMode.Unbounded));
            }
            else if (processName == "ViewGenericReportFromVCRS")
            {
                // Here the process object is a string holding a serialized data element whose
                // "Data" attribute contains the report XML.
                DataElement dataElement = DataElement.Deserialize((string)process.Object, DataElement.DataSerializeMode.Unbounded);
                GenericReport report = new GenericReport();
                using (System.IO.StringReader stringReader = new StringReader(dataElement.GetStringAttributeValue("Data")))
                {
                    using (XmlReader xmlReader = XmlReader.Create(stringReader))
                    {
                        report.ReadXml(xmlReader);
                    }
                }

                if (report != null)
                {
                    // The viewer is opened by running a separate form-opening process with the
                    // form as its object, not by showing the form directly.
                    GenericReportViewerForm form = new GenericReportViewerForm(report);
                    Process p = new Process("COMMAND_OPEN_FORM", form);
                    p.Run();
                }

                // Viewing finishes on the client, so the process is kept from going to the server.
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Only report main objects get a command; context and request type are not consulted. The
        /// caption string is shown as is, and the command runs the generate process handled in
        /// ProcessOnClient.
        /// </summary>
        public void DefineCommands(RaldaVia.Client.Management.ICommandCollection collection, GDataBusinessObject bo, string context, DataHost.RequestType requestType)
        {
            if (bo is GENERIC_REPORT_MAIN)
            {
                collection.AddCommand(ClientCommand.CreateProcessCommand("Выполнить на ЦС", "GenerateGenericReportFromVCRS"));
            }
        }

        /// <summary>
        /// Gathers named literal values from three sources in each main item and returns one lexem
        /// per key. Values go into a dictionary, so a later find under the same key replaces an
        /// earlier one. The shared list is then cleared and refilled from the dictionary's values.
        /// </summary>
        private static List<UCOLexem> CollectUCOValues(GENERIC_REPORT_MAIN grm)
        {
            List<UCOLexem> result = new List<UCOLexem>();

            Dictionary<string, LiteralLexem> ucoValues = new Dictionary<string, LiteralLexem>();

            // For example, if two items' conditions both contain a value named A, the second
            // item's lexem is assigned last and is the one kept.
            foreach (GENERIC_REPORT_MAIN_ITEM item in grm.GenericReportMainItems)
            {
                // item.Condition
                if (!item.Condition.IsNull())
                {
                    // result is not cleared between items, so each pass re-assigns the earlier
                    // items' condition lexems by name before this item's.
                    UCOLexem.CollectFrom((LiteralLexem)ObjectXmlSerializer.Parse(item.Condition.GetStringValue()), result);
                    foreach (UCOLexem literalExpression in result)
                    {
                        ucoValues[literalExpression.Name] = (LiteralLexem)literalExpression;
                    }
                }

                // item.GenericReport.GeneratorParams
                foreach (GDataBusinessObject generatorParamBO in item.GenericReport.GeneratorParams)
                {
                    GENERATOR_PARAMS generatorParam = (GENERATOR_PARAMS)generatorParamBO;
                    // Only parameters with a non-null MakeUser are considered. Their Value is
                    // parsed, not MakeUser itself.
                    if (!generatorParam.MakeUser.IsNull())
                    {
                        List<UCOLexem> makeUserLit = new List<UCOLexem>(1);
                        UCOLexem.CollectFrom((LiteralLexem)ObjectXmlSerializer.Parse(generatorParam.Value.GetStringValue()), makeUserLit);
                        if (makeUserLit.Count > 0)
                        {
                            // Only the first lexem found is kept, and it is keyed by the
                            // parameter's Name rather than by the lexem's own name. A parameter
                            // whose value yields no lexem adds nothing.
                            ucoValues[generatorParam.Name.GetStringValue()] = (LiteralLexem)makeUserLit[0];
                        }
                    }
                }

                // item.GenericReport.GeneratorLinks
                foreach (GDataBusinessObject generatorLinkBO in item.GenericReport.GeneratorLinks)
                {
                    // Each group of a link's common generator is checked by type. Static groups
                    // contribute their condition, group-by groups contribute their group-by paths,
                    // and other group types contribute nothing.
                    foreach (GDataBusinessObject genericReportGroupBO in ((GENERATOR_LINK)generatorLinkBO).GrCommonGenerator.GenericReportGroups)
                    {
                        GENERIC_REPORT_GROUP genericReportGroup = (GENERIC_REPORT_GROUP)genericReportGroupBO;
                        STATIC_GROUPS staticGroup = genericReportGroup as STATIC_GROUPS;
                        if (staticGroup != null)
                        {
                            // Both empty and null conditions are skipped here, while the group-by
                            // paths below are parsed without such a check.
                            if (!staticGroup.Condition.IsEmpty() && !staticGroup.Condition.IsNull())
                            {
                                List<UCOLexem> lit = new List<UCOLexem>();
                                UCOLexem.CollectFrom((LiteralLexem)ObjectXmlSerializer.Parse(staticGroup.Condition.GetStringValue()), lit);
                                foreach (UCOLexem literalExpression in lit)
                                {
                                    ucoValues[literalExpression.Name] = (LiteralLexem)literalExpression;
                                }
                            }
                        }
                        else
                        {
                            GENERIC_REPORT_GROUPBY groupByGroup = genericReportGroup as GENERIC_REPORT_GROUPBY;
                            if (groupByGroup != null)
                            {
                                List<UCOLexem> groupByUCO = new List<UCOLexem>();
                                UCOLexem.CollectFrom((LiteralLexem)ObjectXmlSerializer.Parse(groupByGroup.GroupByPaths.GetStringValue()), groupByUCO);
                                foreach (UCOLexem lit in groupByUCO)
                                {
                                    ucoValues[lit.Name] = (LiteralLexem)lit;
                                }
                            }
                        }
                    }
                }
            }

            // Conver to List and return
            result.Clear();
            // The list returned is the same instance used above, now holding exactly one lexem per
            // distinct key.
            foreach (UCOLexem klit in ucoValues.Values)
            {
                result.Add(klit);
            }

            return result;
        }
    }
}
