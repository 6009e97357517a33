/*
 * Two cached holders of export settings, both keyed by process name: ExportRecordHolder loads
 * IES.EXPORT_RECORD, and ExportRecordServiceHolder reuses it for IES.EXPORT_RECORD_SERVICE. The
 * service holder adds role names to the loaded paths and uses them to filter services by the
 * user's roles. Process-name lookups read the inner hashtable under the base reader lock. The
 * static CurrentHolder points at the last plain export holder constructed.
 */
using System.Linq;
using GEst;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities.Holders
{
    public class ExportRecordHolder : BaseObjectHolder<string, EXPORT_RECORD>
    {
        public static readonly ComponentKey Key = new ComponentKey("IES", "ExportRecordHolder");
        /// <summary>
        /// Records are indexed by the ProcessName value, and GetExportRecordByProcessName looks
        /// them up with the same string.
        /// </summary>
        protected override string GetHashKey(EXPORT_RECORD bo) => bo.ProcessName.Value;

        public static ExportRecordHolder CurrentHolder;

        public ExportRecordHolder()
        {
            // Every construction replaces CurrentHolder, except construction of
            // ExportRecordServiceHolder through this base constructor.
            if (!(this is ExportRecordServiceHolder))
                CurrentHolder = this;
            Description = "Холдер процесса выгрузки";
            storedEntity = "IES.EXPORT_RECORD";
        }

        /// <summary>
        /// Returns the stored cache object itself, not a GetTheSame result as the import holder
        /// does. On a miss it writes a trace line and returns null, so callers must check for null.
        /// </summary>
        public EXPORT_RECORD GetExportRecordByProcessName(string processName)
        {
            base.AcquireReaderLock();
            try
            {
                if (innerHashtable.TryGetValue(processName, out EXPORT_RECORD value))
                    return value;
                TraceWrapper.WriteLine("Не удалось найти процесс выгрузки для " + processName + ".");
                return null;
            }
            finally
            {
                // Runs in finally, so the reader lock is released even if the lookup throws.
                base.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Each record is loaded with its name, description, IsSystem flag, and the linked entity's
        /// name and schema.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            var toReturn = base.GetRequiredAttributes();
            toReturn.Add(new Path(EXPORT_RECORD.siaProcessName));
            toReturn.Add(new Path(EXPORT_RECORD.siaProcessDescription));
            toReturn.Add(new Path(EXPORT_RECORD.sipEntities, ENTITIES.siaEntName));
            toReturn.Add(new Path(EXPORT_RECORD.sipEntities, ENTITIES.sipSchema));
            toReturn.Add(new Path(EXPORT_RECORD.siaIsSystem));
            return toReturn;
        }
    }

    public class ExportRecordServiceHolder : ExportRecordHolder
    {
        /// <summary>
        /// Declared with new, so the service holder has its own component key and does not reuse
        /// the base one.
        /// </summary>
        public new static readonly ComponentKey Key = new ComponentKey("IES", "ExportRecordServiceHolder");

        /// <summary>
        /// The base constructor runs first and sets the export-record values; these assignments
        /// then overwrite them with the service entity.
        /// </summary>
        public ExportRecordServiceHolder()
        {
            Description = "Холдер сервисов выгрузки";
            storedEntity = "IES.EXPORT_RECORD_SERVICE";
        }

        /// <summary>
        /// Adds each role's name through the role link table, because GetAccessibleExportServices
        /// reads r.Roles.RoleName.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            var toReturn = base.GetRequiredAttributes();
            toReturn.Add(new Path(EXPORT_RECORD_SERVICE.sicExportRecordServiceRoless, EXPORT_RECORD_SERVICE_ROLES.sipRoles, ROLES.siaRoleName));
            return toReturn;
        }

        /// <summary>
        /// A null user falls back to LocalConfiguration.CurrentUser. A service is kept when at
        /// least one of its role links names a role the user is in, so a service with no role links
        /// is never returned. The query is lazy and runs when it is enumerated.
        /// </summary>
        public System.Collections.Generic.IEnumerable<EXPORT_RECORD_SERVICE> GetAccessibleExportServices(IUsers user = null)
        {
            user = user ?? LocalConfiguration.CurrentUser;
            return GetValues().OfType<EXPORT_RECORD_SERVICE>()
                .Where(es => es.ExportRecordServiceRoless.OfType<EXPORT_RECORD_SERVICE_ROLES>()
                    .Where(r => user.IsInRole(r.Roles.RoleName.Value)).FirstOrDefault() != null);
        }
    }
}
