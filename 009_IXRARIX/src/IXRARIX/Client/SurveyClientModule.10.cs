namespace IXRARIX.Client
{
    using RaldaVia.Client;
    using IXRARIX.Entities;
    using RaldaVia.Entities;
    using RaldaVia.Entities.BusinessObjects;
    using RaldaVia.Client.Commands;
    using RaldaVia.Client.Requests;
    using RaldaVia.Client.Modules;

    /// <summary>
    /// Survey menu-item hook; its provider method is empty, so menu commands keep their existing
    /// parameters.
    /// </summary>
    internal class SurveyClientModule : ClientModuleBase, IMenuItemParametersProvider
    {
        /// <summary>
        /// Определяет параметры пункта меню.
        /// </summary>
        /// <param name="collection">Команды</param>
        /// <param name="bo">Редактируемый объект</param>
        /// <param name="context">Идентификатор пункта меню</param>
        /// <param name="requestType">Тип запроса.</param>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        { 
       
        }
    }
}
