/*
 * Supplies a fixed table that pairs process names with the entity type names they apply to, by
 * overriding GetProcessTableEntries from CutProcessBase.
 */
using System.Collections.Generic;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using IES.MetaFilter;
using IES.SchemaContainer.SchemaAccess;
using IXRARIX.Common;
using IXRARIX.Common.Entities;
using IES.Process;
using System.Windows;
using RaldaVia.Crypto;
using FOMS;

namespace App.MedicalBilling.Export
{
    class ExportProcessProvider : CutProcessBase
    {
        public override List<ProcessDescriptor> GetProcessTableEntries()
        {
            // A new list is built on each call, so changing one result does not affect later
            // calls. One process is listed for two entity types, and IES.MTR_SCHET_OUT carries
            // three processes, so neither name alone identifies an entry.
            return new List<ProcessDescriptor>
                {
                    new ProcessDescriptor("CreateMtrSchetOutProcess","IES.MTR_SCHET_LPU"),
                    new ProcessDescriptor("CreateMtrSchetOutProcess","IES.MEDICAL_ACT"),
                    new ProcessDescriptor("CreateMtrSchetOutFileProcess","IES.MTR_SCHET_OUT"),
                    new ProcessDescriptor("CreateMtrSchetOutCorrectProcess","IES.MTR_SCHET_OUT"),
                    new ProcessDescriptor("CreateCanCreateCorrectProcess","IES.MTR_SCHET_OUT"),
                    new ProcessDescriptor("SetZapOKATOProcess","IES.OMS_SCHET_ZAP")
                };
        }
    }
}
