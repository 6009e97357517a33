/*
 * Adds a GetBDVersion command and answers it by writing the formatted version to the output, while
 * any other process goes to the fallback chain.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using db58a503e0f0440ebdffa73fa4d2f1bc;
using __na28111a40f7f5b6363b86a16;
using __nac48cc021fb0a62d0b9e63df;


namespace Versioning
{
	
	public class BdVersionCommand : CommandBase
	{
		public override List<CommandDescriptor> GetCommands()
		{
			// Starts from the list that CommandCatalog.psl builds, so GetBDVersion is added after
			// those entries.
			List<CommandDescriptor> list = 
CommandCatalog.psl(this);
			list.Add(new CommandDescriptor("GetBDVersion", (string)null));
			return list;
		}

		public override void Execute(Process processTemplate, ProcessOutput processOutput)
		{
			if (StringChecks.evs(ProcessReader.ivx(processTemplate), "GetBDVersion"))
			{
				Version bdVersion = 
VersionInfo.psn();
				
OutputWriter.jfv(processOutput, processTemplate, 
VersionFormatter.euh(bdVersion));
			}
			else
			{
				
FallbackChain.psp(this, processTemplate, processOutput);
			}

		}
	}
}
