/*
 * Builds downloadable content for four named processes from database data and returns it through
 * the process output. Prepare branches on the process name. Three branches run a stored procedure
 * that yields act numbers with XML text, rewrite each XML as indented code page 1251 text through
 * a temporary file, pack each act into its own zip, and collect (zip name, zip bytes) entries
 * under a key in a Hashtable. The fourth branch queries registration cards, serializes one JSON
 * message per card into a single zip, and queues a counter increment per card, applied after the
 * loop. GetActsXml is the shared helper behind the first branch.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using IXRARIX.Server;
using IXRARIX.Communication;
using System.Xml;
using GEst;
using GEst.Expression;
using Path = System.IO.Path;
using GEst.Parsing;
using GEst.Processes.LowLevel;
using System.Web.Script.Serialization;
using RaldaVia.Entities;

namespace IXRARIX.Server
{
  #region Реализация обработчиков процессов
  /// <summary>
  /// Ties the four process names returned by GetProcessKeys to the branches of Prepare; a process
  /// whose name is not in that list matches no branch and leaves the output untouched.
  /// </summary>
  class UnloadFilesProcessHandler : BaseHandler
  {
    /// <summary>
    /// Public static and not readonly, so any code can replace this key.
    /// </summary>
    public static ComponentKey Key = new ComponentKey("IES", "UnloadFilesProcessHandler");

    /// <summary>
    /// Each name here must match one of the string comparisons in Prepare exactly, since dispatch
    /// there uses case-sensitive == on p.Name.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
      return new List<ProcessKey>()
      {
        new ProcessKey("UnloadActsFormProcess", null),
        new ProcessKey("UnloadActsReportPeriodProcess", null),
        new ProcessKey("UnloadSMOActsRBProcess", null),
        new ProcessKey("UnloadSSTUCRCProcess", null)
      };
    }
    /// <summary>
    /// The four if blocks are independent rather than else-if, but p.Name can equal only one
    /// string, so at most one runs. Each branch writes its result to po[p] in a different shape: a
    /// Hashtable of lists for the act branches, and a raw byte array for the card branch.
    /// </summary>
    public override void Prepare(Process p, RaldaVia.Common.ProcessOutput po)
    {

      if (p.Name == "UnloadActsFormProcess")
      {
        p.SetProcesStatus(0, "Выгрузка актов...");
        // Parameters are unboxed directly, so a missing value or one of a different type throws
        // before any query runs.
        Guid medActID = (Guid)p.GetParameterValue("MedActID");
        bool isMEE = (bool)p.GetParameterValue("IsMEE");
        bool isEKMP = (bool)p.GetParameterValue("IsEKMP");
        Hashtable hashActs = new Hashtable();
        // Neither flag gives only "MEK"; IsMEE alone gives "MEE"; both flags give "MEE" and
        // "EKMP". Each key makes its own GetActsXml call with the same MedActID, so with both
        // flags the procedure runs twice and both lists hold the same acts.
        if (!isMEE && !isEKMP)
          hashActs.Add("MEK", GetActsXml(medActID));
        if (isMEE)
          hashActs.Add("MEE", GetActsXml(medActID));
        if (isEKMP)
          hashActs.Add("EKMP", GetActsXml(medActID));


        // Each list under these keys holds DictionaryEntry items of zip file name and zip bytes.
        po[p] = hashActs;
      }
      
      if (p.Name == "UnloadActsReportPeriodProcess")
      {
        p.SetProcesStatus(0, "Выгрузка экспертизы...");
        int year = (int)p.GetParameterValue("Year");
        int month = (int)p.GetParameterValue("Month");
        Hashtable hashActs = new Hashtable();
        List<DictionaryEntry> dicFiles = new List<DictionaryEntry>();
        // The list is stored in the table before it is filled, and rows are appended to that same
        // instance, so the table sees them without being updated again.
        hashActs.Add("ACTS", dicFiles);
        using (IDbCommand command = Parser.Current.GetCommand())
        {
          using (IDbConnection conn = Parser.Current.GetOpenedConnection())
          {
            command.Connection = conn;
            command.CommandType = CommandType.StoredProcedure;
            // CommandTimeout is in seconds, so this procedure call may run for up to 6000 seconds
            // before the provider aborts it.
            command.CommandTimeout = 6000;
            // The logical procedure name passes through SPReplaceHolder, so the name actually
            // executed can differ from the literal here.
            command.CommandText = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetActsReportPeriodXml");
            command.Parameters.Add(Parser.Current.CreateParameter("year", year));
            command.Parameters.Add(Parser.Current.CreateParameter("month", month));
            using (IDataReader dr = command.ExecuteReader())
            {
              while (dr.Read())
              {
                // Column 0 is the act number and column 1 the XML text; the string casts throw if
                // either column is DBNull.
                string actnumber = (string)dr.GetValue(0);
                string actXml = (string)dr.GetValue(1);
                XmlDocument xmlActDox = new XmlDocument();
                // GetTempFileName already creates an empty file; the XmlTextWriter below
                // overwrites it, and the file is read back and deleted once the zip entry is
                // built.
                string xmlActPath = Path.GetTempFileName();
                using (StringReader textReader = new StringReader(actXml))
                {
                  xmlActDox.Load(textReader);
                  using (XmlTextWriter xmlActWriter = new XmlTextWriter(xmlActPath, Encoding.GetEncoding(1251)))
                  {
                    xmlActWriter.Formatting = System.Xml.Formatting.Indented;
                    xmlActDox.Save(xmlActWriter); // переписываем Xml c нужными свойствами
                  }
                }

                // Path.ChangeExtension replaces whatever follows the last dot, so act number "12"
                // gives "12.zip" and "12.xml", while "A.7" gives "A.zip" and "A.xml"; each act
                // gets its own single-file archive.
                FileZip zip = new FileZip()
                {
                  Name = Path.ChangeExtension(actnumber, ".zip")
                };
                File file = new File(Path.ChangeExtension(actnumber, ".xml"), System.IO.File.ReadAllBytes(xmlActPath));
                System.IO.File.Delete(xmlActPath);
                zip.Files.Add(file);
                // GetContent is called right away, so the list holds archive bytes, not FileZip
                // objects.
                dicFiles.Add(new DictionaryEntry(zip.Name, zip.GetContent()));
              }
            }
          }
        }
        po[p] = hashActs;
      }
      // Uses the same per-act packing as above, but one row may carry several acts, and the
      // results go under "RESULTS".
      if (p.Name == "UnloadSMOActsRBProcess")
      {
        p.SetProcesStatus(0, "Выгрузка экспертизы...");
        DateTime dateBegin = (DateTime)p.GetParameterValue("DateBegin");
        DateTime dateEnd = (DateTime)p.GetParameterValue("DateEnd");
        bool isMEK = (bool)p.GetParameterValue("isMEK");
        bool isMEEEKMP = (bool)p.GetParameterValue("isMEEEKMP");
        Hashtable hashActs = new Hashtable();
        List<DictionaryEntry> files = new List<DictionaryEntry>();
        hashActs.Add("RESULTS", files);
        using (IDbCommand command = Parser.Current.GetCommand())
        {
          using (IDbConnection conn = Parser.Current.GetOpenedConnection())
          {
            command.Connection = conn;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = 6000;
            command.CommandText = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetExpertiseXml");
            command.Parameters.Add(Parser.Current.CreateParameter("databegin", dateBegin));
            command.Parameters.Add(Parser.Current.CreateParameter("dataend", dateEnd));
            command.Parameters.Add(Parser.Current.CreateParameter("isMEK", isMEK));
            command.Parameters.Add(Parser.Current.CreateParameter("isMEEEKMP", isMEEEKMP));
            using (IDataReader dr = command.ExecuteReader())
            {
              while (dr.Read())
              {
                // GetValues copies the whole row, so the number of columns comes from the reader
                // rather than from the code.
                var actsXmls = new object[dr.FieldCount];
                dr.GetValues(actsXmls);
                
                // Columns are read as number/XML pairs: a row with 4 columns yields acts from
                // columns 0–1 and 2–3, each becoming a separate entry in the same list.
                for (int i = 0; i < actsXmls.Length; i += 2)
                {
                  string actnumber = (string)actsXmls[i];              
                  string actXml = (string)actsXmls[i+1];

                  XmlDocument xmlActDox = new XmlDocument();
                  string xmlActPath = Path.GetTempFileName();
                  using (StringReader textReader = new StringReader(actXml))
                  {
                    xmlActDox.Load(textReader);
                    using (XmlTextWriter xmlActWriter = new XmlTextWriter(xmlActPath, Encoding.GetEncoding(1251)))
                    {
                      xmlActWriter.Formatting = System.Xml.Formatting.Indented;
                      xmlActDox.Save(xmlActWriter); // переписываем Xml c нужными свойствами
                    }
                  }

                  FileZip zip = new FileZip()
                  {
                    Name = Path.ChangeExtension(actnumber, ".zip")
                  };
                  File file = new File(Path.ChangeExtension(actnumber, ".xml"), System.IO.File.ReadAllBytes(xmlActPath));
                  System.IO.File.Delete(xmlActPath);
                  zip.Files.Add(file);
                  files.Add(new DictionaryEntry(zip.Name, zip.GetContent()));
                }
              }
            }
          }
        }
        po[p] = hashActs;
      }

      // Exports the control registration cards matched by the lexem condition as JSON messages,
      // one file per card in one zip, and increments each card's counter.
      if (p.Name == "UnloadSSTUCRCProcess")
      {
        p.SetProcesStatus(0, "Выгрузка файла...");
        GEst.Expression.Lexem lex = (GEst.Expression.Lexem)p.GetParameterValue("lexem");
        // The lexem from the process parameters is used unchanged as the filter. ReturnAttributes
        // then lists the card fields and the related policy, address, theme and attachment fields
        // that the loop below reads.
        Query query = new Query("IXRARIX.CONTROL_REGISTRATION_CARD") { Condition = lex };
        query.ReturnAttributes = new PathsCollection();
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.sichSource);
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.siaNumber);
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.siaDateCall);
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaLastName));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaFirstName));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaPatronymic));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.siaFIO));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredPolicy, INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress));
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.siaEmailFree);
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipF016Theme, F016_THEME.siaCode));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs, IRP_ATTACHMENT_DOC.siaName));
        query.ReturnAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs, IRP_ATTACHMENT_DOC.siaContentB64));
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.siaDATA_PLAN);
        query.ReturnAttributes.Add(CONTROL_REGISTRATION_CARD.siaCounter);
        QueryResult list = query.Run();
        // pi collects one update per card and runs them only after every card is serialized, so an
        // exception inside the loop leaves all counters unchanged.
        Process pi = new Process("BLANK_PROCESS");
        // A single archive receives every card's JSON file.
        FileZip zipFile = new FileZip();
        foreach (CONTROL_REGISTRATION_CARD crc in list)// рассматриваем записи
        {
          SSTUUnload message = new SSTUUnload();


          message.SnilsOperator = "00000000-0000-0000-0000-000000000000";// ID httpclient
          // True only when Source is set and converts to 1: null gives false, 1 gives true and 2
          // gives false.
          message.MotelFlag = (crc.Source.IsNull ? 0 : Convert.ToInt32(crc.Source.Value).Equals(1) ? 1 : 0) == 1;
          message.Source = "Electronic";
          message.TypeCode = crc.Number.Value;
          message.BirthDate = crc.DateCall.Value.ToString("yyyy-MM-dd");
          if (crc.InsuredPolicy != null)
          {
            // With no Sex record, the null-conditional leaves Gender null. Eview is set only when
            // a health mark record exists.
            message.Gender = crc.InsuredPolicy.Sex?.IDPOL.Value.ToString();
            if (crc.InsuredPolicy.HEALTH_INC_MARK != null)
            {
              message.Eview = Convert.ToString(crc.InsuredPolicy.HEALTH_INC_MARK.InsuredeView.Value);
            }
          }            
          message.Email = crc.EmailFree.Value;

          // разбираем вопросы
          message.Questions = new List<IXRARIX.Communication.Question>(); // инициализируем список
          
          Question questionService = new Question();
          // The type code and form are fixed strings, the same for every card.
          questionService.TypeCode = "0002.0014.0143.0417";
          questionService.TypeForm = "Explained";
          questionService.PayDate = crc.DateCall.Value.ToString("yyyy-MM-dd");
          questionService.ServDate = crc.DateCall.Value.ToString("yyyy-MM-dd");
          // PlanDate stays unset when DATA_PLAN is null; the pay and service dates both come from
          // DateCall in the yyyy-MM-dd pattern.
          if (!crc.DATA_PLAN.IsNull)
            questionService.PlanDate = crc.DATA_PLAN.Value.ToString("yyyy-MM-dd");

          // An attachment is added only when the protection record exists and has at least one
          // document.
          if (crc.InsuredRigthProtect != null && crc.InsuredRigthProtect.IrpAttachmentDocs.Count > 0)
          {
            Attach attach;
            // A single document is passed through as is: its stored Base64 text and its name go
            // into the Attach without decoding.
            if (crc.InsuredRigthProtect.IrpAttachmentDocs.Count == 1)
            {
              Attach tempoAttach = new Attach();
              tempoAttach.RegCode = (crc.InsuredRigthProtect.IrpAttachmentDocs[0] as IRP_ATTACHMENT_DOC).ContentB64.Value;
              tempoAttach.FileName = (crc.InsuredRigthProtect.IrpAttachmentDocs[0] as IRP_ATTACHMENT_DOC).Name.Value;
              attach = tempoAttach;
            }
            else // архивируем
            {
              // Several documents are decoded from Base64, zipped into "attachment.zip", and the
              // archive bytes are Base64-encoded again, so RegCode holds Base64 in both cases.
              // Convert.FromBase64String throws FormatException on invalid text.
              FileZip tempoAttach = new FileZip() { Name = "attachment.zip" };
              foreach (IRP_ATTACHMENT_DOC itemDoc in crc.InsuredRigthProtect.IrpAttachmentDocs)
              {
                File file = new File(itemDoc.Name.Value, Convert.FromBase64String(itemDoc.ContentB64.Value));
                tempoAttach.Files.Add(file);
              }
              Attach zipAttach = new Attach();
              zipAttach.FileName = tempoAttach.Name;
              zipAttach.RegCode = Convert.ToBase64String(tempoAttach.GetContent());                
              attach = zipAttach;
            }
            questionService.Attach = attach;
          }
          message.Questions.Add(questionService);

          // Encoding.Default on the next line turns this JSON into bytes in the process's default
          // code page, not the 1251 used for the act XML.
          string strJson = new JavaScriptSerializer().Serialize(message);
          // The entry name is the card number with ".json" as its extension, under the same
          // ChangeExtension rule as the act files.
          File fileJson = new File(Path.ChangeExtension(crc.Number.Value, ".json"), Encoding.Default.GetBytes(strJson));
          zipFile.Files.Add(fileJson);

          // A null counter starts at 1, and otherwise grows by one with each export of the card.
          if (crc.Counter.IsNull)
          {
            crc.Counter.Value = 1;
          }
          else
          {
            crc.Counter.Value = crc.Counter.Value + 1;
          }
          // The card is changed only in memory here; the change is queued and written when pi.Run
          // executes below.
          pi.Add(KernelUpdateProcess.Create(crc));
        }

        // Runs after the loop, so the archive content is complete before any counter is written;
        // if Run throws, po[p] is never assigned.
        pi.Run();
        
        // Unlike the act branches, the output here is the raw zip byte array rather than a
        // Hashtable.
        po[p] = zipFile.GetContent();
      }
    }
    
    /// <summary>
    /// Returns one (zip name, zip bytes) entry per row of the stored procedure for the given act; a
    /// procedure that returns no rows gives an empty list, not null.
    /// </summary>
    private List<DictionaryEntry> GetActsXml(Guid MedActID)
    {
      List<DictionaryEntry> dicFiles = new List<DictionaryEntry>();
      using (IDbCommand command = Parser.Current.GetCommand())
      {
        using (IDbConnection conn = Parser.Current.GetOpenedConnection())
        {
                    // Each call opens its own command and connection, so each key added in the
                    // first branch costs a separate database round trip.
                    command.Connection = conn;
          command.CommandType = CommandType.StoredProcedure;
          command.CommandTimeout = 6000;
          command.CommandText = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetActsXml");
          command.Parameters.Add(Parser.Current.CreateParameter("MedActID", MedActID));
          using (IDataReader dr = command.ExecuteReader())
          {
            while (dr.Read())
            {
              string actnumber = (string)dr.GetValue(0);
              string actXml = (string)dr.GetValue(1);
              XmlDocument xmlActDox = new XmlDocument();
              string xmlActPath = Path.GetTempFileName();
              using (StringReader textReader = new StringReader(actXml))
              {
                xmlActDox.Load(textReader);
                using (XmlTextWriter xmlActWriter = new XmlTextWriter(xmlActPath, Encoding.GetEncoding(1251)))
                {
                  xmlActWriter.Formatting = System.Xml.Formatting.Indented;
                  xmlActDox.Save(xmlActWriter); // переписываем Xml c нужными свойствами
                }
              }

              FileZip zip = new FileZip()
              {
                Name = Path.ChangeExtension(actnumber, ".zip")
              };
              File file = new File(Path.ChangeExtension(actnumber, ".xml"), System.IO.File.ReadAllBytes(xmlActPath));
              System.IO.File.Delete(xmlActPath);
              zip.Files.Add(file);
              dicFiles.Add(new DictionaryEntry(zip.Name, zip.GetContent()));
            }
          }
        }
      }
      return dicFiles;
    }

  }
  #endregion
}
