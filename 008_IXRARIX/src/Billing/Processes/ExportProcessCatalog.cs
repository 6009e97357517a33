/*
 * Supplies a fixed catalog of six process definitions, each pairing a process name string with an
 * entity name string, by overriding the base catalog's GetProcesses. A caller gets a new list on
 * every call, so changing the returned list does not affect later calls.
 */
using System.Collections.Generic;
using System.Data.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using IXRARIX.Entities;
using FOMS.Entities.SD.Trigger;
using FOMS.Entities.SD.Scope;
using RaldaVia.Query;
using RaldaVia.Query.Criterion;
using RaldaVia.EntityManager;
using RaldaVia.Message;
using RaldaVia.Reporting;
using FOMS.Entities.SD.Query;
using WELTELIN.SD.Classes.Classes;
using IES.SD.Classes.Classes;
using IES.SD.Classes.Classes.MedObjects;
using FOMS.Entities.SD.Report;
using FOMS.SD.Types.Process;
using RaldaVia.Crypto;
using FOMS.Entities.SD.Rule;
using WELTELIN.Server.Tools;
using FOMS.Entities.SD.ReportParam;
using FOMS.Entities;
using FOMS.Entities.SD.WELTELIN;
using IXRARIX.Server.QueueReport;
using System.ServiceModel;
using System.Net.Security;
using NHapi.Model.V25.Group;
using BusinessDiagramModel;
using BusinessDiagramModel.Entities;
using BusinessDiagramModel.Values;
using BusinessDiagramModel.Elements;
using BusinessDiagramModel.Manager;
using BusinessDiagramModel.Diagram;
using DynRest = BusinessDiagramModel.DynRest;
using IXRARIX.Server.Message;
using INS.Entities;
using IXRARIX.Server.Types;
using FOMS_Commons.Types;
using RaldaVia.Types.SdFiles;
using IXRARIX.Entities.Account;
using IXRARIX.Entities.CL;
using IXRARIX.Server.Bookkeeping;
using WELTELIN;
using RaldaVia.Architecture.Aspects.Security;
using RaldaVia.Architecture.Aspects.Security.Attributes;
using foms = FOMS.Commons;
using RaldaVia.Server;
using FOMS.Entities.WELTELIN;
using Pc.Shared.Barcode;

namespace Billing.Processes
{
    /// <summary>
    /// Holds no fields of its own; its whole content is the list built in GetProcesses, so adding
    /// or removing a process means editing an entry there.
    /// </summary>
    class ExportProcessCatalog: ProcessingBase.ProcessCatalogBase
    {
        /// <summary>
        /// Builds the list from string literals only, so a misspelled process or entity name is not
        /// checked here.
        /// </summary>
        public override List<ProcessModel.ProcessDefinition> GetProcesses()
        {
            // Pairs are not unique by either part: CreateMtrSchetOutProcess is listed for two
            // entity names, and IES.MTR_SCHET_OUT appears with three process names. A lookup keyed
            // on only one part would therefore find several entries, returned in the order written
            // here.
            return new List<ProcessModel.ProcessDefinition>()
            {
                new ProcessModel.ProcessDefinition("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
                new ProcessModel.ProcessDefinition("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
                new ProcessModel.ProcessDefinition("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDefinition("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDefinition("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),
                new ProcessModel.ProcessDefinition("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")
            };
        }
    }
}
