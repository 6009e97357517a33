// Stand-in for the framework's client settings section (GEst.Client.Configuration): the exe.config's
// <GEst.Client> element, and the starter that reads it and sets up .NET Remoting from the same file.
using System;
using System.Configuration;
using System.Runtime.Remoting;
using GEst.Common;

namespace GEst.Client.Configuration
{
    public partial class ClientSection : ConfigurationSection
    {
        /// <summary>The section of the running program's config file, or null.</summary>
        public static ClientSection Current
        {
            get { return ConfigurationManager.GetSection("GEst.Client") as ClientSection; }
        }

        /// <summary>Type of the main window ("type, assembly"); empty for the framework's own.</summary>
        [ConfigurationProperty("mainForm", DefaultValue = "")]
        public string MainForm
        {
            get { return (string)this["mainForm"]; }
        }
    }

    public partial class GESClientConfigurationSectionStarter : Starter
    {
        /// <summary>Reads the client's .NET Remoting settings (channels, the server's well-known
        /// object) from the program's config file, once.</summary>
        public static void ConfigureRemoting()
        {
            if (RemotingConfiguration.GetRegisteredWellKnownClientTypes().Length > 0)
                return;
            RemotingConfiguration.ApplicationName = "GEst.Client";
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
        }
    }
}
