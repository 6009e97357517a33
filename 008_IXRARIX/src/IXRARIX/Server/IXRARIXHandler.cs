using System;

namespace IXRARIX.Server
{
    /// <summary>
    /// Текст ошибки для журнала.
    /// </summary>
    public static class IXRARIXHandler
    {
        /// <summary>
        /// The message of the exception followed by those of its inner exceptions.
        /// </summary>
        public static string MessageWithInner(Exception e)
        {
            string message = e.Message;
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                message += " " + inner.Message;
            return message;
        }
    }
}
