/*
 * Supplies a fixed set of process-to-table pairings by overriding GetProcessTableMaps from
 * ProcessProviderBase, so each named process is tied to the tables it is mapped to.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;
using System.IO.Compression;
using IXRARIX;


namespace MedicalExport
{
    class ExportProcessList : ProcessProviderBase
    {
        public override System.Collections.Generic.List<ProcessModel.ProcessTableMap> GetProcessTableMaps()
        {
         // A new list of six pairs is built on every call; the mapping is many-to-many, as
         // CreateMtrSchetOutProcess maps to two tables and IES.MTR_SCHET_OUT is shared by three
         // processes.
         return new System.Collections.Generic.List<ProcessModel.ProcessTableMap>(){new ProcessModel.ProcessTableMap("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"), new ProcessModel.ProcessTableMap("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"), new ProcessModel.ProcessTableMap("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"), new ProcessModel.ProcessTableMap("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessModel.ProcessTableMap("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessModel.ProcessTableMap("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")};
        }
 }
}
