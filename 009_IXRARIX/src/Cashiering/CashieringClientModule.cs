using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Utils;
using GEst.UI.Common;
using OperationModels;

namespace Cashiering
{
    /// <summary>
    /// Клиентский модуль, обеспечивающий расскасирование счетов
    /// </summary>
    internal class CashieringClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Метод начальной инициализации модуля.
        /// </summary>
        /// <param name="treeNode">Закладка дерева приложения связанная с модулем</param>
        /// <param name="options">Настройки модуля</param>
        public override void InitializeModule(MenuNode treeNode, System.Collections.Hashtable options)
        {
        }

        /// <summary>
        /// Получение списка команд обрабатываемых клиентским модулем.
        /// 
        /// К базовым командам добавляются две команды расскасирования счета.
        /// </summary>
        /// <returns></returns>
        public override List<CommandBinding> GetSupportCommand()
        {
            List<CommandBinding> retList = this.GetBaseSupportCommand();
            //Команды расскасирования счета
            retList.Add(new CommandBinding("EconomistCashiering", "IES.OMS_SCHET"));
            // Both uncash commands are bound to the invoice type, so the tree decides which of the
            // two to show.
            retList.Add(new CommandBinding("CasheringBySMO", "IES.OMS_SCHET"));
            return (retList);
        }

        /// <summary>
        /// Обработчик процесса
        /// </summary>
        /// <param name="inputProcess">Входной процесс</param>
        /// <param name="outputResult">Результат обработки процесса</param>
        public override void ProcessCommand(RaldaVia.Common.Process inputProcess, RaldaVia.Common.ProcessOutput outputResult)
        {
            //Если запрос на открытие формы
            if (inputProcess.Command == "COMMAND_OPEN_FORM")
            {
                // Form-open requests are answered with a false result, and this module opens no
                // form of its own.
                inputProcess.SetResult(false);
            }
        }

        //Нажатие на элемент дерева 
        public void CheckCashieringCancel(MenuNode directoryTree, BusinessObject entityObject, string commandName, ActionContext context)
        {
            // Only the first registered handler is used; its type key decides which insurer path
            // applies.
            CommandHandler handler = FolderIndex.Handlers.GetValues()[0];

            // Acts only on invoice objects when the command is "operator"; any other pair returns
            // with no tree change.
            if (entityObject.EntityType.SchemaObjectName == "IES.OMS_SCHET" && commandName == "operator")
            {
                SelectionEvent mainSchet = (SelectionEvent)(object)entityObject;
                // An empty type key takes the economist branch without calling the insurer check.
                if (!string.IsNullOrEmpty(handler.TypeKey) && IESUtils.IsSMOForTFOMS_Oper(handler.TypeKey))
                {
                    // Both branches of the insurer path add the same "CasheringBySMO" command,
                    // whatever the context is.
                    if (context == ActionContext.None)
                    {
                        BaseTreeAct(directoryTree, new TreeCommand("Расскасировать", "CasheringBySMO"), null, null);
                        return;
                    }
                    BaseTreeAct(directoryTree, new TreeCommand("Расскасировать", "CasheringBySMO"), null, null);
                }
                else
                {
                    if (context == ActionContext.None)
                    {
                        BaseTreeAct(directoryTree, new TreeCommand("Расскасировать", "EconomistCashiering"), null, null);
                        return;
                    }
                    // Outside the None context, the economist command is offered only when the
                    // invoice currency is null.
                    if (mainSchet.CURRENCY == null)
                    {
                        BaseTreeAct(directoryTree, new TreeCommand("Расскасировать", "EconomistCashiering"), null, null);
                        return;
                    }
                }
            }
        }
    }
}
