/*
 * Per-class client modules that attach named commands to a CommandCollection according to the
 * business object's ClassName, or that override PerformCommands with empty bodies. Each
 * DefineCommands switch adds commands only for the class names it lists and leaves the collection
 * untouched for any other name. Where a third argument is passed to Add, it is the object's
 * IsBOPersist flag. The modules share no state, and each call works only on the collection and
 * object it is given.
 */
using IXRARIX.Client.ViewModels;
using IXRARIX.Client.ViewModels.MKH;
using IXRARIX.Client.ViewModels.MKH.PregnancyRegistration;
using IXRARIX.Client.Views;
using IXRARIX.Client.Views.Reports;
using IXRARIX.Common.Managers;
using System.Collections;
using Microsoft.Win32;
using RaldaVia.Client;
using RaldaVia.Common.Services;
using RaldaVia.Common.Translit;
using RaldaVia.Common.Utils;
using RaldaVia.Entities;
using RaldaVia.Entities.Reports;
using RaldaVia.WinForms.Controls;
using RaldaVia.SDProcessing;
using IXRARIX.Common.ClientEvents.MKH;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;
using RaldaVia.Common.ClientEvents;
using IXRARIX.Client.ViewModels.ReportSelector;
using IXRARIX.Client.ViewModels.Views.File;
using IXRARIX.Client.ViewModels.Edit;
using WELTELIN.Client.ViewModels;
using IXRARIX.Client.ViewModels.Report;
using RaldaVia.Common.Services;
using RaldaVia.Entities;
using IXRARIX.Common.Managers;
using RaldaVia.Client;
using IXRARIX.Client.ViewModels;
using IXRARIX.Client.Views;
using SD.IEMK.Common.Managers;
using RaldaVia.Common.Models.MSG;

namespace IXRARIX.Client
{
    /// <summary>
    /// Only a "GKS" object gets a command here: "Fetch" is added, and DataBound is set to true on
    /// the value Add returns.
    /// </summary>
    class CrutchClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch (bo.ClassName)
            {
                case "GKS": collection.Add("Fetch", false).DataBound = true; break;
                default: break;
            }
        }
    }

    class DispDirectClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch (bo.ClassName)
            {
                // "AtRest" receives bo.IsBOPersist as its third argument, so that argument tracks
                // the persistence flag of the object being handled.
                case "DN": collection.Add("AtRest", false, bo.IsBOPersist); break;
                default: break;
            }
        }
    }

    class CancerReestrClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch(bo.ClassName)
            {
                // This switch has no default branch, but the effect matches the other modules: any
                // class name other than "CancerReestr" adds nothing.
                case "CancerReestr": collection.Add("LinkRepr", false, bo.IsBOPersist); break;
            }
        }
    }

    class DnListClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch (bo.ClassName)
            {
                // For "DNList", "Generate" is added with false and the object's IsBOPersist flag,
                // as "AtRest" is in the DN module.
                case "DNList": collection.Add("Generate", false, bo.IsBOPersist); break;
                default: break;
            }
        }
    }


    class ViewForForeignSMOClientModule : ClientModuleBase
    {
        /// <summary>
        /// The empty override does not call the base method, so the base PerformCommands never runs
        /// for this module.
        /// </summary>
        public override void PerformCommands(CommandCollection commands, Hashtable features)
        {
        }
    }

    class ControlRegistrationClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch(bo.ClassName)
            {
                // "DispAssignment" gets two commands; "ProcessSelected" uses the one-argument Add,
                // while "LoadAssignment" passes false.
                case "DispAssignment": collection.Add("ProcessSelected"); collection.Add("LoadAssignment", false); break;
            }
        }
    }

    class SurveyClientModule : ClientModuleBase
    {
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            switch (bo.ClassName)
            {
                // A "Survey" object gets both "Generate" and "StageRefresh"; only "StageRefresh"
                // receives the IsBOPersist flag.
                case "Survey": collection.Add("Generate"); collection.Add("StageRefresh", false, bo.IsBOPersist); break;
                case "SurveyAnswer": collection.Add("ShowAnswers"); break;
                default: break;
            }
        }
    }

    class EconomistCashieringClientModule : ClientModuleBase
    {
        /// <summary>
        /// Like the other empty overrides, this one skips the base PerformCommands entirely.
        /// </summary>
        public override void PerformCommands(CommandCollection commands, Hashtable features) { }
    }

    class VCRSClientModule : ClientModuleBase
    {
        /// <summary>
        /// The base PerformCommands is not called from this empty body.
        /// </summary>
        public override void PerformCommands(CommandCollection commands, Hashtable features) { }
    }

    class IEMKClientModule : ClientModuleBase
    {
        /// <summary>
        /// This empty override also leaves the commands and features arguments unused.
        /// </summary>
        public override void PerformCommands(CommandCollection commands, Hashtable features)
        {
        }
    }
}
