/*
 * Runs the three stages of a Schet file import for PROCESS_OBJECT_SCHET objects. FLK_Process
 * detects content and signatures, creates the SCHET, loads the files, runs FLK checks and, on
 * success, stores the parsed data as UnloadParameters on the process object; ImportSchet_Process
 * and UpdateSchet_Process read those parameters and the attached Schet back. ImportSchet_Process
 * loads the XML into the Schet and saves it with a SCHET_FILE unless the data marks it additional,
 * while UpdateSchet_Process looks for one existing Schet matching configured UPDATE_CRITERIA and
 * repoints the process object to it. Each stage records its outcome in the object's
 * SCHET_LOAD_HISTORY and saves it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using RaldaVia.Common;
using GEst.Common.Fields;
using IXRARIX.Entities;
using GEst.Expression;
using System.Security.Cryptography.Pkcs;
using System.Text;

namespace IXRARIX.Server
{
    internal class DIAG_SchetImportProcessHandler : BaseHandler
    {
        /// <summary>
        /// Resolved once in Initialize; UpdateSchet reads UPDATE_CRITERIA records through it, so
        /// Initialize must run before Prepare handles UpdateSchet_Process.
        /// </summary>
        private ComponentInfo _searchCriteriaHolderInfo;

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _searchCriteriaHolderInfo = info.Provider.GetComponentInfo(Holders.SearchCriteriaHolder.Key);
        }

        /// <summary>
        /// All three stage names are bound to PROCESS_OBJECT_SCHET and appended to the base keys.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("FLK_Process", PROCESS_OBJECT_SCHET._Entity));
            result.Add(new ProcessKey("ImportSchet_Process", PROCESS_OBJECT_SCHET._Entity));
            result.Add(new ProcessKey("UpdateSchet_Process", PROCESS_OBJECT_SCHET._Entity));
            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "FLK_Process" && process.Object is PROCESS_OBJECT_SCHET procssObjectSchet)
            {
                Server.ProcessDiagram.ComponentsDiagram.Current.SetProcessStatus(0, "Подготовка счета...");
                // The history is fetched before the try, so a missing or wrongly typed history
                // throws without running the catch or finally blocks and nothing is saved.
                SCHET_LOAD_HISTORY loadHistory = getLoadHistory(process.Name, procssObjectSchet);
                try
                {
                    List<SignedCms> scs;
                    // ContentDetect returns the file bytes and fills scs with SignedCms objects
                    // that InitSchet then uses; signature failures surface as
                    // CryptographicException and reach the first catch.
                    var fileBytes = DataLoadUtils.ContentDetect(procssObjectSchet, out scs);

                    SCHET s = DataLoadUtils.InitSchet(procssObjectSchet, scs);

                    // The new Schet is attached and its ID copied into the history before FLK, so
                    // even a failed FLK leaves the history linked to this Schet.
                    procssObjectSchet.Schet = s;
                    
                    loadHistory.Schet.Value = s.SchetID.Value;
                    loadHistory.ObjectID.Value = s.SchetID.Value;

                    Server.ProcessDiagram.ComponentsDiagram.Current.SetProcessStatus(10, "Проведение ФЛК контроля...");

                    // The upper-cased name is passed to LoadFiles and is also the value later
                    // stored as UnloadParameters.fileName.
                    string fn = s.SchetFile.Name.Value.ToUpper();
                    List<Guid> deletedObjs = new List<Guid>();
                    List<LoadFileData> loadFiles = new List<LoadFileData>();
                    var schetData = new Dictionary<string, string>();
                    // LoadFiles fills loadFiles, schetData and deletedObjs in place and returns
                    // the documents FLK checks; the three filled collections travel to the next
                    // stages through UnloadParameters.
                    var loadDocs = DataLoadUtils.LoadFiles(fn, fileBytes, loadFiles, schetData,
                       s.DataName,
                       procssObjectSchet,
                       deletedObjs,
                       loadHistory);

                    // A FlkFileOutputEncodingParam that is missing or not an Encoding makes the
                    // as-cast yield null, so output falls back to Windows-1251.
                    var flkOutputEnc = process.GetParameter("FlkFileOutputEncodingParam") as Encoding
                        ?? IesConst.Encoding.Windows1251;

                    DataLoadUtils.UpdateSchetLoadHistory(loadHistory, schetData);

                    // A null result counts as success; only a non-null result with Success false
                    // stops the stage.
                    var processResult = DataLoadUtils.FLKProcessing(
                            DataLoadUtils.GetPartOfPathSchet(s.DataName, schetData), loadHistory, flkOutputEnc, loadDocs);
                    if (processResult != null && !processResult.Success)
                    {
                        // The failing result is published under this process, and each loadDocs
                        // entry (name to text) is attached to the history as an FLK_DOCUMENT
                        // encoded in Windows-1251 whatever flkOutputEnc is.
                        processOutput[process] = processResult;

                        foreach (var ld in loadDocs)
                        {
                            var flkDocVal = (FLK_DOCUMENT)loadHistory.FlkDocuments.AddNewChild();
                            Utils.CreateDocument(flkDocVal, ld.Key, IesConst.Encoding.Windows1251.GetBytes(ld.Value));
                        }

                        // FLK failure is marked as FileLoadResult 1 with LoadResult 2; the return
                        // still passes through finally, which saves the history without
                        // overwriting these values because ErrorDescription was not set.
                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 2;

                        return;
                    }

                    // Reached only when FLK passes; this is the object the later stages read with
                    // GetParameters.
                    var unloadParameters = new PROCESS_OBJECT_SCHET.UnloadParameters();
                    unloadParameters.old_schets = deletedObjs;
                    unloadParameters.schet_data = schetData;
                    unloadParameters.load_files = loadFiles;
                    unloadParameters.fileName = fn;
                    procssObjectSchet.SetParameters(unloadParameters);

                    // Each key is copied only when present and non-null; DSCHET, YEAR and MONTH
                    // are skipped silently when they do not parse, e.g. YEAR "abc" fails TryParse
                    // and the field keeps its previous value.
                    if (schetData.ContainsKey("CODE") && schetData["CODE"] is not null)
                    {
                        s.CODE.Value = schetData["CODE"];
                    }
                    // PLAT and CODE_MO are assigned through a cast to OMS_SCHET, so for any other
                    // SCHET type the cast throws and the generic catch records it.
                    if (schetData.ContainsKey("PLAT") && schetData["PLAT"] is not null)
                    {
                        ((OMS_SCHET)s).PLAT = (F002_SMO)s.Apartment.GetInstance("IES.F002_SMO", schetData["PLAT"]);

                        procssObjectSchet.PLAT.Value = schetData["PLAT"];

                    }

                    if (schetData.ContainsKey("CODE_MO") && schetData["CODE_MO"] is not null)
                    {
                        ((OMS_SCHET)s).CODE_MO = (F003_MO)s.Apartment.GetInstance("IES.F003_MO", schetData["CODE_MO"]);
                        procssObjectSchet.CODE_MO.Value = schetData["CODE_MO"];

                    }
                    if (schetData.ContainsKey("NSCHET") && schetData["NSCHET"] is not null)
                    {
                        procssObjectSchet.NSCHET.Value = schetData["NSCHET"];
                    }
                    if (schetData.ContainsKey("DSCHET") && schetData["DSCHET"] is not null)
                    {
                        // DateTime.TryParse uses the current culture, so the accepted DSCHET
                        // format depends on the server's locale.
                        if (DateTime.TryParse(schetData["DSCHET"], out var dschet))
                            procssObjectSchet.DSCHET.Value = dschet;
                    }
                    if (schetData.ContainsKey("YEAR") && schetData["YEAR"] is not null)
                    {
                        if (Int32.TryParse(schetData["YEAR"], out var year))
                            procssObjectSchet.YEAR.Value = year;
                    }
                    if (schetData.ContainsKey("MONTH") && schetData["MONTH"] is not null)
                    {
                        if (Int32.TryParse(schetData["MONTH"], out var month))
                            procssObjectSchet.MONTH.Value = month;
                    }

                }
                catch (System.Security.Cryptography.CryptographicException ce)
                {
                    // The full exception text is stored before rethrowing, so finally sees
                    // ErrorDescription as edited and marks the load as failed.
                    loadHistory.ErrorDescription.Value = ce.ToString();
                    throw new Exception($"Ошибка проверки подписи => {ce.Message}", ce);
                }
                catch (Exception e)
                {
                    // Any other failure is recorded the same way and rethrown wrapped, so the
                    // process fails only after finally has saved the history.
                    loadHistory.ErrorDescription.Value = e.ToString();
                    throw new Exception("Ошибка FLK_DIAG => ", e);
                }
                finally
                {
                    // WasEdited with a non-empty value means an error was written during this run;
                    // it sets results 1 and 1, which tells an exception apart from the FLK-failure
                    // pair 1 and 2.
                    if (loadHistory.ErrorDescription.WasEdited && !loadHistory.ErrorDescription.IsEmpty)
                    {
                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 1;
                    }

                    // The history is saved only when it has changes; LoadEndDate takes the local
                    // date part and LoadEndTime the full local time.
                    if (loadHistory.IsModified(true))
                    {
                        loadHistory.LoadEndDate.Value = System.DateTime.Now.Date;
                        loadHistory.LoadEndTime.Value = System.DateTime.Now;
                        loadHistory.Save();
                    }
                }
            }

            if (process.Name == "ImportSchet_Process" && process.Object is PROCESS_OBJECT_SCHET ps)
            {
                // Unlike FLK_Process, this stage does not create anything: it expects the Schet
                // and UnloadParameters that FLK_Process attached to the object.
                SCHET s = ps.Schet;

                SCHET_LOAD_HISTORY loadHistory = getLoadHistory(process.Name, ps);
                try
                {
                    var unloadParameters = ps.GetParameters<PROCESS_OBJECT_SCHET.UnloadParameters>();
                    Dictionary<string, string> schetData = unloadParameters.schet_data;
                    List<LoadFileData> loadFiles = unloadParameters.load_files;
                    
                    // The direct cast means a WorkerDiagrammProcess parameter of another type
                    // throws inside the try and is recorded as an error.
                    WORKER currentWorker = (WORKER)process.GetParameter("WorkerDiagrammProcess");

                    var loadDocs = new Dictionary<string, string>();

                    Server.ProcessDiagram.ComponentsDiagram.Current.SetProcessStatus(15, "Загрузка счета...");
                    // SchetLoadXML gets the Schet, history, parsed data, files, the empty loadDocs
                    // to fill with FLK documents, and process.SetProcesStatus as a progress
                    // callback.
                    var result = DataLoadUtils.SchetLoadXML(
                        new Handlers.SchetLoadXml.SchetLoadData(s, loadHistory, schetData, loadFiles, loadDocs,
                        unloadParameters.fileName, unloadParameters.old_schets,
                        ps, process.SetProcesStatus),
                        currentWorker);

                    // Same failure handling as the FLK stage: documents the load put into loadDocs
                    // are attached and results set to 1 and 2.
                    if (result != null && !result.Success)
                    {
                        processOutput[process] = result;


                        foreach (var ld in loadDocs)
                        {
                            var flkDocVal = (FLK_DOCUMENT)loadHistory.FlkDocuments.AddNewChild();
                            Utils.CreateDocument(flkDocVal, ld.Key, IesConst.Encoding.Windows1251.GetBytes(ld.Value));
                        }

                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 2;

                        return;
                    }

                    // IsAdditional defaults to false when the key is missing or not a boolean
                    // string; bool.TryParse ignores case, so "True" gives true while "yes" gives
                    // false.
                    if (!schetData.TryGetValue(nameof(ps.IsAdditional), out var isAddiVal) ||
                        !bool.TryParse(isAddiVal, out var isAdditional))
                    {
                        isAdditional = false;
                    }

                    // A SchetUpdateId key, which UpdateSchet adds when exactly one existing Schet
                    // matches, forces the additional branch whatever IsAdditional says.
                    if (schetData.ContainsKey("SchetUpdateId"))
                    {
                        isAdditional = true;
                    }

                    if (!isAdditional)
                    {

                        // For a regular Schet the original file content is stored as a SCHET_FILE
                        // linked to the Schet, the outer ID is copied, and the kernel update
                        // process then writes the Schet itself.
                        SCHET_FILE sf = SCHET_FILE.GetInstance(true, null);

                        sf.CreateDateTime.Value = LocalConfiguration.GetDateTime();

                        sf.Name.Value = ps.Filename.Value;
                        sf.SetContent(ps.GetContent(false));
                        sf.Schet = s.GetTheSame();
                        sf.IsSigned.Value = ps.IsSignedContent.Value;
                        sf.Save();

                        s.SchetMOID.Value = ps.OuterID.Value;

                        GEst.Processes.LowLevel.KernelUpdateProcess.Create(s).Run();

                        // Results 0 and 0 are set only on this path, i.e. a non-additional Schet
                        // that loaded without error.
                        if (loadHistory != null)
                        {
                            loadHistory.FileLoadResult.Value = 0;
                            loadHistory.LoadResult.Value = 0;
                        }
                    }
                    else
                    {
                        // Если счет дополнительный очищаем ссылку на счет в процессе импорта, так как данный 
                        // процесс больше не нужен для этого счета.
                        ps.Schet = null;
                        s = null;
                    }

                }

                catch (Exception e)
                {
                    // Besides the error text, the original file content is kept as an
                    // ERROR_SCHET_FILE attached to the history before the exception is rethrown;
                    // finally then saves the history.
                    loadHistory.ErrorDescription.Value = e.ToString();

                    ERROR_SCHET_FILE esf = (ERROR_SCHET_FILE)loadHistory.Apartment.GetInstance("IES.ERROR_SCHET_FILE");
                    esf.Name.Value = ps.Filename.Value;
                    esf.FileName.Value = ps.Filename.Value;
                    esf.SetContent(ps.GetContent(false));
                    loadHistory.ErrorSchetFile = esf;

                    throw new Exception("Ошибка IMPORT_DIAG => ", e);
                }
                finally
                {
                    if (loadHistory.ErrorDescription.WasEdited && !loadHistory.ErrorDescription.IsEmpty)
                    {
                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 1;
                    }

                    if (loadHistory.IsModified(true))
                    {
                        loadHistory.LoadEndDate.Value = System.DateTime.Now.Date;
                        loadHistory.LoadEndTime.Value = System.DateTime.Now;
                        loadHistory.Save();
                    }
                }
            }

            if (process.Name == "UpdateSchet_Process" && process.Object is PROCESS_OBJECT_SCHET psUpd)
            {
                SCHET s = psUpd.Schet;

                // Same preconditions as the import stage: the Schet and UnloadParameters from
                // FLK_Process must already be on the object.
                SCHET_LOAD_HISTORY loadHistory = getLoadHistory(process.Name, psUpd);
                try
                {
                    var unloadParameters = psUpd.GetParameters<PROCESS_OBJECT_SCHET.UnloadParameters>();
                    Dictionary<string, string> schetData = unloadParameters.schet_data;
                    List<LoadFileData> loadFiles = unloadParameters.load_files;

                    var loadDocs = new Dictionary<string, string>();

                    Server.ProcessDiagram.ComponentsDiagram.Current.SetProcessStatus(16, "Обновление счета...");
                    // UpdateSchet may add SchetUpdateId and SchetUpdateEntity to schetData and
                    // returns the FLK documents: empty when no conflict was found, or an error
                    // document when several Schet records matched; the empty dictionary created
                    // above is replaced.
                    loadDocs = UpdateSchet(s, schetData, psUpd, loadFiles);

                    var flkOutputEnc = process.GetParameter("FlkFileOutputEncodingParam") as Encoding
                        ?? IesConst.Encoding.Windows1251;

                    // FLK runs on the documents UpdateSchet returned, so the several-matches error
                    // stops the stage here with results 1 and 2.
                    var processResult = DataLoadUtils.FLKProcessing(
                        DataLoadUtils.GetPartOfPathSchet(s.DataName, schetData), loadHistory, flkOutputEnc, loadDocs);
                    if (processResult != null && !processResult.Success)
                    {
                        processOutput[process] = processResult;

                        foreach (var ld in loadDocs)
                        {
                            var flkDocVal = (FLK_DOCUMENT)loadHistory.FlkDocuments.AddNewChild();
                            Utils.CreateDocument(flkDocVal, ld.Key, IesConst.Encoding.Windows1251.GetBytes(ld.Value));
                        }

                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 2;

                        return;
                    }

                    // All three lookups must succeed; a missing key or an id that is not a Guid
                    // leaves psUpd.Schet as the newly imported Schet.
                    if (schetData.TryGetValue(nameof(psUpd.SchetUpdateId), out string schetUpdIdVal)
                        && schetData.TryGetValue(nameof(psUpd.SchetUpdateEntity), out string schetUpdEntVal)
                        && Guid.TryParse(schetUpdIdVal, out Guid schetUpdIdGuidVal))
                    {
                        var schetForUpdate =
                            (SCHET)BaseObject.GetInstance(schetUpdEntVal, schetUpdIdGuidVal);
                        // When the instance exists, the process object and the history are
                        // repointed from the newly imported Schet to the existing one.
                        if (schetForUpdate is not null)
                        {
                            psUpd.Schet = schetForUpdate;
                            loadHistory.Schet.Value = schetForUpdate.SchetID.Value;
                            loadHistory.ObjectID.Value = schetForUpdate.SchetID.Value;
                        }
                    }

                    // Storing the parameters again keeps the update keys that UpdateSchet added to
                    // schetData with the process object.
                    psUpd.SetParameters(unloadParameters);

                }

                catch (Exception e)
                {
                    // Failure handling matches the import stage: error text, an ERROR_SCHET_FILE
                    // with the original content, then a wrapped rethrow.
                    loadHistory.ErrorDescription.Value = e.ToString();

                    ERROR_SCHET_FILE esf = (ERROR_SCHET_FILE)loadHistory.Apartment.GetInstance(ERROR_SCHET_FILE._Entity);
                    esf.Name.Value = psUpd.Filename.Value;
                    esf.FileName.Value = psUpd.Filename.Value;
                    esf.SetContent(psUpd.GetContent(false));
                    loadHistory.ErrorSchetFile = esf;

                    throw new Exception("Ошибка IMPORT_DIAG => ", e);
                }
                finally
                {
                    if (loadHistory.ErrorDescription.WasEdited && !loadHistory.ErrorDescription.IsEmpty)
                    {
                        loadHistory.FileLoadResult.Value = 1;

                        loadHistory.LoadResult.Value = 1;
                    }

                    if (loadHistory.IsModified(true))
                    {
                        loadHistory.LoadEndDate.Value = System.DateTime.Now.Date;
                        loadHistory.LoadEndTime.Value = System.DateTime.Now;
                        loadHistory.Save();
                    }
                }
            }

        }
        /// <summary>
        /// Throws when the process object has no history or one of another entity, then fetches
        /// only the attributes LoadHistoryContext requires, non-recursively, so the stages work on
        /// current values of those fields.
        /// </summary>
        private static SCHET_LOAD_HISTORY getLoadHistory(string processName, PROCESS_OBJECT_SCHET procssObjectSchet)
        {
            if (procssObjectSchet.LoadHistory is null)
            {
                throw new Exception($"Процесс {processName} был запущен без ссылки на зпись истории");
            }
            if (procssObjectSchet.LoadHistory is not SCHET_LOAD_HISTORY loadHistory)
            {
                throw new Exception($"Процесс {processName} " +
                    $"был запущен с неверным типом объекта истории загрузки, " +
                    $"ожидался {SCHET_LOAD_HISTORY._Entity}, " +
                    $"получен {procssObjectSchet.LoadHistory.DataName}");
            }

            loadHistory.FetchAttributes = loadHistory.GetRequiredAttributes(
                new Entities.RequiredAttributeContexts.LoadHistoryContext());
            loadHistory.Fetch(recursively: false);
            return loadHistory;
        }
        /// <summary>
        /// Searches for one existing Schet to be replaced by the loaded one. It runs only when
        /// schet_data has no SchetUpdateId yet and the import record's entity inherits from SCHET;
        /// for every loaded XML file and every UPDATE_CRITERIA whose KeyType fits this Schet's
        /// entity, it reads the node at xPath and adds a condition comparing FieldLexem to that
        /// value. Exactly one match adds its ID and entity name to schet_data; several matches
        /// return an FLK error document; otherwise an empty dictionary is returned.
        /// </summary>
        private Dictionary<string, string> UpdateSchet(SCHET schet, Dictionary<string, string> schet_data, PROCESS_OBJECT_SCHET pos, List<LoadFileData> load_files)
        {
            string entityName = schet.DataName;
            var cs = Entities.CompanySettingsHolder.CurrentHolder.GetValues()[0];
            if (!schet_data.ContainsKey("SchetUpdateId") && BaseObject.IsInheritedFrom(SCHET._Entity, pos.ImportRecord.Entities.FullName))
            {
                bool found = false;

                Criteria cr = new Criteria();

                // Conditions from all files go into one Criteria, so two files with one applicable
                // criterion each add two conditions to the same query.
                foreach (var ld in load_files)
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.LoadXml(ld._xml);

                    foreach (var dso in _searchCriteriaHolderInfo.Get<Holders.SearchCriteriaHolder>()
                        .GetValues().OfType<UPDATE_CRITERIA>())
                    {
                        if (DataLoadUtils.CheckSchetType(dso.KeyType.Value, entityName))
                        {
                            found = true;

                            System.Xml.XmlNode xn = doc.SelectSingleNode(dso.xPath.Value);

                            object fieldVal = BuildOperandForDeleteSchet(dso, xn);

                            cr.Add(
                                new Criterion(
                                    leftOperand: (Lexem)XmlHRSerializer.ReadString(dso.FieldLexem.Value),
                                    rightOperand: new ConstOperand(fieldVal)));
                        }
                    }
                }

                // With no applicable criterion no query runs and schet_data stays unchanged.
                if (found)
                {
                    // Top = 2 is enough to tell one match from several; ReadUncommitted lets the
                    // lookup also see rows other transactions have not yet committed.
                    var query = new Query(SCHET._Entity)
                    {
                        Condition = cr,
                        Top = 2,
                        ReturnAttributes = new PathsCollection(SCHET.siaSchetID)
                        {
                            new Path(SCHET.sichStatus),
                            new Path(SCHET.siaNSCHET),
                            new Path(new ILexem[] { SCHET.silSchetAct, SCHET_ACT.sicSignedMessages })
                        },
                        IsolationLevel = System.Data.IsolationLevel.ReadUncommitted
                    };
                    var deletingSchets = query.Run();

                    if (deletingSchets.Count > 0)
                    {
                        if (deletingSchets.Count > 1)
                        {
                            return DataLoadUtils.ExceptionToFlk(
                                    "Найдено несколько счетов для обновления ! Загрузка невозможна.",
                                    DataLoadUtils.GetFLKfileName(entityName, pos.Filename.Value, pos));
                        }

                        // Count is 1 here, so the loop takes that single row; a null
                        // Description.Name is stored as an empty entity name.
                        foreach (SCHET oldSch in deletingSchets)
                        {
                            schet_data.Add("SchetUpdateId", $"{oldSch.SchetID.Value}");
                            schet_data.Add("SchetUpdateEntity", oldSch.Description.Name ?? "");
                            break;
                        }


                    }
                }
            }

            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the node's InnerText, or null when xPath matched nothing; if ValueConverterLexem
        /// holds a serialized lexem, that lexem is evaluated on the text and its result is used
        /// instead.
        /// </summary>
        private static object BuildOperandForDeleteSchet(UPDATE_CRITERIA dso,
                System.Xml.XmlNode xn)
        {
            if (!string.IsNullOrEmpty(dso.ValueConverterLexem.Value))
            {
                Lexem vcl = (Lexem)XmlHRSerializer.ReadString(dso.ValueConverterLexem.Value);

                return vcl.Evaluate(xn?.InnerText);
            }

            return xn?.InnerText;
        }
    }
}
