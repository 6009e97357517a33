/*
 * Builds a zipped XML upload for an invoice (SCHET), reached either through a medical act or
 * through the invoice itself. Prepare first fetches the invoice date, number, medical organisation
 * code and payer, then builds a file name from them. It runs the stored procedure
 * sp_GetMedicalActXml for the invoice and re-encodes each returned XML text into Windows-1251
 * before adding it to the archive. When the SMOUnloadCopy setting is off, the archive becomes the
 * process result; otherwise it is wrapped in an export request and passed to
 * CopyDataQuery.SaveData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using RaldaVia.Common;
using RaldaVia.Tools;
using IXRARIX.Entities;

namespace IXRARIX.Server
{
    class GetMedicalActXmlProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "GetMedicalActXmlProcessHandler");

        /// <summary>
        /// Registers one process name for both the act entity and the invoice entity, so Prepare
        /// can receive either type.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey>
                {
                    // Выгрузка XML-файлов для SMO
                    new ProcessKey("GetMedicalActXmlProcess", "IES.MEDICAL_ACT"),
                    new ProcessKey("GetMedicalActXmlProcess", "IES.OMS_SCHET"),
                };
        }

        public override void Prepare(Process a, ProcessOutput b)
        {
            // By operator precedence this reads as (name matches and object is a MEDICAL_ACT) or
            // object is a SCHET, so a SCHET object enters regardless of the process name.
            if (a.Name == "GetMedicalActXmlProcess" && a.Object is MEDICAL_ACT ||
                a.Object is SCHET)
            {
                SCHET schet = null;

                if (a.Object is MEDICAL_ACT)
                {
                    var act = (MEDICAL_ACT)a.Object;

                    // считаем заголовки
                    PathsCollection maft = act.FetchAttributes;
                    // Paths start from the act's sipSchet link so that the single Fetch below also
                    // loads the invoice fields; CODE_MO and PLAT belong to OMS_SCHET, hence the
                    // StepAs step.
                    maft.Add(new GEst.Expression.Path(MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                    maft.Add(new GEst.Expression.Path(MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                    maft.Add(new GEst.Expression.Path(MEDICAL_ACT.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                    maft.Add(new GEst.Expression.Path(MEDICAL_ACT.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipPLAT));

                    // Must follow the Add calls, since only the paths registered by then are
                    // loaded.
                    act.Fetch();

                    // получаем счёт
                    schet = act.Schet;
                }
                else
                {
                    // The same four fields as in the act branch, addressed from the invoice
                    // itself.
                    schet = (SCHET)a.Object;

                    // считаем заголовки
                    PathsCollection sft = schet.FetchAttributes;
                    sft.Add(new GEst.Expression.Path(SCHET.siaDSCHET));
                    sft.Add(new GEst.Expression.Path(SCHET.siaNSCHET));
                    sft.Add(new GEst.Expression.Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                    sft.Add(new GEst.Expression.Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipPLAT));

                    schet.Fetch();
                }

                // Every character that is invalid in a file name becomes '_', e.g. invoice number
                // "12/3" becomes "12_3", so the number can be embedded in the file name.
                char[] cs = System.IO.Path.GetInvalidFileNameChars();
                string nSchet = schet.NSCHET.Value;
                foreach (char ch in cs)
                    nSchet = nSchet.Replace(ch, '_');

                // имя пакета
                string fileName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.XML",
                        ((OMS_SCHET)schet).CODE_MO.PrimaryKey,
                        ((OMS_SCHET)schet).PLAT.PrimaryKey,
                        Convert.ToDateTime(schet.DSCHET.Value),
                        nSchet);

                // Captured here and used later only to read the copy path.
                var cs_holder = CompanySettingsHolder.CurrentHolder;
                // The settings are the calling user's company's, so SMOUnloadCopy and
                // SMOUnloadCopyPath can differ between users.
                FileZip ftrs = new FileZip();

                // формируем XML

                ExecStoredProcedureProcess.Create("sp_GetMedicalActXml", null, new System.Collections.Hashtable { { "SchetID", schet.PrimaryKey } },
                    (p, po, rdr) =>
                    {
                        while (rdr.Read())
                        {
                            // Column 0 is cast straight to string, so a NULL value in that column
                            // makes the cast throw.
                            string data = (string)rdr.GetValue(0);

                            System.Xml.XmlDocument doc_data = new XmlDocument();
                            using (System.IO.StringReader sr_data = new StringReader(data))
                            {
                                doc_data.Load(sr_data);

                                MemoryStream ms_data = new MemoryStream();
                                XmlWriterSettings settings = new XmlWriterSettings();
                                settings.Indent = true;
                                // Code page 1251 is Windows Cyrillic; the writer encodes the saved
                                // document with it and indents the output.
                                settings.Encoding = Encoding.GetEncoding("Windows-1251");
                                // Saved, not written node by node, so the declaration names the
                                // writer's encoding, the one the bytes are in.
                                using (XmlWriter xwSourceDocument_data = XmlWriter.Create(ms_data, settings))
                                {
                                    doc_data.Save(xwSourceDocument_data);
                                }

                                // ToArray is read after the writer's using block, so everything
                                // the writer buffered has been flushed into ms_data.
                                ftrs.Files.Add(new File(fileName, ms_data.ToArray()));
                            }
                        }
                        // Returned once the loop has consumed every row.
                        return ExecStoredProcedureProcess.Next.Stop;
                    }).Run();

                // The switch comes from CompanySettingsProcess, while the copy path below comes
                // from cs_holder.
                if (!CompanySettingsProcess.GetBoolParamValue("SMOUnloadCopy"))
                {
                    // The process result is set only on this branch; when copies are enabled, this
                    // method sets no result for the process.
                    b[a] = ftrs.GetContent();
                    return;
                }

                // генерим задание в сервис мониторинга на сохранение копий актов на диск

                ExportRequest task = new ExportRequest();
                task.Action = "SMOUnloadAct";
                // The archive content is the same as the result the other branch returns.
                task.AdditionalInfo = new ExportAttachment { Content = ftrs.GetContent() };
                // The archive name uses the sanitised nSchet, like the XML file name.
                task.AdditionalInfo.Comment = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip",
                                            ((OMS_SCHET)schet).CODE_MO.PrimaryKey,
                                            ((OMS_SCHET)schet).PLAT.PrimaryKey,
                                            Convert.ToDateTime(schet.DSCHET.Value),
                                            nSchet);

                CopyDataQuery.SaveData(new DispatchContext(),
                                        cs_holder.TryGetParamValue("SMOUnloadCopyPath"),
                                        Guid.NewGuid().ToString(),
                                        task,
                                        "SMOAct",
                                        true,
                                        0);
            }
        }
    }
}
