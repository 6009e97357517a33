/*
 * Handles a RequestCertificateCost message entirely in its prepare step. It unpacks the incoming
 * content, can copy the raw file to a log folder, and runs SIMPLE_XML_IMPORT over the two
 * extracted XML texts with their schemas. When that import yields a SCHET, each case in it is
 * costed by ExpertiseOneSluchProcess and the tariff lines are traced. A SchetOrder document is
 * then built from the whole SCHET and returned as Order.htm. The QueueResult is stored in
 * processOutput before false is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Processes;
using RaldaVia.Common.Collections;
using GEst.Common.XmlImport;
using RaldaVia.Common;
using GEst.Common;
using GEst.Common.Fields;
using RaldaVia.Entities;
using RaldaVia.Diagnostics.Configuration;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Handlers.ImportDataHandlers;

internal class RequestCertificateCostProcessHandler : ImportDataHandler
{
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> result = base.GetProcessKeys();
        result.Add(new ProcessKey("RequestCertificateCost", "IES.PROCESS_IMPORT_OBJECT"));
        return result;
    }

    /// <summary>
    /// Controls the debug copy of incoming files and is created with the default value "0". When
    /// Enabled, the raw incoming file is written into the BillLog folder.
    /// </summary>
    private static readonly BooleanSwitch SaveMessageContent = BooleanSwitchHolder.Create("RabbitMessageContentLogEnable",
        "Логирование контента rabbit:bill", "0", null);

    internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        // объект обработки входящего сообщения
        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

        byte[] messageContent = GetContent(pio);

        //xml экспертизы
        string xmlCert = string.Empty;
        //xml карты оцифровки
        string xmlCard = string.Empty;
        // распаковка вложений
        Dictionary<string, string> zipFiles = UnZipFilesProcess.Run(messageContent);
        //в случае архива в ответе, формируем текст файлов из обоих xml
        foreach (KeyValuePair<string, string> kvp in zipFiles)
        {
            string fileContent;
            // Each dictionary value goes to the StreamReader path constructor, so it names an
            // extracted file on disk, which is read as Windows-1251 text.
            using (StreamReader sr = new StreamReader(kvp.Value, IesConst.Encoding.Windows1251))
                fileContent = sr.ReadToEnd();

            // Entries whose name starts with "L" are taken as the digitization card, and every
            // other entry as the expertise XML. If several entries fall in one group, the last one
            // read wins. A group with no entry stays an empty string.
            if (kvp.Key.StartsWith("L"))
                xmlCard = fileContent;
            else
                xmlCert = fileContent;
        }

        // Both XSD files are looked up in the folder of the executing assembly.
        string binDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        //схема для xml экспертизы
        ElementInfo schFragH = DataLoadUtils.ReadSchemaForBill(Path.Combine(binDir, "importschet.xsd"));
        //схема для xml карты оцифровки
        ElementInfo schFragL = DataLoadUtils.ReadSchemaForBill(Path.Combine(binDir, "importpersschet.xsd"));

        // сохранение входящего xml, при необходимости для отладки
        if (SaveMessageContent.Enabled)
        {
            // The log folder sits beside the binaries folder: for C:\app\bin it is C:\app\BillLog.
            string logDirPath = Path.Combine(Path.GetDirectoryName(binDir), "BillLog");
            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }

            string logDirFullPath = Path.GetFullPath(logDirPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string logFilePath = Path.GetFullPath(Path.Combine(logDirPath, pio.Filename.Value));
            // The file name is combined and normalized before this prefix test, and the trailing
            // separator added above makes it match only paths inside BillLog. For example,
            // ..\x.xml resolves to the parent folder and BillLog2\x.xml to a sibling, so neither
            // is written.
            if (logFilePath.StartsWith(logDirFullPath, StringComparison.Ordinal))
            {
                System.IO.File.WriteAllBytes(logFilePath, pio.GetContent(false));
            }
        }

        //импорт файлов
        Process importProcess = new Process("SIMPLE_XML_IMPORT");
        importProcess.SetParameterValue("H_FILE", xmlCert);
        importProcess.SetParameterValue("L_FILE", xmlCard);
        importProcess.SetParameterValue("H_XSD", schFragH);
        importProcess.SetParameterValue("L_XSD", schFragL);
        // Run returns results indexed by the process itself; here the value is expected to be the
        // parsed SCHET.
        object output = importProcess.Run()[importProcess];

        QueueResult result = new QueueResult(lh.KernelId);

        // Any result other than a SCHET leaves the QueueResult without files.
        if (output != null && output is SCHET schFile)
        {
            foreach (SCHET_ZAP schetZap in schFile.SchetZaps)
                foreach (SCHET_SLUCH schetSluch in schetZap.SchetSluchs)
                {
                    Process calculateProcess = new Process("ExpertiseOneSluchProcess", schetSluch);
                    // The tariff lines of one case are only written to the trace, not kept in the
                    // result.
                    List<TariffItem> tariffItems = (List<TariffItem>)calculateProcess.Run()[calculateProcess];

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendLine("Расчет стоимости случая");
                    foreach (TariffItem item in tariffItems)
                    {
                        sb.AppendFormat("{0} {1} {2} {3} {4}", item.Type, item.Name, item.Value, item.StepValue, item.Descr)
                            .AppendLine();
                    }

                    TraceWrapper.WriteLine(sb.ToString());
                }

            Process runServerReport = new Process("CREATE_DOCUMENT_SERVER", schFile);
            runServerReport.SetParameterValue("Template", "SchetOrder");
            runServerReport.SetParameterValue("NEED_FETCH", true);
            runServerReport.SetParameterValue("SMART_FETCH", true);

            ReportResults reportResult = (ReportResults)runServerReport.Run()[runServerReport];

            // Only the first report produced is returned, under the fixed name Order.htm.
            result.Files.Add("Order.htm", new SingleResult(reportResult[0].Content, SingleResult.SRType.Report));
        }

        processOutput[process] = result;

        return false;
    }
}
