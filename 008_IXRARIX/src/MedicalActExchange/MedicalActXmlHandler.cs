/*
 * Builds the XML files of an account's medical act and either hands them back as an archive or
 * sends them to an insurance company. The context may be a MedicalAct or an AccountEntity; either
 * way patient and invoice data are loaded into the account, called renga, and it is serialized. A
 * stored procedure then returns XML rows, and each is rewritten indented in Windows-1251 and added
 * to one file set under a name built from the account. If the exchange settings of the current
 * user's insurance company are disabled, the archive goes to processOutput; otherwise an ActTask
 * carrying the files is sent as an export request.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.IO;

using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;

using MedicalActRequestTypes;
using MedicalActResultTypes;
using InsuranceSource;
using DeliveryFlags;

namespace MedicalActExchange
{
    class MedicalActXmlHandler : ProcessHandlerBase
    {
        public override void HandleMedicalActXmlProcess(Process process, ProcessOutput processOutput)
        {
            // Any other process name or context type falls through, and processOutput is not
            // called.
            if (process.Name == "GetMedicalActXmlProcess" && (process.DataContext is MedicalAct || process.DataContext is AccountEntity))
            {
                AccountEntity renga = null;
                string accountNumber, medicalActXmlName;
                InsuranceCompany insuranceCompany;
                FileSet fileSet;
                if (process.DataContext is MedicalAct)
                {
                    MedicalAct context = (MedicalAct)process.DataContext;
                    MessageList expr = new MessageList();
                    // Every condition group here begins with MedicalAct.patId, so each lookup
                    // starts from the act rather than from the account; RerouteRenga then supplies
                    // the account that the rest of the method uses.
                    expr.Add(new ConditionGroup(new Condition[] { MedicalAct.patId, AccountEntity.patName }));
                    expr.Add(new ConditionGroup(new Condition[] { MedicalAct.patId, AccountEntity.patSName }));
                    expr.Add(new ConditionGroup(new Condition[] { MedicalAct.patId, new ContextKey("IES.OMS_SCHET"), Invoice.schetIdNCKO }));
                    expr.Add(new ConditionGroup(new Condition[] { MedicalAct.patId, new ContextKey("IES.OMS_SCHET"), Invoice.pCode }));
                    Patient.GetPatient(context, expr);
                    Serialization.ForceSerialize(context);
                    renga = Patient.RerouteRenga(context);
                }
                else
                {
                    renga = (AccountEntity)process.DataContext;
                    MessageList expr = new MessageList();
                    // These are the same four lookups as the MedicalAct branch, minus the
                    // MedicalAct.patId prefix, because the context is already the account.
                    expr.Add(new ConditionGroup((CompareOperator)AccountEntity.patName));
                    expr.Add(new ConditionGroup((CompareOperator)AccountEntity.patSName));
                    expr.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET"), Invoice.schetIdNCKO }));
                    expr.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET"), Invoice.pCode }));
                    Patient.GetPatient(renga, expr);
                    Serialization.ForceSerialize(renga);
                }

                // Each invalid file-name character becomes '_', so an account number such as
                // "12/3" turns into "12_3" before it goes into the file name.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                accountNumber = renga.Number.ToString();
                foreach (char invalidChar in invalidChars)
                {
                    accountNumber = accountNumber.Replace(invalidChar, '_');
                }
                // The invoice date is written as yyMMdd directly before the account number, with
                // no separator between them.
                medicalActXmlName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.XML", renga.Smo.Id, renga.Mo.Id, renga.InvoiceDate.Value, accountNumber);
                // The company is found by the current user's organization code, not from
                // renga.Smo.
                insuranceCompany = ((RecordCacheBase<string, InsuranceCompany>)Caches.EmptyCast).Get(UserSession.Current.User.OrganizationCode);
                fileSet = new FileSet();

                using (IDbCommand command = Database.Provider.CreateCommand())
                using (IDbConnection connection = Database.Provider.CreateConnection())
                {
                    // The connection is opened before it is attached to the command, and both are
                    // disposed when the block ends.
                    connection.Open();
                    command.Connection = connection;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = Settings.CommandTimeout;
                    command.CommandText = "sp_GetMedicalActXml";
                    command.Parameters.Add(Database.Provider.CreateParameter("SchetID", renga.Id));
                    IDataReader reader = (IDataReader)DbExecutor.Execute(command, ReaderBehavior.Default, Database.Context, null);
                    while (reader.Read())
                    {
                        // The first column of each row is cast to string; a value of any other
                        // type would throw here.
                        string xml = (string)reader.GetValue(0);
                        XmlDocument xmlDocument = new XmlDocument();
                        using (StringReader stringReader = new StringReader(xml))
                        {
                            // Loading the text and saving it through the writer re-indents it and
                            // writes the declaration with the writer's Windows-1251 encoding.
                            xmlDocument.Load(stringReader);
                            MemoryStream builder = new MemoryStream();
                            XmlWriterSettings writerSettings = new XmlWriterSettings();
                            writerSettings.Indent = true;
                            writerSettings.Encoding = Encoding.GetEncoding("Windows-1251");
                            using (XmlWriter writer = XmlWriter.Create(builder, writerSettings))
                            {
                                xmlDocument.Save(writer);
                            }
                            ExportFile exportFile = new ExportFile();
                            // Every row produces a file with this same name.
                            exportFile.FileName = medicalActXmlName;
                            // Bytes are encoded as Windows-1251 by the writer, matching the
                            // declared encoding.
                            exportFile.Content = builder.ToArray();
                            fileSet.Files.Add(exportFile);
                        }
                    }
                }

                if (!insuranceCompany.ExchangeSettings.Enabled)
                {
                    // When exchange is disabled, the archive is returned to the caller and nothing
                    // is sent.
                    processOutput(process, fileSet.Archive);
                    return;
                }

                ActTask actTask = new ActTask();
                actTask.TaskType = "SMOUnloadAct";
                actTask.Files = fileSet;
                // The archive name uses the sanitized account number, like the XML file name.
                actTask.Files.ArchiveName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip", renga.Smo.Id, renga.Mo.Id, renga.InvoiceDate.Value, accountNumber);
                // The request goes to the company's exchange address from this server's node code;
                // processOutput is not called on this path.
                new ExportRequest().Send(insuranceCompany.ExchangeAddress.ToString(), ServerInfo.Current.NodeCode.ToString(), actTask, "SMOAct", true, DeliveryMode.Default);
            }
        }
    }
}
