/*
 * Adds a policy task entry to the policy register menu and handles ExecuteTask, which gathers
 * policy task ids and sends them to the task executor as one array. When the command's parent
 * process is named GROUP, the ids of all policy tasks among the parent's children are gathered.
 * Otherwise only the task's own id is sent. The id list is stored under "Objects" in the process
 * context before it is filled. A context that already holds such a list returns without executing.
 * Policy tasks lose three standard context menu items and gain ExecuteTask when there is no action
 * context or the task is pending.
 */
namespace App.PolicyRegister
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using OperationModels;
    using RaldaVia.Client;
    using RaldaVia.Common;

    internal class PolicyTaskClientModule : ClientModuleBase, IClientModule2
    {
        public override void InitializeModule(MenuNode menuRoot, Hashtable parameters)
        {
            // The register node is found as a direct child of the menu root by name, not by a
            // path. The entry is turned into an item and back into an entry, and then added
            // straight to that node.
            MenuNode registerNode = AppServices.MenuPaths.GetChild(menuRoot, "Регистр полисов");
            MenuEntry entry = new MenuEntry();
            entry.Name = "Задачи регистра полисов";
            ((ICodedObject)entry).InstanceName = "IES.POLICY_TASK";
            entry.CheckReport = true;
            registerNode.Add((IMenuEntry)AppServices.MenuItemConverter.ToEntry(AppServices.MenuEntryConverter.ToItem(entry)));
        }

        public override List<CommandBinding> GetCommands()
        {
            List<CommandBinding> commands = AppServices.OperationRegistry.GetBaseCommands(this);
            commands.Add(new CommandBinding("ExecuteTask", "IES.POLICY_TASK"));
            return commands;
        }

        public override void ProcessCommand(Process process, ProcessOutput output)
        {
            // This runs before the command name is checked, so it applies to every command this
            // module receives.
            AppServices.ContextValues.Require(process, "Context");
            BusinessObject businessObject = null;
            // If the process object is not a BusinessObject, businessObject stays null. The
            // as-cast below then gives null, and nothing is executed.
            if (AppServices.ProcessObjects.GetObject(process) is BusinessObject)
            {
                businessObject = (BusinessObject)AppServices.ProcessObjects.GetObject(process);
            }
            if (AppServices.DataValueComparer.AreEqual(AppServices.ProcessNames.GetName(process), "ExecuteTask"))
            {
                AppServices.ProcessFlags.SetHandled(process, false);
                PolicyTaskObject task = businessObject as PolicyTaskObject;
                if (task != null)
                {
                    List<Guid> ids = AppServices.ContextValues.Get(AppServices.ProcessContext.GetContext(process), "Objects") as List<Guid>;
                    // If the context already holds an "Objects" list, execution is skipped.
                    if (ids != null)
                    {
                        return;
                    }
                    ids = new List<Guid>();
                    // The new list is stored in the context before any ids are added to it.
                    AppServices.ContextValueSetter.Set(AppServices.ProcessContext.GetContext(process), "Objects", ids);
                    // With a GROUP parent, ids come only from the parent's children that carry a
                    // PolicyTaskObject; all other children are skipped. For example, three
                    // children of which two carry policy tasks give two ids and one executor call.
                    if (AppServices.ProcessContext.GetParent(process) != null && AppServices.DataValueComparer.AreEqual(AppServices.ProcessNames.GetName(AppServices.ProcessContext.GetParent(process)), "GROUP"))
                    {
                        IEnumerator enumerator = AppServices.ProcessChildren.GetEnumerator(AppServices.ProcessContext.GetParent(process));
                        try
                        {
                            while (AppServices.EnumeratorCalls.MoveNext(enumerator))
                            {
                                Process childProcess = (Process)AppServices.EnumeratorCurrent.Get(enumerator);
                                PolicyTaskObject childTask = AppServices.ProcessObjects.GetObject(childProcess) as PolicyTaskObject;
                                if (childTask != null)
                                {
                                    ids.Add(AppServices.GuidValues.ToGuid(AppServices.ObjectKeys.GetId(childTask)));
                                }
                            }
                        }
                        finally
                        {
                            // The finally block disposes the enumerator whenever it is disposable,
                            // even when the loop throws.
                            IDisposable disposable = enumerator as IDisposable;
                            if (disposable != null)
                            {
                                AppServices.Disposer.Dispose(disposable);
                            }
                        }
                    }
                    else
                    {
                        // When there is no parent, or the parent is not GROUP, only this task's
                        // own id is sent.
                        ids.Add(AppServices.GuidValues.ToGuid(AppServices.ObjectKeys.GetId(task)));
                    }
                    // All ids go to the executor in one call. A GROUP whose children carry no
                    // policy tasks gives an empty array.
                    AppServices.PolicyTaskExecutor.Execute(ids.ToArray());
                }
            }
        }

        public void AddContextMenuItems(MenuNode menu, BusinessObject businessObject, string objectName, ActionContext context)
        {
            PolicyTaskObject task = businessObject as PolicyTaskObject;
            if (task != null)
            {
                // These three standard items are removed from every policy task's menu, whatever
                // the action context.
                AppServices.MenuItemRemover.Remove(menu, BusinessObject.Monitor);
                AppServices.MenuItemRemover.Remove(menu, BusinessObject.Expertise2);
                AppServices.MenuItemRemover.Remove(menu, BusinessObject.ObjectDeleted);
                // With ActionContext.None, Execute is always added and the return skips the state
                // check. In every other context, only pending tasks get the item.
                if (context == ActionContext.None)
                {
                    AppServices.MenuItemAdder.Add(menu, AppServices.MenuItemFactory.Create("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
                    return;
                }
                if (AppServices.TaskStates.IsPending(AppServices.TaskProperties.GetState(task)))
                {
                    AppServices.MenuItemAdder.Add(menu, AppServices.MenuItemFactory.Create("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
                }
            }
        }

        public PolicyTaskClientModule()
        {
        }
    }
}
