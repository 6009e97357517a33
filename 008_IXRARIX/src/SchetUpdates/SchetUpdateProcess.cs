/*
 * Decides whether an incoming account (SCHET) should update an existing one, and reports that
 * decision by adding an "IsSchetUpdate" entry to the caller's parameters. It uses the first entry
 * of the company settings. When no such parameter exists yet and the process object's state
 * qualifies, it parses each loaded file as XML. Every update criterion whose account type matches
 * becomes a condition comparing an entity field with the text its XPath selects. These conditions
 * query IES.SCHET: several matches return an error result, and a single match stores its guid in
 * the parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using CacheTypes;
using ConditionGroups;
using EntityModel;
using FieldConditions;
using GEst.Expression;
using IXRARIX.Entities;
using ProcessCore;
using SortSpecifications;

namespace SchetUpdates
{
    internal class SchetUpdateProcess : ProcessHandlerBase
    {
        /// <summary>
        /// Returns the LoadErrors result only when more than one account matches; every other path
        /// returns an empty dictionary, and the update decision reaches the caller only through the
        /// mutated parameters dictionary.
        /// </summary>
        private Dictionary<string, string> CheckSchetUpdate(SCHET schet, Dictionary<string, string> parameters, PROCESS_OBJECT_SCHET processObject, List<LoadFileData> files)
        {
            string schetType = schet.GetSchetType();
            Guid schetGuid = default(Guid);
            COMPANY_SETTINGS settings = ((Dictionary2<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
            if (!parameters.ContainsKey("IsSchetUpdate"))
            {
                int state = Convert.ToInt32(processObject.sichState);
                // Only states below 4 and states 28, 30 and 31 trigger the lookup; any other state
                // returns the empty result without touching parameters.
                if (state < 4 || state == 28 || state == 30 || state == 31)
                {
                    bool found = false;
                    ConditionGroup conditions = new ConditionGroup();
                    // Conditions from all files go into one group, so two files with two matching
                    // criteria each add four conditions to a single query.
                    foreach (LoadFileData file in files)
                    {
                        XmlDocument xml = new XmlDocument();
                        xml.LoadXml(file.Content);
                        foreach (UPDATE_CRITERIA criteria in settings.sicUpdateCriteria)
                        {
                            if (SchetTypes.IsMatch(Convert.ToInt32(criteria.sichSchetType), schetType))
                            {
                                found = true;
                                // When the XPath selects no node, the condition is still added,
                                // with a null constant in place of the node text.
                                XmlNode node = xml.SelectSingleNode(criteria.siaXPath);
                                conditions.Add(new BinaryCondition((EntityField)Lexem.Parse(criteria.siaFieldName), new ConstantValue(node != null ? node.InnerText : null)));
                            }
                        }
                    }

                    // The query runs only if at least one criterion matched the account type;
                    // otherwise the guid stays empty.
                    if (found)
                    {
                        EntityQuery query = new EntityQuery("IES.SCHET");
                        query.Condition = conditions;
                        PathSelector selector = new PathSelector(SCHET.siaSchetID);
                        selector.Add(new Path(SCHET.sichStatus));
                        selector.Add(new Path(SCHET.siaNSCHET));
                        selector.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSignedMessages));
                        query.SetSelector(selector);
                        // The lookup reads with ReadUncommitted isolation, so uncommitted rows of
                        // other transactions can be matched.
                        query.IsolationLevel = IsolationLevel.ReadUncommitted;
                        var schets = query.Execute();
                        if (schets.Count > 0)
                        {
                            if (schets.Count > 1)
                            {
                                return LoadErrors.CreateResult("Найдено несколько счетов для обновления ! Загрузка невозможна.", LoadErrors.Create(schetType, processObject.siaFileName, processObject));
                            }

                            // Here the count is exactly one, so the guid is taken from that single
                            // account; a null entry leaves it empty.
                            foreach (SCHET foundSchet in schets)
                            {
                                if (foundSchet != null)
                                    schetGuid = new Guid(foundSchet.SysGuid.ToString());
                            }
                        }
                    }

                    // An empty guid means no account matched, and the parameters are left
                    // unchanged.
                    if (!schetGuid.Equals(Guid.Empty) && !parameters.ContainsKey("IsSchetUpdate"))
                    {
                        parameters.Add("IsSchetUpdate", string.Format("{0}", schetGuid));
                    }
                }
            }

            return new Dictionary<string, string>();
        }
    }
}
