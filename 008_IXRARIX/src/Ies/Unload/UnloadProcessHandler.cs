/*
 * Serves four named unload requests and sets a result on the process output for each one it
 * recognises. Three of the branches, and UnloadAct, run a stored procedure that returns XML text
 * per row. Each XML text is re-saved indented in code page 1251 through a temporary file, then
 * compressed and encoded into a one-file ArchiveItem that is serialized to JSON and keyed by its
 * ".zip" name. The fourth branch instead queries control registration cards, builds one JSON
 * request per card with a padded theme code and any attachments, and raises each card's counter.
 * It then runs all cards through one process and returns the serialized archive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Xsl;
using GEst.Expression;
using IES.Communication;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using Path = GEst.Expression.Path;


namespace Ies.Unload
{
    /// <summary>
    /// Dispatches on the caller's process name; each branch reads its own keys from caller.Data, so
    /// a caller must supply exactly the keys its branch casts, and a name that matches no branch
    /// leaves the output without a result.
    /// </summary>
    internal class UnloadProcessHandler : ProcessHandlerBase
    {
        /// <summary>
        /// The branches are separate if-blocks rather than else-ifs, but the names they compare
        /// against all differ, so at most one branch runs per call.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process caller, ProcessOutput output)
        {
            if (caller.Name == "UnloadActsFormProcess")
            {
                ReportProvider.Progress(caller, 0, "Выгрузка актов...");

                bool isMEE = false;
                Guid medActID = (Guid)caller.Data["MedActID"];
                isMEE = (bool)caller.Data["IsMEE"];
                bool isEKMP;
                isEKMP = (bool)caller.Data["IsEKMP"];

                Hashtable result = new Hashtable();
                // MEK is the fallback when neither flag is set; each set flag adds its own key, so
                // with IsMEE and IsEKMP both true the result holds MEE and EKMP, and UnloadAct
                // runs the stored procedure twice for the same act.
                if (!isMEE && !isEKMP)
                    CollUtils.Add(result, "MEK", UnloadAct(medActID));
                if (isMEE)
                    CollUtils.Add(result, "MEE", UnloadAct(medActID));
                if (isEKMP)
                    CollUtils.Add(result, "EKMP", UnloadAct(medActID));                                  


                // Hands back the Hashtable of kind → list of (zip name, JSON archive) entries
                // built above.
                IESUtils.SetProcessResult(output, caller, result);
            }

            if (caller.Name == "UnloadActsReportPeriodProcess")
            {
                ReportProvider.Progress(caller, 0, "Выгрузка экспертизы...");

                // Year and month go straight into the stored procedure parameters; the code itself
                // does no range checks on them.
                int year = (int)caller.Data["Year"], month = (int)caller.Data["Month"];                

                Hashtable result = new Hashtable();
                List<DictionaryEntry> list = new List<DictionaryEntry>();
                CollUtils.Add(result, "ACTS", list);

                // Command and connection are both disposed when the block ends, so all rows must
                // be read inside it.
                using (IDbCommand destination_cmd = DB.CreateCommand(DB.GetDatabaseType()))
                using (IDbConnection conn = DBProperties.GetConnection(DB.GetDatabaseType()))
                {
                    conn.Open();

                    DBUtils.SetCommandConnection(destination_cmd, conn);
                    DBUtils.SetCommandCommandType(destination_cmd, CommandType.StoredProcedure);
                    DBUtils.SetCommandCommandTimeout(destination_cmd, DBProperties.GetCommandTimeout());
                    DBUtils.SetCommandCommandText(destination_cmd, PharmProvider.GetConvertedString(DBColl.stp, "sp_GetActsReportPeriodXml"));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "year", year));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "month", month));

                    // Each row is read as column 0 = act number and column 1 = XML text; both are
                    // cast directly to string.
                    IDataReader dr = DBUtils.GetCommandExecuteReader(destination_cmd, ReaderBehavior.Default, DBProperties.GetReaderOptions(), null);
                    while (DBUtils.MoveNext(dr))
                    {                        
                        string act_number = (string)DBUtils.GetField(dr, 0);                        
                        string xmlstr = (string)DBUtils.GetField(dr, 1);
                        XmlDocument docXml = new XmlDocument();

                        // The XML is parsed first, so malformed text throws XmlException from Load
                        // and stops the whole unload; when it parses, it is rewritten indented in
                        // Windows-1251 to the temporary file.
                        string docName = Files.GetTemporaryFileName();
                        using (StringReader sr = new StringReader(xmlstr))
                        {
                            docXml.Load(sr);
                            using (XmlTextWriter tw = new XmlTextWriter(docName, System.Text.Encoding.GetEncoding(1251)))
                            {
                                tw.Formatting = Formatting.Indented;
                                docXml.Save(tw);
                            }
                        }

                        
                        ArchiveItem file_info = new ArchiveItem();
                        {
                            file_info.FileName = act_number + ".zip";
                        }

                        // The temporary file must still exist while CompressAndEncodeFile reads
                        // it, which is why it is deleted only on the next line.
                        ArchiveFile file = new ArchiveFile(act_number + ".xml", Compressing.CompressAndEncodeFile(docName));
                        Files.DeleteTemporaryFile(docName);

                        file_info.FileData.Add(file);              
                
                        // For act number "A-12" this adds the key "A-12.zip" whose JSON archive
                        // holds a single file named "A-12.xml".
                        list.Add(new DictionaryEntry(file_info.FileName, JS.Serialize(file_info)));                        
                    }               
                }

                IESUtils.SetProcessResult(output, caller, result);
            }


            if (caller.Name == "UnloadSMOActsRBProcess")
            {
                ReportProvider.Progress(caller, 0, "Выгрузка экспертизы...");
                // Both dates and both flags are passed unchanged to sp_GetExpertiseXml; the flags
                // decide on the database side which expertise kinds are returned.
                DateTime dateBegin = (DateTime)caller.Data["DateBegin"];
                DateTime dateEnd = (DateTime)caller.Data["DateEnd"];
                bool isMEK = (bool)caller.Data["isMEK"];
                bool isMEEEKMP = (bool)caller.Data["isMEEEKMP"];
                


                Hashtable result = new Hashtable();
                List<DictionaryEntry> list = new List<DictionaryEntry>();
                CollUtils.Add(result, "RESULTS", list);

                using (IDbCommand destination_cmd = DB.CreateCommand(DB.GetDatabaseType()))
                using (IDbConnection conn = DBProperties.GetConnection(DB.GetDatabaseType()))
                {
                    conn.Open();

                    DBUtils.SetCommandConnection(destination_cmd, conn);
                    DBUtils.SetCommandCommandType(destination_cmd, CommandType.StoredProcedure);
                    DBUtils.SetCommandCommandTimeout(destination_cmd, DBProperties.GetCommandTimeout());
                    DBUtils.SetCommandCommandText(destination_cmd, PharmProvider.GetConvertedString(DBColl.stp, "sp_GetExpertiseXml"));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "databegin", dateBegin));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "dataend", dateEnd));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "isMEK", isMEK));
                    DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "isMEEEKMP", isMEEEKMP));
                    

                    
                    IDataReader dr = DBUtils.GetCommandExecuteReader(destination_cmd, ReaderBehavior.Default, DBProperties.GetReaderOptions(), null);
                    while (DBUtils.MoveNext(dr))
                    {
                        // Unlike the period branch, a row here holds any number of (name, XML)
                        // column pairs, read in one GetValues call.
                        object[] arrVals = new object[DBUtils.GetFieldCount(dr)];
                        DBUtils.GetValues(dr, arrVals);
                        // Steps by two over the pairs: with 4 columns, i takes 0 and 2 and yields
                        // two archives per row; an odd column count makes arrVals[i + 1] run past
                        // the array and throw.
                        for (int i = 0; i < arrVals.Length; i += 2)
                        {

                            string nameResult = (string)arrVals[i];
                            string xmlstr = (string)arrVals[i + 1];
                            XmlDocument docXml = new XmlDocument();

                            string docName = Files.GetTemporaryFileName();
                            using (StringReader sr = new StringReader(xmlstr))
                            {
                                docXml.Load(sr);
                                using (XmlTextWriter tw = new XmlTextWriter(docName, System.Text.Encoding.GetEncoding(1251)))
                                {
                                    tw.Formatting = Formatting.Indented;
                                    docXml.Save(tw);
                                }
                            }


                            // Each pair becomes its own archive, so names repeated across pairs or
                            // rows give duplicate keys in the list.
                            ArchiveItem file_info = new ArchiveItem();
                            {
                                file_info.FileName = nameResult + ".zip";
                            }

                            ArchiveFile file = new ArchiveFile(nameResult + ".xml", Compressing.CompressAndEncodeFile(docName));
                            Files.DeleteTemporaryFile(docName);

                            file_info.FileData.Add(file);

                            list.Add(new DictionaryEntry(file_info.FileName, JS.Serialize(file_info)));
                        }
                            
                    }
                }

                // Result shape matches the period branch, but under the key "RESULTS".
                IESUtils.SetProcessResult(output, caller, result);
            }


            if (caller.Name == "UnloadSSTUCRCProcess")
            {
                ReportProvider.Progress(caller, 0, "Выгрузка файла...");
                // The lexem from caller.Data is cast to EntityMember and passed to the query
                // together with the entity name.
                Lexem reportResult = (Lexem)caller.Data["lexem"];
                
                EntityQuery rpEntities = new EntityQuery("IES.CONTROL_REGISTRATION_CARD", (EntityMember)reportResult);
                rpEntities.AddListener(new QueryListener());
               
                // Columns reach through related entities by Path, for example card → insured
                // policy → address, so those values load with the card.
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.sichSource);
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.siaNumber);
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.siaDateCall);
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaLastName }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaFirstName }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaPatronymic }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaFIO }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress}));
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.siaEmailFree);
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipF016Theme, F016_THEME.siaCode }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs, IRP_ATTACHMENT_DOC.siaName }));
                rpEntities.Columns.Add(new Path(new EntityMember[] { CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs, IRP_ATTACHMENT_DOC.siaContentB64 }));
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.siaDATA_PLAN);
                rpEntities.Columns.Add(CONTROL_REGISTRATION_CARD.siaCounter);  
       
                // The entities returned here are cast to CONTROL_REGISTRATION_CARD one by one in
                // the loop below.
                var entities = rpEntities.Execute(); 
                
                // Collects every processed card as a variable so that all of them go to
                // SourceProcessor in a single call after the loop.
                RaldaVia.Common.Process unloadControlRegistrationCard = new RaldaVia.Common.Process("BLANK_PROCESS");
                // One archive is shared by all cards and receives one JSON file per card.
                ArchiveItem file_info = new ArchiveItem();

                foreach (CONTROL_REGISTRATION_CARD card in entities)
                {
                    string CounterPath = string.Empty;
                    // Normalises the theme code to four dot-separated four-digit parts: "1.2.3."
                    // loses its trailing dot, becomes [1,2,3], is padded to [1,2,3,0] and gives
                    // "0001.0002.0003.0000".
                    string strToSave = Convert.ToString(card.F016Theme.Code);
                    if (strToSave.EndsWith("."))
                        strToSave = strToSave.Substring(0, strToSave.Length - 1);
                    // int.Parse throws on any non-numeric part, including the single empty part of
                    // an empty code.
                    List<int> i = strToSave.Split('.').Select(int.Parse).ToList();
                    int count = i.Count;

                    // Codes with more than four parts are not trimmed, but the loop below reads
                    // only the first four.
                    if (count < 4)
                        for (int c = 0; c < 4 - count; c++)
                            i.Add(0);
                    for (int k = 0; k < 4; k++)
                    {
                        CounterPath = string.Concat(CounterPath, i[k].ToString("D4"));
                        if (k < 3)
                            CounterPath = string.Concat(CounterPath, ".");
                    }

                    SSTUUnload unloads = new SSTUUnload();
                    unloads.Request = card.ReestreCardNumber;
                    // lawsuit is true only when FOMSID is present and converts to the integer 1; a
                    // missing FOMSID gives false.
                    unloads.lawsuit = ValueUtils.IsNull(card.FOMSID) ? false : StringUtils.ToInt(card.FOMSID).Equals(1) ? true : false;
                    unloads.centerType = "Electronic";
                    unloads.regNumber = Convert.ToString(card.Number);
                    // All dates in the request are written as yyyy-MM-dd strings.
                    unloads.regData = ValueUtils.ToDateTime(card.DateCall).ToString("yyyy-MM-dd");
                    // The LPU code is looked up from the OID, and the name is set only when the
                    // lookup by that code returns non-null; otherwise both fields keep their
                    // defaults.
                    if (card.MisLpuOID != null)
                    {
                        unloads.ID_LPU = Convert.ToString(MisLpu.GetMisLpuCodeByOID(card.MisLpuOID));
                        if (MisLpu.GetMisLpuNameByMisLpuCode(MisLpu.GetMisLpuCodeByOID(card.MisLpuOID)) != null)
                            unloads.LPU_name = MisLpu.GetMisLpuNameByMisLpuCode(MisLpu.GetMisLpuCodeByOID(card.MisLpuOID)).ToString();
                    }

                    unloads.DispCat = Convert.ToString(card.Sora);
                    unloads.Question = new List<Question>();
                    Question questionFirst = new Question();
                    questionFirst.No = CounterPath;
                    // Both question dates come from DateCall, so the question starts and ends on
                    // the call date.
                    questionFirst.Type = "Explained";
                    questionFirst.dBg = ValueUtils.ToDateTime(card.DateCall).ToString("yyyy-MM-dd");
                    questionFirst.dEnd = ValueUtils.ToDateTime(card.DateCall).ToString("yyyy-MM-dd");
                    // datePlan is left unset when the card has no planned date.
                    if (!ValueUtils.IsNull(card.DATA_PLAN))
                    {
                        questionFirst.datePlan = ValueUtils.ToDateTime(card.DATA_PLAN).ToString("yyyy-MM-dd");
                    }

                    // блок начала выгрузки приложения к вопросу
                    if (card.InsuredRigthProtect != null && ArrayUtils.Count(card.InsuredRigthProtect.IrpAttachmentDocs) > 0)
                    {
                        Attach attachmentFirst;
                        // A single attachment is sent as it is stored, with its name and the
                        // content that is already Base64.
                        if (ArrayUtils.Count(card.InsuredRigthProtect.IrpAttachmentDocs) == 1)
                        {
                            attachmentFirst = new Attach();
                            attachmentFirst.name = Convert.ToString(((IRP_ATTACHMENT_DOC)UO.Get(card.InsuredRigthProtect.IrpAttachmentDocs, 0)).Name);
                            attachmentFirst.data = Convert.ToString(((IRP_ATTACHMENT_DOC)UO.Get(card.InsuredRigthProtect.IrpAttachmentDocs, 0)).ContentB64);
                        }
                        else
                        {
                            // Two or more attachments are Base64-decoded into files of one
                            // "attachment.zip" archive, which is serialized to JSON and then
                            // compressed and encoded as the attachment data.
                            ArchiveItem temp_file_info = new ArchiveItem();
                            {
                                temp_file_info.FileName = "attachment.zip";
                            }
                            foreach (IRP_ATTACHMENT_DOC rpad in card.InsuredRigthProtect.IrpAttachmentDocs)
                            {
                                ArchiveFile temp_file = new ArchiveFile(Convert.ToString(rpad.Name), Base64.Decode(Convert.ToString(rpad.ContentB64)));
                                temp_file_info.FileData.Add(temp_file);
                            }

                            attachmentFirst = new Attach();
                            attachmentFirst.name = temp_file_info.FileName;
                            attachmentFirst.data = Compressing.CompressAndEncodeString(JS.Serialize(temp_file_info));
                        }
                        questionFirst.Attach = attachmentFirst;
                    }    // блок окончания выгрузки приложения к вопросу

                    unloads.Question.Add(questionFirst);
                    // The request is serialized with JavaScriptSerializer and stored as UTF-8
                    // bytes under the card's register number plus ".json"; two cards with the same
                    // number give two entries with the same name.
                    string json = new JavaScriptSerializer().Serialize(unloads);
                    ArchiveFile file = new ArchiveFile(card.ReestreCardNumber + ".json", System.Text.Encoding.UTF8.GetBytes(json));
                    file_info.FileData.Add(file);


                    // When ValueUtils.IsNull reports the counter empty, its value is set to 1;
                    // otherwise nVal.Value is raised by one, so a counter of 2 becomes 3.
                    if (ValueUtils.IsNull(card.Counter))
                    {
                        card.Counter.Value = 1;
                    }
                    else
                    {
                        CounterValue nVal = card.Counter;
                        nVal.Value = nVal.Value + 1;
                    }

                    // The card is converted to a variable only after its counter change, so the
                    // process receives the updated counter.
                    ProcessUtils.AddVariable(unloadControlRegistrationCard, EntityUtils.ToVariable(card));

                }
                // The collected process runs once, after every card has been processed, and before
                // the result is set.
                SourceProcessor.ExecuteProcess(unloadControlRegistrationCard);
                // This branch's result is a JSON string of the single archive, not a Hashtable
                // like the other branches return.
                IESUtils.SetProcessResult(output, caller, JS.Serialize(file_info));
                                    
               
            }
        }

        /// <summary>
        /// Runs sp_GetActsXml for one MedActID and returns one (zip name, JSON archive) entry per
        /// returned row, or an empty list when there are no rows; the Execute branch calls it once
        /// per requested kind.
        /// </summary>
        private List<DictionaryEntry> UnloadAct(Guid ExpObj)
        {
            List<DictionaryEntry> result = new List<DictionaryEntry>();            

            using (IDbCommand destination_cmd = DB.CreateCommand(DB.GetDatabaseType()))
            using (IDbConnection conn = DBProperties.GetConnection(DB.GetDatabaseType()))
            {
                conn.Open();

                DBUtils.SetCommandConnection(destination_cmd, conn);
                DBUtils.SetCommandCommandType(destination_cmd, CommandType.StoredProcedure);
                DBUtils.SetCommandCommandTimeout(destination_cmd, DBProperties.GetCommandTimeout());
                // The procedure name goes through the same GetConvertedString conversion as in the
                // other branches.
                DBUtils.SetCommandCommandText(destination_cmd, PharmProvider.GetConvertedString(DBColl.stp, "sp_GetActsXml"));
                DBUtils.AddCommandParameter(DBUtils.GetCommandParameters(destination_cmd), DB.CreateParameter(DB.GetDatabaseType(), "MedActID", ExpObj));

                IDataReader dr = DBUtils.GetCommandExecuteReader(destination_cmd, ReaderBehavior.Default, DBProperties.GetReaderOptions(), null);
                while (DBUtils.MoveNext(dr))
                {
                    // Column 0 names the files inside and outside the archive; column 1 holds the
                    // XML text.
                    string xnumber = (string)DBUtils.GetField(dr, 0);
                    string xmlstr = (string)DBUtils.GetField(dr, 1);
                    XmlDocument docXml = new XmlDocument();

                    // The same parse, rewrite-to-temporary-file, compress and delete sequence as
                    // in Execute, so malformed XML throws from Load here as well.
                    string docName = Files.GetTemporaryFileName();
                    using (StringReader sr = new StringReader(xmlstr))
                    {
                        docXml.Load(sr);
                        using (XmlTextWriter tw = new XmlTextWriter(docName, System.Text.Encoding.GetEncoding(1251)))
                        {
                            tw.Formatting = Formatting.Indented;
                            docXml.Save(tw);
                        }
                    }               
                    
                    ArchiveItem file_info = new ArchiveItem();
                    {
                        file_info.FileName = xnumber + ".zip";
                    }

                    // The compressed data is read before the temporary file is deleted on the next
                    // line.
                    ArchiveFile file = new ArchiveFile(xnumber + ".xml", Compressing.CompressAndEncodeFile(docName));
                    Files.DeleteTemporaryFile(docName);

                    file_info.FileData.Add(file);
                    
                    // Entries keep the order of the rows as the reader returns them.
                    result.Add(new DictionaryEntry(file_info.FileName, JS.Serialize(file_info)));
                }               
            }
            return result;
        }               
    }
}
