using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using GEst.Expression;
using RaldaVia.Common;

namespace ExportProcesses
{
    class XmlDataExportProcess : ProcessCore.ProcessHandlerBase
    {
        public override void Execute(Process a, ProcessOutput c)
        {
            string d = a.Name;
            if (d == "AskExportCommandsProcessName")
            {
                AskExportCommands(a, c);
                return;
            }
            else if (d == "ExportXmlDataServerProcessName")
            {
                IXRARIX.Entities.EXPORT_XML_DATA e = (IXRARIX.Entities.EXPORT_XML_DATA)a.Argument;
                Dictionary<string, EntityModel.EntityField> f = a.GetArgument("ExportXmlDataUqoParams") as Dictionary<string, EntityModel.EntityField>;
                a.ReportProgress(0, "Подготовка выгрузки XML - " + e.Name.Value);
                if (f != null)
                {
                    EntityModel.EntityField i = (EntityModel.EntityField)ExpressionParser.Parse(e.Filter.Value);
                    ExpressionParameters.Apply(i, f);

                    Dictionary<string, EntityModel.EntityField> p = new Dictionary<string, EntityModel.EntityField>();
                    Dictionary<string, byte[]> q = new Dictionary<string, byte[]>();
                    foreach (IXRARIX.Entities.EXPORT_XML_DATA_PARAMS x in e.ExportXmlDataParamss)
                    {
                        EntityModel.EntityField @as = (EntityModel.EntityField)ExpressionParser.Parse(x.Lexeme.Value);
                        ExpressionParameters.Apply(@as, f);
                        if (@as == null)
                        {
                            throw new Exception("Лексема параметра " + x.Name.Value + " пустая!");
                        }
                        p.Add(x.Name.Value, @as);
                    }
                    int r = 0;
                    EntityQuery @or = new EntityQuery(e.Entity.FullName);
                    ((ExtendedQuery)@or).Filter = i;
                    @or.Distinct = true;
                    QueryModel.QueryResult s = @or.Execute();
                    foreach (DataModel.Entity bo in s)
                    {
                        r = r + 1;
                        int br = r * 100 / s.Count;
                        a.ReportProgress(br, string.Format("{0} файлов из {1}", (object)r, (object)s.Count));
                        using (IDbConnection bw = DbProvider.Current.CreateConnection())
                        {
                            bw.Open();
                            using (IDbTransaction by = bw.BeginTransaction())
                            {
                                using (IDbCommand ci = DbProvider.Current.CreateCommand())
                                {
                                    ci.Transaction = by;
                                    ci.Connection = by.Connection;
                                    ci.CommandText = e.ProcedureName.Value;
                                    ci.CommandType = CommandType.StoredProcedure;
                                    ci.CommandTimeout = 6000;
                                    foreach (var dt in p)
                                    {
                                        object eq = ExpressionEvaluator.Evaluate(dt.Value, bo, null);
                                        if (eq is ValueModel.ValueBlob)
                                        {
                                            eq = ((ValueModel.ValueBlob)eq).Data;
                                        }
                                        ci.Parameters.Add(DbProvider.Current.CreateParameter(dt.Key, eq));
                                    }
                                    List<object> cs = new List<object>();
                                    using (IDataReader ex = ci.ExecuteReader())
                                    {
                                        while (ex.Read())
                                        {
                                            string fq = ex.GetValue(0) as string;
                                            string id = ex.GetValue(1) as string;
                                            if (!string.IsNullOrEmpty(fq))
                                            {
                                                if (string.IsNullOrEmpty(id))
                                                {
                                                    throw new Exception("Процедура " + e.ProcedureName.Value + " вернула пустой xml!");
                                                }
                                                XmlDocument @if = new XmlDocument();
                                                @if.LoadXml(id);
                                                System.IO.MemoryStream @in = new System.IO.MemoryStream();
                                                System.IO.MemoryStream pa = @in;
                                                XmlWriterSettings pc = new XmlWriterSettings();
                                                pc.Indent = true;
                                                pc.Encoding = Encoding.GetEncoding(1251);
                                                using (XmlWriter ip = XmlWriter.Create(pa, pc))
                                                {
                                                    @if.Save(ip);
                                                }
                                                cs.Add(new ExportFiles.ExportFile(fq, @in.ToArray()));
                                            }
                                        }
                                    }
                                    if (!e.ZipArchive.IsNull && e.ZipArchive.Value)
                                    {
                                        ArchiveModel.ArchiveEntryList @is = new ArchiveModel.ArchiveEntryList();
                                        foreach (ExportFiles.ExportFile kl in cs)
                                        {
                                            @is.Entries.Add(kl);
                                        }
                                        if (@is.Entries.Count > 0)
                                        {
                                            if (!e.FileExtension.IsNull)
                                            {
                                                @is.FileName = System.IO.Path.GetFileNameWithoutExtension(@is.Entries[0].FileName) + "." + e.FileExtension.Value;
                                            }
                                            else
                                            {
                                                @is.FileName = System.IO.Path.GetFileNameWithoutExtension(@is.Entries[0].FileName) + ".zip";
                                            }
                                            if (!q.ContainsKey(@is.FileName))
                                            {
                                                q.Add(@is.FileName, @is.ToArray());
                                            }
                                            else
                                            {
                                                throw new Exception("Процедура " + e.ProcedureName.Value + " вернула дублирующее имя файла " + @is.FileName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (ExportFiles.ExportFile on in cs)
                                        {
                                            if (!q.ContainsKey(on.FileName))
                                            {
                                                q.Add(on.FileName, on.Content);
                                            }
                                            else
                                            {
                                                throw new Exception("Процедура " + e.ProcedureName.Value + " вернула дублирующее имя файла " + on.FileName);
                                            }
                                        }
                                    }
                                }
                                by.Commit();
                            }
                        }
                    }
                    a.ReportProgress(true, true, true, 100, "Экспорт XML - " + e.Name.Value);
                    c.SetResult(a, q);
                    a.ReportProgress(100, "Готово...");
                }
            }
        }
        private void AskExportCommands(Process a, ProcessOutput c)
        {
            SecurityModel.UserInfo d = ServerContext.Current.User;
            if (a.Argument == null)
            {
                EntityQuery e = new EntityQuery("IES.EXPORT_XML_DATA");
                e.Fields.Add(IXRARIX.Entities.EXPORT_XML_DATA.siaName);
                e.Fields.Add(new Path(IXRARIX.Entities.EXPORT_XML_DATA.sicExportXmlDataRoless, IXRARIX.Entities.EXPORT_XML_DATA_ROLES.sipRoles));
                QueryModel.QueryResult f = e.Execute();
                List<IXRARIX.Entities.EXPORT_XML_DATA> i = new List<IXRARIX.Entities.EXPORT_XML_DATA>();
                foreach (var p in d.Roles)
                {
                    foreach (IXRARIX.Entities.EXPORT_XML_DATA q in f)
                    {
                        if (((IEnumerable<DataModel.Entity>)q.ExportXmlDataRoless).Any(r => Equals(((IXRARIX.Entities.EXPORT_XML_DATA_ROLES)r).Roles, p)) && !i.Contains(q))
                        {
                            i.Add(q);
                        }
                    }
                }
                c.SetResult(a, i);
            }
        }
    }
}
