/*
 * Assembles the background-task list for this catalog by taking the list that
 * ProcessListBuilder.GetDependencies returns for this instance and appending fixed
 * WorkflowMarkerType entries, each pairing a process name with an optional second string or null.
 */
using System.Collections.Generic;

namespace FomsHl7Handlers
{
    /// <summary>
    /// Фоновые задачи FOMS/Server/HL7
    /// </summary>
    internal sealed class Hl7ProcessCatalog : ProcessCatalogBase
    {
        /// <summary>
        /// Зависимость фоновых задач FOMS/Server/HL7
        /// </summary>
        public override List<WorkflowMarkerType> GetProcesses()
        {
            // The entries below go onto the returned list itself, so they follow whatever
            // GetDependencies already put there.
            List<WorkflowMarkerType> lstTypeLink = ProcessListBuilder.GetDependencies(this);
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP1_Process", null));
            // A process name may appear more than once, with null and with a second string; List
            // keeps every pair.
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP2_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP4_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP6_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZP9_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZPR_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // FOMS_HL7_A08_Process gets three entries: two second strings and null.
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_A08_Process", null));
            lstTypeLink.Add(new WorkflowMarkerType("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return lstTypeLink;
        }
    }
}
