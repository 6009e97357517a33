/*
 * Builds the list of process routes for HL7 messages, each pairing an action name with an optional
 * condition key. It takes the routes that CatalogBuilder.CreateRoutes returns for this catalog and
 * appends a fixed set of entries to that same list.
 */
using System.Collections.Generic;

namespace FomsHl7Handlers
{
    /// <summary>
    ///  Список действий с сообщениями HL7
    /// </summary>
    internal sealed class FomsHl7Handlers2 : Processing.ProcessCatalogBase
    {
        /// <summary>
        /// Ключ(name) действия и ключ(condition) условия выполнения действия (Метод, выполняемый в итераторе)
        /// </summary>
        /// <returns>Список ключей(name) действия и ключей(condition) условия выполнения действия</returns>
        public override List<Messaging.ProcessRoute> GetProcessRoutes()
        {
            // The fixed routes below are appended after whatever this base list already holds.
            List<Messaging.ProcessRoute> __result = CatalogBuilder.CreateRoutes(this);
            // запись в __result необходимых back-end действий
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP1_Process", null));
            // An action name may appear more than once. FOMS_HL7_ZP1_Process gets one route with a
            // null condition and one with IES.POLICY_PACK.
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP2_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP4_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP6_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZP9_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZPR_Process", null));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // FOMS_HL7_A08_Process is listed three times: twice with condition keys and once with
            // null.
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_A08_Process", null));
            // FOMS_HL7_A03_Process is added only with the IES.ZAGS_PACK condition.
            __result.Add(new Messaging.ProcessRoute("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return __result;
        }
    }

}
