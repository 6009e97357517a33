/*
 * Exports OMS_SCHET records as XML files packed into zip file groups, with the branch chosen by
 * the class name of the process passed to Run. For a single initiating record, it fetches that
 * record's XML documents from the sp_GetSchetOmsXml stored procedure. It writes each document in
 * code page 1251 and sends the group as a protocol message to the current SMO. Over a close-date
 * range, it repeats the same fetch for each record and collects base64 zips, grouped first by SMO
 * code and then by LPU. Alternatively, it builds one act zip per record from the act component and
 * stored files. Both batch branches report progress through SetResult and pass the collected table
 * to SaveUnloadResults.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using RaldaVia.Common;

using IXRARIX.Entities;

using Entities = RaldaVia.Entities;

namespace Oms.SchetUnload
{
    /// <summary>
    /// Handles three process class names in independent if blocks; ClassName can equal only one of
    /// the strings, so at most one branch does work per call.
    /// </summary>
    internal class OmsSchetUnloader : ProcessHandlerBase
    {

        /// <summary>
        /// The first branch sends its result straight away and writes nothing to output, while the
        /// two batch branches send nothing themselves and only hand their table to
        /// SaveUnloadResults.
        /// </summary>
        public override void Run(Process process, ProcessOutput output)
        {
            // string.Equals with two strings is ordinal and case-sensitive, so the class name must
            // match exactly.
            if (string.Equals(process.ClassName, "SchetUnloadToDataBus"))
            {
                // Класс процесса соответствует требованиям

                OMS_SCHET schet = PROCESS.GetInitiatorSchet(process) as OMS_SCHET;

                // A missing initiator, or one that is not an OMS_SCHET, makes this branch do
                // nothing: no message and no progress.
                if (schet != null)
                {
                    // Инициатор - счёт

                    schet.Load(new LookupArguments(new FieldList(new FieldRef[] { SCHET.silSchetFile, Entities.FILE.siaName })));
                    schet.Fields.Load(OMS_SCHET.siaFILENAME);
                    schet.LoadSchetFile();

                    UnloadRequest SchetRequest = new UnloadRequest();
                    SchetRequest.MethodName = "SMOUnload";
                    SchetRequest.FileGroup = new UnloadFileGroup();
                    // The zip is named after the register number, e.g. NUM_REES "T123" gives
                    // "T123.zip".
                    SchetRequest.FileGroup.FileName = string.Concat(schet.NUM_REES.ToString(), ".zip");

                    // Command and connection are both disposed when these blocks end, which closes
                    // the connection after every row has been read.
                    using (IDbCommand Command = Common.CurrentDataProvider.CreateCommand())
                    {
                        using (IDbConnection Connection = Common.CurrentDataProvider.CreateConnection())
                        {
                            Connection.Open();
                            Command.Connection = Connection;
                            Command.CommandType = CommandType.StoredProcedure;
                            Command.CommandTimeout = Common.CommandTimeout;
                            // The procedure name is resolved through GetProcedureName for the
                            // Scripts connection kind rather than used literally.
                            Command.CommandText = Common.GetProcedureName(ConnectionKind.Scripts, "sp_GetSchetOmsXml");
                            Command.Parameters.Add(Common.CurrentDataProvider.GetSpecializedParameter("SchetID", OMS_SCHET.GetId(schet)));

                            // Each row carries a file-name prefix in column 0 and XML text in
                            // column 1; both are cast to string, so a DBNull in either column
                            // raises InvalidCastException.
                            IDataReader Reader = (IDataReader)Common.ExecuteReader(Command, ReaderFlags.None, Common.ReaderOptions, null);

                            while (Reader.Read())
                            {
                                // Для каждого запроса

                                string RequestresPropertyValue = (string)Reader[0];
                                string RequestresRequestres = (string)Reader[1];

                                XmlDocument XmlResultDocument = new XmlDocument();
                                string TempResultFileName = Path.GetTempFileName();

                                using (StringReader SomeSourceReader = new StringReader(RequestresRequestres))
                                {
                                    // Parsing into an XmlDocument means malformed XML throws and
                                    // stops the whole send, and the output is re-indented and
                                    // re-encoded rather than copied byte for byte.
                                    XmlResultDocument.Load(SomeSourceReader);

                                    // Disposing the writer at the end of this block flushes and
                                    // closes the temp file, so ReadAllBytes below sees the
                                    // complete content.
                                    using (XmlTextWriter SomeResultWriter = new XmlTextWriter(TempResultFileName, System.Text.Encoding.GetEncoding(1251)))
                                    {
                                        SomeResultWriter.Formatting = Formatting.Indented;
                                        XmlResultDocument.WriteTo(SomeResultWriter);

                                    } //END - using

                                } //END - using

                                ReportFile ResultFile = new ReportFile();
                                // The prefix is joined with the register number minus its first
                                // character, e.g. prefix "H" and NUM_REES "T123" give "H123.xml".
                                ResultFile.Name = string.Format("{0}{1}.xml", RequestresPropertyValue, schet.NUM_REES.ToString().Substring(1));
                                ResultFile.Content = System.IO.File.ReadAllBytes(TempResultFileName);
                                // The temp file exists only to get the encoded bytes and is
                                // removed once they are read.
                                System.IO.File.Delete(TempResultFileName);
                                SchetRequest.FileGroup.Files.Add(ResultFile);

                            } //END - while

                        } //END - using

                    } //END - using

                    // The sender code comes from the settings for the current user's company id,
                    // and the receiver is the SMOCOD of F002_SMO.GetCurrent(); the request goes
                    // out under the "Schet" label.
                    ProtocolMessage Message = new ProtocolMessage();
                    COMPANY_SETTINGS Settings = CompanySettingsHolder.CurrentHolder.GetItem(Convert.ToString(Common.CurrentUser.CompanyId));
                    Message.Send(Settings.SenderCode.ToString(), F002_SMO.GetCurrent().SMOCOD.ToString(), SchetRequest, "Schet", true, SaveOption.None);
                }
            }

            // Batch export of records whose register closed within the date range; this branch
            // ends with return.
            if (string.Equals(process.ClassName, "UnloadSchetsProcess"))
            {
                // Переданный процесс соответствует описанию.

                SetResult(process, 0, "Выгрузка счетов...");

                // Both arguments are unboxed directly to DateTime, so each must be present and
                // hold that type.
                DateTime DateBegin = (DateTime)PROCESS.GetArgumentValue(process, "DateBegin");

                DateTime DateEnd = (DateTime)PROCESS.GetArgumentValue(process, "DateEnd");

                SchemaQuery SchemaQuerySchet = new SchemaQuery("IES.OMS_SCHET");

                FilterGroup ReestrCondition = new FilterGroup();
                ReestrCondition.AddCondition(new FilterClause(SCHET.sichSchetType, new ConstantValue(693)));
                // Together with the next clause this forms the half-open range [DateBegin.Date,
                // DateEnd + 1 day): DateBegin 01.03 10:00 and DateEnd 31.03 00:00 give 01.03 00:00
                // up to, but excluding, 01.04 00:00, so the last day is fully included; DateEnd
                // keeps its time part, which shifts the upper bound by that time.
                ReestrCondition.AddCondition(new FilterClause(new FieldList(new FieldRef[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(DateBegin.Date), CompareOperator.GreaterOrEqual));
                ReestrCondition.AddCondition(new FilterClause(new FieldList(new FieldRef[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(DateEnd.AddDays(1)), CompareOperator.Less));

                SchemaQuerySchet.FilterCondition = ReestrCondition;

                // The lookup loads the payer's SMOCOD, the LPU's MCOD and FILENAME with each
                // entity, and the loop reads these for progress text and grouping.
                LookupArguments SchetLookup = new LookupArguments(new FieldList(new FieldRef[] { OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD }));
                SchetLookup.AddComparedKeysSet(new FieldList(new FieldRef[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                SchetLookup.AddComparedKeysSet(new FieldList(OMS_SCHET.siaFILENAME));

                SchemaQuerySchet.SetLookup(SchetLookup);
                // Ordering by payer and then LPU keeps each SMO's rows together, although the
                // result table groups by key whatever the order.
                SchemaQuerySchet.AddOrderBy(OMS_SCHET.sipPLAT);
                SchemaQuerySchet.AddOrderBy(OMS_SCHET.sipCODE_MO);

                // Shape: SMOCOD string → Hashtable { "REPORT": null, "FILES": Hashtable of
                // Convert.ToString(LPU) → List<DictionaryEntry> of (zip name, base64 zip) }.
                Hashtable UnloadResults = new Hashtable();

                EntityCollection SchetCollection = SchemaQuerySchet.Execute();

                int SchetCounter = 0;

                foreach (OMS_SCHET Schet in SchetCollection)
                {
                    SchetCounter += 1;

                    // The counter is incremented before dividing, so integer percent runs up to
                    // 100, e.g. row 3 of 8 gives 300/8 = 37; rows skipped below still advance it.
                    int Percent = (SchetCounter * 100) / SchetCollection.TotalRows;

                    // Rows without an LPU or a payer SMO produce no entry at all.
                    if ((Schet.LPU != null) && (Schet.F002_SMO != null))
                    {
                        SetResult(process, Percent, string.Format("Выгрузка счетов... {0} -> {1}", Schet.F002_SMO.SMOCOD.ToString(), Schet.LPU.Code_MO.ToString()));

                        Hashtable ReportFileHashtable = null;
                        Hashtable ReportFiles = null;

                        // The first record for an SMO creates its entry with an empty FILES table,
                        // and later records reuse it, so all LPUs of one SMO share a single key.
                        if (!UnloadResults.ContainsKey(Schet.F002_SMO.SMOCOD.ToString()))
                        {
                            // Для СМО нет результатов

                            ReportFileHashtable = new Hashtable();
                            ReportFiles = new Hashtable();

                            ReportFileHashtable.Add("REPORT", null);
                            ReportFileHashtable.Add("FILES", ReportFiles);
                            UnloadResults.Add(Schet.F002_SMO.SMOCOD.ToString(), ReportFileHashtable);
                        }
                        else
                        {
                            // СУЩЕСТВУЕТ результат для данной СМО

                            ReportFileHashtable = (Hashtable)UnloadResults[Schet.F002_SMO.SMOCOD.ToString()];
                            ReportFiles = (Hashtable)ReportFileHashtable["FILES"];

                        } //END - IF

                        UnloadRequest SchetRequest = new UnloadRequest();
                        SchetRequest.MethodName = "SMOUnload";
                        SchetRequest.FileGroup = new UnloadFileGroup();
                        // Starts as NUM_REES + ".zip", but rows read below can replace it.
                        SchetRequest.FileGroup.FileName = string.Concat(Schet.NUM_REES.ToString(), ".zip");

                        using (IDbCommand Command = Common.CurrentDataProvider.CreateCommand())
                        {
                            using (IDbConnection Connection = Common.CurrentDataProvider.CreateConnection())
                            {
                                Connection.Open();
                                Command.Connection = Connection;
                                Command.CommandType = CommandType.StoredProcedure;
                                Command.CommandTimeout = Common.CommandTimeout;
                                Command.CommandText = Common.GetProcedureName(ConnectionKind.Scripts, "sp_GetSchetOmsXml");
                                Command.Parameters.Add(Common.CurrentDataProvider.GetSpecializedParameter("SchetID", OMS_SCHET.GetId(Schet)));

                                IDataReader Reader = (IDataReader)Common.ExecuteReader(Command, ReaderFlags.None, Common.ReaderOptions, null);

                                while (Reader.Read())
                                {
                                    // Для каждого запроса

                                    string RequestresPropertyValue = (string)Reader[0];
                                    string RequestresRequestres = (string)Reader[1];

                                    // A prefix longer than one character is used as the whole file
                                    // name; a single-character prefix gets the register suffix as
                                    // in the first branch, e.g. "H" with "T123" gives "H123.xml".
                                    string ResultFileName = RequestresPropertyValue.Length > 1 ? RequestresPropertyValue : string.Format("{0}{1}.xml", RequestresPropertyValue, Schet.NUM_REES.ToString().Substring(1));

                                    // Full names not starting with 'L' also rename the zip to
                                    // their base name, e.g. "HM123.xml" gives "HM123.zip" while
                                    // "LM123.xml" leaves the name alone; with several such rows
                                    // the last one read wins.
                                    if (RequestresPropertyValue.Length > 1 && RequestresPropertyValue[0] != 'L')
                                    {
                                        SchetRequest.FileGroup.FileName = string.Concat(Path.GetFileNameWithoutExtension(RequestresPropertyValue), ".zip");
                                    }

                                    XmlDocument XmlResultDocument = new XmlDocument();

                                    using (StringReader SomeSourceReader = new StringReader(RequestresRequestres))
                                    {
                                        XmlResultDocument.Load(SomeSourceReader);

                                        // The XML goes to a memory stream instead of a temp file;
                                        // ResultBuilder and someStringBuilder refer to the same
                                        // stream.
                                        MemoryStream ResultBuilder = new MemoryStream();
                                        MemoryStream someStringBuilder = ResultBuilder;
                                        XmlWriterSettings xmlwritersettings = new XmlWriterSettings();
                                        xmlwritersettings.Indent = true;
                                        xmlwritersettings.Encoding = System.Text.Encoding.GetEncoding("Windows-1251");

                                        // Disposing the XmlWriter flushes it into the stream,
                                        // which is why ToArray is called only after this block.
                                        using (XmlWriter SomeResultWriter = XmlWriter.Create(someStringBuilder, xmlwritersettings))
                                        {
                                            XmlResultDocument.WriteTo(SomeResultWriter);

                                        } //END - using

                                        ReportFile ResultFile = new ReportFile();
                                        ResultFile.Name = ResultFileName;
                                        ResultFile.Content = ResultBuilder.ToArray();
                                        SchetRequest.FileGroup.Files.Add(ResultFile);

                                    } //END - using

                                } //END - while

                            } //END - using

                        } //END - using

                        List<DictionaryEntry> ReportFileList = null;

                        // Within an SMO, records are grouped under Convert.ToString(Schet.LPU), so
                        // records whose LPU converts to the same string share one list.
                        if (!ReportFiles.ContainsKey(Convert.ToString(Schet.LPU)))
                        {
                            ReportFileList = new List<DictionaryEntry>();
                            ReportFiles[Convert.ToString(Schet.LPU)] = ReportFileList;
                        }
                        else
                        {
                            ReportFileList = (List<DictionaryEntry>)ReportFiles[Convert.ToString(Schet.LPU)];

                        } //END - IF

                        // The zip is built and base64-encoded only after all rows are added, so
                        // its name reflects any rename above; repeated names in one list stay as
                        // separate entries.
                        ReportFileList.Add(new DictionaryEntry(SchetRequest.FileGroup.FileName, SchetRequest.FileGroup.GetZipBase64()));

                    } //END - IF

                } //END - foreach

                SetResult(process, 100, "Процесс завершен!");

                // The table is saved only after progress is set to 100.
                SaveUnloadResults(output, process, UnloadResults);
                return;
            } //END - IF

            // Act export over the same date range; here UnloadResults is flat, mapping zip file
            // name → base64 zip.
            if (string.Equals(process.ClassName, "UnloadActsProcess"))
            {
                // Переданный процесс соответствует описанию.

                COMPANY_SETTINGS Settings = CompanySettingsHolder.CurrentHolder.GetItems()[0];

                SetResult(process, 0, "Выгрузка актов...");

                DateTime DateBegin = (DateTime)PROCESS.GetArgumentValue(process, "DateBegin");

                DateTime DateEnd = (DateTime)PROCESS.GetArgumentValue(process, "DateEnd");

                SchemaQuery SchemaQuerySchet = new SchemaQuery("IES.OMS_SCHET");

                FilterGroup ReestrCondition = new FilterGroup();
                ReestrCondition.AddCondition(new FilterClause(SCHET.sichSchetType, new ConstantValue(693)));
                ReestrCondition.AddCondition(new FilterClause(new FieldList(new FieldRef[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(DateBegin.Date), CompareOperator.GreaterOrEqual));
                ReestrCondition.AddCondition(new FilterClause(new FieldList(new FieldRef[] { SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate }), new ConstantValue(DateEnd.AddDays(1)), CompareOperator.Less));

                SchemaQuerySchet.FilterCondition = ReestrCondition;

                // No payer lookup here: MCOD, FILENAME and NSCHET are loaded, and rows are ordered
                // by LPU only.
                LookupArguments SchetLookup = new LookupArguments();
                SchetLookup.AddComparedKeysSet(new FieldList(new FieldRef[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                SchetLookup.AddComparedKeysSet(new FieldList(OMS_SCHET.siaFILENAME));
                SchetLookup.AddComparedKeysSet(new FieldList(SCHET.siaNSCHET));

                SchemaQuerySchet.SetLookup(SchetLookup);
                SchemaQuerySchet.AddOrderBy(OMS_SCHET.sipCODE_MO);

                EntityCollection SchetCollection = SchemaQuerySchet.Execute();

                Hashtable UnloadResults = new Hashtable();

                int ActCounter = 0;

                foreach (OMS_SCHET Schet in SchetCollection)
                {
                    // Uses ActCounter before it is incremented, and only exported acts advance it,
                    // so progress starts at 0 and stays below 100 when rows are skipped until the
                    // final SetResult.
                    int Percent = (ActCounter * 100) / SchetCollection.TotalRows;

                    // Only the LPU is required in this branch; the payer SMO is not checked.
                    if (Schet.LPU != null)
                    {
                        // Для счетов с реестрами-актами

                        SetResult(process, Percent, String.Format("Выгрузка акта в МО {0} для счета № {1}", Schet.LPU.Code_MO.ToString(), Schet.NSCHET.ToString()));

                        string ProductType = String.Empty;

                        // The suffix depends on the first character of NUM_REES: 'T', 'D' and 'C'
                        // each pick a label, and any other character or a null NUM_REES leaves it
                        // empty.
                        if (!(Schet.NUM_REES == null) && (Schet.NUM_REES.ToString()[0] == 'T'))
                        {
                            ProductType = " ВМП";
                        }
                        else if (!(Schet.NUM_REES == null) && (Schet.NUM_REES.ToString()[0] == 'D'))
                        {
                            ProductType = " Диспансеризация";
                        }
                        else if (!(Schet.NUM_REES == null) && (Schet.NUM_REES.ToString()[0] == 'C'))
                        {
                            ProductType = " ЗНО";
                        }

                        // ActCounter keeps names unique within the run, e.g. Code_MO "123", NSCHET
                        // "45", counter 0 and NUM_REES "T1" give "123-№45-0 Протокол ВМП"; two
                        // acts with the same LPU and number would otherwise overwrite each other
                        // in UnloadResults.
                        string FileAct = String.Format("{0}-№{1}-{2} Протокол{3}", Schet.LPU.Code_MO.ToString(), Schet.NSCHET.ToString(), ActCounter, ProductType);

                        UnloadRequest ActRequest = new UnloadRequest();
                        ActRequest.MethodName = "SMOUnload";
                        ActRequest.FileGroup = new UnloadFileGroup();
                        ActRequest.FileGroup.FileName = string.Concat(FileAct, ".zip");

                        // The report configuration comes from the first company settings item, not
                        // from the current user's company as in the first branch; the result maps
                        // file name → content.
                        Dictionary<string, byte[]> isSchetAct = SchetActComponent.Dispatch(Schet, SchetService.Configuration.Configuration.GetConfiguration(Settings.ReportSettings), null);

                        // More than one entry throws and aborts the whole batch with nothing
                        // saved; an empty dictionary makes First() below throw
                        // InvalidOperationException instead.
                        if (isSchetAct.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }

                        ReportFile ActFile = new ReportFile();
                        // A null NUM_REES yields "A.zip" through the null-conditional operator.
                        ActFile.Name = String.Format("A{0}.zip", Schet.NUM_REES?.ToString());
                        ActFile.Content = isSchetAct.First().Value;
                        ActRequest.FileGroup.Files.Add(ActFile);

                        // The spreadsheet takes the act key's base name with an .xls extension,
                        // e.g. key "Act45.zip" gives "Act45.xls", and its bytes come from
                        // FileHelper.LoadFile with "SCHET_ACT_MEK"; the next line adds
                        // "SchetReeMain" content as PersSchet.xls.
                        ActRequest.FileGroup.Files.Add(new ReportFile() { Name = string.Concat(Path.GetFileNameWithoutExtension(isSchetAct.First().Key), ".xls"), Content = FileHelper.LoadFile(Schet, "SCHET_ACT_MEK") });
                        ActRequest.FileGroup.Files.Add(new ReportFile() { Name = "PersSchet.xls", Content = FileHelper.LoadFile(Schet, "SchetReeMain") });

                        // This is an indexer assignment, so a repeated zip name would replace the
                        // earlier value instead of throwing.
                        UnloadResults[ActRequest.FileGroup.FileName] = ActRequest.FileGroup.GetZipBase64();

                        // Incremented only after an act is exported, so skipped rows consume no
                        // numbers in file names or progress.
                        ActCounter += 1;

                    } //END - IF

                } //END - foreach

                SetResult(process, 100, "Процесс завершен!");

                SaveUnloadResults(output, process, UnloadResults);

            } //END - IF

        } //END - void

    }
}
