// Stand-in for the framework's declarations on a client module class (GEst.Client.ClientModules):
// Loader names a process (and entity) the module takes part in, as its GetProcessKeys lists them;
// Feature names a feature key a user's configuration may switch on, with its caption.
using System;

namespace GEst.Client.ClientModules
{
    public enum LoaderActivation
    {
        OnClient,
        OnServer
    }

    public enum LoaderLevel
    {
        Low,
        Normal,
        High
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class LoaderAttribute : Attribute
    {
        public LoaderActivation Activation { get; set; }
        public LoaderLevel Level { get; set; }
        /// <summary>The process name.</summary>
        public string Context { get; set; }
        /// <summary>The entity, or null for any object.</summary>
        public string Type { get; set; }
        public bool CheckAccessRight { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class FeatureAttribute : Attribute
    {
        public FeatureAttribute(string key, string caption)
        {
            Key = key;
            Caption = caption;
        }

        public string Key { get; private set; }
        public string Caption { get; private set; }
    }
}
