/*
 * Decides whether an incoming account import should update an existing IES.SCHET record. For
 * objects of the listed record types it reads each loaded XML file, turns every company update
 * rule for that record type into a filter of field equals node text, and queries IES.SCHET with
 * the combined conditions. When exactly one account matches, its id is written into the caller's
 * p1 dictionary under IsSchetUpdate, so callers read the outcome from p1, not from the returned
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Tools;
using ProcessCore;
using ProcessModel;
using FilterModel;
using ValueModel;
using QueryModel;
using SettingsRuntime;
using ConditionModel;
using QueryResultModel;
using AttributeModel;

namespace SchetLoading
{
    internal class SchetImportProcess : ProcessHandlerBase
    {
        #region Методы полученные от DefultImplementation

        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            var retVal = base.GetProcessDescriptors();
            retVal.Add(new ProcessDescriptor("FLK_Process", "IES.PROCESS_OBJECT_SCHET"));
            retVal.Add(new ProcessDescriptor("ImportSchet_Process", "IES.PROCESS_OBJECT_SCHET"));
            retVal.Add(new ProcessDescriptor("UpdateSchet_Process", "IES.PROCESS_OBJECT_SCHET"));
            return retVal;
        }
        #endregion

        /// <summary>
        /// Returns an empty dictionary when one account or none matches, and the LoadResult.Error
        /// dictionary when more than one account matches; p1 is changed in place.
        /// </summary>
        private Dictionary<string, string> UpdateSchetProcess(SCHET newSchet, Dictionary<string, string> p1,
        PROCESS_OBJECT_SCHET objectSchet, List<LoadFileData> simpleFiles)
        {
            var schetUID = newSchet.pk2020.ToString();
            // Stays Guid.Empty unless the query below returns exactly one account.
            Guid foundSchetId = default(Guid);
            // Uses the first entry of the company settings map, not a lookup by current company.
            COMPANY_SETTINGS companySettings = ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
            // An existing IsSchetUpdate entry means the decision is already made, so the whole
            // search is skipped.
            if (!p1.ContainsKey("IsSchetUpdate"))
            {
                if (Convert.ToInt32(objectSchet.ТипТаблицыОбъектаОбработки) < (int)RecTypes.K ||
                    Convert.ToInt32(objectSchet.ТипТаблицыОбъектаОбработки) == (int)RecTypes.F ||
                    Convert.ToInt32(objectSchet.ТипТаблицыОбъектаОбработки) == (int)RecTypes.F1 ||
                    Convert.ToInt32(objectSchet.ТипТаблицыОбъектаОбработки) == (int)RecTypes.F2)
                {
                    bool found = false;
                    ConditionGroup updateElements = new ConditionGroup();
                    // Conditions accumulate across files: with two files and one matching rule the
                    // group holds two filters on the same field, one per file's node text.
                    foreach (LoadFileData i in simpleFiles)
                    {
                        XmlDocument doc = new XmlDocument();
                        XmlUtils.LoadXmlDocument(doc, i as LoadFileData);

                        foreach (UPDATE_CRITERIA criteria in companySettings.GetUPDATE_CRITERIAList())
                        {
                            // Rules are picked by comparing the rule's record type with the
                            // record type of the processed object.
                            if (Convert.ToInt32(criteria.sichRecType) == Convert.ToInt32(objectSchet.ТипТаблицыОбъектаОбработки))
                            {
                                found = true;
                                var updateNode = XmlUtils.XmlSingleNode(doc, criteria.syoUpdateElement.ToString());

                                // A node missing from the document gives a null constant, so the
                                // filter compares the field with null.
                                updateElements.Add(
                                    new FilterCondition((Lexem)criteria.syoUpdateField.ToString(), new ConstantValue(
                                        updateNode?.InnerXml)));
                            }
                        }
                    }

                    // An empty file list or no rule for this record type leaves found false and
                    // skips the query.
                    if (found)
                    {
                        EntityQuery schetQuery = new EntityQuery("IES.SCHET");
                        schetQuery.Conditions = updateElements;
                        AttributeList attributes = new AttributeList(SCHET.siaSchetID);
                        attributes.Add(new Path(SCHET.sichStatus));
                        attributes.Add(new Path(SCHET.siaNSCHET));
                        attributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSignedMessages));
                        schetQuery.SetAttributes(attributes);
                        // ReadUncommitted lets the lookup see rows not yet committed by other
                        // transactions.
                        schetQuery.IsolationLevel = IsolationLevel.ReadUncommitted;

                        QueryResult schets = SD.GetList(schetQuery);
                        if (schets.Count > 0)
                        {
                            if (schets.Count > 1)
                            {
                                return LoadResult.Error("Найдено несколько счетов для обновления ! Загрузка невозможна.",
                                    LoadResult.Describe(schetUID, objectSchet.ИдентификаторОбъекта.ToString(), objectSchet));
                            }
                            foreach (SCHET schet in schets)
                            {
                                if (schet != null)
                                {
                                    // The key is converted through its string form; a value that
                                    // is not Guid text makes the Guid constructor throw
                                    // FormatException.
                                    foundSchetId = new Guid(schet.pk2020.ToString());
                                }
                            }
                        }
                    }

                    if (!foundSchetId.Equals(Guid.Empty) && !p1.ContainsKey("IsSchetUpdate"))
                    {
                        p1.Add("IsSchetUpdate", $"{foundSchetId}");
                    }
                }
            }

            return new Dictionary<string, string>();
        }
    }
}
