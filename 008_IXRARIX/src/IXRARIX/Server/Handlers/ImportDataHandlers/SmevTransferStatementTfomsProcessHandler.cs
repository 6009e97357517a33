/*
 * Imports an XML statement through one stored procedure and returns that procedure's response as a
 * file. The root element's markup, a new GUID and the file name go to
 * sp_ExecutionMedicalInsurancePolicy_Load, which returns a response XML in the first column of its
 * first row and a response file name through an in/out parameter. The handler then reads back the
 * EXECUTION_MEDICAL_INSURANCE_POLICY record stored under that GUID. It returns the record, plus
 * the response as UTF-8 bytes under the returned name, in a QueueResult. Preparation does nothing
 * and always lets execution go ahead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Text;
using System.Xml;
using GEst.Common;
using GEst.Entities;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Diagnostics.Configuration;
using RaldaVia.Entities;
using RaldaVia.Tools;
using BaseObject = GEst.Common.BaseObject;
using Type = System.Type;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class SmevTransferStatementTfomsProcessHandler : ImportDataHandler
    {
        /// <summary>
        /// Adds the "SmevTransferStatementTfoms" key for PROCESS_IMPORT_OBJECT to the keys returned
        /// by the base class.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("SmevTransferStatementTfoms", IXRARIX.Entities.PROCESS_IMPORT_OBJECT._Entity));
            return result;
        }
    
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }
    
        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT) process.Object;

            // The same GUID is passed to the procedure as "id" and later used as the lookup key,
            // so the lookup only succeeds if the procedure stores a record under it.
            var id = Guid.NewGuid();
            var filename = pio.Filename.Value;
            var outFileName = string.Empty;

            var doc = new XmlDocument();
            doc.Load(pio.FilePath.Value);

            QueueResult qr = new QueueResult(lh.KernelId);

            process.SetProcesStatus(10, "Загрузка заявления о выборе СМО в ТФОМС из СМЭВ...");

            string outXML = null;
            var functionParameters = new Dictionary<string, object>();
            functionParameters.Add("id", Parser.Current.CreateParameter("id", id));
            functionParameters.Add("xml", Parser.Current.CreateParameter("xml", doc.DocumentElement.OuterXml));
            functionParameters.Add("filename", Parser.Current.CreateParameter("filename", filename));
            // The parameter starts as an empty string and is declared InputOutput with Size 150,
            // so the procedure can write back a name of up to 150 characters.
            var oParam = Parser.Current.CreateParameter("outfilename", outFileName);
            oParam.Direction = ParameterDirection.InputOutput;
            oParam.Size = 150;
            oParam.DbType = DbType.String;
            functionParameters.Add("outfilename", oParam);

            var process2 = ExecStoredProcedureProcess.Create
            (
                "sp_ExecutionMedicalInsurancePolicy_Load",
                null,
                functionParameters,
                new[]
                {
                    new ExecStoredProcedureProcess.ResultHandler((Process p, ProcessOutput po, IDataReader reader) =>
                    {
                        // Only the first column of the first row is read; if the procedure returns
                        // no row, outXML stays null.
                        if (reader.Read())
                        {
                            outXML = reader.GetValue(0) as string;
                        }
                        return ExecStoredProcedureProcess.Next.Continue;
                    })
                }
            );

            process2.Run();

            // The output value is only available after process2.Run has executed the procedure.
            outFileName = oParam.Value.ToString();

            var q = new Query(EXECUTION_MEDICAL_INSURANCE_POLICY._Entity);
            var c = new Criteria
                {
                    new Criterion(EXECUTION_MEDICAL_INSURANCE_POLICY.siaExecutionMedicalInsurancePolicyID, new ConstOperand(id))
                };
            q.Condition = c;
            q.IsolationLevel = IsolationLevel.ReadUncommitted;
            // With Top = 1, Count is 0 or 1, so the else branch is exactly the case where no
            // record exists under the GUID.
            q.Top = 1;

            var oProcessLoadResult = q.Run();

            if (oProcessLoadResult.Count == 1)
            {
                qr.obj = (IXRARIX.Entities.EXECUTION_MEDICAL_INSURANCE_POLICY)oProcessLoadResult[0];
            }
            else
            {
                throw new Exception($"Запись EXECUTION_MEDICAL_INSURANCE_POLICY с идентификатором {id} не найдена");
            }

            // Encoding.UTF8.GetBytes throws ArgumentNullException when outXML is null, that is,
            // when the procedure returned no row.
            qr.Files.Add(outFileName, new SingleResult(Encoding.UTF8.GetBytes(outXML), SingleResult.SRType.FileName));

            processOutput[process] = qr;

            process.SetProcesStatus(100, "Готово...");
        }
    }
}
