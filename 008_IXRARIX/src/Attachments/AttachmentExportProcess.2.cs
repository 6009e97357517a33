/*
 * Validates a new attachment against the owner's earlier attachments, and exports an attachment
 * file to a robot folder before waiting for two response files. ExportAttachments reads all its
 * folder, timeout and header settings in one query of company settings parameters and turns them
 * into a key-to-value dictionary. It then resolves each setting through TryGetParameter or
 * GetRequiredParameter. It rewrites the source file with a generated header into the robot folder,
 * uses WaitForFile to poll the response folder for a federal answer and then a regional one, moves
 * each answer to the processed folder and deletes the source. The nested RemoteRequestSender sends
 * each insureds pack to a remote server once per matching region link and records a ResponseSlot
 * for every send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace Attachments
{
    internal sealed partial class AttachmentExportProcess : global::ValidationCore.ProcessBase
    {
        /// <summary>
        /// Runs the AttachmentValidation process first, then walks the owner's other attachments in
        /// attach-date sort order. Only the first attachment that differs from this one is checked,
        /// because the loop either throws or breaks on it; if the list holds only this attachment,
        /// nothing is checked.
        /// </summary>
        private void ValidateAttachment(IXRARIX.Entities.ATTACHMENT_INFO attachment){
global::RaldaVia.Common.Process validation = new global::RaldaVia.Common.Process("AttachmentValidation", attachment);
// A non-null StringBuilder result means the validation process reported errors, which are thrown
// as one message; a null result lets the date checks below run.
global::System.Text.StringBuilder errors = (global::System.Text.StringBuilder)global::BillingServices.ProcessOutputReader.GetResult(global::BillingServices.ProcessCompleter.Run(validation), validation);
if (((object)errors) != null) {
throw new global::System.Exception(global::BillingServices.CodeFormatter.Format(errors));
}
// Sorts the owner's attachment list by attach date, and the enumeration below reads the same list
// again, so it meets the attachments in that order.
global::BillingServices.CollectionSorter.Sort(global::BillingServices.AttachmentListAccessor.GetAttachments(global::BillingServices.AttachmentOwnerAccessor.GetOwner(attachment)), new global::SortOrder(new global::PathSegment[]{IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate}), new global::System.Boolean[]{true});
// The enumerator is disposed in the finally block even when one of the checks throws.
global::System.Collections.Generic.IEnumerator<global::CalcContext> enumerator = global::BillingServices.CollectionEnumerator.GetEnumerator(global::BillingServices.AttachmentListAccessor.GetAttachments(global::BillingServices.AttachmentOwnerAccessor.GetOwner(attachment)));
try {while (global::BillingServices.EnumeratorHelper.MoveNext(enumerator))
{
IXRARIX.Entities.ATTACHMENT_INFO previous = ((IXRARIX.Entities.ATTACHMENT_INFO)((object)enumerator.Current));
// Skips the new attachment itself when it is already in the owner's list.
if (!global::BillingServices.EntityComparer.AreSame(previous, attachment)) {
// Attach methods 5 and 6 are exempt from the two-working-day rule.
if (global::BillingServices.EnumConverter.ToInt64(global::BillingServices.AttachmentFields.GetAttachMethod(attachment)) != (long)5 && global::BillingServices.EnumConverter.ToInt64(global::BillingServices.AttachmentFields.GetAttachMethod(attachment)) != (long)6) {
// A previous attachment with no attach date is counted from DateTime.MinValue. A workday count
// below 2 between the previous and the new attach date rejects the new attachment.
if (global::BillingServices.WorkdayCalculator.CountWorkdays(global::WorkCalendars.WorkCalendar.Default, global::BillingServices.NullChecker.IsNull(global::BillingServices.AttachmentDates.GetAttachDate(previous)) ? global::System.DateTime.MinValue : global::BillingServices.DateConverter.ToDateTime(global::BillingServices.AttachmentDates.GetAttachDate(previous)), global::BillingServices.DateConverter.ToDateTime(global::BillingServices.AttachmentDates.GetAttachDate(attachment))) < 2) {
throw new global::System.Exception("Запрет на создание новых регистрационных действий по причине действия в течение двух рабочих дней старых. Текущее действие невозможно");
}
}if (global::BillingServices.EnumConverter.ToInt64(global::BillingServices.AttachmentFields.GetAttachMethod(attachment)) != (long)2 || global::BillingServices.EnumConverter.ToInt64(global::BillingServices.AttachmentFields.GetAttachStatus(previous)) != (long)0 || global::BillingServices.EnumConverter.ToInt64(global::BillingServices.AttachmentFields.GetAttachMethod(previous)) != (long)2 || !global::BillingServices.TimeSpanComparer.IsLess(global::BillingServices.DateArithmetic.Subtract(global::BillingServices.DateConverter.ToDateTime(global::BillingServices.AttachmentDates.GetApplicationDate(attachment)), global::BillingServices.DateConverter.ToDateTime(global::BillingServices.AttachmentDates.GetApplicationDate(previous))), new global::System.TimeSpan(365, 0, 0, 0))) {
// Reaching this break means the yearly change rule does not apply. That rule applies only when
// both attachments use method 2, the previous one has status 0, and their application dates are
// less than 365 days apart. For example, application dates 100 days apart with those codes fall
// through to the throw below.
break;
}
// Thrown when the new and previous method-2 attachments were applied for within 365 days of each
// other.
throw new global::System.Exception("Правом смены прикрепления можно воспользоваться только 1 раз за год");
}
}
}finally {if (((object)enumerator)!=null) global::BillingServices.QueryDisposer.Dispose(enumerator);}}
        /// <summary>
        /// sourceFile and the other setting locals start as settings key names, not values, and
        /// each is overwritten with the value read for it. fileType chooses the header settings,
        /// and its first three characters build the two response file names.
        /// </summary>
        private void ExportAttachments(global::System.String sequenceKey, global::System.String sourceFile, global::System.String fileType){
global::System.String robotPath = "ExportAttachments2AlritoResultRobotPath";
global::System.String robotResponsePath = "ExportAttachments2AlritoResultRobotRespPath";
global::System.String waitTimeout = "ExportAttachments2AlritoResultWaitFileTimeOut";
global::System.String mColumns = "ExportAttachments2AlritoResultMetaDataFileMColumns";
global::System.String gColumns = "ExportAttachments2AlritoResultMetaDataFileGColumns";
global::System.String mVersion = "ExportAttachments2AlritoResultMetaDataMFileVersion";
global::System.String gVersion = "ExportAttachments2AlritoResultMetaDataGFileVersion";
global::System.String region = "ExportAttachments2AlritoResultMetaDataRegion";
global::System.String processedAnswerPath = "ExportAttachments2AlritoResultProcessedAnswerPath";
// Fetches all needed settings in one query: the OR group below matches any row whose key equals
// one of the ten names, the sourceFile key included.
global::Lexems.EntityQuery query = new global::Lexems.EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
global::BillingServices.ProcessInvoker.SetColumns(query, new global::ColumnSet());
global::BillingServices.ListAdder.Add(global::BillingServices.QueryAccessor.GetColumns(query), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey);
global::BillingServices.ListAdder.Add(global::BillingServices.QueryAccessor.GetColumns(query), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue);
global::ConditionGroup conditions = new global::ConditionGroup(global::ComparisonKind.Or);
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(sourceFile)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(robotPath)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(robotResponsePath)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(waitTimeout)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(mColumns)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(gColumns)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(mVersion)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(gVersion)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(region)));
global::BillingServices.CriteriaBuilder.Add(conditions, new global::FieldCondition((global::PathSegment)IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, (global::PathSegment)new global::ConstantValue(processedAnswerPath)));
((global::ConditionHolder)query).Condition=conditions;
global::Queries.QueryResult result = global::BillingServices.QueryFactory.Execute(query);
// Rows with a null value are left out, so a key whose value is null reads as missing;
// Dictionary.Add throws if two returned rows share a key.
global::System.Collections.Generic.Dictionary<global::System.String, global::System.String> parameters = new global::System.Collections.Generic.Dictionary<global::System.String, global::System.String>();
global::System.Collections.Generic.IEnumerator<global::CalcContext> rows = global::BillingServices.QueryEnumerator.GetEnumerator(result);
try {while (global::BillingServices.EnumeratorHelper.MoveNext(rows))
{
IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER parameter = ((IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER)((object)rows.Current));
if (!global::BillingServices.NullChecker.IsNull(global::BillingServices.SettingsParameterFields.GetValue(parameter))) {
parameters.Add(global::BillingServices.Stringifier.ToStringValue(global::BillingServices.SettingsParameterFields.GetKey(parameter)), global::BillingServices.Stringifier.ToStringValue(global::BillingServices.SettingsParameterFields.GetValue(parameter)));
}
}
}finally {if (((object)rows)!=null) global::BillingServices.QueryDisposer.Dispose(rows);}if (this.TryGetParameter(parameters, ref sourceFile) && global::BillingServices.Checks.FileExists(sourceFile)) {
// When the robot folder is not set, sourceFile's folder is used in its place, and the response folder in
// turn falls back to the robot folder.
if (!this.TryGetParameter(parameters, ref robotPath)) {
robotPath = global::BillingServices.PathHelper.GetDirectoryName(sourceFile);
}
if (!this.TryGetParameter(parameters, ref robotResponsePath)) {
robotResponsePath = robotPath;
}
// These four settings have no fallback. GetRequiredParameter throws, naming the key, when any of
// them is missing or empty, and this happens before any folder is created or file written.
processedAnswerPath = this.GetRequiredParameter(parameters, processedAnswerPath);
region = this.GetRequiredParameter(parameters, region);
waitTimeout = this.GetRequiredParameter(parameters, waitTimeout);
// The "MLE" file type takes the M columns and version settings; every other value takes the G
// ones.
global::System.String columns = this.GetRequiredParameter(parameters, global::BillingServices.StringUtil.AreEqual(fileType, "MLE") ? mColumns : gColumns);
global::System.String version = this.GetRequiredParameter(parameters, global::BillingServices.StringUtil.AreEqual(fileType, "MLE") ? mVersion : gVersion);
// Creates each folder that does not yet exist, including the source file's own folder.
this.EnsureDirectory(global::BillingServices.PathHelper.GetDirectoryName(sourceFile));
this.EnsureDirectory(robotPath);
this.EnsureDirectory(robotResponsePath);
this.EnsureDirectory(processedAnswerPath);
global::System.Int32 timeout = 0;
// By now waitTimeout holds the setting's value rather than its key, so the error message shows the
// text that failed to parse, e.g. "30s".
if (!global::BillingServices.IntParser.TryParse(waitTimeout, ref timeout)) {
throw new global::System.Exception(global::BillingServices.StringFormatter.Format("Не корректен параметр {0} в настройках организации.", waitTimeout));
}
// Draws the next number from a sequence keyed by sequenceKey, then pads it with zeros to six
// characters: 42 becomes "000042".
global::System.String number = global::BillingServices.SequenceGenerator.Next("IES.COMPANY_SETTINGS_PARAMETER", sequenceKey).ToString();
number = global::BillingServices.StringPadder.PadLeft(number, 6, '0');
// The output name is the first three characters of the source name plus the padded number, e.g.
// source "ABC_list.csv" with number 000042 gives "ABC000042.csv".
global::System.String fileName = global::BillingServices.StringConcat.Concat(global::BillingServices.SubstringHelper.Substring(global::BillingServices.PathHelper.GetFileNameWithoutExtension(sourceFile), 0, 3), number, ".csv");
global::System.String outputFile = global::BillingServices.ErrorMessages.Combine(global::BillingServices.PathHelper.GetFullPath(robotPath), fileName);
// Both files use code page 1251; the writer's false argument overwrites any existing output file
// of the same name.
global::System.IO.StreamReader reader = new global::System.IO.StreamReader((global::System.String)sourceFile, global::BillingServices.EncodingHelper.GetEncoding(1251));
try {global::System.IO.StreamWriter writer = new global::System.IO.StreamWriter((global::System.String)outputFile, false, global::BillingServices.EncodingHelper.GetEncoding(1251));
try {global::System.Boolean firstLine = true;
while (!global::BillingServices.ReaderHelper.IsEndOfStream(reader))
{
// The source's first line is read and dropped, and six header lines take its place: column list,
// version, region, number, today's date as yyyyMMdd and a fixed separator line. An empty source
// writes no header and leaves an empty output file.
if (firstLine) {
global::BillingServices.LineReader.ReadLine(reader);
global::BillingServices.LineWriter.WriteLine(writer, columns);
global::BillingServices.LineWriter.WriteLine(writer, version);
global::BillingServices.LineWriter.WriteLine(writer, region);
global::BillingServices.LineWriter.WriteLine(writer, number);
global::BillingServices.LineWriter.WriteLine(writer, global::BillingServices.Clock.Now().ToString("yyyyMMdd"));
global::BillingServices.LineWriter.WriteLine(writer, "(((|||)))");
firstLine = false;
} else {
// Every later line is copied unchanged.
global::BillingServices.LineWriter.WriteLine(writer, global::BillingServices.LineReader.ReadLine(reader));
}
}}finally {if (((object)writer)!=null) global::BillingServices.QueryDisposer.Dispose(writer);}}finally {if (((object)reader)!=null) global::BillingServices.QueryDisposer.Dispose(reader);}global::System.String federalAnswer = global::BillingServices.ResponseFileNames.Build(fileName, global::BillingServices.SubstringHelper.Substring((global::System.String)fileType, 0, 1), global::BillingServices.SubstringHelper.Substring((global::System.String)fileType, 1, 1));
// The federal answer name comes from the output file name with the first and second characters of
// fileType, and the regional one below uses the first and third, so fileType needs at least three
// characters.
global::System.String federalProcessed = global::BillingServices.ErrorMessages.Combine(processedAnswerPath, federalAnswer);
// Each answer is waited for in turn, up to timeout seconds each, so the whole wait can take about
// twice the timeout. A missing answer throws and leaves the source file in place.
if (this.WaitForFile(global::BillingServices.ErrorMessages.Combine(robotResponsePath, federalAnswer), timeout)) {
global::BillingServices.FileMover.Move(global::BillingServices.ErrorMessages.Combine(robotResponsePath, federalAnswer), federalProcessed);
global::System.String regionalAnswer = global::BillingServices.ResponseFileNames.Build(global::BillingServices.PathHelper.GetFileName(outputFile), global::BillingServices.SubstringHelper.Substring((global::System.String)fileType, 0, 1), global::BillingServices.SubstringHelper.Substring((global::System.String)fileType, 2, 1));
global::System.String regionalProcessed = global::BillingServices.ErrorMessages.Combine(processedAnswerPath, regionalAnswer);
if (this.WaitForFile(global::BillingServices.ErrorMessages.Combine(robotResponsePath, regionalAnswer), timeout)) {
global::BillingServices.FileMover.Move(global::BillingServices.ErrorMessages.Combine(robotResponsePath, regionalAnswer), regionalProcessed);
}else {
throw new global::System.Exception("Нет ответа на файл прикрепления от регионального шлюза. Увеличьте timeout ожидания ответа в параметрах насроек организации.");
}
}else {
throw new global::System.Exception("Нет ответа на файл прикрепления от федерального шлюза. Увеличьте timeout ожидания ответа в параметрах насроек организации.");
}
// The source file is deleted only after both answers have arrived and been moved.
global::BillingServices.FileRemover.Delete(sourceFile);
// Reached when the source file setting is missing or empty, or when the file it names does not
// exist.
return;}throw new global::System.Exception(global::BillingServices.StringFormatter.Format("Не найден файл {0} для обработки и отправки.", sourceFile));
}
        /// <summary>
        /// Sleeps one second before each check and makes seconds + 1 checks, because the counter is
        /// compared before it is incremented. For example, seconds = 3 gives up to 4 checks over
        /// about 4 seconds, and a negative value returns false without checking.
        /// </summary>
        private Boolean WaitForFile(global::System.String path, global::System.Int32 seconds){
global::System.Int32 attempt = 0;
while (attempt++ <= seconds) {
global::BillingServices.Sleeper.Sleep(new global::System.TimeSpan(0, 0, 1));
if (global::BillingServices.Checks.FileExists((global::System.String)path)) {
return true;
}
}
return false;
}
        /// <summary>
        /// Replaces key with its looked-up value through the ref parameter, so the caller's
        /// variable changes even on failure. A missing key leaves it null and an empty value leaves
        /// it empty, and both cases return false.
        /// </summary>
        private Boolean TryGetParameter(global::System.Collections.Generic.Dictionary<global::System.String, global::System.String> parameters, ref global::System.String key){if (!parameters.TryGetValue(key, out key) || global::BillingServices.Checks.IsNullOrEmpty(key)) {
return false;
}
return true;
}
        /// <summary>
        /// Unlike TryGetParameter, leaves the key untouched and throws naming it when the value is
        /// missing or empty.
        /// </summary>
        private global::System.String GetRequiredParameter(global::System.Collections.Generic.Dictionary<global::System.String, global::System.String> parameters, global::System.String key){
global::System.String value = null;
if (!parameters.TryGetValue(key, out value) || global::BillingServices.Checks.IsNullOrEmpty(value)) {
throw new global::System.Exception(global::BillingServices.StringFormatter.Format("Не определен параметр {0} в настройках организации.", key));
}
return value;
}
        private void EnsureDirectory(global::System.String path){
if (!global::BillingServices.Checks.DirectoryExists(path)) {
global::BillingServices.DirectoryCreator.Create(path);
}}
        /// <summary>
        /// Creates exportLocks once for the type, so every instance shares the same keyed lock
        /// manager.
        /// </summary>
        static AttachmentExportProcess()
        {
            exportLocks = new global::KeyedLockManager<string>();
        }

        internal partial class ResponseSlot
        {
        }

        private sealed partial class RemoteRequestSender
        {
            /// <summary>
            /// Sends each entry of Packs to the server once per server link whose region code
            /// matches the pack's key. A pack goes out several times if several links match, and
            /// not at all if none does.
            /// </summary>
            internal void SendInsuredsPacks(IXRARIX.Entities.REMOTE_SERVERS server)
            {
                foreach (global::System.Collections.Generic.KeyValuePair<string, global::InsuredsPacks.InsuredsPack> pack in Packs)
                {
                    global::System.Collections.Generic.IEnumerator<global::CalcContext> links = global::BillingServices.CollectionEnumerator.GetEnumerator(global::BillingServices.RemoteServerFields.GetLinks(server));
                    try
                    {
                        while (global::BillingServices.EnumeratorHelper.MoveNext(links))
                        {
                            IXRARIX.Entities.REMOTE_SERVERS_LINK link = (IXRARIX.Entities.REMOTE_SERVERS_LINK)(object)links.Current;
                            if (global::BillingServices.KeyComparer.Matches(pack.Key, global::BillingServices.Stringifier.ToStringValue(global::BillingServices.RegionFields.GetCode(global::BillingServices.RemoteLinkFields.GetRegion(link)))))
                            {
                                // The slot is added to Responses in the finally block, so a failed
                                // send still leaves a slot with no Response while the exception
                                // propagates and stops the remaining sends.
                                ResponseSlot slot = new ResponseSlot();
                                try
                                {
                                    global::RaldaVia.Communication.MsgRequest request = new global::RaldaVia.Communication.MsgRequest();
                                    request.Name = "process_insureds_pack";
                                    request.XML = global::BillingServices.PackSerializer.ToXml(pack.Value, global::InsuredsPacks.InsuredsPack.PackFormat.Default);
                                    global::RaldaVia.Communication.MsgResponse response = global::BillingServices.RemoteClient.Send(global::BillingServices.RemoteClientFactory.Create(global::BillingServices.Stringifier.ToStringValue(global::BillingServices.RemoteServerAddress.GetHost(server)), global::BillingServices.Stringifier.ToStringValue(global::BillingServices.RemoteServerAddress.GetPort(server))), request);
                                    // The reply is read from its XML when present and otherwise
                                    // from its Data, both in the default pack format.
                                    slot.Response = response.XML == null ? global::BillingServices.PackReader.FromData(response.Data, global::InsuredsPacks.InsuredsPack.PackFormat.Default) : global::BillingServices.PackParser.FromXml(response.XML, global::InsuredsPacks.InsuredsPack.PackFormat.Default);
                                }
                                finally
                                {
                                    Responses.Add(slot);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Disposes the link enumerator for each pack, even when a send throws.
                        if (links != null)
                        {
                            global::BillingServices.QueryDisposer.Dispose(links);
                        }
                    }
                }
            }
        }
    }
}
