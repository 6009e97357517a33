/*
 * Exports expertise acts for a reporting year and month. Validate only checks that both values are
 * present. ExportExecute passes them to a stored procedure, whose name can be replaced through
 * SPReplaceHolder. A callback reads each returned row as a file name and an XML document. The XML
 * is rewritten with indentation in Windows-1251 through a temp file and zipped under that name.
 * Every zip goes into ReportResults, which becomes the process output.
 */
using System.Collections;
using System.IO;
using GEst.Common.UI;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Server.Holders;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using System.Data;
using System.Xml;

namespace IXRARIX.Server.Handlers.ExportServiceHandlers;

/// <summary>
/// Класс для реализации процесса выгрузки экспертизы по отчетному периоду.
/// </summary>
internal class UnloadActsReportPeriodHandler : BaseExportServiceHandler
{
    #region КЛАССОВЫЕ ХЕНДЛЕРЫ

    public static ComponentKey Key = new ComponentKey(ModuleNames.IES, nameof(UnloadActsReportPeriodHandler));

    #endregion

    #region УПРАВЛЯЮЩИЕ КЛАССОВЫЕ МЕТОДЫ

    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = base.GetProcessKeys();
        processKeys.Add(new ProcessKey(nameof(UnloadActsReportPeriod)));
        return processKeys;
    }

    protected override LexemList DefineExportParams()
    {
        var lexems = base.DefineExportParams();
        lexems.Add(new UserQueryOperand(DataType.Integer, "Отчетный год"));
        // The month is a choice list whose values come from the MONTH attribute of the entity
        // named "IES.SMO_EXPERTISE_ACT".
        lexems.Add(new UserQueryOperand(DataType.Choice, "Отчетный месяц") { Entity = nameof(IES) + '.' + nameof(SMO_EXPERTISE_ACT), ChoiceAttributeName = nameof(SMO_EXPERTISE_ACT.MONTH) });
        return lexems;
    }

    protected override Process DefineExportProcess(Process process)
    {
        var result = base.DefineExportProcess(process);
        result.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы за отчетный период...");
        return result;
    }

    protected override bool Validate(IDictionary uqo_table)
    {
        // Only presence is checked; the year and month are not range-checked here.
        if (!Utils.TryGetExportServiceParam(uqo_table, "Отчетный год", out int year))
        {
            throw new ClientInformationException("Необходимо указать отчетный год");
        }
        if (!Utils.TryGetExportServiceParam(uqo_table, "Отчетный месяц", out int month))
        {
            throw new ClientInformationException("Необходимо указать отчетный месяц");
        }
        return true;
    }

    protected override void ExportExecute(Process process, ProcessOutput processOutput)
    {
        var uqo_table = (IDictionary)process.GetParameterValue("UQO_PARAM");
        Utils.TryGetExportServiceParam(uqo_table, "Отчетный год", out int year);
        Utils.TryGetExportServiceParam(uqo_table, "Отчетный месяц", out int month);
        process.SetProcesStatus(0, "Выгрузка экспертизы...");
        ReportResults result = new ReportResults();
        string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetActsReportPeriodXml");
        // The keys "year" and "month" are the parameter names passed to the stored procedure.
        Hashtable spParameters = new Hashtable();
        spParameters.Add("year", year);
        spParameters.Add("month", month);

        GEst.Processes.ExecStoredProcedureProcess.Create(spName, null, spParameters, new[] {
            new GEst.Processes.ExecStoredProcedureProcess.ResultHandler(
                (p, po, reader) =>
                {
                    while (reader.Read())
                    {
                        // Column 0 is the base file name and column 1 is the XML text; a DBNull in
                        // either becomes null.
                        string xmlRowData = reader.IsDBNull(0) ? null : reader.GetString(0);
                        string xmlRowDocument = reader.IsDBNull(1) ? null : reader.GetString(1);
                        // An empty name or an empty document throws. This stops the whole export,
                        // including rows already turned into zips.
                        if (String.IsNullOrEmpty(xmlRowData))
                        {
                            throw new ClientInformationException("Хранимая процедура " + spName + " вернула строку с пустым именем файла.", "Выгрузка актов за отчётный период", MessageBoxIcon.Warning);
                        }
                        if (String.IsNullOrEmpty(xmlRowDocument))
                        {
                            throw new ClientInformationException("Хранимая процедура " + spName + " вернула строку с пустым xml-документом.", "Выгрузка актов за отчётный период", MessageBoxIcon.Warning);
                        }
                        XmlDocument doc = new XmlDocument();
                        // GetTempFileName creates an empty file. The writer below fills it, and
                        // the file is deleted once its bytes are read.
                        string tempFileName = System.IO.Path.GetTempFileName();
                        using (StringReader textReader = new StringReader(xmlRowDocument))
                        {
                            doc.Load(textReader);
                            // The using block disposes the writer before ReadAllBytes, so the
                            // indented, Windows-1251 output is fully on disk when it is read.
                            using (XmlTextWriter writer = new XmlTextWriter(tempFileName, IES.Entities.IesConst.Encoding.Windows1251))
                            {
                                writer.Formatting = System.Xml.Formatting.Indented;
                                doc.WriteTo(writer);
                            }
                        }

                        // A row named "ABC" becomes "ABC.ZIP" holding one file, "ABC.XML".
                        FileZip fileZip = new FileZip() { Name = xmlRowData + ".ZIP" };
                        IXRARIX.Server.File xmlFile = new IXRARIX.Server.File(xmlRowData + ".XML", System.IO.File.ReadAllBytes(tempFileName));
                        System.IO.File.Delete(tempFileName);
                        fileZip.Files.Add(xmlFile);
                        result.Add(new ReportResult(fileZip.Name, fileZip.GetContent()));
                    }
                    // Stop is returned only after the loop has read every row.
                    return GEst.Processes.ExecStoredProcedureProcess.Next.Stop;
                }) })
            .Run();
        processOutput[process] = result;
    }

    #endregion
}
