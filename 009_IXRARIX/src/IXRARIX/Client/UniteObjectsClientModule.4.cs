/*
 * Merges several selected duplicate records of one entity into a single record. A list command
 * under the administration unite folder opens insured persons with the UniteObjectsCtx context,
 * and in that context the context menu offers the unite command. ProcessBoAction sends that
 * command to ProcessUniteObjects. That method gathers the business objects of the grouped
 * processes once and reloads them. It then finds user fields whose values differ, lets the user
 * pick the record to keep, and moves child records into it with MergeChilds. Finally, one process
 * chain updates the kept record and marks every other record for deletion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using IXRARIX.Client;
using IXRARIX.Common;
using RaldaVia.Common;
using RaldaVia.Common.Meta;
using IXRARIX.Entities;
using IXRARIX.Entities.Repository;
using RaldaVia.Entities;
using RaldaVia.Entities.Common;
using RaldaVia.Entities.Meta;
using RaldaVia.Entities.Validation;
using RaldaVia.Expressions;
using RaldaVia.Common.Expression;
using RaldaVia.Common.Query;
using RaldaVia.Client;
using RaldaVia.Entities.Repository.Udpating;
using RaldaVia.Licensing;
using RaldaVia.Workflow;
using RaldaVia.Entities.Common.WorkFlow;
using RaldaVia.Entities.Common.Guids;
using GEst.UI.Common;
using RaldaVia.WinForms.Controls;
using GEst.Client.ClientModules;

namespace IXRARIX.Client
{
    internal partial class UniteObjectsClientModule: ClientModuleBase, IClientModule
    {
        /// <summary>
        /// This is true when the module registered under the IES and LocalAdminClientModule ids is
        /// loaded; the check concerns that module id, not this class.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ModuleId("IES", "LocalAdminClientModule"));
            }
        }

        public override void InitializeModule(BoActionsCollection commands, Hashtable features)
        {
            var _folderCmd = commands.GetCommand("Модуль Администратора/Администрирование/Объединение");
            var _cmd = new ListOpenCommand
            {
                CmdName = "Застрахованные",
                BoType = "IES.INSURED",
                Uid = UniteObjectsCtx,
                ShowCmd = true
            };
            _folderCmd.Add(new RaldaVia.Common.Command(_cmd));
        }

        public override List<BoAction> GetBoActionsList()
        {
            var res = base.GetBoActionsList();
            // The unite action is registered with a null type. Where the command appears is
            // limited by the context check in ProcessContextMenu.
            res.Add(new BoAction(UniteObjectsProcess, null));
            return res;
        }

        public override void ProcessBoAction(Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == UniteObjectsProcess)
            {
                ProcessUniteObjects(process, processOutput);
            }
        }

        public void ProcessContextMenu(BoActionsCollection collection, RaldaVia.Entities.Common.BusinessObject bo, string context, RequestType requestType)
        {
            if (context == UniteObjectsCtx)
            {
                collection.Add(new GEst.UI.Common.Command("Объединить", UniteObjectsProcess));
            }
        }

        private static void ProcessUniteObjects(Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // This keeps the whole merge, including its dialogs, on the client.
            process.SendOnServer = false;
            var objs = process.GetHeadProcess().GetParameterValue("Objects") as IList<RaldaVia.Entities.Common.BusinessObject>;
            // When several records are selected, the command runs as one process per record inside
            // a GROUP parent. The first call stores the collected list on the head process. Every
            // later call finds that list there and returns, so the merge runs once per group.
            if (objs != null) return;
            if (process.ParentProcess == null || process.ParentProcess.Name != "GROUP") return;
            objs = new List<RaldaVia.Entities.Common.BusinessObject>();
            process.GetHeadProcess().SetParameterValue("Objects", objs);
            // Only children of the GROUP whose object is a business object are collected.
            foreach (var pr in process.ParentProcess)
            {
                if (((Process)pr).Object is RaldaVia.Entities.Common.BusinessObject)
                {
                    objs.Add(((Process)pr).Object as RaldaVia.Entities.Common.BusinessObject);
                }
            }
            // Fewer than two records, or records of different entity types, abort the process with
            // a message.
            if (objs.Count < 2)
            {
                process.Abort("Не корректный вызов процесса объединения.");
            }
            int type = objs[0].EntityTypeCode();
            for (int i = 1; i < objs.Count; i++)
            {
                if (type != objs[i].EntityTypeCode())
                {
                    process.Abort("Попытка объединить объекты разных сущностей.");
                }
            }
            var ent = objs[0].Entity;
            // This builds a key IN (...) condition over the nominal values of all selected
            // objects, so one query reloads them together; for example, three selected records
            // give a three-item list.
            var exp = new CompositeExpression(objs.Count);
            foreach (var o in objs)
            {
                exp.Add(new EntQueryExpression(o.NomValue()));
            }

            var qe = new ConditionExpression(new NomChildData(((RaldaVia.Entities.Meta.IValueField)ent.KeyField()).NomField()), exp, ConditionOperator.In);
            var qeEngine = new RaldaVia.Entities.Common.QueryEngines.QueryWithExpressionEngine(objs[0].DataModel(), qe);

            qeEngine.SetDataSet(new DataSetDefinition(DataElement.Default));

            // Besides the default data, each visible user reference field that is not excluded
            // from uniting is requested, so that its values can be compared below.
            foreach (var fld in ent.Fields().ValueFields())
            {
                if (fld.Flags().IsUserField() && !fld.HiddenInSelection() && !fld.UniteIgnore() && fld.IsReference())
                {
                    qeEngine.DataSet().Add(new NomChildData(((RaldaVia.Entities.Meta.IValueField)fld).NomField()));
                }
            }
            var qInfo = qeEngine.GetData();
            var objsCol = new Dictionary<RaldaVia.Entities.Meta.IField, List<RaldaVia.Entities.Common.BusinessObject>>();
            // This covers every user field that is shown in selection, not excluded from uniting,
            // and either a reference or hidden from non-admins. For each such field, the distinct
            // values across records are collected together with the first record holding each
            // value. Fields with more than one distinct value become the conflicts offered to the
            // user.
            foreach (var fld in qInfo[0].Entity.Fields().ValueFields())
            {
                if (fld.Flags().IsUserField() && !fld.HiddenInSelection() && !fld.UniteIgnore())
                {
                    if (fld.HiddenFromNonAdmins() || fld.HiddenFromNonAdminsWhileUpdating() || fld.IsReference())
                    {
                        List<FieldValue> guids = new List<FieldValue>();
                        List<RaldaVia.Entities.Common.BusinessObject> _objs = new List<RaldaVia.Entities.Common.BusinessObject>();
                        guids.Add(qInfo[0].Values().GetFieldValue(((RaldaVia.Entities.Meta.IValueField)fld).NomField()));
                        _objs.Add(qInfo[0]);
                        for (int j = 1; j < qInfo.Count; j++)
                        {
                            FieldValue gd = qInfo[j].Values().GetFieldValue(((RaldaVia.Entities.Meta.IValueField)fld).NomField());
                            bool isSame = false;
                            for (int k = 0; k < guids.Count; k++)
                            {
                                // Two nulls count as equal; other values are compared with
                                // object.Equals. For values A, A, B over three records, guids
                                // becomes [A, B] and _objs holds records one and three, so the
                                // field is recorded.
                                if ((gd.IsNull() && guids[k].IsNull()) || object.Equals(gd.Value(), guids[k].Value()))
                                {
                                    isSame = true;
                                    break;
                                }
                            }
                            if (!isSame)
                            {
                                guids.Add(gd);
                                _objs.Add(qInfo[j]);
                            }
                        }
                        if (guids.Count > 1)
                        {
                            objsCol.Add(fld, _objs);
                        }
                    }
                }
            }
            RaldaVia.Entities.Common.BusinessObject mainObject = null;
            Process headProc = null;
            // With conflicts, the form shows them and returns the record to keep and possibly a
            // process to run; cancelling, or choosing no record, ends the merge with nothing
            // changed. Without conflicts, the first reloaded record is kept after a yes
            // confirmation.
            if (objsCol.Count > 0)
            {
                DuplicateUniteForm form = new DuplicateUniteForm();
                form.AddDuplicates(objsCol);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel || form.MainObject == null)
                {
                    return;
                }
                mainObject = form.MainObject;
                headProc = form.HeadProcess;

            }
            else
            {
                if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show("Выбранные объекты-дубликаты будут объединены. Продолжить?", "Объединение объектов",
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    return;
                }
                mainObject = qInfo[0];
            }
            // удалить объект, который оставить
            for (int i = qInfo.Count - 1; i >= 0; i--)
            {
                // AreEqual is used because the record returned by the form may be a separate
                // instance. Only the first match is removed, which leaves qInfo holding just the
                // records to delete.
                if (RaldaVia.Entities.Common.BusinessObject.AreEqual(qInfo[i], mainObject))
                {
                    qInfo.RemoveAt(i);
                    break;
                }
            }
            // по очереди переносим дочерние записи
            MergeChilds(mainObject, qInfo);
            // When the form supplied a head process, the update is appended to it; otherwise the
            // update itself is the root. Either way, the deletions are added after the update and
            // the whole chain runs with one Run call.
            Process p = headProc;
            if (p == null)
            {
                p = IXRARIX.Common.Utils.UpdateEntity(mainObject);
                p.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
            }
            else
            {
                var up = IXRARIX.Common.Utils.UpdateEntity(mainObject);
                up.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
                p.Add(up);
            }
            foreach (var bo in qInfo)
            {
                Process up = ProcessUtils.MarkToDelete(bo);
                up.SetDataValue("NO_CONFIRM", true);
                p.Add(up);
            }
            p.Run();
            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Объекты-дубликаты объединены. Хотите открыть форму просмотра?", "Объединение объектов",
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk))
            {
                // This reopens the list for the kept record's primary key in the unite context,
                // where the unite command is available again.
                ObjectOpener.OpenList(mainObject.PrimaryKey(), false, UniteObjectsCtx, null);
            }
        }

        /// <summary>
        /// Moves the child collection items of each duplicate into mainObject. The changes stay on
        /// the objects until the caller's update process runs.
        /// </summary>
        private static void MergeChilds(RaldaVia.Entities.Common.BusinessObject mainObject, IList<RaldaVia.Entities.Common.BusinessObject> objs)
        {
            var dataDefs = new List<NomChildData>();
            foreach (var dataDef in mainObject.Entity.Fields().ValueFields())
            {
                // Child collections are the visible value fields linked to a parent column. When
                // there are none, nothing is loaded or moved.
                if (!dataDef.HiddenInSelection() && ((RaldaVia.Entities.Meta.IValueField)dataDef).ParentColumnLink())
                {
                    dataDefs.Add(new NomChildData(((RaldaVia.Entities.Meta.IValueField)dataDef).NomField()));
                }
            }
            if (dataDefs.Count > 0)
            {
                // mainObject gets a data set of just these children and loads them. Each duplicate
                // builds its own set from that one via UpdateParents before loading its children.
                mainObject.SetDataSet(new DataSetDefinition());
                foreach (var dd in dataDefs)
                {
                    mainObject.DataSet().Add(dd);
                }
                mainObject.LoadChildrenData();
                for (int i = 0; i < objs.Count; i++)
                {
                    RaldaVia.Entities.Common.BusinessObject o = objs[i];
                    o.SetDataSet(new DataSetDefinition());
                    o.DataSet().UpdateParents(mainObject.DataSet());
                    o.LoadChildrenData();
                    foreach (var dd in dataDefs)
                    {
                        var mch = (RaldaVia.Entities.ChildCollection)mainObject.GetChildCollection(new NomChildData(dd));
                        var och = (RaldaVia.Entities.ChildCollection)o.GetChildCollection(new NomChildData(dd));
                        // Iterating backward keeps indexes valid while items are removed. Each
                        // child leaves the duplicate's collection and is added to the kept
                        // collection only if it is not already there; for example, a duplicate
                        // with three children, one of which is already in mch, adds two.
                        for (int j = och.Count - 1; j >= 0; j--)
                        {
                            var ch = och[j];
                            och.Remove(ch);
                            if (!mch.Contains(ch))
                            {
                                mch.Add(ch);
                            }
                        }
                    }
                }
            }
        }
    }
}
