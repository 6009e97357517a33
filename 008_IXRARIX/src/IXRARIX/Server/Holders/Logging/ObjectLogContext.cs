/*
 * Prefixes every message with the logged object as "Name (Identifier) SearchInfo", for example
 * "Order (42) by number: started". SetSearchInfo changes the shared LogObject, so later messages
 * carry the new search text.
 */
using Microsoft.Extensions.Logging;

using RaldaVia.Common;

namespace IXRARIX.Server.Holders.Logging
{
    /// <summary>
    /// Контекст логирования объекта
    /// </summary>
    internal class ObjectLogContext : LogContext
    {
        private readonly LogObject LogObject;
         
        public ObjectLogContext(Process process, LogObject logObject, ILoggerProvider provider, string category) 
            : base(process, provider, category)
        {
            LogObject = logObject;
        }

        public void SetSearchInfo(string info)
        {
            LogObject.SearchInfo = info;
        }

        protected override string FormatLogMessage(string message)
        {
            return $"{LogObject}: {message}";
        }
    }
}
