namespace IXRARIX.Server.Handlers
{
    using GEst.Expression;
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
    /// Export handler for payment orders between funds. ExecuteProcess dispatches on process.Type.
    /// A branch whose Data has an unexpected type falls through to the next check and ends with no
    /// output set.
    /// </summary>
    internal sealed class CreatePaymentOrderXmlProcessHandler : BaseHandler
    {
        public static ComponentKey Key;

        static CreatePaymentOrderXmlProcessHandler()
        {
            Key = new ComponentKey("IES", "CreatePaymentOrderXmlProcessHandler");
        }

        /// <summary>
        /// Each descriptor pairs a process type with the entity it runs on. A null entity registers
        /// the type without a bound entity, so UnLoadFomsPaymentProcess is listed both ways.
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

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "PaymentOrderXmlProcess")
            {
                if (process.Object is MTR_SCHET schet)
                {
                    // The file name is read below to build the output name, so it has to be loaded
                    // before the reader loop starts.
                    schet.LoadProperty(x => x.SchetFile.FileName);
                    schet.LogLoad();
                    using var cmd = IESDataAccessLayer.CreateCommand();
                    using var packConnection = IESDataAccessLayer.GetConnection();

                    cmd.Connection = packConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = FwkSupporting.DBTimeout;
                    cmd.CommandText = "sp_GetSchetPaymentXml";
                    cmd.Parameters.Add(IESDataAccessLayer.CreateParameter(cmd, "SchetID", schet.ID));
                    using var rdr = cmd.ExecuteReader();
                    // Every row overwrites ParamName and the output bytes, so only the last row
                    // returned by the procedure survives.
                    while (rdr.Read())
                    {
                        string strFormattedXML = (string)rdr[0];
                        var formattedDoc = new XmlDocument();
                        using var stringReader = new StringReader(strFormattedXML);
                        // Loading and rewriting through XmlWriter drops the XML declaration. The
                        // declaration text could name an encoding other than the Windows-1251
                        // bytes produced below.
                        formattedDoc.Load(stringReader);

                        var stringBuilder = new StringBuilder();
                        using (var myXmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                        {
                            formattedDoc.WriteContentTo(myXmlWriter);
                        }
                        // For example, a schet file "ABC.xml" gives the output name "ZABC.XML".
                        processOutput["ParamName"] = $"Z{schet.SchetFile.FileName.RemoveExtention()}.XML";
                        processOutput.SetResult(process, Encoding.GetEncoding("Windows-1251").GetBytes(stringBuilder.ToString()));
                    }
                    return;
                }
            }
            if (process.Name == "UnLoadFomsPaymentProcess")
            {
                if (process.Object is FOMS_PAYMENT payment)
                {
                    // Loading through PaymentOrders[0] brings in the first order's Schet. The
                    // Count check comes after this load.
                    payment.LoadProperty(x=>x.PaymentOrders[0].Schet);
                    payment.PaymentIs.LoadMemberProperties();
                    payment.LogLoad();
                    // With no payment orders there is no schet to take the fund codes from, so the
                    // output is set to null and nothing is stored.
                    if (payment.PaymentOrders.Count == 0)
                    {
                        processOutput.SetResult(process, null);
                        return;
                    }
                    var company = ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[0];
                    var paymentOrder = (PAYMENT_ORDER)payment.PaymentOrders[0];
                    string patientCode = string.Empty;
                    string schetCode = string.Empty;
                    var schet = (MTR_SCHET)paymentOrder.Schet;
                    schet.LoadProperty(x => x.TFOMS_IN.TF_KOD);
                    schet.LoadProperty(x => x.TFOMS_OUT.TF_KOD);
                    schet.LogLoad();

                    // PaymentType 0 names the outgoing fund's code second and our own fund first.
                    // Any other value puts our fund second and the incoming fund first.
                    // ConvertToFomsPayment sets 0 for MTR_SCHET_OUT and 1 for MTR_SCHET_IN.
                    if ((int)payment.PaymentType == 0)
                    {
                        schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                        patientCode = company.TFOMS.TF_KOD.ToString();
                    }
                    else
                    {
                        schetCode = company.TFOMS.TF_KOD.ToString();
                        patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                    }

                    // The name is "PL", then two fund codes, the last two year digits, and the max
                    // FomsPaymentNumber padded to 4 digits. For example, codes 77 and 50 in 2024
                    // with max 12 give "PL77502400012". A number over 9999 is not cut down, so the
                    // name grows longer.
                    string fileName = "PL" + patientCode + schetCode + DateTime.Now.Year.ToString().Right(2)
                           + EntitiesHelper.FindMaxAccountNumber("IES.FOMS_PAYMENT", keyProperty: "FomsPaymentNumber").ToString().PadLeft(4, '0');
                    using var cmd = IESDataAccessLayer.CreateCommand();
                    using var packConnection = IESDataAccessLayer.GetConnection();

                    cmd.Connection = packConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = FwkSupporting.DBTimeout;
                    cmd.CommandText = "sp_GetFomsPayment";
                    cmd.Parameters.Add(IESDataAccessLayer.CreateParameter(cmd, "PaymentID", payment.ID));
                    cmd.Parameters.Add(IESDataAccessLayer.CreateParameter(cmd, "FileName", fileName));
                    using var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Code page 1251 and "Windows-1251" name the same encoding. Both the
                        // stored file and the archive entry use it.
                        Encoding enc = Encoding.GetEncoding(1251);
                        string strFormattedXML = (string) rdr[0];

                        var paymentFile = (PAYMENT_FILE) EntitiesHelper.CreateEntity("IES.PAYMENT_FILE", true);
                        paymentFile.FileName.SetVal(fileName);
                        paymentFile.OrderFile.SetVal(enc.GetBytes(strFormattedXML));
                        // ApplayDate and ProcessDate are both set to the constant 1.
                        paymentFile.ApplayDate.SetVal(1);
                        paymentFile.ProcessDate.SetVal(1);
                        paymentFile.Payment = payment;
                        // The stored file keeps the procedure's raw XML, declaration included. The
                        // archive entry below is the rewritten form without the declaration.
                        paymentFile.LogSave();

                        var formattedDoc = new XmlDocument();
                        using var stringReader = new StringReader(strFormattedXML);
                        formattedDoc.Load(stringReader);

                        var stringBuilder = new StringBuilder();
                        using (var myXmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { OmitXmlDeclaration = true }))
                        {
                            formattedDoc.WriteContentTo(myXmlWriter);
                        }
                        // Each archive holds one .XML entry and is returned under the same base
                        // name with an .OMS extension.
                        var dir = new ZipArchive();
                        dir.Files.Add(new FileAttachment(fileName.RemoveExtention() + ".XML", enc.GetBytes(stringBuilder.ToString())));
                        processOutput["ParamName"] = $"{fileName.RemoveExtention()}.OMS";
                        processOutput.SetResult(process, dir.GetBytes());
                    }
                    return;
                }
            }
            if (process.Name == "PaymentConvertProcess")
            {
                if (process.Object is QueryResult paymentOrders)
                {
                    int count = 0;
                    foreach (PAYMENT_ORDER paymentOrder in paymentOrders)
                    {
                        paymentOrder.LoadMemberProperties();
                        paymentOrder.LogLoad();
                        // Orders whose Schet is not an MTR_SCHET are skipped and not counted. The
                        // output is the number actually converted.
                        if (paymentOrder.Schet is MTR_SCHET)
                        {
                            count++;
                            var schet = (MTR_SCHET)paymentOrder.Schet;
                            schet.LoadProperty(x => x.TFOMS_IN.TF_KOD);
                            schet.LoadProperty(x => x.TFOMS_OUT.TF_KOD);
                            schet.LogLoad();
                            // A new FOMS_PAYMENT is always created here, even if the order already
                            // has a Payment. Running this twice on the same order links it to a
                            // second payment.
                            ConvertToFomsPayment(schet, paymentOrder);
                        }
                    }
                    processOutput.SetResult(process, count);
                    return;
                }
            }
            if (process.Name == "UnloadPaymentOrderName")
            {
                if (process.Object is QueryResult payments)
                {
                    var buffer = new Dictionary<string, byte[]>();
                    foreach (PAYMENT_ORDER paymentOrder in payments)
                    {
                        // Orders without an existing Payment are skipped here. They are not
                        // converted, unlike in UnLoadSchetsFomsPaymentName.
                        if (paymentOrder.Schet is MTR_SCHET schet && paymentOrder.Payment != null)
                        {
                            var company = ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[0];
                            string patientCode = string.Empty;
                            string schetCode = string.Empty;
                            if ((int)paymentOrder.Payment.PaymentType == 0)
                            {
                                schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                                patientCode = company.TFOMS.TF_KOD.ToString();
                            }
                            else
                            {
                                schetCode = company.TFOMS.TF_KOD.ToString();
                                patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                            }

                            // This is the same name rule as in UnLoadFomsPaymentProcess. It is
                            // only a fallback, because a name returned by the procedure takes its
                            // place below.
                            string fileName = "PL" + patientCode + schetCode + DateTime.Now.Year.ToString().Right(2)
                               + EntitiesHelper.FindMaxAccountNumber("IES.FOMS_PAYMENT", keyProperty: "FomsPaymentNumber").ToString().PadLeft(4, '0');
                            using var cmd = IESDataAccessLayer.CreateCommand();
                            using var packConnection = IESDataAccessLayer.GetConnection();

                            cmd.Connection = packConnection;
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = FwkSupporting.DBTimeout;
                            cmd.CommandText = "sp_GetPaymentPackFile";
                            cmd.Parameters.Add(IESDataAccessLayer.CreateParameter(cmd, "PaymentOrderID", paymentOrder.ID));
                            cmd.Parameters.Add(IESDataAccessLayer.CreateParameter(cmd, "FileName", fileName));
                            using var rdr = cmd.ExecuteReader();
                            while (rdr.Read())
                            {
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
                                // A procedure name of length 0 or 1 counts as empty and keeps the
                                // generated name. This reassigns fileName, so later rows fall back
                                // to this row's name instead of the generated one.
                                fileName = name.Length > 1 ? name : fileName;
                                var dir = new ZipArchive();
                                dir.Files.Add(new FileAttachment(fileName.RemoveExtention() + ".XML", Encoding.GetEncoding("Windows-1251").GetBytes(stringBuilder.ToString())));
                                // Dictionary.Add throws on a duplicate key. Two rows or orders
                                // that produce the same .OMS name abort the whole export.
                                buffer.Add(fileName.RemoveExtention() + ".OMS", dir.GetBytes());
                            }
                        }
                    }
                    processOutput.SetResult(process, buffer);
                    return;
                }
            }
            if (process.Name == "UnLoadSchetsFomsPaymentName")
            {
                if (process.Object is PAYMENT_ORDER payment)
                {
                    // The casts inside the load paths assume Schet is an MTR_SCHET. The cast below
                    // makes the same assumption.
                    payment.LoadProperty(x => ((MTR_SCHET)x.Schet).TFOMS_IN.TF_KOD);
                    payment.LoadProperty(x => ((MTR_SCHET)x.Schet).TFOMS_OUT.TF_KOD);
                    payment.LoadProperty(x => x.Schet);
                    payment.LoadMemberProperties();
                    payment.LogLoad();
                    var schet = (MTR_SCHET)payment.Schet;
                    FOMS_PAYMENT? fomsPaymnet = null;
                    if (payment.Payment != null)
                    {
                        fomsPaymnet = payment.Payment;
                    }
                    else
                    {
                        // An order without a payment is converted and saved first, so the unload
                        // always has a FOMS_PAYMENT to work on.
                        fomsPaymnet = ConvertToFomsPayment(schet, payment);
                    }

                    Process sendProcess = GetFomsSchetSend(fomsPaymnet);
                    // The export runs as a separate process, and its ParamName and bytes are
                    // copied straight into this output.
                    ProcessOutput buffer = sendProcess.Execute();

                    processOutput["ParamName"] = (string)buffer.Get("ParamName");
                    processOutput.SetResult(process, (byte[])buffer.Get(sendProcess));
                }
            }
        }

        /// <summary>
        /// Finds the PAYMENT_DATA linked to the fund with code tf_kod whose INN, BIK or OKTMO
        /// matches. A new record is created when the search does not return exactly one.
        /// </summary>
        public static PAYMENT_DATA BuildPaymentData(string tf_kod, bool plat)
        {
            EntityQuery expretions = new("IES.PAYMENT_DATA");
            PAYMENT_DATA? paymentData;
            ConditionGroup paymentDataCondition = new();
            ConditionGroup tfomsCondition = new("IES.F001_TFOMS");
            tfomsCondition.Conditions.Add(new FilterCondition(new Path(EntitiesHelper.GetProperty<F001_TFOMS>(x => x.TF_KOD)), tf_kod));
            ConditionGroup requisitesCondition = new(ConditionType.Or);
            requisitesCondition.Conditions.Add(new FilterCondition(new Path(EntitiesHelper.GetProperty<F001_TFOMS>(x => x.INN)), new Path(EntitiesHelper.GetProperty<PAYMENT_DATA>(x => x.INN), EntExpNamespace.J)));
            requisitesCondition.Conditions.Add(new FilterCondition(new Path(EntitiesHelper.GetProperty<F001_TFOMS>(x => x.BIK)), new Path(EntitiesHelper.GetProperty<PAYMENT_DATA>(x => x.BIC), EntExpNamespace.J)));
            requisitesCondition.Conditions.Add(new FilterCondition(new Path(EntitiesHelper.GetProperty<F001_TFOMS>(x => x.OKTMO)), new Path(EntitiesHelper.GetProperty<PAYMENT_DATA>(x => x.OKTMO), EntExpNamespace.J)));
            tfomsCondition.Conditions.Add(requisitesCondition);
            paymentDataCondition.Conditions.Add(tfomsCondition);

            QueryResult paymentDatas = expretions.FetchEntity(paymentDataCondition);
            // Zero matches, or several ambiguous ones, both lead to a new record. Repeated calls
            // in the ambiguous case keep adding records.
            if (paymentDatas.Count == 1)
            {
                paymentData = paymentDatas[0] as PAYMENT_DATA;
                return paymentData;
            }
            else
            {
                paymentData = EntitiesHelper.CreateEntity("IES.PAYMENT_DATA", true) as PAYMENT_DATA;
                F001_TFOMS? f001Tfoms = EntitiesHelper.CreateEntity("IES.F001_TFOMS", tf_kod) as F001_TFOMS;
                f001Tfoms.LoadMemberProperties();
                f001Tfoms.LogLoad();
                paymentData.Member.Set(f001Tfoms);
                // plat selects the payer's OKPO and address fields. Otherwise the ...Out fields
                // are used. Phone and staff details are the same in both cases.
                if (plat)
                {
                    paymentData.OKPO = f001Tfoms.OKPO;
                    paymentData.OKPODist = f001Tfoms.OKPODist;
                    paymentData.Address = f001Tfoms.Address;
                }
                else
                {
                    paymentData.OKPO = f001Tfoms.OKPOOut;
                    paymentData.OKPODist = f001Tfoms.OKPODistOut;
                    paymentData.Address = f001Tfoms.AddressOut;
                }
                paymentData.Phone = f001Tfoms.Phone;
                paymentData.Executor = f001Tfoms.Executor;
                paymentData.ExecutorPhone = f001Tfoms.ExecutorPhone;
                paymentData.Assistant = f001Tfoms.Assistant;
                paymentData.AssistantPhone = f001Tfoms.AssistantPhone;
                paymentData.LogSave();
            }
            return paymentData;
        }

        /// <summary>
        /// Builds and saves a FOMS_PAYMENT for one order and links the two in both directions. The
        /// type and file name depend on the schet kind. A correction uses the kind of its main
        /// schet.
        /// </summary>
        private FOMS_PAYMENT ConvertToFomsPayment(MTR_SCHET schet, PAYMENT_ORDER paymentOrder)
        {
            string forRep_TF_Kod = ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[0].TFOMS.TF_KOD.ToString();
            FOMS_PAYMENT? fomsPayment = (FOMS_PAYMENT)EntitiesHelper.CreateEntity("IES.FOMS_PAYMENT", true);
            F001_TFOMS? tfoms = (F001_TFOMS)EntitiesHelper.CreateEntity("IES.F001_TFOMS", forRep_TF_Kod);
            tfoms.LoadMemberProperties();
            tfoms.LogLoad();

            // An empty order number falls back to the number stored on our own fund. The second
            // test is already covered by IsNullOrEmpty.
            fomsPayment.PaymentNumber.SetVal(String.IsNullOrEmpty(paymentOrder.Number) || paymentOrder.Number == "" ? tfoms.OrderNum : paymentOrder.Number);
            fomsPayment.OrderDate.SetVal(paymentOrder.OrderDate);
            fomsPayment.Purpose.SetVal(paymentOrder.Purpose);
            if (paymentOrder.Schet is MTR_SCHET_IN)
            {
                string patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                fomsPayment.PaymentType.SetVal(1);
                fomsPayment.OMSFileName = PaymentOrderHandlerFactory.CreateFileName(patientCode, false);
            }
            else if (paymentOrder.Schet is MTR_SCHET_OUT)
            {
                string schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                fomsPayment.PaymentType.SetVal(0);
                fomsPayment.OMSFileName = PaymentOrderHandlerFactory.CreateFileName(schetCode, true);
            }
            else if (paymentOrder.Schet is MTR_SCHET_CORRECT mtr_SCHET_CORRECT)
            {
                mtr_SCHET_CORRECT.LoadProperty(EntitiesHelper.GetProperty<SCHET>(x => x.SchetMain));
                mtr_SCHET_CORRECT.LogLoad();
                if (mtr_SCHET_CORRECT.SchetMain is MTR_SCHET_IN)
                {
                    string patientCode = schet.TFOMS_IN.TF_KOD.ToString();
                    fomsPayment.PaymentType.SetVal(1);
                    fomsPayment.OMSFileName = PaymentOrderHandlerFactory.CreateFileName(patientCode, false);
                }
                else
                {
                    string schetCode = schet.TFOMS_OUT.TF_KOD.ToString();
                    fomsPayment.PaymentType.SetVal(0);
                    fomsPayment.OMSFileName = PaymentOrderHandlerFactory.CreateFileName(schetCode, true);
                }
            }
            // Both sides of the link are set before saving, so the saved payment carries this
            // order.
            paymentOrder.Payment = fomsPayment;
            fomsPayment.PaymentOrders.Add(paymentOrder);
            fomsPayment.LogSave();
            return fomsPayment;
        }
    }
}
