/*
 * Adds the GetBDVersion process to the inherited server-version handler and routes every other
 * process name back to the base Execute.
 */
using System.Collections.Generic;
using IXRARIX.Server.ProcessDiagram;
using RaldaVia.Common;
using RaldaVia.Server;

namespace IXRARIX.Server.Handlers;

public class GetIESServerVersionHandler: GetServerVersionHandler
{
    public const string GetBDVersion = nameof(GetBDVersion);
    
    public override List<GEst.Common.ProcessKey> GetProcessKeys()
    {
        var res = base.GetProcessKeys();
        res.Add(new GEst.Common.ProcessKey(GetBDVersion, null));

        return res;
    }

    public override void Execute(Process process, ProcessOutput processOutput)
    {
        switch (process.Name)
        {
            case GetBDVersion:
                var bdVersion = ComponentsDiagram.ServerVersion;
                var clientDbVersion = ComponentsDiagram.ClientVersion;
                // The result has the form "server:client", with "нет подключения" in place of the
                // server part when ComponentsDiagram.ServerVersion is null.
                processOutput[process] = $"{bdVersion?.ToString() ?? "нет подключения"}:{clientDbVersion}";
                break;
            default:
                base.Execute(process, processOutput);
                break;
        }
    }
}
