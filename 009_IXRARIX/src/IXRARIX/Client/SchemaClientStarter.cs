/*
 * Registers this schema's classes, expression lexems, holders, forms and client modules with the
 * RaldaVia client framework, and installs TrueType fonts shipped next to the executable.
 * RegisterClassTypes fills the class registry and the lexem manager. ClientModuleSchemaSpecificReg
 * maps ObjectIds to concrete types, most of them keyed by Settings.SchemaName, so any later lookup
 * must use the same schema name and the same literal string. LoadingStartActions copies each .ttf
 * from the executable's folder to the temp directory, registers it in the machine font key,
 * deletes the original, and then broadcasts a font-change message. The other two start hooks do
 * nothing.
 */
using System;
using System.IO;
using System.Windows;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using IXRARIX.Expression;
using IXRARIX.UserArm;
using RaldaVia.Client.UserInterface;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using System.Configuration;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using GEst.UI.ObjectList;
using Microsoft.Win32;
using RaldaVia.Client.UserInterface.Settings;
using RaldaVia.Client;
using RaldaVia.Entities.Components;


namespace IXRARIX.Client
{
    /// <summary>
    /// Schema starter that the framework's ClientStarter works through; every override below is a
    /// hook of the base ClientSchemaStarter.
    /// </summary>
    public class SchemaClientStarter : RaldaVia.Client.ClientSchemaStarter
    {
        /// <summary>
        /// Only forwards the starter to the base class; all registration happens in the overrides,
        /// not here.
        /// </summary>
        public SchemaClientStarter(RaldaVia.Client.ClientStarter starter) : base(starter)
        {
        }

        /// <summary>
        /// Returns the same Settings.SchemaName that the ObjectIds in ClientModuleSchemaSpecificReg
        /// are built from, so the schema name and the keys stay consistent.
        /// </summary>
        public override string SchemaName
        {
            get { return Settings.SchemaName; }
        }

        public override void RegisterClassTypes()
        {

            // Bulk-registers the object types described by the schema's ClassConductor before the
            // individual classes below are added by name.
            ObjectType.RegisterObjectTypes(IXRARIX.Entities.SchemaEntities.ClassConductor);

            // Each conversion function is registered twice under one identical string, once as a
            // class and once as a lexem, so class lookups and lexem lookups resolve to the same
            // type.
            this.RegisterClass<UnixTimeToTimestamp>("UnixTimeToTimestamp");
            ClientLexemManager.Instance.RegisterLexem<UnixTimeToTimestamp>("UnixTimeToTimestamp");
            this.RegisterClass<TimestampToUnixTime>("TimestampToUnixTime");
            ClientLexemManager.Instance.RegisterLexem<TimestampToUnixTime>("TimestampToUnixTime");

            //Объекты плановых файлов
            this.RegisterClass<IXRARIX.Processes.PlanFact.LinkAttributeKey>("LinkAttributeKey");
            // Plan-fact classes are keyed by literal strings, so renaming a type leaves its
            // registration key unchanged unless the string is edited too.
            this.RegisterClass<SingleResult>("SingleResult");
            this.RegisterClass<QueueResult>("QueueResult");
            this.RegisterClass<PlanColumn>("PlanColumn");
            this.RegisterClass<PlanSection>("PlanSection");
            this.RegisterClass<PlanPosition>("PlanPosition");
            this.RegisterClass<PlanFactList>("PlanFactList");
            this.RegisterClass<UnloadSchetSettings>("UnloadSchetSettings");
            this.RegisterClass<UnloadSchetType>("UnloadSchetType");
            this.RegisterClass<RabbitWatcherHolderDict>("RabbitWatcherHolderDict");
        }

        public override void ClientModuleSchemaSpecificReg()
        {
            // These holders and forms use their own predefined Key values instead of an ObjectId
            // built from the schema name.
            this.RegisterObjectType(ParametersHolder.Key, typeof(ParametersHolder));
            // Maps the framework's generic MainForm key to this schema's UserArm.MainForm, so
            // anything that resolves the standard main-form key gets the schema's form.
            this.RegisterObjectType(RaldaVia.Client.UserInterface.MainForm.Key, typeof(IXRARIX.UserArm.MainForm));

            // Reads the "StandardListStyles" configuration section; if the section is absent,
            // GetSection returns null and CurrentHolder becomes null, and a section of another
            // type makes the cast throw InvalidCastException.
            StylesHolder.CurrentHolder = (StylesHolder)ConfigurationManager.GetSection("StandardListStyles");
            this.RegisterObjectType(DiagramForm.Key, typeof(DiagramForm));
            this.RegisterObjectType(ProcessTracker.Key, typeof(ProcessTracker));

            // From here on, each key is ObjectId(schema name, literal string); callers must use
            // the string exactly as written here to get the mapped type.
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "CompanySettingsHolder"), typeof(CompanySettingsHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FilterHolder"), typeof(FilterHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "F014DenyReasonHolder"), typeof(F014DenyReasonHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "TempPolicyPeriodsHolder"), typeof(TempPolicyPeriodsHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FactCalcSettingHolder"), typeof(FactCalcSettingHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PlanCutHolder"), typeof(PlanCutHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MedicalExpertiseFolderHolder"), typeof(MedicalExpertiseFolderHolder));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "F006Holder"), typeof(F006Holder));

            #region ClientModule  

            // Client modules are registered the same way; the key string usually equals the type
            // name, but lookups depend on the string, not on the type.
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "HolidayClientModule"), typeof(HolidayClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "LocalAdminClientModule"), typeof(LocalAdminClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ActsUnloadClientModule"), typeof(ActsUnloadClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "CancerReestrClientModule"), typeof(CancerReestrClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ContractClientModule"), typeof(ContractClientModule)); 
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ControlRegistrationClientModule"), typeof(ControlRegistrationClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ControlRegistrationClientModuleSecondLevel"), typeof(ControlRegistrationClientModuleSecondLevel)); 
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "DiagramViewerClientModule"), typeof(DiagramViewerClientModule)); 
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "DispDirectClientModule"), typeof(DispDirectClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "DnListClientModule"), typeof(DnListClientModule)); 
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "EconomistMTRextClientModule"), typeof(EconomistMTRextClientModule));   
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "EconomistOMSClientModule"), typeof(EconomistOMSClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ExpertiseFiltersEditiorClientModule"), typeof(ExpertiseFiltersEditiorClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ExpertiseResultLoadClientModule"), typeof(ExpertiseResultLoadClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FlkSchemaClientModule"), typeof(FlkSchemaClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FSSClientModule"), typeof(FSSClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "JournalClientModule"), typeof(JournalClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "LoadPaymentClientModule"), typeof(LoadPaymentClientModule));   
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "LpuImportClientModule"), typeof(LpuImportClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MainOfficeClientModule"), typeof(MainOfficeClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MedicalExpertiseClientModule"), typeof(MedicalExpertiseClientModule));   
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MedicalExpertiseMTRbyHandClientModule"), typeof(MedicalExpertiseMTRbyHandClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MedicalExpertiseQualityClientModule"), typeof(MedicalExpertiseQualityClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "OncologyClientModule"), typeof(OncologyClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PatientClientModule"), typeof(PatientClientModule)); 
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyERZClientModule"), typeof(PolicyERZClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyManualExpertiseClientModule"), typeof(PolicyManualExpertiseClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyTaskManageClintModule"), typeof(PolicyTaskManageClintModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ServiceLinkModule"), typeof(ServiceLinkModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "SurveyClientModule"), typeof(SurveyClientModule));   
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "TarifAgreementClientModule"), typeof(TarifAgreementClientModule));  
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ViewForForeignSMOClientModule"), typeof(ViewForForeignSMOClientModule));   
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "VMPDirectionClientModule"), typeof(VMPDirectionClientModule));   

            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "CallCenterIntegrationClientModule"), typeof(CallCenterIntegrationClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "IEMKClientModule"), typeof(IEMKClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ImportClientModule"), typeof(ImportClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "JobExecutorClientModule"), typeof(JobExecutorClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MainEconomistClientModule"), typeof(MainEconomistClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MassSignatureLoadClientModule"), typeof(MassSignatureLoadClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "UIClientModule"), typeof(UIClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "VCRSClientModule"), typeof(VCRSClientModule));
            //[not built] this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ReportUnloadClientModule"), typeof(ReportUnloadClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "TempCertClientModule"), typeof(TempCertClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ReExpertiseClientModule"), typeof(ReExpertiseClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FOMSPolicyPacketsClientModule"), typeof(FOMSPolicyPacketsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "UniteObjectsClientModule"), typeof(UniteObjectsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyReadClientModule"), typeof(PolicyReadClientModule));

            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "EconomistClientModule"), typeof(EconomistClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyClientModule"), typeof(PolicyClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "InsuredRightsClientModule"), typeof(InsuredRightsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "TFomsImportClientModule"), typeof(TFomsImportClientModule));
            // A UI command handler is registered with the same schema-name ObjectId scheme as the
            // modules around it.
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "IESClientCommandUIHandler"), typeof(IESClientCommandUIHandler));

            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "GetPolicyHistoryClientModule"), typeof(GetPolicyHistoryClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "DefineInsuranceClientModule"), typeof(DefineInsuranceClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "EconomistCashieringClientModule"), typeof(EconomistCashieringClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ManagePolicyPacksClientModule"), typeof(ManagePolicyPacksClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "PolicyArrivalBoxClientModule"), typeof(PolicyArrivalBoxClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "DictionariesClientModule"), typeof(DictionariesClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "SchetItemFactCalculatingClientModule"), typeof(SchetItemFactCalculatingClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "SchetItemFactSettingsClientModule"), typeof(SchetItemFactSettingsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "EconomistMTRClientModule"), typeof(EconomistMTRClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "AdministrationClientModule"), typeof(AdministrationClientModule));

            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ListsClientModule"), typeof(ListsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "CrutchClientModule"), typeof(CrutchClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "AttachmentClientModule"), typeof(AttachmentClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "MedicalExpertiseComplaintsClientModule"), typeof(MedicalExpertiseComplaintsClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "ExportXmlClientModule"), typeof(ExportXmlClientModule));


            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "IszlCommunicationClientModule"), typeof(IszlCommunicationClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "RegressionActionClientModule"), typeof(RegressionActionClientModule));
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "FoldersClientModule"), typeof(FoldersClientModule));
            // The key's type comes from the ZENDATRA.Client namespace, so it is written fully
            // qualified.
            this.RegisterObjectType(new ObjectId(Settings.SchemaName, "LoadSettingsClientModule"), typeof(ZENDATRA.Client.LoadSettingsClientModule));
            #endregion
        }

        public override void LoadingStartActions()
        {
            // Fonts are copied into the settings' temp directory, and the registry entries written
            // below point at these copies.
            var fontsSourcePath = SettingsHolder.GetTempDir();
            // Only the folder of the executing assembly is searched, and GetFiles here does not
            // descend into subfolders.
            var localExecutePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fontFiles = Directory.GetFiles(localExecutePath, "*.ttf");
            // With no fonts present, the method returns early and no WM_FONTCHANGE broadcast is
            // sent.
            if (fontFiles.Length == 0) return;

            foreach (var fontPath in fontFiles)
            {
                FileInfo fileInfo = new FileInfo(fontPath);
                // Skips a path whose file no longer exists by the time it is processed.
                if (!fileInfo.Exists) continue;

                var localFileName = Path.Combine(fontsSourcePath, fileInfo.Name);
                // Overwrite is true, so a copy left in the temp directory by an earlier run is
                // replaced rather than raising IOException.
                File.Copy(fileInfo.FullName, localFileName, true);
                // Drops the last four characters of the file name and appends ".fot"; for example,
                // "Arial.ttf" (9 characters) keeps "Arial" and gives "Arial.fot" in the temp
                // directory.
                var fotFileName = Path.Combine(fontsSourcePath, fileInfo.Name.Substring(0, fileInfo.Name.Length - 4) + ".fot");
                // Passes FontReference the .fot path and the copied .ttf path, then locks the .fot
                // file, before the font family is read.
                FontReference.CreateFontReferenceFile(0, fotFileName, localFileName, string.Empty);
                FontReference.LockReferenceFile(fotFileName);
                // The private collection serves only to read the family name from the copied file;
                // if the file yields no family, Families[0] throws.
                PrivateFontCollection fontCollection = new PrivateFontCollection();
                fontCollection.AddFontFile(localFileName);

                string fontName = fontCollection.Families[0].Name;
                // Disposed right after the name is read, so the collection does not keep the
                // copied font file in use.
                fontCollection.Dispose();

                // Writes the value name "<family> (TrueType)" (for example, "Arial (TrueType)")
                // with the temp copy's path under HKLM; without write access to that key, SetValue
                // throws and the remaining fonts are not processed.
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", fontName + " (TrueType)", localFileName, RegistryValueKind.String);
                // Deleting the source after registration means the next start finds no .ttf files
                // and returns at the early exit above.
                File.Delete(fileInfo.FullName);
            }

            // Sent once, after the whole loop, so open windows are told only once that the set of
            // installed fonts has changed.
            SendMessage(HWND_BROADCAST, WM_FONTCHANGE, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Empty hook; this schema adds nothing at this stage.
        /// </summary>
        public override void RequestStartActions()
        {
        }

        /// <summary>
        /// Empty hook; this schema adds nothing at this stage.
        /// </summary>
        public override void LoadStartActions()
        {

        }
        #region Методы регистрации шрифтов в системном реестре
        /// <summary>
        /// The standard Win32 WM_FONTCHANGE message id and the HWND_BROADCAST handle, which
        /// addresses all top-level windows.
        /// </summary>
        const int WM_FONTCHANGE = 0x001D;
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        /// <summary>
        /// Calls user32 SendMessage through P/Invoke; with HWND_BROADCAST the call is synchronous
        /// and returns only after the top-level windows have handled the message.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion
    }
}
