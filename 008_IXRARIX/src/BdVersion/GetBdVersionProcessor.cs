/*
 * Registers a "GetBDVersion" function and answers it by writing the configured BD info version to
 * the output; other names fall through to the base class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RaldaVia.Common;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Tools;

namespace BdVersion
{
    public class GetBdVersionProcessor : FunctionProviderBase
    {
        #region Overrides of FunctionProviderBase

        public override List<Actions.ISProcessInfo> GetFunctionList()
        {
            List<Actions.ISProcessInfo> plist = base.GetFunctionList();
            // Casting null to string picks the constructor overload that takes a string.
            plist.Add(new Actions.ISProcessInfo("GetBDVersion", (string)null));
            return plist;
        }


        public override void Execute(RaldaVia.Common.Process process, ProcessOutput output)
        {
            string name = Globals.MessageProcessor(process);
            if (NamesEqual(name, "GetBDVersion"))
            {
                var currentVersion = Globals.Ini.BDInfoVersion();
                OutputUtils.AddValue(output, process, Funcs.Convert(currentVersion));
                // Return so the base class does not handle this request too.
                return;
            }
            base.Execute(process, output);
        }
        #endregion
    }
}
