/*
 * Runs the exchange for a single message pack. ExchangeWithFoms builds the outgoing file with the
 * "FOMS_HL7_Process" script and writes it to the export folder. It then polls the import folder
 * for two reply files in turn, ".uprak1" and then ".uprak2", and feeds each one found to
 * FOMSUprakReader. Pack and IsCompleted are guarded by a ReaderWriterLock because the holder reads
 * them from its own calls. A reply that does not arrive in time sets IsCompleted, which RemovePack
 * uses to register a fresh thread. TryDispatch and WaitAndRelease both end by asking the holder to
 * remove this pack, and removal also stops this thread.
 */
using System;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using RaldaVia.Tools;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FomsPackThreads
{
    public class FomsMessagePackThread : PoolThreadBase
    {
        /// <summary>
        /// Serves both as the lock wait for Pack and IsCompleted and as the dispatch timeout that
        /// TryDispatch returns.
        /// </summary>
        private static readonly TimeSpan FMPP_TIMEOUT = TimeSpan.FromSeconds(30);

        private readonly ReaderWriterLock fmppLock;
        private FOMS_MESSAGE_PACK fmp;
        /// <summary>
        /// Backs IsCompleted; ExchangeWithFoms sets it when a reply file is not found in time.
        /// </summary>
        private bool isCheckFinish;
        /// <summary>
        /// Filled from the constructor's isWithoutWaitTime. When it is true, WaitFOMSReturnTicket
        /// keeps polling past timeWaitInSec until RunFl turns false.
        /// </summary>
        private bool isWaitRequest;

        public FomsMessagePackThread(string threadName, FOMS_MESSAGE_PACK fmp, COMPANY_SETTINGS cs, bool isWithoutWaitTime) : base(threadName)
        {
            fmppLock = new ReaderWriterLock();
            Pack = fmp;
            CompanySettings = cs;
            isWaitRequest = isWithoutWaitTime;
        }

        /// <summary>
        /// Настройки компании.
        /// </summary>
        public COMPANY_SETTINGS CompanySettings { get; private set; }

        #region PUBLIC BLOCK
        /// <summary>
        /// Признак необходимости проведения окончательной обработки.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                // AcquireReaderLock throws ApplicationException if the lock is not granted within
                // 30 seconds.
                fmppLock.AcquireReaderLock(FMPP_TIMEOUT);
                try
                {
                    return isCheckFinish;
                }
                finally
                {
                    fmppLock.ReleaseReaderLock();
                }
            }
            set
            {
                // A write takes a reader lock and upgrades it. The downgrade and release in the
                // finally blocks return the lock to its earlier state even if the write throws.
                fmppLock.AcquireReaderLock(FMPP_TIMEOUT);
                try
                {
                    LockCookie lc = fmppLock.UpgradeToWriterLock(FMPP_TIMEOUT);
                    try
                    {
                        isCheckFinish = value;
                    }
                    finally
                    {
                        fmppLock.DowngradeFromWriterLock(ref lc);
                    }
                }
                finally
                {
                    fmppLock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Пакет ЦС, тикеты по которому формируются.
        /// </summary>
        public FOMS_MESSAGE_PACK Pack
        {
            get
            {
                fmppLock.AcquireReaderLock(FMPP_TIMEOUT);
                try
                {
                    return fmp;
                }
                finally
                {
                    fmppLock.ReleaseReaderLock();
                }
            }
            set
            {
                fmppLock.AcquireReaderLock(FMPP_TIMEOUT);
                try
                {
                    LockCookie lc = fmppLock.UpgradeToWriterLock(FMPP_TIMEOUT);
                    try
                    {
                        fmp = value;
                    }
                    finally
                    {
                        fmppLock.DowngradeFromWriterLock(ref lc);
                    }
                }
                finally
                {
                    fmppLock.ReleaseReaderLock();
                }
            }
        }
        #endregion

        #region PROTECTED BLOCK
        protected override bool TryDispatch(out TimeSpan timeOut)
        {
            // Set before the try, so the out value is assigned on every path, including after an
            // exception.
            timeOut = FMPP_TIMEOUT;
            try
            {
                PluginEventHandleProvider.PreThreadWork(this);

                // When the plugin reports work, the holder removes this pack and stops this
                // thread, and starts a new thread there if IsCompleted is set.
                if (PluginEventHandleProvider.IsWork(this))
                {
                    FomsHl7.FomsMessagePackHolder.Instance.RemovePack(Pack);
                }

                // The method returns false on every path: after the check, after a skipped check,
                // or after a logged exception.
                return false;
            }
            catch (Exception e)
            {
                // Exceptions are logged here and not rethrown.
                Log.WriteErrorLog(LogEx.BuildTextValue(e), "FomsMessagePackHolder", LogLevel.Error);
            }

            return false;
        }
        #endregion

        #region PUBLIC BLOCK
        /// <summary>
        /// Отправка в ФФОМС.
        /// </summary>
        public void ExchangeWithFoms()
        {
            // Reset in the outer finally, so the flag is turned off on every exit, including the
            // early return and exceptions.
            TuneDataJI.SetLogDBNull(true);
            try
            {
                // With no pack or no settings, the method does nothing; with either folder unset,
                // it only logs.
                if (Pack != null && CompanySettings != null)
                {
                    if (!String.IsNullOrEmpty(CompanySettings.GetExPath()) && !String.IsNullOrEmpty(CompanySettings.GetImPath()))
                    {
                        //Выполняем общий скрипт VCS 
                        Process process = null;
                        ProcessOutput po = null;
                        try
                        {
                            process = new Process("FOMS_HL7_Process", Pack);
                            po = ProcessRunner.Exec(process);
                        }
                        catch (Exception e)
                        {
                            // Wraps any failure of creating or running the script, so the caller
                            // sees which step failed.
                            throw new Exception("Ошибка при создании пакета ФФОМС", e);
                        }
                        
                        // The script's result for this process becomes the text of the outgoing
                        // file.
                        string uprmesFileAllPath = po.Get(process) as string;

                        //Строим имя файла ответа
                        string packFileName = Path.GetFileNameWithoutExtension(In<string>.Do(Pack.GetFileName()));
                        List<string> uprakFileName = new List<string>();
                        List<string> uprakFileNamef = new List<string>();
                        // When no retry count is set, or the count is zero, replies are expected
                        // directly in the import folder.
                        if (CompanySettings.GetCountAttempt() == null || In<int>.Do(CompanySettings.GetCountAttempt()) == 0)
                        {
                            uprakFileName.Add(Path.Combine(In<string>.Do(CompanySettings.GetImPath()), Path.GetFileNameWithoutExtension(packFileName) + ".uprak1"));
                            uprakFileNamef.Add(Path.Combine(In<string>.Do(CompanySettings.GetImPath()), Path.GetFileNameWithoutExtension(packFileName) + ".uprak2"));
                        }
                        else
                        {
                            // Otherwise a reply may land in a dated subfolder ImPath\year\MM\dd
                            // for today, tomorrow or the day after, so three candidates are listed
                            // per reply. Month and day are zero-padded, so month 3 gives "03".
                            DateTime dt = DateTime.Now.Date;
                            string uprakFileAllPathDt = Path.Combine(In<string>.Do(CompanySettings.GetImPath()), dt.Year.ToString());
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Month.ToString("00"));
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Day.ToString("00"));
                            uprakFileName.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak1"));
                            uprakFileNamef.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak2"));

                            // Adding 24 hours moves to the next day; DateTime rolls the month and
                            // year over when needed.
                            dt = dt.Add(new TimeSpan(24, 0, 0));
                            uprakFileAllPathDt = Path.Combine(In<string>.Do(CompanySettings.GetImPath()), dt.Year.ToString());
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Month.ToString("00"));
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Day.ToString("00"));
                            uprakFileName.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak1"));
                            uprakFileNamef.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak2"));

                            dt = dt.Add(new TimeSpan(24, 0, 0));
                            uprakFileAllPathDt = Path.Combine(In<string>.Do(CompanySettings.GetImPath()), dt.Year.ToString());
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Month.ToString("00"));
                            uprakFileAllPathDt = Path.Combine(uprakFileAllPathDt, dt.Day.ToString("00"));
                            uprakFileName.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak1"));
                            uprakFileNamef.Add(Path.Combine(uprakFileAllPathDt, Path.GetFileNameWithoutExtension(packFileName) + ".uprak2"));
                        }

                        // The outgoing file goes to the export folder under the extensionless pack
                        // name, encoded in the Windows-1251 code page.
                        TuneDataJIIO.FileWrite(Path.Combine(In<string>.Do(CompanySettings.GetExPath()), packFileName), uprmesFileAllPath, Encoding.GetEncoding(1251));

                        //Ждем создания файла ответа в течение N секунд, проверяя каждую секунду, затем (после цикла ожидания) получаем тикет
                        FOMS.Utility.SetModifyDocumentTimeStamp(Pack.GetID(), DateTimeEx.GetMaxTimeStamp());
                        string fileContentUprak1 = String.Empty;
                        // Each wait lasts TimeWaitAnswer seconds, and the second reply is awaited
                        // only after the first has been found and read.
                        if (WaitFOMSReturnTicket(uprakFileName, In<int>.Do(CompanySettings.GetTimeWaitAnswer()), out fileContentUprak1))
                        {
                            FOMS_HL7.PersonTemplate.PersonErp pers = FOMS_HL7.XML.XmlStreamer.Deserialize<FOMS_HL7.PersonTemplate.PersonErp>(fileContentUprak1);

                            try
                            {
                                // The first reply is stored on the pack and read with the last
                                // flag true; the second reply below is read with false.
                                Pack.SetMessagePackUprak1File(pers.ConvertXmlToEntity("IES.MESSAGE_PACK_UPRAK1_FILE") as MESSAGE_PACK_UPRAK1_FILE);

                                FOMSUprakReader.ReadUprak(Pack, pers, CompanySettings, true);
                            
                                // For storages matched by IsALRITOStore, the processed reply file
                                // is deleted. A failed delete is only logged, so the reading still
                                // counts as done.
                                if (StorageHelper.IsALRITOStore(CompanySettings.GetStorage()))
                                {
                                    try
                                    {
                                        // The variable holds the path of the found file, as
                                        // returned by WaitFOMSReturnTicket, not its content.
                                        File.Delete(fileContentUprak1);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.WriteIIPErrorLog(String.Format("Ошибка при удалении файла ответа ЦС {0}: {1}", fileContentUprak1, LogEx.BuildTextValue(e)));
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Read and store failures are rethrown wrapped, which leaves the
                                // outer try, so the reset and CloseMessagePack below are not
                                // reached on this path.
                                throw new Exception("Ошибка при обработке uprak1", e);
                            }

                            string fileContentUprak2 = String.Empty;
                            if (WaitFOMSReturnTicket(uprakFileNamef, In<int>.Do(CompanySettings.GetTimeWaitAnswer()), out fileContentUprak2))
                            {
                                FOMS_HL7.PersonTemplate.PersonErp persf = FOMS_HL7.XML.XmlStreamer.Deserialize<FOMS_HL7.PersonTemplate.PersonErp>(fileContentUprak2);

                                try
                                {
                                    Pack.SetMessagePackUprak2File(persf.ConvertXmlToEntity("IES.MESSAGE_PACK_UPRAK2_FILE") as MESSAGE_PACK_UPRAK2_FILE);
                                    FOMSUprakReader.ReadUprak(Pack, persf, CompanySettings, false);
       
                                    if (StorageHelper.IsALRITOStore(CompanySettings.GetStorage()))
                                    {
                                        try
                                        {
                                            File.Delete(fileContentUprak2);
                                        }
                                        catch (Exception e)
                                        {
                                            Log.WriteIIPErrorLog(String.Format("Ошибка при удалении файла ответа ЦС {0}: {1}", fileContentUprak2, LogEx.BuildTextValue(e)));
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Ошибка при обработке uprak2", e);
                                }
                            }
                            else
                            {
                                // The first reply arrived but the second did not arrive in time;
                                // the flag lets the holder start a new thread for the pack when it
                                // removes this one.
                                IsCompleted = true;
                            }
                        }
                        else
                        {
                            // Neither reply arrived within the wait.
                            IsCompleted = true;
                        }

                        //Сбрасываем метка выгрузки
                        FOMSHelper.ResetFlagModifyDocumentTimeStamp(Pack);
                        //Завершаем работу пакета
                        FOMSManager.CloseMessagePack(this, Pack);
                        // Returning here skips the missing-folders log below.
                        return;
                    }
                    else
                    {
                        Log.WriteIIPErrorLog(String.Format("{0}: В настройках фонда не указаны директории отправки или получения пакетов.", LogEx.BuildTextValue(this)));
                    }
                }
            }
            finally
            {
                TuneDataJI.SetLogDBNull(false);
            }
        }

        /// <summary>
        /// Ожидание пакета подтверждения от ЦС.
        /// </summary>
        public FOMS_MESSAGE_PACK WaitAndRelease()
        {
            // Sleeps twice the answer timeout plus one second; for example, 30 seconds gives 61.
            TimeSpan ts = new TimeSpan(0, 0, In<int>.Do(CompanySettings.GetTimeWaitAnswer()) * 2 + 1);
            Sleep(ts);
            // Removal stops this thread and, if IsCompleted is set, registers a new one before the
            // result is fetched through FOMSStorageImporter.GetPartFMP.
            FomsHl7.FomsMessagePackHolder.Instance.RemovePack(Pack);

            return FOMSStorageImporter.GetPartFMP(this);
        }
        #endregion

        #region PRIVATE BLOCK
        /// <summary>
        /// Ожидаем появление пакета подтверждения от ЦС.
        /// </summary>
        /// <param name="fullFileNames">Полный путь к файлам пакета подтверждения (uprak1.xml или uprak2.xml).</param>
        /// <param name="timeWaitInSec">Количество секунд в течении которых ожидаем пакет.</param>
        /// <param name="findedFN">Найденный файл пакета подтверждения или "".</param>
        /// <returns>Признак того, что нашли пакет.</returns>
        private bool WaitFOMSReturnTicket(List<string> fullFileNames, int timeWaitInSec, out string findedFN)
        {
            int i = 0;
            // Each pass sleeps one second before looking. A limit of 5 lets i run from 0 to 5,
            // which gives six checks over about six seconds, and a limit of 0 still gives one
            // check. Once RunFl turns false, the loop exits and the method reports not found.
            while (RunFl && (i++ <= timeWaitInSec || isWaitRequest))
            {
                TuneDataJI.Sleep(new TimeSpan(0, 0, 1));
                // Candidates are tried in list order, so the earliest dated folder wins when
                // several files exist.
                foreach (var s in fullFileNames)
                {
                    if (File.Exists(s))
                    {
                        // A file that exists but cannot be opened for reading yet makes the open
                        // throw; the error is swallowed and polling goes on.
                        try
                        {
                            // The stream only proves that the file is readable; using closes it
                            // before the path is returned.
                            using (FileStream fs = File.OpenRead(s))
                            {
                                findedFN = s;
                                return true; //Нашли файл.
                            }
                        }
                        catch { }
                    }
                }
            }

            findedFN = String.Empty;
            return false;
        }
        #endregion
    }
}
