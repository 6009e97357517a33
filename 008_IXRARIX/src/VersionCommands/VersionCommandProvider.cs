/*
 * Extends the base command list with GetBDVersion and answers that command by writing the
 * formatted version to the process output, while every other process name is handed to the
 * fallback dispatcher.
 */
using IXRARIX.Entities;
using IXRARIX.Server;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using WELTELIN.Server;
using RaldaVia.Server;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using FOMS.Reports.Expressions;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using RaldaVia.Smev;
using RaldaVia.Entities;
using RaldaVia.Kernel;
using System.Security;

namespace VersionCommands
{
    public class VersionCommandProvider : CommandProviderBase
    {
        public override List<CommandPointer> GetCommands()
        {
            List<CommandPointer> pointers = CommandCatalog.GetBaseCommands(this);
            // Appended after the base commands, so the returned list holds them first and
            // GetBDVersion last.
            pointers.Add(new CommandPointer("GetBDVersion", null));
            return pointers;
        }
        public override void Execute(RaldaVia.Common.Process process, ProcessOutput output)
        {
            if (StringComparer.AreEqual(ProcessNameReader.GetName(process), "GetBDVersion"))
            {
                var version = VersionProvider.GetVersion();
                ResponseWriter.Write(output, process, VersionFormatter.Format(version));
                // Returning keeps the handled version request from also reaching the fallback
                // dispatcher below.
                return;
            }
            FallbackDispatcher.Dispatch(this, process, output);
        }
    }
}
