/*
 * Registers a client module for an insured-policy registry. InitializeModule adds toolbar commands
 * (only for features that are present), list filters for policies and a reference-book entry.
 * GetProcessKeys lists the process names and data names the module claims. Prepare then handles
 * those processes on the client: a file picker, printing, a modal search, choosing an edit form by
 * entity data name, or opening a stored attachment in its shell application. The string names in
 * GetProcessKeys, InitializeModule and the Prepare switch must agree, or a command will never
 * reach its branch.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using GEst;
using GEst.UI.Common;
using GEst.Entities;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Processes;

namespace IXRARIX.Client
{
	public class PolicyClientModule : ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule
	{
		/// <summary>
		/// One name shared by the toolbar command, the process key and the Prepare case, so all
		/// three match.
		/// </summary>
		const string LoadKFiles = "LoadKFiles";

		/// <summary>
		/// Each toolbar command is added only when the features table has a non-null entry under
		/// its process name. The policy filters and the reference-book entry are always added. The
		/// named command groups are looked up by key, so they must already exist in commands.
		/// </summary>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{		
			// Команда "Регистр полисов"
			RaldaVia.Commands.Commands operatorToolbar = commands["ТулбарДляОператоров"];

			if (features["SearchPolicyProcess"] != null)
				operatorToolbar.Add(new CustomCommand("Регистр полисов", "SearchPolicyProcess"));
			
			// Команда "Загрузка K файлов"
			if (features[LoadKFiles] != null)
				operatorToolbar.Add(new CustomCommand("Загрузка K файлов", LoadKFiles));

            // Команды "Фильтры для списка полисов"
            RaldaVia.Commands.Commands policySingleTable = commands["Регистр полисов"];

            // Each filter opens the IES.INSURED_POLICY list restricted to rows whose
            // sichCurrentState equals a constant. The three filters differ only in label and in
            // the constant 1, 2 or 3.
            OpenListCommand filterRReestr = new OpenListCommand("В обработке", "IES.INSURED_POLICY");
            filterRReestr.Condition = new Criterion(Entities.INSURED_POLICY.sichCurrentState, new ConstOperand(1));

            policySingleTable.Add(filterRReestr);

            // The variable is reused, but each instance is added before it is replaced, so every
            // filter keeps its own command object.
            filterRReestr = new OpenListCommand("Приняты", "IES.INSURED_POLICY");
            filterRReestr.Condition = new Criterion(Entities.INSURED_POLICY.sichCurrentState, new ConstOperand(2));

            policySingleTable.Add(filterRReestr);

            filterRReestr = new OpenListCommand("Отклонены", "IES.INSURED_POLICY");
            filterRReestr.Condition = new Criterion(Entities.INSURED_POLICY.sichCurrentState, new ConstOperand(3));

            policySingleTable.Add(filterRReestr);

            // фильтры для "Сроки действия временного свидетельства"
            RaldaVia.Commands.Commands regions =
                commands["Справочники"]["Региональные справочники"];


            // для "Сроки действия временного свидетельства"
            filterRReestr = new OpenListCommand("Сроки действия временного свидетельства", "IES.TEMP_POLICY_PERIOD");

            // This entry has no Condition, so the IES.TEMP_POLICY_PERIOD list opens unfiltered.
            regions.Add(filterRReestr);
        }

        /// <summary>
        /// Asks the module processor about the component keyed "IES" / "PolicyClientModule".
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "PolicyClientModule"));
        }

        /// <summary>
        /// Extends the base list. Each key pairs a process name with a data name; it is null for
        /// commands not tied to one entity type.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> tableCommands = base.GetProcessKeys();
            
            // Диалог "Регистр полисов"
            tableCommands.Add(new ProcessKey("SearchPolicyProcess", null));

            // Добавляем для всех форм редактирования (они работают из формы просмотра, например из регистра полисов)
            tableCommands.Add(new ProcessKey(LoadKFiles, null));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED_POLICY"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED_CONTACT"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OLD_PERSON"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.POLICY_PERSONB"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PERSONB_TYPE"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DOCUMENT"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ISSUE_TYPE"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TEMP_POLICY_PERIOD"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ATTACHMENT_INFO"));
            tableCommands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CONTACT_TYPE"));
        
			// Классы на печать
            tableCommands.Add(new ProcessKey("PrintPolicy", "IES.INSURED_POLICY"));
            tableCommands.Add(new ProcessKey("PrintDeclaration", "IES.INSURED_POLICY"));
            tableCommands.Add(new ProcessKey("PrintDeclarationLost", "IES.INSURED_POLICY"));

            return tableCommands;
		}

		/// <summary>
		/// Handled branches set SendOnServer to false, so their work stays on the client. A process
		/// name with no case leaves the process untouched.
		/// </summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			// The "as" cast yields null when the parameter is missing or is not a string. Later
			// checks treat that the same as having no context.
			string context = process.GetParameter("Context") as string;
			
			// Обрабатываемый объект
			BaseObject processedObject = null;
			// processedObject stays null for non-BaseObject objects, such as a FormDescriptor,
			// which routes COMMAND_OPEN_FORM to the list-form branch.
			if (process.Object is BaseObject)
				processedObject = (BaseObject)process.Object;
			
			// Выполняемая команда
			switch (process.Name)
			{
				case LoadKFiles:
					// Offers only files matching K*.xml. The home and insured directory values and
					// both false flags are passed through as given.
					GEst.Client.Utils.LoadSelectedFile("К файл (K*.xml)|K*.xml",
						VCDirHelper.HOME_DIR, 
						FileHelper.INSURED_DIRECTORY,
						false,
						false
						);
				
					process.SendOnServer = false;
					break;
				case "PrintPolicy":
					// Печать полиса
					GEst.Client.Utils.Show(process.Object, "POLICY_FORM", false, true);

					process.SendOnServer = false;
					break;
				case "PrintDeclaration":
					GEst.Client.Utils.Show(process.Object, "POLICY_DECLARATION");

					process.SendOnServer = false;
					break;
				case "PrintDeclarationLost":
					GEst.Client.Utils.Show(process.Object, "POLICY_DECLARATION_LOST");

					process.SendOnServer = false;
					break;
				// Does nothing and leaves SendOnServer at whatever value it already had.
				case "COMMAND_OPEN_LIST":
					break;

				case "SearchPolicyProcess":
					// ForceModal makes Run block until the search form closes. The result is then
					// read from the output, keyed by the search process itself.
					Process searchPolicyProcess = RaldaVia.Processes.UI.OpenFormProcess.Create(new FindInsuredForm());
					searchPolicyProcess.Context["ForceModal"] = true;
					// Начинаем обработку
					ProcessOutput searchPolicyParameters = searchPolicyProcess.Run();
				
					BaseObject searchPolicyResults = searchPolicyParameters[searchPolicyProcess] as BaseObject;
					// A null or non-BaseObject result opens no policy, but the process is still
					// kept on the client.
					if (searchPolicyResults != null)
					{
						// обрабатываем параметры выбора страхового полиса
						searchPolicyResults.FetchAttributes.Add(new GEst.Expression.Path(Entities.INSURED.sipActualInsuredPolicy));
						// The actual-policy path is added before Fetch so that ActualInsuredPolicy
						// is loaded when read below. The cast assumes the result is an INSURED.
						searchPolicyResults.Fetch(true);


						process.SetParameterValue("ForceModal", true);

						// Queues a child process that opens the insured's current policy with the
						// flag true and the "registry" argument.
						process.Add(RaldaVia.Processes.UI.OpenFormProcess.Create(((Entities.INSURED)searchPolicyResults).ActualInsuredPolicy,
							true, "registry"));
					}

					process.SendOnServer = false;
					break;
				case "COMMAND_OPEN_FORM":
					IForm formInfo = null;
					if (processedObject != null)
					{
						// Any data name not listed here leaves formInfo null, so no form is
						// queued.
						switch (processedObject.DataName)
						{
							case "IES.INSURED":
                                // For example, context "WorkWithAttachments" picks the attachment
                                // search form, while null or any other context picks the plain
                                // search form. Both are forced modal.
                                if (!String.IsNullOrEmpty(context) && context.Equals("WorkWithAttachments"))
                                    formInfo = new FindAttachmentsInsuredForm();
                                else
									formInfo = new FindInsuredForm();
                                process.SetParameterValue("ForceModal", true);
								break;
							case "IES.INSURED_CONTACT":
								formInfo = new InsuredContactForm();
								break;
                            case "IES.POLICY_PERSONB":
                                // A new row gets an edit form. An existing row has its file name
                                // fetched and is opened as a document instead, and StopProcessing
                                // is set so no form follows.
                                if (processedObject.IsNew)
                                {
                                    formInfo = new PolicyPersonbForm();
                                }
                                else
                                {
                                    Entities.POLICY_PERSONB policy_personb = (Entities.POLICY_PERSONB)processedObject;
                                    policy_personb.FetchAttributes.Add(new GEst.Expression.Path(RaldaVia.Entities.FILE.siaName));
                                    policy_personb.Fetch(true);
                                    OpenDocument(policy_personb);
                                    process.StopProcessing = true;
                                }
                                break;

							case "IES.PERSONB_TYPE":
							// These reference tables share the generic AutoDataForm.
							case "IES.ISSUE_TYPE":
							case "IES.TEMP_POLICY_PERIOD":
							case "IES.CONTACT_TYPE":
								formInfo = new AutoDataForm();
								break;

                            case "IES.INSURED_POLICY":
                            case "IES.TEMP_INSURED_POLICY":
                                // Exact match on "PrInfo". A null context falls to
                                // CustomInsuredPolicyForm, for both the permanent and the
                                // temporary policy types.
                                if (context == "PrInfo")
                                    formInfo = new PrInsuredForm();
                                else
                                    formInfo = new CustomInsuredPolicyForm();
                                break;

                            case "IES.OLD_PERSON":
                                formInfo = new OldPersonForm();
                                break;
                            case "IES.DOCUMENT":
                                formInfo = new DocumentForm();
                                break;
                            case "IES.ATTACHMENT_INFO":
                                formInfo = new AttachmentInfoForm();
                                break;
						}
					}
                    else
                    {
                        // Список полисов по фильтру
                        FormDescriptor processingFilter = process.Object as FormDescriptor;
                        // An object that is neither a BaseObject nor a FormDescriptor leaves
                        // formInfo null.
                        if (processingFilter != null)
                        {
                            // Страховые полисы
                            formInfo = new ReestrListForm(processingFilter);                              
                        }
                    }
					if (formInfo != null)
					{
						// In the list branch processedObject is null, so the form's Data is null
						// and it works from its descriptor.
						formInfo.Data = processedObject;
                        process.Add(new Process("COMMAND_OPEN_FORM", formInfo));
					}
					process.SendOnServer = false;
					break;
			}
		}


        /// <summary>
        /// Приведение имени к единому формату
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ImproveName(string name)
        {
            // Trims, turns a blank string into null, then upper-cases with the invariant culture.
            // For example, " abc " gives "ABC", "   " gives null, and null stays null.
            if (name != null)
            {
                name = name.Trim();
                if (name.Length == 0)
                    return null;
                name = name.ToUpperInvariant();
            }

            return name;
        }

        /// <summary>
        /// Открывает документ с помощью соответствующего приложения
        /// сопоставленного с расширением документа
        /// </summary>
        /// <param name="policy_personb"></param>
        private void OpenDocument(Entities.POLICY_PERSONB policy_personb)
        {
            // Используем расширения тех документов, которые хранятся в базе
            // для создания временного файла
            string extension = System.IO.Path.GetExtension(policy_personb.Name.Value);
            // The extension comes from the stored name, so "scan.pdf" gives ".pdf". The random
            // base name keeps that extension so the shell can pick the right application. A name
            // without an extension yields a file with none.
            string fileName = System.IO.Path.GetRandomFileName() + extension;
            // The file is written to the user's temp directory and is not deleted here.
            string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);
            // Получаем содержимое документа из базы
            byte[] tmp = GetFileContentProcess.Run(policy_personb);
            // Сохраняем во временую директорию
            File.WriteAllBytes(tempPath, tmp);
            // Открываем файл с помощью соответствующего приложения
            System.Diagnostics.Process tempProcess = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo ps = 
                new System.Diagnostics.ProcessStartInfo(tempPath);
            
            ps.CreateNoWindow = false;
            // Shell execute opens the file through the operating system's extension association,
            // instead of starting it as an executable.
            ps.UseShellExecute = true; // указываем что используем приложения операционной системы
            tempProcess.StartInfo = ps;
            tempProcess.Start();
        }

        #region IClientModuleDynamic Members

        public bool CanLoad()
        {
            // Returns the result of Utils.TryClientModuleAccess unchanged.
            return Utils.TryClientModuleAccess();
        }

        #endregion
    }
}
