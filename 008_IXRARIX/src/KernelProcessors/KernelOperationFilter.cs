/*
 * Kernel insert, update and delete processes reach default processing only when the processor
 * found under "BASE_OBJECT_PROCESSOR" is a BaseObjectProcessor. All other processes pass straight
 * through.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Versioning;

namespace KernelProcessors
{
    /// <summary>Фильтр операций ядра</summary>
    internal class KernelOperationFilter : ProcessorBase
    {
        /// <summary>Функция, выполняемая при обработке сообщения</summary>
        public override void Process(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            String name = ProcessNames.GetName(process);
            if (StringMatcher.Matches(name, "KERNEL_INSERT") || StringMatcher.Matches(name, "KERNEL_UPDATE") || StringMatcher.Matches(name, "KERNEL_DELETE"))
            {
                // A null lookup result also fails the is test. In that case the method returns
                // without writing anything to the output.
                if (!(ProcessLookup.FindProcessor(process, "BASE_OBJECT_PROCESSOR") is BaseObjectProcessor)) return;
            }
            DefaultProcessing.Process(this, process, output);
        }
    }
}
