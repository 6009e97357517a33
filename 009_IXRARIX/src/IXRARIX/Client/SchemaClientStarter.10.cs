/*
 * Plugs one application schema into the client startup sequence by overriding the base starter's
 * hooks. RegisterFunctions adds rule engine functions and their lexems, and RegisterExtensions
 * pairs keys with types in the global object registry. SetFonts installs TrueType files shipped
 * beside the assembly by copying them, generating .fot files, writing registry entries and
 * deleting the originals. Most keys in RegisterExtensions are built from SchemaName, so changing
 * that property changes every one of those keys. The classifier and business object hooks are left
 * empty.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using GEst.UI.ObjectList;
using IES.UserArm;
using RaldaVia;

// ATTENTION: DYNAMIC READING OF CONTENT OF PROJECT IS FORBIDDEN!!!
// ALL MODULE DECLARATIONS MUST BE EXPLICIT!!!

// ВНИМАНИЕ: ДИНАМИЧЕСКАЯ ПОДГРУЗКА СОДЕРЖАНИЯ ИЗ МЕТАПРОЕКТА ЗАПРЕЩЕНА!!!
// ВСЕ ОБЪЯВЛЕНИЯ МОДУЛЕЙ ДОЛЖНЫ БЫТЬ НАПИСАНЫ ЯВНО!!!

namespace IXRARIX.Client
{
	/// <summary>
	/// Реализует загрузку клиентского функционала из подключаемых сборок.
	/// </summary>
	public class SchemaClientStarter : RaldaVia.SchemaComponentImplementor.SchemaClientStarter
	{
		/// <summary>
		/// Компонент-загрузчик приложения.
		/// </summary>
		/// <param name="starter">Компонент-загрузчик приложения.</param>
		public SchemaClientStarter(Platform.ClientBase.Core.IClientStarter starter) : base(starter)
		{
		}

		/// <summary>
		/// Возвращает имя схемы АРМ АП ИЭС.
		/// </summary>
		public override string SchemaName
		{
			// The name comes from IESClientSchema.IESCient.Name rather than a literal, and each
			// GlobalObjectKey built with SchemaName in RegisterExtensions takes this value as its
			// first part.
			get { return IESClientSchema.IESCient.Name; }
		}

		/// <summary>
		/// Процедура регистрации функций.
		/// </summary>
		public override void RegisterFunctions()
		{
			// Runs first, ahead of the rule manager calls below; moving it changes the order in
			// which the schema library and the functions get registered.
			AssemblyLoadingHelper.RegisterSchemaLib();

			// Each of the two time conversion functions takes two calls: one registers it as a
			// function by name, and the other adds a lexem of kind "lexem" mapped to the same
			// type. The name string matches the type name in both calls, so a new function of this
			// kind needs both lines with the same name.
			Platform.RuleMachine.RuleManager.Instance.RegisterFunction<IXRARIX.Lib.Client.Функции.UnixTimeToTimestamp>("UnixTimeToTimestamp");
			Platform.RuleMachine.RuleManager.Instance.AddLexem("lexem", "UnixTimeToTimestamp", typeof (IXRARIX.Lib.Client.Функции.UnixTimeToTimestamp));

			Platform.RuleMachine.RuleManager.Instance.RegisterFunction<IXRARIX.Lib.Client.Функции.TimestampToUnixTime>("TimestampToUnixTime");
			// Same pair of calls as the previous function, with the type written by a shorter
			// namespace path.
			Platform.RuleMachine.RuleManager.Instance.AddLexem("lexem", "TimestampToUnixTime", typeof(Lib.Client.Функции.TimestampToUnixTime));

			// LinkAttributeKey comes from the VCTemplates library and gets only the function
			// registration, with no AddLexem call.
			Platform.RuleMachine.RuleManager.Instance.RegisterFunction<VCTemplates.Lib.Client.Commands.LinkAttributeKey>("LinkAttributeKey");
		}

		/// <summary>
		/// Процедура регистрации расширений.
		/// </summary>
		public override void RegisterExtensions()
		{
			// These two types are cached under the "RaldaVia" schema name rather than this schema's
			// name, so they are looked up with that key.
			IXRARIX.UserArm.GlobalObjects.CasheGlobalObject(new GlobalObjectKey("RaldaVia", "ParametersHolder"), typeof (ParametersHolder));
			// These two types go through IXRARIX.UserArm.GlobalObjects.CasheGlobalObject, while
			// every entry after them uses GlobalObjects.RegistrateGlobalObject.
			IXRARIX.UserArm.GlobalObjects.CasheGlobalObject(new GlobalObjectKey("RaldaVia", "MainForm"), typeof(MainForm));

			// GetSection returns null when the StandardListStyles section is absent from the
			// configuration file, and the cast then stores null in CurrentHolder. A section of
			// another type makes the cast throw InvalidCastException, and none of the
			// registrations after this line run.
			StylesHolder.CurrentHolder = (StylesHolder)(ConfigurationManager.GetSection("StandardListStyles"));

			//diagramm editor
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey("RaldaVia", "StateDiagramHolder"), typeof(Editor.StateDiagramHolder));

			// From here on every key takes SchemaName as its first part and a string equal to the
			// registered type's name as its second. Renaming a type does not change the string, so
			// the two must be kept in step by hand.
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "CompanySettingsHolder"), typeof(CompanySettingsHolder));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FilterHolder"), typeof(FilterHolder));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "F014DenyReasonHolder"), typeof(F014DenyReasonHolder));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "TempPolicyPeriodsHolder"), typeof(TempPolicyPeriodsHolder));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FactCalcSettingHolder"), typeof(FactCalcSettingHolder));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PlanCutHolder"), typeof(PlanCutHolder));

			// Client modules start here; each line is a separate call, so a module is added or
			// removed by its own line.
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "HolidayClientModule"), typeof(HolidayClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "LocalAdminClientModule"), typeof(LocalAdminClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ActsUnloadClientModule"), typeof(ActsUnloadClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "CancerReestrClientModule"), typeof(CancerReestrClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ContractClientModule"), typeof(ContractClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ControlRegistrationClientModule"), typeof(ControlRegistrationClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ControlRegistrationClientModuleSecondLevel"), typeof(ControlRegistrationClientModuleSecondLevel));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "DiagramViewerClientModule"), typeof(DiagramViewerClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "DispDirectClientModule"), typeof(DispDirectClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "DnListClientModule"), typeof(DnListClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "EconomistMTRextClientModule"), typeof(EconomistMTRextClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "EconomistOMSClientModule"), typeof(EconomistOMSClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ExpertiseFiltersEditiorClientModule"), typeof(ExpertiseFiltersEditiorClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ExpertiseResultLoadClientModule"), typeof(ExpertiseResultLoadClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FlkSchemaClientModule"), typeof(FlkSchemaClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FSSClientModule"), typeof(FSSClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "JournalClientModule"), typeof(JournalClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "LoadPaymentClientModule"), typeof(LoadPaymentClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "LpuImportClientModule"), typeof(LpuImportClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MainOfficeClientModule"), typeof(MainOfficeClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MedicalExpertiseClientModule"), typeof(MedicalExpertiseClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MedicalExpertiseExpertPayClientModule"), typeof(MedicalExpertiseExpertPayClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MedicalExpertiseMTRbyHandClientModule"), typeof(MedicalExpertiseMTRbyHandClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MedicalExpertiseQualityClientModule"), typeof(MedicalExpertiseQualityClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "OncologyClientModule"), typeof(OncologyClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PatientClientModule"), typeof(PatientClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyERZClientModule"), typeof(PolicyERZClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyManualExpertiseClientModule"), typeof(PolicyManualExpertiseClientModule));
			// The key string keeps the same spelling as the type name PolicyTaskManageClintModule.
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyTaskManageClintModule"), typeof(PolicyTaskManageClintModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ServiceLinkModule"), typeof(ServiceLinkModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "SurveyClientModule"), typeof(SurveyClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "TarifAgreementClientModule"), typeof(TarifAgreementClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ViewForForeignSMOClientModule"), typeof(ViewForForeignSMOClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "VMPDirectionClientModule"), typeof(VMPDirectionClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "CallCenterIntegrationClientModule"), typeof(CallCenterIntegrationClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "IEMKClientModule"), typeof(IEMKClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ImportClientModule"), typeof(ImportClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "JobExecutorClientModule"), typeof(JobExecutorClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MainEconomistClientModule"), typeof(MainEconomistClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MassSignatureLoadClientModule"), typeof(MassSignatureLoadClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "UIClientModule"), typeof(UIClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "VCRSClientModule"), typeof(VCRSClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ReportUnloadClientModule"), typeof(ReportUnloadClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "TempCertClientModule"), typeof(TempCertClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ReExpertiseClientModule"), typeof(ReExpertiseClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FOMSPolicyPacketsClientModule"), typeof(FOMSPolicyPacketsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "UniteObjectsClientModule"), typeof(UniteObjectsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyReadClientModule"), typeof(PolicyReadClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "EconomistClientModule"), typeof(EconomistClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyClientModule"), typeof(PolicyClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "InsuredRightsClientModule"), typeof(InsuredRightsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "TFomsImportClientModule"), typeof(TFomsImportClientModule));
			// IESClientCommandUIHandler is registered in the same way as the modules, although its
			// type name lacks the ClientModule suffix.
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "IESClientCommandUIHandler"), typeof(IESClientCommandUIHandler));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "GetPolicyHistoryClientModule"), typeof(GetPolicyHistoryClientModule));

			// The second block continues the same pattern under the same SchemaName.
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "DefineInsuranceClientModule"), typeof(DefineInsuranceClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "EconomistCashieringClientModule"), typeof(EconomistCashieringClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ManagePolicyPacksClientModule"), typeof(ManagePolicyPacksClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "PolicyArrivalBoxClientModule"), typeof(PolicyArrivalBoxClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "DictionariesClientModule"), typeof(DictionariesClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "SchetItemFactCalculatingClientModule"), typeof(SchetItemFactCalculatingClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "SchetItemFactSettingsClientModule"), typeof(SchetItemFactSettingsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "EconomistMTRClientModule"), typeof(EconomistMTRClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "AdministrationClientModule"), typeof(AdministrationClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ListsClientModule"), typeof(ListsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "CrutchClientModule"), typeof(CrutchClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "AttachmentClientModule"), typeof(AttachmentClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "MedicalExpertiseComplaintsClientModule"), typeof(MedicalExpertiseComplaintsClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "ExportXmlClientModule"), typeof(ExportXmlClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "IszlCommunicationClientModule"), typeof(IszlCommunicationClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "RegressionActionClientModule"), typeof(RegressionActionClientModule));
			GlobalObjects.RegistrateGlobalObject(new GlobalObjectKey(SchemaName, "FoldersClientModule"), typeof(FoldersClientModule));
		}

		/// <summary>
		/// Устанавливает шрифты для АРМа АП ИЭС. 
		/// </summary>
		public override void SetFonts()
		{
			// cV is used below as the destination folder for the copied .ttf files and the
			// generated .fot files.
			var cV = RaldaVia.FontHelperClient.DefaultShrift();
			// Only the folder holding the executing assembly is searched, without subfolders, so
			// fonts must be shipped next to the client binaries.
			var fonts = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.ttf");
			// With no .ttf files nothing happens, not even the final notification. Each processed
			// file is deleted at the end of its iteration, so a later start finds nothing to
			// install unless new files were shipped.
			if(fonts.Length > 0)
			{
				foreach (var font in fonts)
				{
					var info = new FileInfo(font);
					// Guards against a file that disappeared between listing and processing; a
					// missing file is skipped silently.
					if(info.Exists)
					{
						// The copy overwrites an existing file of the same name in the
						// destination, so shipping a font again replaces the earlier copy.
						var j = Path.Combine(cV, info.Name);
						File.Copy(info.FullName, j, true);
						// The .fot name is the file name minus its last four characters plus
						// ".fot". For example, "Sample.ttf" loses ".ttf" to give "Sample", which
						// becomes "Sample.fot" in the same folder.
						var fot = Path.Combine(cV, $"{info.Name.Substring(0, info.Name.Length - 4)}.fot");
						// The .fot file is generated from the copy in cV, not from the source
						// file, because the source is deleted later in this iteration.
						RaldaVia.FileLib.FontConvertor.FOT_GenerateFROMTTF(0, fot, j, string.Empty);
						RaldaVia.FileLib.FontConvertor.SetFileAsHidden(fot);

						// The family name is read from the source file through a private font
						// collection and stored before the collection is disposed. Only the first
						// family is used, so Families[0] expects the file to hold at least one.
						var fonCollect = new System.Drawing.Text.PrivateFontCollection();
						fonCollect.AddFontFile(info.FullName);
						var sFontName = fonCollect.Families[0].Name;
						fonCollect.Dispose();

						// Writes a machine-wide entry named "<family> (TrueType)" whose value is
						// the bare file name, not a full path. Writing under HKEY_LOCAL_MACHINE
						// needs rights the process may lack. If the write throws, the delete below
						// is skipped and the file stays in the assembly folder.
						Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", $"{sFontName} (TrueType)", info.Name, RegistryValueKind.String);

						// Deleting the source means each shipped file is installed once. If any
						// earlier step in this iteration throws, this line is not reached and the
						// file remains in place.
						File.Delete(info.FullName);
					}
				}

				// Sent once after the loop rather than once per file. It is sent only when at
				// least one .ttf was found, even if every file failed the Exists check.
				UnMyFonts.UnMyFonts.WindowsAPI.SendNotifyMessage(new IntPtr(0xFFFF), 0x1D, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Регистрация классификаторов.
		/// </summary>
		public override void RegistrClassificator()
		{
		}
		
		/// <summary>
		/// Регистрация бизнес-объектов.
		/// </summary>
		public override void RegistrBusinessObjects()
		{
		}
	}
}
