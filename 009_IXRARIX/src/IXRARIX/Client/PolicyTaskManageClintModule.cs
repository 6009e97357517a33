/*
 * Adds a policy task list to the policy register menu and runs the ExecuteTask process on the
 * client for POLICY_TASK objects. Prepare collects the ids of the tasks to run, either the single
 * task or every task in an enclosing GROUP process, and passes them to PolicyTaskProcess.Run in
 * one call. A list stored on the head process under Objects marks the batch as started, so later
 * ExecuteTask calls under the same head return without running again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System.Collections;
using RaldaVia.Common;
using GEst.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Клиентский модуль для работы с задачами регистрации полисов
    /// </summary>
    class PolicyTaskManageClintModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            var registerMenu = commands["Регистр полисов"];
            registerMenu.Add(new RaldaVia.Client.OpenListCommand("Задачи регистра полисов", "IES.POLICY_TASK"));
        }

        /// <summary>
        /// Возвращает список типов объектов, для которых в процессоре будут выполняться методы 
        /// Выполнение метода ProcessBusinessObject и CalculateOnClient, если обработчик GetProcessName присваивает процессу CalculateProcess имя '*'.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var allBOInfo = base.GetProcessKeys();
            // ExecuteTask is also the process name used by the command built in DefineCommands;
            // the two must stay equal.
            allBOInfo.Add(new ProcessKey("ExecuteTask", "IES.POLICY_TASK"));
            return allBOInfo;
        }

        /// <summary>
        /// Обрабатывает процессы для бизнес-объекта
        /// </summary>
        /// <param name="process">Процесс бизнес-объекта</param>
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");
            BaseObject bo = null;
            // Objects that are not a BaseObject leave bo null, so the task cast below yields null
            // and nothing runs.
            if (process.Object is BaseObject)
                bo = (BaseObject)process.Object;

            if (process.Name == "ExecuteTask")
            {
                process.SendOnServer = false;
                var task = bo as IXRARIX.Entities.POLICY_TASK;
                if (task != null)
                {
                    // This guards group runs: the first ExecuteTask under a head process stores
                    // the list, and each later one finds it and returns. For example, a GROUP of
                    // three tasks calls Prepare three times; the first call collects three ids and
                    // runs once, and the other two stop here.
                    var lst = process.GetHeadProcess().GetParameterValue("Objects") as List<Guid>;
                    if (lst != null)
                        return;
                    lst = new List<Guid>();
                    // The list is stored before it is filled, so the head process holds the same
                    // list that is filled below and passed to Run.
                    process.GetHeadProcess().SetParameterValue("Objects", lst);

                    if(process.ParentProcess != null && process.ParentProcess.Name == "GROUP")
                    {
                        foreach(var p in process.ParentProcess.Processes)
                        {
                            var pr = p;
                            // Sibling processes whose object is not a POLICY_TASK are skipped.
                            var groupTask = pr.Object as IXRARIX.Entities.POLICY_TASK;
                            if (groupTask != null)
                                lst.Add(groupTask.PolicyTaskID.Value);
                        }
                    }
                    else
                    {
                        lst.Add(task.PolicyTaskID.Value);
                    }
                    // Runs once for the whole collected batch, not once per task.
                    Processes.PolicyTaskProcess.Run(lst.ToArray());
                }
            }
        }

        /// <summary>
        /// Формирует дополнительные команды для бизнес-объекта
        /// </summary>
        /// <param name="collection">Коллекция контекстов команд с группировкой, в которую нужно добавить команды</param>
        /// <param name="bo">бизнес-объект</param>
        /// <param name="context">Контекст</param>
        /// <param name="requestType">Тип запрошенных данных</param>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            var task = bo as POLICY_TASK;
            if (task != null)
            {
                // In menus the command is always offered; for any other request type it is offered
                // only while DateExecute is null.
                if(requestType == GEst.CommandsRequestType.Menu)
                {
                        collection.AddToAll(ProcessCommand.CreateForObject("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
                }
                else if(task.DateExecute.IsNull == true)
                        collection.AddToAll(ProcessCommand.CreateForObject("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
            }
        }
    }
}
