/*
 * Adds an administrator menu entry for merging duplicate insured records, registers a
 * "UniteObjectsProcess" process and puts a "Объединить" context-menu item on that entry.
 * UniteSelectedObjects gathers the business objects of the sibling processes under a "GROUP"
 * parent and checks that they share one class. It then reloads them and finds the editable
 * attributes whose values differ, resolving those in a MergeDialog or, when nothing differs,
 * through a yes/no prompt. Finally it merges into a chosen master and runs one process tree that
 * saves the master and deletes the other records. MoveLinks moves many-to-many links from
 * duplicate objects to a master object.
 */
using __nb07967bec68fb5a12ba24090;
using __n147ce539be50429bc0d2fbdd;
using __n32f14a416399d7d562ebc75e;
using __n2036d0977d778775d0cd8b66;
using __n870787c9c9ec4ed442a5c515;
using __n7bb1087c4c2f0c5a65f6f9e6;
using __n0b2a61eeebc53a75cf450c43;
using __n7e51db2a86ef0cfbe740259a;
using __nac148ac903c8a85929bec2e1;
using __n0ed0ee0d7917358fc86f20d7;
using __n7cc9192c495cf3a5ab0ea355;
using OperationModels;
using __n2f30d86601a2da0d6a45a6cc;
using __n9b674f63f814bd6282459c31;
using __nb96969e5d4fe79465884a1a3;
using __n4bcb07f7ae31a3135bea69fb;
using System;
using System.IO;
using System.Media;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Client;
namespace UniteObjects
{
    internal class UniteObjectsModule:RaldaVia.Client.ClientModuleBase, ef97db7496754e2595948316d45cf378.IClientModule2
    {
        /// <summary>
        /// The module is available only when the module-access service grants the "IES" /
        /// "LocalAdminClientModule" right.
        /// </summary>
        public static bool IsEnabled()
        {
            return AppServices.ModuleAccess.IsAvailable(new __n2f30d86601a2da0d6a45a6cc.ModuleRight("IES","LocalAdminClientModule"));
        }

        public override void InitializeModule(__nb07967bec68fb5a12ba24090.MenuNode d, Hashtable e)
        {
            // The new entry is attached as a child of the node that GetNode returns for this path
            // under the root node d.
            __nb07967bec68fb5a12ba24090.MenuNode p=AppServices.MenuBuilder.GetNode(d,"Модуль Администратора/Администрирование/Объединение");
            {
                __n2036d0977d778775d0cd8b66.MenuEntry f=new __n2036d0977d778775d0cd8b66.MenuEntry();
                f.Caption="Застрахованные";
                ((__nac148ac903c8a85929bec2e1.ICodedObject)f).Code="IES.INSURED";
                ((__nac148ac903c8a85929bec2e1.ICodedObject)f).ContextName="UniteObjectsCtx";
                // Group selection is turned on for this entry; the unite step refuses fewer than
                // two objects.
                f.AllowGroupSelection=true;AppServices.MenuNodes.AddChild(p,AppServices.MenuEntries.CreateNode(f));}
            
        }
 		public override  List<OperationModels.CommandBinding> GetProcesses()
        {
			  // The list starts from the base processes so that inherited processes stay
			  // registered, and the merge process is added after them.
			  List<OperationModels.CommandBinding> d=AppServices.OperationRegistry.GetBaseProcesses(this);
			  d.Add(new OperationModels.CommandBinding("UniteObjectsProcess",null));
			  return d;
		}
 		public override void RunProcess(RaldaVia.Common.Process d, RaldaVia.Common.ProcessOutput e)
        {
			
			// Only the process registered in GetProcesses is handled here; any other name falls
			// through and does nothing.
			if(AppServices.DataValueComparer.AreEqual(AppServices.ProcessInfo.GetName(d),"UniteObjectsProcess"))
			{
				AppServices.ProcessRunner.RunUnite(d,e);
			}
		}
 		public void OnContextCommand(__nb07967bec68fb5a12ba24090.MenuNode d, a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject e, string f, __nb96969e5d4fe79465884a1a3.ActionContext p)
        {
			  if(AppServices.DataValueComparer.AreEqual(f,"UniteObjectsCtx"))
			  {
				// The item's command name is the one registered in GetProcesses, which links the
				// menu click to RunProcess.
				AppServices.ContextMenu.AddItem(d,AppServices.MenuItems.Create("Объединить","UniteObjectsProcess"),null,null);
				}
		}
 		private static void UniteSelectedObjects(RaldaVia.Common.Process d, RaldaVia.Common.ProcessOutput e)
        {
			// The process is marked as not completed before any of the checks below can return
			// early.
			AppServices.ProcessState.SetCompleted(d,false);
			// The "as" cast gives null both when no "Objects" value is in the context and when the
			// value has another type.
			System.Collections.Generic.IList<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject> f=AppServices.ContextValues.Get(AppServices.ProcessTree.GetContext(d),"Objects") as System.Collections.Generic.IList<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject>;
			if(f!=null)
			{
				return;
				}
			
			// The objects come from the sibling processes, so a parent process named "GROUP" is
			// required; without one the method returns.
			if(AppServices.ProcessTree.GetParent(d)==null||AppServices.DataValueComparer.AreNotEqual(AppServices.ProcessInfo.GetName(AppServices.ProcessTree.GetParent(d)),"GROUP"))
			{
				return;
				}
			
			f=new System.Collections.Generic.List<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject>();
			AppServices.ValueWriter.SetContextValue(AppServices.ProcessTree.GetContext(d),"Objects",f);
			// Each child of the parent process supplies at most one object, and a child whose
			// object is not a BusinessObject is skipped.
			foreach(RaldaVia.Common.Process process in AppServices.ProcessTree.GetParent(d))
			{
				a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject topObject=AppServices.ProcessObjects.GetObject(process) as a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject;
				if(topObject!=null)
				{
					f.Add(topObject);}
				
				}
			
			// A merge needs at least two objects, so fewer than two calls Fail with an empty
			// message.
			if(f.Count<2)
			{
				AppServices.ProcessErrors.Fail(d,"");}
			
			// Every object's class id is compared with the first one. For example, ids 5, 5, 7
			// pass at i=1 and call Fail at i=2.
			int cls=AppServices.ObjectClasses.GetClassId(f[0]);
			for(int i=1;i<f.Count;i++)
			{
				if(cls!=AppServices.ObjectClasses.GetClassId(f[i]))
				{
					AppServices.ProcessErrors.Fail(d,"");}
				
				}
			
			// The type key and key attribute of the first object stand for the whole set, which
			// the class check above allows.
			__n0ed0ee0d7917358fc86f20d7.ObjectTypeKey pks=f[0].TypeKey;
			__n0b2a61eeebc53a75cf450c43.ObjectArray ids=new __n0b2a61eeebc53a75cf450c43.ObjectArray(f.Count);
			foreach(a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject item in f)
			{
				AppServices.ObjectArrays.Add(ids,new __n870787c9c9ec4ed442a5c515.BoolValue(AppServices.ObjectIds.GetId(item)));
				}
			
			__n147ce539be50429bc0d2fbdd.AccessRightItem idColumn=new __n7bb1087c4c2f0c5a65f6f9e6.ObjectReference(AppServices.AttributeNames.GetName(AppServices.TypeKeys.GetKeyAttribute(pks)));
			// An "In" condition on the key column over the collected ids loads just the selected
			// records.
			c95aeb109c394747b1e249c0614c376f.Condition query=new c95aeb109c394747b1e249c0614c376f.Condition(idColumn,ids,b465f1d0b9b746ea8b59c5f6df4c7f24.ValueKind.In);
			ceee797ab451432dbbcfddb1b0756f5b.DataRequestArgs foundAttrs=new ceee797ab451432dbbcfddb1b0756f5b.DataRequestArgs(AppServices.ObjectTypes.GetObjectType(f[0]),(__n147ce539be50429bc0d2fbdd.AccessRightItem)query);
			// The request asks for edit-level access to the loaded records.
			AppServices.Requests.SetAccessRule(foundAttrs,new __n7cc9192c495cf3a5ab0ea355.ActAttributeRule(aa290584fc4344248b0373d6369cc1c2.AccessLevel.Edit));
			foreach(__n7e51db2a86ef0cfbe740259a.IObjectAttribute fa in AppServices.AttributeCollections.AsEnumerable(AppServices.TypeMetadata.GetAttributes(pks)))
			{
				// Only stored, non-key, writable, scalar attributes are added as columns of the
				// load request.
				if(AppServices.AttributeStorage.IsStored(AppServices.AttributeKinds.GetKind(fa))&&!AppServices.AttributeFlags.IsKey(fa)&&!AppServices.AttributeFlags.IsReadOnly(fa)&&AppServices.AttributeFlags.IsScalar(fa))
				{
					AppServices.ColumnLists.Add(AppServices.RequestColumns.GetColumns(foundAttrs),new __n7bb1087c4c2f0c5a65f6f9e6.ObjectReference(AppServices.AttributeNames.GetName(fa)));
				
					}
				
				}
			
			__n32f14a416399d7d562ebc75e.ObjectList foundObjects=AppServices.DataQueryService.Load(foundAttrs);
			// Each conflicting attribute maps to the objects that hold its distinct values, one
			// object for each value.
			Dictionary<__n7e51db2a86ef0cfbe740259a.IObjectAttribute, List<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject>> banAttributes=new Dictionary<__n7e51db2a86ef0cfbe740259a.IObjectAttribute, List<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject>>();
			// The attributes come from the first loaded object's type, and this filter also admits
			// reference and lookup attributes.
			foreach(__n7e51db2a86ef0cfbe740259a.IObjectAttribute item1 in AppServices.AttributeCollections.AsEnumerable(AppServices.TypeMetadata.GetAttributes(AppServices.ObjectLists.GetItem(foundObjects,0).TypeKey)))
			{
				if(AppServices.AttributeStorage.IsStored(AppServices.AttributeKinds.GetKind(item1))&&!AppServices.AttributeFlags.IsKey(item1)&&!AppServices.AttributeFlags.IsReadOnly(item1))
				{
					if(AppServices.AttributeFlags.IsReference(item1)||AppServices.AttributeFlags.IsLookup(item1)||AppServices.AttributeFlags.IsScalar(item1))
					{
						System.Collections.Generic.List<__n9b674f63f814bd6282459c31.ObjectLink> values=new System.Collections.Generic.List<__n9b674f63f814bd6282459c31.ObjectLink>();
						System.Collections.Generic.List<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject> upObjects=new System.Collections.Generic.List<a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject>();
						values.Add(AppServices.ValueSets.GetLink(AppServices.ObjectValues.GetValues(AppServices.ObjectLists.GetItem(foundObjects,0)),AppServices.AttributeNames.GetName(item1)));
						upObjects.Add(AppServices.ObjectLists.GetItem(foundObjects,0));
						for(int i=1;i<AppServices.ResultCounter.Count(foundObjects);i++)
						{
							__n9b674f63f814bd6282459c31.ObjectLink tempEav=AppServices.ValueSets.GetLink(AppServices.ObjectValues.GetValues(AppServices.ObjectLists.GetItem(foundObjects,i)),AppServices.AttributeNames.GetName(item1));
							bool found=false;
							for(int j=0;j<values.Count;j++)
							{
								// Since && binds tighter than ||, two empty values count as equal,
								// and otherwise the values are compared. For values A, empty, A,
								// B, the distinct list becomes A, empty, B with objects 0, 1, 3.
								if(AppServices.LinkValues.IsEmpty(tempEav)&&AppServices.LinkValues.IsEmpty(values[j])||AppServices.Comparison.Equal(AppServices.LinkReader.GetValue(tempEav),AppServices.LinkReader.GetValue(values[j])))
								{
									found=true;
									break;
									}
								
								}
							
							if(!found)
							{
								values.Add(tempEav);
								upObjects.Add(AppServices.ObjectLists.GetItem(foundObjects,i));
								}
							
							}
						
						// An attribute is a conflict only if it has more than one distinct value.
						// A single distinct value needs no choice.
						if(values.Count>1)
						{
							banAttributes.Add(item1,upObjects);
							}
						
						}
					
					}
				
				}
			
			a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject master=null;
			RaldaVia.Common.Process result=null;
			if(banAttributes.Count>0)
			{
				d3460c6b2639421ebecadf4d2cb9f8da.MergeDialog dlg=new d3460c6b2639421ebecadf4d2cb9f8da.MergeDialog();
				AppServices.MergeDialogSetup.SetConflicts(dlg,banAttributes);
				// Cancelling the dialog, or closing it with no master chosen, leaves every record
				// unchanged.
				if(DialogResult.Cancel==AppServices.Dialogs.ShowDialog(dlg)||AppServices.MergeDialogResults.GetMaster(dlg)==null)
				{
					return;}
				
				master=AppServices.MergeDialogResults.GetMaster(dlg);
				// The dialog may also supply a process; when it does, that process becomes the
				// root of the tree that runs below.
				result=AppServices.MergeDialogProcesses.GetProcess(dlg);
			}
			else
			{
				if(DialogResult.Yes!=AppServices.Messages.Show("Выбранные объекты-дубликаты будут объединены. Продолжить?","Объединение объектов",MessageBoxButtons.YesNo,MessageBoxIcon.Question))
				{
					return;}
				
				// With no conflicts, the first loaded object is the master.
				master=AppServices.ObjectLists.GetItem(foundObjects,0);
				}
			
			// The loop takes the master out of the loaded list so that only duplicates remain. It
			// runs backward and stops after the first match.
			for(int i=AppServices.ResultCounter.Count(foundObjects)-1;i>=0;i--)
			{
				if(AppServices.ObjectEquality.AreSame(AppServices.ObjectLists.GetItem(foundObjects,i),master))
				{
					AppServices.ObjectListEditor.RemoveAt(foundObjects,i);
					break;
					}
				
				}
			
			// Merge gets the master and the list of duplicates, which at this point no longer
			// holds the master.
			AppServices.ObjectMerger.Merge(master,foundObjects);
			// With no process from the dialog, the save process itself is the root; otherwise the
			// save is added as a child of the dialog's process.
			if(result==null)
			{
				result=AppServices.ProcessFactory.CreateSaveProcess(master);
				AppServices.ProcessContexts.SetContext(result,"UniteObjectsCtx","UniteObjectsCtx");}
			else
			{
				RaldaVia.Common.Process unite=AppServices.ProcessFactory.CreateSaveProcess(master);
				AppServices.ProcessContexts.SetContext(unite,"UniteObjectsCtx","UniteObjectsCtx");
				AppServices.ProcessTreeBuilder.AddChild(result,unite);
				}
			
			foreach(a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject itemCollection in foundObjects)
			{
				RaldaVia.Common.Process fudProcess=AppServices.ProcessFactory.CreateDeleteProcess(itemCollection);
				// Each duplicate gets a delete process with NO_CONFIRM set to true, added under
				// the same root, so one Execute call runs the save and all the deletes.
				AppServices.ValueWriter.SetParameter(fudProcess,"NO_CONFIRM",true);
				AppServices.ProcessTreeBuilder.AddChild(result,fudProcess);
				}
			
			AppServices.ProcessExecutor.Execute(result);
			// After the tree runs, the user may open the master's view form in the merge context.
			if(DialogResult.Yes==AppServices.Messages.Show("Объекты-дубликаты объединены. Хотите открыть форму просмотра?","Объединение объектов",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk))
			{
				AppServices.Forms.OpenView(AppServices.ObjectReferences.Create(master),false,"UniteObjectsCtx",null);
				}
			}
		
 		/// <summary>
 		/// Finds the non-key many-to-many attributes of d's type; when there are none it does
 		/// nothing. Otherwise it loads d and each object in e with those columns. For each
 		/// duplicate's relation it moves every linked object into d's matching relation, adding it
 		/// only if d does not already hold it.
 		/// </summary>
 		private static void MoveLinks(a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject d, __n32f14a416399d7d562ebc75e.ObjectList e)
        {
			List<__n7bb1087c4c2f0c5a65f6f9e6.ObjectReference> modifyAttrs=new List<__n7bb1087c4c2f0c5a65f6f9e6.ObjectReference>();
			foreach(__n7e51db2a86ef0cfbe740259a.IObjectAttribute item in AppServices.AttributeCollections.AsEnumerable(AppServices.TypeMetadata.GetAttributes(d.TypeKey)))
			{
				if(!AppServices.AttributeFlags.IsKey(item)&&AppServices.LinkAttributes.IsManyToMany(item))
				{
					modifyAttrs.Add(new __n7bb1087c4c2f0c5a65f6f9e6.ObjectReference(AppServices.AttributeNames.GetName(item)));
					}
				
				}
			
			if(modifyAttrs.Count>0)
			{
				// The master is loaded and the link attributes are added to its column list before
				// the refresh, so its relations are available below.
				AppServices.ObjectLoader.Load(d,new __n7cc9192c495cf3a5ab0ea355.ActAttributeRule());
				foreach(__n7bb1087c4c2f0c5a65f6f9e6.ObjectReference item in modifyAttrs)
				{
					AppServices.ColumnLists.Add(AppServices.ObjectColumns.GetColumns(d),item);}
				
				AppServices.ObjectRefresher.Refresh(d);
				for(int i=0;i<AppServices.ResultCounter.Count(e);i++)
				{
					a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject upObj=AppServices.ObjectLists.GetItem(e,i);
					AppServices.ObjectLoader.Load(upObj,new __n7cc9192c495cf3a5ab0ea355.ActAttributeRule());
					AppServices.ColumnListCopier.CopyTo(AppServices.ObjectColumns.GetColumns(upObj),AppServices.ObjectColumns.GetColumns(d));
					AppServices.ObjectRefresher.Refresh(upObj);
					foreach(__n7bb1087c4c2f0c5a65f6f9e6.ObjectReference itemMod in modifyAttrs)
					{
						__n4bcb07f7ae31a3135bea69fb.ObjectRelation masterLinks=(__n4bcb07f7ae31a3135bea69fb.ObjectRelation)AppServices.ObjectAttributes.GetValue(d,new __n7bb1087c4c2f0c5a65f6f9e6.ObjectReference(itemMod));
						__n4bcb07f7ae31a3135bea69fb.ObjectRelation duplicateLinks=(__n4bcb07f7ae31a3135bea69fb.ObjectRelation)AppServices.ObjectAttributes.GetValue(upObj,new __n7bb1087c4c2f0c5a65f6f9e6.ObjectReference(itemMod));
						// The loop runs backward because items are removed from duplicateLinks
						// inside it; a forward index would skip the item after each removal.
						for(int k=AppServices.RelationCounts.Count(duplicateLinks)-1;k>=0;k--)
						{
							a33c7901f2654939bb6f070d1f1ffc1a.BusinessObject linked=AppServices.Relations.GetItem(duplicateLinks,k);
							AppServices.RelationItems.Remove(duplicateLinks,linked);
							if(!AppServices.RelationItems.Contains(masterLinks,linked))
							{
								AppServices.RelationWriter.Add(masterLinks,linked);
								}
							}
						}
					
					}
				
				}
			
			}
		}
}
