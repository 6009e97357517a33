namespace GraphicObjects.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class DocumentPrintSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DocumentPrintSettings defaultInstance = ((DocumentPrintSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DocumentPrintSettings())));
        
        public static DocumentPrintSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrintSettings {
            get {
                return ((string)(this["PrintSettings"]));
            }
            set {
                this["PrintSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SettingsFormX {
            get {
                return ((int)(this["SettingsFormX"]));
            }
            set {
                this["SettingsFormX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SettingsFormY {
            get {
                return ((int)(this["SettingsFormY"]));
            }
            set {
                this["SettingsFormY"] = value;
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
