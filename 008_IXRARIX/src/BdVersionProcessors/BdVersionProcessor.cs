/*
 * Answers the "GetBDVersion" command by writing the formatted version as the result, and passes
 * every other command to the forwarding processor. The command list is whatever the registry
 * returns for this instance, with that name added.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Versioning;

namespace BdVersionProcessors
{
    /// <summary>Обработчик запроса версии БД</summary>
    public class BdVersionProcessor : ProcessProviderBase
    {
        /// <summary>Функция получения списка обрабатываемых комманд</summary>
        public override List<ProcessDefinition> GetProcessDefinitions()
        {
            List<ProcessDefinition> definitions = ProcessDefinitionRegistry.GetDefinitions(this);
            // The name is appended to the registry's list, so this processor advertises it
            // together with the registry's definitions.
            definitions.Add(new ProcessDefinition("GetBDVersion", null));
            return definitions;
        }
        /// <summary>Функция обработки сообщений</summary>
        public override void Process(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {

            // Only this exact command is served here. Any other name, including unknown ones, goes
            // to forwarding.
            if (StringMatcher.Matches(ProcessNames.GetName(process), "GetBDVersion"))
            {
                Version version = VersionInfo.GetVersion();
                ProcessOutputWriter.WriteResult(output, process, VersionFormatter.Format(version));
            }
            else
            { ForwardingProcessor.Forward(this, process, output); }
        }
    }
}
