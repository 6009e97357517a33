/*
 * Adds two report processes to the client. One loads a GENERIC_REPORT_MAIN deeply enough to
 * serialize it with its attributes. It gathers the user constants its conditions, parameters and
 * groups refer to, asks for their values and saves a GENERIC_REPORT request for the server. The
 * other loads a saved object, reads its "Data" XML into a GenericReport and opens a viewer form on
 * the client. A context-menu hook starts the first process, and module initialization enables the
 * contract client module.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    internal class VCRSClientModule : RaldaVia.Client.ClientModuleBase
    {
        /// <summary>
        /// Reports whether the module with ID ("IXRARIX", "ContractClientModule") is loaded in the
        /// client module processor, not whether this class is.
        /// </summary>
        public static bool IsLoaded => GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ModuleID("IXRARIX", "ContractClientModule"));
                
        /// <summary>
        /// Runs base initialization first, with the same commands and features, and only then
        /// switches the contract client module on.
        /// </summary>
        public override void InitializeModule(RaldaVia.Common.CommandCollection commands, Hashtable features)
        {
            base.InitializeModule(commands, features);
            /* Активация/деактивация других клиентских модулей */
            ClientModulesController.SetModuleEnablement("IXRARIX", "ContractClientModule", true);
        }

        /// <summary>
        /// Appends to the base list rather than replacing it. The names here must match the cases
        /// in ProcessOperation. Only the generating process is tied to the
        /// "RaldaVia.GENERIC_REPORT_MAIN" entity type.
        /// </summary>
        public override List<ProcessInformation> GetReferencedProcesses()
        {
            var res = base.GetReferencedProcesses();
            res.Add(new ProcessInformation("GenerateGenericReportFromVCRS", "RaldaVia.GENERIC_REPORT_MAIN"));
            res.Add(new ProcessInformation("ViewGenericReportFromVCRS"));
            return res;
        }

        /// <summary>
        /// Dispatches on the process name. Any name other than the two registered ones reaches the
        /// default branch and leaves the process untouched.
        /// </summary>
        public override void ProcessOperation(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "GenerateGenericReportFromVCRS":
                    // The cast throws if the process object is not a GENERIC_REPORT_MAIN.
                    var grm = (GENERIC_REPORT_MAIN)process.Object;
                    // The filter lists each path that serialization and CollectUCOValues read:
                    // templates, main items with their link name and condition, each report's
                    // entities, generator links to common generators and their groups, and
                    // generator params. A member dropped from this list may not be loaded when it
                    // is read later.
                    var getFilter = new QueryFilter();
                    getFilter.Add(ObjectList.siaObjectID);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportTemplates, ObjectList.siaObjectID);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sipReportFileFormat, ReportFileFormat.siaHandlerName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sichProcessingWay);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaLinkName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, ObjectList.siaObjectID);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sipEntities, ENTITIES.siaEntName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, ObjectList.siaObjectID);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, ObjectList.siaObjectID);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GENERIC_REPORT_GENERATOR.sipEntities, ENTITIES.siaEntName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, ObjectList.siaObjectID);
                    // The type restriction narrows the group collection to GENERIC_REPORT_GROUPBY,
                    // so group-by paths, display format and ordering are fetched only for groups
                    // of that type.
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaGroupByPaths);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaDisplayFormat);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.sichOrderBy);
                    // The same narrowing to STATIC_GROUPS fetches the condition, math type and
                    // value condition that CollectUCOValues reads for static groups.
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaCondition);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.sichMathType);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new EntityTypeRestriction("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaValueCondition);
                    // Order number, name and link are requested on the base group type, so they
                    // are fetched for every group regardless of subtype.
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaOrderNum);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, GENERIC_REPORT_GROUP.siaLink);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaName);
                    getFilter.Add(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser);
                    // Both loads run before WriteToStringWithAttributes, so the serialized text
                    // reflects the data fetched through the filter.
                    grm.LoadFiltered(getFilter, false);
                    grm.LoadDiagnosed(true, true);
                    var report = new ExpressionConstructor().WriteToStringWithAttributes(grm);
                    // The request carries the source object's ID and the serialized text under
                    // "Report". It is saved only at the end of this case.
                    var rq_grm = QueryObjectsController.CreateObject("GENERIC_REPORT");
                    rq_grm.SetValue("ObjectID", grm.ObjectID);
                    rq_grm.SetValue("Report", report);
                    try
                    {
                        // Constants are gathered first and then handed to LoadUCOValues, which
                        // yields the name-to-value dictionary sent as "Params".
                        var ucos = CollectUCOValues(grm);
                        var ucoDict = UserConstantValue.LoadUCOValues(ucos);
                        // A null result when there were constants to ask for stops generation
                        // here, and the request is neither saved nor sent.
                        if(ucoDict == null && ucos.Count>0)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        // When there were no constants to ask for, an empty dictionary stands in
                        // for null, so "Params" is still set.
                        if (ucoDict == null)
                        {
                            ucoDict = new Dictionary<string, RaldaVia.Expressions.Value>();
                        }
                        process.SetParameterValue("Params", ucoDict);
                    }
                    catch(Exception e)
                    {
                        // After the handler runs, execution continues. The request is then saved
                        // and sent even though "Params" may not have been set.
                        GEst.Client.ExceptionHandler.Catch(e);
                    }
                    
                    // The saved request is passed under the entity type name registered for this
                    // process. SendOnServer is not changed on this path.
                    process.SetParameterValue("RaldaVia.GENERIC_REPORT_MAIN", QueryObjectsController.Save(rq_grm));
                    break;
                case "ViewGenericReportFromVCRS":
                    // The process object is cast to a string and used as the key of the object to
                    // load. Its "Data" value must hold XML that GenericReport can read.
                    var rm = QueryObjectsController.LoadObject((string)process.Object);
                    var genericReport = new RaldaVia.Reports.GenericReport();
                    // Both readers are disposed once ReadXml returns, including when it throws.
                    using (System.IO.StringReader trmm = new System.IO.StringReader(rm.GetValue<string>("Data")))
                    {
                        using (System.Xml.XmlReader rxml = System.Xml.XmlReader.Create(trmm))
                        {
                            genericReport.ReadXml(rxml);
                        }
                    }
                    if (genericReport != null)
                    {
                        // The viewer is opened by running a separate COMMAND_OPEN_FORM process
                        // with the form as its object.
                        RaldaVia.Client.GenericReportViewerForm vf = new RaldaVia.Client.GenericReportViewerForm(genericReport);
                        Process p2 = new Process("COMMAND_OPEN_FORM", vf);
                        p2.Run();
                    }
                    // Viewing is finished on the client, so this process is kept from going to the
                    // server.
                    process.SendOnServer = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the action only when the context object is a GENERIC_REPORT_MAIN. Its process name
        /// matches the first case in ProcessOperation, so choosing it runs generation.
        /// </summary>
        public void ExtendIXRARIXTriggerObjectContext(CommandCollection collection, BusinessObject bo, string context, RaldaVia.Entities.RequestType requestType)
        {
            if(bo is GENERIC_REPORT_MAIN)
                collection.Add(GENITOR.Module.ModuleController.ParseAction("Выполнить на ЦС", "GenerateGenericReportFromVCRS"), null, null);
        }

        /// <summary>
        /// Walks every main item and gathers constants from its condition, its report's user-made
        /// params and the groups of each linked common generator. Constants are keyed in one map,
        /// so a later entry with the same key replaces an earlier one.
        /// </summary>
        private static List<UserConstantValue> CollectUCOValues(GENERIC_REPORT_MAIN grm)
        {
            // vals is not cleared between items, so each item's pass stores every constant
            // gathered from earlier item conditions again.
            var vals = new List<UserConstantValue>();
            var mapDict = new Dictionary<string, Value>();
            foreach (GENERIC_REPORT_MAIN_ITEM gmi in grm.GenericReportMainItems)
            {
                // Items with an empty condition contribute nothing from their condition, but their
                // params and groups are still walked.
                if (!gmi.Condition.IsNullOrEmpty())
                {
                    UserConstantValue.Parse((Value)ExpressionConstructor.Construct(gmi.Condition.GetCanonicalAndNormalizedValue()), vals);
                    foreach (var val in vals)
                    {
                        mapDict[val.Key] = val;
                    }
                }
                // Each param must be a GENERATOR_PARAMS, or the cast throws.
                foreach (BusinessObject bo in gmi.GenericReport.GeneratorParams)
                {
                    GENERATOR_PARAMS gp = (GENERATOR_PARAMS)bo;
                    // Only params that have MakeUser set are parsed here.
                    if (gp.MakeUser.GetCanonicalAndNormalizedValue())
                    {
                        // A param is keyed by its own name, not by the constant's key. Only the
                        // first constant its value parses to is used.
                        var ucoVals = new List<UserConstantValue>(1);
                        UserConstantValue.Parse((Value)ExpressionConstructor.Construct(gp.Value.GetCanonicalAndNormalizedValue()), ucoVals);
                        if (ucoVals.Count > 0)
                            mapDict[gp.Name.GetCanonicalAndNormalizedValue()] = ucoVals[0];
                    }
                }
                // Each link must be a GENERATOR_LINK. Its common generator's groups are split by
                // subtype below.
                foreach (BusinessObject bo in gmi.GenericReport.GeneratorLinks)
                {
                    var coll = ((GENERATOR_LINK)bo).GrCommonGenerator.GenericReportGroups;
                    foreach (BusinessObject bog in coll)
                    {
                        GENERIC_REPORT_GROUP grg = (GENERIC_REPORT_GROUP)bog;
                        var staticGroup = grg as STATIC_GROUPS;
                        if (staticGroup!=null)
                        {
                            ConditionContainerInterface cci = staticGroup.Condition;
                            // A static group is parsed only when its condition container, cast to
                            // StaticGroupConditionContainer, has global attribute GUIDs and the
                            // condition itself is not empty.
                            if (!((StaticGroupConditionContainer)cci).GlobalAttributeGUIDs.IsNullOrEmpty() && !staticGroup.Condition.IsNullOrEmpty())
                            {
                                var vals2 = new List<UserConstantValue>();
                                UserConstantValue.Parse((Value)ExpressionConstructor.Construct(staticGroup.Condition.GetCanonicalAndNormalizedValue()), vals2);
                                foreach (var val2 in vals2)
                                {
                                    mapDict[val2.Key] = val2;
                                }
                            }
                        }
                        else
                        {
                            // Groups that are neither static nor group-by contribute no constants.
                            GENERIC_REPORT_GROUPBY groupBy = grg as GENERIC_REPORT_GROUPBY;
                            if(groupBy != null)
                            {
                                var vals3 = new List<UserConstantValue>();
                                // Group-by paths are parsed the same way as conditions, and every
                                // constant found is kept under its own key.
                                UserConstantValue.Parse((Value)ExpressionConstructor.Construct(groupBy.GroupByPaths.GetCanonicalAndNormalizedValue()), vals3);
                                foreach (var val3 in vals3)
                                {
                                    mapDict[val3.Key] = val3;
                                }
                            }
                        }
                    }
                }
            }
            // The result holds one entry per distinct map key. For example, key K in two item
            // conditions plus a user param named P gives two entries, K and P.
            vals.Clear();
            foreach(var val in mapDict.Values)
            {
                vals.Add((UserConstantValue)val);
            }
            return vals;
        }
    }
}
