// Stand-in for the framework's client settings section (GEst.Client.Configuration): the exe.config's
// <GEst.Client> element (the main window, the features the client hands its modules), and the starter
// that reads it and sets up .NET Remoting from the same file.
using System;
using System.Collections;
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

        /// <summary>The features that are on: <c>&lt;features&gt;&lt;add name="RecalcSchet" /&gt;...&lt;/features&gt;</c>.</summary>
        [ConfigurationProperty("features")]
        public FeatureElementCollection Features
        {
            get { return (FeatureElementCollection)this["features"]; }
        }

        /// <summary>The features table the client hands each module (InitializeModule, FeatureSettingsInitialization):
        /// each listed name, on; empty without the section.</summary>
        public static Hashtable GetFeatures()
        {
            var features = new Hashtable();
            if (Current != null)
                foreach (FeatureElement feature in Current.Features)
                    features[feature.Name] = true;
            return features;
        }
    }

    public partial class FeatureElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }
    }

    [ConfigurationCollection(typeof(FeatureElement))]
    public partial class FeatureElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new FeatureElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((FeatureElement)element).Name;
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
