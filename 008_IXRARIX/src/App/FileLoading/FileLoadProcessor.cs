/*
 * Registers five file-load process names and runs a load in two steps that share the "LoadFiles"
 * parameter, a sequence of (SourceFileMapping, byte[]) pairs, and the LoadProcess held in
 * process.obj. PrepareLoadFiles writes each content array to a temporary path, stores the mappings
 * as the load process's Results and marks the process interrupted. ExecuteProcess opens a
 * transaction, fills in missing session, date and organisation values, and picks a converter by
 * the parameter object's type or by the process name. After the load it clears "LoadFiles" and
 * deletes every temporary file listed there, even when the load throws.
 */
using CommonApp;
using GlobalEntities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using IES.MIDETIX.DataLoad;
using RaldaVia.Executable;
using RaldaVia.Server;

namespace App.FileLoading
{
    /// <summary> Обработчик загрузки данных
    /// </summary>
	public class FileLoadProcessor : ProcessHandlerBase
	{
        /// <summary> Обработчик загрузки данных: получение списка процессов
        /// </summary>
        public override List<ProcessDescriptor> GetProcessNames()
        {
            // The base list is extended rather than replaced, so processes registered by the base
            // handler stay available.
            List<ProcessDescriptor> lstOut = base.GetProcessNames();

            // These names must match the cases in CreateConverter; the XLS and XLSX loads are
            // reachable only through their names, since no parameter type selects them.
            lstOut.Add(new ProcessDescriptor("ExecuteCSVLoad", null));
            lstOut.Add(new ProcessDescriptor("ExecuteDBFLoad", null));
            lstOut.Add(new ProcessDescriptor("ExecuteXLSLoad", null));
            lstOut.Add(new ProcessDescriptor("ExecuteXLSXLoad", null));
            lstOut.Add(new ProcessDescriptor("ExecuteXmlLoad", null));

            return lstOut;
        }

        /// <summary> Обработчик загрузки данных: подготовка файлов загрузки
        /// </summary>
        /// <param name="process"></param>
        /// <param name="output"></param>
        public override void PrepareLoadFiles(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // If process.obj is not a LoadProcess, nothing is prepared and the process is not
            // interrupted.
            var currentProcess = process.obj as LoadProcess;
            if (currentProcess != null)
            {
                // A missing or differently typed "LoadFiles" parameter gives null here, and
                // SaveFileContents then returns the existing Results unchanged.
                currentProcess.Results = SaveFileContents(process.GetParameter("LoadFiles") as IEnumerable<(SourceFileMapping, byte[])>, currentProcess);
                process.SetInterrupted(true);
            }
        }

        /// <summary> Обработчик загрузки данных: выполнение
        /// </summary>
        /// <param name="process"></param>
        /// <param name="output"></param>
        public override void ExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            var currentProcess = process.obj as LoadProcess;
            if (currentProcess != null)
            {
                process.Argument = null;
                CancellationToken ct = default;
                // The transaction is stored on the load process, and its connection is used below
                // to look up the organisation.
                IDbTransaction tran = SessionInfo.CreateTransaction(ref ct);
                currentProcess.Transaction = tran;
                currentProcess.SessionId = SessionInfo.Instance.Session;

                // The date and organisation are filled in only when the caller left them null, so
                // values supplied in advance win.
                if (currentProcess.CURRENT_DATE == null)
                {
                    currentProcess.CURRENT_DATE = SessionInfo.Instance.TerminatedDateTime;
                }
                if (currentProcess.CURRENT_MO_OID == null)
                {
                    currentProcess.CURRENT_MO_OID = MedCommon.GetTerritoryMedicalOrgOid(tran.Connection);
                }

                // Cleanup sits inside this check, so a null converter from an override means no
                // load and no temporary-file deletion.
                DataLoadConverter converter = CreateConverter(process, currentProcess);
                if (converter != null)
                {
                    try
                    {
                        converter.DataLoad();
                    }
                    finally
                    {
                        // Running in finally removes the temporary files even if DataLoad throws;
                        // the parameter is cleared before the deletes, so a later run cannot reuse
                        // the paths.
                        IEnumerable<(SourceFileMapping, byte[])> filesToLoad = process.GetParameter("LoadFiles") as IEnumerable<(SourceFileMapping, byte[])>;
                        if (filesToLoad != null)
                        {
                            process.SetParameter("LoadFiles", null);

                            foreach (var (file, _) in filesToLoad)
                            {
                                // удаляем временные файлы
                                if (!string.IsNullOrEmpty(file.TemporaryPath))
                                    System.IO.File.Delete(file.TemporaryPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary> Обработчик загрузки данных: создание конвертера
        /// </summary>
        protected virtual DataLoadConverter CreateConverter(RaldaVia.Common.Process process, LoadProcess parameters)
        {
            // The parameter object is checked first: if it already is an ImportRequest, DBLoadPar
            // or XMLParameters, it is used directly. Otherwise it is wrapped according to the
            // process name, e.g. "ExecuteXLSXLoad" gives DataLoadConverterXLSX(new
            // ProcessImportArgument(parameters)).
            object source = parameters;
            if (source is ImportRequest importRequest)
                return new DataLoadConverterCSV(importRequest);
            if (source is DBLoadPar dbParameters)
                return new DataLoadConverterDBF(dbParameters);
            if (source is XMLParameters xmlParameters)
                return new DataLoadConverterXML(xmlParameters);

            switch (process.Name)
            {
                case "ExecuteCSVLoad":
                    return new DataLoadConverterCSV(new ImportRequest(parameters));
                case "ExecuteDBFLoad":
                    return new DataLoadConverterDBF(new DBLoadPar(parameters));
                case "ExecuteXLSLoad":
                    return new DataLoadConverterXLS(new ProcessImportArgument(parameters));
                case "ExecuteXLSXLoad":
                    return new DataLoadConverterXLSX(new ProcessImportArgument(parameters));
                case "ExecuteXmlLoad":
                    return new DataLoadConverterXML(new XMLParameters(parameters));
            }

            // Any other process name with a plain parameter object ends here with an exception.
            throw new NotImplementedException(
                $"Не реализовано определение типа Converter-а для процесса {process?.GetProcessType()} по параметрам типа {parameters?.GetType()?.Name}");
        }

        /// <summary> Обработчик загрузки данных: запись содержимого файлов во временные файлы
        /// </summary>
        protected virtual IList<SourceFileMapping> SaveFileContents(
            IEnumerable<(SourceFileMapping file, byte[] binaryContent)> filesToFill,
            LoadProcess currentProcess)
        {
            // With no files, the previous Results are returned, so preparing twice without files
            // leaves them as they were.
            if (filesToFill == null) return currentProcess.Results;

            var tempFiles = new List<SourceFileMapping>();
            // запись бинарного содержимого в файл     
            foreach (var (file, binaryContent) in filesToFill)
            {
                // An existing path is kept; otherwise a generated unique string is stored on the
                // mapping and used as the path.
                var temporaryPath = file.TemporaryPath ?? (file.TemporaryPath = StringHelper.GenerateUniqueString());

                // Null or empty content writes no file, but the mapping is still returned with its
                // path.
                if (binaryContent != null && binaryContent.Length > 0) 
                    FileSystemHelper.WriteFileContentToTemporaryPath(temporaryPath, binaryContent);

                tempFiles.Add(file);
            }
            // The list holds every input mapping in input order and replaces the previous Results.
            return tempFiles;
        }
    }

}
