/*
 * Records entity changes into history tables as one stage handler of a process pipeline. On
 * Prepare, PrepareHistoryCommand looks at the operation name (KERNEL_INSERT, KERNEL_UPDATE or
 * KERNEL_DELETE). It has BuildHistoryInsertCommand produce an INSERT ... SELECT that copies the
 * matching source row into the history tables, and passes the command and a change type to yq.gcn
 * under the keys "PreExecuteCommand" and "ExecuteCommand". On BeforeExecute and AfterExecute,
 * HandleStage reads both keys back through jbf and calls WriteHistoryRecord, which binds parameter
 * values, reuses or creates the changeset whose id is kept on the root process, and runs the
 * command on the current transaction. Nothing happens while the root process gives a non-null
 * "DisableHistoryWriting" value.
 */
using System;
using System.IO.Compression;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.Server;

namespace ChangesetHistory
{
    /// <summary>
    /// Holds no fields: all state carried between stages lives on the process and its root process
    /// under string keys.
    /// </summary>
    public class ChangesetHistoryWriter : ExportStepBase
    {
        /// <summary>
        /// Binds values into a command built by BuildHistoryInsertCommand and executes it for one
        /// change. The same command object can run on more than one stage, so each call sets the
        /// values of the parameters it finds by name instead of adding new ones. The "type"
        /// parameter, when present, keeps the value given at build time.
        /// </summary>
        private void WriteHistoryRecord(System.Data.IDbCommand command, RaldaVia.Common.Process process, RaldaVia.Entities.ENUMS changeType)
        {
            int changesetId;
            EntityProxy entity = (EntityProxy)ServiceLocator.amf.jas(process);
            RaldaVia.Common.Process rootProcess = ServiceLocator.amr.jcq(process);
            System.Threading.CancellationToken cancellationToken = default;
            // The same transaction is used both to save a new changeset and to run the history
            // command, so both take part in its outcome; the token passed by ref to mqw starts as
            // default.
            System.Data.IDbTransaction transaction = ServiceLocator.ac20f823e7f14b4f9787a8ec21477bbc.mqw(ref cancellationToken);
            // The changeset id is looked up on the root process rather than on process itself, so
            // every history record written under one root process shares a single changeset.
            object storedChangesetId = ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbf(ServiceLocator.amr.jcq(process), "ChangesetId");
            string parameterPrefix;
            __n584af47f0cf5d5dc2b7e60d6.ea33b9133cc34677ad79d8008a12aeb5 historyMeta;
            // First record under this root process: creates a CHANGESET entity, sets its fields
            // including the user from bbk.lgw() and the root's "HistoryContext" value, and saves
            // it through a nested "Save" process that receives the same transaction under
            // "sqlTransaction".
            if (storedChangesetId == null)
            {
                RaldaVia.Entities.CHANGESET changeset = (RaldaVia.Entities.CHANGESET)(object)ServiceLocator.bwr.nwc(62, true);
                ServiceLocator.yx.ger(ServiceLocator.cdq.cc3a85682a574a4e951fa5963596a87a(changeset), ServiceLocator.sf.eaa9e6099ecf4108a7afb932e628cab9());
                ServiceLocator.cdr.bfeb6a2ea1a24ebeafb093ed91db39a6(changeset, (RaldaVia.Entities.BASE_USERS)(object)ServiceLocator.bbl.e0bdc2bf27f84d6d871baa08531567ea(ServiceLocator.bbk.lgw()));
                ServiceLocator.yu.geh(ServiceLocator.cds.otp(changeset), (string)ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbe(rootProcess, "HistoryContext"));
                RaldaVia.Common.Process saveProcess = new RaldaVia.Common.Process("Save", (object)changeset, true);
                ServiceLocator.yq.gcn(saveProcess, "sqlTransaction", transaction);
                ServiceLocator.adj.hcw(saveProcess);
                // The id read after the save is stored on the root process as a boxed int, which
                // is what the cast in the else branch unboxes on every later call.
                changesetId = ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.cdt.otr(changeset));
                ServiceLocator.yq.gcn(rootProcess, "ChangesetId", (object)changesetId);
            }
            else
            {
                changesetId = (int)storedChangesetId;
            }
            // The names joined to this prefix through sx.fdo are the ones
            // BuildHistoryInsertCommand gave the parameters when it created them.
            parameterPrefix = ServiceLocator.cdu.otv(ServiceLocator.aqo.jvp());
            ServiceLocator.cdw.f5f4dab1fbd44a31bd0485f419f1483b((System.Data.IDbDataParameter)ServiceLocator.cdv.oty(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), ServiceLocator.sx.fdo(parameterPrefix, "ChangeType")), (object)ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.bwa.nuu(changeType)));
            ServiceLocator.cdw.f5f4dab1fbd44a31bd0485f419f1483b((System.Data.IDbDataParameter)ServiceLocator.cdv.oty(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), ServiceLocator.sx.fdo(parameterPrefix, "Changeset")), (object)changesetId);
            // ID receives the entity's key value; in the command text it is the WHERE condition
            // that picks the source row to copy.
            ServiceLocator.cdw.f5f4dab1fbd44a31bd0485f419f1483b((System.Data.IDbDataParameter)ServiceLocator.cdv.oty(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), ServiceLocator.sx.fdo(parameterPrefix, "ID")), ServiceLocator.e9fae70946b74c77a0d28b0f547a1c9e.c52ca48b2a374841b6fc96ce2c67f9c2(entity));
            historyMeta = ServiceLocator.cdx.c3653c14f01541e296861daf6661638d(__nd05d8d8da4b7c5728e4e157d.b0f2ff322fde4e68bc9dd6c5e60adfff.__n836f41cc8f4121cdc0e180bd, ServiceLocator.acw.hbr(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity)));
            // HistoryID receives a value obtained from the history source under the "PrimaryKey"
            // key; it fills the history table's own key column, the first column of each INSERT.
            ServiceLocator.cdw.f5f4dab1fbd44a31bd0485f419f1483b((System.Data.IDbDataParameter)ServiceLocator.cdv.oty(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), ServiceLocator.sx.fdo(parameterPrefix, "HistoryID")), (object)ServiceLocator.amt.e7f72568e1f04e64b8e19ff44a69d2b2(ServiceLocator.aa46b146321c46af8062ebe51cb5c538.isv(historyMeta), "PrimaryKey"));
            // The command is bound to the connection obtained from the transaction and then to the
            // transaction itself, both before execution.
            ServiceLocator.af39fd88d73d4bc7b9ed6c040d5914d1.jvy(command, ServiceLocator.b788db42953840b4a07f30d27931d226.lgo(transaction));
            ServiceLocator.f2cf76a0b4c1494f991beba78fc99ed4.a7718b06e2694cc29ab3857a305872da(command, transaction);
            if (ServiceLocator.yf.d8f6bf15e8c14d5f85c4f997fd6d1a1e())
            {
                ServiceLocator.c78d01d633e548eab37cd73977284e37.ouc(command, null);
            }
            // The affected-row count is discarded, so a source row that no longer matches ID
            // inserts nothing and raises no error here.
            ServiceLocator.aqt.e8260033046c439ab078eef243a981f3(command, f9f1f2b877de4b5391998353696bf44c.__n7f9368bfd2ae5c237ac8fefb.NonQuery, cancellationToken, null);
        }

        /// <summary>
        /// Any kind other than Prepare, BeforeExecute and AfterExecute returns without work. Trace
        /// for an update that Prepare marked with f865a7ad30964e61a6aae728d18bed31(): BeforeExecute
        /// writes a record with that type and then replaces "ExecuteCommand" with oul(), so
        /// AfterExecute writes a second record with oul(). A delete (ouk()) is written only during
        /// BeforeExecute; an insert (oum()) and a plain update (oul()) only during AfterExecute.
        /// </summary>
        public override void HandleStage(ProcessEventKind kind, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // Checked on the process returned by amr.jcq, so one value there turns history off for
            // every process under it.
            if (ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbe(ServiceLocator.amr.jcq(process), "DisableHistoryWriting") == null)
            {
                System.Data.IDbCommand command;
                RaldaVia.Entities.ENUMS changeType;
                switch (kind)
                {
                    default:
                        return;
                    case ProcessEventKind.Prepare:
                        PrepareHistoryCommand(process);
                        return;
                    case ProcessEventKind.BeforeExecute:
                        // Null when Prepare stored no command: no history meta, no operation name,
                        // an operation other than the three kernel ones, or an update with no
                        // qualifying change.
                        command = (System.Data.IDbCommand)ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbf(process, "PreExecuteCommand");
                        if (command == null)
                        {
                            return;
                        }
                        // For updates and deletes, queries the history source for rows whose key
                        // path matches the entity's key value, the same value later bound to ID.
                        if (ServiceLocator.ab5f32b59399442cbdc09798747305d2.eys(ServiceLocator.amk.dd53b50774624ba18f701d9050b10ea4(process), "KERNEL_UPDATE") || ServiceLocator.ab5f32b59399442cbdc09798747305d2.eys(ServiceLocator.amk.dd53b50774624ba18f701d9050b10ea4(process), "KERNEL_DELETE"))
                        {
                            EntityProxy entity = (EntityProxy)ServiceLocator.amf.jas(process);
                            __n584af47f0cf5d5dc2b7e60d6.ea33b9133cc34677ad79d8008a12aeb5 historyMeta = ServiceLocator.cdx.c3653c14f01541e296861daf6661638d(__nd05d8d8da4b7c5728e4e157d.b0f2ff322fde4e68bc9dd6c5e60adfff.__n836f41cc8f4121cdc0e180bd, ServiceLocator.acw.hbr(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity)));
                            __n27a21b7fcabede9931ca9cb4.__n10b4e6a86519b5b0f7c0b88a historyQuery = new __n27a21b7fcabede9931ca9cb4.__n10b4e6a86519b5b0f7c0b88a(){__n4a911c481d38894f2c0e8f8d = new e14e0299db1041489a4515b0d9b5f271.__nac75517739b5adac73703e79(ServiceLocator.f38d4d21c0fc4c18a17074955a8e9416.faaa6c6457e34e6f852a6b4c40bf8df3(ServiceLocator.aog.jlw(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity))))};
                            ((__n77c59d96e7fb26c00ebc7ef6.ead86ecebe544cb6a1a6b7db48f1bce6)historyQuery).__n7220d73090e8ce71dcda261a = 1;
                            ServiceLocator.aao.gqy(historyQuery, ServiceLocator.aa46b146321c46af8062ebe51cb5c538.isv(historyMeta));
                            ((__n77c59d96e7fb26c00ebc7ef6.ead86ecebe544cb6a1a6b7db48f1bce6)historyQuery).ea4b2caf22714b899885befa48f99409 = new __n4e48708273aa3058c54ab441.__n07a4c528b633fdc7e5894d8c((PathSegment)new e14e0299db1041489a4515b0d9b5f271.__nac75517739b5adac73703e79(ServiceLocator.f38d4d21c0fc4c18a17074955a8e9416.faaa6c6457e34e6f852a6b4c40bf8df3(ServiceLocator.aog.jlw(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity)))), (PathSegment)new ce311966053a4afa9d6e85396329a478.c7e7c196edd5439a90b206eb485853dc(ServiceLocator.e9fae70946b74c77a0d28b0f547a1c9e.c52ca48b2a374841b6fc96ce2c67f9c2(entity)));
                            // When no such row exists, a record with change type
                            // a4f289458bd54657a550c43cf66945d5() is written first, during
                            // BeforeExecute, so the entity's history gets an initial entry before
                            // the main change record.
                            if (((System.Collections.Generic.List<object[]>)ServiceLocator.bde719dd5cd94a8b8ba345a6ab00da98.gfo(historyQuery)).Count == 0)
                            {
                                WriteHistoryRecord(command, process, ServiceLocator.a8516226680b48219a093b22e8b3cf37.a4f289458bd54657a550c43cf66945d5());
                            }
                        }
                        // Every branch of PrepareHistoryCommand that stores a command also stores
                        // a change type, so this read has a value whenever command is non-null.
                        changeType = (RaldaVia.Entities.ENUMS)ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbf(process, "ExecuteCommand");
                        // Only ouk() and f865a7ad30964e61a6aae728d18bed31() are written at this
                        // stage; every other type is left for AfterExecute.
                        if (!ServiceLocator.ana.jef(changeType, ServiceLocator.a8516226680b48219a093b22e8b3cf37.f865a7ad30964e61a6aae728d18bed31()) && !ServiceLocator.ana.jef(changeType, ServiceLocator.a8516226680b48219a093b22e8b3cf37.ouk()))
                        {
                            return;
                        }
                        WriteHistoryRecord(command, process, changeType);
                        if (!ServiceLocator.ana.jef(changeType, ServiceLocator.a8516226680b48219a093b22e8b3cf37.f865a7ad30964e61a6aae728d18bed31()))
                        {
                            return;
                        }
                        // Swapping the stored type makes AfterExecute write a second record, with
                        // oul(), using the same command.
                        ServiceLocator.yq.gcn(process, "ExecuteCommand", ServiceLocator.a8516226680b48219a093b22e8b3cf37.oul());
                        return;
                    case ProcessEventKind.AfterExecute:
                        break;
                }
                // AfterExecute reaches here through the break and writes only for oum() and oul(),
                // which includes updates rewritten from f865a7ad30964e61a6aae728d18bed31() during
                // BeforeExecute.
                command = (System.Data.IDbCommand)ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbf(process, "PreExecuteCommand");
                if (command != null)
                {
                    changeType = (RaldaVia.Entities.ENUMS)ServiceLocator.af56ce347c1a4af49211e06427b21e43.jbf(process, "ExecuteCommand");
                    if (ServiceLocator.ana.jef(changeType, ServiceLocator.a8516226680b48219a093b22e8b3cf37.oum()) || ServiceLocator.ana.jef(changeType, ServiceLocator.a8516226680b48219a093b22e8b3cf37.oul()))
                    {
                        WriteHistoryRecord(command, process, changeType);
                    }
                }
            }
        }

        /// <summary>
        /// Decides per operation whether a history command is needed and which change type it
        /// starts with, then stores both on the process for HandleStage. Without a history meta for
        /// the entity's type, nothing is stored and later stages do nothing.
        /// </summary>
        private void PrepareHistoryCommand(RaldaVia.Common.Process process)
        {
            EntityProxy entity = (EntityProxy)ServiceLocator.amf.jas(process);
            __n584af47f0cf5d5dc2b7e60d6.ea33b9133cc34677ad79d8008a12aeb5 historyMeta = ServiceLocator.cdx.c3653c14f01541e296861daf6661638d(__nd05d8d8da4b7c5728e4e157d.b0f2ff322fde4e68bc9dd6c5e60adfff.__n836f41cc8f4121cdc0e180bd, ServiceLocator.acw.hbr(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity)));
            if ((object)historyMeta != null)
            {
                System.Data.IDbCommand command = null;
                string operation = ServiceLocator.amk.dd53b50774624ba18f701d9050b10ea4(process);
                // A null operation name leaves command null, so nothing is stored.
                if (operation != null)
                {
                    if (!ServiceLocator.ab5f32b59399442cbdc09798747305d2.eys(operation, "KERNEL_DELETE"))
                    {
                        if (ServiceLocator.ab5f32b59399442cbdc09798747305d2.eys(operation, "KERNEL_INSERT"))
                        {
                            // Inserts always get a command, and oum() makes HandleStage run it
                            // only during AfterExecute.
                            command = BuildHistoryInsertCommand(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity), historyMeta);
                            ServiceLocator.yq.gcn(process, "ExecuteCommand", ServiceLocator.a8516226680b48219a093b22e8b3cf37.oum());
                        }
                        else if (ServiceLocator.ab5f32b59399442cbdc09798747305d2.eys(operation, "KERNEL_UPDATE"))
                        {
                            // The type is stored before the scan; if no change qualifies, no
                            // command is stored, and HandleStage then returns before reading this
                            // value.
                            ServiceLocator.yq.gcn(process, "ExecuteCommand", ServiceLocator.a8516226680b48219a093b22e8b3cf37.oul());
                            System.Collections.Generic.IEnumerator<__n426a535bdb33a26f6222f50b.d72805a55bb9429385ebfb3d5a807e93> changes = ((System.Collections.Generic.IEnumerable<__n426a535bdb33a26f6222f50b.d72805a55bb9429385ebfb3d5a807e93>)ServiceLocator.aa1d5e962ef746e2bbc197bc8bcca2f1.gux(entity)).GetEnumerator();
                            try
                            {
                                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(changes))
                                {
                                    __n426a535bdb33a26f6222f50b.d72805a55bb9429385ebfb3d5a807e93 change = changes.Current;
                                    __nc828b28a99471b0e2c9b62bc.cfa906bc7e0642148af8492877d28d66 field = ServiceLocator.buy.nqs(change);
                                    // A change qualifies only when all four checks pass, the last
                                    // asking cea about the field's name against the history meta
                                    // of the entity's type.
                                    if (ServiceLocator.ee4d6ace3938480bbf37f75062bba37b.bdab4dde186f459887ef97f4664a3331(field) && ServiceLocator.cdz.our(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(field)) && ServiceLocator.abg.f35690e7508b4b4d986fc5f37f0c49e9(change) && ServiceLocator.cea.fe85b1c3e1254690bd8c517f394a3ea5(__nd05d8d8da4b7c5728e4e157d.b0f2ff322fde4e68bc9dd6c5e60adfff.__n836f41cc8f4121cdc0e180bd, ServiceLocator.acw.hbr(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity)), ServiceLocator.f38d4d21c0fc4c18a17074955a8e9416.faaa6c6457e34e6f852a6b4c40bf8df3(field)))
                                    {
                                        // The command is built once, on the first qualifying
                                        // change, and reused for the rest of the scan.
                                        if (command == null)
                                        {
                                            command = BuildHistoryInsertCommand(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity), historyMeta);
                                        }
                                        // When the field also passes jow, akk.iqt is false for the
                                        // entity, and the type obtained from the field through nms
                                        // has its own history meta, the change type becomes
                                        // f865a7ad30964e61a6aae728d18bed31(). The scan stops
                                        // there, because a later change could only set that same
                                        // value again.
                                        if (ServiceLocator.ee4d6ace3938480bbf37f75062bba37b.jow(field) && !ServiceLocator.akk.iqt(entity) && (object)ServiceLocator.cdx.c3653c14f01541e296861daf6661638d(__nd05d8d8da4b7c5728e4e157d.b0f2ff322fde4e68bc9dd6c5e60adfff.__n836f41cc8f4121cdc0e180bd, ServiceLocator.acw.hbr(ServiceLocator.b638223d74f64661a4412f6314e07154.nms((__n896642e4b2476bafcf503387.a8f4a6ce7a044bc8886b58b3036e4d7b)(object)field))) != null)
                                        {
                                            ServiceLocator.yq.gcn(process, "ExecuteCommand", ServiceLocator.a8516226680b48219a093b22e8b3cf37.f865a7ad30964e61a6aae728d18bed31());
                                            break;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // se.eyz runs on the enumerator in finally, so it is reached even
                                // when one of the checks throws.
                                if (changes != null)
                                {
                                    ServiceLocator.se.eyz(changes);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Deletes always get a command, and ouk() makes HandleStage run it during
                        // BeforeExecute.
                        command = BuildHistoryInsertCommand(ServiceLocator.f2965654b72e4ec084ff65ebd6c72f12.iss(entity), historyMeta);
                        ServiceLocator.yq.gcn(process, "ExecuteCommand", ServiceLocator.a8516226680b48219a093b22e8b3cf37.ouk());
                    }
                }
                if (command != null)
                {
                    ServiceLocator.yq.gcn(process, "PreExecuteCommand", command);
                }
            }
        }

        /// <summary>
        /// Builds one command whose text holds an INSERT ... SELECT for each history table, copying
        /// matching columns from the source table at the same index. Parameters are created with
        /// null values, and WriteHistoryRecord supplies them before each run. sourceMeta must have
        /// a table at every index that historyMeta has.
        /// </summary>
        private System.Data.IDbCommand BuildHistoryInsertCommand(__n584af47f0cf5d5dc2b7e60d6.ea33b9133cc34677ad79d8008a12aeb5 sourceMeta, __n584af47f0cf5d5dc2b7e60d6.ea33b9133cc34677ad79d8008a12aeb5 historyMeta)
        {
            System.Data.IDbCommand command = ServiceLocator.d394c99795ad4914b7ea7e99d74b1ead.cb9fbefc568d42f4982046097abaabc4(ServiceLocator.aqo.jvp());
            System.Data.IDbDataParameter changesetParameter = ServiceLocator.b655d36f93e741ad82aaecad5b5e2e27.jwj(ServiceLocator.aqo.jvp(), "Changeset", null);
            // Changeset, ChangeType and HistoryID are typed Int32, while ID takes the DbType
            // derived from the source key field, so it follows the entity's key type.
            ServiceLocator.biw.f3523cad502b4f7cbb213d63dc261233(changesetParameter, System.Data.DbType.Int32);
            ServiceLocator.e45618163d8c4f4f97f6608467b4de29.jwl(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), changesetParameter);
            System.Data.IDbDataParameter changeTypeParameter = ServiceLocator.b655d36f93e741ad82aaecad5b5e2e27.jwj(ServiceLocator.aqo.jvp(), "ChangeType", null);
            ServiceLocator.biw.f3523cad502b4f7cbb213d63dc261233(changeTypeParameter, System.Data.DbType.Int32);
            ServiceLocator.e45618163d8c4f4f97f6608467b4de29.jwl(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), changeTypeParameter);
            System.Data.IDbDataParameter historyIdParameter = ServiceLocator.b655d36f93e741ad82aaecad5b5e2e27.jwj(ServiceLocator.aqo.jvp(), "HistoryID", null);
            ServiceLocator.biw.f3523cad502b4f7cbb213d63dc261233(historyIdParameter, System.Data.DbType.Int32);
            ServiceLocator.e45618163d8c4f4f97f6608467b4de29.jwl(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), historyIdParameter);
            System.Data.IDbDataParameter idParameter = ServiceLocator.b655d36f93e741ad82aaecad5b5e2e27.jwj(ServiceLocator.aqo.jvp(), "ID", null);
            ServiceLocator.biw.f3523cad502b4f7cbb213d63dc261233(idParameter, ServiceLocator.decc3cc622684940ab3f1892497e5bc2.f39e15f3fe55496fbb8e7970b61b98dd(ServiceLocator.aog.jlw(sourceMeta)));
            ServiceLocator.e45618163d8c4f4f97f6608467b4de29.jwl(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), idParameter);
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // Example with one history table H, key column HK, and history fields A and B, where
            // only A has a qualifying source field. The text becomes INSERT INTO H (HK, Changeset,
            // ChangeType, A) SELECT <HistoryID>, <Changeset>, <ChangeType>, A FROM S WHERE SK =
            // <ID>, followed by the terminator, with names as formatted by mqo and cec.oux.
            for (int tableIndex = 0; tableIndex < ServiceLocator.ceb.ouv(ServiceLocator.bmt.mqf(historyMeta)).Length; tableIndex++)
            {
                ServiceLocator.ux.fmr(sql, "INSERT INTO ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, ServiceLocator.bmv.mqj(ServiceLocator.ceb.ouv(ServiceLocator.bmt.mqf(historyMeta))[tableIndex])), " (");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(ServiceLocator.aog.jlw(historyMeta)))), ", ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(ServiceLocator.db5df6da3c1e4e089b9ee43a953ae771.hej(ServiceLocator.bc7c67ffd5804a5a89049267de5a1250.heg(historyMeta), "Changeset")))), ", ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(ServiceLocator.db5df6da3c1e4e089b9ee43a953ae771.hej(ServiceLocator.bc7c67ffd5804a5a89049267de5a1250.heg(historyMeta), "ChangeType")))), ", ");
                // The SELECT list is built in a separate buffer in the same order as the column
                // list, so each value lands in its column: HistoryID, Changeset, ChangeType, then
                // the matched fields.
                System.Text.StringBuilder selectPart = new System.Text.StringBuilder(" SELECT ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(selectPart, ServiceLocator.cec.oux(historyIdParameter)), ", ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(selectPart, ServiceLocator.cec.oux(changesetParameter)), ", ");
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(selectPart, ServiceLocator.cec.oux(changeTypeParameter)), ", ");
                System.Collections.Generic.IEnumerator<__nc828b28a99471b0e2c9b62bc.cfa906bc7e0642148af8492877d28d66> historyFields = ServiceLocator.ape.jok(ServiceLocator.bc7c67ffd5804a5a89049267de5a1250.heg(historyMeta)).GetEnumerator();
                try
                {
                    while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(historyFields))
                    {
                        __nc828b28a99471b0e2c9b62bc.cfa906bc7e0642148af8492877d28d66 historyField = historyFields.Current;
                        // Source fields are matched by the history field's name. A history field
                        // with no counterpart, or whose counterpart fails the checks, is left out
                        // of both lists together, which keeps them aligned.
                        __nc828b28a99471b0e2c9b62bc.cfa906bc7e0642148af8492877d28d66 sourceField = ServiceLocator.db5df6da3c1e4e089b9ee43a953ae771.hek(ServiceLocator.bc7c67ffd5804a5a89049267de5a1250.heg(sourceMeta), ServiceLocator.f38d4d21c0fc4c18a17074955a8e9416.faaa6c6457e34e6f852a6b4c40bf8df3(historyField));
                        if ((object)sourceField != null && !ServiceLocator.ee4d6ace3938480bbf37f75062bba37b.c79936e6607c4b0a9b878b69cc0514c6(sourceField) && ServiceLocator.ee4d6ace3938480bbf37f75062bba37b.bdab4dde186f459887ef97f4664a3331(sourceField) && ServiceLocator.cdz.our(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(sourceField)))
                        {
                            ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(historyField))), ", ");
                            ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(selectPart, ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(sourceField))), ", ");
                        }
                    }
                }
                finally
                {
                    if (historyFields != null)
                    {
                        ServiceLocator.se.eyz(historyFields);
                    }
                }
                // The "type_" column goes only into the first table's statement, when ouz is true
                // or iyu returns non-null. Unlike the other four parameters, its value,
                // hbr(historyMeta), is set here at build time.
                if (tableIndex == 0)
                {
                    if (ServiceLocator.ced.ouz(historyMeta) || (object)ServiceLocator.alv.iyu(historyMeta) != null)
                    {
                        System.Data.IDbDataParameter typeParameter = ServiceLocator.b655d36f93e741ad82aaecad5b5e2e27.jwj(ServiceLocator.aqo.jvp(), "type", (object)ServiceLocator.acw.hbr(historyMeta));
                        ServiceLocator.ux.fmr(sql, "type_, ");
                        ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(selectPart, ServiceLocator.cec.oux(typeParameter)), ", ");
                        ServiceLocator.e45618163d8c4f4f97f6608467b4de29.jwl(ServiceLocator.ee0cf564199f4d4990333b960de8f0e5.jwh(command), typeParameter);
                    }
                }
                // The column list always ends with ", " because the three fixed columns are always
                // appended, so cutting the last two characters removes a separator and never part
                // of a name.
                ServiceLocator.ux.fmr(ServiceLocator.bwx.ae3defa76d8348738d47590aafb5b76f(sql, ServiceLocator.bau.ley(sql) - 2, 2), ")");
                ServiceLocator.dff7f0130fc641ae95b650f1e31ac3cd.lbl(sql, selectPart);
                // The SELECT buffer also always ends with ", ", so the same two-character cut is
                // applied after it is appended, before FROM.
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(ServiceLocator.bwx.ae3defa76d8348738d47590aafb5b76f(sql, ServiceLocator.bau.ley(sql) - 2, 2), " FROM "), ServiceLocator.bmv.mqj(ServiceLocator.ceb.ouv(ServiceLocator.bmt.mqf(sourceMeta))[tableIndex]));
                ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(ServiceLocator.ux.fmr(sql, " WHERE "), ServiceLocator.a2aadd10ca294d05b74ae64b57749172.mqo(ServiceLocator.bmw.e2d4191caef94449a31bd963613e149a(ServiceLocator.aog.jlw(sourceMeta)))), " = "), ServiceLocator.cec.oux(idParameter));
                // Each table's statement ends with the terminator from
                // f9b5e81df98d4a2399cbb7521b751319(), so all of them can share one command text.
                ServiceLocator.ux.fmr(sql, ServiceLocator.dad45fc027194ed49ddfda24322db450.f9b5e81df98d4a2399cbb7521b751319());
            }
            ServiceLocator.bef6fd7e67984ca982df58f92ec410b1.jwf(command, ServiceLocator.rx.b9fb3c3e28fa4e688533d9ff2b6d6d1b(sql));
            return command;
        }
    }
}
