/*
 * Imports a set of XML reference files into SQL Server staging tables and offers that load as an
 * extra import step. LoadWELTELINFiles scans the directory named by the process parameter
 * "ParamZip" and sorts each XML file into a file kind by a substring of its path. It then streams
 * the files, kind by kind, through SqlBulkCopy. For each file, ColumnMapping adds that kind's
 * ordinal-to-column mappings to a fresh SqlBulkCopy and returns the ILoadStep reader that produces
 * rows in matching column order. Progress goes through LogProcessProgress, and the first file that
 * fails logs its trace and stops the whole load with an exception.
 */
using WELTELIN.Entities;
using System;
using System.IO;
using System.Xml;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace WeltelinImport
{
    internal class WeltelinImportTask : ImportTaskBase
    {
        /// <summary>
        /// Five table names that match, by name, the five mapping methods NormDoc, STEAD, HOUSE,
        /// ROOM and ADDROBJ at the end of the class; NORMDOC is written in upper case here. The
        /// list is static, so one mutable instance is shared by every task object.
        /// </summary>
        private static List<String> LegacyTables = new List<String>(new[] { "NORMDOC", "STEAD", "HOUSE", "ROOM", "ADDROBJ" });

        /// <summary>
        /// Returns the base class's steps with two named steps appended, so "LoadWELTELINFiles" and
        /// "LoadGARFIAS" are always the last two entries; the first name is spelled exactly like
        /// the private method below.
        /// </summary>
        public override List<ImportStep> GetImportSteps()
        {
            var acts = base.GetImportSteps();
            acts.Add(new ImportStep("LoadWELTELINFiles"));
            acts.Add(new ImportStep("LoadGARFIAS"));
            return acts;
        }

        /// <summary>
        /// Works in two passes: first it groups the files by kind and counts them, then it copies
        /// them, so the total needed for the percentage is known before any row is written.
        /// </summary>
        private void LoadWELTELINFiles(RaldaVia.Common.Process __process, ProcessOutput __pOutput)
        {
            LogProcessProgress(__process, 0, "Подготовка процесса...");

            // Выборка всех файлов для загрузки
            var tablenames = new Dictionary<String, List<String>>
            {
                { "_ADDR_OBJ_DIVISION", new List<String>() },
                { "_ADDR_OBJ_PARAMS", new List<String>() },
                { "_ADDR_OBJ_TYPES", new List<String>() },
                { "_ADDR_OBJ", new List<String>() },
                { "_ADM_HIERARCHY", new List<String>() },
                { "_HOUSES_PARAMS", new List<String>() },
                { "_ADDHOUSE_TYPES", new List<String>() },
                { "_HOUSE_TYPES", new List<String>() },
                { "_HOUSES", new List<String>() },
                { "_MUN_HIERARCHY", new List<String>() },
                { "_OBJECT_LEVELS", new List<String>() },
                { "_OPERATION_TYPES", new List<String>() },
                { "_PARAM_TYPES", new List<String>() },
            };

            // Searches recursively, so XML files in any subfolder of the ParamZip directory are
            // included. The parameter must hold a directory path as a string, since the cast
            // throws for any other type and GetFiles throws for a null or missing path.
            var files = Directory.GetFiles((string)__process.GetParamValue("ParamZip"), "*.xml", SearchOption.AllDirectories);
            // Counts only files that matched a kind; unmatched XML files are ignored and never
            // reach the copy loop. With zero matches both copy loops do nothing, so the division
            // that uses this total is never reached.
            Decimal totaltables = 0;
            foreach (var filename in files)
            {
                foreach (var tablepair in tablenames)
                {
                    // Contains is an ordinal, case-sensitive test on the full path, and a folder
                    // name holding a key matches too. The break keeps the first key that matches,
                    // so a key contained in another must come after it: a file named
                    // X_HOUSES_PARAMS_1.XML contains both "_HOUSES_PARAMS" and "_HOUSES" and lands
                    // in the params list because that key is listed first. Likewise, "_ADDR_OBJ"
                    // follows the three longer _ADDR_OBJ_ keys.
                    if(filename.Contains(tablepair.Key))
                    {
                        tablepair.Value.Add(filename);
                        ++totaltables;
                        break;
                    }
                }
            }

            // Posted after grouping, still at 0 percent, before any file is opened.
            LogProcessProgress(__process, 0, "Загрузка ГАР ФИАС...");

            // Times the whole copy phase for the final message; st below times each file on its
            // own.
            var sw = Stopwatch.StartNew();
            
            // Position of the current file across all kinds. It drives the percentage and is
            // incremented once per file, before that file's rows are sent.
            int counter = 0;
            foreach (var tablepair in tablenames)
            {
                // All files of one kind are copied one after another before the next kind starts.
                foreach (var file in tablepair.Value)
                {
                    try
                    {
                        // Every file gets its own stream, XML reader and SqlBulkCopy, and all
                        // three are disposed when the file is done. Built from a connection
                        // string, SqlBulkCopy opens and closes its own connection, and TableLock
                        // holds a bulk update lock on the destination table while the file is
                        // written. Each file is a separate operation, so rows from files that
                        // already finished stay in their tables if a later file fails.
                        using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (XmlTextReader reader = new XmlTextReader(fs))
                        using (var sbulk = new SqlBulkCopy(WELTELINConnection.SqlConnectionString, SqlBulkCopyOptions.TableLock))
                        {
                            // Stops the reader from resolving external DTDs or entities named in
                            // the file.
                            reader.XmlResolver = null;
                            // The timeout is in seconds: 10000 is a little under 2.8 hours for one
                            // file, where the default of 30 seconds applies otherwise.
                            sbulk.BulkCopyTimeout = 10000;

                            // The table name is built from the file kind, so each kind must have a
                            // staging table named [WELTELIN].[T<kind>], for example [WELTELIN].[T_HOUSES].
                            string table = "[WELTELIN].[T" + tablepair.Key + "]";
                            // Percentage of files already finished, taken before counter is
                            // incremented. With 3 files the values are 0, 33.33 and 66.66,
                            // truncated on the next line to 0, 33 and 66, and 100 is reported only
                            // after the last file.
                            decimal currentpercent = (decimal)(counter++ * 100) / totaltables;
                            int procent = ((int)currentpercent);

                            // Restarted for every file, so the elapsed time in the row messages
                            // belongs to the current file only.
                            var st = Stopwatch.StartNew();
                            // Raises SqlRowsCopied after every 1000 rows, so a file shorter than
                            // that produces no row message.
                            sbulk.NotifyAfter = 1000;

                            // The handler captures procent and file for this iteration, so every
                            // message during one file shows the same percentage. The text holds
                            // the elapsed time as hh:mm:ss, the rows copied so far, a line break
                            // and the file path.
                            sbulk.SqlRowsCopied += new SqlRowsCopiedEventHandler((o, e) =>
                            {
                                LogProcessProgress(__process, procent, string.Format("{0:hh\\:mm\\:ss}, обработано {1} строк файла:{2}{3}...", st.Elapsed, e.RowsCopied, Environment.NewLine, file));
                            });

                            // Fills this SqlBulkCopy's mappings for the kind and wraps the XML
                            // reader. The loader is passed to WriteToServer as a data reader, so
                            // its column ordinals must line up with the mappings just added.
                            ILoadStep loader = ColumnMapping(tablepair.Key, sbulk, reader);
                            sbulk.DestinationTableName = table;
                            // Pulls rows from the loader until it reports no more; the call
                            // returns only when the file is fully written or the write fails.
                            sbulk.WriteToServer(loader);

                            st.Stop();
                        }
                    }
                    catch(Exception ex)
                    {
                        // This is the only place the full trace is kept, because the exception
                        // thrown next carries only the readable text and does not hold the
                        // original as its inner exception.
                        LogException(ex.ToTrace(), "LoadWELTELIN", LogLevel.Error);
                        // Throwing leaves both loops, so the remaining files of every kind are
                        // skipped. The catch wraps any failure in opening the file, reading the
                        // XML, mapping, or writing to the server.
                        throw new Exception("При загрузке справочников ФИАС произошла ошибка: " + ex.ToReadableString());
                    }
                }
            }

            sw.Stop(); 
            // The d\ hh\:mm format prints days, hours and minutes, so a load of 1 day 2 hours 5
            // minutes shows as 1 02:05, with seconds dropped.
            LogProcessProgress(__process, 100, String.Format("Готово! Общее время загрузки: {0:d\\ hh\\:mm}", sw.Elapsed));
            // Blocks the calling thread for 1.5 seconds after the final message, before the step
            // returns.
            System.Threading.Thread.Sleep(1500);
        }

        /// <summary>
        /// Adds to bulkCopy one mapping per source ordinal for the given kind and returns the
        /// loader that reads that kind from xmlReader. Mappings are added, not replaced, so the
        /// method needs a SqlBulkCopy with an empty mapping collection, which the caller provides
        /// by creating one per file. Every key of the dictionary in LoadWELTELINFiles has a case
        /// here, so the closing throw is reached only by a kind without a case.
        /// </summary>
        private static ILoadStep ColumnMapping(string tableKey, SqlBulkCopy bulkCopy, XmlTextReader xmlReader)
        {
            switch (tableKey)
            {
                case "_ADDR_OBJ_DIVISION":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "PARENTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CHILDID"));
                    return (new AddrObjDivisionLoader(xmlReader));
                // Has the same seven columns and the same ParamLoader as _HOUSES_PARAMS; only the
                // destination table, which the caller builds from the key, tells the two apart.
                case "_ADDR_OBJ_PARAMS":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    return (new ParamLoader(xmlReader));
                case "_ADDR_OBJ_TYPES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "LEVEL"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "SHORTNAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DESC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ISACTIVE"));
                    return (new AddrObjTypeLoader(xmlReader));
                case "_ADDR_OBJ":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "TYPENAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "LEVEL"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OPERTYPEID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "ISACTUAL"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "ISACTIVE"));
                    return (new AddrObjLoader(xmlReader));
                case "_ADM_HIERARCHY":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "AREACODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "CITYCODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "PLACECODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "PLANCODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STREETCODE"));
                    return (new AdmHierarchyLoader(xmlReader));
                case "_HOUSES_PARAMS":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    return (new ParamLoader(xmlReader));
                // The two house type kinds share one layout, with ISACTIVE at ordinal 4 ahead of
                // the dates, while _ADDR_OBJ_TYPES puts ISACTIVE last. The ordinals must follow
                // each loader's own column order.
                case "_ADDHOUSE_TYPES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    return (new AddHouseTypeLoader(xmlReader));
                case "_HOUSE_TYPES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    return (new HouseTypeLoader(xmlReader));
                case "_HOUSES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HOUSENUM"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ADDNUM1"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "ADDNUM2"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "HOUSETYPE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ADDTYPE1"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ADDTYPE2"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "OPERTYPEID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "ISACTUAL"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ISACTIVE"));
                    return (new HouseLoader(xmlReader));
                case "_MUN_HIERARCHY":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "OKTMO"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "PATH"));
                    return (new MunHierarchyLoader(xmlReader));
                // Has no ID column, so LEVEL is ordinal 0. The dates come as STARTDATE, ENDDATE,
                // UPDATEDATE, unlike every other kind with dates here, which starts with
                // UPDATEDATE.
                case "_OBJECT_LEVELS":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "LEVEL"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ISACTIVE"));
                    return (new ObjectLevelLoader(xmlReader));
                case "_OPERATION_TYPES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    return (new OperationTypeLoader(xmlReader));
                case "_PARAM_TYPES":
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CODE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    return (new ParamTypeLoader(xmlReader));
            }

            // The exception message is the unmatched key.
            throw new NotImplementedException(tableKey);
        }

        /// <summary>
        /// Adds five mappings, ordinals 0 to 4, for the NORMDOC name in LegacyTables. Unlike
        /// ColumnMapping, it neither sets a destination nor returns a reader, so a caller must set
        /// DestinationTableName and supply the rows itself.
        /// </summary>
        private void NormDoc(SqlBulkCopy bulkCopy)
        {
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "NormDocID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "DocName"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "DocDate"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DocNum"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DocType"));
        }

        /// <summary>
        /// Adds twenty-two mappings, ordinals 0 to 21, and the source must deliver its columns in
        /// exactly this order. IFNSUL comes last at 21 rather than next to IFNSFL at 4.
        /// </summary>
        private void STEAD(SqlBulkCopy bulkCopy)
        {
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "STEADGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NUMBER"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "REGIONCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "POSTALCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "IFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "TERRIFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "TERRIFNSUL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "OKATO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "UPDATEDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "PARENTGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "STEADID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "OPERSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "STARTDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ENDDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "NEXTID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "OKTMO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "LIVESTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "CADNUM"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "DIVTYPE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "NORMDOC"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "IFNSUL"));
        }

        /// <summary>
        /// Adds twenty-three mappings, ordinals 0 to 22, with EndDate last and apart from StartDate
        /// at 16. The column names here are in mixed case, while STEAD and ADDROBJ use upper case.
        /// </summary>
        private void HOUSE(SqlBulkCopy bulkCopy)
        {
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "HouseID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "HouseGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "AOGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HouseNum"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "BUILDNUM"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "StrucNum"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "StrStatus"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ESTSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "StatStatus"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "IFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "IFNSUL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "TERRIFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "TERRIFNSUL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "OKATO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "OKTMO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PostalCode"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "StartDate"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "UpdateDate"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "Counter"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "NormDOC"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CadNum"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "DIVTYPE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "EndDate"));
        }

        /// <summary>
        /// Adds seventeen mappings, ordinals 0 to 16, mixing mixed-case names such as RoomID with
        /// upper-case ones such as FLATNUMBER.
        /// </summary>
        private void ROOM(SqlBulkCopy bulkCopy)
        {
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "RoomID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "RoomGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "HouseGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "FLATNUMBER"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FLATTYPE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ROOMNUMBER"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ROOMTYPE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "CadNum"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "POSTALCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "NEXTID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "StartDate"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "EndDate"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "LiveStatus"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "Normdoc"));
        }

        /// <summary>
        /// The widest layout, with 37 mappings at ordinals 0 to 36. As with the other four methods
        /// above, only the mapping collection of the passed SqlBulkCopy changes, so calling it
        /// twice on one instance adds every mapping a second time.
        /// </summary>
        private void ADDROBJ(SqlBulkCopy bulkCopy)
        {
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "AOID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "AOGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTGUID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "PREVID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "NEXTID"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FORMALNAME"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OFFNAME"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "SHORTNAME"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "AOLEVEL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "REGIONCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "AREACODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "AUTOCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "CITYCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "CTARCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "PLACECODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PLANCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "STREETCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "EXTRCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "SEXTCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "PLAINCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "CURRSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "ACTSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(23, "LIVESTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(24, "CENTSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(25, "OPERSTATUS"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(26, "IFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(27, "TERRIFNSFL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(28, "IFNSUL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(29, "TERRIFNSUL"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(30, "OKATO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(31, "OKTMO"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(32, "POSTALCODE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(33, "STARTDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(34, "ENDDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(35, "UPDATEDATE"));
            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(36, "NORMDOC"));
        }
    }
}
