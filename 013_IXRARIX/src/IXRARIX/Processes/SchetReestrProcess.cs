using System;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Processes of an invoice register that SchetReestrProcessHandler runs on the server, the register's ID as
    /// their object: SchetZapIdentification identifies its records, SchetOuterRecalc recalculates an outgoing MTR invoice, SchetOutIDRecalc its record IDs,
    /// SchetActItemAdd adds its refused cases to its act.
    /// </summary>
    public static class SchetReestrProcess
    {
        public const string SchetZapIdentificationName = "SchetZapIdentification";

        /// <summary>The register's records identified (sp_SchetZapIdentification).</summary>
        public static ProcessOutput SchetZapIdentificationRun(Guid schetID)
        {
            return new Process(SchetZapIdentificationName, schetID).Run();
        }

        public const string SchetOuterRecalcName = "SchetOuterRecalc";

        public static Process SchetOuterRecalcCreate(Guid schetID)
        {
            return new Process(SchetOuterRecalcName, schetID);
        }

        public static ProcessOutput SchetOuterRecalcRun(Guid schetID)
        {
            return SchetOuterRecalcCreate(schetID).Run();
        }

        public const string SchetActItemAddName = "SchetActItemAdd";

        /// <summary>The refused cases of the register added to its act (sp_SchetActItemAdd).</summary>
        public static Process SchetActItemAddCreate(Guid schetID, Guid schetActID)
        {
            var process = new Process(SchetActItemAddName, schetID);
            process.SetParameterValue("AddSchetActID", schetActID);
            return process;
        }

        public static ProcessOutput SchetActItemAddRun(Guid schetID, Guid schetActID)
        {
            return SchetActItemAddCreate(schetID, schetActID).Run();
        }

        public const string SchetOutIDRecalcName = "SchetOutIDRecalc";

        public static Process SchetOutIDRecalcCreate(Guid schetID)
        {
            return new Process(SchetOutIDRecalcName, schetID);
        }

        public static ProcessOutput SchetOutIDRecalcRun(Guid schetID)
        {
            return SchetOutIDRecalcCreate(schetID).Run();
        }
    }
}
