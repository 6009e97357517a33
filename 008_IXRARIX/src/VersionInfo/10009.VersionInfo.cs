/*
 * Adds a GetBDVersion operation to the HotControlProcess handler and answers it with "database
 * version:extended version" text in the process output; any other step is passed to the base
 * Execute.
 */
namespace VersionInfo {
    using System;
    using System.Collections.Generic;
    using RaldaVia.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Tools;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using KernelHandlers;
    using FOMS_algorithms.Extensions;
    using FOMS_algorithms.Entities;
    using FOMS_commons.WorkFlow.Processes.Parameters;
    using FOMS_commons.WorkFlow.Processors.Providers.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.ObjectGraphProcessing.NHapiProcessing;
    using FOMS_commons.WorkFlow.Processors.Parsing.ObjectGraphProcessing.HL7Parsing;
    using FOMS_commons.WorkFlow.Processors.Parsing.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing.Inner;
    using FOMS_commons.WorkFlow.Processors.Saving.ObjectGraphProcessing;
    using FOMS_commons.WorkFlow.Processors.Saving.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions.CryptoExtensions;
    using IXRARIX.Server.WorkFlow.Parameters;
    using RaldaVia.Entities.Helpers;
    using ProcessDescriptor = a233b5a15bf34d4f85cd8e4f285b014f.ProcessDescriptor;
    
    /// <summary>
    /// Класс сводного статуса версий БД
    /// </summary>
    public class BdVersionProcess : __n73f055fec94a674345847502.HotControlProcess
    {
        #region HotControlProcess implementation
        
        /// <summary>
        /// Получить массив поддерживаемых операций
        /// </summary>
        public override List<ProcessDescriptor> GetProcessList()
        {
            List<ProcessDescriptor> methodsArray = base.GetProcessList();
            methodsArray.Add(new ProcessDescriptor("GetBDVersion"));
            return methodsArray;
        }
        
        /// <summary>
        /// Происходит при выполнении определённого шага процесса
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результат выполнения шага</param>
        public override void Execute(Process sender, ProcessOutput e)
        {
            // The method name is matched case-insensitively as a substring.
            if (sender.GetProcessLogMethodName().ContainsIgnoreCase("GetBDVersion"))
            {
                Version version = GetBDVersion();
                Version extVersion = GetExtBDVersion();
                string versionText = ((version != null) ? version.ToString() : null) ?? "нет подключения";
                e.AddProcessOutputData(sender, string.Format("{0}:{1}", versionText, extVersion));
                // Returning here keeps the base Execute from also handling this step.
                return;
            }
            base.Execute(sender, e);
        }
        
        #endregion
    }
}
