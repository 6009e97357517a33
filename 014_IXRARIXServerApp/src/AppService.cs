/*
 * Logs an unhandled exception to the shared application log and appends a report to a file beside
 * the executable, with fallback logging if that fails. The handler is static, so it uses only the
 * shared Singleton helpers and none of the instance's state.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.IO;

namespace IXRARIX.ServerApp
{
    public partial class AppService : IHostedService
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Has the signature of an AppDomain.UnhandledException handler; every exception is caught,
        /// so a logging failure does not throw a second exception from inside the handler.
        /// </summary>
        public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Singleton.AppLog.LogMsg(Singleton.Converter.ExceptionToString(e), "unhandled", RaldaVia.Common.Logging.LogLevel.Debug);

                if (e.ExceptionObject != null)
                    Singleton.AppLog.LogMsg(Singleton.Converter.ExceptionToString(e.ExceptionObject), "unhandled", RaldaVia.Common.Logging.LogLevel.Debug);

                // Opened in append mode, so each report is added to unhandle.log after earlier
                // ones, and the using block closes the file even if a write throws.
                using (StreamWriter writer = new StreamWriter(Singleton.Path.CombinePath(Singleton.Path.GetExecutePath(), "unhandle.log"), true))
                {
                    writer.WriteLine(DateTime.Now.ToString());
                    writer.WriteLine("Exception stack trace: {0}", Singleton.Converter.ExceptionToString(e));
                    // A null ExceptionObject prints a placeholder instead of going through the
                    // converter.
                    writer.WriteLine("Exception object: {0}", e.ExceptionObject == null ? "<NULL>" : Singleton.Converter.ExceptionToString(e.ExceptionObject));
                    writer.WriteLine("IsTerminating: {0}", e.IsTerminating);
                    writer.WriteLine();
                }
            }
            catch (Exception ex)
            {
                // If logging or writing the file failed, this logs that failure and the raw event
                // arguments instead.
                try
                {

                    Singleton.AppLog.LogMsg(Singleton.Converter.ExceptionToString(ex), "unhandled", RaldaVia.Common.Logging.LogLevel.Debug);
                    Singleton.AppLog.LogMsg(Singleton.Converter.StrFormat("UnhandledException:{0}", e), "unhandled", RaldaVia.Common.Logging.LogLevel.Debug);
                }
                catch (Exception ex2)
                {
                    string strResult = Singleton.Str.StrConcat("Starter: ", Singleton.Converter.ExceptionToString(ex2));
                    // The length passed is the smaller of the message length and 32766, so a
                    // 40000-character message gives 32766 and a 100-character one gives 100.
                    var strActual = Singleton.Str.Substring(strResult, 0, Singleton.Str.len(strResult) > 32766 ? 32766 : Singleton.Str.len(strResult));
                    Singleton.AppLog.LogMsg(Singleton.Str.StrConcat("IES Server: ", strActual), "unhandled", RaldaVia.Common.Logging.LogLevel.Debug);
                }

            }
        }

    }
}
