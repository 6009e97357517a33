/*
 * Client-side handling of policy packs: it builds the menu, runs the named commands from that menu
 * and adds commands to a selected pack. The static menu and each pack's command list produce
 * process names that ExecuteCustomProcess switches on. Most branches do their work locally through
 * dialogs, stored procedures or processes and set SendOnServer to false. The SMO file load instead
 * attaches the file to the process so it can continue on the server. The company type, read from
 * the first company settings entry, decides which commands and loading paths are offered.
 */
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IESClient.Html;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Reporting;
using RaldaVia.SDProcessing;
using RaldaVia.Utils;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
	public class ManagePolicyPacksClientModule : ClientModuleBase, ISchemaComponent
	{
		public override void DefineCommands(GEst.UI.Common.IMenuCommandCollection commands, Hashtable features)
		{
			IMenuCommandCollection pdmPacket = commands.AddCommand("Регистр полисов/Пакеты полисов");

			MenuCommand mcl;
			// The SMO check reads only CompanySettings[0]; for other company types the "Действия"
			// submenu is not added.
			if (CompanySettingsHolder.CurrentHolder.CompanySettings[0].Company.CompanyType.ToInt() == (int)Dictionaries.CompanyType.Smo)
			{
				// Только СМО
				var run = pdmPacket.AddCommand("Действия");
				// The command is given by name and is handled by the "CreateAllPolicyPacks" case
				// in ExecuteCustomProcess.
				run.Add(new BaseMenuCommand("Создать пакеты полисов на даты", "CreateAllPolicyPacks"));
				Process spp = new Process(LoadSMOPolicyPack);
				run.Add(new BaseMenuCommand("Загрузка пакета полисов от СМО", spp));
			}

			mcl = new MenuCommand();
			mcl.Text = "Открытые";
			mcl.EntityType = "IES.POLICY_PACK";
			mcl.Context = OpenContext;
			mcl.Editable = false;
			// Both list commands show the same entity type, split by the IsFinished flag: false
			// here for open packs, true below for closed ones.
			mcl.ViewMode = new ViewMode(POLICY_PACK.siaIsFinished, new SqlInt32Value(false));
			pdmPacket.Add(mcl);

			mcl = new MenuCommand();
			mcl.Text = "Закрытые";
			mcl.EntityType = "IES.POLICY_PACK";
			mcl.Context = ClosedContext;
			mcl.Editable = false;
			mcl.ViewMode = new ViewMode(POLICY_PACK.siaIsFinished, new SqlInt32Value(true));
			pdmPacket.Add(mcl);
		}

		/// <summary>
		/// Adds to the base list the commands this module handles, with the same names the switch
		/// in ExecuteCustomProcess uses.
		/// </summary>
		public override List<CommandDescription> Забрал_из_Администрирования()
		{
			List<CommandDescription> result = base.Забрал_из_Администрирования();
			result.Add(new CommandDescription("COMMAND_OPEN_FORM", "IES.POLICY_PACK"));
			result.Add(new CommandDescription("CreateAllPolicyPacks"));
			result.Add(new CommandDescription("A08ByHand", "IES.POLICY_PACK"));
			result.Add(new CommandDescription("ZP1ByHand", "IES.POLICY_PACK"));
			result.Add(new CommandDescription("ReplistByHand", "IES.POLICY_PACK"));
			result.Add(new CommandDescription(LoadSMOPolicyPack));
			return result;
		}

		public override void ExecuteCustomProcess(Process process, ProcessOutput processOutput)
		{
			process.GetParameter("Context");
			BusinessObject bo = null;
			// bo stays null when the process object is not a BusinessObject; only the open-form
			// case reads it.
			if (process.Object is BusinessObject)
				bo = (BusinessObject)process.Object;
			switch (process.Name)
			{
				case "CreateAllPolicyPacks":
					GetBeginEndDateForm gbf = new GetBeginEndDateForm();
					gbf.Title = "Укажите даты";
					if (gbf.ShowDialog() == DialogResult.OK)
					{
						Dictionary<string, object> procArgs = new Dictionary<string, object> {
							{ "DateBegin", gbf.DateBegin   },
							{ "DateEnd", gbf.DateEnd   },
							{ "date", LocalConfiguration.GetDateTime() }
						};

						// The procedure receives the two chosen dates plus the current local
						// date-time.
						PdmManager.RunFunc("sp_CreateAllPolicyPacks", procArgs);
					}
					// Set even when the dialog is cancelled, since all work here happens on the
					// client.
					process.SendOnServer = false;
					return;
				// On OK the file bytes and bare file name travel as process parameters and
				// SendOnServer is left unchanged; on cancel nothing is sent.
				case LoadSMOPolicyPack:
					using (OpenFileDialog fd = new OpenFileDialog())
					{
						fd.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml";
						fd.Multiselect = false;
						if (fd.ShowDialog() == DialogResult.OK)
						{
							byte[] content = File.ReadAllBytes(fd.FileName);
							process.SetParameterValue("Content", content);
							process.SetParameterValue("FileName", Path.GetFileName(fd.FileName));

						}
						else
							process.SendOnServer = false;
					}

					return;
				case "COMMAND_OPEN_FORM":

					IForm form = null;
					if (bo != null && bo.Description.Name == "IES.POLICY_PACK")
					{
						bool smo = CompanySettingsHolder.CurrentHolder.CompanySettings[0].Company.CompanyType.ToInt() == (int)Dictionaries.CompanyType.Smo;

						if (bo.IsNew)
						{
							if (smo)
							{
								// For SMO companies a new pack opens an empty form, because
								// form.Data is later set to this null.
								bo = null;
								form = new PolicyPackForm(smo);
							}
							else
							{
								// Other companies create a pack by loading a FOMS file instead of
								// opening a form; form stays null, so no form is opened.
								using (OpenFileDialog fd = new OpenFileDialog())
								{
									fd.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml| Zip файл (Пакет полисов) (I*.zip)|I*.zip";
									fd.Multiselect = false;
									if (fd.ShowDialog() == DialogResult.OK)
									{
										byte[] content = File.ReadAllBytes(fd.FileName);
										// The result type decides the outcome: an Exception is
										// rethrown, a string is saved as a protocol file, and a
										// bool reports success.
										object prOut = LoadPP.Run(content, Path.GetFileName(fd.FileName), LoadPP.From.FOMS);
										if (prOut is Exception)
											throw (Exception)prOut;
										else if (prOut is string)
										{
											FolderBrowserDialog folder = new FolderBrowserDialog();
											folder.ShowNewFolderButton = true;
											folder.SelectedPath = Path.GetDirectoryName(fd.FileName);
											if (folder.ShowDialog() == DialogResult.OK)
											{
												// For example, a source file I123.xml and a chosen
												// folder give FLK_I123.txt in that folder, written
												// in code page 1251.
												string str = Path.Combine(folder.SelectedPath, "FLK_" + Path.GetFileNameWithoutExtension(fd.FileName)) + ".txt";
												File.WriteAllText(str, (string)prOut, System.Text.Encoding.GetEncoding(1251));
											}
										}
										else if (prOut is bool)
											MessageBox.Show("Загрузка завершена успешно");
									}
								}
							}
						}
						else
							form = new PolicyPackForm(smo);
					}
					// form is null when the object is not a policy pack or when a non-SMO pack was
					// loaded from a file.
					if (form != null)
					{
						form.Data = bo;
						form.SchemaComponent = this;

						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
					return;
				case "A08ByHand":
					var polpak_A08 = process.Object as POLICY_PACK;
					if (polpak_A08 != null)
					{
						using (SelectFlagForm sff = new SelectFlagForm())
						{
							if (sff.ShowDialog() == DialogResult.OK)
							{
								// The flags chosen in the dialog are passed as the mask; the ZP1
								// resend below passes 0.
								FOMS_HL7_ZP1_Process.Run(polpak_A08, FOMS_HL7_ZP1_Process.PPRequestType.A08, sff.Mask);
							}
						}
					}
					process.SendOnServer = false;
					return;
				case "ZP1ByHand":
					var polpak_ZP1 = process.Object as POLICY_PACK;
					if (polpak_ZP1 != null)
					{
						FOMS_HL7_ZP1_Process.Run(polpak_ZP1, FOMS_HL7_ZP1_Process.PPRequestType.ZP1, 0);
					}
					process.SendOnServer = false;
					return;
				case "ReplistByHand":
					var polpak_REPLIST = process.Object as POLICY_PACK;
					if (polpak_REPLIST != null)
					{
						// RepXml is loaded explicitly before its string is parsed below.
						polpak_REPLIST.LoadProperty(POLICY_PACK.siaRepXml);
						polpak_REPLIST.OnPropertyChanged();
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(polpak_REPLIST.RepXml.GetString());
						XmlNode name = doc.SelectSingleNode("REPLIST/FILENAME");

						StringBuilder sb = new StringBuilder();
						// Because the writer reports code page 1251, the XML declaration names
						// that encoding, which matches the encoding File.WriteAllText uses below.
						using (XmlWriter xw = XmlWriter.Create(new Cp1251StringWriter(sb), new XmlWriterSettings() { Indent = true }))
						{
							doc.WriteTo(xw);
						}

						SaveFileDialog sd = new SaveFileDialog();
						// The FILENAME element inside REPLIST is offered as the default save name.
						sd.FileName = name.InnerText;
						sd.Title = "Сохранение файла протокола";
						if (sd.ShowDialog() == DialogResult.OK)
							File.WriteAllText(sd.FileName, sb.ToString(), System.Text.Encoding.GetEncoding(1251));
					}
					process.SendOnServer = false;
					return;
			}
		}

		/// <summary>
		/// Only the reported Encoding is changed; the text still accumulates in the given
		/// StringBuilder.
		/// </summary>
		private class Cp1251StringWriter : StringWriter
		{
			public Cp1251StringWriter(StringBuilder sb) : base(sb) { }

			public override System.Text.Encoding Encoding
			{
				get { return System.Text.Encoding.GetEncoding(1251); }
			}
		}

		/// <summary>
		/// Adds commands for a single selected object; only POLICY_PACK objects get any.
		/// </summary>
		public void DefineCommands(IMenuCommandCollection collection, BusinessObject bo, string context, RaldaVia.Expressions.VariableValue requestType)
        {
            if (bo is POLICY_PACK)
            {
				// The A08 and ZP1 resend commands appear only in the open-packs list, while the
				// protocol export appears in both lists.
				if (context == OpenContext) { 
					collection.AddCommand(new BaseMenuCommand("Отправить повторный A08", "A08ByHand"));
					collection.AddCommand(new BaseMenuCommand("Отправить повторный ZP1", "ZP1ByHand"));
				}
				collection.AddCommand(new BaseMenuCommand("Выгрузить протокол обработки", "ReplistByHand"));
				// The pack's print command is removed unless the administration module is loaded.
				if (!AdministrationClientModule.IsLoaded())
					collection.RemoveCommand(POLICY_PACK.classPrintCommand);
			}
		}
	}
}
