/*
 * Decides whether the loaded XML files point to an existing SCHET that should be updated rather
 * than created, and stores that record's id in the caller's parameters under "IsSchetUpdate". The
 * XPath and field-path pairs come from the first company settings entry and are filtered by the
 * schet's code. Each matching pair reads one node from each file and adds an equality condition to
 * a single shared criteria group. One SCHET query then runs. Its outcome reaches the caller
 * through the mutated parameters, or through an error result when several records match.
 */
namespace SchetUpdate
{
    using IXRARIX.Entities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using RaldaVia.Common;
    using RaldaVia.Entities;

    internal class SchetXmlUpdater : ValidationCore.ProcessBase
    {
        private Dictionary<string, string> FindSchetForUpdate(SCHET schet, Dictionary<string, string> parameters, PROCESS_OBJECT_SCHET processObject, List<LoadFileData> files)
        {
            string schetCode = BillingServices.SchetCodeReader.GetCode(schet);
            Guid schetId = Guid.Empty;
            // Only the first cached company settings entry is read.
            COMPANY_SETTINGS companySettings = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
            if (!parameters.ContainsKey("IsSchetUpdate"))
            {
                // The lookup runs only for statuses below 4 or equal to 28, 30 or 31; for example,
                // status 5 skips it and returns an empty dictionary.
                if (BillingServices.ValueConverter.Convert(BillingServices.ProcessObjectStatus.GetStatus(processObject)) < 4 || BillingServices.ValueConverter.Convert(BillingServices.ProcessObjectStatus.GetStatus(processObject)) == 28 || BillingServices.ValueConverter.Convert(BillingServices.ProcessObjectStatus.GetStatus(processObject)) == 30 || BillingServices.ValueConverter.Convert(BillingServices.ProcessObjectStatus.GetStatus(processObject)) == 31)
                {
                    // Set if any criterion matched in any file; without a match no query runs.
                    bool found = false;
                    // One group spans all files, so conditions from every file accumulate and must
                    // all hold together.
                    ConditionGroup criteria = new ConditionGroup();
                    foreach (LoadFileData file in files)
                    {
                        XmlDocument document = new XmlDocument();
                        BillingServices.XmlLoader.LoadXml(document, BillingServices.LoadFileContent.GetContent(file));
                        // The update criteria are enumerated again for each file, because every
                        // file is checked against every criterion.
                        using (IEnumerator<CalcContext> enumerator = BillingServices.CollectionEnumerator.GetEnumerator(BillingServices.CompanySettingsAccessor.GetUpdateCriteria(companySettings)))
                        {
                            while (BillingServices.EnumeratorHelper.MoveNext(enumerator))
                            {
                                UPDATE_CRITERIA current = (UPDATE_CRITERIA)enumerator.Current;
                                if (BillingServices.TextComparer.AreEqual(BillingServices.ValueConverter.Convert(BillingServices.UpdateCriteriaAccessor.GetSchetCode(current)), schetCode))
                                {
                                    found = true;
                                    // A missing node gives a null constant, so the condition
                                    // compares the field with null instead of being dropped.
                                    XmlNode node = BillingServices.XmlNodeSelector.SelectSingleNode(document, BillingServices.Stringifier.ToText(BillingServices.UpdateCriteriaFields.GetXPath(current)));
                                    // The field path text is parsed into a PathSegment that names
                                    // the SCHET field to compare.
                                    BillingServices.CriteriaBuilder.Add(criteria, new FieldCondition((PathSegment) BillingServices.LexemParser.Parse(BillingServices.Stringifier.ToText(BillingServices.UpdateCriteriaFields.GetFieldPath(current))), new ConstantValue(node != null ? BillingServices.XmlNodeText.GetText(node) : null)));
                                }
                            }
                        }
                    }
                    if (found)
                    {
                        Lexems.EntityQuery args = new Lexems.EntityQuery("IES.SCHET");
                        ((ConditionHolder) args).Condition = criteria;
                        Lexems.EntityQuery unflushedArgs = args;
                        // Only the id, status, number and the act's signed messages are loaded.
                        ColumnSet paths = new ColumnSet(IXRARIX.Entities.SCHET.siaSchetID);
                        BillingServices.PathAdder.Add(paths, new GEst.Expression.Path(IXRARIX.Entities.SCHET.sichStatus));
                        BillingServices.PathAdder.Add(paths, new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaNSCHET));
                        BillingServices.PathAdder.Add(paths, new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.sicSignedMessages }));
                        BillingServices.ProcessInvoker.SetColumns(unflushedArgs, paths);
                        ((ConditionHolder) args).IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
                        var result = BillingServices.QueryFactory.Load(args);
                        if (BillingServices.QueryCounter.Count(result) > 0)
                        {
                            // Ambiguity stops the load with an error result carrying log data for
                            // the schet code and process object, and no key is added.
                            if (BillingServices.QueryCounter.Count(result) > 1)
                            {
                                return BillingServices.ErrorResult.Create("Найдено несколько счетов для обновления ! Загрузка невозможна.", BillingServices.LogDataFactory.Create(schetCode, BillingServices.Stringifier.ToText(BillingServices.ProcessObjectInfo.GetName(processObject)), processObject));
                            }
                            using (IEnumerator<CalcContext> enumerator = BillingServices.QueryEnumerator.GetEnumerator(result))
                            {
                                while (BillingServices.EnumeratorHelper.MoveNext(enumerator))
                                {
                                    SCHET current = (SCHET)enumerator.Current;
                                    if (current != null)
                                    {
                                        // The id is formatted to text and parsed back as a Guid;
                                        // if there are several rows, the last non-null one wins.
                                        schetId = new Guid(BillingServices.CodeFormatter.Format(BillingServices.SchetIdAccessor.GetId(current)));
                                    }
                                }
                            }
                        }
                    }
                    // An empty Guid means nothing was found, so the key is left absent.
                    if (!schetId.Equals(Guid.Empty) && !parameters.ContainsKey("IsSchetUpdate"))
                    {
                        parameters.Add("IsSchetUpdate", BillingServices.StringFormatter.Format("{0}", schetId));
                    }
                }
            }
            // The non-error paths return an empty dictionary; the caller learns the result from
            // the parameters.
            return new Dictionary<string, string>();
        }
    }
}
