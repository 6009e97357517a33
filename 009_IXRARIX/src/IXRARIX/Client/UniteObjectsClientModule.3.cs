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

    public static bool IsLoaded { get { return ClientModulesProcessor.IsModuleLoaded(new BOKey("IES", "LocalAdminClientModule")); } }

    public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
    {
      RaldaVia.Commands.Commands parentCommand = commands.FindByPath(@"Модуль Администратора/Администрирование/Объединение");
      CreateEntityListCommand command = new CreateEntityListCommand() { Caption = "Застрахованные", EntityName = "IES.INSURED", Context = UniteObjectsCtx, IsBeginGroup = true };
      parentCommand.Add(Command.CreateCommand(command));
    }

    public override List<ProcessKey> GetProcessKeys()
    {
      List<ProcessKey> pks = base.GetProcessKeys();
      pks.Add(new ProcessKey(UniteObjectsProcess, null));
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
        collection.AddCommand(Command.CreateCommand(new CommandClick("Объединить", UniteObjectsProcess)), null, null);
      }
    }

    private static void ProcessUniteObjects(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
      process.SendOnServer = false;
      // The merge runs once per head process: the first group member to get here stores the
      // collected list under "Objects", and later calls see it and return at once.
      IList<IEntity> objects = process.GetHeadProcess().GetParameterValue("Objects") as IList<IEntity>;
      if (objects != null)
        return;

      // Merging is only reached through a "GROUP" parent, whose child processes each carry one
      // selected object.
      if (process.ParentProcess == null || process.ParentProcess.Name != "GROUP")
        return;

      objects = new List<IEntity>();
      process.GetHeadProcess().SetParameterValue("Objects", objects);
      foreach (RaldaVia.Common.Process p in process.ParentProcess)
      {
        IEntity first = p.Object as IEntity;
        if (first != null)
          objects.Add(first);
      }

      // Fewer than two collected objects leaves nothing to merge, for example a single selection
      // or children whose Object is not an entity.
      if (objects.Count < 2)
      {
        process.Abort("Не корректный вызов процесса объединения.");
        return;
      }

      int entityId = objects[0].GetEntityId();

      //проверим идентичность типа выбранных объектов
      for (int i = 1; i < objects.Count; i++)
        if (entityId != objects[i].GetEntityId())
        {
          process.Abort("Попытка объединить объекты разных сущностей.");
          return;
        }

      //Сформируем запрос для извлечения объектов для объединения
      IEntityManager entityManager = objects[0].EntityManager;
      // The key set holds one internal id per selected object, and the In filter below fetches
      // exactly those records back from the session.
      QueryEntityFilterParameterSet set = new QueryEntityFilterParameterSet(objects.Count);
      foreach (IEntity entity in objects)
        set.Add(new QueryPropertyConst(entity.GetInternalId()));

      //условия фильтрации объектов информации по коду
      IQueryCondition qex1 = new QueryEntityFilter(new AttributePath(((EntityLinkAttribute)entityManager.GetKeyAttribute()).GetName()), set, QueryOperator.In);

      var query = new EntityObjectSet(objects[0].GetSession(), qex1);

      // Documents and readable single compositions are expanded up front, so the comparison below
      // reads their values without further loads.
      query.SetExpand(new EntityListExpand(EntityPath.DOCUMENTS));
      foreach (EntityAttribute attr in entityManager.GetMetadata().GetAttributes())
        if (attr.GetAccess().IsReadable() && !attr.IsCollection() && !attr.IsReferenceLink() && attr.IsComposition())
          query.GetExpand().Add(new AttributePath(((EntityLinkAttribute)attr).GetName()));

      EntityObjectList mainObjects = query.ExecuteObjects();
      Dictionary<EntityAttribute, List<IEntity>> duplicates = new Dictionary<EntityAttribute, List<IEntity>>();
      // For each readable scalar, association or composition attribute, values collects the
      // distinct values and owners the first object holding each. Two empty values count as equal,
      // so only attributes with two or more distinct values go to the dialog.
      foreach (EntityAttribute attr in mainObjects[0].EntityManager.GetMetadata().GetAttributes())
      {
        if (!attr.GetAccess().IsReadable() || attr.IsCollection() || attr.IsReferenceLink())
                continue;

        if (attr.IsValueType() || attr.IsAssociation() || attr.IsComposition())
        {
            List<AttributeValue> values = new List<AttributeValue>();
            List<IEntity> owners = new List<IEntity>();
            values.Add(mainObjects[0].GetData().GetAttributeValue(((EntityLinkAttribute)attr).GetName()));
            owners.Add(mainObjects[0]);
            for (int i = 1; i < mainObjects.Count; i++)
            {
              AttributeValue value = mainObjects[i].GetData().GetAttributeValue(((EntityLinkAttribute)attr).GetName());
              bool found = false;
              for (int j = 0; j < values.Count; j++)
                if (value.IsEmpty() && values[j].IsEmpty() || object.Equals(value.GetValue(), values[j].GetValue()))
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

      IEntity mainObject = null;
      DuplicateUniteForm dlg = null;
      RaldaVia.Common.Process headProcess = null;
      // With conflicts, the dialog picks the main object and can return a head process that
      // already carries the chosen values; without conflicts, the first fetched object becomes the
      // main one after a yes/no confirmation.
      if (duplicates.Count > 0)
      {
        dlg = new DuplicateUniteForm();
        dlg.AddDuplicates(duplicates);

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
      // The main object is taken out of the list so that everything left is a duplicate to be
      // drained and deleted.
      for (int i = mainObjects.Count - 1; i >= 0; i--)
        if (EntityObject.EntityEquals(mainObjects[i], mainObject))
        {
          mainObjects.RemoveAt(i);
          break;
        }

      //здесь обрабатываем дочерние объекты главного объкта
      MergeChilds(mainObject, mainObjects);

      if (headProcess == null)
      {
        // The save of the main object goes first in the head process and the deletes after it, so
        // moved children are stored before their former owners are removed.
        headProcess = EntityProcesses.CreateSaveProcess(mainObject);
        headProcess.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
      }
      else
      {
        RaldaVia.Common.Process corp = EntityProcesses.CreateSaveProcess(mainObject);
        corp.SetParameterValue(UniteObjectsCtx, UniteObjectsCtx);
        headProcess.Add(corp);
      }

      foreach (IEntity obj in mainObjects)
      {
        RaldaVia.Common.Process deleteProcess = RaldaVia.Entities.EntityDataBinding.CreateDeleteProcess(obj);
        // NO_CONFIRM turns off the per-object confirmation, since the user already confirmed the
        // whole merge.
        deleteProcess.SetDataValue("NO_CONFIRM", true);
        headProcess.Add(deleteProcess);
      }

      headProcess.Run();

      if (DialogResult.Yes == MessageBox.Show("Объекты-дубликаты объединены. Хотите открыть форму просмотра?", "Объединение объектов", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
      {
        ModalFormLauncher.OpenForm(mainObject.GetUID(), false, UniteObjectsCtx, null);
      }
    }

    /// <summary>
    /// Moves the members of every mergeable, non-collection attribute from each duplicate into the
    /// main object, skipping members already present.
    /// </summary>
    private static void MergeChilds(IEntity mainObject, EntityObjectList objs)
    {
      List<AttributePath> list = new List<AttributePath>();
      foreach (EntityAttribute attr in mainObject.EntityManager.GetMetadata().GetAttributes())
        if (!attr.IsCollection() && ((EntityLinkAttribute)attr).IsMergeable())
          list.Add(new AttributePath(((EntityLinkAttribute)attr).GetName()));
      if (list.Count > 0)
      {
        // BeginUpdating/EndUpdating with the mergeable paths loads those child lists on the main
        // object; each duplicate then loads the same paths copied from the main object.
        mainObject.BeginUpdating(new EntityListExpand());
        foreach (AttributePath attr in list)
          mainObject.GetUpdatingExpand().Add(attr);
        mainObject.EndUpdating();
        for (int i = 0; i < objs.Count; i++)
        {
          IEntity obj = objs[i];
          obj.BeginUpdating(new EntityListExpand());
          obj.GetUpdatingExpand().CopyFrom(mainObject.GetUpdatingExpand());
          obj.EndUpdating();
          foreach (AttributePath attr in list)
          {
            IEntityCollection listObjMain = (IEntityCollection)mainObject.Get(new AttributePath(attr));
            IEntityCollection listObjFrom = (IEntityCollection)obj.Get(new AttributePath(attr));
            // The loop runs backwards because each item is removed from listObjFrom while
            // iterating.
            for (int j = listObjFrom.Count - 1; j >= 0; j--)
            {
              IEntity objFrom = (IEntity)listObjFrom[j];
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
