/*
 * Loads payment information from an uploaded archive for the "FomsPayment" process. ImportPrepare
 * accepts everything, so all the work happens in ImportExecute. That method unpacks the upload,
 * creates one FOMS_PAYMENT and, in its apartment, a PAYMENT_FILE holding the uploaded name and
 * content. It then sends every .XML entry to sp_LoadPaymentALRITO together with the payment ID.
 * After each entry it runs the FLK check; the first failure deletes the payment file and ends the
 * run. The payment file is saved only if every XML entry passes. An archive that yields no entries
 * creates nothing and sets no output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{ 
    internal class FomsPaymentProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = base.GetProcessKeys();
            keyList.Add(new ProcessKey("FomsPayment", "IES.PROCESS_IMPORT_OBJECT"));
            return keyList;
        }
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }

        internal override void ImportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;

            byte[] content = base.GetContent(pio);
            var sender = this.GetStatusSender(process);

            process.SetProcesStatus(0, "Загрузка сведений об оплате");
            // Each entry maps an entry name to a path on disk; the path is opened below.
            var files = UnZipFilesProcess.Run(content);
            if (files != null && files.Count > 0)
            {
                // The payment object is created before any entry loads, so its FomsPaymentID can
                // tie every entry's rows together.
                var payments = (FOMS_PAYMENT)FOMS_PAYMENT.GetInstance("IES.FOMS_PAYMENT", true);
                var paymentFile = (PAYMENT_FILE)payments.Apartment.GetInstance("IES.PAYMENT_FILE", true);
                paymentFile.Name.Value = pio.Filename.Value;
                paymentFile.SetContent(pio.GetContent(), null);
                foreach (var item in files)
                {
                    // Entries with other extensions are skipped without error; the comparison
                    // ignores case, so "a.xml" is loaded too.
                    if (!item.Key.EndsWith(".XML", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }
                    using (var stream = new System.IO.FileStream(item.Value, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        // The whole document is parsed only so that DocumentElement.OuterXml can
                        // pass the root element's markup, without the XML declaration, to the
                        // procedure.
                        xDoc.Load(stream);
                        process.SetProcesStatus(10, "Загрузка сведений об оплате...");
                        // A fresh error dictionary per entry means each FLK check judges only the
                        // current file.
                        var weltelinErrors = new Dictionary<string, string>();
                        var parameters = new List<System.Data.IDbDataParameter>();
                        parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("FomsPaymentID", payments.FomsPaymentID.Value, System.Data.DbType.Guid));
                        parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("Xml", xDoc.DocumentElement.OuterXml, System.Data.DbType.AnsiString));
                        DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions
                        {
                            Procedure = "sp_LoadPaymentALRITO",
                            IsBulkMode = false,
                            Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                            LoadErrors = weltelinErrors,
                            FileName = pio.Filename.Value,
                            DataName = "IES.PAYMENT_ORDER_PACK_FILE",
                            Pio = pio,
                            StatusSender = sender
                        });
                        var encoding = process.GetParameter("FlkFileOutputEncodingParam") as System.Text.Encoding ?? IesConst.Encoding.Windows1251;
                        var loadResult = DataLoadUtils.FLKProcessing(null, lh, encoding, weltelinErrors);
                        if (loadResult != null && !loadResult.Success)
                        {
                            processOutput[process] = loadResult;
                            process.SetProcesStatus(80, "Обнаружены ошибки...");
                            // The payment file is deleted and the method returns, so later entries
                            // are not loaded and Save below is skipped.
                            paymentFile.Delete();
                            return;
                        }

                        // Each passing entry overwrites the output with an equivalent QueueResult,
                        // so one remains after the loop.
                        var res = new QueueResult(lh.KernelId);
                        processOutput[process] = res;
                    }
                }
                // Reached only when every XML entry passed its check.
                paymentFile.Save();
            }
            process.SetProcesStatus(100, "Готово...");
        }
    }
}
