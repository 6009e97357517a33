/*
 * Builds archives of provided medical-assistance data for a reporting year, a month and a range of
 * account closing dates. Prepare handles "UnloadProvideMedicalAssistanceProcessClient" in two
 * passes: without UQO_PARAM it asks for the four values, and with them it validates the input and
 * runs sp_UnloadMedicalAssistance under the name given by SPReplaceHolder. Each returned row holds
 * a file name and an XML document. The document is re-indented in Windows-1251 through a temp file
 * and zipped as NAME.ZIP containing NAME.XML. All archives reach the user through the
 * UnclaimedResultsHandler looked up in Initialize, so Initialize must run before Prepare.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using RaldaVia.Processes;
using RaldaVia.Server.Handlers;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Parsing;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.Common_Classes;

namespace IXRARIX.Server
{
    class UnloadProvideMedicalAssistanceProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "UnloadProvideMedicalAssistanceProcessHandler");
        private ComponentInfo _unclaimedResultsHandlerInfo;

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // The handler's component info is fetched once here and used at the end of Prepare to
            // deliver the archives.
            _unclaimedResultsHandlerInfo = info.Provider.GetComponentInfo(UnclaimedResultsHandler.Key);
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> r = new List<ProcessKey>();
            r.Add(new ProcessKey("UnloadProvideMedicalAssistanceProcessClient"));
            return r;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "UnloadProvideMedicalAssistanceProcessClient")
            {
                Dictionary<string, ILexem> parms = (Dictionary<string, ILexem>)process.GetParameterValue("UQO_PARAM");
                if (parms == null)
                {
                    LexemList lexList = new LexemList();
                    // The four captions double as the dictionary keys read back from UQO_PARAM
                    // below. Renaming one here needs the same change where it is looked up.
                    var uqoYear = new UserQueryOperand(DataType.Int, "Отчетный год");
                    lexList.Add(uqoYear);

                    // The month is chosen from values of the MONTH attribute of IES.SCHET rather
                    // than typed in.
                    var uqoMonth = new UserQueryOperand(DataType.Lookup, "Отчетный месяц");
                    uqoMonth.Entity = "IES.SCHET";
                    uqoMonth.ChoiceAttributeName = "MONTH";
                    lexList.Add(uqoMonth);

                    var uqoDateClosedFrom = new UserQueryOperand(DataType.Date, "Дата с");
                    lexList.Add(uqoDateClosedFrom);

                    var uqoDateClosedTo = new UserQueryOperand(DataType.Date, "Дата по");
                    lexList.Add(uqoDateClosedTo);

                    processOutput[process] = CollectExportParamsProcess.Create(new Process(process), lexList);
                    return;
                }

                // 0 Преобразование входных данных, проверка корректности
                var yearSetted = ((ConstOperand)parms["Отчетный год"]).Obj as int?;
                if (yearSetted == null)
                    throw new RaldaVia.Exceptions.ClientInformationException("Необходимо указать отчетный год", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);
                var year = yearSetted.GetValueOrDefault();
                var monthSetted = ((ConstOperand)parms["Отчетный месяц"]).Obj as int?;
                if (monthSetted == null)
                    throw new RaldaVia.Exceptions.ClientInformationException("Необходимо указать отчетный месяц", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);
                var month = monthSetted.GetValueOrDefault();
                var dateClosedFromSetted = ((ConstOperand)parms["Дата с"]).Obj as DateTime?;
                if (dateClosedFromSetted == null)
                    throw new RaldaVia.Exceptions.ClientInformationException("Необходимо указать дату закрытия счета, с которой нужно выгрузить сведения", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);
                var dateClosedFrom = dateClosedFromSetted.GetValueOrDefault();
                var dateClosedToSetted = ((ConstOperand)parms["Дата по"]).Obj as DateTime?;
                if (dateClosedToSetted == null)
                    throw new RaldaVia.Exceptions.ClientInformationException("Необходимо указать дату закрытия счета, до которой нужно выгрузить сведения", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);
                var dateClosedTo = dateClosedToSetted.GetValueOrDefault();
                // Equal dates are accepted and give a one-day range. Only a start date after the
                // end date is rejected.
                if (dateClosedFrom > dateClosedTo)
                    throw new RaldaVia.Exceptions.ClientInformationException("Указан некорректный диапазон дат выгрузки", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);

                process.SetProcesStatus(0, "Выгрузка сведений об оказанной медпомощи...");

                // 1 Подключение к базе и получение сформированных архивов
                ReportResults resultFile = new ReportResults();
                // The blob is copied in 200-byte chunks through this one buffer, which is reused
                // for every row.
                var bufSize = 200;
                byte[] outbyte = new byte[bufSize];
                using (var cmd = Parser.Current.GetCommand())
                using (var connection = Parser.Current.GetOpenedConnection())
                {
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = Configuration.LongCommandTimeout; // добавим побольше для подзапросов сборки архивов
                    cmd.CommandText = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_UnloadMedicalAssistance");

                   
                    cmd.Parameters.Add(Parser.Current.CreateParameter("year", year));
                    cmd.Parameters.Add(Parser.Current.CreateParameter("month", month));
                    // .Date drops the time part, so both bounds are sent as midnight of the chosen
                    // days.
                    cmd.Parameters.Add(Parser.Current.CreateParameter("datebegin", dateClosedFrom.Date));
                    cmd.Parameters.Add(Parser.Current.CreateParameter("dateend", dateClosedTo.Date));

                    // SequentialAccess streams each row, so its columns must be read in order: the
                    // file name in column 0 first, then the XML blob in column 1 through GetBytes.
                    using (var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                    {
                        process.SetProcesStatus(50, "Выгрузка сведений об оказанной медпомощи...");
                        while (reader.Read())
                        {
                            string filename = reader.IsDBNull(0) ? null : reader.GetString(0);
                            // An empty name or empty document aborts the whole export with a
                            // warning. Archives built from earlier rows are then not delivered.
                            if (String.IsNullOrEmpty(filename))
                                throw new ClientInformationException("Хранимая процедура " + cmd.CommandText + " вернула строку с пустым именем файла.", "Выгрузка сведений об оказанной медпомощи", MessageBoxIcon.Warning, null, null);

                            if (reader.IsDBNull(1))
                                throw new ClientInformationException("Хранимая процедура " + cmd.CommandText + " вернула строку с пустым xml-документом.", "Выгрузка сведений об оказанной медпомощи", MessageBoxIcon.Warning, null, null);

                            // 1.1 Считываение выгрузки из БД
                            using (MemoryStream fs = new MemoryStream())
                            {

                                long offset = 0;
                                long received = reader.GetBytes(1, offset, outbyte, 0, bufSize);
                                // A full chunk means more data may follow, and the shorter final
                                // read is written after the loop. For example, 450 bytes are read
                                // as 200, 200 and 50. At exactly 400 bytes the final read returns
                                // 0 and writes nothing.
                                while (received == bufSize)
                                {
                                    fs.Write(outbyte, 0, (int)received);
                                    offset += bufSize;
                                    received = reader.GetBytes(1, offset, outbyte, 0, bufSize);
                                }
                                fs.Write(outbyte, 0, (int)received);
                                // The stream is rewound so the XML reader starts at the first
                                // byte, not after the data just written.
                                fs.Position = 0;

                                // 1.2. Переформатирование в красивый xml (shadow-copy)
                                string tempFileName = Path.GetTempFileName();

                                process.SetProcesStatus(60, "Выгрузка сведений об оказанной медпомощи...");
                                using (XmlTextWriter writer = new XmlTextWriter(tempFileName, IesConst.Encoding.Windows1251))
                                {
                                    using (XmlTextReader reader2 = new XmlTextReader(fs))
                                    {
                                        // With no resolver, external resources that the document
                                        // refers to are not loaded while it is read.
                                        reader2.XmlResolver = null;
                                        writer.WriteStartDocument();
                                        writer.Formatting = Formatting.Indented;
                                        reader2.Read();
                                        // The source declaration is skipped because
                                        // WriteStartDocument already wrote one for the
                                        // Windows-1251 writer. WriteNode copies every other
                                        // top-level node with its subtree and moves the reader
                                        // past it, so the loop ends at EOF.
                                        while (!reader2.EOF) { if (reader2.NodeType == XmlNodeType.XmlDeclaration) reader2.Read(); else writer.WriteNode(reader2, true); }
                                    }
                                }

                                // 1.3. упаковка полученного файла в архив
                                process.SetProcesStatus(75, "Выгрузка сведений об оказанной медпомощи...");
                                FileZip outFile = new FileZip()
                                {
                                    Name = filename + ".ZIP",
                                };
                                // The whole temp file is read into the archive entry before the
                                // file is deleted.
                                File file = new File(filename + ".XML", System.IO.File.ReadAllBytes(tempFileName));
                                System.IO.File.Delete(tempFileName);
                                outFile.Files.Add(file);
                                // GetContent yields the zip bytes, and each row adds one
                                // ReportResult.
                                resultFile.Add(new ReportResult(outFile.Name, outFile.GetContent()));
                            }
                        }
                    }
                }


                // All archives are delivered together as one report-open process, after the reader
                // and connection have been closed.
                _unclaimedResultsHandlerInfo.Get<UnclaimedResultsHandler>().Deliver(ExtraUIReportOpenProcess.Create(resultFile, true), processOutput);
            }
        }
    }
}
