using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Tools;
using IXRARIX.Entities;
using RaldaVia.SDProcessing;

namespace IXRARIX.Server
{
    class GetMedicalActXmlProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "GetMedicalActXmlProcessHandler");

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
            // Because && binds tighter than ||, any SCHET environment passes this check whatever
            // the process type; only MEDICAL_ACT is tied to "GetMedicalActXmlProcess".
            if (a.Name == "GetMedicalActXmlProcess" && a.Object is MEDICAL_ACT ||
                a.Object is SCHET)
            {
                SCHET schet = null;

                if (a.Object is MEDICAL_ACT)
                {
                    var act = (MEDICAL_ACT)a.Object;

                    // считаем заголовки
                    AttributeList maft = new AttributeList();
                    // These paths load the invoice date, number, medical organisation and payer
                    // through the act, because the file name below is built from them.
                    maft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { MEDICAL_ACT.sipSchet, SCHET.siaDSCHET }));
                    maft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { MEDICAL_ACT.sipSchet, SCHET.siaNSCHET }));
                    maft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { MEDICAL_ACT.sipSchet, new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO }));
                    maft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { MEDICAL_ACT.sipSchet, new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipPLAT }));

                    MEDICAL_ACT.Instance.LoadProperty(act, maft);
                    // заполняем коллекции чайлдренов для выгрузки
                    MEDICAL_ACT.Instance.LoadCollections(act);

                    // получаем счёт
                    schet = MEDICAL_ACT.Instance.GetSchetForMedicalAct(act);
                }
                else
                {
                    schet = (SCHET)a.Object;

                    // считаем заголовки
                    AttributeList sft = new AttributeList();
                    sft.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET.siaDSCHET));
                    sft.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET.siaNSCHET));
                    sft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO }));
                    sft.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipPLAT }));

                    SCHET.Instance.LoadProperty(schet, sft);
                    SCHET.Instance.LoadCollections(schet);
                }

                // Only the invoice number is sanitised for use in a file name; each character that
                // a file name cannot hold becomes an underscore.
                char[] cs = System.IO.Path.GetInvalidFileNameChars();
                string nSchet = schet.NSCHET.ToString();
                foreach (char ch in cs)
                    nSchet = nSchet.Replace(ch, '_');

                // имя пакета
                string fileName = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.XML",
                        ((OMS_SCHET)schet).CODE_MO.ID,
                        ((OMS_SCHET)schet).PLAT.ID,
                        Convert.ToDateTime(schet.DSCHET),
                        nSchet);

                var cs_holder = CompanySettingsHolder.CurrentHolder;
                // The settings are resolved per calling user, so SMOUnloadCopy and
                // SMOUnloadCopyPath can differ between users.
                var cs_holder_current = cs_holder.GetCurrentItem(Thread.CurrentPrincipal.Identity.Name);
                ZipModel.ZipArchive ftrs = new ZipModel.ZipArchive();

                // формируем XML

                using (IDbCommand cmd = DataService.GetInstance().GetCommand())
                {
                    using (IDbConnection con = DataService.GetInstance().GetConnection())
                    {
                        con.Open();
                        cmd.Connection = con;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = DataService.CommandTimeout;
                        cmd.CommandText = "sp_GetMedicalActXml";
                        cmd.Parameters.Add(DataService.GetInstance().CreateParameter("SchetID", schet.ID));

                        // The reader is never disposed here; it stays open until the connection is
                        // disposed.
                        IDataReader rdr = (IDataReader)cmd.ExecuteReader(default(CommandBehavior2), DataService.ReaderContext, null);
                        while (rdr.Read())
                        {
                            // Column 0 must hold a non-null XML string; a DBNull value makes this
                            // cast throw.
                            string data = (string)rdr.GetValue(0);

                            System.Xml.XmlDocument doc_data = new XmlDocument();
                            using (System.IO.StringReader sr_data = new StringReader(data))
                            {
                                doc_data.Load(sr_data);

                                StringBuilder sb_data = new StringBuilder();
                                XmlWriterSettings settings = new XmlWriterSettings();
                                settings.Indent = true;
                                using (XmlWriter xwSourceDocument_data = XmlWriter.Create(sb_data, settings))
                                {
                                    doc_data.WriteTo(xwSourceDocument_data);
                                }

                                // Every row gets the same fileName, so a procedure that returns
                                // several rows yields several archive entries with one name.
                                ftrs.Files.Add(new FileAttachment(fileName, Encoding.GetEncoding("Windows-1251").GetBytes(sb_data.ToString())));
                            }
                        }
                    }
                }

                // When copying is turned off the archive goes straight back to the caller;
                // otherwise it is only queued for the monitoring service and this handler sets no
                // result.
                if (!Convert.ToBoolean(cs_holder_current.SMOUnloadCopy))
                {
                    b.SetResult(a, ftrs.ToArray());
                    return;
                }

                // генерим задание в сервис мониторинга на сохранение копий актов на диск

                ExportRequest task = new ExportRequest();
                task.Action = "SMOUnloadAct";
                task.AdditionalInfo = ftrs;
                // The archive name is built from the raw NSCHET, not the sanitised nSchet, so it
                // can hold characters that are invalid in a file name.
                task.AdditionalInfo.Comment = string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip",
                                            ((OMS_SCHET)schet).CODE_MO.ID,
                                            ((OMS_SCHET)schet).PLAT.ID,
                                            Convert.ToDateTime(schet.DSCHET),
                                            schet.NSCHET.ToString());

                // Each task is stored under a new GUID, so running the export again queues another
                // copy rather than replacing the earlier one.
                CopyDataQuery.SaveData(new DispatchContext(),
                                        cs_holder_current.SMOUnloadCopyPath.ToString(),
                                        Guid.NewGuid().ToString(),
                                        task,
                                        "SMOAct",
                                        true,
                                        0);
            }
        }
    }
}
