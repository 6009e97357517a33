/*
 * Takes a generated attachment data file named by a company-settings key, writes it into a robot
 * folder with a metadata header, waits for two answer files, and copies them into an answer
 * folder. ExportAttachmentsToAlrito drives the whole path. It loads all related settings in one
 * query into a dictionary and resolves them through TryGetSetting and GetRequiredSetting. It then
 * passes the folders to RemoveFileIfExists, writes the header and data, and polls with
 * WaitForFile. ValidateAttachment runs an external validation process and rejects an attachment
 * action that conflicts with an earlier matching attachment. ParallelLoadContext sends insured
 * packs to a remote server per region and collects each reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Communication;

using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Services;
using RaldaVia.Expressions;

namespace Attachments
{
    internal sealed class AttachmentExporter : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Static, so one set is shared by every AttachmentExporter instance and every thread in
        /// the process.
        /// </summary>
        private static readonly ConcurrentKeySet<string> ProcessingKeys = new ConcurrentKeySet<string>();

        /// <summary>
        /// Returns normally unless the validation process reports errors or an earlier matching
        /// attachment blocks the new action, in which case it throws with the reason as the
        /// message.
        /// </summary>
        private void ValidateAttachment(ATTACHMENT_INFO aAttachInfo)
        {
            Process aProcess = new Process("AttachmentValidation", aAttachInfo);

            // Only a StringBuilder result counts as an error list; null or any other result type
            // lets validation continue.
            var ErrorMessage = ProcessHelperServer.GetProcessResult(ProcessHelper.GetProcessResults(aProcess), aProcess) as StringBuilder;
            if (ErrorMessage != null)
            {
                throw new Exception(ErrorMessage.ToString());
            }

            // Orders the attachments by attach date before the scan below, and that order decides
            // which matching attachment is found first.
            AttachHelperServer.GetAttachmentsByAttachInfo(aAttachInfo).Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { ATTACHMENT_INFO.siaAttachDate }), new bool[] { true });
            // Only the first settings row is used; indexing throws if there are no company
            // settings.
            COMPANY_SETTINGS lCompanySetting = CompanySettingsHolder.CurrentHolder.GetItems()[0];

            // Stays null when the settings have no ORGPPID, and the null is still passed into the
            // AttributeList given to IsChanged.
            ORPP lOrgMainId = null;

            if (!(lCompanySetting.ORGPPID == null))
                lOrgMainId = ORPP.GetItem(lCompanySetting.ORGPPID.ToString());

            // проверка "запрет смены страховой организации"
            if (AttachHelperServer.GetAttachmentsByAttachInfo(aAttachInfo).Count >= 2)
            {
                using (var attachesIEnumerator = AttachHelperServer.GetAttachmentsByAttachInfo(aAttachInfo).GetEnumerator())
                {
                    while (attachesIEnumerator.MoveNext())
                    {
                        ATTACHMENT_INFO lAtch = (ATTACHMENT_INFO)attachesIEnumerator.Current;

                        // Skips the attachment being validated (reference comparison) and any
                        // attachment that IsChanged reports as different; the first one that
                        // passes is the only one checked.
                        if (aAttachInfo != lAtch && !lAtch.IsChanged(aAttachInfo, new AttributeList(lOrgMainId)))
                        {
                            // Action codes 5 and 6 are exempt from the two-working-day rule; a
                            // missing date on the earlier attachment is treated as
                            // DateTime.MinValue instead of failing the cast.
                            if ((int)aAttachInfo.siaAttachAction.siaATCode != 5 && (int)aAttachInfo.siaAttachAction.siaATCode != 6)
                            {
                                if (DateHelperServer.WorkDayDiff(DateUnit.WorkDay, lAtch.siaAttachDate == null ? DateTime.MinValue : (DateTime)lAtch.siaAttachDate, (DateTime)aAttachInfo.siaAttachDate) < 2)
                                {
                                    throw new Exception("Запрет на создание новых регистрационных действий по причине действия в течение двух рабочих дней старых. Текущее действие невозможно");
                                }
                            }

                            // Blocks a second change action (code 2) when the earlier one is also
                            // code 2 with status 0 and its action date is under 365 days before,
                            // e.g. 300 days apart throws and 365 days apart passes; a negative
                            // difference is also under 365 days and throws.
                            if ((int)aAttachInfo.siaAttachAction.siaATCode == 2 && (int)lAtch.siaAttachStatus == 0
                                && (int)lAtch.siaAttachAction.siaATCode == 2
                                && (DateTime)aAttachInfo.siaActionDate - (DateTime)lAtch.siaActionDate < new TimeSpan(365, 0, 0, 0))
                            {
                                throw new Exception("Правом смены прикрепления можно воспользоваться только 1 раз за год");
                            }

                            // Later attachments are not examined, even if they would fail either
                            // rule.
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Обработка и выгрузка файла (attachment 2 alrito)
        /// </summary>
        /// <param name="murFile">Сформированный файл (m/u/r)</param>
        private void ExportAttachmentsToAlrito(string aQpIdParamKey, string murFile, string type)
        {
            //2. обработка кодировки
            //7. робот
            //8. дождаться обратного файла

            string lRobotAttachFile = "ExportAttachments2AlritoResultRobotPath";
            // Each of these locals starts as a company-settings key and is later replaced by the
            // value found for it; murFile arrives the same way, as a key.
            string lRobotAttachRespFile = "ExportAttachments2AlritoResultRobotRespPath";
            string lWaitFileTimeOut = "ExportAttachments2AlritoResultWaitFileTimeOut";
            string lMetaDataColumnsFileMColumnsKey = "ExportAttachments2AlritoResultMetaDataFileMColumns";
            string lMetaDataColumnsFileGColumnsKey = "ExportAttachments2AlritoResultMetaDataFileGColumns";

            string lMetaDataColumnsMFileVersion = "ExportAttachments2AlritoResultMetaDataMFileVersion";
            string lMetaDataColumnsGFileVersion = "ExportAttachments2AlritoResultMetaDataGFileVersion";
            string lMetaDataColumnsRegion = "ExportAttachments2AlritoResultMetaDataRegion";

            string lWinAnswerFiles = "ExportAttachments2AlritoResultProcessedAnswerPath";

            // COMPANY_SETTINGS_PARAMETER_MetaData
            QueryModel.EntityQuery lQuery = new QueryModel.EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
            // Only the key and value columns of COMPANY_SETTINGS_PARAMETER are selected.
            lQuery.Select(new AttributeList());
            lQuery.Columns.Add(COMPANY_SETTINGS_PARAMETER.siaParamKey);
            lQuery.Columns.Add(COMPANY_SETTINGS_PARAMETER.siaParamValue);
            // One OR filter fetches every needed parameter in a single query: the data-file key
            // plus nine fixed keys.
            ConditionGroup lFilter = new ConditionGroup(ConditionType.Or);
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(murFile)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lRobotAttachFile)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lRobotAttachRespFile)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lWaitFileTimeOut)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lMetaDataColumnsFileMColumnsKey)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lMetaDataColumnsFileGColumnsKey)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lMetaDataColumnsMFileVersion)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lMetaDataColumnsGFileVersion)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lMetaDataColumnsRegion)));
            lFilter.Add(new FilterModel.FilterCondition(COMPANY_SETTINGS_PARAMETER.siaParamKey, new ValueModel.ConstantValue(lWinAnswerFiles)));
            lQuery.Condition = lFilter;
            var lParamCol = ReportAreaHelperServer.ExecuteQuery(lQuery);


            // Rows with a null value are left out, so they count as missing later; Dictionary.Add
            // throws if two rows share a key.
            Dictionary<string, string> lMetaData = new Dictionary<string, string>();
            using (var lParamEnumerator = lParamCol.GetEnumerator())
            {
                while (lParamEnumerator.MoveNext())
                {
                    COMPANY_SETTINGS_PARAMETER sCSP = (COMPANY_SETTINGS_PARAMETER)lParamEnumerator.Current;
                    if (!(sCSP.siaParamValue == null))
                        lMetaData.Add((string)sCSP.siaParamKey, (string)sCSP.siaParamValue);
                }
            }

            // Resolves murFile from key to path; a missing or empty setting, or a file that does
            // not exist, leads to the exception at the end.
            if (TryGetSetting(lMetaData, ref murFile) && FileHelper.IsFileExists(murFile))
            {
                // The robot path falls back to the data file's directory, and the response path falls
                // back to the robot path.
                if (!TryGetSetting(lMetaData, ref lRobotAttachFile))
                    lRobotAttachFile = Path.GetDirectoryName(murFile);

                if (!TryGetSetting(lMetaData, ref lRobotAttachRespFile))
                    lRobotAttachRespFile = lRobotAttachFile;

                // These settings have no fallback; GetRequiredSetting throws, naming the key, when
                // the value is missing or empty.
                lWinAnswerFiles = GetRequiredSetting(lMetaData, lWinAnswerFiles);
                lMetaDataColumnsRegion = GetRequiredSetting(lMetaData, lMetaDataColumnsRegion);
                lWaitFileTimeOut = GetRequiredSetting(lMetaData, lWaitFileTimeOut);

                // Type "MLE" selects the M column and version settings; any other type selects the
                // G ones.
                string lMetaDataColumnsFileColumnsVal = GetRequiredSetting(lMetaData, type == "MLE" ? lMetaDataColumnsFileMColumnsKey : lMetaDataColumnsFileGColumnsKey);
                string lMetaDataColumnsFileVersion = GetRequiredSetting(lMetaData, type == "MLE" ? lMetaDataColumnsMFileVersion : lMetaDataColumnsGFileVersion);

                // The data file's folder, the robot folder, the response folder and the answer
                // folder are each handed to RemoveFileIfExists, which skips blank paths.
                RemoveFileIfExists(Path.GetDirectoryName(murFile));
                RemoveFileIfExists(lRobotAttachFile);
                RemoveFileIfExists(lRobotAttachRespFile);
                RemoveFileIfExists(lWinAnswerFiles);

                int lWaitTimeOut = 0;
                // The timeout is the number of one-second polls WaitForFile makes; a non-integer
                // value stops the export here, before any file is written.
                if (!int.TryParse(lWaitFileTimeOut, out lWaitTimeOut))
                {
                    throw new Exception(StringHelper.Format("Не корректен параметр {0} в настройках организации.", lWaitFileTimeOut));
                }

                // добавим в файл метаданные
                string lQPID = CompanySettingsHelper.GetParamValue("IES.COMPANY_SETTINGS_PARAMETER", aQpIdParamKey).ToString();
                // Pads the QP id on the left with '0' to six characters, e.g. "42" becomes
                // "000042"; the padded value is used in both the file name and the header.
                lQPID = StringHelper.PadLeft(lQPID, 6, '0');

                // The name is the first three characters of the data file's short name plus the QP
                // id, e.g. "MLE" and "000042" give "MLE000042.csv"; a short name under three
                // characters throws here.
                string lMetaDataFilename = StringHelper.Concat(FileHelperServer.GetShortFilename(murFile).Substring(0, 3), lQPID, ".csv");
                string lDataFileSW = Path.Combine(FileHelperServer.GetPath(lRobotAttachFile), lMetaDataFilename);

                // Both files use code page 1251, and the writer overwrites any file of the same
                // name in the robot folder.
                using (StreamReader lDataFileReader = new StreamReader(murFile, Encoding.GetEncoding(1251)))
                using (StreamWriter lDataFileWriter = new StreamWriter(lDataFileSW, false, Encoding.GetEncoding(1251)))
                {
                    bool lFirstRead = true;

                    while (!lDataFileReader.EndOfStream)
                    {
                        // The first source line is dropped and replaced by six header lines:
                        // columns, version, region, QP id, today's date as yyyyMMdd, and the
                        // "(((|||)))" separator; later lines are copied unchanged, and an empty
                        // source gives an empty output with no header.
                        if (lFirstRead)
                        {
                            lDataFileReader.ReadLine();

                            lDataFileWriter.WriteLine(lMetaDataColumnsFileColumnsVal);
                            lDataFileWriter.WriteLine(lMetaDataColumnsFileVersion);
                            lDataFileWriter.WriteLine(lMetaDataColumnsRegion);
                            lDataFileWriter.WriteLine(lQPID);
                            lDataFileWriter.WriteLine(DateTime.Now.ToString("yyyyMMdd"));
                            lDataFileWriter.WriteLine("(((|||)))");

                            lFirstRead = false;
                        }
                        else
                            lDataFileWriter.WriteLine(lDataFileReader.ReadLine());

                    }
                }

                // Replace swaps every occurrence of type[0] for type[1], e.g. type "MLE" turns
                // "MLE000042.csv" into "LLE000042.csv"; type needs at least three characters for
                // the second name below.
                string lRepFileWithoutMu = lMetaDataFilename.Replace(type.Substring(0, 1), type.Substring(1, 1));
                string lRepFileWoMuRespFile = Path.Combine(lWinAnswerFiles, lRepFileWithoutMu);
                string lWinWoMuAts = Path.Combine(lRobotAttachRespFile, lRepFileWithoutMu);

                // Answers are awaited in the robot response folder and copied, overwriting, into
                // the answer folder; the second wait starts only after the first answer arrives,
                // so the total wait can reach 2 × (timeout + 1) seconds.
                if (WaitForFile(lWinWoMuAts, lWaitTimeOut))
                {
                    File.Copy(lWinWoMuAts, lRepFileWoMuRespFile, true);
                    // The second answer name has no extension and swaps type[0] for type[2], e.g.
                    // "MLE000042" becomes "ELE000042".
                    string lRepFileWoGuid = Path.GetFileNameWithoutExtension(lDataFileSW).Replace(type.Substring(0, 1), type.Substring(2, 1));
                    string lRepFileWoGuidRespFile = Path.Combine(lWinAnswerFiles, lRepFileWoGuid);
                    string lWinWoGuidAts = Path.Combine(lRobotAttachRespFile, lRepFileWoGuid);

                    if (WaitForFile(lWinWoGuidAts, lWaitTimeOut))
                    {
                        File.Copy(lWinWoGuidAts, lRepFileWoGuidRespFile, true);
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

                // The source data file is deleted only after both answers were copied; if anything
                // above throws, it stays in place.
                File.Delete(murFile);
            }
            else
            {
                throw new Exception(StringHelper.Format("Не найден файл {0} для обработки и отправки.", murFile));
            }
        }

        /// <summary>
        /// Sleeps one second before each check and makes aWaitTimeOut + 1 checks, so 0 means one
        /// check after one second and 3 means up to four seconds; a negative value returns false
        /// without waiting.
        /// </summary>
        private bool WaitForFile(string aFile, int aWaitTimeOut)
        {
            int lTrys = 0;

            while (lTrys++ <= aWaitTimeOut)
            {
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                if (FileHelper.IsFileExists(aFile))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// aValue goes in as the key and comes out as the value; a missing key leaves it null and
        /// an empty value leaves it empty, and both cases return false, so the caller can no longer
        /// use it as the key.
        /// </summary>
        private bool TryGetSetting(Dictionary<string, string> aDictionary, ref string aValue)
        {
            if (!aDictionary.TryGetValue(aValue, out aValue) || StringHelper.IsNullOrEmpty(aValue))
                return false;

            return true;
        }

        /// <summary>
        /// Unlike TryGetSetting, this leaves the key argument untouched, returns the value, and
        /// throws with the key in the message when the value is missing or empty.
        /// </summary>
        private string GetRequiredSetting(Dictionary<string, string> aDictionary, string aValue)
        {
            string lResult = null;

            if (!aDictionary.TryGetValue(aValue, out lResult) || StringHelper.IsNullOrEmpty(lResult))
                throw new Exception(StringHelper.Format("Не определен параметр {0} в настройках организации.", aValue));

            return lResult;
        }

        /// <summary>
        /// Hands the path to FileHelperServer.CreatePath; null, empty or whitespace paths are
        /// skipped.
        /// </summary>
        private void RemoveFileIfExists(string aPath)
        {
            if (!string.IsNullOrWhiteSpace(aPath))
                FileHelperServer.CreatePath(aPath);

        }

        /// <summary>
        /// Holds one reply pack; Result stays null when the request failed before a reply was read.
        /// </summary>
        internal class RemoteServerResult
        {
            public PackType Result;
        }

        /// <summary>
        /// Both fields must be set before SendInsuredsPacks runs: _AttachOperationConv maps a
        /// region code to its pack, and lRequestResult receives one RemoteServerResult per request
        /// attempted.
        /// </summary>
        private sealed class ParallelLoadContext
        {
            public Dictionary<string, PackType> _AttachOperationConv;

            public List<RemoteServerResult> lRequestResult;

            /// <summary>
            /// Sends each region's pack to this server once for every link whose RegionCode matches
            /// the key by IEquals, so several matching links mean several requests; the reply is
            /// read from XML when present and otherwise from Data.
            /// </summary>
            internal void SendInsuredsPacks(REMOTE_SERVERS aRST)
            {
                REMOTE_SERVERS lRS = aRST;

                foreach (var wkv in _AttachOperationConv)
                {
                    using (IEnumerator<Evaluation.EntityItem> crmlEnum = lRS.SIREMOTESERVERSLINK.GetEnumerator())
                    {
                        while (crmlEnum.MoveNext())
                        {
                            REMOTE_SERVERS_LINK crml = (REMOTE_SERVERS_LINK)crmlEnum.Current;
                            if (wkv.Key.IEquals((string)crml.RegionCode))
                            {
                                RemoteServerResult lMethodRes = new RemoteServerResult();

                                try
                                {
                                    MsgRequest lRequest = new MsgRequest();

                                    lRequest.Name = "process_insureds_pack";
                                    lRequest.XML = XmlSerialization.XmlSerializer.Serialize(wkv.Value, PackType.PackEncoding.Default);

                                    MsgResponse lResponce = ClusterRequestor.Request(ClusterRequestor.GetClient((string)lRS.siaAddress, (string)lRS.siaPort), lRequest);

                                    lMethodRes.Result = lResponce.XML == null ? XmlSerialization.XmlSerializer.Deserialize<PackType>(lResponce.Data, PackType.PackEncoding.Default) : XmlSerialization.XmlSerializer.Deserialize<PackType>(lResponce.XML, PackType.PackEncoding.Default);
                                }
                                finally
                                {
                                    // Adds the result even when the request or deserialization
                                    // throws, leaving Result null; the exception still ends the
                                    // whole loop, so later packs are not sent.
                                    lRequestResult.Add(lMethodRes);
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
