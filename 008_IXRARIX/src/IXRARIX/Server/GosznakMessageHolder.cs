/*
 * Watches incoming folders and runs each dropped file through GosZnakMessagesProcess.
 * GosznakMessageHolder keeps one GosznakMessageWatcher per load path in its cache table.
 * StartQueue adds and starts a watcher under the writer lock, OnStart starts every cached watcher,
 * and OnStop asks each one to stop. Each watcher owns a background thread that polls its folder
 * about once a second and turns files with a known extension into the matching GOSZNAK entity,
 * then runs the process on it. Other files are copied to a Garbage subfolder, failures are written
 * to a Logs subfolder, and every file handled is then deleted from the load folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Server
{
    class GosznakMessageWatcher
    {
        public string LoadPath;
        Thread thread;
        object lock_obj = new object();
        /// <summary>
        /// Volatile so the polling thread sees the flag set by Stop from another thread.
        /// </summary>
        volatile bool stopped;
        public GosznakMessageWatcher(string loadPath)
        {
            this.LoadPath = loadPath;
            // The load folder is created up front; the thread is created here but runs only after
            // Start, and as a background thread it does not keep the process alive.
            if (!Directory.Exists(this.LoadPath))
            {
                Directory.CreateDirectory(this.LoadPath);
            }
            this.thread = new Thread(new ParameterizedThreadStart(this.ThreadMethod));
            this.thread.IsBackground = true;
        }
        public void Start()
        {
            // A Thread can be started only once, so each watcher supports a single Start; the load
            // path reaches ThreadMethod as the first element of the object array.
            this.thread.Start(new object[] {this.LoadPath});
        }

        public void Stop()
        {
            // Only sets the flag; the loop sees it at its next check, so the current pass and the
            // following one-second sleep still complete.
            this.stopped = true;
        }

        private void ThreadMethod(object o)
        {
            object[] param = (object[])o;
            string path = (string)param[0];
            // Garbage and Logs live inside the load folder; Directory.GetFiles without a search
            // option lists only top-level files, so files written there are not picked up again.
            string garbagePath = Path.Combine(this.LoadPath, "Garbage");
            string logsPath = Path.Combine(this.LoadPath, "Logs");
            if (!Directory.Exists(garbagePath))
            {
                Directory.CreateDirectory(garbagePath);
            }
            if (!Directory.Exists(logsPath))
            {
                Directory.CreateDirectory(logsPath);
            }
            while (!this.stopped)
            {
                try
                {
                    string[] files = Directory.GetFiles(path);
                    foreach (string f in files)
                    {
                        // The content is read before the extension is inspected, so unknown files
                        // are also read in full.
                        byte[] obj = GetFileContent(f);
                        // Upper-casing makes the match case-insensitive, e.g. pack.appak1 is
                        // handled as .APPAK1.
                        string ext = Path.GetExtension(f).ToUpper();
                        string name = Path.GetFileName(f);
                        try
                        {
                            // Security is bypassed for entity creation and the process run, and
                            // restored in finally whatever the outcome.
                            SecurityManager.BypassSecurity = true;
                            switch (ext)
                            {
                                case ".APPAK1":
                                    // Every known extension follows the same steps: create the
                                    // entity of the matching IES type, store the file name and raw
                                    // bytes, then run GosZnakMessagesProcess on it.
                                    GOSZNAK_APPAK1 appak1 = (GOSZNAK_APPAK1)BaseObject.GetInstance("IES.GOSZNAK_APPAK1", true);
                                    appak1.Name.Value = name;
                                    appak1.SetContent(obj);
                                    object res = GosZnakMessagesProcess.Run("GosZnakMessagesProcess", appak1);
                                    break;
                                case ".APPAK2":
                                    GOSZNAK_APPAK2 appak2 = (GOSZNAK_APPAK2)BaseObject.GetInstance("IES.GOSZNAK_APPAK2", true);
                                    appak2.Name.Value = name;
                                    appak2.SetContent(obj);
                                    object res2 = GosZnakMessagesProcess.Run("GosZnakMessagesProcess", appak2);
                                    break;
                                case ".ORDMES":
                                    GOSZNAK_ORDMES ordmes = (GOSZNAK_ORDMES)BaseObject.GetInstance("IES.GOSZNAK_ORDMES", true);
                                    ordmes.Name.Value = name;
                                    ordmes.SetContent(obj);
                                    object res3 = GosZnakMessagesProcess.Run("GosZnakMessagesProcess", ordmes);
                                    break;
                                case ".ORDAK2":
                                    GOSZNAK_ORDAK2 ordak2 = (GOSZNAK_ORDAK2)BaseObject.GetInstance("IES.GOSZNAK_ORDAK2", true);
                                    ordak2.Name.Value = name;
                                    ordak2.SetContent(obj);
                                    object res4 = GosZnakMessagesProcess.Run("GosZnakMessagesProcess", ordak2);
                                    break;
                                case ".POLMES":
                                    GOSZNAK_POLMES polmes = (GOSZNAK_POLMES)BaseObject.GetInstance("IES.GOSZNAK_POLMES", true);
                                    polmes.Name.Value = name;
                                    polmes.SetContent(obj);
                                    object res5 = GosZnakMessagesProcess.Run("GosZnakMessagesProcess", polmes);
                                    break;
                                default:
                                    // Unrecognised extensions are copied under the same file name
                                    // into Garbage, overwriting an earlier file of that name.
                                    System.IO.File.WriteAllBytes(Path.Combine(garbagePath, name), obj);
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            System.IO.File.WriteAllText(Path.Combine(logsPath, name + ".log"), e.ToString());
                        }
                        finally
                        {
                            SecurityManager.BypassSecurity = false;
                        }
                        // The source file is deleted whether it was processed, copied to Garbage
                        // or failed, so a failed file is not tried again unless this delete itself
                        // fails.
                        System.IO.File.Delete(f);
                    }
                    // Each full pass over the folder is followed by a one-second pause before the
                    // next listing.
                    Thread.Sleep(1000);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Calls ReadAllBytes repeatedly, swallowing each exception, and returns only once a read
        /// succeeds.
        /// </summary>
        private byte[] GetFileContent(string path)
        {
            byte[] bytes = null;
            bool bFlag = true;
            while (bFlag)
            {
                try
                {
                    bytes = System.IO.File.ReadAllBytes(path);
                    bFlag = false;
                }
                catch
                {
                }
            }
            return bytes;
        }

        private int GetFileType(string path)
        {
            int iRet = 0;
            return iRet;

        }

        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            bool bFlag = true;
            while (bFlag)
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (FileStream fs = new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        {
                            byte[] buffer = new byte[1];
                            while (fs.Read(buffer, 0, 1) > 0)
                            {
                                ms.WriteByte(buffer[0]);
                            }
                        }
                        byte[] obj = new byte[ms.Length];
                        ms.Position = 0;
                        ms.Read(obj, 0, obj.Length);
                        Thread th = new Thread(new ParameterizedThreadStart(ThreadMethod));
                        th.IsBackground = true;
                        th.Start(new object[] { e.Name, obj });
                        System.IO.File.Delete(e.FullPath);
                        bFlag = false;
                    }
                }
                catch
                {
                }
            }

        }

    }
    /// <summary>
    /// Контейнер, хранящий и обрабатывающий входящие сообщения по схеме ГосЗнак.
    /// </summary>
    public sealed class GosznakMessageHolder : CachedDataHolder<string, object>
    {
        /// <summary>
        /// Текущий экземпляр контейнера.
        /// </summary>
        public static GosznakMessageHolder CurrentHolder;

        /// <summary>
        /// Конструктор
        /// </summary>
        public GosznakMessageHolder()
            : base()
        {
            // Each construction makes this instance the CurrentHolder.
            Description = "";
            CurrentHolder = this;
        }
        /// <summary>
        /// Добавляет очередь входящих сообщений
        /// </summary>
        /// <param name="loadPath">Путь загрузки очереди</param>
        public void StartQueue(string loadPath)
        {
            // The writer lock guards the shared table while the watcher is added and started.
            base.AcquireWriterLock();
            try
            {
                this._AddQueue(loadPath).Start();
            }
            finally
            {
                base.ReleaseWriterLock();
            }
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            // Starts the watchers already in the table, after the base holder has started.
            foreach (GosznakMessageWatcher queue in this.innerHashtable.Values)
            {
                queue.Start();
            }
        }
        protected override void OnStop()
        {
            base.OnStop();

            foreach (GosznakMessageWatcher queue in this.innerHashtable.Values)
            {
                // Stop only signals each watcher; it does not wait for the threads to finish.
                queue.Stop();
            }
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();
            // Registers SchetLoadCommand without an object type.
            processKeys.Add(new ProcessKey("SchetLoadCommand"));
            return processKeys;
        }
        /// <summary>
        /// Добавляет очередь входящих сообщений
        /// </summary>
        /// <param name="loadPath">Путь загрузки очереди</param>
        private GosznakMessageWatcher _AddQueue(string loadPath)
        {
            // The watcher constructor creates the folder before the watcher is stored, with its
            // load path as the key.
            var queue = new GosznakMessageWatcher(loadPath);
            this.innerHashtable.Add(loadPath, queue);
            return queue;
        }
    }
}
