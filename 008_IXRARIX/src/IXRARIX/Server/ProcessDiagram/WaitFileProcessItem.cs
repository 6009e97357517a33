/*
 * Waits for a file named in a scheduled object's JSON payload and, once found, replaces that
 * payload with JSON holding the found path. DoProcess reads the payload from SCHED_TIME.RAW_OBJECT
 * and builds candidate paths. It passes them to waitFile, which polls every second until one
 * candidate opens through GetMonopolyFileStream or the WaitMinutes limit passes. On timeout, the
 * ReloadFileFromCS and IgnoreErrorOnTimeout parameters decide whether the plan's reload flag is
 * set and whether an exception is thrown. The three parameter properties read the shared Params
 * dictionary under one lock.
 */
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using dotNetX;
using IXRARIX.Entities;
using IXRARIX.Server.ProcessDiagram;
using FOMS_commons.FileExchange;
using FOMS_commons.Misc;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary> Процесс проверки наличия файла с учетом его листинга в каталоге назначения по графику. Возможно указание конечного файла (при успешном выполнении) </summary>
    public class WaitFileProcessItem : ProcessItem
    {
        /// <summary>
        /// Registers the three parameters that the private properties below read, with defaults of
        /// -1 (wait without limit), no reload and ignore timeout.
        /// </summary>
        public WaitFileProcessItem(BaseProcessItem other) : base(other)
        {
            Dictionary<string, ProcessItemParameter> allParams = this.Params;
            allParams.TryAddToDictionary("WaitMinutes", new ProcessItemParameter()
            {
                Name = "WaitMinutes",
                Description = "Максимальное время ожидания файла в минутах",
                ValueType = typeof(int),
                Value = -1
            });
            allParams.TryAddToDictionary("ReloadFileFromCS", new ProcessItemParameter()
            {
                Name = "ReloadFileFromCS",
                Description = "Перезагрузка в ЦС после окончания времени ожидания",
                ValueType = typeof(bool),
                Value = false
            });
            allParams.TryAddToDictionary("IgnoreErrorOnTimeout", new ProcessItemParameter()
            {
                Name = "IgnoreErrorOnTimeout",
                Description = "Игнорировать ошибку при окончании времени ожидания",
                ValueType = typeof(bool),
                Value = true
            });
        }

        /// <summary>
        /// Starts from an empty base item, so the same three parameter defaults are registered.
        /// </summary>
        public WaitFileProcessItem(): this(new BaseProcessItem()) { }

        /// <summary>
        /// Shared by the three parameter getters, so their reads of Params are serialized.
        /// </summary>
        object lock_obj = new object();
        private int WaitMinutes
        {
            get
            {
                lock (lock_obj)
                {
                    // Unboxing requires the stored Value to be a boxed int; any other boxed type
                    // throws InvalidCastException.
                    return (int)this.Params["WaitMinutes"].Value;
                }
            }
        }
        private bool ReloadFileFromCS
        {
            get
            {
                lock (lock_obj)
                {
                    return (bool)this.Params["ReloadFileFromCS"].Value;
                }
            }
        }

        private bool IgnoreErrorOnTimeout
        {
            get
            {
                lock (lock_obj)
                {
                    return (bool)this.Params["IgnoreErrorOnTimeout"].Value;
                }
            }
        }
        /// <summary> Основной метод обработчика ожидания файла </summary>
        /// <param name="baseInfo"></param>
        /// <param name="basePo"></param>
        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)basePo;
            // With no payload there is nothing to wait for, so the item finishes without error.
            if (po.SCHED_TIME == null || string.IsNullOrWhiteSpace(po.SCHED_TIME.RAW_OBJECT))
                return;
            JavaScriptSerializer result = new JavaScriptSerializer();
            result.MaxJsonLength = Int32.MaxValue;
            Dictionary<string, object> script = result.Deserialize<Dictionary<string, object>>(po.SCHED_TIME.RAW_OBJECT);
            // Payloads without ListiningType are left untouched and the item completes normally.
            if(script.ContainsKey("ListiningType") == true)
            {
                // Path and Filename must also be present, otherwise the indexer throws
                // KeyNotFoundException.
                int listiningType = (int)script["ListiningType"];
                string path = (string)script["Path"];
                string fileName = (string)script["Filename"];
                List<string> pathsToFile = new List<string>();
                // Only 0 means a single fixed path; any other value selects the dated-folder
                // layout.
                if(listiningType == 0) // Обычный
                {
                    pathsToFile.Add(Path.Combine(path, fileName));
                }
                else // Ожидается в текущую дату
                {
                    // Builds path\year\MM\DD\fileName for today, e.g. month 3 and day 5 give the
                    // folders 03\05.
                    DateTime date = DateTime.Now.Date;
                    string tmpPath = Path.Combine(path, date.Year.ToString() );
                    tmpPath = Path.Combine(tmpPath, date.Month.ToString("00"));
                    tmpPath = Path.Combine(tmpPath, date.Day.ToString("00"));
                    pathsToFile.Add(Path.Combine(tmpPath, fileName));
                    // Также смотрим на следующую
                    date = date.AddDays(1);
                    // AddDays rolls over month and year, so on a month's last day the next
                    // candidate is in the next month's folder.
                    tmpPath = Path.Combine(path, date.Year.ToString());
                    tmpPath = Path.Combine(tmpPath, date.Month.ToString("00"));
                    tmpPath = Path.Combine(tmpPath, date.Day.ToString("00"));
                    pathsToFile.Add(Path.Combine(tmpPath, fileName));
                    // И на послеследующую
                    date = date.AddDays(1);
                    tmpPath = Path.Combine(path, date.Year.ToString());
                    tmpPath = Path.Combine(tmpPath, date.Month.ToString("00"));
                    tmpPath = Path.Combine(tmpPath, date.Day.ToString("00"));
                    pathsToFile.Add(Path.Combine(tmpPath, fileName));
                }
                // Candidates are checked in list order on each pass, so today's folder wins when
                // several files exist.
                if(waitFile(pathsToFile, out string outFilePath) == true)
                {
                    Dictionary<string, object> outParameters = new Dictionary<string, object>();
                    outParameters.Add("OutFilePath", outFilePath);
                    JavaScriptSerializer jsOuter = new JavaScriptSerializer();
                    jsOuter.MaxJsonLength = Int32.MaxValue;
                    // The original ListiningType, Path and Filename are discarded, so running this
                    // item again on the same object finds no ListiningType and does nothing.
                    po.SCHED_TIME.RAW_OBJECT = jsOuter.Serialize(outParameters);
                }
                else
                {
                    if(ReloadFileFromCS == true)
                    {
                        // The reload flag is set only when the class name is empty or lacks
                        // "Loader" (case-sensitive); otherwise it is explicitly cleared.
                        if(string.IsNullOrWhiteSpace(po.SCHEDULER_PLAN.CLASS_NAME) == true || (po.SCHEDULER_PLAN.CLASS_NAME.Contains("Loader") == false) )
                            po.SCHEDULER_PLAN.CLASS_IS_RELOAD = true;
                        else
                            po.SCHEDULER_PLAN.CLASS_IS_RELOAD = false;
                    }
                    // When ignoring, the method returns normally and the payload keeps its
                    // original content.
                    if(IgnoreErrorOnTimeout == true)
                    {

                    }
                    else
                        throw new Exception("Обработчик не дождался файлов: " + pathsToFile.SemicolonUnion(", "));
                }
            }
        }

        /// <summary> Метод ожидания файла из списка. Если вышло время ожидания (в WaitMinutes выставлено значение, отличное от -1), то возвращает false, в противном случае ожидает появления файла </summary>
        /// <returns>true - файл появился, false - время ожидания истекло </returns>
        private bool waitFile(List<string> pathsToFile, out string realPath)
        {
            DateTime dtStart = DateTime.Now;
            // With -1 the loop never ends until a file appears; with 5 it polls for about five
            // minutes. Any other negative value fails the check at once, so the method returns
            // false without polling.
            while (WaitMinutes == -1 || Math.Abs((dtStart - DateTime.Now).TotalMinutes) <= WaitMinutes)
            {
                // The delay comes before the first check, so even a file that is already there is
                // reported after about one second.
                Task.Delay(new TimeSpan(0, 0, 1)).Wait();
                foreach (string path in pathsToFile)
                {
                    if (File.Exists(path) == true)
                    {
                        try
                        {
                            // Opening the file is the readiness test; any exception is swallowed
                            // and the path is tried again on the next pass. The stream is closed
                            // as soon as the method returns.
                            using (FileStream fs = FileSystemHelper.GetMonopolyFileStream(new FileInfo(path)))
                            {
                                realPath = path;
                                return true;
                            }
                        }
                        catch { }
                    }
                }
            }
            // On timeout the out path is empty, and DoProcess uses the candidate list, not this
            // value, in its error message.
            realPath = string.Empty;
            return false;
        }
    }
    
}
