using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Entities.Holders
{
    /// <summary>
    /// Cache of control-type classifier records keyed by their ID.
    /// </summary>
    public class F006Holder : BaseObjectHolder<Guid, F006_CONTROL_TYPE>
    {
        public F006Holder()
        {
            Description = "Холдер классификаторов видов контроля";
            storedEntity = "IES.F006_CONTROL_TYPE";
            // Temp-table mode is on only on the server side.
            TempTableMode = Starter.CurrentStarter.IsServerSide;
            refreshMode = RefreshMode.Batch;
            CurrentHolder = this;
        }

        public override IList<ComponentKey> GetReferences()
        {
            var toReturn = base.GetReferences();
            if (Starter.CurrentStarter.IsServerSide)
            {
                // Only the server-side holder depends on PostponedDeleteEntityHolder.
                toReturn.Add(new ComponentKey("IES", "PostponedDeleteEntityHolder"));
            }
            return toReturn;
        }

        public static F006Holder CurrentHolder;

        protected override PathsCollection GetRequiredAttributes()
        {
            var toReturn = base.GetRequiredAttributes();
            toReturn.Add(new Path(F006_CONTROL_TYPE.siaIDVID));
            toReturn.Add(new Path(F006_CONTROL_TYPE.siaVIDNAME));
            toReturn.Add(new Path(F006_CONTROL_TYPE.siaDATEBEG));
            toReturn.Add(new Path(F006_CONTROL_TYPE.siaDATEEND));
            toReturn.Add(new Path(F006_CONTROL_TYPE.sichControlType));
            return toReturn;
        }

        /// <summary>
        /// Among records with this IDVID, the open one (the earliest DATEBEG of them) wins. The
        /// closed record with the latest DATEEND is used only when none is open. With no match the
        /// result is null.
        /// </summary>
        public F006_CONTROL_TYPE GetInstanceByIDVID(int idvid)
        {
            F006_CONTROL_TYPE instanceWithDateBeg = null;
            F006_CONTROL_TYPE instanceWithDateEnd = null;
            DateTime? dateBeg = null;
            DateTime? dateEnd = null;
            // The records are read under the holder's reader lock (GetValues), since a batch
            // refresh may rewrite the cache meanwhile.
            foreach (var instance in GetValues().Where(x => x.IDVID.Value == idvid))
            {
                if (!instance.DATEEND.IsNull)
                {
                    // The comparison is strict, so on equal end dates the first record seen is
                    // kept.
                    if (dateEnd == null || dateEnd.Value < instance.DATEEND.Value)
                    {
                        dateEnd = instance.DATEEND.Value;
                        instanceWithDateEnd = instance;
                    }
                }
                else if (dateBeg == null || dateBeg.Value > instance.DATEBEG.Value)
                {
                    dateBeg = instance.DATEBEG.Value;
                    instanceWithDateBeg = instance;
                }
            }
            return (instanceWithDateBeg ?? instanceWithDateEnd)?.GetTheSame(GetRequiredAttributes());
        }

        protected override Guid GetHashKey(F006_CONTROL_TYPE bo) => bo.F006ControlTypeID.Value;
    }
}
