/*
 * Client module whose hooks all return at once: the InitializeModule and Prepare overrides skip
 * their base versions, and DefineCommands, a plain public method rather than an override, leaves
 * the command collection untouched.
 */
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Client;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using System.Security.Cryptography;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class MedicalExpertiseExpertPayClientModule : ClientModuleBase
    {
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
