/*
 * Builds payment export files from stored-procedure XML and turns payment orders into FOMS_PAYMENT
 * records, as a handler that Prepare dispatches on process.Name and the runtime type of
 * process.Object. Each export branch fetches related objects and calls a stored procedure on a
 * newly opened connection. It then reloads the XML text to drop its declaration, encodes it as
 * Windows-1251 and writes the bytes and a suggested file name into ProcessOutput.
 * ConvertToFomsPayment creates and inserts a FOMS_PAYMENT for an order and fills its PayerData
 * through BuildPaymentData, which reuses one matching PAYMENT_DATA or inserts a new one. The
 * UnLoadSchetsFomsPaymentName branch chains these: it converts an order that has no FOMS_PAYMENT
 * yet, then runs a nested UnLoadFomsPaymentProcess and copies that process's output.
 */
namespace IXRARIX.Server.Handlers
{
    using GEst.Common;
    using GEst.Expression;
    using GEst.LogFile;
    using GEst.Parsing;
    using GEst.Processes.LowLevel;
    using IXRARIX.Entities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Xml;
    using RaldaVia.Common;
    using Path = GEst.Expression.Path;

    /// <summary>
    /// Handler for the processes listed in GetProcessKeys. All work happens in Prepare, with
    /// ConvertToFomsPayment and BuildPaymentData as helpers.
    /// </summary>
    internal sealed class CreatePaymentOrderXmlProcessHandler : BaseHandler
    {
        /// <summary>
        /// Component identity, set once by the static constructor to the pair IES /
        /// CreatePaymentOrderXmlProcessHandler.
        /// </summary>
        public static ComponentKey Key;

        static CreatePaymentOrderXmlProcessHandler()
        {
            Key = new ComponentKey("IES", "CreatePaymentOrderXmlProcessHandler");
        }

        /// <summary>
        /// Pairs each process name this handler answers with an object type name.
        /// UnLoadFomsPaymentProcess appears twice, with IES.FOMS_PAYMENT and with null, but Prepare
        /// still produces output for it only when the object is a FOMS_PAYMENT.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            return new()
            {
                new ProcessKey("PaymentOrderXmlProcess", "IES.MTR_SCHET"),
                new ProcessKey("UnLoadFomsPaymentProcess", "IES.FOMS_PAYMENT"),
                new ProcessKey("UnLoadFomsPaymentProcess", null),
                new ProcessKey("PaymentConvertProcess", null),
                new ProcessKey("UnLoadSchetsFomsPaymentName", "IES.PAYMENT_ORDER"),
                new ProcessKey("UnloadPaymentOrderName", null),
            };
        }

        /// <summary>
        /// Chooses a branch by process.Name, then pattern-matches process.Object. When the name
        /// matches but the object has another type, the branch is skipped and the later name checks
        /// fail, so nothing is written. Results go into processOutput[process], and
        /// processOutput["ParamName"] carries the suggested file name in the branches that yield a
        /// single file.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "PaymentOrderXmlProcess")
            {
                if (process.Object is MTR_SCHET schet)
                {
                    // Adds the schet file's name to the fetch list before Fetch, so SchetFile.Name
                    // is loaded for the output name built below.
                    schet.FetchAttributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                    schet.Fetch();
                    using var cmd = Parser.Current.GetCommand();
                    using var packConnection = Parser.Current.GetOpenedConnection();

                    cmd.Connection = packConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = 6000;
                    cmd.CommandText = "sp_GetSchetPaymentXml";
                    cmd.Parameters.Add(Parser.Current.CreateParameter("SchetID", schet.PrimaryKey));
                    using var rdr = cmd.ExecuteReader();
                    // The first column is read as the XML text. If several rows come back, each
                    // overwrites both outputs and the last row wins; with no rows, nothing is
                    // written.
                    while (rdr.Read())
                    {
                        string strFormattedXML = (string)rdr[0];
                        var formattedDoc = new XmlDocument();
                        using var stringReader = new StringReader(strFormattedXML);
                        // XmlDocument.Load throws on text that is not well-formed. Rewriting
                        // through an XmlWriter with OmitXmlDeclaration drops any XML declaration
                        // from the exported text.
                        formattedDoc.Load(stringReader);

                        var stringBuilder = new StringBuilder();
                        using (var myXmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                        {
                            formattedDoc.WriteContentTo(myXmlWriter);
                        }
                        // The output name is Z plus the schet file's name without extension plus
                        // .XML; for example, a file named ABC.zip gives ZABC.XML.
                        processOutput["ParamName"] = $"Z{System.IO.Path.GetFileNameWithoutExtension(schet.SchetFile.Name.Value)}.XML";
                        processOutput[process] = (Encoding.GetEncoding("Windows-1251").GetBytes(stringBuilder.ToString()));
                    }
                    return;
                }
            }
            if (process.Name == "UnLoadFomsPaymentProcess")
            {
                if (process.Object is FOMS_PAYMENT payment)
                {
                    // Loads the payment's orders together with each order's Schet, plus PaymentIs,
                    // in one fetch.
                    payment.FetchAttributes.Add(new Path(FOMS_PAYMENT.sicPaymentOrders, PAYMENT_ORDER.sipSchet));
                    payment.FetchAttributes.Add(new Path(FOMS_PAYMENT.sichPaymentIs));
                    payment.Fetch();
                    // A payment without orders yields a null result and no file, because the codes
                    // in the file name come from the first order's schet.
                    if (payment.PaymentOrders.Count == 0)
                    {
                        processOutput[process] = (null);
                        return;
                    }
                    // Only the first company settings entry and only the first order feed the
                    // name, even when the payment has several orders.
                    var company = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                    var paymentOrder = (PAYMENT_ORDER)payment.PaymentOrders[0];
                    string patientCode = string.Empty;
                    string schetCode = string.Empty;
                    var schet = (MTR_SCHET)paymentOrder.Schet;
                    schet.FetchAttributes.Add(new Path(MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD));
                    schet.FetchAttributes.Add(new Path(MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD));
                    schet.Fetch();

                    // With PaymentType 0, the company's code comes first in the name and the
                    // schet's TFOMS_OUT code second. With any other value, the schet's TFOMS_IN
                    // code comes first and the company's code second. ConvertToFomsPayment sets 0
                    // for MTR_SCHET_OUT and 1 for MTR_SCHET_IN.
                    if (payment.PaymentType.Value == 0)
                    {
                        schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                        patientCode = company.Company.Tfoms.TF_KOD.ToString();
                    }
                    else
                    {
                        schetCode = company.Company.Tfoms.TF_KOD.ToString();
                        patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                    }

                    // The name is PL, patientCode, schetCode, the last two digits of the current
                    // year, then the FomsPaymentNumber left-padded with zeros to four digits. For
                    // example, codes 12 and 34 with number 7 give PL1234, the two year digits,
                    // then 0007. Numbers above 9999 are not cut; they only lengthen the name.
                    string fileName = "PL" + patientCode + schetCode + DateTime.Now.Year.ToString().Substring(2)
                           + GenerateNumberProceses.Run("IES.FOMS_PAYMENT", "FomsPaymentNumber").ToString().PadLeft(4, '0');
                    using var cmd = Parser.Current.GetCommand();
                    using var packConnection = Parser.Current.GetOpenedConnection();

                    cmd.Connection = packConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = 6000;
                    cmd.CommandText = "sp_GetFomsPayment";
                    cmd.Parameters.Add(Parser.Current.CreateParameter("PaymentID", payment.PrimaryKey));
                    cmd.Parameters.Add(Parser.Current.CreateParameter("FileName", fileName));
                    using var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        Encoding enc = Encoding.GetEncoding(1251);
                        string strFormattedXML = (string) rdr[0];

                        // Stores the procedure's XML, declaration included, as a new PAYMENT_FILE
                        // linked to the payment before the export copy is built. This insert
                        // repeats for every row the procedure returns.
                        var paymentFile = PAYMENT_FILE.GetInstance(true);
                        paymentFile.Name.Value = fileName;
                        paymentFile.Content.Value = enc.GetBytes(strFormattedXML);
                        paymentFile.ApplayDate.Value = 1;
                        paymentFile.ProcessDate.Value = 1;
                        paymentFile.FomsPayment = payment;
                        KernelInsertProcess.Create(paymentFile).Run();

                        var formattedDoc = new XmlDocument();
                        using var stringReader = new StringReader(strFormattedXML);
                        formattedDoc.Load(stringReader);

                        var stringBuilder = new StringBuilder();
                        using (var myXmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                        {
                            formattedDoc.WriteContentTo(myXmlWriter);
                        }
                        // The declaration-free XML is packed as NAME.XML inside a FileZip whose
                        // content becomes the result, with NAME.OMS as the suggested name. The
                        // saved PAYMENT_FILE and the archive can therefore differ in the
                        // declaration.
                        var dir = new FileZip();
                        dir.Files.Add(new IXRARIX.Server.File(System.IO.Path.GetFileNameWithoutExtension(fileName) + ".XML", enc.GetBytes(stringBuilder.ToString())));
                        processOutput["ParamName"] = $"{System.IO.Path.GetFileNameWithoutExtension(fileName)}.OMS";
                        processOutput[process] = (dir.GetContent());
                    }
                    return;
                }
            }
            if (process.Name == "PaymentConvertProcess")
            {
                if (process.Object is QueryResult paymentOrders)
                {
                    // Counts only orders whose Schet is an MTR_SCHET. Each such order gets a new
                    // FOMS_PAYMENT through ConvertToFomsPayment, and the count is the result.
                    int count = 0;
                    foreach (PAYMENT_ORDER paymentOrder in paymentOrders)
                    {
                        // Schet is fetched so the type test below can see it. The TFOMS_IN and
                        // TFOMS_OUT codes are fetched next because ConvertToFomsPayment reads
                        // them.
                        paymentOrder.FetchAttributes.Add(new Path(PAYMENT_ORDER.sipSchet));
                        paymentOrder.Fetch();
                        if (paymentOrder.Schet is MTR_SCHET)
                        {
                            count++;
                            var schet = (MTR_SCHET)paymentOrder.Schet;
                            schet.FetchAttributes.Add(new Path(MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD));
                            schet.FetchAttributes.Add(new Path(MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD));
                            schet.Fetch();
                            ConvertToFomsPayment(schet, paymentOrder);
                        }
                    }
                    processOutput[process] = (count);
                    return;
                }
            }
            if (process.Name == "UnloadPaymentOrderName")
            {
                if (process.Object is QueryResult payments)
                {
                    // Maps each .OMS archive name to its zip bytes. Dictionary.Add throws if two
                    // rows yield the same name.
                    var buffer = new Dictionary<string, byte[]>();
                    foreach (PAYMENT_ORDER paymentOrder in payments)
                    {
                        // Skips orders without an MTR_SCHET or without a FOMS_PAYMENT. This branch
                        // calls no Fetch of its own before reading these objects and their TFOMS
                        // codes.
                        if (paymentOrder.Schet is MTR_SCHET schet && paymentOrder.FomsPayment != null)
                        {
                            var company = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                            string patientCode = string.Empty;
                            string schetCode = string.Empty;
                            if (paymentOrder.FomsPayment.PaymentType.Value == 0)
                            {
                                schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                                patientCode = company.Company.Tfoms.TF_KOD.ToString();
                            }
                            else
                            {
                                schetCode = company.Company.Tfoms.TF_KOD.ToString();
                                patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                            }

                            // Uses the same naming rule as UnLoadFomsPaymentProcess. A number is
                            // drawn for every qualifying order, even when the row's own name
                            // replaces the generated one below.
                            string fileName = "PL" + patientCode + schetCode + DateTime.Now.Year.ToString().Substring(2)
                               + GenerateNumberProceses.Run("IES.FOMS_PAYMENT", "FomsPaymentNumber").ToString().PadLeft(4, '0');
                            using var cmd = Parser.Current.GetCommand();
                            using var packConnection = Parser.Current.GetOpenedConnection();

                            cmd.Connection = packConnection;
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = 6000;
                            cmd.CommandText = "sp_GetPaymentPackFile";
                            cmd.Parameters.Add(Parser.Current.CreateParameter("PaymentOrderID", paymentOrder.PrimaryKey));
                            cmd.Parameters.Add(Parser.Current.CreateParameter("FileName", fileName));
                            using var rdr = cmd.ExecuteReader();
                            while (rdr.Read())
                            {
                                // Here the procedure returns two columns: a file name and the XML
                                // text.
                                string name = (string)rdr[0];
                                string strFormattedXML = (string)rdr[1];
                                var formattedDoc = new XmlDocument();
                                using var stringReader = new StringReader(strFormattedXML);
                                formattedDoc.Load(stringReader);

                                var stringBuilder = new StringBuilder();
                                using (var myXmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                                {
                                    formattedDoc.WriteContentTo(myXmlWriter);
                                }
                                // A returned name longer than one character replaces the generated
                                // name for this row and any later row of the same order; an empty
                                // or one-character name keeps it. Either way, the archive holds
                                // NAME.XML and is keyed NAME.OMS.
                                fileName = name.Length > 1 ? name : fileName;
                                var dir = new FileZip();
                                dir.Files.Add(new IXRARIX.Server.File(System.IO.Path.GetFileNameWithoutExtension(fileName) + ".XML", Encoding.GetEncoding("Windows-1251").GetBytes(stringBuilder.ToString())));
                                buffer.Add(System.IO.Path.GetFileNameWithoutExtension(fileName) + ".OMS", dir.GetContent());
                            }
                        }
                    }
                    // The result is the whole dictionary, which is empty when no order qualifies.
                    processOutput[process] = (buffer);
                    return;
                }
            }
            if (process.Name == "UnLoadSchetsFomsPaymentName")
            {
                if (process.Object is PAYMENT_ORDER payment)
                {
                    // Loads the order's Schet with both TFOMS codes, plus its FomsPayment, since
                    // the conversion and the nested export below read them.
                    payment.FetchAttributes.Add(new Path(PAYMENT_ORDER.sipSchet, MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD));
                    payment.FetchAttributes.Add(new Path(PAYMENT_ORDER.sipSchet, MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD));
                    payment.FetchAttributes.Add(new Path(PAYMENT_ORDER.sipFomsPayment));
                    payment.Fetch();
                    var schet = (MTR_SCHET)payment.Schet;
                    FOMS_PAYMENT? fomsPaymnet = null;
                    // An order that already has a FOMS_PAYMENT reuses it; otherwise
                    // ConvertToFomsPayment creates and inserts one first.
                    if (payment.FomsPayment != null)
                    {
                        fomsPaymnet = payment.FomsPayment;
                    }
                    else
                    {
                        fomsPaymnet = ConvertToFomsPayment(schet, payment);
                    }

                    // Runs UnLoadFomsPaymentProcess, which GetProcessKeys registers with this
                    // handler, for that payment. Its file name and bytes are copied into this
                    // process's output.
                    Process sendProcess = new Process("UnLoadFomsPaymentProcess", fomsPaymnet);
                    ProcessOutput buffer = sendProcess.Run();

                    processOutput["ParamName"] = (string)buffer["ParamName"];
                    processOutput[process] = ((byte[])buffer[sendProcess]);
                }
            }
        }

        /// <summary>
        /// Returns the PAYMENT_DATA for a TFOMS code, reusing a stored one only when exactly one
        /// matches. Otherwise it creates and inserts a new one filled from the F001_TFOMS record,
        /// where plat picks the OKPO, OKPODist and Address fields or their Out counterparts.
        /// </summary>
        public static PAYMENT_DATA BuildPaymentData(string tf_kod, bool plat)
        {
            Query expretions = new("IES.PAYMENT_DATA");
            PAYMENT_DATA? paymentData;
            Criteria paymentDataCondition = new();
            // Matches rows whose F001Tfoms has code tf_kod. The Or group below then requires that
            // F001Tfoms to agree with the row on INN, on BIK against BIC, or on OKTMO, and it is
            // added as a second condition next to the code test.
            paymentDataCondition.Add(new Criterion(new Path(PAYMENT_DATA.sipF001Tfoms, F001_TFOMS.siaTF_KOD), new ConstOperand(tf_kod)));
            Criteria requisitesCondition = new(ConditionType.Or);
            requisitesCondition.Add(new Criterion(new Path(PAYMENT_DATA.sipF001Tfoms, F001_TFOMS.siaINN), new Path(PAYMENT_DATA.siaINN)));
            requisitesCondition.Add(new Criterion(new Path(PAYMENT_DATA.sipF001Tfoms, F001_TFOMS.siaBIK), new Path(PAYMENT_DATA.siaBIC)));
            requisitesCondition.Add(new Criterion(new Path(PAYMENT_DATA.sipF001Tfoms, F001_TFOMS.siaOKTMO), new Path(PAYMENT_DATA.siaOKTMO)));
            paymentDataCondition.Add(requisitesCondition);
            expretions.Condition = paymentDataCondition;

            QueryResult paymentDatas = expretions.Run();
            // Zero matches and several matches both lead to a new record, so an ambiguous match
            // never picks one of the candidates.
            if (paymentDatas.Count == 1)
            {
                paymentData = paymentDatas[0] as PAYMENT_DATA;
                return paymentData;
            }
            else
            {
                paymentData = PAYMENT_DATA.GetInstance(true);
                F001_TFOMS? f001Tfoms = F001_TFOMS.GetInstance(tf_kod);
                f001Tfoms.Fetch();
                paymentData.F001Tfoms = f001Tfoms;
                // ConvertToFomsPayment passes true for outgoing schets (PaymentType 0) and false
                // for incoming ones (PaymentType 1).
                if (plat)
                {
                    paymentData.OKPO.Value = f001Tfoms.OKPO.Value;
                    paymentData.OKPODist.Value = f001Tfoms.OKPODist.Value;
                    paymentData.Address.Value = f001Tfoms.ADDRESS.Value;
                }
                else
                {
                    paymentData.OKPO.Value = f001Tfoms.OKPOOut.Value;
                    paymentData.OKPODist.Value = f001Tfoms.OKPODistOut.Value;
                    paymentData.Address.Value = f001Tfoms.AddressOut.Value;
                }
                // Phone, executor and assistant contacts are copied the same way whatever plat is.
                paymentData.Phone.Value = f001Tfoms.PHONE.Value;
                paymentData.Executor.Value = f001Tfoms.Executor.Value;
                paymentData.ExecutorPhone.Value = f001Tfoms.ExecutorPhone.Value;
                paymentData.Assistant.Value = f001Tfoms.Assistant.Value;
                paymentData.AssistantPhone.Value = f001Tfoms.AssistantPhone.Value;
                KernelInsertProcess.Create(paymentData).Run();
            }
            return paymentData;
        }

        /// <summary>
        /// Creates a FOMS_PAYMENT for one order and fills its number, date and PRED from the order.
        /// It chooses PaymentType and PayerData from the schet's kind, links order and payment both
        /// ways, and inserts the payment.
        /// </summary>
        private FOMS_PAYMENT ConvertToFomsPayment(MTR_SCHET schet, PAYMENT_ORDER paymentOrder)
        {
            // The company's own TFOMS code selects the F001_TFOMS record, whose OrderNum becomes
            // the payment number when the order's Number is null or empty.
            string forRep_TF_Kod = CompanySettingsHolder.CurrentHolder.GetValues()[0].Company.Tfoms.TF_KOD.Value.ToString();
            FOMS_PAYMENT? fomsPayment = FOMS_PAYMENT.GetInstance(true);
            F001_TFOMS? tfoms = F001_TFOMS.GetInstance(forRep_TF_Kod);
            tfoms.Fetch();

            fomsPayment.N_PLPR.Value = String.IsNullOrEmpty(paymentOrder.Number.Value) || paymentOrder.Number.Value == "" ? tfoms.OrderNum.Value : paymentOrder.Number.Value;
            fomsPayment.D_PLPR.Value = paymentOrder.OrderDate.Value;
            fomsPayment.PRED.Value = paymentOrder.PRED.Value;
            // MTR_SCHET_IN gives PaymentType 1, with payer data for the TFOMS_IN code;
            // MTR_SCHET_OUT gives 0, with the TFOMS_OUT code. For MTR_SCHET_CORRECT, its SchetMain
            // decides: MTR_SCHET_IN counts as incoming, anything else as outgoing. The codes are
            // read from schet, not from SchetMain.
            if (paymentOrder.Schet is MTR_SCHET_IN)
            {
                string patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                fomsPayment.PaymentType.Value = (1);
                fomsPayment.PayerData = BuildPaymentData(patientCode, false);
            }
            else if (paymentOrder.Schet is MTR_SCHET_OUT)
            {
                string schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                fomsPayment.PaymentType.Value = (0);
                fomsPayment.PayerData = BuildPaymentData(schetCode, true);
            }
            else if (paymentOrder.Schet is MTR_SCHET_CORRECT mtr_SCHET_CORRECT)
            {
                mtr_SCHET_CORRECT.FetchAttributes.Add(new Path(SCHET.sipSchetMain));
                mtr_SCHET_CORRECT.Fetch();
                if (mtr_SCHET_CORRECT.SchetMain is MTR_SCHET_IN)
                {
                    string patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                    fomsPayment.PaymentType.Value = (1);
                    fomsPayment.PayerData = BuildPaymentData(patientCode, false);
                }
                else
                {
                    string schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                    fomsPayment.PaymentType.Value = (0);
                    fomsPayment.PayerData = BuildPaymentData(schetCode, true);
                }
            }
            // If Schet is none of the three types, the payment is still linked and inserted, with
            // PaymentType and PayerData left as GetInstance created them.
            paymentOrder.FomsPayment = fomsPayment;
            fomsPayment.PaymentOrders.Add(paymentOrder);
            KernelInsertProcess.Create(fomsPayment).Run();
            return fomsPayment;
        }
    }
}
