/*
 * Builds the outgoing archive for an MTR_SCHET_OUT bill and copies bill records into outgoing
 * records. Execute handles one named process: it may recalculate the bill, fetches it, reuses or
 * generates a file name, builds XML files and reports, zips them and saves the archive as a
 * SCHET_FILE through one transactional envelope process, then returns the files through
 * processOutput. CreateMtrSchet builds an unsaved outgoing bill from another one's header fields.
 * CopyZap clones a SCHET_ZAP into a new MTR_SCHET_OUT_ZAP, queues its insert on the caller's
 * process and copies its cases through CopyAccomplished and CopySluch.
 */
using GEst.Common;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Extensions.BaseObject;


namespace IXRARIX.Server
{
    internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
    {
        #region BaseHandler Members
        /// <summary>
        /// Acts only on a process named "CreateMtrSchetOutFileProcess" whose object is an
        /// MTR_SCHET_OUT; any other process gets no output. The output is a dictionary from file
        /// name to bytes: the zipped ".OMS" archive plus each report not marked InArchive.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "CreateMtrSchetOutFileProcess" &&
                process.Object is MTR_SCHET_OUT mso)
            {
                // "ReCreateFileWithoutName" reuses the existing file record and its name; any
                // other value, null included, generates a new number and name and replaces the
                // file record.
                string RepackageMode = process.GetParameterValue("CreateSchetOutResult") as string;
                // Kinds 0, 2 and 3 are recalculated before the fetch below, so the fetch reads the
                // recalculated data; the same kinds get the "R" name prefix, all others "D".
                if ((mso.SchetKind.Value == 0) ||
                                    (mso.SchetKind.Value == 2) ||
                                    (mso.SchetKind.Value == 3))
                {
                    Processes.SchetReestrProcess.SchetOutIDRecalcRun(mso.SchetID.Value);
                }

                // All attributes are fetched under snapshot isolation, so TFOMS_IN, TFOMS_OUT,
                // YEAR and SchetFile read below come from one consistent state.
                mso.FetchAttributes = new PathsCollection(Step.All);
                mso.Fetch(true, true, IsolationLevel.Snapshot);
                Dictionary<string, byte[]> dict = new Dictionary<string, byte[]>();
                string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetMtrSchetXml");

                List<File> fl = null;
                SCHET_FILE sf = null;
                string name = string.Empty;
                // The envelope collects the old file deletion, the status update and the file save
                // and runs them in one transaction at the end; the FILENAME update further down
                // runs at once, outside it.
                Process envelopeProcess = RaldaVia.Processes.BlankProcess.Create();
                envelopeProcess.NeedTransaction = true;
                envelopeProcess.DisableSorting = true;
                envelopeProcess.DisableMoving = true;
                if (RepackageMode == "ReCreateFileWithoutName")
                {
                    // This mode needs mso.SchetFile to be set; a stored name "X.OMS" gives
                    // "X.XML".
                    sf = mso.SchetFile;
                    name = System.IO.Path.GetFileNameWithoutExtension(sf.Name.Value) + ".XML";
                }
                else
                {
                    if (mso.SchetFile != null)
                    {
                        // Only queued: the old file record is deleted when the envelope runs,
                        // together with the save of the new one.
                        envelopeProcess.Add(KernelDeleteProcess.Create(mso.SchetFile));
                    }
                    // The counter key includes the outgoing TF_KOD, so each target code is
                    // numbered separately.
                    var id = GenerateNumberProceses.Run("IES.MTR_SCHET_OUT",
                            String.Format("MtrOutSchetPacket-{0}", mso.TFOMS_OUT.TF_KOD.Value));
                    // Pads to four digits, e.g. 7 gives "0007"; numbers above 9999 keep all their
                    // digits.
                    string sid = string.Format("{0:0000}", id);
                    if (mso.SchetKind.Value == 0
                                || mso.SchetKind.Value == 2
                                || mso.SchetKind.Value == 3)
                    {
                        // Example: TF_KOD "45" in, "77" out, YEAR 2023, sid "0007" gives
                        // "R4577230007.XML"; Substring(2) keeps the last two digits of a
                        // four-digit year.
                        name = String.Format("R{0}{1}{2}{3:0000}.XML",
                        mso.TFOMS_IN.TF_KOD.Value,
                                            mso.TFOMS_OUT.TF_KOD.Value,
                                            mso.YEAR.Value.ToString().Substring(2),
                                            sid);
                    }
                    else
                    {
                        name = String.Format("D{0}{1}{2}{3:0000}.XML",
                            mso.TFOMS_IN.TF_KOD.Value,
                                            mso.TFOMS_OUT.TF_KOD.Value,
                                            mso.YEAR.Value.ToString().Substring(2),
                                            sid);
                    }
                    name = SchetReestrProcessHandler.GetOuterFilename(
                                        (Guid)mso.PrimaryKey,
                        name);
                    // Stores the name without extension on the bill and writes it at once with an
                    // update limited to that single attribute path.
                    mso.FILENAME.Value = System.IO.Path.GetFileNameWithoutExtension(name);
                    PathsCollection updatePaths = new PathsCollection();
                    updatePaths.Add(SCHET.siaFILENAME);
                    KernelUpdateProcess.Create(mso.GetTheSame(updatePaths, null)).Run();
                }
                // Each report carries InArchive, Name and Content, which decide below whether it
                // goes into the zip or straight into the output.
                var reports1 = Processes.ReportOnActionProcess.Run(mso, 0);
                // Every returned XML file is renamed to name before zipping, so all of them are
                // stored under that same entry name.
                fl = SchetReestrProcessHandler.GetSchetXmlFiles(
                    mso,
                    spName,
                    name
                    ,false);
                FileZip fz = new FileZip();
                foreach (File file in fl)
                {
                    file.Name = name;
                    fz.Files.Add(file);
                }
                foreach (var r in reports1)
                {
                    if (r.InArchive)
                    {
                        fz.Files.Add(new File(r.Name, r.Content));
                    }
                    else
                    {
                        // Dictionary.Add throws ArgumentException on a repeated name, including a
                        // report named like the archive.
                        dict.Add(r.Name, r.Content);
                    }
                }
                var content = fz.GetContent();

                // E.g. "R4577230007.XML" becomes "R4577230007.OMS", the name used both in the
                // output and on the file record.
                var zipName = System.IO.Path.GetFileNameWithoutExtension(name) + ".OMS";
                dict.Add(zipName, content);
                // A new mode creates a new SCHET_FILE stamped with the configured clock, links it
                // to the bill and queues the bill update with Status 1; in reuse mode only the
                // existing record's content is replaced.
                if (RepackageMode != "ReCreateFileWithoutName")
                {
                    sf = SCHET_FILE.GetInstance();
                    sf.CreateDateTime.Value = LocalConfiguration.GetDateTime();
                    sf.Name.Value = zipName;
                    sf.Schet = mso.GetTheSame();
                    mso.Status.Value = 1;
                    envelopeProcess.Add(KernelUpdateProcess.Create(mso));
                }
                sf.SetContent(content);

                // The save is queued after any deletion, and Run executes everything queued in one
                // transaction.
                envelopeProcess.Add(SaveProcess.Create(sf));
                envelopeProcess.Run();

                processOutput[process] = dict;
            }
        }
        #endregion

        /// <summary>
        /// Copies header fields into a new unsaved bill with the given realType and schetKind,
        /// Status 0 and received date and time from the configured clock. Sanctions are copied only
        /// when set, and a null SUMMAP becomes 0. SchetMain points to the source's main bill when
        /// it has one, otherwise to the source, so a copy of a copy still refers to the first bill.
        /// </summary>
        private static MTR_SCHET_OUT CreateMtrSchet(
                            MTR_SCHET_OUT mso,
                            int realType,
                            int schetKind)
        {
            MTR_SCHET_OUT an = (MTR_SCHET_OUT)GEst.Common.BaseObject.GetInstance("IES.MTR_SCHET_OUT");
            an.C_OKATO1.Value = mso.C_OKATO1.Value;
            an.CODE.Value = mso.CODE.Value;
            an.COMENTS.Value = mso.COMENTS.Value;
            an.DATA.Value = mso.DATA.Value;
            an.DSCHET.Value = mso.DSCHET.Value;
            an.MONTH.Value = mso.MONTH.Value;
            an.NSCHET.Value = mso.NSCHET.Value;
            an.OKATO_OMS.Value = mso.OKATO_OMS.Value;
            an.RealType.Value = realType;
            DateTime dt = LocalConfiguration.GetDateTime();
            an.ReceivedDate.Value = dt.Date;
            an.ReceivedTime.Value = dt;
            if (!mso.SANK_EKMP.IsNull)
            {
                an.SANK_EKMP.Value = mso.SANK_EKMP.Value;
            }
            if (!mso.SANK_MEE.IsNull)
            {
                an.SANK_MEE.Value = mso.SANK_MEE.Value;
            }
            if (!mso.SANK_MEK.IsNull)
            {
                an.SANK_MEK.Value = mso.SANK_MEK.Value;
            }
            an.SchetKind.Value = schetKind;
            an.SchetMain = mso.SchetMain == null ? mso.GetTheSame() : mso.SchetMain.GetTheSame();
            an.SchetMOID.Value = mso.SchetMOID.Value;
            an.Status.Value = 0;
            an.SUMMAP.Value = mso.SUMMAP.IsNull ? 0 : mso.SUMMAP.Value;
            an.SUMMAV.Value = mso.SUMMAV.Value;
            an.VERSION.Value = mso.VERSION.Value;
            if (mso.Worker != null)
            {
                an.Worker = mso.Worker.GetTheSame();
            }
            an.Worker = mso.Worker;
            an.YEAR.Value = mso.YEAR.Value;
            return an;
        }

        /// <summary>
        /// Returns null and queues nothing when the record is skipped; it is copied when ma is
        /// given, when the "IsCasheringRejectedMtr" setting is on, or when the record has no act
        /// item error. The insert and every nested copy are only queued on p, so the caller must
        /// run p.
        /// </summary>
        public static MTR_SCHET_ZAP CopyZap(
                        Apartment ap,
                        SCHET_ZAP zap,
                        SCHET schet,
                        Process p,
                        MEDICAL_ACT ma = null)
        {
            bool isReestrAbstract = ma != null;
            bool isCasheringRejected =
                CompanySettingsProcess.GetBoolParamValue("IsCasheringRejectedMtr");
            if (isReestrAbstract || isCasheringRejected ||
                (!isCasheringRejected && !Utils.HavingActItemError(zap)))
            {

                MTR_SCHET_OUT_ZAP newZap = (MTR_SCHET_OUT_ZAP)ap.GetInstance("IES.MTR_SCHET_OUT_ZAP");
                p.Add(KernelInsertProcess.Create(newZap));
                newZap.COMENTP.Value = zap.COMENTP.Value;
                newZap.DOCNUM.Value = zap.DOCNUM.Value;
                newZap.DOCSER.Value = zap.DOCSER.Value;
                // References are copied through GetTheSame; a null reference stays null.
                newZap.DOCTYPE = zap.DOCTYPE == null ? null : zap.DOCTYPE.GetTheSame();
                // Optional fields are copied only when set, so the new record leaves them unset
                // instead of taking a null value.
                if (!zap.DOCDATE.IsNull)
                {
                    newZap.DOCDATE.Value = zap.DOCDATE.Value;
                }
                if (!zap.DOCORG.IsNull)
                {
                    newZap.DOCORG.Value = zap.DOCORG.Value;
                }
                if (!zap.DR.IsNull)
                    newZap.DR.Value = zap.DR.Value;
                if (!zap.DR_P.IsNull)
                    newZap.DR_P.Value = zap.DR_P.Value;
                newZap.FAM.Value = zap.FAM.Value;
                newZap.FAM_P.Value = zap.FAM_P.Value;
                newZap.IM.Value = zap.IM.Value;
                newZap.IM_P.Value = zap.IM_P.Value;
                newZap.MR.Value = zap.MR.Value;
                newZap.N_ZAP.Value = zap.N_ZAP.Value;
                newZap.NOVOR.Value = zap.NOVOR.Value;
                newZap.OKATOG.Value = zap.OKATOG.Value;
                newZap.OKATOP.Value = zap.OKATOP.Value;
                newZap.OT.Value = zap.OT.Value;
                newZap.OT_P.Value = zap.OT_P.Value;
                newZap.SNILS.Value = zap.SNILS.Value;
                newZap.VPOLIS = zap.VPOLIS == null ? null : zap.VPOLIS.GetTheSame();
                newZap.SPOLIS.Value = zap.SPOLIS.Value;
                newZap.NPOLIS.Value = zap.NPOLIS.Value;
                newZap.W = zap.W == null ? null : zap.W.GetTheSame();
                newZap.W_P = zap.W_P == null ? null : zap.W_P.GetTheSame();

                // ENP takes the record's own non-empty ENP; otherwise NPOLIS when VPOLIS has IDDOC
                // 3 and NPOLIS is exactly 16 characters; otherwise sixteen zeros. A 15-character
                // NPOLIS thus gives the zeros.
                if (!zap.ENP.IsNull && zap.ENP.Value.Length > 0)
                {
                    newZap.ENP.Value = zap.ENP.Value;
                }
                else if (zap.VPOLIS != null &&
                    zap.VPOLIS.IDDOC.Value == 3 && !zap.NPOLIS.IsNull && zap.NPOLIS.Value.Length == 16)
                {
                    newZap.ENP.Value = zap.NPOLIS.Value;
                }
                else
                {
                    newZap.ENP.Value = "0000000000000000";
                }

                if (zap.SMO != null)
                {
                    newZap.SMO = zap.SMO.GetTheSame();
                }
                newZap.SOC.Value = zap.SOC.Value;

                newZap.SetAttribute(SCHET_ZAP.sichNEXT_D, zap.GetAttribute(SCHET_ZAP.sichNEXT_D));
                newZap.MO_PR = zap.MO_PR == null ? null : zap.MO_PR.GetTheSame();
                newZap.VZ = zap.VZ == null ? null : zap.VZ.GetTheSame();
                newZap.SetAttribute(SCHET_ZAP.siaST_OKATO, zap.GetAttribute(SCHET_ZAP.siaST_OKATO));
                newZap.SetAttribute(SCHET_ZAP.siaVNOV_D, zap.GetAttribute(SCHET_ZAP.siaVNOV_D));
                newZap.SetAttribute(SCHET_ZAP.siaDOST, zap.GetAttribute(SCHET_ZAP.siaDOST));
                newZap.SetAttribute(SCHET_ZAP.siaDOST_P, zap.GetAttribute(SCHET_ZAP.siaDOST_P));

                // Keeps the source bill's number, date, year and month on the new record;
                // zap.Schet must be set.
                newZap.NSCHET_MO.Value = zap.Schet.NSCHET.Value;
                newZap.DSCHET_MO.Value = zap.Schet.DSCHET.Value;
                newZap.YEAR_MO.Value = zap.Schet.YEAR.Value;
                newZap.MONTH_MO.Value = zap.Schet.MONTH.Value;

                SCHET_SLUCH_ACCOMPLISHED ssa = null;

                // The accomplished copy is tied to the new record and the target bill and handed
                // to every case copy below.
                if (zap.SchetSluchAccomplished != null)
                {
                    ssa = CopyAccomplished(ap, p, zap.SchetSluchAccomplished, false);
                    ssa.SchetZap = newZap.GetTheSame();
                    ssa.Schet = schet.GetTheSame();
                }

                foreach (OMS_SCHET_SLUCH osi in zap.SchetSluchs)
                {
                    CopySluch(ap, p, newZap, osi, ssa, ma);
                }
                newZap.Schet = schet.GetTheSame();

                // Adds the record to the target bill's SchetZaps collection in memory in addition
                // to setting its Schet reference.
                schet.SchetZaps.Add(newZap);
                return newZap;
            }
            return null;
        }

    }
}
