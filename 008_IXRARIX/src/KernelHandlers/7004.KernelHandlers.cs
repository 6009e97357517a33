/*
 * Wraps the base unload process so that kernel insert, update and delete steps run only when the
 * process carries a BaseObjectProcessor under "BASE_OBJECT_PROCESSOR"; every other step goes
 * straight to the base Execute.
 */
namespace KernelHandlers {
    using RaldaVia.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Tools;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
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
    
    /// <summary>
    /// Класс для выгрузки данных сущностей (таблиц)
    /// </summary>
    internal class KernelChangeHandler : b35049499a5e4277aa92e7fae36793e1.KernelEntitiesUnloadProcess
    {
        public override void Execute(RaldaVia.Common.Process sender, RaldaVia.Common.ProcessOutput e)
        {
            string processExecuteMethodName = sender.GetProcessLogMethodName();
            // The method name is matched case-insensitively as a substring, so any name containing
            // KERNEL_INSERT, KERNEL_UPDATE or KERNEL_DELETE is gated.
            if (((processExecuteMethodName.ContainsIgnoreCase("KERNEL_INSERT") || processExecuteMethodName.ContainsIgnoreCase("KERNEL_UPDATE")) 
                        || processExecuteMethodName.ContainsIgnoreCase("KERNEL_DELETE")))
            {
                // A missing free object also fails the is-check, so those steps return without
                // doing anything or adding output.
                if ((!(sender.GetFreeObject("BASE_OBJECT_PROCESSOR") is c1f3b506947941358a5f5e91c1a8da2d.BaseObjectProcessor)))
                {
                    return;
                }
            }
            base.Execute(sender, e);
        }
    }
}
