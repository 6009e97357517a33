/*
 * Exports data on medical assistance provided for a reporting year and month and a closing-date
 * range, as zipped XML files. The base export flow collects the user parameters declared in
 * DefineExportParams and checks them in Validate; ExportExecute then reads the same parameters
 * back from the process's UQO_PARAM dictionary. ExportExecute runs a stored procedure whose rows
 * each hold a file name and an XML text. Each row becomes one ZIP holding one re-encoded XML file,
 * and the collected results are stored in the process output under the process.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using FileZip = IXRARIX.Server.FileZip;
using FIle = IXRARIX.Server.File;
namespace IXRARIX.Server.Handlers.ExportServiceHandlers;

internal class UnloadProvideMedicalAssistanceProcessHandler : BaseExportServiceHandler
{
    public static ComponentKey Key = new ComponentKey("IES", nameof (UnloadProvideMedicalAssistanceProcessHandler));

    /// <summary>
    /// Builds a fresh list rather than extending the base one, so the only key is the client
    /// process name that ExportExecute checks for.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> processKeys = new List<ProcessKey>();
        processKeys.Add(new ProcessKey("UnloadProvideMedicalAssistanceProcessClient", null));
        return processKeys;
    }

    /// <summary>
    /// Adds four operands to the base set. The month operand takes its choices from the MONTH
    /// attribute of the IES.SCHET entity.
    /// </summary>
    protected override LexemList DefineExportParams()
    {
        LexemList lexemList = base.DefineExportParams();
        lexemList.Add(new UserQueryOperand(DataType.Integer, "Отчетный год"));
        lexemList.Add(new UserQueryOperand(DataType.Text, "Отчетный месяц")
        {
            Entity = "IES.SCHET",
            ChoiceAttributeName = "MONTH"
        });
        lexemList.Add(new UserQueryOperand(DataType.Date, "Дата с"));
        lexemList.Add(new UserQueryOperand(DataType.Date, "Дата по"));
        return lexemList;
    }

    /// <summary>
    /// Stops at the first missing parameter by throwing a ClientInformationException. A start date
    /// later than the end date is rejected, but equal dates pass. result1 is reused for the month
    /// only to test that it is present.
    /// </summary>
    protected override bool Validate(IDictionary uqo_table)
    {
        int result1;
        if (!Utils.TryGetExportServiceParam<int>(uqo_table, "Отчетный год", out result1))
            throw new ClientInformationException("Необходимо указать отчетный год", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        if (!Utils.TryGetExportServiceParam<int>(uqo_table, "Отчетный месяц", out result1))
            throw new ClientInformationException("Необходимо указать отчетный месяц", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        System.DateTime result2;
        if (!Utils.TryGetExportServiceParam<System.DateTime>(uqo_table, "Дата с", out result2))
            throw new ClientInformationException("Необходимо указать дату закрытия счета, с которой нужно выгрузить сведения", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        System.DateTime result3;
        if (!Utils.TryGetExportServiceParam<System.DateTime>(uqo_table, "Дата по", out result3))
            throw new ClientInformationException("Необходимо указать дату закрытия счета, до которой нужно выгрузить сведения", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        if (result2 > result3)
            throw new ClientInformationException("Указан некорректный диапазон дат выгрузки", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        return true;
    }

    protected override void ExportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
        // Any other process routed to this handler leaves processOutput untouched.
        if (!(process.Name == "UnloadProvideMedicalAssistanceProcessClient"))
            return;
        // The lookups below ignore their boolean results, unlike Validate.
        IDictionary parameterValue = (IDictionary) process.GetParameterValue("UQO_PARAM");
        int result1;
        Utils.TryGetExportServiceParam<int>(parameterValue, "Отчетный год", out result1);
        int result2;
        Utils.TryGetExportServiceParam<int>(parameterValue, "Отчетный месяц", out result2);
        System.DateTime result3;
        Utils.TryGetExportServiceParam<System.DateTime>(parameterValue, "Дата с", out result3);
        System.DateTime result4;
        Utils.TryGetExportServiceParam<System.DateTime>(parameterValue, "Дата по", out result4);
        // The status moves through 0, 50, 60 and 75. The last three are set again for every row,
        // so progress does not grow with the row count.
        process.SetProcesStatus(0, "Выгрузка сведений об оказанной медпомощи...");
        ReportResults results = new ReportResults();
        // The procedure name goes through SPReplaceHolder, so the procedure actually called may
        // differ from sp_UnloadMedicalAssistance.
        string str1 = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_UnloadMedicalAssistance");
        Hashtable hashtable = new Hashtable();
        hashtable.Add("year", result1);
        hashtable.Add("month", result2);
        // .Date drops the time of day, so a bound picked with a time is sent as midnight of that
        // day.
        hashtable.Add("datebegin", result3.Date);
        hashtable.Add("dateend", result4.Date);
        ExecStoredProcedureProcess.Create(str1, (BaseObject) null, (IDictionary) hashtable, new ExecStoredProcedureProcess.ResultHandler[1]
        {
            (p, po, reader) =>
            {
                process.SetProcesStatus(50, "Выгрузка сведений об оказанной медпомощи...");
                // Column 0 is read as the file name and column 1 as the XML text. A null or empty
                // value in either aborts the whole export, including files already built from
                // earlier rows.
                while (reader.Read())
                {
                    string str2 = reader.IsDBNull(0) ? null : reader.GetString(0);
                    string str3 = reader.IsDBNull(1) ? null : reader.GetString(1);
                    if (string.IsNullOrEmpty(str2))
                        throw new ClientInformationException("Хранимая процедура " + str1 + " вернула строку с пустым именем файла.", "Выгрузка сведений об оказанной медпомощи", MessageBoxIcon.Error);
                    if (string.IsNullOrEmpty(str3))
                        throw new ClientInformationException("Хранимая процедура " + str1 + " вернула строку с пустым xml-документом.", "Выгрузка сведений об оказанной медпомощи", MessageBoxIcon.Error);
                    XmlDocument xmlDocument = new XmlDocument();
                    string path = System.IO.Path.GetTempFileName();
                    process.SetProcesStatus(60, "Выгрузка сведений об оказанной медпомощи...");
                    using (StringReader stringReader = new StringReader(str3))
                    {
                        // Loading into XmlDocument fails on text that is not well-formed XML,
                        // before anything is written.
                        xmlDocument.Load(stringReader);
                        // The document is rewritten indented and in Windows-1251 to a temp file,
                        // so the bytes zipped are this re-encoding and not the original string.
                        using (XmlTextWriter xmlTextWriter = new XmlTextWriter(path, IesConst.Encoding.Windows1251))
                        {
                            xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
                            xmlDocument.WriteTo(xmlTextWriter);
                        }
                    }
                    process.SetProcesStatus(75, "Выгрузка сведений об оказанной медпомощи...");
                    FileZip fileZip = new FileZip();
                    // A row named N gives N.ZIP holding a single entry N.XML.
                    fileZip.Name = str2 + ".ZIP";
                    FIle file = new FIle(str2 + ".XML", System.IO.File.ReadAllBytes(path));
                    System.IO.File.Delete(path);
                    fileZip.Files.Add(file);
                    results.Add(new ReportResult(fileZip.Name, fileZip.GetContent()));
                }
                // Stop is returned only after the loop has read every row of this reader.
                return ExecStoredProcedureProcess.Next.Stop;
            }
        }).Run();
        // Assigned after Run returns. With no rows, the process gets an empty ReportResults.
        processOutput[(object) process] = results;
    }
}
