/*
 * Builds UPDATE scripts that write summed values into the per-section sum columns of
 * plan-classification rows. The constructor keeps only plan-type sections, deepest level first.
 * For every classifier flagged CalculateSectionsSum it prepares grouping queries for the fact
 * value, the plan value and the plan maximum. GenerateSumUpdateScripts later runs each query and
 * turns every result row into one dialect-specific UPDATE with its own parameters, yielded lazily.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Parsing;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    /// <summary>
    /// Генератор скриптов по обновлению поля суммы для объектов фактплана и спецификации
    /// </summary>
    class SectionSumsScriptGenerator: ScriptsGenerator
    {
        private readonly PLAN_SECTION[] _classifiers;
        private readonly List<QueryValue> _updateSumQueries;

        public SectionSumsScriptGenerator(PLAN_SECTION[] sections, Dictionary<StepString, List<Classifier>> parameters)
        {
            _updateSumQueries = new List<QueryValue>();
            // Descending SectionLevel puts the deepest section first and the shallowest last;
            // CollectUpdateInfoQuery relies on this order to nest its groupings.
            _classifiers = sections.Where(s => s.ClassificationType.Value == (int)SectionType.Plan)
                .OrderByDescending(s => s.SectionLevel.Value).ToArray();

            foreach (var classifierWithSum in parameters.SelectMany(v => v.Value).Where(c => c.CalculateSectionsSum)) {
                _updateSumQueries.AddRange(CollectUpdateInfoQuery(ItemFactOd, _classifiers, 
                    classifierWithSum, PlanFactFieldType.Value));
                _updateSumQueries.AddRange(CollectUpdateInfoQuery(ItemPlanOd, _classifiers, 
                    classifierWithSum, PlanFactFieldType.Value));
                _updateSumQueries.AddRange(CollectUpdateInfoQuery(ItemPlanOd, _classifiers,
                    classifierWithSum, PlanFactFieldType.MaxValue));
            }
        }

        /// <summary>
        /// Составление запроса по получению обновляемого значение поля при суммировании разделов графика и факта
        /// </summary>
        /// <param name="description">Описание объекта в схеме данных</param>
        /// <param name="classifiers">Классификаторы разделов графика и плана</param>
        /// <param name="classifierWithSum">Классификатор, по которому необходимо закладывать суммирование в базу</param>
        /// <param name="fieldType">Тип суммируемого поля</param>
        /// <returns>Запрос по получению значений обновлящихся полей суммирования в базе</returns>
        private static List<QueryValue> CollectUpdateInfoQuery(IObjectDescription description, PLAN_SECTION[] classifiers,
            Classifier classifierWithSum, PlanFactFieldType fieldType)
        {
            string suffix = null;
            // Only field types carrying the Rest flag use the columns ending in Rest.
            if ((fieldType & PlanFactFieldType.Rest) > 0) {
                suffix = "Rest";
            }
            var result = new List<QueryValue>();
            foreach (var classifier in classifiers) {
                // A section without a column named alias + field + suffix is skipped completely:
                // it adds no grouping and opens no query.
                if (!description.Attributes.TryGetValue(classifier.SectionAlias.Value + classifierWithSum.FieldName + suffix, out var sectAttr)) {
                    continue;
                }

                var path = new Path(ITEM_FACT.sipPlanClassificationNoFk, new StepString(classifier.SectionAlias.Value));
                var keyAttrDesc = BaseObject.GetAttributeDescription(description, path, false);
                // Every query opened for a deeper section gains this section's key column name and
                // path as a grouping pair. A query still without lexemes is first given this
                // section's sum column name and the field's Sum, so it writes into the next
                // shallower section that has a sum column. Trace with levels 3, 2 and 1: level 3
                // opens q1. Level 2 makes q1 sum into the level-2 column grouped by level 2, then
                // opens q2. Level 1 groups both queries by level 1, and q2 sums into the level-1
                // column.
                foreach (var qv in result) {
                    if (!(qv.Value is LexemList lexes)) {
                        lexes = new LexemList {
                            new ConstOperand(sectAttr.MappingInfo.WrappedName),
                            new Sum(new StepString(classifierWithSum.FieldName + suffix))
                        };
                        qv.Value = lexes;
                    }
                    lexes.Add(new ConstOperand(keyAttrDesc.MappingInfo.WrappedName));
                    lexes.Add(path);
                    qv.AddLexemToGroupBy(path);
                }
                // The shallowest section only adds groupings to earlier queries and never opens
                // one of its own.
                if (classifier == classifiers.Last()) { continue; }

                //Запрос для каждого классификатора, кроме самого последнего
                //Применение фильтра идентичности: последний классификатор нельзя отфильтровать IS NOT NULL
                //Т.к. наборы связок ИК-ФП и ИК-СП полностью идентичны, то можно взять любой запрос
                var qv2 = new QueryValue(description.Name,
                    new Path(ITEM_PLAN.sipPlanClassificationNoFk, PLAN_CLASSIFICATION.siaPlanClassificationID)
                        .NotEquals(new ConstOperand((ConstOperand) null))) {
                    IsolationLevel = IsolationLevel.Snapshot
                };
                result.Add(qv2);
            }
            return result;
        }

        /// <summary>
        /// There are no shared parameters; each generated script comes with its own list.
        /// </summary>
        public override IEnumerable<IDbDataParameter> GetSqlParameters() => null;

        public IEnumerable<(string, IEnumerable<IDbDataParameter>)> GenerateSumUpdateScripts(CancellationToken cancellationToken)
        {
            foreach (var qv in _updateSumQueries)
            {
                // Cancellation is checked once per query, before it runs, not for each row.
                cancellationToken.ThrowIfCancellationRequested();

                var description = BaseObject.GetObjectDescription(qv.EntityName);
                using var wrapper = new QueryValueIterator(qv, true);
                foreach (var row in wrapper.Iterate(r => r))
                {
                    var paramsCounter = 0;
                    var updateBuilder = new StringBuilder();
                    var parameters = new List<IDbDataParameter>();
                    // Each row holds the target column name at row[0] and the sum at row[1],
                    // followed by pairs of key column name and value. Values become parameters
                    // pv0, pv1 and so on, while the names are written into the SQL text.
                    var valueParameter = Parser.Current.CreateParameter($"pv{paramsCounter++}", row[1]);
                    parameters.Add(valueParameter);
                    updateBuilder.AppendLine();
                    var additionalWhereCriteria = "";
                    // Only MSSQL2000 and POSTGRE are handled, and any other dialect throws on the
                    // first row rather than when the generator is built. PostgreSQL's UPDATE ...
                    // FROM cannot join the target table, so its join condition is added after the
                    // WHERE conditions.
                    switch (Parser.CurrentDialect) {
                        case "MSSQL2000":
                            updateBuilder.AppendLine($"update p\r\nset p.{row[0]} = {valueParameter.ParameterName}\r\n" +
                                                     $"from IES.T_PLAN_CLASSIFICATION pc\r\n" +
                                                     $"    join {description.MappingInfo.DefaultTable.Name} p " +
                                                     $"on p.PlanClassificationNoFk = pc.PlanClassificationID");
                            break;
                        case "POSTGRE":
                            updateBuilder.AppendLine($"update {description.MappingInfo.DefaultTable.Name} p\r\n" +
                                                     $"set {row[0]} = {valueParameter.ParameterName}\r\n" +
                                                     $"from IES.T_PLAN_CLASSIFICATION pc");
                            additionalWhereCriteria = "and p.PlanClassificationNoFk = pc.PlanClassificationID;";
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    if (row.Length > 2)
                    {
                        updateBuilder.Append("where");
                        // Each pair adds an equality on a classification-table column, and the
                        // trailing " and" is cut afterwards. For the row [SumCol, 10, ColA, 5,
                        // ColB, 7] this sets SumCol to pv0 where pc.ColA = pv1 and pc.ColB = pv2.
                        for (var i = 2; i < row.Length; i+=2)
                        {
                            updateBuilder.AppendLine();
                            var classificatorParameter = Parser.Current.CreateParameter($"pv{paramsCounter++}", row[i + 1]);
                            parameters.Add(classificatorParameter);
                            updateBuilder.Append($"pc.{row[i]} = {classificatorParameter.ParameterName} and");
                        }
                        updateBuilder.Remove(updateBuilder.Length - 4, 4);
                        updateBuilder.AppendLine();
                    }
                    updateBuilder.AppendLine(additionalWhereCriteria);
                    yield return (updateBuilder.ToString(), parameters);
                }
            }
        }
    }
}
