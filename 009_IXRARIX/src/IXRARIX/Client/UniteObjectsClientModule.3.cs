/*
 * Merges several selected records of one entity type into a single record on the client. When the
 * merge command runs on a group of selected objects, the first handled process gathers them onto
 * the head process and checks that they share a type. It then reloads them with all attributes and
 * finds the plain or parent attributes whose values differ. Conflicts go to a dialog that picks
 * the surviving record; otherwise the user confirms, and the first loaded record survives. Child
 * items of the others move onto the survivor, which is saved while the rest are deleted under one
 * head process.
 */
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Entities;
using GEst.UI.Common;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
  internal class UniteObjectsClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
  {
    /// <summary>
    /// Context under which DefineCommands offers the merge command; it is also set as a parameter
    /// on the survivor's save process.
    /// </summary>
    const string UniteObjectsCtx = "UniteObjectsCtx";
    const string UniteObjectsProcess = "UniteObjectsProcess";

    public static bool IsLoaded { get { return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "LocalAdminClientModule")); } }

    public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
    {
      RaldaVia.Commands.Commands parentCommand = commands[@"Модуль Администратора/Администрирование/Объединение"];
      parentCommand.Add(new OpenListCommand("Застрахованные", "IES.INSURED"));
    }

    public override List<ProcessKey> GetProcessKeys()
    {
      List<ProcessKey> pks = base.GetProcessKeys();
      // The merge key is registered with a null data name rather than an entity name.
      pks.Add(new ProcessKey(UniteObjectsProcess, (string)null));
      return pks;
    }

    public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
      if (process.Name == UniteObjectsProcess)
      {
        ProcessUniteObjects(process, processOutput);
        return;
      }
    }

    public void DefineCommands(CommandCollection collection, BaseObject entity, string context, GEst.CommandsRequestType requestType)
    {
      if (context == UniteObjectsCtx)
      {
        collection.AddToAll(ProcessCommand.CreateForObject("Объединить", UniteObjectsProcess), null, null);
      }
    }

    private static void ProcessUniteObjects(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
      // Set first so that every exit below, including the early returns, keeps the process on the
      // client.
      process.SendOnServer = false;
      // The collected list lives on the head process. The first sibling process in a group builds
      // it, and later siblings find it and return, so the merge runs once per group.
      IList<BaseObject> objects = process.GetHeadProcess().GetParameterValue("Objects") as IList<BaseObject>;
      if (objects != null)
        return;

      // Only a call made inside a GROUP process has sibling objects to collect.
      if (process.ParentProcess == null || process.ParentProcess.Name != "GROUP")
        return;

      objects = new List<BaseObject>();
      process.GetHeadProcess().SetParameterValue("Objects", objects);
      foreach (RaldaVia.Common.Process p in process.ParentProcess.Processes)
      {
        BaseObject first = p.Object as BaseObject;
        if (first != null)
          objects.Add(first);
      }

      // A merge needs at least two objects; one or zero aborts the process.
      if (objects.Count < 2)
      {
        process.Abort("Не корректный вызов процесса объединения.");
        return;
      }

      // Every object must share the first one's data name, and the first mismatch aborts.
      string entityId = objects[0].DataName;

      //проверим идентичность типа выбранных объектов
      for (int i = 1; i < objects.Count; i++)
        if (entityId != objects[i].DataName)
        {
          process.Abort("Попытка объединить объекты разных сущностей.");
          return;
        }

      //Сформируем запрос для извлечения объектов для объединения
      GEst.Description.IObjectDescription entityManager = objects[0].Description;
      List<object> set = new List<object>(objects.Count);
      foreach (BaseObject entity in objects)
        set.Add(entity.PrimaryKey);

      //условия фильтрации объектов информации по коду
      GEst.Expression.ILexem qex1 = new GEst.Expression.Criterion(new GEst.Expression.StepString(entityManager.PrimaryKey.Name), new GEst.Expression.ConstOperand(set), GEst.Expression.CriterionOperator.In);

      // Reloads the selected records by primary key using an In condition over the collected keys.
      var query = new GEst.Expression.Query(entityId) { Condition = qex1 };

      // All attributes are requested up front, so the comparison below reads their values
      // without further loads.
      query.ReturnAttributes.Add(new GEst.Expression.Path(GEst.Expression.Step.All));

      // The reload order decides which record comes first, and so which one survives when no
      // attribute conflicts.
      List<BaseObject> mainObjects = query.Run().ToList();
      Dictionary<GEst.Description.IAttributeDescription, List<BaseObject>> duplicates = new Dictionary<GEst.Description.IAttributeDescription, List<BaseObject>>();
      // Calculated, child and primary key attributes are skipped. For each remaining value or
      // parent attribute, distinct values are gathered along with the first object holding each.
      // For example, values A, A, B give values [A, B] and owners [first, third], so the attribute
      // is recorded as a conflict; two nulls count as equal.
      foreach (GEst.Description.IAttributeDescription attr in mainObjects[0].Description.Attributes)
      {
        if (attr.IsCalculating || attr is GEst.Description.IChildAttributeDescription || attr.IsPrimaryKey)
                continue;

        if (attr.IsValue || attr.IsParent)
        {
            List<GEst.Common.Fields.ObjectField> values = new List<GEst.Common.Fields.ObjectField>();
            List<BaseObject> owners = new List<BaseObject>();
            values.Add(mainObjects[0].Fields[attr.Name]);
            owners.Add(mainObjects[0]);
            for (int i = 1; i < mainObjects.Count; i++)
            {
              GEst.Common.Fields.ObjectField value = mainObjects[i].Fields[attr.Name];
              bool found = false;
              for (int j = 0; j < values.Count; j++)
                if (value.IsNull && values[j].IsNull || object.Equals(value.Value, values[j].Value))
                {
                  found = true;
                  break;
                }
              if (!found)
              {
                values.Add(value);
                owners.Add(mainObjects[i]);
              }
            }
            if (values.Count > 1)
              duplicates.Add(attr, owners);
        }
      }

      BaseObject mainObject = null;
      DuplicateUniteForm dlg = null;
      RaldaVia.Common.Process headProcess = null;
      if (duplicates.Count > 0)
      {
        dlg = new DuplicateUniteForm();
        dlg.AddDuplicates(duplicates);

        // Cancelling, or closing without a chosen main object, ends the merge with nothing saved
        // or deleted.
        if (DialogResult.Cancel == dlg.ShowDialog() || dlg.MainObject == null)
          return;
        mainObject = dlg.MainObject;
        headProcess = dlg.HeadProcess;
      }
      else
      {
        if (DialogResult.Yes != MessageBox.Show("Выбранные объекты-дубликаты будут объединены. Продолжить?", "Объединение объектов", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
          return;

        mainObject = mainObjects[0];
      }
      // Removes the survivor so that only records to delete remain; the scan runs from the end and
      // stops at the first match.
      for (int i = mainObjects.Count - 1; i >= 0; i--)
        if (mainObjects[i].EqualsTo(mainObject))
        {
          mainObjects.RemoveAt(i);
          break;
        }

      //здесь обрабатываем дочерние объекты главного объкта
      MergeChilds(mainObject, mainObjects);

      // Without a head process from the dialog, the save process itself becomes the head;
      // otherwise the save is added under the dialog's process.
      if (headProcess == null)
      {
        headProcess = GEst.Processes.SaveProcess.Create(mainObject);
        headProcess.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
      }
      else
      {
        RaldaVia.Common.Process corp = GEst.Processes.SaveProcess.Create(mainObject);
        corp.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
        headProcess.Add(corp);
      }

      foreach (BaseObject obj in mainObjects)
      {
        RaldaVia.Common.Process deleteProcess = GEst.Processes.DeleteProcess.Create(obj);
        // Deletes skip their own confirmation, because the merge was already confirmed above.
        deleteProcess.SetDataValue("NO_CONFIRM", true);
        headProcess.Add(deleteProcess);
      }

      // The save and all deletes run together through this single head process.
      headProcess.Run();

      if (DialogResult.Yes == MessageBox.Show("Объекты-дубликаты объединены. Хотите открыть форму просмотра?", "Объединение объектов", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
      {
        new RaldaVia.Common.Process("COMMAND_OPEN_FORM", mainObject).Run();
      }
    }

    /// <summary>
    /// Moves every child-collection item of the given objects into the main object's matching
    /// collection. The main object is fetched with all child attributes, and each other object
    /// reuses the same fetch list before its own fetch. Lists are walked from the end because each
    /// item is removed from its source as it goes. An item the main list already contains is
    /// removed from the source but not added again. Nothing is saved here; the caller's save
    /// process persists the result.
    /// </summary>
    private static void MergeChilds(BaseObject mainObject, List<BaseObject> objs)
    {
      List<string> list = new List<string>();
      foreach (GEst.Description.IAttributeDescription attr in mainObject.Description.Attributes)
        if (attr is GEst.Description.IChildAttributeDescription)
          list.Add(attr.Name);
      if (list.Count > 0)
      {
        foreach (string attr in list)
          mainObject.FetchAttributes.Add(new GEst.Expression.Path(new GEst.Expression.StepString(attr)));
        mainObject.Fetch(false);
        for (int i = 0; i < objs.Count; i++)
        {
          BaseObject obj = objs[i];
          // Assigns the same fetch-attribute collection instance, so each other object loads
          // exactly the child attributes the main one did.
          obj.FetchAttributes = mainObject.FetchAttributes;
          obj.Fetch(false);
          foreach (string attr in list)
          {
            GEst.Common.Collections.ChildList listObjMain = (GEst.Common.Collections.ChildList)mainObject.Fields[attr];
            GEst.Common.Collections.ChildList listObjFrom = (GEst.Common.Collections.ChildList)obj.Fields[attr];
            for (int j = listObjFrom.Count - 1; j >= 0; j--)
            {
              BaseObject objFrom = listObjFrom[j];
              listObjFrom.Remove(objFrom);
              if (!listObjMain.Contains(objFrom))
                listObjMain.Add(objFrom);
            }
          }
        }
      }
    }
  }
}
