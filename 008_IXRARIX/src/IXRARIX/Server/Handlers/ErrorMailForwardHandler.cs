/*
 * Turns a failure into email notifications for a contact. The "MailForwardProcess" process carries
 * a CONTACT as its object, and an exception and an optional attachment path as process data. For
 * each of the contact's email addresses one EMAIL_NOTIFY is built from that exception. Each
 * notification is first sent through EmailNotifySendProcess and then stored with
 * KernelInsertProcess.
 */
using System.Text;
using GEst.Common;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Processes;

namespace IXRARIX.Server.Handlers
{
    internal class ErrorMailForwardHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", nameof(ErrorMailForwardHandler));

        public override List<ProcessKey > GetProcessKeys()
        {
            List<ProcessKey> keys = new List<ProcessKey>
            {
                new ProcessKey("MailForwardProcess", null)
            };
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // This is a direct cast, so a non-CONTACT object throws. A null object passes the cast
            // and is skipped by the check below, as is a contact with no addresses.
            var contact = (CONTACT)process.Object;
            if (contact != null && contact.EmailAddresss.Count > 0)
            {
                string path = (string)process.GetDataValue("PathToContentEmailNotify");
                // The exception must be present in the process data, because CreateEmailNotify
                // calls ex.ToString() and ex.Message on it.
                var ex = (Exception)process.GetDataValue("Exception");
                CreateEmailNotify(contact, ex, path);
            }
        }

        private static void CreateEmailNotify(CONTACT contact, Exception ex, string pathToContent)
        {
            foreach (var emailAddress in contact.EmailAddresss)
            {
                EMAIL_ADDRESS email = (EMAIL_ADDRESS)emailAddress;

                // A new notification object is created for every address, so each recipient gets a
                // separate record.
                EMAIL_NOTIFY emailNotify = (EMAIL_NOTIFY)BaseObject.GetInstance("IES.EMAIL_NOTIFY", true);
                StringBuilder body = new StringBuilder(ex.ToString());
                // When an attachment path is given, the body gets an extra line telling the reader
                // to see the attachment for details.
                if (pathToContent != null)
                {
                    body.AppendLine($"{Environment.NewLine}Подробнее смотрите во вложении");
                }

                emailNotify.Body.Value = body.ToString();
                emailNotify.Subject.Value = ex.Message;
                emailNotify.ForwardDate.Value = DateTime.Now;
                emailNotify.EmailAddress.Value = email.EMail.Value;

                // Sending runs before the insert, once for each address, inside the loop.
                EmailNotifySendProcess.Create(emailNotify, ex, pathToContent).Run();
                KernelInsertProcess.Create(emailNotify).Run();
            }
        }
    }
}
