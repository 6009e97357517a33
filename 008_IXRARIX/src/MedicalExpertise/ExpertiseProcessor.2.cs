/*
 * Runs a set of resolver checks over case items and turns their findings into expertise records.
 * CaseWorker.ProcessCaseItems checks each case item with every ResolverEntry in every
 * ResolverGroup held in dig, unless it is cancelled or a call throws. The time spent on each
 * criterion is folded into a shared dictionary through DurationUpdater.ComputeDuration. Processes,
 * new entities and exceptions are pushed onto shared queues rather than returned. Expertise items
 * are shared between calls through dii, and dil stops the same item-and-error pair from being
 * written twice.
 */
using System; using System.Collections.Generic; using System.Collections.Concurrent; using System.Diagnostics; using System.IO; using System.Linq; using RaldaVia.Common;
namespace MedicalExpertise
{
    partial class ExpertiseProcessor : ProcessHandlerBase
    {
        partial struct ResolverEntry
        {
            public ResolverEntry(IXRARIX.Server.Expertise.IResolver resolver, IXRARIX.Entities.CRITERIA_ITEM criteria)
            {
                // Pairs the resolver with its criterion; ProcessCaseItems later derives the key
                // for the per-criterion timing from did.
                c464fc03a32b40f1b96fe3e2c41b3789 = resolver;
                did = criteria;
            }
        }

        partial struct ResolverGroup
        {
            public ResolverGroup(System.Collections.Generic.List<ExpertiseProcessor.ResolverEntry> resolvers, int type)
            {
                c784f4740cb840739ae2a30260383bd7 = resolvers;
                // The Count of this resolver list is what ProcessCaseItems compares the error
                // count against when dih is set.
                die = type;
            }
        }

        public ExpertiseProcessor ()
        {
            // Every new processor starts with Snapshot isolation stored in dib.
            dib = System.Data.IsolationLevel.Snapshot;
        }

        static ExpertiseProcessor ()
        {
            // The type initializer runs this once. The value comes from a call given the setting
            // key "ExpertiseMeeEkmpLogEnabled", a description and the default text "0".
            aec63705b950465bb537f6fa33034d55 = DenialServices.f2e28109bc3c443eb363f38d95247111.d06d5f6c39a447e4bb19a03e14566002("ExpertiseMeeEkmpLogEnabled", "Логирование процесса проведения МЭЭ/ЭКМП", "0");
        }

        private System.Threading.Tasks.Task RunAsync (RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // The struct is filled in place before it starts: it gets the builder, this processor,
            // the process and the output, and its state field starts at -1.
            var machine = default (RunStateMachine);
            machine.dip = DenialServices.axu.c6a7d705aace4ef79d33b5a393053c9f ();
            machine.dir = this;
            machine.diq = process;
            machine.f1b69e65eb48477d8f7a762959d8e525 = output;
            machine.ef106f3b6173494d99aaa941a1e6c8bc = -1;
            // Start runs the machine until it first has to wait, so part of the work may finish
            // before RunAsync returns. The Task from the same builder completes when the machine
            // is done.
            machine.dip.Start (ref machine);
            return machine.dip.Task;
        }

        private string ResolveLexem (string lexem)
        {
            // The lexem is passed along with a value built from a chain of lookups that starts at
            // yb.fxb, and the outer call's result is returned as is.
            return DenialServices.sr.c879b86c01eb4d5ebcd3f567cf7a0479 (DenialServices.e10f7927a3cf42e5ab502f5bc00451c7.f79251d50dcb4980b59d8b1d3e46ed44 (DenialServices.bd06234b594c49f4b2ffa8dd45e887ca.fxd (DenialServices.yb.fxb ())), lexem);
        }

        [System.Serializable]
        private sealed partial class SelectorCache
        {
            static SelectorCache ()
            {
                // One shared instance is created the first time the class is touched and is kept
                // in cb9c2eeb932c4591a1a3a1d9ccea5d9a.
                cb9c2eeb932c4591a1a3a1d9ccea5d9a = new ExpertiseProcessor.SelectorCache ();
            }

            public SelectorCache ()
            {
            }

            internal int SelectValue (System.Collections.Generic.KeyValuePair<System.Guid, int> pair)
            {
                return pair.Value;
            }

            internal System.Guid SelectKey (System.Collections.Generic.KeyValuePair<System.Guid, int> pair)
            {
                return pair.Key;
            }

            /// <summary>
            /// Returns the same Value as SelectValue.
            /// </summary>
            internal int SelectCount (System.Collections.Generic.KeyValuePair<System.Guid, int> pair)
            {
                return pair.Value;
            }
        }

        private sealed partial class CaseWorker
        {
            public CaseWorker ()
            {
            }

            internal void ProcessCaseItems (ContextHolder.EntityItem item)
            {
                try {
                    // For any other entity type the direct cast throws InvalidCastException, and
                    // the catch at the end turns that into a queued error.
                    var caseItem = (IXRARIX.Entities.SCHET_SLUCH)item;
                    foreach (var group in dig.Values) {
                        dd5bc5327b834ffb9ead30479d7025ed.ThrowIfCancellationRequested ();
                        // The set is built fresh for each group, and tuples compare by their
                        // parts, so a (code, details) pair reported twice in a group counts once
                        // toward the dih threshold.
                        var errors = new System.Collections.Generic.HashSet<System.Tuple<string, string>> ();
                        foreach (var entry in group.c784f4740cb840739ae2a30260383bd7) {
                            var timer = new DurationUpdater ();
                            dd5bc5327b834ffb9ead30479d7025ed.ThrowIfCancellationRequested ();
                            // The start value in timer.dio is read after the check and is also
                            // captured by ComputeDuration, so each entry needs its own
                            // DurationUpdater.
                            timer.dio = DenialServices.d62b7c90fbe64a87801eb1707bfdfb2e.kyw ();
                            var processes = new System.Collections.Generic.List<RaldaVia.Common.Process> ();
                            string details;
                            // errors and processes are handed in, so after this call they may hold
                            // more than this loop adds; details is used only when the resolver
                            // fired.
                            bool triggered = DenialServices.axe.ktu (entry.c464fc03a32b40f1b96fe3e2c41b3789, caseItem, out details, errors, processes);
                            DenialServices.axn.kwe (timer.dio);
                            // For a new criterion key, AddOrUpdate stores this run's measure.
                            // Otherwise timer.ComputeDuration folds it into the stored TimeSpan,
                            // which keeps a running figure per criterion across cases.
                            ef292834ce5a4275ae2cc3f5f8b00a7b.AddOrUpdate (DenialServices.yr.gai (DenialServices.axq.kwp (entry.did)), DenialServices.ec25f91e776949f191bb28e34c703e06.f860eb0abed54394929af2bb93702bfe (timer.dio), new System.Func<System.Guid, System.TimeSpan, System.TimeSpan> (timer.ComputeDuration));
                            if (triggered) {
                                // A fired resolver adds a pair made of a code derived from the
                                // resolver and the details text.
                                errors.Add (new System.Tuple<string, string> (DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383 (DenialServices.ayh.kze (DenialServices.f2305fdf184b49078b461a9ab07fca4f.afc55d4e25844399b393de4cfad7257a (DenialServices.ayg.kyz ((IXRARIX.Server.Expertise.LexemResolver)entry.c464fc03a32b40f1b96fe3e2c41b3789)))), details));
                            }
                            if (processes.Count > 0) {
                                foreach (var process in processes) {
                                    dd5bc5327b834ffb9ead30479d7025ed.ThrowIfCancellationRequested ();
                                    // Processes are queued, not run here; a cancellation during
                                    // this loop stops the queuing partway.
                                    b78027929cda47658f14fccd429109f1.Enqueue (process);
                                }
                            }
                        }
                        if (errors.Count > 0) {
                            // With dih false, any error is recorded. With dih true, the set must
                            // hold at least as many entries as the group has resolvers: a group of
                            // 3 resolvers with 2 distinct errors records nothing, while 3 errors
                            // record all of them.
                            if (!dih || errors.Count >= group.c784f4740cb840739ae2a30260383bd7.Count) {
                                IXRARIX.Entities.MEDICAL_EXPERTISE_ITEM expertiseItem;
                                // Expertise items are shared through dii by a Guid taken from the
                                // case, so later groups and cases with that key reuse the stored
                                // item.
                                if (!dii.TryGetValue ((System.Guid)DenialServices.f067f72a659f41fd93b06141d5a23910.ef2d073c5e9a4fc0a9a503468892afac (DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb (caseItem)), out expertiseItem)) {
                                    expertiseItem = (IXRARIX.Entities.MEDICAL_EXPERTISE_ITEM)DenialServices.aby.gvw ("IES.MEDICAL_EXPERTISE_ITEM", true);
                                    // The new item is linked to an entry from dij when dij is set,
                                    // otherwise to one from dik; if neither is set, it gets
                                    // neither link.
                                    if (dij != null) {
                                        DenialServices.b0a1d33a489544729493bc3703515781.mgp (expertiseItem, (IXRARIX.Entities.MEDICAL_EXPERTISE_SCHET)DenialServices.aky.c27d315c2d5e466fbc584f0411659206 (dij[DenialServices.yr.gai (DenialServices.aav.fd36702ae7f048a8a3c150c865386f34 (DenialServices.ecd223d40fd94e8996495d0581432041.grl (DenialServices.abm.gsv (caseItem))))]));
                                    } else if (dik != null) {
                                        DenialServices.bii.cf35f69726434d72a9b90e0e567ed0fd (expertiseItem, (IXRARIX.Entities.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED)DenialServices.aky.c27d315c2d5e466fbc584f0411659206 (dik[DenialServices.yr.gai (DenialServices.fac55fbf0c6d470fa59440ac1407344f.kgw (DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb (caseItem)))]));
                                    }
                                    DenialServices.e71380ab69e6476fb53b0730b0ca487a.jwm (expertiseItem, (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)DenialServices.aky.c27d315c2d5e466fbc584f0411659206 (DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb (caseItem)));
                                    b78027929cda47658f14fccd429109f1.Enqueue (DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh (expertiseItem));
                                    dii.TryAdd ((System.Guid)DenialServices.f067f72a659f41fd93b06141d5a23910.ef2d073c5e9a4fc0a9a503468892afac (DenialServices.be1551412d6e4d70919c1f07e9234de2.mgh (expertiseItem)), expertiseItem);
                                }
                                foreach (var error in errors) {
                                    dd5bc5327b834ffb9ead30479d7025ed.ThrowIfCancellationRequested ();
                                    // Tuple.ToString writes its parts in parentheses, so the key
                                    // looks like "guid;(code, details)".
                                    var key = DenialServices.ace06a7f6fbd40f1ba03c377451a54b7.fht ("{0};{1}", DenialServices.f067f72a659f41fd93b06141d5a23910.ef2d073c5e9a4fc0a9a503468892afac (DenialServices.be1551412d6e4d70919c1f07e9234de2.mgh (expertiseItem)), error);
                                    // Add returns false for a key already seen, so one error is
                                    // written once per expertise item even when several groups or
                                    // cases report it.
                                    if (dil.Add (key)) {
                                        var expertiseError = (IXRARIX.Entities.MEDICAL_EXPERTISE_ERROR)DenialServices.aby.gvw ("IES.MEDICAL_EXPERTISE_ERROR", true);
                                        DenialServices.bhz.d8d2104c19cf4db4a47bf7d1d71b7c39 (expertiseError, expertiseItem);
                                        DenialServices.asd.kbs (expertiseError, (IXRARIX.Entities.SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206 (caseItem));
                                        // An unknown code throws here. The catch takes it, and the
                                        // remaining errors and groups for this case are skipped,
                                        // although this error entity is already linked to the item
                                        // and the case.
                                        if (!dy.a3d67ac5bca64582967219c19dc1fd5f.b8a0166bc28345e9b502dce53173d31d.fb985defcfbb4486b59c1646e492ec5d (error.Item1)) {
                                            throw new Exception ("Критерия вернула неизвестный код ошибки.");
                                        }
                                        DenialServices.fd666e837a5d456db556230b83273651.iaa (DenialServices.bia.ef934bad8d754f33b139bf14b759de7f (expertiseError), true);
                                        b78027929cda47658f14fccd429109f1.Enqueue (DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh (expertiseError));
                                        // The linked EXPERTISE_ERROR is looked up by the code in
                                        // Item1 together with a date from
                                        // rx.f0bac6d6e3fe4b6ab92386a0c688d8ec.
                                        DenialServices.cd565e54a9f44b36a42f917dd3d72d68.mgv (expertiseError, (IXRARIX.Entities.EXPERTISE_ERROR)DenialServices.aky.c27d315c2d5e466fbc584f0411659206 (DenialServices.ayl.kzo (dy.a3d67ac5bca64582967219c19dc1fd5f.b8a0166bc28345e9b502dce53173d31d, error.Item1, new System.Nullable<System.DateTime> (DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec ()))));
                                    }
                                }
                            }
                        }
                    }
                    // Reached only when every group finished without an exception; a failed case
                    // skips this call.
                    DenialServices.d05f0cd1d88d4db48a49a2e702a52bc8.kzt (dim);
                } catch (System.Exception ex) {
                    // Exceptions are not rethrown, including OperationCanceledException from the
                    // cancellation checks; each one is converted and queued.
                    a65c78e18e4445a69a6d8eb55bc4a3b3.Enqueue (DenialServices.ro.esr (ex));
                }
            }
        }

        private sealed partial class DurationUpdater
        {
            public DurationUpdater ()
            {
            }

            internal System.TimeSpan ComputeDuration (System.Guid key, System.TimeSpan elapsed)
            {
                // Combines the stored TimeSpan with the figure derived from dio. Assigning to
                // elapsed only changes the parameter, so AddOrUpdate stores the returned value.
                return elapsed = DenialServices.agl.b42ada14f6154f23947c31ebd28cc167 (elapsed, DenialServices.ec25f91e776949f191bb28e34c703e06.f860eb0abed54394929af2bb93702bfe (dio));
            }
        }
    }
}
