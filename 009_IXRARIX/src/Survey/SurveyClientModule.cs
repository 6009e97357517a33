using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Utils;
using GEst.UI.Common;
using OperationModels;

namespace Survey
{
    /// <summary>
    /// Клиентский модуль, обеспечивающий интеграцию работы c анкетированием в АРМ системы.
    /// 
    /// Добавляет соответстующую закладку в дерево приложения.
    /// Обрабатывает процесс открытия экземпляра формы анкетирования.
    /// </summary>
    class SurveyClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Reports whether the license covers the survey module, identified by the "IES" /
        /// "SurveyClientModule" descriptor pair.
        /// </summary>
        public static bool IsSurveyModuleEnabled()
        {
            return CommonUtils.IsModuleLicensed(new ModuleDescriptor("IES", "SurveyClientModule"));
        }

        /// <summary>
        /// Метод начальной инициализации модуля.
        /// </summary>
        /// <param name="treeNode">Закладка дерева приложения связанная с модулем</param>
        /// <param name="options">Настройки модуля</param>
        public override void InitializeModule(MenuNode treeNode, System.Collections.Hashtable options)
        {
            // Определение закладки дла окна отображения.    
            MenuNode treeAno = new MenuNode(treeNode, "Анкетирование");
            ObjectTypeKey _room = EntityCache.GetBrifByKey("IES.SURVEY");
            // When the current person has no relationships of the survey type, the survey node is
            // still created but stays empty.
            if (PersonObjectManager.GetCurrentPersonID().GetRelationships(_room).Count > 0)
            {
                // One menu leaf per relationship: the relationship key becomes the leaf's mode and
                // its schema object name becomes the code.
                foreach (ObjectTypeKey m in PersonObjectManager.GetCurrentPersonID().GetRelationships(_room))
                {
                    MenuEntry newMode = new MenuEntry();
                    newMode.Mode = m.Key;
                    ((ICodedObject)newMode).Code = m.SchemaObjectName;
                    treeAno.Add(new RaldaVia.Common.TreeLeaf(newMode));
                }
            }
        }

        /// <summary>
        /// Получение списка команд обрабатываемых клиентским модулем.
        /// 
        /// К базовым командам добавляется команда открытия экземпляра формы анкетирования.
        /// </summary>
        /// <returns></returns>
        public override List<CommandBinding> GetSupportCommand()
        {
            // Base commands come first; the survey form command is appended so the module handles
            // both.
            List<CommandBinding> retList = this.GetBaseSupportCommand();
            //Команда открытия формы анкетирования
            retList.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.SURVEY"));
            return (retList);
        }

        /// <summary>
        /// Обработчик процесса
        /// </summary>
        /// <param name="inputProcess">Входной процесс</param>
        /// <param name="outputResult">Результат обработки процесса</param>
        public override void ProcessCommand(RaldaVia.Common.Process inputProcess, RaldaVia.Common.ProcessOutput outputResult)
        {
            //Обработка процесса открытия экземпляра формы анкетирования
            if (inputProcess.Command == "COMMAND_OPEN_FORM")
            {
                // The context is cast to BusinessObject on the next lines, so it has to be present
                // before the form is built.
                inputProcess.CheckParameter("Context");
                // Получение объекта анкетирования из контекста операции
                BusinessObject de = (BusinessObject)inputProcess.Context;
                GEst.UI.Common.IForm openForm = null;
                // The form's data comes from the operation context rather than from a new survey
                // object.
                openForm = new AutoDataForm();
                ((IAutoDataForm)openForm).BaseData = de;
                //Присоединяем форму к процессу
                inputProcess.AddProcessOutput(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", openForm));
                // The opened form is passed back as a child process output, and the result is
                // marked false.
                inputProcess.SetResult(false);
            }
        }

        /// <summary>
        /// Has an empty body; the survey module does nothing for this call.
        /// </summary>
        public void HandleCashieringRequest(MenuNode directoryTree, BusinessObject entityObject, string commandName, ActionContext context)
        {
        }
    }
}
