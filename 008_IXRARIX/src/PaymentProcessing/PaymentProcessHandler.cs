/*
 * Produces payment documents and payment records for claims accounts. Execute branches on the
 * process's QueryCategory and acts only when process.Tag has the type that branch expects. The
 * export branches load the needed entity fields, run a stored procedure that returns XML text,
 * re-serialize it indented, encode it as Windows-1251 bytes and write a file name plus the bytes
 * into processOutput. The conversion branches call UpdateSchet to build a FOMS_PAYMENT from a
 * payment order, and UpdateSchet calls BuildPaymentData to reuse or create the payee record. The
 * last branch runs an UnLoadFomsPaymentProcess as a nested process and copies its outputs back.
 */
namespace PaymentProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using FOMS.Chart.Dictionaries;
    using FOMS.Common;
    using FOMS.Server;
    using IXRARIX.Entities;
    using GEst.Expression;
    using RequestWebApi;
    using System.Xml;
    using ValidationCore;
    using RaldaVia.Entities;
    using RaldaVia.WebApi;

    /// <summary>
    /// Stateless handler: every branch works only on the process's Tag and the shared company
    /// settings, so no data carries over between calls.
    /// </summary>
    internal sealed class PaymentProcessHandler : ProcessBase
    {
        /// <summary>
        /// Category strings are compared exactly. An unknown category, or a Tag of the wrong type,
        /// returns without writing anything to processOutput.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.QueryCategory == "PaymentOrderXmlProcess")
            {
                if (process.Tag is MTR_SCHET)
                {
                    MTR_SCHET schet = (MTR_SCHET)process.Tag;
                    // The file reference is loaded first so that its siaName can be read when the
                    // output name is built inside the reader loop below.
                    this.loadEntity(schet, new LoadParams(new Path<SCHET>(p => p.silSchetFile)));
                    schet.silSchetFile.Load(new_Fields(FILE.siaName));
                    schet.Save();

                    // Command and connection are built for the same target; the command only gets
                    // the connection after it is opened, and both are disposed when the using
                    // blocks end.
                    using (IDbCommand cmd = Enviroment.CurrentConfiguration().createCommand(Target.CurrentTargetForEntityType(""), "sp_GetSchetPaymentXml", CommandType.StoredProcedure))
                    using (IDbConnection cn = Enviroment.CurrentConfiguration().createConnection(Target.CurrentTargetForEntityType("")))
                    {
                        cn.Open();
                        cmd.Connection = cn;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = Utils.CommandTimeout;
                        cmd.add_param(new Target(), "sp_GetSchetPaymentXml");
                        cmd.Parameters.Add(Enviroment.CurrentConfiguration().createParameter(Target.CurrentTargetForEntityType(""), "SchetID", schet.ID));
                        using (IDataReader rdr = (IDataReader)cmd.Load())
                        {
                            // Each row repeats both SetValue calls with the same "ParamName" key
                            // and the same process key.
                            while (rdr.Read())
                            {
                                // Column 0 must hold non-null text; a DBNull value makes the
                                // string cast throw.
                                string xml = (string)rdr[0];
                                XmlDocument document = new XmlDocument();
                                StringReader sr = new StringReader(xml);
                                document.Load(sr);
                                // Loading and rewriting the document normalises the procedure's
                                // XML into indented text before it is encoded.
                                StringBuilder sb = new StringBuilder();
                                using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                {
                                    document.WriteContentTo(writer);
                                }
                                // The download name is "Z" plus the stored file name plus ".XML";
                                // a siaName of "ABC" gives "ZABC.XML".
                                processOutput.SetValue("ParamName", String.Format("Z{0}.XML", schet.silSchetFile.siaName.Simbol()));
                                processOutput.SetValue(process, Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString()));
                                sr.Close();
                            }
                        }
                    }
                }
            }
            else if (process.QueryCategory == "UnLoadFomsPaymentProcess")
            {

                if (process.Tag is FOMS_PAYMENT)
                {
                    FOMS_PAYMENT payment = (FOMS_PAYMENT)process.Tag;
                    this.loadEntity(payment, new LoadParams(new Path<FOMS_PAYMENT>(p => p.sicPaymentOrders,
                        new Path<PAYMENT_ORDER>(po => po.sipSchet))));

                    payment.Load(new_Fields(FOMS_PAYMENT.sichPaymentIs));
                    payment.Save();

                    // With no orders the output is set to null and the method returns before any
                    // file number is taken from the configurator.
                    if (payment.sicPaymentOrders.Count == 0)
                    {
                        processOutput.SetValue(process, null);
                        return;
                    }

                    COMPANY_SETTINGS settings = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).CurrentSettings()[0];

                    // Only the first order's schet supplies the fund codes for the file name,
                    // whatever the other orders point to.
                    PAYMENT_ORDER firstOrder = (PAYMENT_ORDER)payment.sicPaymentOrders[0];

                    String FMOCode = "";
                    String TFOMS = "";

                    MTR_SCHET schet = (MTR_SCHET)firstOrder.sipSchet.Load();
                    schet.sipTFOMS_IN.Load(new_Fields(F001_TFOMS.siaTF_KOD));
                    schet.sipTFOMS_OUT.Load(new_Fields(F001_TFOMS.siaTF_KOD));
                    schet.Save();
                    // Type 0 (set by UpdateSchet for MTR_SCHET_OUT) puts the company's own OKATO
                    // first and the incoming fund code second. Any other type puts the outgoing
                    // fund code first and the company OKATO second.
                    if (payment.siaType.Current == 0)
                    {
                        TFOMS = settings.siaOKATO.Simbol();
                        FMOCode = (String)schet.sipTFOMS_IN.F001.siaTF_KOD.Simbol();
                    }
                    else
                    {
                        TFOMS = (String)schet.sipTFOMS_OUT.F001.siaTF_KOD.Simbol();
                        FMOCode = settings.siaOKATO.Simbol();
                    }

                    // The name is "PL" + TFOMS + FMOCode + the last two digits of the current year
                    // + the next sequence number padded to four digits. With TFOMS "45", FMOCode
                    // "77" and number "7" it becomes "PL4577", the year digits, then "0007". "D4"
                    // only sets a minimum width, so 12345 stays five digits, and a non-numeric
                    // counter value makes Int32.Parse throw. Every call uses up one number.
                    string FileName = String.Join("", new string[] { "PL", TFOMS, FMOCode, DateTime.Now.Year.ToString().Substring(2), Int32.Parse(Configurator.CurrentConfigurator().getNextNumber("IES.FOMS_PAYMENT", "FomsPaymentNumber")).ToString("D4") });
                    using (IDbCommand cmd = Enviroment.CurrentConfiguration().createCommand(Target.CurrentTargetForEntityType(""), "sp_GetFomsPayment", CommandType.StoredProcedure))
                    using (IDbConnection cn = Enviroment.CurrentConfiguration().createConnection(Target.CurrentTargetForEntityType("")))
                    {
                        cn.Open();
                        cmd.Connection = cn;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = Utils.CommandTimeout;
                        cmd.add_param(new Target(), "sp_GetFomsPayment");
                        cmd.Parameters.Add(Enviroment.CurrentConfiguration().createParameter(Target.CurrentTargetForEntityType(""), "PaymentID", payment.ID));
                        cmd.Parameters.Add(Enviroment.CurrentConfiguration().createParameter(Target.CurrentTargetForEntityType(""), "FileName", FileName));
                        using (IDataReader rdr = (IDataReader)cmd.Load())
                        {
                            while (rdr.Read())
                            {
                                // Code page 1251 here is the same encoding as the "Windows-1251"
                                // name used for the package bytes.
                                Encoding encoding = Encoding.GetEncoding(1251);
                                string content = (string)rdr[0];
                                // The stored PAYMENT_FILE keeps the procedure's raw text, not the
                                // indented copy, and is marked unloaded and valid and linked to
                                // this payment. A new record is saved for each returned row.
                                PAYMENT_FILE file = (PAYMENT_FILE)Enviroment.NewObject("IES.PAYMENT_FILE", true);
                                file.siaName.Set(FileName);
                                file.fiaData.Content(encoding.GetBytes(content));
                                file.silUnLoaded.Set(1);
                                file.silValid.Set(1);
                                file.sicPayment.Set(payment);
                                file.Save();

                                XmlDocument document = new XmlDocument();
                                StringReader sr = new StringReader(content);
                                document.Load(sr);
                                StringBuilder sb = new StringBuilder();
                                using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                {
                                    document.WriteContentTo(writer);
                                }
                                // The output is a package holding one entry, FileName.XML, with
                                // the indented bytes. The name offered for it is FileName.OMS.
                                ProcessFileCollection package = new ProcessFileCollection();
                                package.Files.Add(new PackageFile(String.Concat(FileName, ".XML"), Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString())));
                                processOutput.SetValue("ParamName", String.Format("{0}.OMS", FileName));
                                processOutput.SetValue(process, package.ToArray());
                                sr.Close();
                            }
                        }
                    }
                }
            }
            else if (process.QueryCategory == "PaymentConvertProcess")
            {
                if (process.Tag is TRANSFERRED_ENTITYLIST)
                {
                    // count counts only the orders whose schet is an MTR_SCHET; any other order is
                    // skipped without comment.
                    int count = 0;
                    foreach (PAYMENT_ORDER order in (TRANSFERRED_ENTITYLIST)process.Tag)
                    {
                        this.loadEntity(order, new LoadParams(new Path<PAYMENT_ORDER>(p => p.sipSchet,
                                                                                        p => p.siaOrderDate,
                                                                                        p => p.siaNumber,
                                                                                        p => p.siaPRED)));

                        if (order.sipSchet.Load() is MTR_SCHET)
                        {
                            count++;
                            MTR_SCHET schet = (MTR_SCHET)order.sipSchet.Load();
                            // Both the incoming and outgoing fund codes are loaded because
                            // UpdateSchet reads one or the other depending on the schet subtype.
                            this.loadEntity(schet, new LoadParams(new Path<MTR_SCHET>(p => p.sipTFOMS_IN.F001.siaTF_KOD,
                                                                                                        p => p.sipTFOMS_OUT.F001.siaTF_KOD)));
                            // order.sipPayment is not checked, so each run creates a new
                            // FOMS_PAYMENT for every qualifying order.
                            this.UpdateSchet(schet, order);
                        }
                    }
                    processOutput.SetValue(process, count);
                }
            }
            else if (process.QueryCategory == "UnloadPaymentOrderName")
            {
                if (process.Tag is TRANSFERRED_ENTITYLIST)
                {
                    // Keys are the .OMS file names. Dictionary.Add throws if two rows produce the
                    // same name.
                    Dictionary<String, byte[]> omss = new Dictionary<string, byte[]>();
                    foreach (PAYMENT_ORDER order in (TRANSFERRED_ENTITYLIST)process.Tag)
                    {
                        // Orders without a payment, or whose schet is not an MTR_SCHET, add
                        // nothing to the result.
                        if (order.sipSchet.Load() is MTR_SCHET && order.sipPayment.Load() != null)
                        {
                            COMPANY_SETTINGS settings = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).CurrentSettings()[0];

                            String TFOMS = String.Empty;
                            String FMOCode = String.Empty;
                            MTR_SCHET schet = (MTR_SCHET)order.sipSchet.Load();
                            // Same direction rule as the UnLoadFomsPaymentProcess branch, built
                            // here from each order's own payment type and schet.
                            if (((FOMS_PAYMENT)order.sipPayment.Load()).siaType.Current == 0)
                            {
                                FMOCode = (String)schet.sipTFOMS_IN.F001.siaTF_KOD.Simbol();
                                TFOMS = settings.siaOKATO.Simbol();
                            }
                            else
                            {
                                FMOCode = settings.siaOKATO.Simbol();
                                TFOMS = (String)schet.sipTFOMS_OUT.F001.siaTF_KOD.Simbol();
                            }


                            using (IDbCommand cmd = Enviroment.CurrentConfiguration().createCommand(Target.CurrentTargetForEntityType(""), "sp_GetPaymentPackFile", CommandType.StoredProcedure))
                            using (IDbConnection cn = Enviroment.CurrentConfiguration().createConnection(Target.CurrentTargetForEntityType("")))
                            {
                                // A fresh sequence number is taken for each qualifying order, even
                                // when the procedure later supplies its own file name.
                                string FileName = String.Join("", new string[] { "PL", TFOMS, FMOCode, DateTime.Now.Year.ToString().Substring(2), Int32.Parse(Configurator.CurrentConfigurator().getNextNumber("IES.FOMS_PAYMENT", "FomsPaymentNumber")).ToString("D4") });
                                cn.Open();
                                cmd.Connection = cn;
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = Utils.CommandTimeout;
                                cmd.add_param(new Target(), "sp_GetPaymentPackFile");
                                cmd.Parameters.Add(Enviroment.CurrentConfiguration().createParameter(Target.CurrentTargetForEntityType(""), "PaymentOrderID", order.ID));
                                cmd.Parameters.Add(Enviroment.CurrentConfiguration().createParameter(Target.CurrentTargetForEntityType(""), "FileName", FileName));
                                using (IDataReader rdr = (IDataReader)cmd.Load())
                                {
                                    while (rdr.Read())
                                    {
                                        string fileName = (string)rdr[0];
                                        string content = (string)rdr[1];

                                        XmlDocument xdoc = new XmlDocument();
                                        StringReader sr = new StringReader(content);
                                        xdoc.Load(sr);
                                        StringBuilder sb = new StringBuilder();
                                        using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                        {
                                            xdoc.WriteContentTo(writer);
                                        }
                                        // A returned name longer than one character replaces the
                                        // generated one. Since FileName is reassigned, a later row
                                        // with a short name falls back to the previous row's name
                                        // instead of the generated one.
                                        FileName = (fileName.Length > 1) ? fileName : FileName;

                                        ProcessFileCollection package = new ProcessFileCollection();
                                        package.Files.Add(new PackageFile(String.Concat(FileName, ".XML"), Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString())));
                                        omss.Add(String.Join("", new string[] { FileName, ".OMS" }), package.ToArray());

                                        sr.Close();
                                    }
                                }
                            }
                        }
                    }
                    // The result may be an empty dictionary when no order qualifies.
                    processOutput.SetValue(process, omss);
                }
            }
            else if (process.QueryCategory == "UnLoadSchetsFomsPaymentName")
            {
                if (process.Tag is PAYMENT_ORDER)
                {
                    PAYMENT_ORDER order = process.Tag as PAYMENT_ORDER;

                    // Both fund codes are loaded through the schet viewed as MTR_SCHET so that
                    // UpdateSchet can pick either direction if it has to be called.
                    this.loadEntity(order, new LoadParams(new Path<PAYMENT_ORDER>(p => p.sipSchet.As<MTR_SCHET>().sipTFOMS_IN.F001.siaTF_KOD,
                                                                                                p => p.sipSchet.As<MTR_SCHET>().sipTFOMS_OUT.F001.siaTF_KOD,
                                                                                                p => p.sipSchet)));

                    order.Load(new_Fields(FieldReference.AllFields));
                    order.Save();

                    // The schet must be an MTR_SCHET; any other type makes this cast throw.
                    MTR_SCHET mschet = (MTR_SCHET)order.sipSchet.Load();
                    FOMS_PAYMENT payment = null;
                    // An order that already has a payment reuses it. Otherwise UpdateSchet creates
                    // and links a new one.
                    if (order.sipPayment.Load() != null)
                    {
                        payment = (FOMS_PAYMENT)order.sipPayment.Load();
                    }
                    else
                    {
                        payment = UpdateSchet(mschet, order);
                    }
                    // The nested process returns its result through its own output object. Only
                    // its file name and byte array are copied back under this process.
                    Process UnloadMSchetFile = FOMSProcesses.CreateProcess_UnLoadFomsPaymentProcess(payment);
                    ProcessOutput processOutput1 = Enviroment.ProcessWaiter.ExecuteProcess(UnloadMSchetFile);
                    processOutput.SetValue("ParamName", (string)processOutput1.GetValue("ParamName"));
                    processOutput.SetValue(process, (byte[])processOutput1.GetValue(UnloadMSchetFile));
                }
            }
        }

        /// <summary>
        /// Finds or creates the PAYMENT_DATA payee record for fund code f001. Ismo selects the
        /// siaKPP/siaName pair of the directory entry; otherwise the siaKPP453/siaName453 pair is
        /// used, both for matching and for filling a new record.
        /// </summary>
        public static PAYMENT_DATA BuildPaymentData(string f001, bool Ismo)
        {
            Lexems.EntityQuery query = new Lexems.EntityQuery("IES.PAYMENT_DATA");
            ConditionGroup condition = new ConditionGroup();
            // The sub-query over F001_TFOMS filters by TF_KOD = f001 and compares each directory
            // field with a PAYMENT_DATA path whose Level is set to 1.
            TfomsQuery expression = new TfomsQuery();
            expression.EntityName = "IES.F001_TFOMS";
            ConditionGroup inner = new ConditionGroup();
            inner.Add(new FieldCondition(new Path(F001_TFOMS.siaTF_KOD), new ConstantValue(f001)));
            ConditionGroup requisites = new ConditionGroup(ComparisonKind.And);
            Path innPath = new Path(PAYMENT_DATA.siaINN);
            innPath.Level = 1;
            requisites.Add(new FieldCondition(new Path(F001_TFOMS.siaINN), innPath));
            Path bicPath = new Path(PAYMENT_DATA.siaBIC);
            bicPath.Level = 1;
            requisites.Add(new FieldCondition(new Path(F001_TFOMS.siaBIK), bicPath));
            Path oktmoPath = new Path(PAYMENT_DATA.siaOKTMO);
            oktmoPath.Level = 1;
            requisites.Add(new FieldCondition(new Path(F001_TFOMS.siaOKTMO), oktmoPath));
            Path kppPath = new Path(PAYMENT_DATA.siaKPP);
            kppPath.Level = 1;
            requisites.Add(new FieldCondition(new Path(Ismo ? F001_TFOMS.siaKPP : F001_TFOMS.siaKPP453), kppPath));
            Path namePath = new Path(PAYMENT_DATA.siaNamePay);
            namePath.Level = 1;
            requisites.Add(new FieldCondition(new Path(Ismo ? F001_TFOMS.siaName : F001_TFOMS.siaName453), namePath));

            inner.Add(requisites);
            expression.Condition = inner;
            condition.Add(expression);
            query.Condition = condition;
            query.Top = 1;
            TRANSFERRED_ENTITYLIST list = Enviroment.ObjectProcessWaiter.ExecutePerssibleQuery(query);
            // Top = 1 caps the result, so Count is 0 or 1; an existing record is reused only when
            // INN, BIC, OKTMO, KPP and payee name all match the directory entry for this fund code.
            if (list.Count == 1)
            {
                return (PAYMENT_DATA)list[0];
            }
            else
            {
                // No match, so a new record is built from the directory entry found by code f001
                // and saved right away. Later calls with the same code and Ismo value can then
                // find it.
                PAYMENT_DATA data = (PAYMENT_DATA)Enviroment.NewObject("IES.PAYMENT_DATA", true);
                F001_TFOMS ftfoms = (F001_TFOMS)Enviroment.getEntityByCode("IES.F001_TFOMS", f001);
                ftfoms.Load(new_Fields(FieldReference.AllFields));
                ftfoms.Save();
                data.sipTFOMS.Set(ftfoms);
                if (Ismo)
                {
                    data.siaINN.Set(ftfoms.siaINN.Simbol());
                    data.siaKPP.Set(ftfoms.siaKPP.Simbol());
                    data.siaNamePay.Set(ftfoms.siaName.Simbol());
                }
                else
                {
                    data.siaINN.Set(ftfoms.siaINN.Simbol());
                    data.siaKPP.Set(ftfoms.siaKPP453.Simbol());
                    data.siaNamePay.Set(ftfoms.siaName453.Simbol());
                }
                // The account, treasury account, KPPNDS, OKATO, BIC and OKTMO fields are copied
                // the same way whatever Ismo is.
                data.siaRaschet.Set(ftfoms.siaSchet.Simbol());
                data.siaRSchet.Set(ftfoms.siaSchetTRES.Simbol());
                data.siaKPPNDS.Set(ftfoms.siaKPPNDS.Simbol());
                data.siaOKATO.Set(ftfoms.siaOKATO.Simbol());
                data.siaBIC.Set(ftfoms.siaBIK.Simbol());
                data.siaOKTMO.Set(ftfoms.siaOKTMO.Simbol());
                data.Save();
                return data;
            }
        }

        /// <summary>
        /// Builds and saves a new FOMS_PAYMENT for the order. The company's own OKATO is used to
        /// look up the directory entry that supplies the fallback payer name.
        /// </summary>
        private FOMS_PAYMENT UpdateSchet(MTR_SCHET schet, PAYMENT_ORDER order)
        {
            String TFOMSCode = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).CurrentSettings()[0].siaOKATO.Simbol();
            FOMS_PAYMENT payment = (FOMS_PAYMENT)Enviroment.NewObject("IES.FOMS_PAYMENT", true);
            F001_TFOMS alrito = (F001_TFOMS)Enviroment.getEntityByCode("IES.F001_TFOMS", TFOMSCode);
            alrito.Load(new_Fields(FieldReference.AllFields));
            alrito.Save();

            // A null or empty siaPRED falls back to the directory entry's siaRekName.
            payment.siaName.Set((order.siaPRED.IsNull() || order.siaPRED.Simbol() == "") ? alrito.siaRekName.Simbol() : order.siaPRED.Simbol());
            payment.sidDate.Set(order.siaOrderDate.SimbolDate());
            payment.siaNumber.Set(order.siaNumber.Simbol());
            // MTR_SCHET_IN gives type 1 and a payee built from the outgoing fund code with Ismo
            // false. MTR_SCHET_OUT gives type 0 and a payee from the incoming code with Ismo true.
            // These match the type tests in Execute.
            if (order.sipSchet.Load() is MTR_SCHET_IN)
            {
                String FMOCode = schet.sipTFOMS_OUT.F001.siaTF_KOD.Simbol();
                payment.siaType.Set(1);
                payment.sichPayee.Set(BuildPaymentData(FMOCode, false));
            }
            else if (order.sipSchet.Load() is MTR_SCHET_OUT)
            {
                String FMOCode = schet.sipTFOMS_IN.F001.siaTF_KOD.Simbol();
                payment.siaType.Set(0);
                payment.sichPayee.Set(BuildPaymentData(FMOCode, true));
            }
            else if (order.sipSchet.Load() is MTR_SCHET_CORRECT)
            {
                MTR_SCHET_CORRECT correct = order.sipSchet.Load() as MTR_SCHET_CORRECT;
                this.loadEntity(correct, new LoadParams(new Path<SCHET>(p => p.sipSchetMain)));
                if (correct.sipSchetMain.Load().As<MTR_SCHET>() is MTR_SCHET_IN)
                {
                    String FMOCode = schet.sipTFOMS_OUT.F001.siaTF_KOD.Simbol();
                    payment.siaType.Set(1);
                    payment.sichPayee.Set(BuildPaymentData(FMOCode, false));
                }
                else
                {
                    String FMOCode = schet.sipTFOMS_IN.F001.siaTF_KOD.Simbol();
                    payment.siaType.Set(0);
                    payment.sichPayee.Set(BuildPaymentData(FMOCode, true));
                }
            }
            // The payment and the order are linked both ways, but only the payment is saved here.
            payment.sicPaymentOrders.Add(order);
            order.sipPayment.Set(payment);

            payment.Save();
            return payment;
        }

    }
}
