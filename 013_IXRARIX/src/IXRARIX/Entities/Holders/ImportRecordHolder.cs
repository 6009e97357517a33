/*
 * Caches IMPORT_RECORD settings keyed by process name, and the last constructed instance is
 * published in CurrentHolder. After a load, each record's DiagramProcessName is checked to be a
 * GUID string; failures are only traced. Lookups read under the reader lock and return the
 * GetTheSame result with the required attributes. A missing process name raises a
 * ClientInformationException.
 */
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Entities;
using System;
using System.Collections.Generic;

namespace IXRARIX.Entities.Holders
{
    public class ImportRecordHolder : BaseObjectHolder<string, IMPORT_RECORD>
    {
        public static ImportRecordHolder CurrentHolder;
        public static readonly ComponentKey Key = new("IES", "ImportRecordHolder");
        protected override string GetHashKey(IMPORT_RECORD bo) => bo.ProcessName.Value;

        public ImportRecordHolder()
        {
            CurrentHolder = this;
            Description = "Холдер процесса загрузки";
            storedEntity = "IES.IMPORT_RECORD";
        }

        protected override void OnLoad(Dictionary<string, object> data)
        {
            // The base load runs first so that the data dictionary is filled before its hashtable
            // is inspected.
            base.OnLoad(data);
            var holder = GetInnerHashtable(data, false);
            foreach (var importRecord in holder.Values)
            {
                // A null DiagramProcessName is skipped. A value such as "abc" fails Guid.TryParse
                // and is logged, but the record stays in the cache.
                if (!importRecord.DiagramProcessName.IsNull && !Guid.TryParse(importRecord.DiagramProcessName.Value, out _))
                {
                    TraceWrapper.WriteLine("Неправильно заполнена ссылка на процесс Бизнес Диаграммы: " + importRecord.DiagramProcessName.Value);
                }
            }
        }

        /// <summary>
        /// Unlike the export holder, a missing process name is an error here: it is traced and then
        /// thrown, not returned as null.
        /// </summary>
        public IMPORT_RECORD GetImportRecordByProcessName(string processName)
        {
            AcquireReaderLock();
            try
            {
                if (innerHashtable.TryGetValue(processName, out var value))
                {
                    return value.GetTheSame(GetRequiredAttributes());
                }
                TraceWrapper.WriteLine("Не удалось найти процесс загрузки для " + processName + ".");
                // The throw happens inside try, so finally still releases the reader lock.
                throw new ClientInformationException("Невозможно выполнить процесс " + processName + " при отсутствии настроек IMPORT_RECORD.");
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The paths cover load mode, names, the diagram link, answer and request entities with
        /// their schema, import fills and the import setting.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            var toReturn = base.GetRequiredAttributes();
            toReturn.Add(new Path(IMPORT_RECORD.siaLoadMode));
            toReturn.Add(new Path(IMPORT_RECORD.siaProcessDescription));
            toReturn.Add(new Path(IMPORT_RECORD.siaProcessName));
            toReturn.Add(new Path(IMPORT_RECORD.siaDiagramProcessName));
            toReturn.Add(new Path(IMPORT_RECORD.sipAnswerEntities, ENTITIES.siaEntName));
            toReturn.Add(new Path(IMPORT_RECORD.sipAnswerEntities, ENTITIES.sipSchema));
            toReturn.Add(new Path(IMPORT_RECORD.sipEntities, ENTITIES.siaEntName));
            toReturn.Add(new Path(IMPORT_RECORD.sipEntities, ENTITIES.sipSchema));
            toReturn.Add(new Path(IMPORT_RECORD.sicImportFills));
            toReturn.Add(new Path(IMPORT_RECORD.sichImportSetting));
            return toReturn;
        }
    }
}
