/*
 * Registers five file-load operations (CSV, DBF, XLS, XLSX, XML) and runs them in two steps that
 * share the process's LoadContext parameters and its "LoadFiles" free object. PrepareLoadFiles
 * writes each uploaded file's bytes to disk and stores the resulting entries in the context.
 * Execute then opens a transaction and fills in the user, session and database name. It picks a
 * converter from the parameter type or the logged method name, runs it, and finally deletes the
 * files listed in "LoadFiles".
 */
namespace DataLoading {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Threading;
    using RaldaVia.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Tools;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using FOMS_algorithms.Extensions;
    using FOMS_algorithms.Entities;
    using FOMS_commons.WorkFlow.Processes.Parameters;
    using FOMS_commons.WorkFlow.Processors.Providers.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.ObjectGraphProcessing.NHapiProcessing;
    using FOMS_commons.WorkFlow.Processors.Parsing.ObjectGraphProcessing.HL7Parsing;
    using FOMS_commons.WorkFlow.Processors.Parsing.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing.Inner;
    using FOMS_commons.WorkFlow.Processors.Saving.ObjectGraphProcessing;
    using FOMS_commons.WorkFlow.Processors.Saving.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions.CryptoExtensions;
    using IXRARIX.Server.WorkFlow.Parameters;
    using RaldaVia.Entities.Helpers;
    using ProcessDescriptor = a233b5a15bf34d4f85cd8e4f285b014f.ProcessDescriptor;
    using LoadContext = __na5ae79e896216d310602fbb8.LoadContext;
    using FileEntry = __n439c3ce5edff39aea1bacb35.FileEntry;
    using ProcessConverter = __n0bfbf7ec451eebd6a0802f8a.ProcessConverter;
    
    /// <summary>
    /// Класс загрузки данных сущности
    /// </summary>
    public class DataLoadProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Получить массив поддерживаемых операций
        /// </summary>
        public override List<ProcessDescriptor> GetProcessList()
        {
            // Base operations are kept and the five load names are appended after them.
            List<ProcessDescriptor> methodsArray = base.GetProcessList();
            methodsArray.Add(new ProcessDescriptor("ExecuteCSVLoad"));
            methodsArray.Add(new ProcessDescriptor("ExecuteDBFLoad"));
            methodsArray.Add(new ProcessDescriptor("ExecuteXLSLoad"));
            methodsArray.Add(new ProcessDescriptor("ExecuteXLSXLoad"));
            methodsArray.Add(new ProcessDescriptor("ExecuteXmlLoad"));
            return methodsArray;
        }
        
        /// <summary>
        /// Выполнение процесса (обработка завершена вызовом метода ProcessFinish)
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результаты</param>
        public override void PrepareLoadFiles(Process sender, ProcessOutput e)
        {
            LoadContext parameters = sender.GetParametersAsInterface() as LoadContext;
            // Parameters that are not a LoadContext leave this step without calling ProcessFinish.
            if ((parameters != null))
            {
                // If the "LoadFiles" free object is missing or is not a sequence of (entry, bytes)
                // tuples, the cast yields null and SaveLoadFiles returns the LoadFiles already in
                // the context, so the step still finishes successfully.
                parameters.LoadFiles = this.SaveLoadFiles(sender.GetFreeObject("LoadFiles") as IEnumerable<(FileEntry FileBasic, byte[] FileContent)>, parameters);
                sender.ProcessFinish(true);
            }
        }
        
        /// <summary>
        /// Происходит при выполнении определённого шага процесса
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результат выполнения шага</param>
        public override void Execute(Process sender, ProcessOutput e)
        {
            LoadContext parameters = sender.GetParametersAsInterface() as LoadContext;
            // A default token can never be cancelled, so the transaction below is started without
            // a way to cancel it.
            CancellationToken cancellationToken = default;
            if ((parameters != null))
            {
                //Установить имя метода для записи в журнал
                sender.SetProcessLogMethodName(null);
                // The transaction is stored on the parameters, which are passed to the converter
                // created below. Its connection's database also fills a missing DatabaseName.
                IDbTransaction transaction = ConnectionsFactory.BeginTransaction(cancellationToken);
                parameters.Transaction = transaction;
                parameters.User = Authentication.GetUser(FOMS_commons.WorkFlow.Processors.IoC.Container);
                // Session and DatabaseName are filled only when empty, so values supplied by the
                // caller are kept; User is always overwritten.
                if (string.IsNullOrEmpty(parameters.Session))
                {
                    parameters.Session = Authentication.GetSession(FOMS_commons.WorkFlow.Processors.IoC.Container);
                }
                if (string.IsNullOrEmpty(parameters.DatabaseName))
                {
                    parameters.DatabaseName = transaction.Connection.Database;
                }
                ProcessConverter converter = this.CreateConverter(sender, parameters);
                // When CreateConverter returns null, nothing runs and no files are deleted.
                if ((converter != null))
                {
                    try
                    {
                        converter.Convert();
                    }
                    finally
                    {
                        // This cleanup runs even when Convert throws. The free object is cleared
                        // before the loop, so a later pass over the same process finds nothing to
                        // delete. Entries without a file name are skipped.
                        IEnumerable<(FileEntry FileBasic, byte[] FileContent)> loadFiles = (sender.GetFreeObject("LoadFiles") as IEnumerable<(FileEntry, byte[])>);
                        if ((loadFiles != null))
                        {
                            sender.SetFreeObject("LoadFiles", null);
                            foreach ((FileEntry FileBasic, byte[] FileContent) loadFile in loadFiles)
                            {
                                FileEntry fileBasic = loadFile.FileBasic;
                                if (!string.IsNullOrEmpty(fileBasic.FileNameWithExt))
                                {
                                    // File.Delete does not throw when the file itself is already
                                    // gone, so a file removed earlier does no harm here.
                                    System.IO.File.Delete(fileBasic.FileNameWithExt);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Chooses the converter in two passes. Parameters already typed as CSV, DBF or XML
        /// parameters get their converter directly. Otherwise the logged method name is matched
        /// case-insensitively as a substring, and the generic parameters are wrapped in a new typed
        /// parameter object. XLS and XLSX are reachable only by name and share ExcelLoadParameters.
        /// Example: plain parameters with method name "ExecuteXLSXLoad" fail the CSV, DBF and XLS
        /// checks ("ExecuteXLSLoad" is not contained in it) and get an XlsxUploadConverter.
        /// </summary>
        protected virtual ProcessConverter CreateConverter(RaldaVia.Common.Process process, LoadContext parameters)
        {
            f93882959588466c9dbecfdd623c3654.ExecuteCSVLoadParameters executeCSVLoadParameters = (parameters as f93882959588466c9dbecfdd623c3654.ExecuteCSVLoadParameters);
            if ((executeCSVLoadParameters != null))
            {
                return new __ndd0514553544d483f5bdb495.CSVUploadConverter(executeCSVLoadParameters);
            }
            cf59721f24564ad9bfb80d0b54cb0753.ExecuteDBFLoadParameters executeDBFLoadParameters = (parameters as cf59721f24564ad9bfb80d0b54cb0753.ExecuteDBFLoadParameters);
            if ((executeDBFLoadParameters != null))
            {
                return new __n791645b9d366340d7429cfe3.DBFUploadConverter(executeDBFLoadParameters);
            }
            __n625ef245f19d6907b06b6af6.XmlLoadParameters xmlLoadParameters = (parameters as __n625ef245f19d6907b06b6af6.XmlLoadParameters);
            if ((xmlLoadParameters != null))
            {
                return new d526add127c640fa96327194da2150f2.XmlUploadConverter(xmlLoadParameters);
            }
            string methodName = process.GetProcessLogMethodName();
            if (methodName.ContainsIgnoreCase("ExecuteCSVLoad"))
            {
                return new __ndd0514553544d483f5bdb495.CSVUploadConverter(new f93882959588466c9dbecfdd623c3654.ExecuteCSVLoadParameters(parameters));
            }
            if (methodName.ContainsIgnoreCase("ExecuteDBFLoad"))
            {
                return new __n791645b9d366340d7429cfe3.DBFUploadConverter(new cf59721f24564ad9bfb80d0b54cb0753.ExecuteDBFLoadParameters(parameters));
            }
            if (methodName.ContainsIgnoreCase("ExecuteXLSLoad"))
            {
                return new __n4bd7d86118c57f718952b630.XlsUploadConverter(new bd47ca51998d46dcb2655807438bf994.ExcelLoadParameters(parameters));
            }
            if (methodName.ContainsIgnoreCase("ExecuteXLSXLoad"))
            {
                return new eb678308b07a46c0bd49a26cbd14862e.XlsxUploadConverter(new bd47ca51998d46dcb2655807438bf994.ExcelLoadParameters(parameters));
            }
            if (methodName.ContainsIgnoreCase("ExecuteXmlLoad"))
            {
                return new d526add127c640fa96327194da2150f2.XmlUploadConverter(new __n625ef245f19d6907b06b6af6.XmlLoadParameters(parameters));
            }
            // No match throws NotImplementedException, naming the process and the short type name
            // of the parameters.
            string message = "Не реализовано определение типа Converter-а для процесса "
                        + ((process != null) ? process.GetProcessFullName() : null)
                        + " по параметрам типа "
                        + parameters?.GetType()?.GetShortTypeName();
            throw new NotImplementedException(message);
        }
        
        /// <summary>
        /// Returns the entries to store in LoadFiles. A null sequence returns the current LoadFiles
        /// unchanged. Otherwise a new list holds every entry in input order, whether or not it had
        /// content.
        /// </summary>
        protected virtual IList<FileEntry> SaveLoadFiles(IEnumerable<(FileEntry FileBasic, byte[] FileContent)> loadFiles, LoadContext parameters)
        {
            if ((loadFiles == null))
            {
                return parameters.LoadFiles;
            }
            List<FileEntry> returnFiles = new List<FileEntry>();
            foreach ((FileEntry FileBasic, byte[] FileContent) in loadFiles)
            {
                // An entry without a path gets one from Path.GetTempFileName, which creates an
                // empty temporary file. The path is assigned into the entry, so the entry added to
                // the returned list carries it.
                string fileName = (FileBasic.FileNameWithExt ?? (FileBasic.FileNameWithExt = System.IO.Path.GetTempFileName()));
                // Null or empty content writes nothing, so a temp-named file stays empty and an
                // existing file at a given path is left as it is. Non-empty content overwrites any
                // file at that path.
                if (((FileContent != null) && (FileContent.Length > 0)))
                {
                    System.IO.File.WriteAllBytes(fileName, FileContent);
                }
                returnFiles.Add(FileBasic);
            }
            return returnFiles;
        }
    }
}
