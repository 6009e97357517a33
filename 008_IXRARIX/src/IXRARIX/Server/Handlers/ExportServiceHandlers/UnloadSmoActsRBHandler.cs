/*
 * Exports expertise acts for accounts closed within a date range, as zipped XML files, choosing
 * the МЭК and/or МЭЭ/ЭКМП kind by two flags. DefineExportParams declares the dates and flags, and
 * Validate requires both dates, their order and at least one flag. ExportExecute reads the
 * parameters back from UQO_PARAM and passes them to a stored procedure. Each returned row of file
 * name and XML text becomes one ZIP holding one re-encoded XML file. The results are stored in the
 * process output under the process.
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

internal class UnloadSmoActsRBHandler : BaseExportServiceHandler
{
    public static ComponentKey Key = new ComponentKey("IES", nameof (UnloadSmoActsRBHandler));

    /// <summary>
    /// Extends the base class's keys with UnloadSMOActsRB instead of replacing them.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> processKeys = base.GetProcessKeys();
        processKeys.Add(new ProcessKey("UnloadSMOActsRB", null));
        return processKeys;
    }

    protected override LexemList DefineExportParams()
    {
        LexemList lexemList = base.DefineExportParams();
        lexemList.Add(new UserQueryOperand(DataType.Date, "Дата закрытия с"));
        lexemList.Add(new UserQueryOperand(DataType.Date, "Дата закрытия по"));
        lexemList.Add(new UserQueryOperand(DataType.Boolean, "Выгрузить МЭК"));
        lexemList.Add(new UserQueryOperand(DataType.Boolean, "Выгрузить МЭЭ/ЭКМП"));
        return lexemList;
    }

    /// <summary>
    /// Dates are checked first: both are required and the start may not be after the end, though
    /// equal dates pass. Then the two flags are read without checking whether they were found. If
    /// both are false the request is rejected, so at least one kind must be chosen.
    /// </summary>
    protected override bool Validate(IDictionary uqo_table)
    {
        System.DateTime result2;
        if (!Utils.TryGetExportServiceParam<System.DateTime>(uqo_table, "Дата закрытия с", out result2))
            throw new ClientInformationException("Необходимо указать дату закрытия счета, с которой нужно выгрузить акты", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        System.DateTime result3;
        if (!Utils.TryGetExportServiceParam<System.DateTime>(uqo_table, "Дата закрытия по", out result3))
            throw new ClientInformationException("Необходимо указать дату закрытия счета, до которой нужно выгрузить акты", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        if (result2 > result3)
            throw new ClientInformationException("Указан некорректный диапазон дат выгрузки", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        
        bool result1;
        Utils.TryGetExportServiceParam<bool>(uqo_table, "Выгрузить МЭК", out result1);
        bool result4;
        Utils.TryGetExportServiceParam<bool>(uqo_table, "Выгрузить МЭЭ/ЭКМП", out result4);
        if (!result1 && !result4)
            throw new ClientInformationException("Необходимо указать тип выгрузки (МЭК, МЭЭ/ЭКМП)", "Ошибка выполнения операции", MessageBoxIcon.Exclamation);
        return true;
    }

    /// <summary>
    /// There is no check of the process name here, so every process routed to this handler runs the
    /// export.
    /// </summary>
    protected override void ExportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
        IDictionary parameterValue = (IDictionary) process.GetParameterValue("UQO_PARAM");
        System.DateTime result1;
        Utils.TryGetExportServiceParam<System.DateTime>(parameterValue, "Дата закрытия с", out result1);
        System.DateTime result2;
        Utils.TryGetExportServiceParam<System.DateTime>(parameterValue, "Дата закрытия по", out result2);
        bool result3;
        Utils.TryGetExportServiceParam<bool>(parameterValue, "Выгрузить МЭК", out result3);
        bool result4;
        Utils.TryGetExportServiceParam<bool>(parameterValue, "Выгрузить МЭЭ/ЭКМП", out result4);
        process.SetProcesStatus(0, "Выгрузка экспертизы...");
        ReportResults results = new ReportResults();
        // The procedure name is resolved through SPReplaceHolder, which may substitute another
        // name for sp_GetExpertiseXml.
        string str = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetExpertiseXml");
        Hashtable parameterTypes = new Hashtable();
        // Unlike the medical-assistance export, the dates are passed as read, time of day
        // included.
        parameterTypes.Add("databegin", result1);
        parameterTypes.Add("dataend", result2);
        parameterTypes.Add("isMEK", result3);
        parameterTypes.Add("isMEEEKMP", result4);
        ExecStoredProcedureProcess.Create(str, null, parameterTypes, new ExecStoredProcedureProcess.ResultHandler[1]
        {
            (p, po, reader) =>
            {
                // Column 0 holds the file name and column 1 the XML text. A null or empty value in
                // either stops the whole export with an error naming the procedure.
                while (reader.Read())
                {
                    string str2 = reader.IsDBNull(0) ? null : reader.GetString(0);
                    string str3 = reader.IsDBNull(1) ? null : reader.GetString(1);
                    if (string.IsNullOrEmpty(str2))
                        throw new ClientInformationException("Хранимая процедура " + str + " вернула строку с пустым именем файла.", "Выгрузка актов МЭК, МЭЭ/ЭКМП", MessageBoxIcon.Error);
                    if (string.IsNullOrEmpty(str3))
                        throw new ClientInformationException("Хранимая процедура " + str + " вернула строку с пустым xml-документом.", "Выгрузка актов МЭК, МЭЭ/ЭКМП", MessageBoxIcon.Error);
                    XmlDocument xmlDocument = new XmlDocument();
                    string path = System.IO.Path.GetTempFileName();
                    using (StringReader stringReader = new StringReader(str3))
                    {
                        // The XML is parsed before writing, so malformed text throws here.
                        xmlDocument.Load(stringReader);
                        // Rewritten indented in Windows-1251 through a temp file. The ZIP
                        // therefore holds this encoding, and the temp file is deleted once its
                        // bytes are read.
                        using (XmlTextWriter xmlTextWriter = new XmlTextWriter(path, IesConst.Encoding.Windows1251))
                        {
                            xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
                            xmlDocument.WriteTo(xmlTextWriter);
                        }
                    }
                    FileZip fileZip = new FileZip();
                    // A row named N yields N.ZIP containing only N.XML.
                    fileZip.Name = str2 + ".ZIP";
                    FIle file = new FIle(str2 + ".XML", System.IO.File.ReadAllBytes(path));
                    System.IO.File.Delete(path);
                    fileZip.Files.Add(file);
                    results.Add(new ReportResult(fileZip.Name, fileZip.GetContent()));
                }
                // Returned after all rows of this reader have been consumed.
                return ExecStoredProcedureProcess.Next.Stop;
            }
        }).Run();
        // If the procedure returned no rows, the stored ReportResults is empty.
        processOutput[(object) process] = results;
    }
}
