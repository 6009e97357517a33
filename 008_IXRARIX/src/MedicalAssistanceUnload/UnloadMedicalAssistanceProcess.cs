/*
 * Runs the "UnloadProvideMedicalAssistanceProcess" request, which reads the reporting year, month
 * and date range and calls the sp_UnloadMedicalAssistance stored procedure. Each returned row's
 * binary column is read into memory in 200-byte blocks and rewritten as an indented windows-1251
 * XML temp file. That file is then wrapped as an ExportFile inside a FileSet, and the serialized
 * set is added to sll. The status bar moves through 0, 50, 60 and 75 as stages are reached, and ht
 * is sent as the response.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Xml;
using RaldaVia.SDProcessing;
using RaldaVia.Common;
using RaldaVia.Crypto;
using RaldaVia.Entities;
using RaldaVia.WebApi;
using RaldaVia.Reporting;
using FOMS_commons;
using IXRARIX.Entities;

namespace MedicalAssistanceUnload
{
  internal class UnloadMedicalAssistanceProcess : ProcessHolder2Software
	{
		/// <summary>
		/// Выгрузка сведений об оказанной медицинской помощи
		/// </summary> 
		public override void ExecuteProcess(Process process, ProcessOutput processOutput)
		{
			// Если выбран процесс выгрузки сведений об оказанной медпомощи
			if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetProcessType(process), "UnloadProvideMedicalAssistanceProcess"))
			{
				ProcessTools.StatusBarText(process, 0, "Выгрузка сведений об оказанной медпомощи...");

				// Выгружаемый отчетный период
				Int32 Year = ConvertTools.ToInt32(AppServices.ProcessLookup.GetParameterValue(process, "Year"));
				Int32 Month = ConvertTools.ToInt32(AppServices.ProcessLookup.GetParameterValue(process, "Month"));
				DateTime DateBegin = ConvertTools.ToDate(AppServices.ProcessLookup.GetParameterValue(process, "DateBegin"));
				DateTime DateEnd = ConvertTools.ToDate(AppServices.ProcessLookup.GetParameterValue(process, "DateEnd"));

				// Строки с именем выгружаемого файла и его содержимым
				Hashtable ht = new Hashtable();

				// Множество файлов с именем выгружаемого файла и его содержимым
				List<DictionaryEntry> sll = new List<DictionaryEntry>();

				// Добавление первой строки с типом выгружаемого файла
				AddString(ht, "KSLP", sll);

				// Размер передаваемого блока данных
				int BLOCK_SIZE = 200;
				byte[] str = new byte[BLOCK_SIZE];
        
				long iReadSize;
				long iSrcBytes = 0;

				using (IDbCommand cmd = DBManager.CreateDBCommand())				
        using (IDbConnection con = DBManager.CreateDBConnection())
        {
          con.Open();
          DBTools.SetDBConnection(cmd, con);
          DBTools.SetCommandType(cmd, CommandType.StoredProcedure);
          DBTools.SetCommandTimeout(cmd, DBManager.DefaultTimeOut);
          DBTools.SetCommandText(cmd, String.Concat(DbSchema.Prefix, "sp_UnloadMedicalAssistance"));

          DBTools.AddParameter(DBManager.CreateParameter(cmd, "year", Year));
          DBTools.AddParameter(DBManager.CreateParameter(cmd, "month", Month));
          // Only the date part of each bound is passed, so any time of day in the parameters is
          // dropped.
          DBTools.AddParameter(DBManager.CreateParameter(cmd, "datebegin", DateBegin.Date));
          DBTools.AddParameter(DBManager.CreateParameter(cmd, "dateend", DateEnd.Date));		          
          
          // With SequentialAccess, columns must be read in order, so the name in column 0 is taken
          // before column 1's bytes are streamed.
          using (IDataReader dr = DBTools.ExecuteReader(cmd, CommandBehavior.SequentialAccess))
          {             
            ProcessTools.StatusBarText(process, 50, "Выгрузка сведений об оказанной медпомощи...");

            while (dr.Read())
            {            
              string sName = StringTools.ToString(dr[0]);
             
              MemoryStream ms = new MemoryStream();
              try
              {
                iSrcBytes = 0;
                // The loop stops at the first read shorter than BLOCK_SIZE. For 450 bytes it
                // writes 200 and 200 here, then the last 50 below. For exactly 400 bytes the final
                // read returns 0, so the last write adds nothing.
                iReadSize = dr.GetBytes(1, iSrcBytes, str, 0, BLOCK_SIZE);
								while(iReadSize == BLOCK_SIZE)
								{
									StreamTools.Write(ms, str, 0, (int)iReadSize);
									iSrcBytes += BLOCK_SIZE;
									iReadSize = dr.GetBytes(1, iSrcBytes, str, 0, BLOCK_SIZE);
								}

								StreamTools.Write(ms, str, 0, (int)iReadSize);
							
								// Задание начальной позиции для чтения из потока MemoryStream
								StreamTools.Seek(ms, 0);
							
								// Создание xml-документа
								string FileName = FileTools.GetTempFileName();

                ProcessTools.StatusBarText(process, 60, "Выгрузка сведений об оказанной медпомощи...");

                using (XmlTextWriter writer = new XmlTextWriter(FileName, Encoding.GetEncoding(1251)))
                using (XmlTextReader xreader = new XmlTextReader(ms))
                {
                  // With no resolver, the reader does not fetch external DTDs or entities named in
                  // the data.
                  xreader.XmlResolver = null;
                  writer.WriteStartDocument();
                  writer.Formatting = Formatting.Indented;
                  xreader.Read();
                  while (!xreader.EOF)
                  {
                    // The source's own XML declaration is skipped because WriteStartDocument
                    // already wrote one naming the 1251 encoding. Every other node is copied by
                    // WriteNode, which advances the reader until EOF.
                    if (xreader.NodeType == XmlNodeType.XmlDeclaration) xreader.Read();
                    else XmlTools.WriteNode(writer, xreader, true);
                  }
                }

								// Передача xml-документа на клиент для упаковки
                ProcessTools.StatusBarText(process, 75, "Выгрузка сведений об оказанной медпомощи...");
								FileSet fp = new FileSet();
								// Both names come from the row's name column: for "A123", the set
								// is "A123.zip" and holds "A123.xml".
								fp.Name = FileTools.ChangeExtension(sName, ".zip");

								ExportFile ff = new ExportFile();
								ff.FileName = FileTools.ChangeExtension(sName, ".xml");
								ff.Text = FileTools.FileRead(FileName);
								FileTools.Delete(FileName);

								fp.Files.Add(ff);

								sll.Add(new DictionaryEntry(fp.Name, XmlTools.SerializeObject(fp)));
              }
              finally
              {
                if (ms != null)
                  ((IDisposable)ms).Dispose();
              }
            }
          }
        }
        
				AppServices.ResponseWriter.Send(processOutput, process, ht);
			}
		}

	}

}
