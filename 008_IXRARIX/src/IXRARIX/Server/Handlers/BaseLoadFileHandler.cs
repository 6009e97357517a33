/*
 * Loads uploaded CSV, DBF, XLS, XLSX or XML files into the database within a server transaction.
 * Prepare writes the contents held in the process data value "LoadFiles" to temporary files,
 * stores their descriptors on the ConverterParam and forces a transaction. Execute then completes
 * the parameters from that transaction and the current parser, picks a converter and starts it,
 * turning any failure into a client message. Finally it deletes the listed files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using GEst.Common;
using GEst.Common.UI;
using GEst.Parsing;
using GEst.Server.Processing;

using IXRARIX.Entities.PlanFact;

using RaldaVia.Exceptions;
using RaldaVia.Tools;

using IDbTransaction = System.Data.IDbTransaction;

namespace IXRARIX.Server.Handlers
{
    public class BaseLoadFileHandler: BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            // Each name here needs a matching branch in CreateConverter's process-name switch, or
            // Execute throws NotImplementedException for parameters of the base type.
            list.Add(new ProcessKey("ExecuteCSVLoad", null));
            list.Add(new ProcessKey("ExecuteDBFLoad", null));
            list.Add(new ProcessKey("ExecuteXLSLoad", null));
            list.Add(new ProcessKey("ExecuteXLSXLoad", null));
            list.Add(new ProcessKey("ExecuteXmlLoad", null));
            return list;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (!(process.Object is ConverterParam cp)) { return; }
            cp.FilePaths = CreateTempFiles(process.GetDataValue("LoadFiles") 
                as IEnumerable<(FileToSQLItem, byte[])>, cp);
            process.NeedTransaction = true; //Принудительно заставляем открыть транзакцию на данном обработчике
        }

        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (!(process.Object is ConverterParam cp)) { return; }
            process.Object = null;
            // This is the transaction opened because Prepare set NeedTransaction; its connection
            // also supplies the database name below.
            var transaction = ServerProcessor.GetTransaction(out CancellationToken _);
            cp.Transaction = transaction;
            cp.SqlDialect = Parser.Current.DialectName;
            // Names given by the caller are kept; only null or empty ones fall back to the
            // parser's default schema and the connection's current database.
            if (string.IsNullOrEmpty(cp.SQLSchemaName))
            {
                cp.SQLSchemaName = Parser.Current.DefaultSchemaName;
            }
            if (string.IsNullOrEmpty(cp.SQLDbName))
            {
                cp.SQLDbName = transaction.Connection.Database;
            }
            var converter = CreateConverter(process, cp);
            // The base CreateConverter never returns null; a null from an override ends the call
            // before the try, so no loading and no file cleanup take place.
            if (converter == null) { return; }
            
            try
            {
                converter.Start();
            }
            catch (Exception e)
            {
                // The client text carries only the message; the full exception text, stack trace
                // included, becomes the inner exception's message.
                throw new ClientInformationException("Ошибка загрузки данных в БД: " + e.Message, 
                    "Загрузка файлов", MessageBoxIcon.Error, 
                    new Exception(e.ToString()));
            }
            finally
            {
                if (process.GetDataValue("LoadFiles") 
                    is IEnumerable<(FileToSQLItem, byte[])> files)
                {
                    process.SetDataValue("LoadFiles", null);
                    foreach (var fileAndContent in files)
                    {
                        var (file, _) = fileAndContent;
                        if (System.IO.File.Exists(file.FilePath))
                        {
                            System.IO.File.Delete(file.FilePath!);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed parameters choose the converter directly, whatever the process name; for example,
        /// a CSVConverterParam under "ExecuteXmlLoad" still gets a CSVConverter. A base
        /// ConverterParam is wrapped into the type for the process name, and XLS and XLSX both use
        /// XLSConverterParam.
        /// </summary>
        protected virtual Converter CreateConverter(RaldaVia.Common.Process process, ConverterParam cp) =>
            cp switch {
                CSVConverterParam ccp => new CSVConverter(ccp),
                DBFConverterParam dbf => new DBFConverter(dbf),
                XMLConverterParam xml => new XMLConverter(xml),
                _ => process.Name switch {
                    "ExecuteCSVLoad" => new CSVConverter(new CSVConverterParam(cp)),
                    "ExecuteDBFLoad" => new DBFConverter(new DBFConverterParam(cp)),
                    "ExecuteXLSLoad" => new XLSConverter(new XLSConverterParam(cp)),
                    "ExecuteXLSXLoad" => new XLSXConverter(new XLSConverterParam(cp)),
                    "ExecuteXmlLoad" => new XMLConverter(new XMLConverterParam(cp)),
                    _ => throw new NotImplementedException($"Не реализовано определение типа {nameof(Converter)}" +
                                                           $"-а для процесса {process?.Name} по параметрам типа {cp?.GetType().Name}")
                }
            };

        /// <summary>
        /// Заполнить пути к временным файлам, содержимое которых будет загружаться в базу
        /// </summary>
        /// <param name="files">Файлы данных</param>
        /// <param name="cp">Обрабатываемые параметры</param>
        /// <returns>Пути к созданным файлам</returns>
        protected virtual IList<FileToSQLItem> CreateTempFiles(
            IEnumerable<(FileToSQLItem Descr, byte[] Content)> files, ConverterParam cp)
        {
            // With no uploaded files the existing FilePaths are returned unchanged.
            if (files == null) { return cp.FilePaths; }
            var ls = new List<FileToSQLItem>();
            foreach (var (file, content) in files)
            {
                // A descriptor that already names a path keeps it; otherwise a new temporary file
                // is created. Null or empty content writes nothing, leaving such a path as it was.
                file.FilePath ??= Path.GetTempFileName();
                if (content != null && content.Length > 0)
                {
                    System.IO.File.WriteAllBytes(file.FilePath, content);
                }
                ls.Add(file);
            }
            return ls;
        }
    }
}
