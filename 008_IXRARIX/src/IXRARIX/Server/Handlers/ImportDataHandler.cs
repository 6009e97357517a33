using IXRARIX.Entities;
using GEst.Common;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.RequiredAttributeContexts;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;
using System;
using System.Collections.Generic;
using GEst.Parsing;
using RaldaVia.Entities;
using RaldaVia.Processes;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Базовый класс для импорта данных во вторую версию формата файлового сервера
    /// </summary>
    internal abstract class ImportDataHandler : BaseHandler
    {
        /// <summary>
        /// Процедура подготовки процесса. Необходимо переопределить для конкретной реализации процесса.
        /// </summary>
		/// <param name="process">процесс</param>
		/// <param name="processOutput">вывод процесса</param>
        /// <param name="lh">история загрузки</param>
        internal abstract bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh);

        /// <summary>
        /// Основная процедура подготовки процесса. Дополнительная функциональность предыдущего этажа наследования.
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="processOutput">вывод процесса</param>
        public sealed override void Prepare(Process process, ProcessOutput processOutput)
        {
            // The process object must be a PROCESS_IMPORT_OBJECT; the cast throws otherwise. A new
            // load history is created and saved before any import work starts.
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;
            pio.LoadHistory = GetLoadHistory(pio);
            var lh = pio.LoadHistory;
            try
            {
                // The subclass decides whether Execute must run: without this flag Execute does
                // nothing.
                bool needTransaction = this.ImportPrepare(process, processOutput, lh);
                if (needTransaction)
                {
                    process.NeedTransaction = true;
                    process.SetDataValue("ImportDataHandler_NeedTransaction", true);
                }
            }
            catch (Exception ex)
            {
                this.PrepareCatch(process, lh, ex);
                // Any failure in preparation is first written to the load history, then thrown
                // again wrapped with the process name.
                throw new Exception("Prepare_" + process.Name, ex);
            }
            finally
            {
                // The load history is saved whether preparation succeeded or failed, and is kept
                // in the process data for Execute.
                this.PrepareFinalize(process, lh);
                lh.Save();
                process.SetDataValue("ImportDataHandler_IES.LOAD_HISTORY", lh);
            }
        }

        /// <summary>
        /// Процедура обработки процесса. Необходимо переопределить для конкретной реализации процесса.
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="processOutput">вывод процесса</param>
        /// <param name="lh">история загрузки</param>
        internal virtual void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            throw new NotImplementedException("ImportDataHandler не реализован метод Execute у " + process.Name);
        }
        
        /// <summary>
        /// Основная процедура обработки процесса. Дополнительная функциональность предыдущего этажа наследования.
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="processOutput">вывод процесса</param>
        public sealed override void Execute(Process process, ProcessOutput processOutput)
        {
            var lh = (LOAD_HISTORY)process.GetDataValue("ImportDataHandler_IES.LOAD_HISTORY");
            // Execute works only when Prepare asked for a transaction; otherwise the load history
            // is left as Prepare saved it.
            if (process.GetDataValue("ImportDataHandler_NeedTransaction") is bool && (bool)process.GetDataValue("ImportDataHandler_NeedTransaction"))
            {
                try
                {
                    this.ImportExecute(process, processOutput, lh);
                }
                catch (Exception ex)
                {
                    this.ExecuteCatch(process, lh, ex);
                    throw new Exception("Execute_" + process.Name, ex);
                }
                finally
                {
                    this.ExecuteFinalize(process, lh);
                    // The load history is saved through a separate named connection, so the error
                    // record is written even if the main transaction rolls back.
                    using (Parser.GetConnectionContext("IsolatedSaveConnectionName"))
                    {
                        lh.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Создание объекта истории загрузки
        /// </summary>
        /// <param name="pio">параметры процесса загрузки</param>
        /// <returns></returns>
        internal IXRARIX.Entities.LOAD_HISTORY GetLoadHistory(PROCESS_IMPORT_OBJECT pio)
        {
            // The load history is saved right after initialization so it exists even if the
            // subclass fails at once.
            var result = this.CreateLoadHistory(pio, pio.Apartment);
            this.InitializeLoadHistory(result, pio);
            result.Save();
            return result;
        }
        #region  Методы которые можно/нужно переопределить

        /// <summary>
        /// Процедура формирования объекта с ответом
        /// </summary>
        internal virtual IXRARIX.Entities.QueueResult FillAnswer(IXRARIX.Entities.QueueResult answer, Dictionary<string, string> load_errors)
        {
            // Each error file is added under its own name; a duplicate name would make the
            // dictionary throw.
            if (load_errors != null && load_errors.Count > 0)
            {
                foreach (var item in load_errors.Keys)
                {
                    answer.Files.Add(item, new SingleResult(load_errors[item], IesConst.Encoding.Windows1251));
                }
            }

            return answer;
        }

        /// <summary>
        /// Получение истории загрузки
        /// </summary>
        /// <param name="pio">параметры процесса загрузки</param>
        /// <param name="apartment">эппартамент истории загрузки</param>
        internal virtual LOAD_HISTORY CreateLoadHistory(PROCESS_IMPORT_OBJECT pio, Apartment apartment = null)
	    {
            // Without an apartment given, the load history is created in a new one.
            apartment ??= new Apartment();
            return LOAD_HISTORY.GetInstance(true, apartment);

        }

        /// <summary>
        /// Инициализация объекта истории загрузки на основе параметров процесса
        /// </summary>
        /// <param name="loadHistory">объект истории загрузки</param>
        /// <param name="pio">параметры процесса загрузки</param>
        internal virtual void InitializeLoadHistory(LOAD_HISTORY loadHistory, PROCESS_IMPORT_OBJECT pio)
        {
            pio.LoadHistory = loadHistory;
            loadHistory.PackageDescr.Value = pio.Filename.Value;
            var currentDate = DateTime.Now;
            loadHistory.LoadStartDate.Value = currentDate.Date;
            loadHistory.LoadStartTime.Value = currentDate;
            loadHistory.LoadSource.Value = pio.LoadFrom.Value;
            loadHistory.FileLoadResult.Value = (int)LOAD_HISTORY.FileLoadResultS.NoErrors;
            loadHistory.ImportRecordName.Value = pio.ImportRecord.ProcessName.Value;
            loadHistory.SourceLoadHistory = pio.SourceLoadHistory;
            // The current user is recorded only for load source 0.
            if (pio.LoadFrom.Value == 0)
            {
                loadHistory.Users = LocalConfiguration.CurrentUser;
            }
            if (!pio.IntegrationQueueKey.IsNull)
            {
                loadHistory.IntegrationQueue = GetIntegrationQueue(pio)
                    ?.GetTheSame<INTEGRATION_QUEUE>(BaseObject.GetRequiredAttributes("IES.INTEGRATION_QUEUE", new LoadHistoryContext()));

                // The source file is kept in the history unless the integration queue says to keep
                // no file.
                if (loadHistory.IntegrationQueue == null || loadHistory.IntegrationQueue.SaveFileLocation.Value != (int)INTEGRATION_QUEUE.SaveFileLocationS.NoFile)
                    CreateLoadHistoryFile(pio, loadHistory);
            }
        }
        
        internal virtual INTEGRATION_QUEUE GetIntegrationQueue(PROCESS_IMPORT_OBJECT pio)
        {
            // Company settings are taken from the first holder value only.
            var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            INTEGRATION_QUEUE intQueue = null;
            if (!pio.IntegrationQueueKey.IsNull)
            {
                intQueue = companySettings.GetIQ(pio.IntegrationQueueKey.Value);
            }

            return intQueue;
        }

        /// <summary>
        /// Получение контента файла из pio. Отделено для виртуализации.
        /// </summary>
        /// <param name="pio"></param>
        /// <returns></returns>
        internal virtual byte[] GetContent(PROCESS_IMPORT_OBJECT pio)
        {
            List<System.Security.Cryptography.Pkcs.SignedCms> sign;
            var res = DataLoadUtils.ContentDetect(pio, out sign);
            return res;
        }
        #region Обработка ошибок

        /// <summary>
        /// Виртуальное получение обработчика для вывода статуса
        /// </summary>
        /// <param name="process">процесс</param>
        internal virtual Action<int, string> GetStatusSender(Process process)
        {
            return process.SetProcesStatus;
        }

        /// <summary>
        /// Внутренняя процедура обработки ошибки на этапе подготовки процесса.
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="ex">ошибка</param>
        internal virtual void PrepareCatch(Process process, LOAD_HISTORY lh, Exception ex)
        {
            lh.FileLoadResult.Value = (int)LOAD_HISTORY.FileLoadResultS.Error;
            lh.ErrorDescription.Value = ex.ToString();
        }
        
        /// <summary>
        /// Внутренняя процедура обработки ошибки на этапе обработки процесса.
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="ex">ошибка</param>
        internal virtual void ExecuteCatch(Process process, LOAD_HISTORY lh, Exception ex)
        {
            lh.FileLoadResult.Value = (int)LOAD_HISTORY.FileLoadResultS.Error;
            lh.ErrorDescription.Value = ex.ToString();
        }

        #endregion

        #region Загрузка остального

        /// <summary>
        /// Внутренняя процедура производит действия для завершения этапа подготовки процесса
        /// </summary>
        /// <param name="process">процесс</param>
        internal virtual void PrepareFinalize(Process process, LOAD_HISTORY lh)
        {
            lh.LoadEndDate.Value = DateTime.Now.Date;
            lh.LoadEndTime.Value = DateTime.Now;

        }

        /// <summary>
        /// Внутренняя процедура выполняет действия для завершения этапа обработки процесса
        /// </summary>
        /// <param name="process"></param>
        internal virtual void ExecuteFinalize(Process process, LOAD_HISTORY lh)
        {
            lh.LoadEndDate.Value = DateTime.Now.Date;
            lh.LoadEndTime.Value = DateTime.Now;
        }
        #endregion
        #endregion

        #region Методы, предназначенные для исполнения действий, но не для переопределения

        /// <summary>
        /// Создается запись FILE_LOAD_HISTORY.FILE_REQUESTS с записью файла-запроса.
        /// </summary>
        /// <param name="pio">параметры процесса загрузки</param>
        /// <param name="lh">история загрузки</param>
        protected static void CreateLoadHistoryFile(PROCESS_IMPORT_OBJECT pio, LOAD_HISTORY lh)
		{
			FILE_LOAD_HISTORY flh;
			// An existing file history is reused, so repeated calls add several file requests to
			// one record.
			if (lh.FileLoadHistory != null)
			{
				flh = lh.FileLoadHistory;
			}
			else
			{
				flh = FILE_LOAD_HISTORY.GetInstance(true, lh.Apartment);
				flh.LoadHistory = lh;
				lh.FileLoadHistory = flh;
			}
			var historyFile = (FILE_REQUEST)flh.FileRequests.AddNewChild();

			historyFile.Name.Value = pio.Filename.Value;
			historyFile.SetContent(pio.GetContent(false));

			if (lh.IntegrationQueue != null)
            {
                // Only these two queue settings choose where the file is kept; any other value
                // leaves the file's own default.
                switch (lh.IntegrationQueue.SaveFileLocation.Value)
                {
                    case (int)INTEGRATION_QUEUE.SaveFileLocationS.BothNoOMS:
                        historyFile.SaveFileLocation.Value = (int)FILE.SaveFileLocationS.ServerOnly;
                        break;
                        
                    case (int)INTEGRATION_QUEUE.SaveFileLocationS.OMSonly:
                        historyFile.SaveFileLocation.Value = (int)FILE.SaveFileLocationS.OMSOnly;
                        break;
                }
            }
        }

        #endregion
    }
}
