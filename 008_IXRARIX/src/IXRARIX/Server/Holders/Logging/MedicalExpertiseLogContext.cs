/*
 * Accumulates per-criterion run times and logs them at debug level. FillDictionaryTimespan adds
 * each duration to both a running total and an interim table. CurrentCriteriaTimeLogger logs the
 * interim table under the given label and replaces it with an empty one, while TotalTimeLogger
 * logs the totals without resetting them. For example, filling criterion A with 2 s twice and then
 * calling CurrentCriteriaTimeLogger logs A at 4 s; after a further fill of 1 s, the next interim
 * report shows 1 s and the total shows 5 s.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using RaldaVia.Common;

using Microsoft.Extensions.Logging;

namespace IXRARIX.Server.Holders.Logging
{
    /// <summary>
    /// Контекст логирования МЭК
    /// </summary>
    internal class MedicalExpertiseLogContext : ObjectLogContext
    {
        private ConcurrentDictionary<string, TimeSpan> _criteriaTimeLogger;
        private ConcurrentDictionary<string, TimeSpan> _totalCriteriaTime;

        public MedicalExpertiseLogContext(Process process, LogObject logObject, ILoggerProvider provider, string category)
            : base(process, logObject, provider, category)
        {
            _totalCriteriaTime = new ConcurrentDictionary<string, TimeSpan>();
            _criteriaTimeLogger = new ConcurrentDictionary<string, TimeSpan>();
        }

        public void CurrentCriteriaTimeLogger(string text)
        {
            foreach (var kvp in _criteriaTimeLogger)
            {
                LogDebug($"Для критерии {kvp.Key}, {text}: {kvp.Value}");
            }
            Interlocked.CompareExchange(ref _criteriaTimeLogger, new ConcurrentDictionary<string, TimeSpan>(), _criteriaTimeLogger);
        }

        public void TotalTimeLogger()
        {
            foreach (var kvp in _totalCriteriaTime)
            {
                LogDebug($"Для критерии {kvp.Key}, полное время работы: {kvp.Value}");
            }
        }

        public void FillDictionaryTimespan(Dictionary<string, TimeSpan> filledDict)
        {
            foreach (var kvp in filledDict)
            {
                _totalCriteriaTime.AddOrUpdate(kvp.Key, kvp.Value, (key, oldVal) => oldVal += kvp.Value);
                _criteriaTimeLogger.AddOrUpdate(kvp.Key, kvp.Value, (key, oldValue) => oldValue += kvp.Value);
            }
        }
    }
}
