// Stands in for the framework's mail sender (RaldaVia.Processes.EmailNotifySendProcess and its handler): the
// e-mail goes out through SMTP (System.Net.Mail) to the server that appSettings SmtpHost/SmtpPort name, from
// SmtpFrom, with the file at the given path attached when it exists.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace RaldaVia.Processes
{
    public static partial class EmailNotifySendProcess
    {
        public const string Name = "EmailNotifySendProcess";

        public static Process Create(IEmailNotify notify, Exception exception, string attachmentPath)
        {
            var process = new Process(Name, notify);
            process.SetParameterValue("Exception", exception);
            process.SetParameterValue("AttachmentPath", attachmentPath);
            return process;
        }
    }

    public partial class EmailNotifySendHandler : BaseHandler
    {
        public static string SmtpHost = ConfigurationManager.AppSettings["SmtpHost"] ?? "127.0.0.1";
        public static int SmtpPort = int.TryParse(ConfigurationManager.AppSettings["SmtpPort"], out int port) ? port : 25;
        public static string SmtpFrom = ConfigurationManager.AppSettings["SmtpFrom"] ?? "ies@localhost";

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(EmailNotifySendProcess.Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            var notify = (IEmailNotify)process.Object;
            var path = process.GetParameterValue("AttachmentPath") as string;
            using (var message = new MailMessage(SmtpFrom, notify.EmailAddress, notify.Subject, notify.Body))
            using (var client = new SmtpClient(SmtpHost, SmtpPort))
            {
                if (path != null && File.Exists(path))
                    message.Attachments.Add(new Attachment(path));
                client.Send(message);
            }
        }
    }
}
