/*
 * Polls a POP3 mailbox on one background thread per email queue and imports the first attachment
 * of each message whose upper-cased subject matches the queue's filter. It then replies over SMTP
 * with the import's result files, or with an error log, and deletes the message. EmailLoadHolder
 * keeps one EmailWatcher per integration queue ID in its cached table. It creates and starts
 * watchers for the "IQPEmailStart" process, stops them for "IQPEmailStop", and starts or stops the
 * whole set with the holder itself. Each watcher loop keeps running until the holder's CI state is
 * Aborted or Complete, so EmailLoadHolder.CurrentHolder must be set before any watcher starts.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using OpenPop.Pop3;
using GEst;
using GEst.Common;
using RaldaVia.Expressions;
using System.Collections.Generic;
using System.IO;
using GEst.Threading;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Holders;
using RaldaVia.Tools;
using GEst.Expression;
using OpenPop.Mime;
using MailAttachment = System.Net.Mail.Attachment;

namespace IXRARIX.Server
{
    class EmailWatcher
    {
        /// <summary>
        /// Kept because per-message and per-pass settings (ImportRecordName, IsSignedContent,
        /// IsZipResponse, TimeOut, IntegrationQueueID) are read from the queue on every use, while
        /// connection settings are copied once below.
        /// </summary>
        private EMAIL_QUEUE EmailQueue;
        private Thread thread;
        private string hostnamePop;
        private string portPop;
        private string hostnameSmtp;
        private string portSmtp;
        private string username;
        private string password;
        private string regex;
        private string adminEmail;
        /// <summary>
        /// One client is reused across polling passes; each pass disconnects any leftover session
        /// and connects again.
        /// </summary>
        private readonly Pop3Client pop3Client;
        public Dictionary<string, int> BadFiles = new();

        public EmailWatcher(EMAIL_QUEUE eq)
        {
            EmailQueue = eq;
            hostnamePop = eq.HostNamePop.Value;
            portPop = eq.PortPop.Value;
            hostnameSmtp = eq.HostNameSmtp.Value;
            portSmtp = eq.PortSmtp.Value;
            username = eq.Input.Value;
            password = eq.Password.Value;
            regex = eq.Filter.Value;
            adminEmail = eq.AdminEmail.Value;
            pop3Client = new Pop3Client();
            // Background thread, so a running watcher does not keep the process alive on shutdown.
            thread = new Thread(ThreadMethod) { IsBackground = true };
        }

        public void Start()
        {
            thread.Start();
        }

        public void Stop()
        {
            thread.Abort();
        }

        private void ThreadMethod()
        {
            // The stop condition reads the shared static holder, not this watcher, so every
            // watcher ends together when the holder's execution state finishes.
            while (EmailLoadHolder.CurrentHolder.CI.State != ExecutionState.Aborted && EmailLoadHolder.CurrentHolder.CI.State != ExecutionState.Complete)
            {
                int messageCount;
                try
                {
                    if (pop3Client.Connected)
                    {
                        pop3Client.Disconnect();
                    }
                    // The port is parsed on every pass and SSL is always on; a parse, connect or
                    // login failure lands in the catch, which sets the count to zero, so the pass
                    // only logs, disconnects and sleeps.
                    pop3Client.Connect(hostnamePop, int.Parse(portPop), true);
                    pop3Client.Authenticate(username, password);
                    messageCount = pop3Client.GetMessageCount();
                }
                catch (Exception e)
                {
                    messageCount = 0;
                    TraceWrapper.WriteLine(e.ToString(), "Can't get email (EmailLoadHolder)", RaldaVia.Common.Logging.LogLevel.Error);
                }

                // Messages are walked from the highest number down to 1; POP3 numbers stay fixed
                // within a session, so deleting message i does not renumber the ones still to
                // come.
                for (var i = messageCount; i >= 1; i--)
                {
                    var attachments = new List<MailAttachment>();
                    var streams = new List<Stream>();
                    var from = String.Empty;
                    var subject = String.Empty;
                    byte[] fileContent = null;
                    var isErrorToAdmin = false;

                    // Security is bypassed only around the import; the finally below resets it
                    // even when the subject check's continue leaves the try early.
                    SecurityManager.BypassSecurity = true;
                    try
                    {
                        string fileName = null;
                        Message message = pop3Client.GetMessage(i);
                        from = message.Headers.From.Address;
                        subject = message.Headers.Subject;
                        // Messages with no subject, or whose upper-cased subject does not match
                        // the filter, are skipped and left in the mailbox, and no reply is sent.
                        if (subject == null || !Regex.IsMatch(subject.ToUpper(), regex))
                        {
                            continue;
                        }
                        // Only the first attachment is used; with no attachments, fileName and
                        // fileContent stay null and null content is still passed to LoadFile.
                        var messageParts = message.FindAllAttachments();
                        foreach (var fileItem in messageParts)
                        {
                            fileName = fileItem.FileName;
                            fileContent = fileItem.Body;
                            break;
                        }
                        var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
                        pio.LoadFrom.Value = LoadSource.Email;
                        pio.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName(EmailQueue.ImportRecordName.Value);
                        pio.LoadFile(fileContent);
                        pio.Filename.Value = fileName;
                        pio.IsSignedContent.Value = EmailQueue.IsSignedContent.Value;
                        pio.IntegrationQueueKey.Value = EmailQueue.IntegrationQueueID.Value;
                        var result = Processes.ImportDataProcess.RunWithDefaultDeployer(pio);
                        // A null result, or one with no files, leaves the attachment list empty,
                        // so the reply carries only the success body.
                        if (result != null)
                        {
                            RabbitMessageObject rabbitMessageObject = null;
                            if (result.Files.Count > 0)
                            {
                                if (EmailQueue.IsZipResponse.Value)
                                {
                                    rabbitMessageObject = new RabbitMessageObject();
                                    rabbitMessageObject.Result = "SMOUnload";
                                    rabbitMessageObject.File = new FileZip();
                                    rabbitMessageObject.File.Name = result.ZipName;
                                }
                                foreach (var file in result.Files)
                                {
                                    // In zip mode, files not of type FromMemory go into a single
                                    // zip, and FromMemory files are still attached one by one;
                                    // outside zip mode every file is attached on its own.
                                    if (EmailQueue.IsZipResponse.Value && file.Value.Type != SingleResult.SRType.FromMemory)
                                    {
                                        rabbitMessageObject.File.Files.Add(new File(file.Key, file.Value.FileContent));
                                    }
                                    else
                                    {
                                        var ms = new MemoryStream(file.Value.FileContent);
                                        attachments.Add(new MailAttachment(ms, file.Key));
                                        streams.Add(ms);
                                    }
                                }

                                // The zip is attached whenever zip mode is on and the result has
                                // files, even if every file was FromMemory and the zip holds none.
                                if (EmailQueue.IsZipResponse.Value)
                                {
                                    var ms = new MemoryStream(rabbitMessageObject.File.GetContent());
                                    attachments.Add(new MailAttachment(ms, rabbitMessageObject.File.Name));
                                    streams.Add(ms);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure in reading or importing sends the exception text, encoded as
                        // Windows-1251, in an attachment named "Error.log", and routes the reply
                        // to the administrator as well.
                        isErrorToAdmin = true;
                        var buffer = IesConst.Encoding.Windows1251.GetBytes(e.ToString());
                        var ms = new MemoryStream(buffer);

                        attachments.Add(new MailAttachment(ms, "Error.log"));
                        streams.Add(ms);
                    }
                    finally
                    {
                        SecurityManager.BypassSecurity = false;
                    }

                    var error = string.Empty;
                    try
                    {
                        var client = new SmtpClient(hostnameSmtp, int.Parse(portSmtp));
                        client.Credentials = new NetworkCredential(username, password);
                        client.EnableSsl = true;

                        // If the message could not be read, from is still empty and MailAddress
                        // throws; that failure is caught below and written to load history.
                        var to = new MailAddress(from);
                        var fromm = new MailAddress(username);

                        var email = new MailMessage(fromm, to);
                        email.Subject = "RE: " + subject;
                        // A reply carries either attachments or the success body, never both,
                        // unless the error branch below also sets a body.
                        if (attachments.Count != 0)
                        {
                            foreach (var attachment in attachments)
                            {
                                email.Attachments.Add(attachment);
                            }
                        }
                        else
                        {
                            email.Body = string.Format("Письмо {0} успешно загружено", subject);
                        }

                        // On an error the body is replaced with a failure notice naming the
                        // administrator, and the admin address is added as a second recipient
                        // beside the original sender.
                        if (isErrorToAdmin)
                        {
                            email.Body = string.Format("При обработке письма {0} возник технический сбой. Администратор ({1}) уведомлен.", subject, adminEmail);
                            email.To.Add(adminEmail);
                        }

                        client.Send(email);

                        // The streams back the attachments, so they can only be closed after Send
                        // has read them.
                        foreach (var stream in streams)
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        error = e.ToString();
                    }
                    try
                    {
                        // History is written only when building or sending the reply failed. Its
                        // names use subject + ".ZIP", and it stores the original attachment bytes
                        // for later inspection.
                        if (!string.IsNullOrEmpty(error))
                        {
                            var msgHistory = SCHET_LOAD_HISTORY.GetInstance();
                            msgHistory.FileName.Value = subject + ".ZIP";
                            msgHistory.PackageDescr.Value = subject + ".ZIP";
                            var now = DateTime.Now;
                            msgHistory.LoadStartDate.Value = now.Date;
                            msgHistory.LoadStartTime.Value = now;
                            msgHistory.LoadSource.Value = LoadSource.Email;
                            msgHistory.LoadType.Value = LoadType.Schet;
                            msgHistory.ErrorDescription.Value = error;
                            var esf = (ERROR_SCHET_FILE)msgHistory.Apartment.GetInstance("IES.ERROR_SCHET_FILE");
                            esf.Name.Value = subject + ".ZIP";
                            esf.FileName.Value = subject + ".ZIP";
                            esf.SetContent(fileContent);
                            msgHistory.ErrorSchetFile = esf;
                            msgHistory.Save();
                        }
                        // The message is marked for deletion whether or not the reply went out,
                        // unless saving the history threw first; under POP3, marked deletions are
                        // committed by the QUIT sent on disconnect.
                        pop3Client.DeleteMessage(i);
                    }
                    catch { }
                }
                try
                {
                    pop3Client.Disconnect();
                }
                catch (Exception e)
                {
                    TraceWrapper.WriteLine(e.ToString(), "Error Disconnect pop3client (EmailLoadHolder)", RaldaVia.Common.Logging.LogLevel.Error);
                }
                // With no TimeOut set, the pass repeats after one second; otherwise it waits the
                // configured number of seconds.
                if (EmailQueue.TimeOut.IsNull)
                {
                    Thread.Sleep(1000);
                }
                else
                {
                    Thread.Sleep(TimeSpan.FromSeconds(EmailQueue.TimeOut.Value));
                }
            }
        }
        static Locker<string> locker = new Locker<string>();
    }

    /// <summary>
    /// Process-driven registry of EmailWatcher instances keyed by integration queue ID; the static
    /// CurrentHolder is what each watcher loop polls for its stop condition.
    /// </summary>
    public class EmailLoadHolder : CachedDataHolder<Guid, object>
    {
        public static EmailLoadHolder CurrentHolder;

        public EmailLoadHolder()
        {
            Description = "Холдер загрузки файлов через E-mail";

            CurrentHolder = this;
        }

        /// <summary>
        /// Adds the two email start/stop processes, bound to "IES.INTEGRATION_QUEUE", to the keys
        /// of the base holder.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var pks = base.GetProcessKeys();

            pks.Add(new ProcessKey("IQPEmailStart", "IES.INTEGRATION_QUEUE"));
            pks.Add(new ProcessKey("IQPEmailStop", "IES.INTEGRATION_QUEUE"));
            return pks;
        }

        /// <summary>
        /// Reports success as true for the process, or false plus the exception message under
        /// "error"; process names other than the two handled ones also report true.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            try
            {
                switch (process.Name)
                {
                    case "IQPEmailStart":
                        StartQueue((EMAIL_QUEUE)process.Object);
                        break;
                    case "IQPEmailStop":
                        StopQueue(((INTEGRATION_QUEUE)process.Object).IntegrationQueueID.Value);
                        break;
                }
                processOutput[process] = true;
            }
            catch (Exception ex)
            {
                processOutput[process] = false;
                processOutput["error"] = ex.Message;
            }
        }

        /// <summary>
        /// Under the writer lock, an existing watcher for the same queue ID is stopped and
        /// replaced, so at most one watcher runs per queue; if the table is null, nothing is
        /// started.
        /// </summary>
        public void StartQueue(EMAIL_QUEUE emailQueue)
        {
            AcquireWriterLock();
            try
            {
                if (innerHashtable != null)
                {
                    object item;
                    if (innerHashtable.TryGetValue(emailQueue.IntegrationQueueID.Value, out item))
                    {
                        ((EmailWatcher)item).Stop();
                        innerHashtable.Remove(emailQueue.IntegrationQueueID.Value);
                    }
                    var emailWatcher = new EmailWatcher(emailQueue);
                    innerHashtable.Add(emailQueue.IntegrationQueueID.Value, emailWatcher);
                    emailWatcher.Start();
                }
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Only stops the thread; the entry remains in the table until a later StartQueue for the
        /// same key replaces it.
        /// </summary>
        public void StopQueue(Guid key)
        {
            AcquireWriterLock();
            try
            {
                object eq;
                if (innerHashtable != null && innerHashtable.TryGetValue(key, out eq))
                {
                    ((EmailWatcher)eq).Stop();
                }
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Base start runs first, then every watcher already in the table is started.
        /// </summary>
        protected override void OnStart(System.Collections.Generic.Dictionary<string, object> data)
        {
            base.OnStart(data);
            var hashtable = innerHashtable;
            foreach (EmailWatcher item in hashtable.Values)
            {
                item.Start();
            }
        }

        /// <summary>
        /// Every watcher is stopped before the base holder stops.
        /// </summary>
        protected override void OnStop()
        {
            var hashtable = innerHashtable;
            foreach (EmailWatcher item in hashtable.Values)
            {
                item.Stop();
            }
            base.OnStop();
        }
    }
}
