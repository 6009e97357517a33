/*
 * Defines two serializable ProcessException subclasses that tag a process failure as either an
 * import settings error or a file extraction error. Each takes the process and a message,
 * optionally an inner exception, and has a protected constructor for deserialization.
 */
using System;
using System.Runtime.Serialization;
using VCL = RaldaVia.Common;

namespace IXRARIX.Exceptions
{
    /// <summary>
    /// Ошибка параметров импорта данных.
    /// </summary>
    [Serializable]
    public class ImportSettingsException : VCL.ProcessException
    {
        public ImportSettingsException(VCL.Process process, string message)
            : base(process, message, null)
        {
            // Process is set again after the base constructor has already received it.
            Process = process;
        }
        public ImportSettingsException(VCL.Process process, string message, Exception innerException)
            : base(process, message, innerException)
        {
            Process = process;
        }
        protected ImportSettingsException(SerializationInfo info, StreamingContext context) :
            base(info, context){ }
    }
    /// <summary>
    /// Ошибка архивирования файлов.
    /// </summary>
    [Serializable]
    public class UnZipException : VCL.ProcessException
    {
        public UnZipException(VCL.Process process, string message)
            : base(process, message, null) { }
        public UnZipException(VCL.Process process, string message, Exception innerException)
            : base(process, message, innerException) { }
        protected UnZipException(SerializationInfo info, StreamingContext context) :
            base(info, context) { }
    }
}
