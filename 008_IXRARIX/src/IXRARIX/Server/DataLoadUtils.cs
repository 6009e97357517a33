/*
 * Moves bill files through import: it unwraps signed content, unpacks and validates the archive,
 * runs the loading stored procedure, and reports problems as FLK error XML. LoadFiles unzips the
 * content and hands the items to LoadFilesByFileXSDSchema. That method picks a load pattern,
 * checks each matching XML file against its XSD, reads header values into schet_data through
 * FillSchetData and queues the XML in load_files. DBLoadRun runs a procedure in bulk or standard
 * mode; any FLK XML it returns goes through CreateFlkFile into a load_errors dictionary keyed by
 * FLK file name, which FLKProcessing writes to disk and packs into a QueueResult. GetOpenedOutDict
 * and GetMtrSchetOut share a dictionary of open outgoing bills keyed by OutSchet, so records with
 * the same territory, period and split reuse one bill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ZENDATRA.Entities;
using GEst.Common;
using GEst.Common.XmlImport;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using GEst.Server.Processing;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using IXRARIX.Exceptions;
using IXRARIX.Processes;
using IXRARIX.Processes.Load;
using IXRARIX.Server.Handlers;
using IXRARIX.Server.Handlers.BulkLoad;
using IXRARIX.Server.Handlers.SchetLoadXml;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Npgsql;
using NpgsqlTypes;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.SDProcessing;
using RaldaVia.Server.Holders;
using RaldaVia.Tools;
using Configuration = IXRARIX.Entities.Configuration;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server
{
    /// <summary>
    /// All members are static, including the StringConcat extension method, which C# allows only in
    /// a static non-generic class; the only mutable static state is the lazily cached settings
    /// path.
    /// </summary>
    internal static class DataLoadUtils
    {
        /// <summary>
        /// Element-name set passed as the third argument to every XmlCustomValidatingReader built
        /// for validation in this class; it holds only NSCHET.
        /// </summary>
        private static HashSet<string> _global = new HashSet<string>() { "NSCHET" };
        /// <summary>
        /// ContentDetect compares this with BitConverter.ToInt32 of the first four content bytes to
        /// decide whether a signed payload is a zip archive.
        /// </summary>
        private const int ZIP_LEAD_BYTES = 0x04034b50;
        /// <summary>
        /// Folder name under the assembly directory that GetImportSettingsPath combines with the
        /// assembly path; fileNameSettings.xml is looked up there.
        /// </summary>
        private const string DefaultImportSettingsDirName = "Import Settings";
        private const string DefaultImportSettingsDirNameDev = "Import Settings DEV";
        /// <summary>
        /// Maps a record-level element name to the child elements that identify it: ZAP to N_ZAP
        /// and ID_PAC, and Z_SL, SL and USL to one key each.
        /// </summary>
        private static Dictionary<string, List<StepString>> _mappedDict = new Dictionary<string, List<StepString>>()
        {
            { "ZAP", new List<StepString>(2) {new StepString("N_ZAP"), new StepString("ID_PAC") }},
            { "Z_SL", new List<StepString>(1) {new StepString("IDCASE") }},
            { "SL", new List<StepString>(1) {new StepString("SL_ID") }},
            { "USL", new List<StepString>(1) {new StepString("IDSERV") }},
        };
        /// <summary>
        /// Null until GetImportSettingsPath runs the first time; the computed folder is then reused
        /// for the life of the process.
        /// </summary>
        static string _importSettingsPath = null;

        /// <summary>Параметр процесса с открытыми исходящими счетами (Dictionary&lt;OutSchet, MTR_SCHET_OUT&gt;), общими для нескольких раскассирований.</summary>
        public const string CreateMtrSchetOutOpenedDictionary_PName = "CreateMtrSchetOutOpenedDictionary";

        /// <summary>
        /// Builds the cache of open outgoing MTR bills for one schetKind. It queries bills with
        /// Status 0, RealType 0 and the given SchetKind under snapshot isolation, ordered by
        /// OKATO_OMS, and keys each one by an OutSchet built from the bill. Bills that are full for
        /// their TFOMS are left out, so GetMtrSchetOut creates a fresh bill for the next record of
        /// that key instead of adding to them.
        /// </summary>
        public static Dictionary<OutSchet, MTR_SCHET_OUT> GetOpenedOutDict(int schetKind = 0)
        {
            var dict1 = new Dictionary<OutSchet, MTR_SCHET_OUT>();
            var query1 = new Query(MTR_SCHET_OUT._Entity);
            // The requested attributes cover what the loop reads directly (records and the TFOMS
            // case limit) plus OKATO, period, own-MTR flag and medical-terms paths for the key.
            query1.ReturnAttributes = new PathsCollection(MTR_SCHET.siaOKATO_OMS);
            query1.ReturnAttributes.Add(SCHET.siaYEAR);
            query1.ReturnAttributes.Add(SCHET.sichMONTH);
            query1.ReturnAttributes.Add(SCHET.sicSchetZaps);
            query1.ReturnAttributes.Add(new Path(MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaCountSluchs));
            query1.ReturnAttributes.Add(new Path(MTR_SCHET_OUT.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
            query1.ReturnAttributes.Add(new Path(MTR_SCHET_OUT.sipCODE_MO, F003_MO.siaIsSelfMtr));
            query1.ReturnAttributes.Add(new Path(MTR_SCHET_OUT.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
            var criteria1 = new Criteria();
            // Status 0 selects bills still open; together with RealType 0 and the kind this
            // defines which bills can still receive records.
            criteria1.Add(new Criterion(SCHET.sichStatus, new ConstOperand(0)));
            criteria1.Add(new Criterion(MTR_SCHET_OUT.sichRealType, new ConstOperand(0)));
            criteria1.Add(new Criterion(SCHET.sichSchetKind, new ConstOperand(schetKind)));
            query1.Condition = criteria1;
            query1.TempTableMode = true;
            query1.AddLexemToOrderBy(MTR_SCHET.siaOKATO_OMS);
            query1.IsolationLevel = IsolationLevel.Snapshot;
            var result1 = query1.Run();

            foreach (MTR_SCHET_OUT mtrSchetOut in result1)
            {
                //Для последней месяца реестра, если счет закрыт, кол-во записей в счете равно ожидаемому и выполняется фильтр по врачу то текущий счет будет попадать в список, по данному условию убираем этот счет из списка
                if (!(mtrSchetOut.TFOMS_OUT == null || !mtrSchetOut.TFOMS_OUT.CountSluchs.IsNull && (mtrSchetOut.SchetZaps.Count >= mtrSchetOut.TFOMS_OUT.CountSluchs.Value)))
                {
                    var outSchet = new OutSchet(mtrSchetOut);
                    // When two bills give equal OutSchet keys, the first one returned by the
                    // ordered query stays in the dictionary and later ones are ignored.
                    if (!dict1.ContainsKey(outSchet))
                    {
                        dict1.Add(outSchet, mtrSchetOut);
                    }
                }
            }
            return dict1;
        }

        /// <summary>
        /// Open LPU bills (Status 0, IsHold true) keyed by an OutSchet made of empty OKATO, year,
        /// month, terms 0 and the MO's MCOD, so lookup is by period and MO only; the first bill
        /// returned for a key wins.
        /// </summary>
        public static Dictionary<OutSchet, MTR_SCHET_LPU> GetOpenedLpuDict()
        {
            var dict1 = new Dictionary<OutSchet, MTR_SCHET_LPU>();
            var query1 = new Query(MTR_SCHET_LPU._Entity);
            query1.ReturnAttributes.Add(SCHET.siaYEAR);
            query1.ReturnAttributes.Add(SCHET.sichMONTH);
            query1.ReturnAttributes.Add(OMS_SCHET.sipCODE_MO);
            var criteria1 = new Criteria();
            criteria1.Add(new Criterion(SCHET.sichStatus, new ConstOperand(0)));
            criteria1.Add(new Criterion(MTR_SCHET_LPU.siaIsHold, new ConstOperand(true)));
            query1.Condition = criteria1;
            query1.IsolationLevel = IsolationLevel.Snapshot;
            var result1 = query1.Run();

            foreach (MTR_SCHET_LPU mtrSchetLpu in result1)
            {
                // YEAR, MONTH and CODE_MO.MCOD are read with .Value; these are the attributes
                // requested by the query above.
                var outSchet = new OutSchet(string.Empty, mtrSchetLpu.YEAR.Value, mtrSchetLpu.MONTH.Value, 0, mtrSchetLpu.CODE_MO.MCOD.Value);
                if (!dict1.ContainsKey(outSchet))
                {
                    dict1.Add(outSchet, mtrSchetLpu);
                }
            }
            return dict1;
        }

        /// <summary>
        /// Overload for ordinary bills; it forwards schetKind 0, which is also GetOpenedOutDict's
        /// default, so the dictionary and the new bills agree on kind.
        /// </summary>
        public static bool GetMtrSchetOut(SCHET_ZAP zap, SCHET msl, Dictionary<OutSchet, MTR_SCHET_OUT> opened, out MTR_SCHET_OUT mtrSchetOut)
        {
            return GetMtrSchetOut(zap, msl, opened, 0, out mtrSchetOut);
        }

        /// <summary>
        /// Finds or creates the open outgoing bill a record belongs to. It returns true only when a
        /// new bill was created and added to opened. It returns false both when the record gives no
        /// OKATO key (mtrSchetOut is then null) and when an existing bill was found (mtrSchetOut is
        /// then set), so callers must test mtrSchetOut to know whether a bill is available.
        /// </summary>
        public static bool GetMtrSchetOut(SCHET_ZAP zap, SCHET msl, Dictionary<OutSchet, MTR_SCHET_OUT> opened, int schetKind, out MTR_SCHET_OUT mtrSchetOut)
        {
            // Company settings are the first entry of the holder; the C_OKATO1 branch below allows
            // cs to be null, falling back to the default region.
            var cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            var outSchet = GetOutSchet(zap, msl, cs);
            if (outSchet == null)
            {
                mtrSchetOut = null;
                return false;
            }
            // On a cache miss the new bill is created in the record's apartment and registered in
            // opened before returning, so later records with an equal key find it.
            if (!opened.TryGetValue(outSchet, out mtrSchetOut))
            {
                mtrSchetOut = (MTR_SCHET_OUT)zap.Apartment.GetInstance(Configuration.MTR_SCHET_OUT, true);
                mtrSchetOut.OKATO_OMS.Value = outSchet._okato;
                if (cs != null)
                {
                    mtrSchetOut.C_OKATO1.Value = cs.Company.Tfoms.TF_OKATO.Value;
                }
                else
                {
                    // Without company settings the sender OKATO is the first two characters of the
                    // default region code followed by "000"; e.g. code "45123" gives "45000", and
                    // with no default region the value is just "000".
                    mtrSchetOut.C_OKATO1.Value = $"{(LocalConfiguration.DefaultRegion == null ? string.Empty : LocalConfiguration.DefaultRegion.Code.Value.Substring(0,2))}{"000"}";
                }

                string vers = null;
                // Version mapping: a source VERSION starting with "1" becomes "1.0", one starting
                // with "2" becomes "2.1", and anything else is copied unchanged; e.g. "2.0" gives
                // "2.1", "3.1" stays "3.1".
                if (msl.VERSION.Value.StartsWith("1"))
                {
                    vers = "1.0";
                }
                else if (msl.VERSION.Value.StartsWith("2"))
                {
                    vers = "2.1";
                }
                else
                {
                    vers = msl.VERSION.Value;
                }
                mtrSchetOut.VERSION.Value = vers;
                // Read once so ReceivedDate and ReceivedTime below come from the same moment.
                var currentDate = LocalConfiguration.GetDateTime();
                mtrSchetOut.YEAR.Value = outSchet._year;
                mtrSchetOut.MONTH.Value = outSchet._month;
                mtrSchetOut.Status.Value = 0;
                // The bill date is the first day of the key's month (year 2023, month 4 gives 1
                // April 2023), and DSCHET is set to that same date rather than today.
                mtrSchetOut.DATA.Value = new DateTime(outSchet._year, outSchet._month, 1);
                mtrSchetOut.DSCHET.Value = mtrSchetOut.DATA.Value;

                // The number is drawn from the MTR_SCHET_OUT "SchetNumber" sequence and written to
                // both NSCHET and CODE, so the two always match on a new bill.
                var phaseNumber = GenerateNumberProceses.Run(Configuration.MTR_SCHET_OUT, "SchetNumber").ToString();
                mtrSchetOut.NSCHET.Value = phaseNumber;
                mtrSchetOut.CODE.Value = phaseNumber;
                mtrSchetOut.SUMMAV.Value = decimal.Zero;
                mtrSchetOut.ReceivedDate.Value = currentDate.Date;
                mtrSchetOut.ReceivedTime.Value = currentDate;
                // The kind written here equals the one GetOpenedOutDict filters on, so the bill is
                // found by the next cache build for that kind.
                mtrSchetOut.SchetKind.Value = schetKind;
                mtrSchetOut.RealType.Value = 0;
                if (LocalConfiguration.CurrentWorker != null)
                {
                    mtrSchetOut.Worker = LocalConfiguration.CurrentWorker;
                }
                // The main bill is linked, through GetTheSame<SCHET>(), only when the source bill
                // is itself an outgoing bill that has one.
                if (msl is MTR_SCHET_OUT && msl.SchetMain != null)
                {
                    mtrSchetOut.SchetMain = msl.SchetMain.GetTheSame<SCHET>();
                }
                // A zero _uslOk and an empty _codeMO mean GetOutSchet chose no terms or MO split,
                // so V006MedicalTerms and CODE_MO stay unset.
                if (outSchet._uslOk != 0)
                {
                    mtrSchetOut.V006MedicalTerms = (V006_MEDICAL_TERMS)BaseObject.GetInstance(V006_MEDICAL_TERMS._Entity, outSchet._uslOk);
                }
                if (!string.IsNullOrEmpty(outSchet._codeMO))
                {
                    mtrSchetOut.CODE_MO = (F003_MO)BaseObject.GetInstance(F003_MO._Entity, outSchet._codeMO);
                }
                // Registering here is what makes the dictionary shared state: every later call
                // with an equal OutSchet returns this same instance.
                opened.Add(outSchet, mtrSchetOut);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the key of the outgoing bill for a record: the insuring territory's OKATO, the
        /// period and an optional terms/MO split. It returns null when no OKATO source applies,
        /// which GetMtrSchetOut treats as no outgoing bill. The first two OKATO tests read
        /// cs.Company directly, so cs must be non-null here.
        /// </summary>
        public static OutSchet GetOutSchet(SCHET_ZAP zap, SCHET schet, COMPANY_SETTINGS cs)
        {
            // OKATO sources are tried in order and the first that applies wins: policy OKATO
            // differing from the own TFOMS OKATO, then ST_OKATO differing from it, then the SMO's
            // TFOMS OKATO, then SMO_OK of an OMS record, then OKATOG.
            var okato = string.Empty;
            if (zap.FrzlPolicyItem != null && zap.FrzlPolicyItem.Okato != null && !zap.FrzlPolicyItem.Okato.IsNull && cs.Company.Tfoms != null && cs.Company.Tfoms.TF_OKATO.Value != zap.FrzlPolicyItem.Okato.Value)
            {
                okato = zap.FrzlPolicyItem.Okato.Value;
            }
            else if (!zap.ST_OKATO.IsNull && cs.Company.Tfoms != null && cs.Company.Tfoms.TF_OKATO.Value != zap.ST_OKATO.Value)
            {
                okato = zap.ST_OKATO.Value;
            }
            else if (zap.SMO != null && !string.IsNullOrEmpty(zap.SMO.GetAttributeAsString(new Path(F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO))))
            {
                okato = zap.SMO.GetAttributeAsString(new Path(F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO));
            }
            else if (zap is OMS_SCHET_ZAP && !((OMS_SCHET_ZAP)zap).SMO_OK.IsNull)
            {
                okato = ((OMS_SCHET_ZAP)zap).SMO_OK.Value;
            }
            else if (!zap.OKATOG.IsEmpty)
            {
                // Last resort: the first two characters of OKATOG plus "000", e.g. "45286560000"
                // gives "45000".
                okato = $"{zap.OKATOG.Value.Substring(0,2)}{"000"}";
            }
            else
            {
                return null;
            }
            // retUsl and mco stay 0 and empty except for LPU bills; non-zero values split one
            // territory's outgoing bills by terms of care and MO.
            var retUsl = 0;
            var mco = string.Empty;
            if (schet is MTR_SCHET_LPU mtrSchetLpu)
            {
                // An MO flagged IsSelfMtr gets bills of its own, because its MCOD becomes part of
                // the key even when no terms match below.
                if (!mtrSchetLpu.CODE_MO.IsSelfMtr.IsNull && mtrSchetLpu.CODE_MO.IsSelfMtr.Value)
                {
                    mco = mtrSchetLpu.CODE_MO.MCOD.Value;
                }
                if (mtrSchetLpu.CODE_MO.V006MedicalTerms !=  null)
                {
                    // When the MO has fixed terms of care, the first case whose USL_OK IDUMP
                    // equals them puts those terms and the MCOD into the key; if no case matches,
                    // retUsl stays 0 and mco keeps whatever the IsSelfMtr test set.
                    foreach (SCHET_SLUCH schetSluch in zap.SchetSluchs)
                    {
                        if (schetSluch.USL_OK.IDUMP.Value == mtrSchetLpu.CODE_MO.V006MedicalTerms.IDUMP.Value)
                        {
                            retUsl = schetSluch.USL_OK.IDUMP.Value;
                            mco = mtrSchetLpu.CODE_MO.MCOD.Value;
                            break;
                        }
                    }
                }
            }

            OutSchet outSchet;
            //Если есть параметр кассировать счет по году и месяцу СЛУЧАЯ, то мы учиытваем его
            if (CompanySettingsProcess.GetBoolParamValue(CompanySettingsConst.IsByDateMTRCashering))
            {
                if (zap.SchetSluchAccomplished != null)
                {
                    outSchet = new OutSchet(okato, zap.SchetSluchAccomplished.DATE_Z_2.Value.Year, zap.SchetSluchAccomplished.DATE_Z_2.Value.Month, retUsl, mco);
                }
                else
                {
                    outSchet = new OutSchet(okato, ((SCHET_SLUCH)zap.SchetSluchs[0]).DATE_2.Value.Year, ((SCHET_SLUCH)zap.SchetSluchs[0]).DATE_2.Value.Month, retUsl, mco);
                }
            }
            else
            {
                outSchet = new OutSchet(okato, schet.YEAR.Value, schet.MONTH.Value, retUsl, mco);
            }

            return outSchet;
        }

        /// <summary>
        /// Returns the bytes to import and collects the CMS signatures found. Objects without an
        /// integration queue key, not flagged as signed, or whose queue has no SignatureType return
        /// GetContent() unchanged with an empty sigs list. Types 0 and 1 treat the content as a CMS
        /// message and return the unwrapped data. Other types require a zip archive, verify each
        /// .SIG entry inside and return the archive as it is.
        /// </summary>
        public static byte[] ContentDetect(PROCESS_IMPORT_OBJECT pio, out List<SignedCms> sigs)
        {
            sigs = new List<SignedCms>();
            // The queue key selects the integration queue whose signature settings apply to this
            // object.
            if (! pio.IntegrationQueueKey.IsNull)
            {
                var iq = pio._CompanySettings.GetIQ(pio.IntegrationQueueKey.Value);
                if (pio.IsSignedContent.Value && !iq.SignatureType.IsNull)
                {
                    var content = pio.GetContent();
                    // Type 1 passes GetContent(true) as a detached signature over the content;
                    // type 0 passes none, so the content itself is decoded as an attached CMS
                    // message.
                    if (iq.SignatureType.Value == 1 || iq.SignatureType.Value == 0)
                    {
                        SignedCms sigTmp;
                        var notSignedContent = GetContentWithoutSigned(content, out sigTmp, iq, iq.SignatureType.Value == 1 ? pio.GetContent(true) : null);
                        sigs.Add(sigTmp);
                        return notSignedContent;
                    }
                    // Any other type needs a zip: content of four bytes or fewer, or not starting
                    // with ZIP_LEAD_BYTES, falls through to the error below.
                    if (content.Length > 4 && BitConverter.ToInt32(content, 0) == ZIP_LEAD_BYTES)
                    {
                        // The result maps entry names to extracted file paths; the values are read
                        // with File.ReadAllBytes and ReadAllText below.
                        var documents = UnZipFilesProcess.Run(content);
                        bool createdSig = false;
                        var mass = documents.GetEnumerator();
                        while (mass.MoveNext())
                        {
                            var current = mass.Current;
                            // Only entries whose name contains ".SIG" (case-sensitive) are treated
                            // as signatures; data files are reached through them.
                            if (!current.Key.Contains(".SIG"))
                            {
                                continue;
                            }
                            createdSig = true;
                            // Type 2: each .SIG entry is an attached CMS message verified on its
                            // own, and its unwrapped content is not used.
                            if (iq.SignatureType.Value == 2)
                            {
                                SignedCms sigTmp;
                                GetContentWithoutSigned(System.IO.File.ReadAllBytes(current.Value), out sigTmp, iq);
                                sigs.Add(sigTmp);
                            }
                            else
                            {
                                byte[] signed = null;
                                // Other types: the .SIG entry is a detached signature, read as
                                // text first so both the BEGIN/END CMS text form and plain base64
                                // can be handled.
                                var sg = System.IO.File.ReadAllText(current.Value);
                                if (sg.Contains("-----BEGIN CMS-----"))
                                {
                                    // Removing line breaks and the marker lines leaves a single
                                    // base64 string for the decoder.
                                    sg = sg.Replace("\n", "").Replace("\r", "").Replace("-----BEGIN CMS-----", "").Replace("-----END CMS-----", "");
                                }
                                try
                                {
                                    // A decoding failure is swallowed on purpose: signed stays
                                    // null and the raw file bytes are used as the signature
                                    // instead.
                                    signed = Convert.FromBase64String(sg);
                                }
                                catch
                                {
                                }

                                if (signed == null)
                                {
                                    signed = System.IO.File.ReadAllBytes(current.Value);
                                }

                                // The signed file is the entry with ".SIG" removed, matched
                                // ignoring case; e.g. "H123.XML.SIG" pairs with "h123.xml", and a
                                // missing partner aborts the import.
                                string nameToSearch = current.Key.Replace(".SIG", "");
                                string fileToSearch = documents.FirstOrDefault(x => x.Key.Equals(nameToSearch, StringComparison.InvariantCultureIgnoreCase)).Value;
                                if (string.IsNullOrEmpty(fileToSearch))
                                {
                                    TraceWrapper.WriteLine("Отсутствует подписанный файл в архиве!", "Проверка подписи файла внутри архива", LogLevel.Error);
                                    throw new Exception("Отсутствует основной файл у подписи в архиве!");
                                }
                                SignedCms sig;
                                var unSigned = GetContentWithoutSigned(System.IO.File.ReadAllBytes(fileToSearch), out sig, iq, signed);
                                sigs.Add(sig);
                            }
                        }
                        // An archive without any .SIG entry fails, since for these signature types
                        // the signatures must be inside the archive.
                        if (!createdSig)
                        {
                            TraceWrapper.WriteLine("Отсутствует подписанный файл в архиве!", "Проверка подписи файла внутри архива", LogLevel.Error);
                            throw new Exception("Отсутствует подписанный файл в архиве!");
                        }
                        // The archive is returned as it is; only the signatures were checked and
                        // collected into sigs.
                        return pio.GetContent();
                    }
                    TraceWrapper.WriteLine("Файл не является корректным zip-архивом!", "Проверка подписи файла внутри архива", LogLevel.Error);
                    throw new Exception("Проверка подписи файла. Файл не является корректным zip-архивом!");
                }
            }
            return pio.GetContent();
        }

        /// <summary>
        /// Decodes a CMS message, detached when detachedSign is given, checks every signer
        /// certificate against the queue's revocation mode and verification flags, then verifies
        /// the signature and returns the embedded content. With a detached signature the content
        /// returned is the message passed in.
        /// </summary>
        public static byte[] GetContentWithoutSigned(byte[] message, out SignedCms sig, IXRARIX.Entities.INTEGRATION_QUEUE iq, byte[] detachedSign = null)
        {
            if (message == null || message.Length == 0)
            {
                // A null or empty message is rejected before decoding.
                throw new ArgumentNullException("message");
            }

            if (detachedSign != null)
            {
                var ci = new ContentInfo(message);
                sig = new SignedCms(ci, true);
                sig.Decode(detachedSign);
            }
            else
            {
                sig = new SignedCms();
                sig.Decode(message);
            }

            // SignatureCheck 0xFFF, or a null iq, skips the certificate checks;
            // CheckSignature(true) below still runs in every case.
            if (iq != null && iq.SignatureCheck.Value != 0xFFF)
            {
                try
                {
                    var exceptionInfo = new StringBuilder();
                    var mass = sig.SignerInfos.GetEnumerator();
                    // Problems for all signers are gathered and reported together in one
                    // CryptographicException, which the catch wraps, like any other failure here,
                    // in a general wrong-signature exception.
                    while (mass.MoveNext())
                    {
                        var current = mass.Current;
                        string exceptionMessage;
                        // The stored integers are cast straight to X509RevocationMode and
                        // X509VerificationFlags, so their values must be valid members of those
                        // enums.
                        SignatureUtils.CheckCertificate(current.Certificate, (X509RevocationMode)iq.SignatureRevocationMode.Value, out exceptionMessage, (X509VerificationFlags)iq.SignatureCheck.Value);
                        if (!string.IsNullOrEmpty(exceptionMessage))
                        {
                            exceptionInfo.AppendLine(exceptionMessage);
                        }
                    }
                    if (exceptionInfo.Length > 0)
                    {
                        throw new System.Security.Cryptography.CryptographicException(exceptionInfo.ToString());
                    }
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine($"Не верная подпись. {ex.ToString()}");
                    throw new Exception("Не верная подпись. ", ex);
                }
            }

            // CheckSignature(true) verifies only the signature values, not certificate trust, so
            // trust rests on the check above.
            sig.CheckSignature(true);
            return sig.ContentInfo.Content;
        }

        /// <summary>
        /// Copies the certificate serial number, validity dates and subject into the signer. It
        /// then splits the subject on commas and equals signs to take CN as the full name, O as the
        /// organisation and T as the post; e.g. "CN=Name, O=Org, T=Post" fills all three, and other
        /// keys are ignored.
        /// </summary>
        public static void ParseSignSertificate(X509Certificate2 cert, SIGNER signer)
        {
            signer.SerialNumber.Value = cert.SerialNumber;
            signer.DateB.Value = cert.NotBefore;
            signer.DateE.Value = cert.NotAfter;
            signer.Subject.Value = cert.Subject;
            var fieldIdentifiers = cert.Subject.Split(',');
            foreach (var item in fieldIdentifiers)
            {
                var splittedField = item.Split('=');
                switch (splittedField[0].Trim())
                {
                    case "CN":
                        signer.FIO.Value = splittedField[1].Trim();
                        break;
                    case "O":
                        signer.Organization.Value = splittedField[1].Trim();
                        break;
                    case "T":
                        signer.Post.Value = splittedField[1].Trim();
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses the entity to create for an import: for the MtrSchetInImport process a file name
        /// starting with D in either case yields MTR_SCHET_CORRECT and any other name MTR_SCHET_IN;
        /// other processes use the import record's entity.
        /// </summary>
        internal static string GetCertainSchetType(PROCESS_IMPORT_OBJECT pio)
        {
            switch (pio.ImportRecord.ProcessName.Value)
            {
                case "MtrSchetInImport":

                    if (pio.Filename.Value.ToUpper()[0] == 'D')
                    {
                        return MTR_SCHET_CORRECT._Entity;
                    }
                    else
                    {
                        return MTR_SCHET_IN._Entity;
                    }
                default:
                    return pio.ImportRecord.Entities.FullName;
            }
        }

        /// <summary>
        /// Создает объект типа СЧЕТ с запаковкой ему его исходного файла
        /// </summary>
        public static SCHET InitSchet(PROCESS_IMPORT_OBJECT pio, List<SignedCms> sigs)
        {
            var ret = (SCHET)BaseObject.GetInstance(GetCertainSchetType(pio), true);
            ret.DropIsNewFlag();
            // The file is created in the bill's apartment and stores the raw content from
            // pio.GetContent(), not the unwrapped form from ContentDetect, with IsSigned copied
            // from the import object.
            var sFile = (SCHET_FILE)ret.Apartment.GetInstance(Configuration.SCHET_FILE, true);
            sFile.Name.Value = pio.Filename.Value;
            sFile.SetContent(pio.GetContent());
            sFile.IsSigned.Value = pio.IsSignedContent.Value;
            ret.SchetFile = sFile;
            ret.SchetMOID.Value = pio.OuterID.Value;
            // One SIGNER is added for each certificate of each collected signature; a CMS
            // message's Certificates can include chain certificates besides the signer's own.
            foreach (var sig in sigs)
            {
                foreach (X509Certificate2 cert in sig.Certificates)
                {
                    var sign = (SIGNER)sFile.Signers.AddNewChild();
                    ParseSignSertificate(cert, sign);
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies header values from schet_data, as filled by FillSchetData, into the load history.
        /// Dates, integers and the sum are set only when present and parseable, so a bad value
        /// keeps the earlier one. NSCHET, CODE, PLAT, C_OKATO1 and CodeMO are always overwritten
        /// and become null when their key is missing.
        /// </summary>
        public static void UpdateSchetLoadHistory(SCHET_LOAD_HISTORY slh, Dictionary<string, string> schet_data)
        {
            DateTime p_time;
            // DSCHET and DATA use DateTime.TryParse, so they follow the current culture's date
            // rules.
            if (schet_data.ContainsKey("DSCHET") && schet_data["DSCHET"] != null && DateTime.TryParse(schet_data["DSCHET"], out p_time))
            {
                slh.DSCHET.Value = p_time;
            }
            slh.NSCHET.Value = schet_data.ContainsKey("NSCHET") ? schet_data["NSCHET"] : null;
            slh.C_OKATO1.Value = (schet_data.ContainsKey("C_OKATO1") && schet_data["C_OKATO1"] != null) ? schet_data["C_OKATO1"] : null;
            slh.CodeMO.Value = (schet_data.ContainsKey("CODE_MO") && schet_data["CODE_MO"] != null) ? schet_data["CODE_MO"] : null;
            slh.CODE.Value = schet_data.ContainsKey("CODE") ? schet_data["CODE"] : null;
            slh.PLAT.Value = schet_data.ContainsKey("PLAT") ? schet_data["PLAT"] : null;
            int p_int;
            if (schet_data.ContainsKey("YEAR") && schet_data["YEAR"] != null && Int32.TryParse(schet_data["YEAR"], out p_int))
            {
                slh.YEAR.Value = p_int;
            }
            if (schet_data.ContainsKey("MONTH") && schet_data["MONTH"] != null && Int32.TryParse(schet_data["MONTH"], out p_int))
            {
                slh.MONTH.Value = p_int;
            }
            if (schet_data.ContainsKey("DATA") && schet_data["DATA"] != null && DateTime.TryParse(schet_data["DATA"], out p_time))
            {
                slh.DATA.Value = p_time;
            }
            string sluchCount;
            int val;
            // An empty or unparsable SLUCH_COUNT leaves SluchCount unchanged; FillSchetData stores
            // it as a decimal count string such as "6".
            if (schet_data.TryGetValue("SLUCH_COUNT", out sluchCount) && !string.IsNullOrEmpty(sluchCount) && Int32.TryParse(sluchCount, out val))
            {
                slh.SluchCount.Value = val;
            }
            decimal sum;
            // SUMMAV is parsed with invariant culture and currency style, so a dot is the decimal
            // separator; e.g. "1234.50" gives 1234.50.
            if (schet_data.ContainsKey("SUMMAV") && schet_data["SUMMAV"] != null && decimal.TryParse(schet_data["SUMMAV"], NumberStyles.Currency, CultureInfo.InvariantCulture, out sum))
            {
                slh.SUMV.Value = sum;
            }
        }

        /// <summary>
        /// Resolves a settings file in the import settings folder, e.g. "fileNameSettings.xml"
        /// becomes the assembly folder plus "Import Settings" plus that file name.
        /// </summary>
        public static string GetXmlFileNameWithPath(string fileName)
        {
            return System.IO.Path.Combine(GetImportSettingsPath(), fileName);
        }

        /// <summary>
        /// Computed on first use from the executing assembly's folder and
        /// DefaultImportSettingsDirName, then returned from the cache.
        /// </summary>
        public static string GetImportSettingsPath()
        {
            if (_importSettingsPath == null)
            {
                var path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var dirName = DefaultImportSettingsDirName;
                _importSettingsPath = System.IO.Path.Combine(path, dirName);
            }
            return _importSettingsPath;
        }

        /// <summary>
        /// Loads the XSD at fullFilePath with a reader that is disposed as soon as the schema is
        /// read, then builds the element description from the parsed schema.
        /// </summary>
        public static ElementInfo ReadSchemaForBill(string fullFilePath)
        {
            XmlSchema xmlSchema;
            using (var reader = new XmlCustomValidatingReader<XmlErrorSchet>())
            {
                xmlSchema = reader.ReadSchema(fullFilePath);
            }
            return ImportXmlUtils.ReadSchema(xmlSchema);
        }

        /// <summary>
        /// Status text naming the file kind being loaded: the three SMO act entities share one
        /// caption, corrected MTR gives D, incoming MTR gives R, and anything else, LPU included,
        /// gives H when perc is 0 and L otherwise.
        /// </summary>
        public static string GetProcessCaption(string dataName, int perc = 0)
        {
            switch (dataName)
            {
                case Configuration.MAIN_SMO_ACT:
                case Configuration.SMO_ACT:
                case Configuration.SMO_EXPERTISE_ACT:
                    return "Акта экспертизы от СМО...";
                case Configuration.MTR_SCHET_CORRECT:
                    return "D файла...";
                case Configuration.MTR_SCHET_IN:
                    return "R файла...";
                case Configuration.MTR_SCHET_LPU:
                default:
                    return perc == 0 ? "H файла..." : "L файла...";
            }
        }

        /// <summary>
        /// Part of the result path: CODE_MO for temp and OMS bills, C_OKATO1 for incoming MTR
        /// bills, empty for other entities or a missing key; a key present with a null value
        /// returns null.
        /// </summary>
        public static string GetPartOfPathSchet(string dataName, Dictionary<string, string> schet_data)
        {
            var retValue = string.Empty;
            if (dataName == Configuration.TEMP_SCHET || dataName == Configuration.OMS_SCHET)
            {
                retValue = schet_data.ContainsKey("CODE_MO") ? schet_data["CODE_MO"] : string.Empty;
            }
            else if (dataName == Configuration.MTR_SCHET_IN)
            {
                retValue = schet_data.ContainsKey("C_OKATO1") ? schet_data["C_OKATO1"] : string.Empty;
            }
            return retValue;
        }

        /// <summary>
        /// Decides whether an earlier bill may be replaced by a reload; the checks run in order and
        /// the first failure sets the message. COMPANY_SETTINGS.DeleteSchet is a bit mask of types
        /// allowed to be replaced: 2 OMS, 4 LPU, 8 incoming MTR, 16 temp; e.g. 6 allows OMS and LPU
        /// only. Once every check passes, an OMS bill's identification thread is removed from
        /// SchetZapIdentificationHolder, so a true result also has that effect.
        /// </summary>
        private static bool CheckSchetDeletable(SCHET schet, out string message, COMPANY_SETTINGS cs)
        {
            if (schet is OMS_SCHET && !((cs.DeleteSchet.Value & 2) == 2))
            {
                message = "Удаление старой версии счета с номером " + schet.NSCHET.Value + " не возможно! Запрещена перезагрузка счетов данного типа.";
                return false;
            }
            if (schet is MTR_SCHET_LPU && !((cs.DeleteSchet.Value & 4) == 4))
            {
                message = "Удаление старой версии счета с номером " + schet.NSCHET.Value + " не возможно! Запрещена перезагрузка счетов данного типа.";
                return false;
            }
            if (schet is MTR_SCHET_IN && !((cs.DeleteSchet.Value & 8) == 8))
            {
                message = "Удаление старой версии счета с номером " + schet.NSCHET.Value + " не возможно! Запрещена перезагрузка счетов данного типа.";
                return false;
            }
            if (schet is TEMP_SCHET && !((cs.DeleteSchet.Value & 16) == 16))
            {
                message = "Удаление старой версии счета с номером " + schet.NSCHET.Value + " не возможно! Запрещена перезагрузка счетов данного типа.";
                return false;
            }
            // A corrected MTR bill is never replaced: finding one means the same correction was
            // loaded before.
            if (schet is MTR_SCHET_CORRECT)
            {
                message = "Данный исправленный счет с номером " + schet.NSCHET.Value + " был ранее загружен";
                return false;
            }
            // Closed bills (Status 1) cannot be replaced, except temporary bills, which skip this
            // test.
            if (!(schet is TEMP_SCHET) && !schet.Status.IsNull && schet.Status.Value == 1)
            {
                message = "Удаление старой версии счета с номером " + schet.NSCHET.Value + " не возможно! Счет закрыт.";
                return false;
            }
            // An LPU bill whose records went into an outgoing bill that is now closed cannot be
            // replaced; the query looks for one such outgoing bill having a link row pointing at
            // this LPU bill.
            if (schet is MTR_SCHET_LPU)
            {
                Criteria criteria1 = new Criteria();
                CriterionChildExists criterion1 = new CriterionChildExists();
                criterion1.EntityName = MTR_SCHET_OUT_LINK._Entity;
                criterion1.Path = new Path(MTR_SCHET_OUT.sicMtrSchetOutLinks);
                criterion1.Condition = new Criterion(new Path(MTR_SCHET_OUT_LINK.sipMtrSchetLpu), new BaseObjectOperand(schet, null));
                criteria1.Add(criterion1);
                criteria1.Add(new Criterion(new Path(SCHET.sichStatus), new ConstOperand((int)MTR_SCHET_OUT.Statuses.Closed)));
                Query query1 = new Query(Configuration.MTR_SCHET_OUT, criteria1);
                // Top 1 is enough, since a single closed outgoing bill already refuses the
                // replacement.
                query1.Top = 1;
                query1.IsolationLevel = IsolationLevel.Snapshot;
                var result1 = query1.Run();
                if (result1.Count == 1)
                {
                    message = "Удаление старой версии счета не возможно! Существуют закрытые исходящие счета на другие территории, в которые вошли записи из данного реестра.";
                    return false;
                }
            }
            // Bills whose act has any signed message are kept, whatever the type mask allows.
            if (schet.SchetAct != null && schet.SchetAct.SignedMessages.Count > 0)
            {
                message = "Удаление старой версии счета не возможно! Имеются файлы подписанные ЭЦП.";
                return false;
            }
            // Reached only after all refusals above, so the holder is changed only for bills that
            // will be reported as deletable.
            if (schet is OMS_SCHET)
            {
                SchetZapIdentificationHolder.CurrentHolder.RemoveThread(schet);
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Writes each LoadFileData XML to a temp file taken from the holder and pairs it with its
        /// schema path, resolved as item._schemaName in the assembly folder. One XmlDocument is
        /// reused; each LoadXml replaces the previous content before saving.
        /// </summary>
        public static List<FileToSQLItem> LoadFileDatasToSQLItems(List<LoadFileData> load_files, ComponentInfo tempFileHolder)
        {
            var retList = new List<FileToSQLItem>();
            var reducedDoc = new XmlDocument();
            foreach (var item in load_files)
            {
                string fullPath = Assembly.GetExecutingAssembly().Location;
                fullPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fullPath), item._schemaName);
                var fileName = tempFileHolder.Get<RaldaVia.Server.Holders.TempFileHolder>().GetFile();
                reducedDoc.LoadXml(item._xml);
                reducedDoc.Save(fileName);
                retList.Add(new XMLFileToSQLItem(fileName, null, fullPath));
            }
            return retList;
        }

        /// <summary>
        /// Runs the SMO expertise act load inside a process lock, so only one act loads at a time
        /// and a second attempt gets the lock message. A QueueResultException anywhere in the
        /// exception chain, found through FindException, is turned into its result instead of being
        /// rethrown.
        /// </summary>
        public static QueueResult SmoActLoadXML(SMO_EXPERTISE_ACT smoExpAct, LOAD_HISTORY loadHistory, Dictionary<string, string> load_data, List<LoadFileData> load_files, Dictionary<string, string> load_errors, string fileName, PROCESS_IMPORT_OBJECT pio, Action<int, string> statusSender)
        {
            try
            {
                var expActProcess = new Process("SmoExpertiseActLoadXmlProcess", new Handlers.SchetLoadXml.SmoExpertiseActLoadData(smoExpAct, loadHistory, load_data, load_files, load_errors, fileName, pio, statusSender));
                var processLock = ProcessLockerStarterProcess.Create(expActProcess, "SmoExpertiseActLoadXmlProcess",
                                                                            "Одновременно можно загружать не более одного акта от СМО");
                // Run returns results keyed by process; the lock process's own entry holds the
                // QueueResult.
                return (QueueResult)processLock.Run()[processLock];
            }
            catch (Exception e)
            {
                var qr = e.FindException<QueueResultException>();
                if (qr != null)
                {
                    return qr.Result;
                }
                throw;
            }
        }

        /// <summary>
        /// Runs the bulk or direct XML load process as schetLoadData.IsBulk selects, passes the
        /// worker as the WorkerDiagrammProcess parameter, and returns the process result;
        /// QueueResultException is unwrapped into its result as in SmoActLoadXML.
        /// </summary>
        public static QueueResult SchetLoadXML(SchetLoadData schetLoadData, WORKER worker = null)
        {
            if (schetLoadData == null)
            {
                throw new ArgumentNullException("schetLoadData");
            }
            try
            {
                Process schetLoadProcess = null;
                if (schetLoadData.IsBulk)
                {
                    schetLoadProcess = new Process("SchetLoadBulkXmlProcess", schetLoadData);
                }
                else
                {
                    schetLoadProcess = new Process("SchetLoadDirectXmlProcess", schetLoadData);
                }
                schetLoadProcess.SetParameterValue("WorkerDiagrammProcess", worker);
                return (QueueResult)schetLoadProcess.Run()[schetLoadProcess];
            }
            catch (Exception e)
            {
                var qr = e.FindException<QueueResultException>();
                if (qr != null)
                {
                    return qr.Result;
                }
                throw;
            }
        }

        /// <summary>
        /// Tests whether a bill entity is enabled in a type mask: 1 OMS, 2 LPU, 4 incoming MTR, 8
        /// corrected MTR, 16 temp, 32 disp, 64 covid, 128 outgoing MTR. E.g. mask 5 with
        /// MTR_SCHET_IN gives 5 &amp; 4 = 4, true; with MTR_SCHET_LPU 5 &amp; 2 = 0, false. These
        /// bits are not those of DeleteSchet in CheckSchetDeletable.
        /// </summary>
        public static bool CheckSchetType(int SchetType, string SchetName)
        {
            if ((SchetType & 128) == 128 && SchetName == Configuration.MTR_SCHET_OUT)
            {
                return true;
            }
            else if ((SchetType & 64) == 64 && SchetName == Configuration.COVID_SCHET)
            {
                return true;
            }
            else if ((SchetType & 32) == 32 && SchetName == Configuration.DISP_SCHET)
            {
                return true;
            }
            else if ((SchetType & 16) == 16 && SchetName == Configuration.TEMP_SCHET)
            {
                return true;
            }
            else if ((SchetType & 8) == 8 && SchetName == Configuration.MTR_SCHET_CORRECT)
            {
                return true;
            }
            else if ((SchetType & 4) == 4 && SchetName == Configuration.MTR_SCHET_IN)
            {
                return true;
            }
            else if ((SchetType & 2) == 2 && SchetName == Configuration.MTR_SCHET_LPU)
            {
                return true;
            }
            else if ((SchetType & 1) == 1 && SchetName == Configuration.OMS_SCHET)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates the stream against the XSD at path and returns the collected errors; an empty
        /// or null path skips validation and returns an empty list.
        /// </summary>
        private static List<XmlErrorSchet> CheckFileByXsd(string path, Stream stream)
        {
            string fullPath = path;
            if (!string.IsNullOrEmpty(fullPath))
            {
                using (var reader = new XmlCustomValidatingReader<XmlErrorSchet>(stream, fullPath, _global))
                {
                    reader.ValidateXml();
                    return reader.ValidationErrors;
                }
            }
            else
            {
                return new List<XmlErrorSchet>();
            }
        }

        /// <summary>
        /// The MemoryStream wraps content and is disposed only after validation has finished
        /// reading it.
        /// </summary>
        public static List<XmlErrorSchet> CheckFileByXsdAndCollectErrors(string path, byte[] content)
        {
            using (var ms = new MemoryStream(content))
            {
                return CheckFileByXsd(path, ms);
            }
        }

        /// <summary>
        /// Builds a zip of the bill's XML files, generated by the stored procedure whose name
        /// SPReplaceHolder may substitute, and returns the zip bytes.
        /// </summary>
        public static byte[] GetOmsSchetContent(OMS_SCHET schet)
        {
            var fileZip = new FileZip();
            var SP_GetSchetOmsXml = SPReplaceHolder.CurrentHolder.GetReplacedSPName(SPReplaceHolder.SP_GetSchetOmsXml);
            var xmlFiles = SchetReestrProcessHandler.GetSchetXmlFiles(schet, SP_GetSchetOmsXml, "");
            fileZip.Files = xmlFiles;
            return fileZip.GetContent();
        }

        /// <summary>
        /// Recalculates each bill in list order; a null list does nothing, and an exception on one
        /// bill stops the remaining ones.
        /// </summary>
        public static void RecalcSchets(List<Guid> schetToRecalc, string processName)
        {
            if (schetToRecalc != null)
            {
                foreach (var schetId in schetToRecalc)
                    SchetRecalcProcess.Run(schetId, processName);
            }
        }

        /// <summary>
        /// Appends subPath to basePath by plain string concatenation, not Path.Combine, so basePath
        /// must already end with a separator; e.g. "C:\out\" plus "45000" gives "C:\out\45000".
        /// subPath is ignored unless isCreateAdditionalFolder is true, and the folder is created
        /// when missing.
        /// </summary>
        public static string CreateDirectory(string basePath, string subPath, bool isCreateAdditionalFolder)
        {
            if (basePath == null)
            {
                throw new ArgumentNullException("basePath");
            }
            var dir = basePath;
            if (isCreateAdditionalFolder)
            {
                if (!string.IsNullOrEmpty(subPath))
                {
                    dir += subPath;
                }
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        /// <summary>
        /// Joins two strings with CRLF, treating null as absent: (null, null) gives null, ("a",
        /// null) gives "a", ("a", "b") gives "a\r\nb". An empty string is not null, so ("", "b")
        /// gives "\r\nb".
        /// </summary>
        public static string StringConcat(this string value, string concatValue)
        {
            if (value == null)
            {
                if (concatValue == null)
                {
                    return null;
                }
                else
                {
                    return concatValue;
                }
            }
            else if (concatValue == null)
            {
                return value;
            }
            else
            {
                return value + "\r\n" + concatValue;
            }
        }

        /// <summary>
        /// Метод обобщает процедуру BulkLoad и Standart Load, в зависимости от параметра options.IsBulkMode.
        /// </summary>
        /// <param name="options">параметры загрузки</param>
        public static void DBLoadRun(DBLoadRunOptions options)
        {
            if (options.IsBulkMode)
            {
                DBLoadRunBulkMode(options);
            }
            else
            {
                DBLoadRunStandardMode(options);
            }
        }

        /// <summary>
        /// Bulk load: runs the procedure inside the current server transaction under the
        /// BulkWriterConnectionName connection context, then copies data in the way the SQL dialect
        /// needs. For MSSQL, result sets are streamed straight into SqlBulkCopy. For PostgreSQL,
        /// ErrorFLK and BulkHeaders outputs are read and the copy runs through
        /// ProcedureBulkLoadProcess only when no load errors exist. Other dialects do nothing.
        /// </summary>
        public static void DBLoadRunBulkMode(DBLoadRunOptions options)
        {
            // A missing transaction is reported as ArgumentNullException; the cancellation token
            // is used only by the PostgreSQL copy.
            IDbTransaction tr = ServerProcessor.GetTransaction(out var cancellationToken);
            if (tr == null) throw new ArgumentNullException("transaction", "DBLoadRun: Не найдена транзакция для запуска импорта!");

            switch (GEst.Server.Configuration.SqlDialect)
            {
                case "MSSQL2000":
                    // SqlBulkCopy shares the transaction's connection and transaction and checks
                    // constraints; EnableStreaming lets it read rows from the data reader without
                    // buffering the whole set.
                    using (SqlBulkCopy copy = new SqlBulkCopy((SqlConnection)tr.Connection, SqlBulkCopyOptions.CheckConstraints, (SqlTransaction)tr) { EnableStreaming = true })
                    {
                        using (Parser.GetConnectionContext("BulkWriterConnectionName", false))
                        {
                            var processClient = ExecStoredProcedureProcess.Create(options.Procedure, null, options.Parameters,
                                new ExecStoredProcedureProcess.ResultHandler[]
                                {
                                    (p, po, s) => BulkLoadMssqlRun(copy, options.Procedure, options.LoadErrors, options.FileName, options.DataName, options.Pio, options.StatusSender, s)
                                });
                            processClient.Run();
                        }
                    }
                    break;
                case "POSTGRE":
                    {
                        string readedErrors = string.Empty;
                        var postgreBulkCopyData = new List<DataReaderPostgreBulkCopy>();
                        using (Parser.GetConnectionContext("BulkWriterConnectionName", false))
                        {
                            // Two InputOutput parameters are added to options.Parameters for the
                            // procedure to fill: BulkHeaders as jsonb with the copy plan and
                            // ErrorFLK as text with FLK error XML. They stay in the caller's
                            // dictionary after the call.
                            options.Parameters.Add(
                                "BulkHeaders",
                                new NpgsqlParameter("BulkHeaders", NpgsqlDbType.Jsonb)
                                {
                                    Direction = ParameterDirection.InputOutput,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                });
                            options.Parameters.Add(
                                "ErrorFLK",
                                new NpgsqlParameter("ErrorFLK", NpgsqlDbType.Text)
                                {
                                    Direction = ParameterDirection.InputOutput,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                });
                            var processClient = ExecStoredProcedureProcess.Create(
                            options.Procedure,
                            null,
                            options.Parameters,
                            new ExecStoredProcedureProcess.ResultHandler[]
                            {
                                (p, po, s) =>
                                {
                                    // Reads rows until ErrorFLK has text, then records it as an
                                    // FLK file and stops; otherwise the last non-empty BulkHeaders
                                    // JSON is kept as the copy plan.
                                    while (s.Read())
                                    {
                                        readedErrors = s["ErrorFLK"] as string;
                                        if (!string.IsNullOrEmpty(readedErrors))
                                        {
                                            CreateFlkFile(options.LoadErrors, readedErrors, options.FileName, options.DataName, options.Pio);
                                            return ExecStoredProcedureProcess.Next.Break;
                                        }
                                        var bulkHeaders = s["BulkHeaders"] as string;
                                        if (!string.IsNullOrEmpty(bulkHeaders))
                                        {
                                            postgreBulkCopyData = JsonConvert.DeserializeObject<List<DataReaderPostgreBulkCopy>>(bulkHeaders);
                                        }
                                    }
                                    return ExecStoredProcedureProcess.Next.Break;
                                }
                            }
                            );
                            processClient.Run();
                        }
                        // The copy runs only when LoadErrors is null or empty. An empty plan is
                        // accepted for multi-file or additional loads, which leave through break;
                        // for any other load it is a user-facing error.
                        if (options.LoadErrors == null || options.LoadErrors.Count == 0)
                        {
                            if (postgreBulkCopyData.Count == 0)
                            {
                                if (options.MultiFile || options.IsAdditional)
                                {
                                    break;
                                }
                                TraceWrapper.WriteLine($"Процедура {options.Procedure} вернула пустую BulkHeaders. Дальнейшая загрузка невозможна.");
                                throw new ClientInformationException("Процесс не обнаружил данных для загрузки в БД.", "Ошибка выполнения операции");
                            }
                            // Only plain input parameters are passed on to the copy, so the two
                            // InputOutput ones added above are left out; a parameter that is not
                            // an NpgsqlParameter throws.
                            var parameters = new List<NpgsqlParameter>();
                            foreach (DictionaryEntry itm in options.Parameters)
                            {
                                var npgsqlParam = itm.Value as NpgsqlParameter;
                                if (npgsqlParam != null)
                                {
                                    if ((npgsqlParam).Direction != ParameterDirection.InputOutput)
                                    {
                                        parameters.Add(npgsqlParam);
                                    }
                                }
                                else
                                {
                                    throw new NotImplementedException("Работа с типами отличными от IDbDataParametr не реализована");
                                }
                            }
                            using (Parser.GetConnectionContext("BulkWriterConnectionName", false))
                            {
                                // The copy reuses the procedure's transaction and runs under a
                                // fresh BulkWriterConnectionName context.
                                var postgreBulkCopy = ProcedureBulkLoadProcess.Create(postgreBulkCopyData, parameters, options.StatusSender, tr, cancellationToken).Run();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the MSSQL procedure output. A one-column row is FLK error XML: it is recorded and
        /// the load ends. Otherwise each three-column row (target table, operation label, row
        /// count) is followed by a result set with the data, which is copied with columns mapped by
        /// name. Any other column count throws.
        /// </summary>
        private static ExecStoredProcedureProcess.Next BulkLoadMssqlRun(SqlBulkCopy copy, string procedure, Dictionary<string, string> load_errors, string fileName, string dataName, PROCESS_IMPORT_OBJECT pio, Action<int, string> statusSender, IDataReader reader)
        {
            while (reader.Read())
            {
                if (reader.FieldCount == 1)
                {
                    var errorString = reader.GetValue(0) as string;
                    CreateFlkFile(load_errors, errorString, fileName, dataName, pio);
                    return ExecStoredProcedureProcess.Next.Break;
                }
                if (reader.FieldCount != 3)
                {
                    throw new Exception("Не верный состав хранимой процедуры " + procedure);
                }
                var copyDataName = (string)reader.GetValue(0);
                var operationName = (string)reader.GetValue(1);
                var itemsCount = (int)reader.GetValue(2);
                // NextResult moves to the data set of this header; after WriteToServer the second
                // NextResult moves to the next header set, which the loop's next Read consumes.
                reader.NextResult();
                copy.ColumnMappings.Clear();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Source and destination columns are matched by identical names; the mappings
                    // are cleared first because the same SqlBulkCopy serves every table.
                    copy.ColumnMappings.Add(reader.GetName(i), reader.GetName(i));
                }
                copy.DestinationTableName = copyDataName;
                copy.BulkCopyTimeout = Int32.MaxValue;
                copy.NotifyAfter = 1000;
                // NotifyAfter 1000 raises SqlRowsCopied every 1000 rows, reporting progress 60
                // with the operation label, the rows so far and the header's count, e.g. 3000 of
                // 12000.
                copy.SqlRowsCopied += (x, y) => statusSender?.Invoke(60, $"Обработка данных... Копирование {operationName} :{y.RowsCopied} из {itemsCount}");
                copy.WriteToServer(reader);
                reader.NextResult();
            }
            // Next.Next is returned once all header and data pairs are consumed, unlike the Break
            // used after an FLK error row.
            return ExecStoredProcedureProcess.Next.Next;
        }

        /// <summary>
        /// Standard mode: runs the procedure; if it returns a row, column 0 is taken as FLK XML and
        /// recorded under XmlFileName for multi-file loads or FileName otherwise. A null or empty
        /// value is ignored by CreateFlkFile.
        /// </summary>
        public static void DBLoadRunStandardMode(DBLoadRunOptions options)
        {
            var processClient = ExecStoredProcedureProcess.Create(
                                    options.Procedure,
                                    null,
                                    options.Parameters,
                                    new ExecStoredProcedureProcess.ResultHandler[]
                                    {
                                        (p, po, s) =>
                                        {
                                            if (s.Read())
                                            {
                                                var xml = s.GetValue(0) as string;
                                                if (options.MultiFile)
                                                    CreateFlkFile(options.LoadErrors, xml, options.XmlFileName, options.DataName, options.Pio);
                                                else
                                                    CreateFlkFile(options.LoadErrors, xml, options.FileName, options.DataName, options.Pio);
                                            }
                                            return ExecStoredProcedureProcess.Next.Next;
                                        }
                                    }
                                    );
            processClient.Run();
        }

        /// <summary>
        /// Inputs for DBLoadRun. The FLK handlers write into LoadErrors, and PostgreSQL bulk mode
        /// adds entries to Parameters.
        /// </summary>
        public class DBLoadRunOptions
        {
            public string Procedure { get; set; }
            public bool IsBulkMode { get; set; }
            public IDictionary Parameters { get; set; }
            public Dictionary<string, string> LoadErrors { get; set; }
            public string FileName { get; set; }
            public string DataName { get; set; }
            public PROCESS_IMPORT_OBJECT Pio { get; set; }
            public Action<int, string> StatusSender { get; set; }
            /// <summary>
            /// MultiFile and IsAdditional let a PostgreSQL bulk load end quietly with an empty
            /// plan; MultiFile also makes standard mode name FLK files by XmlFileName.
            /// </summary>
            public bool MultiFile { get; set; } = false;
            public bool IsAdditional { get; set; } = false;
            public string XmlFileName { get; set; } = "";
        }

        /// <summary>
        /// Fills schet_data from known XML headers and looks up earlier bills to replace. Headers
        /// are read in this order, and later ones overwrite YEAR, MONTH, SMO and FILENAME: ZL_LIST
        /// SCHET, ZL_LIST ZGLV, MED_DIRECT, MED_LIST, ACT_LIST, IRP_LIST. Load options are stored
        /// only when their keys are absent, so in a multi-file package the first file's options
        /// stay while header values come from later files too.
        /// </summary>
        private static void FillSchetData(Dictionary<string, string> schet_data, string version, string procedure, bool bulk, bool isAdditional
            , XmlDocument doc, string dataName, string fileName, PROCESS_IMPORT_OBJECT pio
            , List<Guid> oldSchetIds, bool multiFile = false)
        {
            XmlNode schet = doc.SelectSingleNode(@"/ZL_LIST/SCHET[1]");
            XmlNode zglv = doc.SelectSingleNode(@"/ZL_LIST/ZGLV[1]");
            XmlNode schetDirect = doc.SelectSingleNode(@"/MED_DIRECT/ZGLV[1]");
            if (schet != null)
            {
                // Missing children are stored as null through ?. rather than throwing, but the
                // keys are always created.
                schet_data["NSCHET"] = schet.SelectSingleNode(@"NSCHET")?.InnerText;
                schet_data["DSCHET"] = schet.SelectSingleNode(@"DSCHET")?.InnerText;
                schet_data["CODE_MO"] = schet.SelectSingleNode(@"CODE_MO")?.InnerText;
                schet_data["CODE"] = schet.SelectSingleNode(@"CODE")?.InnerText;
                schet_data["PLAT"] = schet.SelectSingleNode(@"PLAT")?.InnerText;
                schet_data["YEAR"] = schet.SelectSingleNode(@"YEAR")?.InnerText;
                schet_data["MONTH"] = schet.SelectSingleNode(@"MONTH")?.InnerText;
                schet_data["SUMMAV"] = schet.SelectSingleNode(@"SUMMAV")?.InnerText;
                // Case count: SLUCH elements under ZAP for the older layout; if there are none, SL
                // elements under ZAP/Z_SL are counted instead, e.g. 3 ZAP with 2 SL each gives
                // "6".
                if (doc.SelectNodes("/ZL_LIST/ZAP/SLUCH").Count == 0)
                {
                    schet_data["SLUCH_COUNT"] = $"{doc.SelectNodes("/ZL_LIST/ZAP/Z_SL/SL").Count}";
                }
                else
                {
                    schet_data["SLUCH_COUNT"] = $"{doc.SelectNodes("/ZL_LIST/ZAP/SLUCH").Count}";
                }
            }
            if (zglv != null)
            {
                schet_data["C_OKATO1"] = zglv.SelectSingleNode(@"C_OKATO1")?.InnerText;
                schet_data["OKATO_OMS"] = zglv.SelectSingleNode(@"OKATO_OMS")?.InnerText;
                schet_data["DATA"] = zglv.SelectSingleNode(@"DATA")?.InnerText;
                schet_data["YEAR_EK"] = zglv.SelectSingleNode(@"YEAR_EK")?.InnerText;
                schet_data["MONTH_EK"] = zglv.SelectSingleNode(@"MONTH_EK")?.InnerText;
                // Because the SCHET block always creates YEAR and MONTH, even with null values,
                // ZGLV supplies them only when the document has no SCHET element.
                if (!schet_data.ContainsKey("YEAR"))
                {
                    schet_data["YEAR"] = zglv.SelectSingleNode(@"YEAR")?.InnerText;
                }
                if (!schet_data.ContainsKey("MONTH"))
                {
                    schet_data["MONTH"] = zglv.SelectSingleNode(@"MONTH")?.InnerText;
                }
                schet_data["SMO"] = zglv.SelectSingleNode(@"SMO")?.InnerText;
            }
            // A MED_DIRECT header overwrites YEAR and MONTH whatever was read before.
            if (schetDirect != null)
            {
                schet_data["YEAR"] = schetDirect.SelectSingleNode(@"YEAR")?.InnerText;
                schet_data["MONTH"] = schetDirect.SelectSingleNode(@"MONTH")?.InnerText;
                schet_data["FILENAME"] = schetDirect.SelectSingleNode(@"FILENAME")?.InnerText;
                schet_data["S_ORG_CODE"] = schetDirect.SelectSingleNode(@"S_ORG_CODE")?.InnerText;
            }
            XmlNode medz = doc.SelectSingleNode(@"/MED_LIST/ZGLV[1]");
            if (medz != null)
            {
                // Missing child elements throw NullReferenceException, which is caught and logged;
                // fields assigned before the failing one stay set, e.g. a header without SMO keeps
                // YEAR and MONTH but gets no FILENAME.
                try
                {
                    schet_data["YEAR"] = medz.SelectSingleNode(@"YEAR").InnerText;
                    schet_data["MONTH"] = medz.SelectSingleNode(@"MONTH").InnerText;
                    schet_data["SMO"] = medz.SelectSingleNode(@"SMO").InnerText;
                    schet_data["FILENAME"] = medz.SelectSingleNode(@"FILENAME").InnerText;
                    //Новая информация по плановым проверкам
                    XmlNode medAct = doc.SelectSingleNode(@"/MED_LIST/MED_ACT/ACT_ZGLV[1]");
                    if (medAct != null)
                    {
                        schet_data["CODE_MO"] = medAct.SelectSingleNode(@"CODE_MO").InnerText;
                        schet_data["N_ACT"] = medAct.SelectSingleNode(@"N_ACT").InnerText;
                    }


                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(ex.ToString());
                }
            }
            XmlNode actz = doc.SelectSingleNode(@"/ACT_LIST/ZGLV[1]");
            if (actz != null)
            {
                XmlNode act = doc.SelectSingleNode(@"/ACT_LIST/ACT[1]");
                if (act != null)
                {
                    // These reads are outside the try, so an ACT without ACT_N or ACT_RESULT
                    // throws out of FillSchetData, and the callers turn that into an FLK answer.
                    schet_data["ACT_N"] = act.SelectSingleNode(@"ACT_N").InnerText;
                    schet_data["ACT_RESULT"] = act.SelectSingleNode(@"ACT_RESULT").InnerText;
                }
                try
                {
                    schet_data["YEAR"] = actz.SelectSingleNode(@"YEAR").InnerText;
                    schet_data["MONTH"] = actz.SelectSingleNode(@"MONTH").InnerText;
                    schet_data["SMO"] = actz.SelectSingleNode(@"SMO").InnerText;
                    schet_data["FILENAME"] = actz.SelectSingleNode(@"FILENAME").InnerText;
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(ex.ToString());
                }
            }
            XmlNode irpz = doc.SelectSingleNode(@"/IRP_LIST/ZGLV[1]");
            if (irpz != null)
            {
                try
                {
                    schet_data["YEAR"] = irpz.SelectSingleNode(@"YEAR").InnerText;
                    schet_data["MONTH"] = irpz.SelectSingleNode(@"MONTH").InnerText;
                    schet_data["SMO"] = irpz.SelectSingleNode(@"SMO").InnerText;
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(ex.ToString());
                }
            }
            if (!schet_data.ContainsKey("PROCEDURE"))
            {
                schet_data["PROCEDURE"] = procedure;
            }
            if (!schet_data.ContainsKey("BULK"))
            {
                // BULK is null when no procedure is configured, otherwise "true" or "false".
                schet_data["BULK"] = string.IsNullOrEmpty(procedure) ? null : bulk.ToString().ToLower();
            }
            if (!schet_data.ContainsKey("IsAdditional"))
            {
                schet_data["IsAdditional"] = $"{isAdditional}";
            }
            if (!schet_data.ContainsKey("VERSION"))
            {
                schet_data.Add("VERSION", version);
            }
            if (!schet_data.ContainsKey("MultiFile"))
            {
                schet_data["MultiFile"] = $"{multiFile}";
            }
            // DELETE_SCHET_OPTION entries from the search-criteria holder say how to find an
            // earlier version of a bill: which bill types (KeyType mask), which XML value (xPath)
            // and which field lexem to compare.
            var deleteSchet = Starter.CurrentStarter.GetComponentInfo(Holders.SearchCriteriaHolder.Key).Get<Holders.SearchCriteriaHolder>().GetValues().OfType<DELETE_SCHET_OPTION>().ToList();

            //Получаем параметры компании
            var cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];

            // The replacement search runs once per schet_data because of the OldSchetID marker,
            // never for additional loads, and only when options exist and the imported entity
            // derives from SCHET.
            if (!isAdditional && !schet_data.ContainsKey("OldSchetID") && deleteSchet.Count > 0 && BaseObject.IsInheritedFrom(Configuration.SCHET, pio.ImportRecord.Entities.FullName))
            {
                schet_data.Add("OldSchetID", "true");
                var flag = false;
                var criteria = new Criteria();
                foreach (var item in deleteSchet)
                {
                    // Each option whose KeyType covers this entity adds an equality criterion
                    // between its field and the XML value, converted where configured; if no
                    // option matches, flag stays false and no query runs.
                    if (CheckSchetType(item.KeyType.Value, dataName))
                    {
                        flag = true;
                        // A missing node gives a null operand value rather than an error; see
                        // BuildOperandForDeleteSchet.
                        var xn = doc.SelectSingleNode(item.xPath.Value);
                        var xnValue = BuildOperandForDeleteSchet(item, xn);
                        criteria.Add(new Criterion((Lexem)XmlHRSerializer.ReadString(item.FieldLexem.Value), new ConstOperand(xnValue)));
                    }
                }
                if (flag)
                {
                    // Corrected MTR bills are also matched on the loaded file's name, so only a
                    // reload of the same file is treated as an earlier version.
                    if (dataName == Entities.Configuration.MTR_SCHET_CORRECT)
                    {
                        criteria.Add(new Criterion(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName), new ConstOperand(fileName) { }));
                    }
                    // The Overlap criterion limits hits to objects of the loaded type; the query
                    // runs over IES.SCHET under snapshot isolation.
                    criteria.Add(new Criterion(BaseObject.SSObjectTypeID, new ConstOperand(dataName), CriterionOperator.Overlap));
                    var query = new Query("IES.SCHET");
                    query.TempTableMode = true;
                    query.Condition = criteria;
                    query.ReturnAttributes = new PathsCollection(SCHET.siaSchetID);
                    query.ReturnAttributes.Add(new Path(SCHET.sichStatus));
                    query.ReturnAttributes.Add(new Path(SCHET.siaNSCHET));
                    query.ReturnAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSignedMessages));
                    query.IsolationLevel = IsolationLevel.Snapshot;
                    var queryRes = query.Run();
                    if (queryRes.Count > 0)
                    {
                        oldSchetIds = oldSchetIds ?? new List<Guid>();
                        // Every matching bill must pass CheckSchetDeletable; the first refusal
                        // throws with its message, which the callers turn into an FLK file.
                        foreach (SCHET oldSchet in queryRes)
                        {
                            var message = string.Empty;
                            if (!CheckSchetDeletable(oldSchet, out message, cs))
                            {
                                throw new Exception(message);
                            }
                            oldSchetIds.Add(oldSchet.SchetID.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the compared value for one delete option: with a converter lexem, the node's
        /// inner text (null for a missing node) is evaluated through it; otherwise the raw text is
        /// used.
        /// </summary>
        private static object BuildOperandForDeleteSchet(DELETE_SCHET_OPTION dso, XmlNode xn)
        {
            object specifiedValue;
            if (!string.IsNullOrEmpty(dso.ValueConverterLexem.Value))
            {
                var lexem = (Lexem)XmlHRSerializer.ReadString(dso.ValueConverterLexem.Value);
                specifiedValue = lexem.Evaluate(xn != null ? xn.InnerText : null, null);
            }
            else
            {
                specifiedValue = (xn != null ? xn.InnerText : null);
            }
            return specifiedValue;
        }

        /// <summary>
        /// Adds FNAME (FLK file name) and FNAME_I (source name), each cut at the first dot, before
        /// the first PR of a procedure's FLK XML, then stores the indented result in load_errors.
        /// E.g. "H123.XML" becomes "H123", and "a.b.xml" becomes "a". A second error for the same
        /// FLK name is stored under a "VL" prefixed key.
        /// </summary>
        public static void CreateFlkFile(Dictionary<string, string> load_errors, string xml, string name_I, string dataName, PROCESS_IMPORT_OBJECT pio)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                var fname = "";
                fname = GetFLKfileName(dataName, name_I, pio);
                var xd = new XmlDocument();
                xd.LoadXml(xml);
                // The root is expected to be FLK_P; when there is no PR element, InsertBefore with
                // a null reference appends the new elements at the end.
                var pr = xd.SelectSingleNode(@"//PR");
                var flk = xd.SelectSingleNode(@"FLK_P");
                var fname_n = xd.CreateElement("FNAME");
                if (fname.IndexOf('.') >= 0)
                {
                    fname_n.InnerText = fname.Substring(0, fname.IndexOf('.'));
                }
                else
                {
                    fname_n.InnerText = fname;
                }
                flk.InsertBefore(fname_n, pr);
                var fname_i = xd.CreateElement("FNAME_I");
                if (name_I.IndexOf('.') >= 0)
                {
                    fname_i.InnerText = name_I.Substring(0, name_I.IndexOf('.'));
                }
                else
                {
                    fname_i.InnerText = name_I;
                }
                flk.InsertBefore(fname_i, pr);
                var sb = new StringBuilder();
                using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                {
                    xd.WriteTo(xw);
                }
                if (!load_errors.ContainsKey(fname))
                {
                    load_errors.Add(fname, sb.ToString());
                }
                else
                {
                    load_errors.Add("VL" + fname, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Turns the collected FLK texts into a QueueResult: no texts means success. Otherwise each
        /// text is encoded with flkFileEncoding, or Windows-1251 when that is null, written to
        /// FLK_RESULTS under the assembly folder and attached to the result under its key.
        /// </summary>
        public static QueueResult FLKProcessing(string partofPath, LOAD_HISTORY lh, Encoding flkFileEncoding, Dictionary<string, string> load_errors)
        {
            if (lh == null)
            {
                throw new ArgumentNullException("lh", "Обработка результатов ФЛК без ссылки на историю загрузки невозможна");
            }
            var queueResult = new QueueResult(lh.KernelId);
            if (load_errors.Count == 0)
            {
                queueResult.Success = true;
            }
            else
            {
                queueResult.PartOfPath = partofPath;
                // The zip name comes from the first key in enumeration order, e.g. "VH123.XML"
                // gives "VH123.ZIP".
                queueResult.ZipName = System.IO.Path.GetFileNameWithoutExtension(load_errors.Keys.First()) + ".ZIP";

                string destinationFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FLK_RESULTS");
                // The FLK_RESULTS folder is created on demand, and files with the same name are
                // overwritten by WriteAllBytes.
                if (!Directory.Exists(destinationFolder))
                {
                    Directory.CreateDirectory(destinationFolder);
                }
                foreach (var text in load_errors)
                {
                    var content = (flkFileEncoding ?? IesConst.Encoding.Windows1251).GetBytes(text.Value);
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(destinationFolder, text.Key), content);
                    queueResult.Files.Add(text.Key, new SingleResult(content, SingleResult.SRType.FLK));
                }
            }
            return queueResult;
        }

        /// <summary>
        /// Wraps one message as a single-error FLK document with code 902 and field FILENAME,
        /// returned as a one-entry dictionary keyed by the FLK name, the same shape as load_errors.
        /// </summary>
        public static Dictionary<string, string> ExceptionToFlk(string text, string filename)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "Windows-1251", "yes"));
            xdoc.AppendChild(xdoc.CreateElement("FLK_P"));
            XmlElement prEl = xdoc.CreateElement("PR");
            XmlElement oshibCode = xdoc.CreateElement("OSHIB");
            oshibCode.InnerText = "902";
            prEl.AppendChild(oshibCode);
            XmlElement imPolEl = xdoc.CreateElement("IM_POL");
            imPolEl.InnerText = "FILENAME";
            prEl.AppendChild(imPolEl);
            XmlElement contEl = xdoc.CreateElement("COMMENT");
            contEl.InnerText = text;
            prEl.AppendChild(contEl);
            xdoc.DocumentElement.AppendChild(prEl);
            var sb = new StringBuilder();
            using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                xdoc.WriteTo(xw);
            }
            var dict = new Dictionary<string, string>();
            dict[filename] = sb.ToString();
            return dict;
        }

        /// <summary>
        /// Name of the FLK answer file. When the company's DefaultFlkLexem is set and the import
        /// object has a file name, that lexem is evaluated on the import object and its result is
        /// returned as is. Otherwise names follow fixed rules and end in .XML.
        /// </summary>
        public static string GetFLKfileName(string dataName, string filename, PROCESS_IMPORT_OBJECT pio)
        {
            COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            var fname = string.Empty;
            if ((pio != null) && (!cs.DefaultFlkLexem.IsNull))
            {
                var str = cs.DefaultFlkLexem.Value;
                if (!string.IsNullOrEmpty(str) && !pio.Filename.IsNull)
                {
                    var lexem = (Lexem)XmlHRSerializer.ReadString(str);
                    fname = (string)lexem.Evaluate(pio, null);
                    return fname;
                }
            }
            // With TF_KOD "85" every entity gets the generic FLK_ name below.
            bool tfomsIsSelf = cs.Company.Tfoms != null && cs.Company.Tfoms.TF_KOD.Value == "85";

            if (!tfomsIsSelf && (
                   dataName == Configuration.MTR_SCHET_CORRECT ||
                   dataName == Configuration.MTR_SCHET_IN ||
                   dataName == Configuration.OMS_SCHET ||
                   dataName == Configuration.TEMP_SCHET ||
                   dataName == Configuration.MTR_SCHET_LPU ||
                   dataName == Configuration.OUTER_ACT
                ))
            {
                // E.g. incoming MTR "R45123.XML" gives "Y45123.XML"; OMS "H123.XML" gives
                // "V123.XML"; an LPU name starting with L keeps the letter, so "L123.XML" gives
                // "VL123.XML".
                if (dataName == Configuration.MTR_SCHET_CORRECT ||
                    dataName == Configuration.MTR_SCHET_IN ||
                    dataName == Configuration.OUTER_ACT_FILE ||
                    dataName == Configuration.OUTER_ACT
                   )
                {
                    fname = $"Y{System.IO.Path.GetFileNameWithoutExtension(filename.Substring(1))}.XML";
                }
                else
                {
                    if (filename[0] == 'L')
                    {
                        fname = $"V{System.IO.Path.GetFileNameWithoutExtension(filename)}.XML";
                    }
                    else
                    {
                        fname = $"V{System.IO.Path.GetFileNameWithoutExtension(filename.Substring(1))}.XML";
                    }
                }
            }
            else
            {
                // Other entities get the plain name with an FLK_ prefix, e.g. "act.xml" gives
                // "FLK_act.XML".
                fname = $"FLK_{System.IO.Path.GetFileNameWithoutExtension(filename)}.XML";
            }
            return fname;
        }

        /// <summary>
        /// Turns validation errors into an FLK_P document with one PR per error, or returns null
        /// when there are none. For .ZIP file names the value goes into ZN_POL and NSCHET and
        /// ID_PAC are added; for other names the value goes into CONT_ER. Optional fields are
        /// written only when non-empty, and a missing error code becomes 902.
        /// </summary>
        public static XmlDocument CreateErrFile(List<XmlErrorSchet> valErrors, string fileName)
        {
            if (valErrors.Count == 0)
            {
                return null;
            }
            XmlDocument xdoc = new XmlDocument();
            xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "Windows-1251", "yes"));
            xdoc.AppendChild(xdoc.CreateElement("FLK_P"));
            foreach (var item in valErrors)
            {
                XmlElement prEl = xdoc.CreateElement("PR");
                XmlElement oshibCode = xdoc.CreateElement("OSHIB");
                oshibCode.InnerText = item.Code ?? "902";
                prEl.AppendChild(oshibCode);
                XmlElement imPolEl = xdoc.CreateElement("IM_POL");
                imPolEl.InnerText = item.LocalName;
                prEl.AppendChild(imPolEl);
                XmlElement contEl = null;
                if (fileName.EndsWith(".ZIP", StringComparison.InvariantCultureIgnoreCase))
                {
                    contEl = xdoc.CreateElement("ZN_POL");
                }
                else
                {
                    contEl = xdoc.CreateElement("CONT_ER");
                }
                contEl.InnerText = item.Value;
                prEl.AppendChild(contEl);
                if (fileName.EndsWith(".ZIP", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(item.NSCHET))
                    {
                        XmlElement nschetEl = xdoc.CreateElement("NSCHET");
                        nschetEl.InnerText = item.NSCHET;
                        prEl.AppendChild(nschetEl);
                    }
                }
                if (!string.IsNullOrEmpty(item.BaseElement))
                {
                    XmlElement basEl = xdoc.CreateElement("BAS_EL");
                    basEl.InnerText = item.BaseElement;
                    prEl.AppendChild(basEl);
                }
                if (!string.IsNullOrEmpty(item.ID_ACT))
                {
                    XmlElement idaEl = xdoc.CreateElement("ID_ACT");
                    idaEl.InnerText = item.ID_ACT;
                    prEl.AppendChild(idaEl);
                }
                if (!string.IsNullOrEmpty(item.N_ZAP))
                {
                    XmlElement idaEl = xdoc.CreateElement("N_ZAP");
                    idaEl.InnerText = item.N_ZAP;
                    prEl.AppendChild(idaEl);
                }
                if (fileName.EndsWith(".ZIP", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(item.ID_PAC))
                    {
                        XmlElement idaEl = xdoc.CreateElement("ID_PAC");
                        idaEl.InnerText = item.ID_PAC;
                        prEl.AppendChild(idaEl);
                    }
                }
                if (!string.IsNullOrEmpty(item.IDCASE))
                {
                    XmlElement idaEl = xdoc.CreateElement("IDCASE");
                    idaEl.InnerText = item.IDCASE;
                    prEl.AppendChild(idaEl);
                }
                if (!string.IsNullOrEmpty(item.SL_ID))
                {
                    XmlElement idaEl = xdoc.CreateElement("SL_ID");
                    idaEl.InnerText = item.SL_ID;
                    prEl.AppendChild(idaEl);
                }
                if (!string.IsNullOrEmpty(item.IDSERV))
                {
                    XmlElement idaEl = xdoc.CreateElement("IDSERV");
                    idaEl.InnerText = item.IDSERV;
                    prEl.AppendChild(idaEl);
                }
                if (!string.IsNullOrEmpty(item.Message))
                {
                    XmlElement comEl = xdoc.CreateElement("COMMENT");
                    comEl.InnerText = item.Message;
                    prEl.AppendChild(comEl);
                }
                xdoc.DocumentElement.AppendChild(prEl);
            }
            return xdoc;
        }

        /// <summary>
        /// Загружает файлы из архива для дальнейшей обработки
        /// </summary>
        /// <param name="fileName">Имя архива</param>
        /// <param name="load_files">сюда положить данные для дальнейшей обработки</param>
        /// <param name="schet_data">сюда положить данные из файла</param>
        /// <param name="dataName">Имя загружаемой сущности</param>
        public static Dictionary<string, string> LoadFiles(string fileName, byte[] content, List<LoadFileData> load_files, Dictionary<string, string> schet_data, string dataName, PROCESS_IMPORT_OBJECT pio, List<Guid> oldSchetIds = null, LOAD_HISTORY lh = null)
        {
            Dictionary<string, string> files;
            try
            {
                // UnZipException, thrown directly or as the immediate inner exception, becomes an
                // FLK answer; any other failure propagates.
                files = UnZipFilesProcess.Run(content);
            }
            catch (Exception ex)
            {
                //В случае возникновения исключения в процессе распаковки файла/архива будет возвращен результат в flk      
                if (ex is IXRARIX.Exceptions.UnZipException || (ex.InnerException != null && ex.InnerException is IXRARIX.Exceptions.UnZipException))
                {
                    return ExceptionToFlk("Файл не является корректным ZIP-архивом! Загрузка невозможна.", GetFLKfileName(dataName, fileName, pio));
                }
                else
                {
                    throw ex;
                }
            }
            // An empty archive, like the IsSchema company setting below, ends as a single FLK
            // message rather than an exception.
            if (files.Count() == 0)
            {
                return ExceptionToFlk("Неверное количество файлов в архиве!", GetFLKfileName(dataName, fileName, pio));
            }

            // Проверка условий настроек.
            if (CompanySettingsProcess.GetBoolParamValue(CompanySettingsConst.IsSchema))
            {
                return ExceptionToFlk("Загрузка на основе схем в БД не реализована!", GetFLKfileName(dataName, fileName, pio));
            }

            var ret = LoadFilesByFileXSDSchema(fileName, files, load_files, schet_data, dataName, pio, oldSchetIds, lh);
            return ret;
        }

        /// <summary>
        /// Matches the unpacked files to a load pattern and validates them. Patterns come from the
        /// integration queue's LoadSettings when present, otherwise from fileNameSettings.xml. Each
        /// matching XML file is XSD-validated, its errors go into the returned dictionary, its
        /// header goes into schet_data and its XML into load_files; DBF files are loaded into the
        /// temp database straight away. Fatal problems return a one-entry FLK dictionary instead.
        /// </summary>
        private static Dictionary<string, string> LoadFilesByFileXSDSchema(string fileName, Dictionary<string, string> files
            , List<LoadFileData> load_files, Dictionary<string, string> schet_data, string dataName, PROCESS_IMPORT_OBJECT pio
            , List<Guid> oldSchetIds, LOAD_HISTORY lh)
        {
            var retErrors = new Dictionary<string, string>();
            bool success = false;
            var fileSettingsPath = GetXmlFileNameWithPath("fileNameSettings.xml");
            
            LoadPackage loadPackage = new ZipLoadPackage(fileName, files);
            var tempDb = Entities.Configuration.TempLoadDbName;
            // Bit value 2 of ImportSetting adds FNAME_FLK, the name of the file inside the
            // archive, to the XSD error FLK.
            bool needNameFlk = (pio.ImportRecord.ImportSetting.Value & 2) != 0;
            // Queue-based patterns: an item whose name matches a pattern's NamePattern is loaded
            // with every file pattern of that pattern, and this branch checks no file counts.
            if (lh != null && lh.IntegrationQueue!=null && lh.IntegrationQueue.LoadSettings != null)
            {
                foreach (BaseObject bo in lh.IntegrationQueue.LoadSettings.LoadSettingsPatternss)
                {
                    LOAD_SETTINGS_PATTERNS ls = (LOAD_SETTINGS_PATTERNS)bo;
                    foreach (var pi in loadPackage.LoadPackageItems)
                    {
                        string packageItemName = null;
                        if (Regex.IsMatch(pi.Name, ls.VerificationPattern.NamePattern.Value))
                        {
                            success = true;
                            foreach (BaseObject fileBo in ls.VerificationPattern.FilePatterns)
                            {
                                FILE_PATTERN fileScheme = (FILE_PATTERN)fileBo;
                                if (string.Equals(pi.Extension, ".DBF", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var res = DBFLoadProcess.Run(System.IO.File.ReadAllBytes(pi.Path), tempDb, fileScheme.LoadBulkSchema.Value, true, Encoding.GetEncoding(Int32.Parse(fileScheme.LoadBulkSchema.Value)), System.IO.Path.GetFileNameWithoutExtension(pi.Name).ToUpper());
                                    // The first DBF seeds PROCEDURE and VERSION "1.0" only while
                                    // schet_data is still empty.
                                    if (schet_data.Count == 0)
                                    {
                                        schet_data["PROCEDURE"] = fileScheme.Procedure.Value;
                                        schet_data["VERSION"] = "1.0";
                                    }
                                    continue;
                                }
                                if (string.IsNullOrEmpty(pi.Extension) || string.Equals(pi.Extension, ".XML", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    using (var reader = new XmlCustomValidatingReader<XmlErrorSchet>(pi.Path, fileScheme.XsdSchema.Value, _global))
                                    {
                                        try
                                        {
                                            reader.ValidateXml();
                                        }
                                        catch (Exception ex)
                                        {
                                            // An exception from validation itself, as opposed to
                                            // XSD errors, aborts the whole package with an FLK
                                            // holding the exception text.
                                            return ExceptionToFlk(ex.ToString(), GetFLKfileName(dataName, fileName, pio));
                                        }
                                        //Если импорт необходимо вести из архива, то у файла заменим имя на имя xml файла в нем присутствующий.
                                        if (needNameFlk)
                                        {
                                            packageItemName = pi.Name;
                                        }

                                        // XSD errors do not stop the load: they are added to
                                        // retErrors and the file is still read and queued.
                                        LoadDocAndCreateFlkFile1lvl(fileName, dataName, retErrors, pio, reader.ValidationErrors, packageItemName);
                                    }
                                    var xd = new XmlDocument();
                                    xd.Load(pi.Path);
                                    try
                                    {
                                        // LoadSettings is known to be set in this branch; failures
                                        // such as a refused replacement become an FLK answer.
                                        FillSchetData(schet_data, fileScheme.Version.Value, fileScheme.Procedure.Value, lh.IntegrationQueue.LoadSettings.IsBulk.Value, lh.IntegrationQueue.LoadSettings.IsAdditional.Value, xd, dataName, fileName, pio, oldSchetIds);
                                    }
                                    catch (Exception ex)
                                    {
                                        return ExceptionToFlk(ex.ToString(), GetFLKfileName(dataName, fileName, pio));
                                    }
                                    var ld = new LoadFileData(xd.DocumentElement.OuterXml, fileScheme.Procedure.Value, fileScheme.LoadBulkSchema.Value, pi.Name);
                                    load_files.Add(ld);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Fallback: pattern groups in fileNameSettings.xml are tried in order, and the
                // first whose CanLoad accepts the package is used, after which the loop ends.
                XDocument doc = XDocument.Load(fileSettingsPath);
                foreach (XElement packageType in doc.Element("fileNameVerificationSettings").Element("schetVerificationPatterns").Elements())
                {
                    var pckgType = packageType.Attribute("PackageType")?.Value.ToUpper().Trim();
                    LoadScheme ls = new ZipLoadScheme(packageType);
                    if (ls.CanLoad(loadPackage))
                    {
                        success = true;
                        // Unless IgnoreFileCount is set, the archive must hold exactly as many
                        // files as the pattern defines; e.g. 2 file patterns and 3 files fails.
                        if (!ls.IgnoreFileCount && loadPackage.LoadPackageItems.Count() != ls.FileLoadSchemes.Count())
                        {
                            return ExceptionToFlk("Неверное количество файлов в архиве!", GetFLKfileName(dataName, fileName, pio));
                        }
                        var flsSuccess = 0;
                        foreach (var fileScheme in ls.FileLoadSchemes)
                        {
                            bool workFLScheme = false;
                            // Each file pattern takes the first matching item, or every matching
                            // item when MultiFile is set; a DBF item continues to the next item
                            // before the count, and items that are neither DBF nor XML are counted
                            // without being loaded.
                            foreach (var pi in loadPackage.LoadPackageItems)
                            {
                                string packageItemName = null;
                                if (Regex.IsMatch(pi.Name, fileScheme.RegexPattern))
                                {
                                    workFLScheme = true;
                                    if (string.Equals(pi.Extension, ".DBF", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        var res = DBFLoadProcess.Run(System.IO.File.ReadAllBytes(pi.Path), tempDb, ((DBFFileLoadScheme)fileScheme).TableName, true, Encoding.GetEncoding(Int32.Parse(((DBFFileLoadScheme)fileScheme).Encoding)), System.IO.Path.GetFileNameWithoutExtension(pi.Name).ToUpper());
                                        if (schet_data.Count == 0)
                                        {
                                            schet_data["PROCEDURE"] = ls.StoredProcedure;
                                            schet_data["VERSION"] = "1.0";
                                        }
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(pi.Extension) || string.Equals(pi.Extension, ".XML", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        var xmlFileScheme = (XMLFileLoadScheme)fileScheme;
                                        using (var reader = new XmlCustomValidatingReader<XmlErrorSchet>(pi.Path, xmlFileScheme.XsdSchemePath, _global))
                                        {
                                            try
                                            {
                                                reader.ValidateXml();
                                            }
                                            catch (Exception ex)
                                            {
                                                return ExceptionToFlk(ex.ToString(), GetFLKfileName(dataName, fileName, pio));
                                            }
                                            //Если импорт необходимо вести из архива, то у файла заменим имя на имя xml файла в нем присутствующий.
                                            if (needNameFlk)
                                            {
                                                packageItemName = pi.Name;
                                            }

                                            LoadDocAndCreateFlkFile1lvl(fileName, dataName, retErrors, pio, reader.ValidationErrors, packageItemName);
                                        }
                                        var xd = new XmlDocument();
                                        xd.Load(pi.Path);
                                        try
                                        {
                                            FillSchetData(schet_data, ls.Version, ls.StoredProcedure, ls.IsBulk, ls.IsAdditional, xd, dataName, fileName, pio, oldSchetIds, fileScheme.MultiFile);
                                        }
                                        catch (Exception ex)
                                        {
                                            return ExceptionToFlk(ex.ToString(), GetFLKfileName(dataName, fileName, pio));
                                        }
                                        var ld = new LoadFileData(xd.DocumentElement.OuterXml, xmlFileScheme.StoredProcedure, xmlFileScheme.XmlToDBSchemePath, pi.Name);
                                        load_files.Add(ld);
                                    }
                                    flsSuccess++;
                                    if (!fileScheme.MultiFile) break;
                                }
                            }
                            var xFileScheme = fileScheme as XMLFileLoadScheme;
                            // An XML file pattern marked IsRequired that matched no item rejects
                            // the package.
                            if ((!workFLScheme) && ((xFileScheme != null) && xFileScheme.IsRequired))
                            {
                                return ExceptionToFlk("В архиве отсутствует обязательный файл! Вероятно ошибка в наименовании.", GetFLKfileName(dataName, fileName, pio));
                            }
                        }

                        if (flsSuccess == 0)
                        {
                            return ExceptionToFlk("Не найдено ни одного файла для обработки! Проверьте соответствие пакета схеме загрузки и их правильность.", GetFLKfileName(dataName, fileName, pio));
                        }

                        // Fewer counted items than archive files means some file matched no
                        // pattern, e.g. 3 files with 2 counted fails unless IgnoreFileCount is
                        // set.
                        if (flsSuccess < files.Count() && !ls.IgnoreFileCount)
                        {
                            return ExceptionToFlk("В архиве присутствует посторонний файл!", GetFLKfileName(dataName, fileName, pio));
                        }
                        break;
                    }
                }
            }
            // success stays false when no pattern matched, whichever settings source was used.
            if (!success)
            {
                return ExceptionToFlk("Для данного пакета/файла не найдена подходящая схема загрузки (verificationPattern) в файле fileNameSettings.xml. " +
                    "Убедитесь, что существует хотя бы одна схема загрузки, которая соответствует названию и версии пакета/файла. " +
                    "В случае если пакет/файл является архивом, проверьте соответствие схемы загрузки (элементы file) всем файлам внутри архива.", GetFLKfileName(dataName, fileName, pio));
            }

            // Holds the XSD error FLK texts, possibly empty, keyed by FLK name.
            return retErrors;
        }

        /// <summary>
        /// Adds FNAME, FNAME_I and, when fileNameFLK is given, FNAME_FLK, each cut at the first
        /// dot, before the first PR of the XSD error document. The result is stored in load_errors
        /// under the FLK name, replacing any earlier entry for that name, whereas CreateFlkFile
        /// adds a VL-prefixed copy. With no errors nothing is stored.
        /// </summary>
        public static void LoadDocAndCreateFlkFile1lvl(string fileName, string dataName, Dictionary<string, string> load_errors, PROCESS_IMPORT_OBJECT pio, List<XmlErrorSchet> errors, string fileNameFLK)
        {
            var xd = CreateErrFile(errors, fileName);
            if (xd != null)
            {
                var fname = GetFLKfileName(dataName, fileName, pio);
                if (xd.DocumentElement.ChildNodes.Count > 0)
                {
                    var pr = xd.SelectSingleNode(@"//PR");
                    var flk = xd.SelectSingleNode(@"FLK_P");
                    var fname_n = xd.CreateElement("FNAME");
                    fname_n.InnerText = fname.Contains('.') ? fname.Substring(0, fname.IndexOf('.')) : fname;
                    flk.InsertBefore(fname_n, pr);
                    var fname_i = xd.CreateElement("FNAME_I");
                    fname_i.InnerText = fileName.Contains('.') ? fileName.Substring(0, fileName.IndexOf('.')) : fileName;
                    flk.InsertBefore(fname_i, pr);
                    if (!string.IsNullOrEmpty(fileNameFLK))
                    {
                        var fname_flk = xd.CreateElement("FNAME_FLK");
                        fname_flk.InnerText = fileNameFLK.Contains('.') ? fileNameFLK.Substring(0, fileNameFLK.IndexOf('.')) : fileNameFLK;
                        flk.InsertBefore(fname_flk, pr);
                    }
                    var sb = new StringBuilder();
                    using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                    {
                        xd.WriteTo(xw);
                    }
                    load_errors[fname] = sb.ToString();
                }
            }
        }
    }
}
