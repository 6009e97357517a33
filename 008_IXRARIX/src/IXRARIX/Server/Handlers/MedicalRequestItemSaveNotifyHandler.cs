/*
 * Before each save of a MEDICAL_REQUEST_ITEM, loads its MEK, MEE and EKMP flags and rejects the
 * save when more than one of them is true, so an item carries at most one expertise type;
 * base.Notify then runs for every stage.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.UI;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик МЭК, выполняющий действия при сохранении объекта MEDICAL_REQUEST_ITEM.
    /// </summary>
    internal class MedicalRequestItemSaveNotifyHandler : BaseHandler
    {
        /// <summary>
        /// The handler name comes from nameof, so the key follows the class name.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", nameof(MedicalRequestItemSaveNotifyHandler));

        /// <summary>
        /// Определяет возможные значения ключа, для которых обработчик уведомления выполняется.
        /// </summary>
        /// <returns>Колекция ключей</returns>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> keys = new List<ProcessKey>();
            keys.Add(new ProcessKey("Save", "IES.MEDICAL_REQUEST_ITEM"));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Before:
                    if (process.Object is MEDICAL_REQUEST_ITEM mri)
                    {
                        // The three flags are added to whatever fetch attributes the object
                        // already has.
                        mri.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsMEK);
                        mri.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsMEE);
                        mri.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsEKMP);
                        // The values read by the check below come from this fetch.
                        mri.Fetch(false);
                        List<BoolField> boolFields = new List<BoolField>() { mri.IsMEK, mri.IsMEE, mri.IsEKMP };
                        // Null flags count as unset; e.g. IsMEK null, IsMEE true and IsEKMP true
                        // counts 2, so the save is rejected.
                        if (boolFields.Count(f => !f.IsNull && f.Value) > 1)
                        {
                            throw new ClientInformationException("На запись заявки с идентификатором " + mri.PrimaryKeyAsString + " проставлено нескольких типов экспертиз одновременно!"
                                , "Ошибка валидации сохраняемых записей", MessageBoxIcon.Error);
                        }
                    }
                    break;
            }

            base.Notify(stage, process, processOutput);
        }
    }
}
