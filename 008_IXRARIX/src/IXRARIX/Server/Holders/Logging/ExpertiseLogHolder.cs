/*
 * Routes process logging to per-category daily log files. RegisterCategory maps process names to
 * categories. OnStart then creates a folder beside the executing assembly and a file logger
 * provider for each distinct category, so categories registered after start get no provider until
 * the next start. GetContext builds a log context of the requested type, handing it the category's
 * provider only while the holder is running.
 */
using CoreWCF.Logging;

using GEst.Common;

using Microsoft.Extensions.Logging;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using RaldaVia.Common;

namespace IXRARIX.Server.Holders.Logging
{
    /// <summary>
    /// Холдер логирования экспертизы
    /// </summary>
    internal class ExpertiseLogHolder : HolderBase
    {
        /// <summary>
        /// Ключ холдера
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "ExpertiseLogHolder");

        /// <summary>
        /// Сопоставим имена процессов к категориям для создания нужных провайдеров 
        /// </summary>
        private ConcurrentDictionary<string, string> _processToCategoryMap = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Провайдеры для создания логгеров для каждой категории
        /// </summary>
        private Dictionary<string, ILoggerProvider> _providers = new Dictionary<string, ILoggerProvider>();

        /// <summary>
        /// Конструктор холдера логирования экспертизы
        /// </summary>
        public ExpertiseLogHolder()
        {
            Description = "Холдер логирования экспертизы";
        }

        /// <summary>
        /// Старт холдера
        /// </summary>
        /// <param name="data">Словарь данных</param>
        protected override void OnStart(Dictionary<string, object> data)
        {
            var path = Assembly.GetExecutingAssembly().Location;
            foreach (var logName in _processToCategoryMap.Values.Distinct())
            {
                var directoryPath = Path.Combine(Path.GetDirectoryName(path), logName);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // The same level applies to every category; a missing or unparsable value falls
                // back to Information. It is matched case-sensitively against LogLevel names or
                // accepted as a number.
                var levelStr = GetParameterValue("LogLevel");
                if (string.IsNullOrEmpty(levelStr) || !Enum.TryParse(levelStr, out LogLevel logLevel))
                {
                    logLevel = LogLevel.Information;
                }

                // The name holds the day-month-year at start, so a holder running past midnight
                // keeps writing to the same file.
                var logFile = Path.Combine(directoryPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now));
                // Add throws for a category that already has a provider; OnStop resets the
                // dictionary, so a restart begins empty.
                _providers.Add(logName, new FileLoggerProvider(logLevel, logFile, false));
            }
            base.OnStart(data);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The dictionary is swapped for an empty one before disposing, so GetContext stops
            // finding providers that are being disposed.
            var current = _providers.Values.ToList();
            _providers = new Dictionary<string, ILoggerProvider>();
            foreach (var provider in current)
            {
                provider.Dispose();
            }
        }

        /// <summary>
        /// Сопоставить ключи процессов с категориями логгера
        /// </summary>
        /// <param name="keys">Ключи процессов</param>
        /// <param name="category">Категория логгера</param>
        public void RegisterCategory(List<ProcessKey> keys, string category)
        {
            foreach (var key in keys)
            {
                // TryAdd keeps the first category registered for a process name and ignores later
                // ones.
                _processToCategoryMap.TryAdd(key.ProcessName, category);
            }
        }

        /// <summary>
        /// Получить контекст логгирования для текущего процесса
        /// </summary>
        public T GetContext<T>(Process process, LogObject logObject) where T : ObjectLogContext
        {
            // An unregistered process gets no provider and an empty category. A registered one
            // gets its category but no provider while the holder is not running or has none for
            // it; otherwise it also gets the provider. Without a provider the context writes
            // nothing unless the process already carries a logger.
            if (!_processToCategoryMap.TryGetValue(process.Name, out var value))
            {
                return GetGenericInstance<T>(process, logObject, null, string.Empty);
            }
            if (CI.State != GEst.ExecutionState.Running || !_providers.TryGetValue(value, out var logProvider))
            {
                return GetGenericInstance<T>(process, logObject, null, value);
            }
            return GetGenericInstance<T>(process, logObject, logProvider, value);
        }

        private T GetGenericInstance<T>(Process process, LogObject logObject, ILoggerProvider provider, string category)
        {
            // T needs a public constructor taking process, log object, provider and category in
            // that order, or CreateInstance throws.
            return (T)Activator.CreateInstance(typeof(T), process, logObject, provider, category);
        }
    }
}
