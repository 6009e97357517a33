/*
 * Turns one row of classification settings into a template with read-only fields that decides
 * which cases belong to a plan-fact classification and builds the fact calculation items for them.
 * The constructor reads fixed columns at an offset in the row, parses the XML lexems, gathers the
 * attribute paths they need and merges an outer case condition with the row's own condition into a
 * single filter. GetRequestValues lists the paths to query in the same order as the Column
 * indices, so a row fetched with them fits the constructor. IsSluchClassified applies the filter,
 * CreateSchetItemFact fills a new item and calls SetValue, and LateSetValue can later overwrite
 * that value.
 */
using System;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using RaldaVia.Common;
using IXRARIX.Common;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    /// <summary>
    /// Содержит классификационный шаблон.
    /// </summary>
    internal class Classifier
    {
        #region Constructors
        /// <summary>
        /// Создаёт шаблон из массива со строкой из PlanFactClassificationSettings.
        /// </summary>
        public Classifier(object[] row, ILexem sluchsCondition, bool isParameter, bool isRequired, int order, int offset = 0)
        {
            this.Order = order;

            // Receives attribute paths from ValueLexem and from the row's Condition only; the
            // outer sluchsCondition adds nothing here, and the late-value lexem's paths go to
            // LateValueAttributes instead.
            PathsCollection requiredAttributes = new PathsCollection();

            if (row[offset + Column.ValueLexem] != null)
            {
                ValueLexem = LexemProcessor.ParseXml((string)row[offset + Column.ValueLexem]);
                Utilities.CollectRequiredAttributes(ValueLexem, requiredAttributes);
            }

            if (row[offset + Column.LateValueLexem] != null)
            {
                LateValueLexem = LexemProcessor.ParseXml((string)row[offset + Column.LateValueLexem]);
                // The late lexem's paths are kept apart because that lexem is evaluated against
                // the created item, not against the fact object (see LateSetValue).
                PathsCollection lateValueAttributes = new PathsCollection();
                Utilities.CollectRequiredAttributes(LateValueLexem, lateValueAttributes);
                LateValueAttributes = lateValueAttributes;
            }

            if (row[offset + Column.FieldName] != null)
            {
                FieldName = (string)row[offset + Column.FieldName];
            }

            // A missing boolean column leaves the field false; a present value must be a boxed
            // bool or the cast throws.
            if (row[offset + Column.LateValueCalculation] != null)
            {
                LateValueCalculation = (bool)row[offset + Column.LateValueCalculation];
            }

            if (row[offset + Column.CalculateSectionsSum] != null)
            {
                CalculateSectionsSum = (bool)row[offset + Column.CalculateSectionsSum];
            }

            // Object type ID and primary key are read without a null check, so the type ID column
            // must hold a boxed int.
            ObjectKey = new KernelId(BaseObject.GetObjectDescription((int)row[offset + Column.ObjectTypeID]), row[offset + Column.PrimaryKey]);

            RequiredAttributes = requiredAttributes;

            // Both conditions go into one Criteria; when neither is present it stays empty and no
            // filter is built.
            var filterCond = new Criteria();

            if (sluchsCondition != null)
            {
                filterCond.Add(sluchsCondition);
            }

            if (row[offset + Column.Condition] != null)
            {
                var condition = LexemProcessor.ParseXml((string)row[offset + Column.Condition]);

                filterCond.Add(condition);
                Utilities.CollectRequiredAttributes(condition, requiredAttributes);
            }
            LexemList filterArguments = new LexemList();
            // Every column after the primary key becomes a constant filter argument, in column
            // order; for example, with offset 0 and a 10-column row, columns 8 and 9 become the
            // first and second constants.
            int firstFilter = offset + Column.PrimaryKey + 1;
            if (row.Length > firstFilter)
            {
                for (int i = firstFilter; i < row.Length; i++)
                {
                    var val = row[i];
                    filterArguments.Add(new ConstOperand(val == null ? null : val));
                }
            }

            if (filterCond.Count > 0)
            {
                // The argument list is the criteria followed by the constants, so the condition
                // sits at position 0.
                var filterArgs = new LexemList(filterArguments);
                filterArgs.Insert(0, filterCond);
                _filter = new Method(filterArgs);
            }

            IsParameter = isParameter;
            IsRequired = isRequired;
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Null when there was no condition at all, and IsSluchClassified then accepts every case.
        /// </summary>
        private readonly ILexem _filter;
        public readonly int Order;

        public readonly ILexem ValueLexem;
        public readonly ILexem LateValueLexem;
        public readonly string FieldName;
        public readonly PathsCollection RequiredAttributes;
        public readonly PathsCollection LateValueAttributes;

        public readonly KernelId ObjectKey;

        public readonly bool IsParameter;
        public readonly bool IsRequired;
        public readonly bool LateValueCalculation;
        public readonly bool CalculateSectionsSum;
        #endregion

        #region Operations
        /// <summary>
        /// Проверяет соответствие "случая" классификационному условию (не учитывая "child"-условия).
        /// </summary>
        /// <param name="sluch">"Случай" для проверки.</param>
        /// <returns>true, если соответствует.</returns>
        public bool IsSluchClassified(SCHET_SLUCH sluch)
        {
            if (_filter == null)
            {
                return true;
            }

            // The filter is evaluated against the case itself with a null second argument, and it
            // must yield a bool or the cast throws.
            return (bool)_filter.Evaluate(sluch, null);
        }

        /// <summary>
        /// Создаёт экземпляр объекта-расчёта для шаблона.
        /// </summary>
        /// <typeparam name="T">Тип дочернего расчёта.</typeparam>
        /// <param name="year">Год расчёта.</param>
        /// <param name="month">Месяц расчёта.</param>
        /// <param name="factReference">Объект-факт для расчёта.</param>
        /// <returns>Экземпляр типа <see cref="SCHET_ITEM_FAKT"/> для расчёта с "факт" параметрами.</returns>
        public T CreateSchetItemFact<T>(int year, int month, BaseObject factReference, bool lateValueCalculation, GEst.Common.Apartment apartement)
             where T : SCHET_ITEM_FAKT, ISchetItemFact<T>, new()
        {
            // The new item comes from the type's CreateInstance in the given apartment, and the
            // fact reference it is linked to is obtained from that apartment by description and
            // primary key.
            var sif = new T().CreateInstance(apartement);

            sif.PeriodYear.Value = year;
            sif.PlanMonth.Value = month;
            // Month must be between 0 and 12, otherwise indexing the lookup table throws.
            sif.PlanQuarter.Value = _monthToQuarter[month];
            sif.LateValueCalculation.Value = lateValueCalculation;
            sif.SetFactReference(apartement.GetInstance(factReference.Description, factReference.PrimaryKey));
            sif.IsMek.Value = sif.ResolveIsMek(factReference);

            SetValue(sif, factReference); // for the case of no value lexem.

            return sif;
        }

        /// <summary>
        /// Non-parameter templates leave Value untouched; parameter templates evaluate ValueLexem
        /// against the fact object and convert the result to decimal, or store 1 when no value
        /// lexem is configured.
        /// </summary>
        public void SetValue(SCHET_ITEM_FAKT sif, BaseObject factReference)
        {
            if (!IsParameter)
            {
                return;
            }
            else
            {
                if (ValueLexem != null)
                {
                    object val = ValueLexem.Evaluate(factReference);
                    sif.Value.Value = Convert.ToDecimal(Lexem.AsValue(val));
                }
                else
                {
                    sif.Value.Value = 1M;
                }
            }
        }

        /// <summary>
        /// Runs only for parameter templates whose item was created with LateValueCalculation set;
        /// the late lexem reads the item itself, so the fields it uses must already be set, and its
        /// result replaces whatever SetValue stored. Without a late lexem the value becomes 1.
        /// </summary>
        public void LateSetValue(SCHET_ITEM_FAKT sif)
        {
            if (!IsParameter || !sif.LateValueCalculation.Value)
                return;

            if (LateValueLexem != null)
            {
                var val = LateValueLexem.Evaluate(sif);
                sif.Value.Value = Convert.ToDecimal(Lexem.AsValue(val));
            }
            else
            {
                sif.Value.Value = 1M;
            }
        }

        /// <summary>
        /// Returns eight paths in the order of the Column indices: six setting attributes through
        /// linkStep, then the object type ID and the key at pkStep; the constructor treats any
        /// values after these eight in a row as filter constants.
        /// </summary>
        public static PathsList GetRequestValues(Step pkStep, Step linkStep)
        {
            PathsList result;

            result = new PathsList
                {
                    new Path(linkStep, CLASSIFICATION_SETTING.siaCondition),
                    new Path(linkStep, CLASSIFICATION_SETTING.siaValueLexem),
                    new Path(linkStep, CLASSIFICATION_SETTING.siaLateValueLexem),
                    new Path(linkStep, CLASSIFICATION_SETTING.siaFieldName),
                    new Path(linkStep, CLASSIFICATION_SETTING.siaLateValueCalculation),
                    new Path(linkStep, CLASSIFICATION_SETTING.siaCalculateSectionsSum),
                    new Path(GEst.Common.BaseObject.SSObjectTypeID),
                    new Path(pkStep)
                };

            return result;
        }

        /// <summary>
        /// Indexed by month number with index 0 not a real month; for example month 5 gives quarter
        /// 2 and month 12 gives quarter 4.
        /// </summary>
        private static readonly int[] _monthToQuarter = { 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4 };

        #endregion

        #region Column
        /// <summary>
        /// Positions are relative to the offset passed to the constructor.
        /// </summary>
        private static class Column
        {
            public const int Condition = 0;
            public const int ValueLexem = 1;
            public const int LateValueLexem = 2;
            public const int FieldName = 3;
            public const int LateValueCalculation = 4;
            public const int CalculateSectionsSum = 5;
            public const int ObjectTypeID = 6;
            public const int PrimaryKey = 7;
        }

        #endregion
    }


}
