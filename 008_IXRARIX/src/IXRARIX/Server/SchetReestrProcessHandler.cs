/*
 * Runs server processes for SCHET records and builds XML files from stored procedure output.
 * GetProcessKeys registers process names against entity names, and Prepare switches on the process
 * name. It closes or opens a SCHET by changing its status and close info, sets a hold date on an
 * OUTER_ACT, SCHET_SLUCH or SCHET_SLUCH_ACCOMPLISHED, or runs a stored procedure for a SCHET given
 * as a bare Guid, wrapped in Wait and Set on the shared SchetBDLocker. The static helpers each run
 * a stored procedure through ExecStoredProcedureProcess with a result handler that stores its
 * value in the process output under the process, and the caller reads it back from Run's result.
 * On the POSTGRE dialect the data comes back through an added InputOutput "result" parameter, as
 * JSON for the XML helpers, and other dialects read plain columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Threading;
using RaldaVia.Exceptions;
using RaldaVia.Tools;
using GEst.Processes;
using System.Text.Json.Serialization;
using GEst.Server;
using GEst.Entities;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using Npgsql;
using ZENDATRA.Entities;

namespace IXRARIX.Server;
internal class SchetReestrProcessHandler : BaseHandler
{
    /// <summary>
    /// Each key pairs a process name with an entity name. The Guid-driven processes use null
    /// because their Object is a bare Guid, not an entity. SetHoldDate is registered three times,
    /// once for each entity type that the SetHoldDate case in Prepare tests for.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> list = base.GetProcessKeys();
        list.Add(new ProcessKey("CloseSchet", "IES.SCHET"));
        list.Add(new ProcessKey("OpenSchet", "IES.SCHET"));
        list.Add(new ProcessKey("SchetZapIdentification", null));
        list.Add(new ProcessKey("SchetOuterRecalc", null));
        list.Add(new ProcessKey("SchetOutIDRecalc", null));
        list.Add(new ProcessKey("SchetActItemAdd", null));
        list.Add(new ProcessKey("SetHoldDate", "IES.OUTER_ACT"));
        list.Add(new ProcessKey("SetHoldDate", "IES.SCHET_SLUCH"));
        list.Add(new ProcessKey("SetHoldDate", "IES.SCHET_SLUCH_ACCOMPLISHED"));
        return list;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        // Any name not listed here reaches default and does nothing.
        switch (process.Name)
        {
            case "CloseSchet":
                {
                    SCHET schet = (SCHET)process.Object;
                    // Only the close info link and the status are fetched, and these are all this
                    // case reads or changes.
                    schet.FetchAttributes = new PathsCollection(
                        new Path(SCHET.silReestrCloseInfo),
                        new Path(SCHET.sichStatus));
                    schet.Fetch();
                    // A SCHET that is already closed (status 1) is left untouched, so a repeated
                    // close keeps the first close date.
                    if (schet.Status.Value == 1)
                    {
                        return;
                    }
                    // The unboxing cast throws if CloseDate is missing or not a DateTime, and
                    // nothing has been changed at that point.
                    DateTime CloseDate = (DateTime)process.GetParameterValue("CloseDate");
                    // A new REESTR_CLOSE_INFO instance is created in the SCHET's apartment and
                    // linked before its date is set. Unlike OpenSchet, which queues a SaveProcess,
                    // this case saves the SCHET at once.
                    var closeInfo = (REESTR_CLOSE_INFO)schet.Apartment.GetInstance("IES.REESTR_CLOSE_INFO", true);
                    schet.ReestrCloseInfo = closeInfo;
                    closeInfo.CloseDate.Value = CloseDate;
                    schet.Status.Value = 1;
                    schet.Save();
                    break;
                }
            case "SetHoldDate":
                {
                    DateTime holddate = (DateTime)process.GetParameterValue("HoldDate");

                    // The object types are tested in this order: OUTER_ACT, then SCHET_SLUCH, then
                    // SCHET_SLUCH_ACCOMPLISHED. Any other object type makes this case do nothing.
                    var outAct = process.Object as OUTER_ACT;
                    if (outAct != null)
                    {
                        var parameters = new Hashtable();
                        parameters.Add("OuterActID", outAct.PrimaryKeyAsString);
                        parameters.Add("HoldDate", holddate);
                        // For an act the date is applied by a stored procedure keyed by the act's
                        // primary key as a string, and no entities are loaded here.
                        ExecStoredProcedureProcess.Run("sp_SetHoldDateByAct", parameters);
                        break;
                    }

                    var sluch = process.Object as SCHET_SLUCH;
                    if (sluch != null)
                    {
                        sluch.HoldDate.Value = holddate;
                        sluch.Save();
                        break;
                    }
                    var sluchAcc = process.Object as SCHET_SLUCH_ACCOMPLISHED;
                    if (sluchAcc != null)
                    {
                        // Each contained SCHET_SLUCH gets the same date and its own Save call.
                        foreach (SCHET_SLUCH i in sluchAcc.SchetSluchs)
                        {
                            i.HoldDate.Value = holddate;
                            i.Save();
                        }
                    }

                    break;
                }
            case "OpenSchet":
                {
                    SCHET schet = (SCHET)process.Object;
                    schet.FetchAttributes = new PathsCollection(
                        new Path(SCHET.silReestrCloseInfo),
                        new Path(SCHET.sichStatus));
                    schet.Fetch();
                    // This mirrors the CloseSchet guard: a SCHET that is already open (status 0)
                    // is left as it is.
                    if (schet.Status.Value == 0)
                    {
                        return;
                    }
                    // Only existence matters, so Top = 1 is enough. Any MTR_SCHET_OUT_LINK whose
                    // sipMtrSchetLpu points at this SCHET blocks reopening. The query runs under
                    // snapshot isolation.
                    QueryValue qv = new QueryValue()
                    {
                        Top = 1,
                        IsolationLevel = System.Data.IsolationLevel.Snapshot,
                        EntityName = "IES.MTR_SCHET_OUT_LINK",
                        Value = MTR_SCHET_OUT_LINK.sipMtrSchetLpu,
                        Condition = new Criterion(new Path(MTR_SCHET_OUT_LINK.sipMtrSchetLpu), new BaseObjectOperand(schet, null))
                    };
                    QueryValueResult qvr = qv.Run();
                    if (qvr.Count > 0)
                    {
                        // The ClientInformationException carries a message and a caption for the
                        // user. It is thrown before the SCHET is modified.
                        throw new ClientInformationException("Невозможно открыть счет так как имеется хотя бы один раскассированный случай", "Ошибка открытия счета");
                    }
                    // Clearing the close info and resetting the status to 0 reverses CloseSchet.
                    // The save is added to the running process as a SaveProcess instead of being
                    // run here.
                    schet.ReestrCloseInfo = null;
                    schet.Status.Value = 0;
                    process.Add(SaveProcess.Create(schet));
                    break;
                }
            case "SchetOuterRecalc":
                {
                    object obj = process.Object;
                    Guid schetID;
                    // process.Object must be a boxed Guid. Anything else, including null, throws a
                    // plain Exception before the lock is taken.
                    if (obj is Guid temp)
                    {
                        schetID = temp;
                    }
                    else
                    {
                        throw new Exception("Пересчет счета вызван с неправильными аргументами, ожидается Guid");
                    }
                    // Wait and Set wrap the procedure for this Guid on the shared SchetBDLocker.
                    // The break inside try still runs finally, so Set is called both on success
                    // and when the procedure throws.
                    SchetBDLocker.Wait(schetID);
                    try
                    {
                        var parameters = new Hashtable();
                        parameters.Add("SchetID", schetID);
                        ExecStoredProcedureProcess.Run("sp_SchetWithOuterActRecalc", parameters);
                        break;
                    }
                    finally
                    {
                        SchetBDLocker.Set(schetID);
                    }
                }
            case "SchetOutIDRecalc":
                {
                    object obj = process.Object;
                    Guid schetID;
                    if (obj is Guid temp)
                    {
                        schetID = temp;
                    }
                    else
                    {
                        throw new Exception("Пересчет идентификаторов счета вызван с неправильными аргументами, ожидается Guid");
                    }
                    // Same Guid check and lock pattern as SchetOuterRecalc, running
                    // sp_SchetOutIDRecalc with the same single SchetID parameter.
                    SchetBDLocker.Wait(schetID);
                    try
                    {
                        var parameters = new Hashtable();
                        parameters.Add("SchetID", schetID);
                        ExecStoredProcedureProcess.Run("sp_SchetOutIDRecalc", parameters);
                        break;
                    }
                    finally
                    {
                        SchetBDLocker.Set(schetID);
                    }
                }
            case "SchetZapIdentification":
                {
                    object obj = process.Object;
                    Guid schetID;
                    if (obj is Guid temp)
                    {
                        schetID = temp;
                    }
                    else
                    {
                        throw new Exception("Идентификация счета вызвана с неправильными аргументами, ожидается Guid");
                    }
                    // Same Guid check and lock pattern, running sp_SchetZapIdentification.
                    SchetBDLocker.Wait(schetID);
                    try
                    {
                        var parameters = new Hashtable();
                        parameters.Add("SchetID", schetID);
                        ExecStoredProcedureProcess.Run("sp_SchetZapIdentification", parameters);
                        break;
                    }
                    finally
                    {
                        SchetBDLocker.Set(schetID);
                    }
                }
            case "SchetActItemAdd":
                {
                    object obj = process.Object;
                    Guid schetID;
                    if (obj is Guid temp)
                    {
                        schetID = temp;
                    }
                    else
                    {
                        throw new Exception("Добавление отказанных случаев в акт, вызвано с неправильными аргументами, ожидается Guid");
                    }
                    // AddSchetActID is read before Wait, so a missing or non-Guid parameter makes
                    // the unboxing cast throw without taking the lock. Both Guids are passed to
                    // sp_SchetActItemAdd.
                    Guid actSchetID = (Guid)process.GetParameterValue("AddSchetActID");
                    SchetBDLocker.Wait(schetID);
                    try
                    {
                        var parameters = new Hashtable();
                        parameters.Add("SchetID", schetID);
                        parameters.Add("SchetActID", actSchetID);
                        ExecStoredProcedureProcess.Run("sp_SchetActItemAdd", parameters);
                        break;
                    }
                    finally
                    {
                        SchetBDLocker.Set(schetID);
                    }
                }
            default: return;
        }
    }

    /// <summary>
    /// Получить XML файлы счета
    /// </summary>
    /// <param name="schet">Счет</param>
    /// <param name="spName">Имя процедуры для выполнения</param>
    /// <param name="useFirstFileNameAsContainerName">Первое имя файла используем именем архива</param>
    public static List<File> GetSchetXmlFiles(
            SCHET schet,
            string spName,
            string filesContainerName = "",
            bool useFirstFileNameAsContainerName = false)
    {
        // Any directory and extension are stripped first, so "reestr.zip" gives "reestr". A null
        // or empty value stays empty and triggers the lookup below.
        filesContainerName = System.IO.Path.GetFileNameWithoutExtension(filesContainerName);
        if (string.IsNullOrEmpty(filesContainerName))
        {
            string _schetFileName = "";
            // The container name is looked up in this order: FILENAME of an OMS_SCHET, then the
            // SCHET's own SchetFile name, then its SchetMain's SchetFile name. If none is found, a
            // ClientInformationException stops the export before the procedure runs.
            if (schet is OMS_SCHET omsSchet)
            {
                omsSchet.FetchAttributes.Add(new Path(SCHET.siaFILENAME));
                omsSchet.Fetch(false);
                _schetFileName = System.IO.Path.GetFileNameWithoutExtension(omsSchet.FILENAME.Value);
            }
            if (string.IsNullOrEmpty(_schetFileName))
            {
                // Используем имя файла реестра-счетов либо его главного счета как префикс к именам файлов внутри архива
                schet.FetchAttributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                schet.FetchAttributes.Add(new Path(SCHET.sipSchetMain, SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                // Both file name paths are fetched in one call, so either fallback can be checked
                // without fetching again.
                schet.Fetch(false);
                if (schet.SchetFile != null)
                {
                    filesContainerName = System.IO.Path.GetFileNameWithoutExtension(schet.SchetFile.Name.Value);
                }
                else if (schet.SchetMain != null && schet.SchetMain.SchetFile != null)
                {
                    filesContainerName = System.IO.Path.GetFileNameWithoutExtension(schet.SchetMain.SchetFile.Name.Value);
                }
                else
                {
                    throw new ClientInformationException("Ошибка при выгрузке файлов. Отстуствует имя файла реестра-счетов (SchetFile.Name или SchetMain.SchetFile.Name) или имя реестра-счетов (OmsSchet.FILENAME)!",
                        "Ошибка при выгрузке файлов по реестру-счетов!");
                }
            }
            else
            {
                filesContainerName = _schetFileName;
            }
        }
        var spParams = new Hashtable();
        // The name goes through SPReplaceHolder, so the procedure actually run can differ from the
        // spName given.
        spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName(spName);

        spParams.Add("SchetID", schet.PrimaryKey);
        // Only POSTGRE adds the jsonb "result" parameter. Other dialects pass SchetID alone.
        switch (Configuration.SqlDialect)
        {
            case "POSTGRE":
                {
                    AddInOutParameters(spParams, true);
                    break;
                }
        }

        // The lambda stores its file list in po under p, and process.Run()[process] below reads
        // that list back.
        var process = ExecStoredProcedureProcess.Create(
            spName,
            null,
            spParams,
            new ExecStoredProcedureProcess.ResultHandler[] {
                new ExecStoredProcedureProcess.ResultHandler((p, po, reader) =>
                {
                    List<File> files = new List<File>();
                    // isFirst is passed by reference to GetFile, which clears it once the first
                    // file name has set the container name.
                    bool isFirst = true;
                    switch (Configuration.SqlDialect)
                    {
                        case "POSTGRE":
                            while (reader.Read())
                            {
                                // Each row holds a JSON array of StoredProcedureReult items. A
                                // null or empty row, or any item with empty xml, returns before
                                // po[p] = files, so files already built for this run are not
                                // stored.
                                string jsonstr = reader.IsDBNull(0) ? null : reader.GetString(0);
                                if (string.IsNullOrEmpty(jsonstr))
                                {
                                    return ExecStoredProcedureProcess.Next.CONTINUE;
                                }
                                var sliProc = JsonSerializer.Deserialize<List<StoredProcedureReult>>(jsonstr);
                                foreach (var item in sliProc!)
                                {
                                    // The fname value goes to GetFile and follows its naming
                                    // rules: empty, one character, or a full name.
                                    string fileNameOrPrefix = item.FileNameorPrefix;
                                    string xmlString = item.XmlString;
                                    if (string.IsNullOrEmpty(xmlString))
                                    {
                                        return ExecStoredProcedureProcess.Next.CONTINUE;
                                    }
                                    files.Add(GetFile(fileNameOrPrefix, xmlString, ref isFirst, ref filesContainerName, useFirstFileNameAsContainerName));
                                }
                            }
                            break;
                        default:
                            while (reader.Read())
                            {
                                string fileNameOrPrefix;
                                string xmlString;
                                // With two or more columns, the first is the name and the second
                                // is the XML. A single column is XML only, so GetFile gives that
                                // file a random GUID name.
                                if (reader.FieldCount >= 2)
                                {
                                    fileNameOrPrefix = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    xmlString = reader.IsDBNull(1) ? null : reader.GetString(1);
                                }
                                else
                                {
                                    fileNameOrPrefix = null;
                                    xmlString = reader.IsDBNull(0) ? null : reader.GetString(0);
                                }
                                if (string.IsNullOrEmpty(xmlString))
                                {
                                    return ExecStoredProcedureProcess.Next.CONTINUE;
                                }
                                files.Add(GetFile(fileNameOrPrefix, xmlString, ref isFirst, ref filesContainerName, useFirstFileNameAsContainerName));
                            }
                            break;
                    }
                    // The list is stored only after every row has been read without an early
                    // return.
                    po[p] = files;
                    return ExecStoredProcedureProcess.Next.CONTINUE;
                })
            });
        var res = process.Run()[process] as List<File>;
        // An empty list and a missing result both become null, so callers need to test for null
        // only.
        if (res != null && res.Any())
        {
            return res;
        }
        return null;
    }

    private static void AddInOutParameters(Hashtable spParams, bool needFilePrefix = false)
    {
        // A jsonb InputOutput parameter starting as DBNull is added under the key "result". The
        // POSTGRE branches of both XML helpers then read the JSON from column 0 of the reader.
        NpgsqlParameter resultParam = new("result", NpgsqlTypes.NpgsqlDbType.Jsonb)
        {
            Direction = ParameterDirection.InputOutput,
            IsNullable = true,
            Value = DBNull.Value
        };
        spParams.Add("result", resultParam);
    }

    private static File GetFile(string fileNameOrPrefix, string xmlString, ref bool isFirst, ref string filesContainerName,
        bool useFirstFileNameAsContainerName)
    {
        string securityFileName = fileNameOrPrefix;
        string securityXml = xmlString;

        // An empty name gives "<new guid>.xml". A one-character value replaces the first character
        // of filesContainerName, so "H" with container "ABC" gives "HBC.xml". A longer value is
        // used as it is, with no extension added.
        string fileName = "";
        if (string.IsNullOrEmpty(securityFileName))
        {
            fileName = $"{Guid.NewGuid()}.xml";
        }
        else if (securityFileName.Length == 1)
        {
            fileName = $"{securityFileName}{filesContainerName.Substring(1)}.xml";
        }
        else
        {
            fileName = $"{securityFileName}";
        }
        // filesContainerName and isFirst are passed by reference, so the first file's name stays
        // the container name for the files after it.
        if (useFirstFileNameAsContainerName)
        {
            // With useFirstFileNameAsContainerName set, the first file "HBC.xml" turns the
            // container into "HBC". A later prefix "L" then gives "L" + "BC" = "LBC.xml".
            if (isFirst)
            {
                isFirst = false;
                filesContainerName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            }
        }

        XmlDocument xmlDocument = new XmlDocument();
        // LoadXml throws XmlException on malformed text, which ends the handler. Parsing and
        // rewriting re-indents the XML whatever layout the procedure produced.
        xmlDocument.LoadXml(securityXml);
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        using (XmlWriter xmlWriter = XmlWriter.Create(ms, new XmlWriterSettings() { Indent = true, Encoding = IesConst.Encoding.Windows1251 }))
        {
            xmlDocument.WriteTo(xmlWriter);
        }
        // The writer encodes the bytes with Windows-1251, the encoding it declares.
        return new(fileName, ms.ToArray());
    }

    public static File? GetSchetActXmlFile(Guid schetId, string schetActFilename = "")
    {
        // Without a given name, the act file gets a random "<guid>.xml" name.
        if (string.IsNullOrEmpty(schetActFilename))
        {
            schetActFilename = Guid.NewGuid().ToString() + ".xml";
        }

        var spParams = new Hashtable();
        string spNameStr = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetActXml");

        spParams.Add("SchetID", schetId);
        switch (Configuration.SqlDialect)
        {
            case "POSTGRE":
                {
                    // On POSTGRE the act comes back as JSON through the added "result" parameter.
                    AddInOutParameters(spParams);
                    break;
                }
        }
        // The lambda captures retVal and stores it in po[p]. It stays null when the default
        // dialect gets no row.
        File? retVal = null;

        string nullOrEmptyXmlError = $"Хранимая процедура {spNameStr} вернула null или пустую строку вместо xml-документа.";
        var process = ExecStoredProcedureProcess.Create(
            spNameStr,
            null,
            spParams,
            new ExecStoredProcedureProcess.ResultHandler[] {
                new ExecStoredProcedureProcess.ResultHandler((p, po, reader) =>
                {

                    switch (Configuration.SqlDialect)
                    {
                        case "POSTGRE":
                            // Every row is processed and overwrites retVal, so with several rows
                            // the last one wins. Only the first item of each JSON array is used.
                            // Empty JSON or empty xml throws here, where GetSchetXmlFiles would
                            // return null instead.
                            while (reader.Read())
                            {
                                string jsonStr = reader.IsDBNull(0) ? null : reader.GetString(0);
                                if (string.IsNullOrEmpty(jsonStr)) throw new ClientInformationException(nullOrEmptyXmlError, "Генерация XML акта для счета");
                                List<StoredProcedureReult>? sliProc = JsonSerializer.Deserialize<List<StoredProcedureReult>>(jsonStr);
                                string schetActXmlStr = sliProc[0].XmlString;
                                if (string.IsNullOrEmpty(schetActXmlStr))
                                {
                                    throw new ClientInformationException(nullOrEmptyXmlError, "Генерация XML акта для счета");
                                }
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.LoadXml(schetActXmlStr);
                                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                using (XmlWriter xmlWriter = XmlWriter.Create(ms, new XmlWriterSettings()
                                {
                                    Indent = true,
                                    Encoding = IesConst.Encoding.Windows1251
                                }))
                                {
                                    xmlDocument.WriteTo(xmlWriter);
                                }
                                retVal = new(schetActFilename, ms.ToArray());
                            }
                            break;
                        default:
                            // Only the first row is read. With no row at all the handler returns
                            // without storing anything, and the method returns null.
                            if (reader.Read())
                            {
                                string schetActXmlStr = reader.IsDBNull(0) ? null : reader.GetString(0);

                                if (string.IsNullOrEmpty(schetActXmlStr))
                                {
                                    throw new ClientInformationException(nullOrEmptyXmlError, "Генерация XML акта для счета");
                                }
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.LoadXml(schetActXmlStr);
                                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                using (XmlWriter xmlWriter = XmlWriter.Create(ms, new XmlWriterSettings()
                                {
                                    Indent = true,
                                    Encoding = IesConst.Encoding.Windows1251
                                }))
                                {
                                    xmlDocument.WriteTo(xmlWriter);
                                }
                                retVal = new(schetActFilename, ms.ToArray());
                            }
                            else
                            {
                                return ExecStoredProcedureProcess.Next.CONTINUE;
                            }
                            break;
                    }

                    po[p] = retVal;
                    return ExecStoredProcedureProcess.Next.CONTINUE;
                })
            });
        var res = process.Run()[process] as File;
        if (res != null)
        {
            return res;
        }
        return null;
    }

    public static string GetOuterFilename(Guid schetId, string filename)
    {
        string? res = null;
        var spParams = new Hashtable();
        string spNameStr = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetOuterFilenameBySchet");

        spParams.Add("SchetID", schetId);
        spParams.Add("filename", filename);
        switch (Configuration.SqlDialect)
        {
            case "POSTGRE":
                {
                    // Same pattern as AddInOutParameters, but typed Text because this procedure
                    // returns a plain name rather than JSON.
                    NpgsqlParameter resultParam = new("result", NpgsqlTypes.NpgsqlDbType.Text)
                    {
                        Direction = ParameterDirection.InputOutput,
                        IsNullable = true,
                        Value = DBNull.Value
                    };
                    spParams.Add("result", resultParam);
                    break;
                }
        }
        var process = ExecStoredProcedureProcess.Create(
            spNameStr,
            null,
            spParams,
            new ExecStoredProcedureProcess.ResultHandler[] {
                new ExecStoredProcedureProcess.ResultHandler((p, po, reader) =>
                {
                    // Only the first column of the first row is used. With no row, nothing is
                    // stored and the exception below is thrown.
                    if (reader.Read())
                    {
                        res = reader.IsDBNull(0) ? null : reader.GetString(0);
                    }
                    else
                    {
                        return ExecStoredProcedureProcess.Next.CONTINUE;
                    }
                    po[p] = res;
                    return ExecStoredProcedureProcess.Next.CONTINUE;
                })
            });
        // Null and empty results are both rejected, so callers always get a non-empty name or a
        // ClientInformationException.
        var objRes = process.Run()[process] as string;
        if (objRes != null && !string.IsNullOrEmpty(objRes))
        {
            return objRes;
        }
        else
        {
            throw new ClientInformationException($"Хранимая процедура {spNameStr} не вернула наименование файла.", "GetOuterFilename", MessageBoxIcon.Error, null, null);
        }
    }
    private static readonly object errLock = new();
    /// <summary>
    /// A static shared lock keyed by SCHET Guid, used by each of the four Guid cases in Prepare.
    /// Being public, it is also reachable by other code using the same keys.
    /// </summary>
    public static Locker<Guid> SchetBDLocker = new();
}
