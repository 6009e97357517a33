/*
 * Builds the command list for medical expertise documents by taking the default items from the
 * shared menu factory and appending a fixed series of named commands in order.
 */
using System.Collections.Generic;

namespace MedicalExpertise
{
    ///<summary>Медицинская экспертиза</summary>
    internal class ExpertiseMenuProvider : MenuProviderBase
    {
        /// <summary>Получить системные команды активации по умолчанию</summary>
        public override List<MenuItem> GetMenuItems()
        {
            // The provider passes itself to the factory, so the defaults come first and every
            // command added below follows them in this order.
            var result = ServiceHub.MenuFactory.GetDefaultMenuItems(this);
            result.Add(new MenuItem("MedicalExpertiseProcess", null));
            //Анулирование документа
            result.Add(new MenuItem("MedicalExpertiseCancel", null));
            //Удалить документ
            result.Add(new MenuItem("MedicalExpertiseDelete", null));
            result.Add(new MenuItem("CreateAccomplished", null));
            //Распространить состояние выбранности всех записей по другим реестрам
            result.Add(new MenuItem("MedicalExpertiseSelectAllReestrs", null));
            result.Add(new MenuItem("SelectItem", null));
            result.Add(new MenuItem("UnselectItem", null));
            result.Add(new MenuItem("NewSelection", null));
            result.Add(new MenuItem("NewSelectionMain", null));
            // Of the items added here, this is the only one given a non-null second argument; all
            // others pass null.
            result.Add(new MenuItem("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
            return result;
        }
    }
}
