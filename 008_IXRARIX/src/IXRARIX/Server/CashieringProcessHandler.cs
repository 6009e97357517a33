/*
 * Splits one OMS_SCHET into new schets, one per distinct active SMO found on its records, and in
 * the FullTFOMSCashiering case also into one MTR_SCHET_LPU schet. Prepare picks a branch by
 * process name and reads the source with a snapshot fetch over the paths from
 * GetPathsCollectionForNewSchet plus paths specific to that branch. Each branch queues its
 * inserts, updates and deletes in one BLANK_PROCESS with NeedTransaction set and calls Run once.
 * CreateNewSchet copies the source header, CreateAct attaches an act, and CopyZap moves a record
 * onto its target. SchetRecalcProcess then runs for the touched schets, and each branch brackets
 * its work with Casheringlocker Wait and Set, keyed by the process name.
 */
using System.Collections.Generic;
using RaldaVia.Extensions.BaseObject;

using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using GEst.Threading;

using RaldaVia.Common;
using RaldaVia.Common.Logging;

using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Server
{
	internal class CashieringProcessHandler : BaseHandler
	{
		/// <summary>
		/// Shared by all three branches of Prepare on this handler instance; the process name is
		/// the key passed to both Wait and Set.
		/// </summary>
		private Locker<string> Casheringlocker = new Locker<string>();

		static public ComponentKey Key = new ComponentKey("IES", "CashieringProcessHandler");

		/// <summary>
		/// Возвращает коллекцию ключей процессов, поддерживаемых данным обработчиком.
		/// </summary>
		/// <returns>
		/// Коллекция ключей процессов.
		/// </returns>
		public override List<ProcessKey> GetProcessKeys()
        {
			// Each name listed here has a matching branch in Prepare; for any other name, or an
			// object that is not an OMS_SCHET, Prepare does nothing.
			var l = new List<ProcessKey>();
			l.Add(new ProcessKey("CasheringBySMO", "IES.OMS_SCHET"));
			l.Add(new ProcessKey("EconomistCashiering", "IES.OMS_SCHET"));
			l.Add(new ProcessKey("FullTFOMSCashiering", "IES.OMS_SCHET"));
			return l;
        }

		/// <summary>
		/// Выполняет подготовку процесса для выполнения.
		/// </summary>
		/// <param name="process">Процесс.</param>
		/// <param name="processOutput">Выходные данные процесса.</param>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			OMS_SCHET schet;
			// The assignment inside the condition both type-tests process.Object and binds schet
			// for the branch body.
			if (process.Name=="EconomistCashiering" && (schet = process.Object as OMS_SCHET)!=null)
			{
				try
				{
					// Set is called in finally, so every Wait here is matched by a Set even when
					// fetching, running or recalculation throws.
					Casheringlocker.Wait(process.Name);

					var ps = GetPathsCollectionForNewSchet();
					ps.Add(SCHET.silSchetSum);
					ps.Add(SCHET.silReestrCloseInfo);
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished));

					schet.FetchAttributes = ps;
					// The branch-specific paths are added before the fetch so that SMO activity,
					// act items and accomplished records are loaded with the header in one
					// snapshot read.
					schet.Fetch(true, true, System.Data.IsolationLevel.Snapshot);

					Process p = new Process("BLANK_PROCESS");
					p.NeedTransaction = true;
					var smoSchetList = new Dictionary<string,OMS_SCHET>();
					bool keptOnSource = false;
					// Records with act item errors, or without an active SMO, stay on the source
					// and set keptOnSource, which later decides whether the source is recalculated
					// or deleted.
					foreach (OMS_SCHET_ZAP sz in schet.SchetZaps)
					{
						if (sz.HavingActItemError())
						{
							keptOnSource = true;
							continue;
						}

						var smo = sz.SMO;
						if (smo != null && !smo.IsActive.IsNull && smo.IsActive.Value)
						{
							OMS_SCHET smoSchet = null;
							// Keying by the SMO primary key gives one new schet per distinct SMO:
							// records with SMO keys A, B, A yield two schets, and the third record
							// joins the first.
							if (!smoSchetList.TryGetValue(smo.PrimaryKeyAsString, out smoSchet))
							{
								smoSchet = (OMS_SCHET)CreateNewSchet(schet, smo, "IES.OMS_SCHET");
								smoSchetList.Add(smo.PrimaryKeyAsString, smoSchet);
								p.Add(KernelInsertProcess.Create(smoSchet));
							}

							sz.Schet = smoSchet;
							p.Add(KernelUpdateProcess.Create(sz));
						}
						else
						{
							keptOnSource = true;
						}

						// Runs for kept and moved records alike; a kept record still points at the
						// source, so its accomplished entry is saved with the source.
						sz.SchetSluchAccomplished.Schet = sz.Schet;
						p.Add(KernelUpdateProcess.Create(sz.SchetSluchAccomplished));
					}

					// The source's sum and close info are deleted inside the same transaction.
					if (schet.SchetSum!=null)
					{
						p.Add(KernelDeleteProcess.Create(schet.SchetSum));
					}

					if (schet.ReestrCloseInfo!=null)
					{
						p.Add(KernelDeleteProcess.Create(schet.ReestrCloseInfo));
					}

					// The original is marked Source and saved in the transaction, then deleted
					// once the transaction has run unless records remain on it.
					schet.Status.Value = SchetKind.Source;
					// The source update is queued after all record updates, so it is saved in the
					// same transaction.
					p.Add(KernelUpdateProcess.Create(schet));
					p.Run();
					// The delete and the recalculations run after p.Run, outside that transaction.
					if (keptOnSource)
						SchetRecalcProcess.Run(schet.SchetID.Value, process.Name);
					else
						schet.Delete();

					foreach(var rec in smoSchetList)
						SchetRecalcProcess.Run(rec.Value.SchetID.Value, process.Name);
				}
				catch(System.Exception x)
				{
					TraceWrapper.WriteLine(x.ToString(), "Ошибка раскасировки по СМО первого вида:", LogLevel.ALERT);
					throw x;
				}
				finally
				{
					Casheringlocker.Set(process.Name);
				}
			}
			else if (process.Name=="CasheringBySMO" && (schet = process.Object as OMS_SCHET)!=null)
			{
				try
				{
					// This branch keeps no records back: a record without an active SMO is neither
					// moved nor updated, and the source is always recalculated at the end.
					Casheringlocker.Wait(process.Name);

					var ps = GetPathsCollectionForNewSchet();
					ps.Add(SCHET.silSchetAct);
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems));

					schet.FetchAttributes = ps;
					schet.Fetch(true, true, System.Data.IsolationLevel.Snapshot);

					Process p = new Process("BLANK_PROCESS");
					p.NeedTransaction = true;
					var smoSchetList = new Dictionary<string,OMS_SCHET>();
					foreach (OMS_SCHET_ZAP sz in schet.SchetZaps)
					{
						var smo = sz.SMO;
						if (smo!=null && !smo.IsActive.IsNull && smo.IsActive.Value)
						{
							OMS_SCHET smoSchet;
							if (!smoSchetList.TryGetValue(smo.PrimaryKeyAsString, out smoSchet))
							{
								smoSchet = (OMS_SCHET)CreateNewSchet(schet, smo, "IES.OMS_SCHET");
								// Unlike EconomistCashiering, the new schet is linked back to the
								// source through SchetMain and gets its own act, which CopyZap
								// needs because it is called with copyErrors true.
								smoSchet.SchetMain = schet.GetTheSame();
								smoSchetList.Add(smo.PrimaryKeyAsString, smoSchet);
								p.Add(KernelInsertProcess.Create(smoSchet));

								var act = CreateAct(smoSchet);
								smoSchet.SchetAct = act.GetTheSame();
								p.Add(KernelInsertProcess.Create(act));
							}

							CopyZap(sz, smoSchet, p, true);
							// CopyZap has already pointed sz.Schet at smoSchet, so this assigns
							// the new schet again.
							sz.SchetSluchAccomplished.Schet = sz.Schet;
							p.Add(KernelUpdateProcess.Create(sz.SchetSluchAccomplished));
						}
					}

					p.Run();

					foreach(var rec in smoSchetList)
					{
						SchetRecalcProcess.Run(rec.Value.SchetID.Value, process.Name);
					}

					SchetRecalcProcess.Run(schet.SchetID.Value, process.Name);
				}
				catch(System.Exception x)
				{
					TraceWrapper.WriteLine(x.ToString(), "Ошибка раскасировки по СМО второго вида:", LogLevel.ALERT);
					throw x;
				}
				finally
				{
					Casheringlocker.Set(process.Name);
				}
			}
			else if (process.Name=="FullTFOMSCashiering" && (schet = process.Object as OMS_SCHET)!=null)
			{
				try
				{
					Casheringlocker.Wait(process.Name);

					// The cast throws if the WithErrors parameter is missing or not a bool.
					bool copyErrors = (bool)process.GetParameterValue("WithErrors");

					var ps = GetPathsCollectionForNewSchet();
					ps.Add(SCHET.silSchetAct);
					ps.Add(new Path(SCHET.sicSchetZaps, new StepAs("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaSMO_OK));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.siaST_OKATO));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.siaOKATOG));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
					ps.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems));

					schet.FetchAttributes = ps;
					schet.Fetch(true, true, System.Data.IsolationLevel.Snapshot);

					Process p = new Process("BLANK_PROCESS");
					p.NeedTransaction = true;
					p.DisableMoving = true;
					p.DisableSorting = true;
					
					var smoSchetList = new Dictionary<string,OMS_SCHET>();
					MTR_SCHET_LPU lpuSchet = null;
					// Takes the first settings entry; its TFOMS TF_OKATO is compared with each
					// record's ST_OKATO below.
					var compSettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];

					foreach (OMS_SCHET_ZAP sz in schet.SchetZaps)
					{
						// Without WithErrors, records having act item errors are skipped entirely
						// and remain on the source.
						if (!copyErrors && sz.HavingActItemError())
							continue;

						var smo = sz.SMO;
						if (smo!=null && !smo.IsActive.IsNull && smo.IsActive.Value)
						{
							OMS_SCHET smoSchet;
							if (!smoSchetList.TryGetValue(smo.PrimaryKeyAsString, out smoSchet))
							{
								smoSchet = (OMS_SCHET)CreateNewSchet(schet, smo, "IES.OMS_SCHET");
								smoSchetList.Add(smo.PrimaryKeyAsString, smoSchet);
								p.Add(KernelInsertProcess.Create(smoSchet));
								smoSchet.SchetMain = schet.GetTheSame();
								smoSchet.ALRITOCheckStatusOMS.Value = 1;

								var act = CreateAct(smoSchet);
								smoSchet.SchetAct = act.GetTheSame();
								p.Add(KernelInsertProcess.Create(act));
							}

							CopyZap(sz, smoSchet, p, copyErrors);
							sz.SchetSluchAccomplished.Schet = sz.Schet;
							p.Add(KernelUpdateProcess.Create(sz.SchetSluchAccomplished));
						}
						else
						{
							// A record without an active SMO goes to the single MTR_SCHET_LPU
							// schet when WithErrors is set, when its SMO exists but is inactive or
							// has a null flag, or when it has no SMO and its ST_OKATO differs from
							// the TFOMS TF_OKATO; otherwise it stays on the source.
							if (copyErrors || (smo!=null && (smo.IsActive.IsNull || !smo.IsActive.Value)) || (smo==null && !sz.ST_OKATO.IsNull && compSettings.Company!=null && compSettings.Company.Tfoms!=null && !compSettings.Company.Tfoms.TF_OKATO.IsNull && compSettings.Company.Tfoms.TF_OKATO.Value != sz.ST_OKATO.Value))
							{
								if (lpuSchet==null)
								{
									lpuSchet = (MTR_SCHET_LPU)CreateNewSchet(schet, null, "IES.MTR_SCHET_LPU");
									p.Add(KernelInsertProcess.Create(lpuSchet));
									lpuSchet.SchetMain = schet.GetTheSame();
									lpuSchet.ALRITOCheckStatus.Value = MTR_SCHET_LPU.ALRITOCheckStatusEnum.TFOMS;

									var act = CreateAct(lpuSchet);
									lpuSchet.SchetAct = act.GetTheSame();
									p.Add(KernelInsertProcess.Create(act));
								}

								CopyZap(sz, lpuSchet, p, copyErrors);
							}
						}
					}

					p.Run();

					// All recalculations are collected in one process, rp: source first, then the
					// LPU schet if one was created, then each SMO schet.
					var rp = SchetRecalcProcess.Create(schet.SchetID.Value, null, process.Name);
					if (lpuSchet != null)
						rp.Add(SchetRecalcProcess.Create(lpuSchet.SchetID.Value, null, process.Name));
					foreach (var rec in smoSchetList)
						rp.Add(SchetRecalcProcess.Create(rec.Value.SchetID.Value, null, process.Name));
					rp.Run();

					// Null when no record went to an LPU schet.
					processOutput[process] = lpuSchet;
				}
				catch(System.Exception x)
				{
						TraceWrapper.WriteLine(x.ToString(), "Ошибка полной раскасировки:", LogLevel.ALERT);
						// Unlike the other branches, the exception is wrapped before being
						// rethrown, so callers see the original as InnerException.
						throw new System.Exception("Ошибка полной раскасировки =>", x);
				}
				finally
				{
					Casheringlocker.Set(process.Name);
				}
			}
		}

		/// <summary>
		/// Copies the source header attributes that GetPathsCollectionForNewSchet loads, sets
		/// Status to Source and zeroes SUMMAV and SUMMAP so the later recalculation fills them.
		/// </summary>
		static SCHET CreateNewSchet(OMS_SCHET os, F002_SMO smo, string entity)
		{
			var newSchet = (OMS_SCHET)os.Apartment.GetInstance(entity, true);
			newSchet.SetAttribute(SCHET.siaCODE, os.GetAttribute(SCHET.siaCODE));
			newSchet.SetAttribute(SCHET.siaCOMENTS, os.GetAttribute(SCHET.siaCOMENTS));
			newSchet.SetAttribute(SCHET.siaDATA, os.GetAttribute(SCHET.siaDATA));
			newSchet.SetAttribute(SCHET.siaDSCHET, os.GetAttribute(SCHET.siaDSCHET));
			newSchet.SetAttribute(SCHET.siaNSCHET, os.GetAttribute(SCHET.siaNSCHET));
			newSchet.SetAttribute(SCHET.siaReceivedDate, os.GetAttribute(SCHET.siaReceivedDate));
			newSchet.SetAttribute(SCHET.siaReceivedTime, os.GetAttribute(SCHET.siaReceivedTime));
			newSchet.SetAttribute(SCHET.siaSchetMOID, os.GetAttribute(SCHET.siaSchetMOID));
			newSchet.SetAttribute(SCHET.siaVERSION, os.GetAttribute(SCHET.siaVERSION));
			newSchet.SetAttribute(SCHET.siaYEAR, os.GetAttribute(SCHET.siaYEAR));
			newSchet.SetAttribute(SCHET.sichMONTH, os.GetAttribute(SCHET.sichMONTH));
			newSchet.SetAttribute(SCHET.sichSchetKind, os.GetAttribute(SCHET.sichSchetKind));
			newSchet.SetAttribute(SCHET.sichStatus, SchetKind.Source);
			newSchet.SetAttribute(OMS_SCHET.sipCODE_MO, os.GetAttribute(OMS_SCHET.sipCODE_MO));
			newSchet.SetAttribute(OMS_SCHET.sipDISP, os.GetAttribute(OMS_SCHET.sipDISP));
			if (smo != null)
			{
				// Only SMO schets get a payer and a rebuilt file name; the LPU schet keeps the
				// source FILENAME.
				newSchet.SetAttribute(OMS_SCHET.sipPLAT, smo.GetTheSame());

				string fn = os.FILENAME.Value;
				string[] fna = fn.Split('_');
				string mcod = os.FILENAME.Value.Substring(0, os.FILENAME.Value.IndexOf('M'));
				// Example: FILENAME "HM123_45", MCOD "123" and SMO key "77" give mcod "H", fna[1]
				// "45" and the name "HM123S77_45". A FILENAME with no 'M' makes Substring throw,
				// and one with no '_' makes fna[1] throw.
				string fileName = string.Format("{3}M{0}S{1}_{2}", os.GetAttribute(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD)), smo.PrimaryKeyAsString, fna[1], mcod);
				newSchet.SetAttribute(SCHET.siaFILENAME, fileName);
			}
			else
			{
				newSchet.SetAttribute(SCHET.siaFILENAME, os.FILENAME.Value);
			}

			newSchet.SetAttribute(SCHET.sipWorker, os.GetAttribute(SCHET.sipWorker));
			newSchet.SUMMAV.Value = 0;
			newSchet.SUMMAP.Value = 0;
			return newSchet;
		}

		/// <summary>
		/// Repoints the record and its accomplished entry to the target schet and queues updates
		/// for both on the caller's process.
		/// </summary>
		static void CopyZap(OMS_SCHET_ZAP sz, SCHET schet, Process process, bool copyErrors)
		{
			sz.Schet = schet.GetTheSame();
			sz.SchetSluchAccomplished.Schet = schet.GetTheSame();

			// The act items move to the target's act, so the target must already have SchetAct
			// set; each caller that passes true created one through CreateAct first.
			if (copyErrors)
			{
				foreach(SCHET_ACT_ITEM ssai in sz.SchetSluchAccomplished.SchetActItems)
				{
					ssai.SchetAct = schet.SchetAct.GetTheSame();
					process.Add(KernelUpdateProcess.Create(ssai));
				}
			}

			process.Add(KernelUpdateProcess.Create(sz));
			process.Add(KernelUpdateProcess.Create(sz.SchetSluchAccomplished));
		}

		static SCHET_ACT CreateAct(SCHET schet)
		{
			// The act number comes from SCHET_ACT.GenerateNumber for the target schet's DataIndex,
			// and the act is linked back to that schet.
			var schetAct = SCHET_ACT.GetInstance(true);
			schetAct.Number.Value = SCHET_ACT.GenerateNumber(schet.DataIndex);
			schetAct.Schet = schet.GetTheSame();
			return schetAct;
		}

		/// <summary>
		/// Lists the attributes CreateNewSchet reads from the source, including FILENAME and the
		/// MCOD of CODE_MO used to build SMO file names; each branch adds its own paths to the
		/// returned collection.
		/// </summary>
		static PathsCollection GetPathsCollectionForNewSchet()
		{
			PathsCollection ps = new PathsCollection();
			ps.Add(SCHET.siaCODE);
			ps.Add(SCHET.siaCOMENTS);
			ps.Add(SCHET.siaDATA);
			ps.Add(SCHET.siaDSCHET);
			ps.Add(SCHET.siaNSCHET);
			ps.Add(SCHET.siaReceivedDate);
			ps.Add(SCHET.siaReceivedTime);
			ps.Add(SCHET.siaSchetMOID);
			ps.Add(SCHET.siaVERSION);
			ps.Add(SCHET.siaFILENAME);
			ps.Add(SCHET.siaYEAR);
			ps.Add(SCHET.sichMONTH);
			ps.Add(SCHET.sichSchetKind);
			ps.Add(SCHET.sipWorker);
			ps.Add(OMS_SCHET.sipDISP);
			ps.Add(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
			return ps;
		}
	}
}
