/*
 * Asks the database for the overall date range covered by fact calculation items. The constructor
 * gathers the descriptions of every SCHET_ITEM_FAKT type, and TryGetCalculationDates builds a
 * minimum-of-start and maximum-of-end query over the given path, runs it through the supplied
 * QueryValue and reads the first result row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using RaldaVia.Common;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    internal class DatesQueryGenerator : ScriptsGenerator
    {
        #region Constructors
        public DatesQueryGenerator(QueryValue qv, Path schetItemFactPath)
        {
            _mainQv = qv;
            // A null path is replaced by an empty one, so the date paths are joined onto nothing.
            _schetItemFactPath = schetItemFactPath ?? new Path();
            _itemFactDescriptions = SCHET_ITEM_FAKT.CollectItemFactDescriptions();
        }
        #endregion

        #region ScriptsGenerator impl

        public override IEnumerable<IDbDataParameter> GetSqlParameters() => null;

        #endregion

        #region Parameters
        private readonly QueryValue _mainQv;
        private readonly Path _schetItemFactPath;
        private readonly List<IObjectDescription> _itemFactDescriptions;

        #endregion

        #region Operations

        public bool TryGetCalculationDates(out DateTime? from, out DateTime? to)
        {
            // Overwrites the isolation level and the Value of the supplied QueryValue, replacing
            // whatever was set on it before.
            _mainQv.IsolationLevel = IsolationLevel.Snapshot;
            Lexem dateFroms = null;
            Lexem dateTos = null;
            foreach (var bd in _itemFactDescriptions)
            {
                Path dateFrom = new Path(_schetItemFactPath, ((ISchetItemFact)bd.TypicalObject()).DateFromPath);
                // Per-type date paths are nested into IsNull lexems in description order; for
                // types A, B and C the start value is IsNull(IsNull(A, B), C).
                dateFroms = (dateFroms != null) ? new IsNull(dateFroms, dateFrom) : dateFrom;
                Path dateTo = new Path(_schetItemFactPath, ((ISchetItemFact)bd.TypicalObject()).DateToPath);
                dateTos = (dateTos != null) ? new IsNull(dateTos, dateTo) : dateTo;
            }
            LexemList qvValue = new LexemList()
            {
                new Minimum(dateFroms),
                new Maximum(dateTos)
            };
            _mainQv.Value = qvValue;
            var res = _mainQv.Run();
            // No row gives false with both dates null; a returned row can still carry nulls,
            // because the cells are read with as.
            if (res.Count == 0)
            {
                from = null;
                to = null;
                return false;
            }
            from = res[0, 0] as DateTime?;
            to = res[0, 1] as DateTime?;
            return true;
        }

        #endregion
    }
}
