/*
 * Checks an insured person's attachment change against the earlier attachments linked to it, and
 * exchanges an attachment export file with a gateway through shared directories. For the export,
 * named company settings are read into a dictionary. The export file is then rewritten into a CSV
 * in the result directory with a metadata header. The response directory is polled once per second
 * for two answer files, which are copied to the processed-answer directory before the export file
 * is deleted. A nested sender posts each territory's insureds pack to matching client records and
 * collects one response holder per send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using RaldaVia.Communication;
using Calendar;
using __ne0324349b19c57e5f1e411f2;
using d5dab5748856412b831b21b200c9ace9;
using f7862eadbcc14a7e8b132812492a1e92;
using __n84dfeb618fcefccef34a5611;
using f66a78535f394dee8f973086ff9aeca8;
using __ndd80c7523bc7d63a4503f713;
using __ne0e512a515d10703370c2883;
using __n262bbf3c64a89501887bb572;
using f6a2fba7917c427ebe00adcd6cdc52af;
using __n7ab8d4d0aaf6009e452c27f6;
using __n868cf0965dbd158710e8fc04;
using __n44c7af0f80cb9769738a4ac0;
using __ndfd87875221c747020a75240;
using __n78d2104a117f5ce06486da9f;
using ed93dcdfcd144aacaa47a24228d33d09;
using __n3fcdd34eeaa9d392b0a9e26a;
using __nac0c8045707501c2acac156f;

namespace ClientMessaging
{
    /// <summary>
    /// Методы методы взаимодействия с федеральным шлюзом
    /// </summary>
    internal sealed partial class AttachmentHandler : RequestHandlerBase
    {
        /// <summary>
        /// Static, so one locker instance is shared by every AttachmentHandler in the process.
        /// </summary>
        private static RecordLocker<string> fileLocker = new RecordLocker<string>();

        /// <summary>
        /// Проверка общих условий перед созданием регистрационного действия
        /// </summary>
        /// <param name="a">проверяемое прикрепление</param>
        private void ValidateAttachmentChange(InsuredPerson a)
        {
            // CheckOperationBefore returns a builder only when the pre-operation check reports
            // something, so a non-null builder carries the failure text and stops validation
            // before any linked record is looked at.
            RaldaVia.Common.Process process = new RaldaVia.Common.Process("AttachmentValidation", a);
            StringBuilder builder = ExceptionUtil.CheckOperationBefore(process);

            if (builder != null)
            {
                throw new Exception(builder.ToString());
            }

            // Orders the linked attachments by creation date, because the loop below inspects only
            // the first record other than a in this order.
            a.AttachesLinked.Records.Sort(new ExpertiseCommand(new Condition[] { InsuredPerson.CreateDateField }), new bool[] { true });

            // Проверка на превышение количества замен страховой организации
            foreach (InsuredPerson insured in a.AttachesLinked.Records)
            {
                // The linked list also holds a itself, so it is skipped rather than compared with
                // its own dates.
                if (insured.Equals(a))
                {
                    continue;
                }

                // Запрет на создание новых регистрационных действий по причине действия в течение двух рабочих дней старых. Текущее действие невозможно
                if (AttachmentActionUtil.GetActionStatus(AttachmentUtil.GetLastActiveAction(a)) != 5
                    && AttachmentActionUtil.GetActionStatus(AttachmentUtil.GetLastActiveAction(a)) != 6
                    && HolidayCalendar.Default.CountWorkingDays(AttachmentActionUtil.GetCreateDate(insured) == null ? DateTime.MinValue : AttachmentActionUtil.GetCreateDate(insured).Value,
                        AttachmentActionUtil.GetCreateDate(a).Value) < 2)
                {
                    // Reached when a's last active action status is neither 5 nor 6 and the
                    // working-day count between the other record's creation date and a's creation
                    // date is below two. A missing creation date on the other record is replaced
                    // by DateTime.MinValue as the start of the span.
                    throw new Exception("Запрет на создание новых регистрационных действий по причине действия в течение двух рабочих дней старых. Текущее действие невозможно");
                }

                // The && chain short-circuits, so the attach dates are read with .Value only after
                // all three status checks pass. Example: the other record attached on day 0 and a
                // on day 200 gives 200 days, which is under 365, so the change is refused.
                if (AttachmentActionUtil.GetActionStatus(AttachmentUtil.GetLastActiveAction(a)) == 2
                    && AttachmentActionUtil.GetActionStatus(AttachmentUtil.GetPrevAction(insured)) == 0
                    && AttachmentActionUtil.GetActionStatus(AttachmentUtil.GetLastActiveAction(insured)) == 2
                    && AttachmentActionUtil.GetAttachDate(a).Value - AttachmentActionUtil.GetAttachDate(insured).Value < new TimeSpan(365, 0, 0, 0))
                {
                    throw new Exception("Правом смены прикрепления можно воспользоваться только 1 раз за год");
                }

                // Only the first linked record other than a is checked; older ones are never
                // compared.
                break;
            }
        }

        /// <summary>
        /// Отправить файл в ФФОМС и получить ответ
        /// </summary>
        /// <param name="processName">имя текущего процесса</param>
        /// <param name="exportPath">параметр с путём к файлу выгрузки</param>
        /// <param name="fileSuffix">суффикс типа файла</param>
        private void ExportAttachments2Alrito(string processName, string exportPath, string fileSuffix)
        {
            // These locals start as setting names used as lookup keys and are later overwritten
            // with the resolved setting values.
            string resultDirPath = "ExportAttachments2AlritoResultRobotPath";
            string resultRespDirPath = "ExportAttachments2AlritoResultRobotRespPath";
            string waitFileTimeOut = "ExportAttachments2AlritoResultWaitFileTimeOut";
            string metaDataFileMColumns = "ExportAttachments2AlritoResultMetaDataFileMColumns";
            string metaDataFileGColumns = "ExportAttachments2AlritoResultMetaDataFileGColumns";
            string metaDataMFileVersion = "ExportAttachments2AlritoResultMetaDataMFileVersion";
            string metaDataGFileVersion = "ExportAttachments2AlritoResultMetaDataGFileVersion";
            string metaDataRegion = "ExportAttachments2AlritoResultMetaDataRegion";
            string resultProcessedAnswerDirPath = "ExportAttachments2AlritoResultProcessedAnswerPath";

            // Loads the name and value of every company settings parameter whose name matches one
            // of the ten keys, with the filter clauses joined by OR.
            EntityQuery query = new EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
            query.Prepare(new MessageList());
            query.Columns.Add(CompanyParameter.NameField);
            query.Columns.Add(CompanyParameter.ValueField);

            ParameterCollection syntaxToReplace = new ParameterCollection(LogicalOperator.Or);

            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(exportPath)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(resultDirPath)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(resultRespDirPath)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(waitFileTimeOut)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(metaDataFileMColumns)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(metaDataFileGColumns)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(metaDataMFileVersion)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(metaDataGFileVersion)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(metaDataRegion)));
            syntaxToReplace.Add(new FilterClause(CompanyParameter.NameField, new ConstantValue(resultProcessedAnswerDirPath)));
            ((FilterableQuery)query).Filter = syntaxToReplace;

            ExecutionPlan convertedAttributes = query.Execute();

            // Dictionary.Add throws on a repeated key, so two settings rows with the same name
            // abort the export.
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            foreach (CompanyParameter parameter in convertedAttributes)
            {
                // Settings with a null value are left out, so the resolve helpers treat them like
                // missing names.
                if (parameter.Value != null)
                {
                    parameters.Add(parameter.Name.ToString(), parameter.Value.ToString());
                }
            }

            // The export path setting must resolve to a non-empty value that names an existing
            // file; otherwise nothing is written and the method throws.
            if (TryResolveMapped(parameters, ref exportPath) && File.Exists(exportPath))
            {
                // An unset result directory falls back to the folder that holds the export file.
                if (!TryResolveMapped(parameters, ref resultDirPath))
                {
                    resultDirPath = Path.GetDirectoryName(exportPath);
                }

                // An unset response directory falls back to the result directory, so answers are
                // then expected next to the generated CSV.
                if (!TryResolveMapped(parameters, ref resultRespDirPath))
                {
                    resultRespDirPath = resultDirPath;
                }

                // These settings have no fallback: ResolveMapped throws when any of them is
                // missing or empty.
                resultProcessedAnswerDirPath = ResolveMapped(parameters, resultProcessedAnswerDirPath);
                metaDataRegion = ResolveMapped(parameters, metaDataRegion);
                waitFileTimeOut = ResolveMapped(parameters, waitFileTimeOut);
                // Any suffix containing "MLE" selects the M column and version settings; every
                // other suffix uses the G ones.
                string xmlSchema = ResolveMapped(parameters, fileSuffix.Contains("MLE") ? metaDataFileMColumns : metaDataFileGColumns);
                string messageVersion = ResolveMapped(parameters, fileSuffix.Contains("MLE") ? metaDataMFileVersion : metaDataGFileVersion);

                EnsureDirectory(Path.GetDirectoryName(exportPath));
                EnsureDirectory(resultDirPath);
                EnsureDirectory(resultRespDirPath);
                EnsureDirectory(resultProcessedAnswerDirPath);

                // The timeout setting must parse as an integer; WaitForFile treats it as a number
                // of one-second polls.
                if (!int.TryParse(waitFileTimeOut, out int waitTimeout))
                {
                    throw new Exception(string.Format("Некорректный параметр: {0}", waitFileTimeOut));
                }

                string msgID = CompanySettingsUtil.GetCompanySettingsInstance("IES.COMPANY_SETTINGS_PARAMETER", processName).ToString();

                // Pads the message id to at least six digits, e.g. "42" becomes "000042"; longer
                // ids are kept whole.
                msgID = msgID.PadLeft(6, '0');

                // Uses the first three characters of the export file name, which throws if the
                // name is shorter. Example: "XYZdata.txt" with id "000042" gives "XYZ000042.csv".
                string logName = string.Concat(Path.GetFileName(exportPath).Substring(0, 3), msgID, ".csv");

                string metaDataFileLogPath = Path.Combine(Path.GetFullPath(resultDirPath), logName);

                // Both files use Windows code page 1251. The writer's using declaration closes it
                // at the end of this block, so the CSV is complete before polling starts.
                using (StreamReader streamReader = new StreamReader(exportPath, Encoding.GetEncoding(1251)))
                {
                    using StreamWriter streamWriter = new StreamWriter(metaDataFileLogPath, false, Encoding.GetEncoding(1251));
                    // An empty export file never enters the loop, so the CSV is created empty with
                    // no header.
                    bool isFirstLine = true;

                    while (!streamReader.EndOfStream)
                    {
                        if (isFirstLine)
                        {
                            // The source's first line is discarded and replaced by the six header
                            // lines below.
                            streamReader.ReadLine();
                            streamWriter.WriteLine(xmlSchema);
                            streamWriter.WriteLine(messageVersion);
                            streamWriter.WriteLine(metaDataRegion);
                            streamWriter.WriteLine(msgID);
                            streamWriter.WriteLine(DateTime.Now.ToString("yyyyMMdd"));
                            // A fixed marker line closes the header; every following source line
                            // is copied unchanged.
                            streamWriter.WriteLine("(((|||)))");
                            isFirstLine = false;
                        }
                        else
                        {
                            streamWriter.WriteLine(streamReader.ReadLine());
                        }
                    }
                }

                // The first answer name is the log name plus the first and second suffix
                // characters, e.g. "XYZ000042.csv" with "MLE" gives "XYZ000042.csvML". The suffix
                // needs at least three characters for the second answer name.
                string nameMPFile = string.Concat(logName, fileSuffix[0].ToString(), fileSuffix[1].ToString());

                string pathResultMetaDataFile = Path.Combine(resultProcessedAnswerDirPath, nameMPFile);

                if (WaitForFile(Path.Combine(resultRespDirPath, nameMPFile), waitTimeout))
                {
                    // File.Copy without overwrite throws if a file of this name is already in the
                    // processed-answer directory.
                    File.Copy(Path.Combine(resultRespDirPath, nameMPFile), pathResultMetaDataFile);

                    // The second answer drops the ".csv" extension and appends the first and third
                    // suffix characters, e.g. "XYZ000042ME".
                    string resultMetaDataFile = string.Concat(Path.GetFileNameWithoutExtension(metaDataFileLogPath), fileSuffix[0].ToString(), fileSuffix[2].ToString());

                    string resultProcessedAnswerMetaDataFile = Path.Combine(resultProcessedAnswerDirPath, resultMetaDataFile);

                    // The second wait starts only after the first answer arrives, so the total
                    // wait can reach twice the timeout.
                    if (WaitForFile(Path.Combine(resultRespDirPath, resultMetaDataFile), waitTimeout))
                    {
                        File.Copy(Path.Combine(resultRespDirPath, resultMetaDataFile), resultProcessedAnswerMetaDataFile);
                    }
                    else
                    {
                        throw new Exception("Нет ответа на файл прикрепления от регионального шлюза. Увеличьте timeout ожидания ответа в параметрах насроек организации.");
                    }
                }
                else
                {
                    throw new Exception("Нет ответа на файл прикрепления от федерального шлюза. Увеличьте timeout ожидания ответа в параметрах насроек организации.");
                }

                // The export file is removed only after both answers are copied; any exception
                // above leaves it in place.
                File.Delete(exportPath);
            }
            else
            {
                throw new Exception(string.Format("Не заполнен параметр выгрузки файла ФФОМС: {0}", exportPath));
            }
        }

        /// <summary>
        /// Получаение ответного файла з шлюза с определённым таймаутом
        /// </summary>
        /// <param name="filePath">путь к файлу</param>
        /// <param name="timeout">таймаут ожидания в секундах</param>
        /// <returns></returns>
        private bool WaitForFile(string filePath, int timeout)
        {
            int attempt = 0;

            // The post-increment lets the loop run timeout + 1 times. With timeout 3, attempts 0
            // to 3 give four one-second sleeps before giving up.
            while (attempt++ <= timeout)
            {
                // Sleeps before each check, so even an existing file costs at least one second.
                Thread.Sleep(new TimeSpan(0, 0, 1));

                if (File.Exists(filePath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Заменить ключ найденным по нему непустым значением
        /// </summary>
        /// <param name="values">словарь значений</param>
        /// <param name="key">ключ поиска, заменяемый значением</param>
        /// <returns></returns>
        private bool TryResolveMapped(Dictionary<string, string> values, ref string key)
        {
            // The lookup writes into key itself. On a hit key becomes the value, and on a miss it
            // becomes null, so callers must not reuse it as the setting name afterwards.
            if (!values.TryGetValue(key, out key) || string.IsNullOrEmpty(key))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Получить значение или выбросить исключение
        /// </summary>
        /// <param name="values">словарь значений</param>
        /// <param name="keyToFind">ключ поиска</param>
        /// <returns></returns>
        private string ResolveMapped(Dictionary<string, string> values, string keyToFind)
        {
            string value = null;

            // An empty string is treated the same as a missing key.
            if (!values.TryGetValue(keyToFind, out value) || string.IsNullOrEmpty(value))
            {
                throw new Exception(string.Format("", keyToFind));
            }

            return value;
        }

        /// <summary>
        /// Создать каталог при его отсутствии на диске
        /// </summary>
        /// <param name="directoryPath">путь к каталогу</param>
        private void EnsureDirectory(string directoryPath)
        {
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
        }

        internal partial class ResponseHolder
        {
        }

        private sealed partial class InsuredsPackSender
        {
            internal void SendInsuredsPack(ClientNode node)
            {
                // Pack keys are territory codes compared as strings with each node record's
                // territory code.
                foreach (KeyValuePair<string, InsuredsPack> pack in Packs)
                {
                    // A pack is sent once per matching record, so two records with the same
                    // territory send that pack twice.
                    foreach (ClientRecord record in node.Records)
                    {
                        if (pack.Key == record.Territory.Code.ToString())
                        {
                            // A fresh holder per send keeps each response separate in the
                            // Responses collection.
                            ResponseHolder holder = new ResponseHolder();
                            try
                            {
                                MsgRequest request = new MsgRequest();
                                request.Name = "process_insureds_pack";
                                request.XML = pack.Value.ToXml(InsuredsPack.PackFormat.Default);
                                // Opens a new MessageClient to the node's host and port for every
                                // request.
                                MsgResponse response = new MessageClient(node.Host.ToString(), node.Port.ToString()).Send(request);
                                // A null XML payload means the answer came in the binary Data
                                // field, so the pack is parsed from that instead.
                                holder.Response = response.XML == null
                                    ? InsuredsPack.FromData(response.Data, InsuredsPack.PackFormat.Default)
                                    : InsuredsPack.FromXml(response.XML, InsuredsPack.PackFormat.Default);
                            }
                            finally
                            {
                                // The holder is added even when sending or parsing throws, leaving
                                // an entry without a Response. The exception still propagates and
                                // stops the remaining packs.
                                Responses.Add(holder);
                            }
                        }
                    }
                }
            }
        }
    }
}
