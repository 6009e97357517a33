using System;
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using GEst.UI.Common;

namespace WeltelinDictionaries
{
    /// <summary>
    /// модуль для открытия справочников ФИАС
    /// </summary>
    class WeltelinDictionariesModule : ClientModuleBase, IClientModule
    {
        public static readonly ModuleInformation Information = new ModuleInformation("WELTELIN", "DictionariesClientModule");


        public override void AddMenuItems(Menu menu, Hashtable hashtable)
        {

        }

        /// <summary>
        /// Доступен ли модуль
        /// </summary>
        public static bool IsAccessAllowed()
        {
            return ClientModuleHelper.IsAccessAllowed(Information);
        }

        // Обработчик execute сервера
        public override void ExecuteOpenForm(Process process, ProcessOutput output)
        {
            // Если это наша команда
            if (String.Equals(process.GetCommand(), "COMMAND_OPEN_FORM", StringComparison.InvariantCultureIgnoreCase))
            {
                // Входные аргументы сформированы в GetNotification, а там  проверены
                FormHost entityData = (FormHost)process.ExecutorParams;
                IForm form = null;

                // формируем окно
                form = new AutoDataForm();

                // если форму на просмотр явно создали
                if (form != null)
                {
                    form.ShowForms(entityData);
                    form.ParentModule = this;
                    // Рассылаем указание другим модулям открыть форму на просмотр
                    ModuleHelper.SendNotification(process, new Process("COMMAND_OPEN_FORM", form));
                }
                // чистим за собой 
                process.ClearParam();
            }
        }
    }
}
