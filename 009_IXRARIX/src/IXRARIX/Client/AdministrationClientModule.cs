/*
 * Provides the administrator module's client side. It adds service, settings and administration
 * entries to the menu tree, lists the process and form permissions the module needs, and attaches
 * per-object commands depending on the business object's type and the list context. Form opening
 * is kept on the client. Two process handlers run only once per head process: one builds a
 * namesake-pair object from the selected insured persons and opens its form, and the other exports
 * selected objects to an XML file, walking their column descriptors recursively.
 */
namespace IXRARIX.Client
{
    using GEst;
    using GEst.Application;
    using GEst.Client;
    using GEst.Common;
    using GEst.Expression;
    using GEst.Processes.UI;
    using GEst.ProgressBar;
    using GEst.UI.Common;
    using GEst.UI.Controls;
    using IXRARIX.Common;
    using IES.EntityHelper.Interfaces;
    using IXRARIX.Entities;
    using Ninject;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using RaldaVia;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;

    internal class AdministrationClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Builds three menu groups. It takes the existing Service and Settings nodes with
        /// commands.Item, and the Administration node with GetCommandFromPath. Some entries are
        /// wrapped by CommandsManager.GetOpenFormCommand and others are added as plain Command
        /// objects, so an entry's behaviour depends on which of the two forms is used. Many
        /// ClassName values here also appear as COMMAND_OPEN_FORM permissions in
        /// GetProcessingPermissions.
        /// </summary>
        public override void GetActionCommands(Commands commands, Hashtable features)
        {
            // Stores this instance in Current before any command is built.
            Current = this;
            Command mainMenu = commands.Item("Модуль Администратора/Сервис");

            mainMenu.Add(new Command(new Action("Обновление регистра в памяти", "PolicyHolderRefresh")));
            mainMenu.Add(new Command(new Action("Состояние очередей загрузки", "GetLoadQueueStatus")));
            mainMenu.Add(new Command(new Action("Серверные файлы", "GetFiles", true)));
            mainMenu.Add(new Command(new Action("Описание структуры данных", "GetDatabaseInfo", true)));
            mainMenu.Add(new Command(new Action("Отправить сообщение пользователям", "OpenSendMessageClientForm")));

            Command mainMenuSecond = commands.Item("Модуль Администратора/Настройки");
            mainMenuSecond.Add(new Command(new Action("Настройки организации", "CompanySettings")));

            Command mainMenuAdmin = commands.GetCommandFromPath("Модуль Администратора/Администрирование");
            var action = new Action();
            // Only this entry takes the module's own Context value. Later entries either set the
            // literal "UniteObjectsCtx" or leave Context unset.
            action = new Action
            {
                Description = "Настройка использования фильтров",
                ClassName = "IES.MEDICAL_TREATMENT_TYPE",
                Context = Context,
                IncludeShowObjectsCommand = false
            };
            Command newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Сотрудники",
                ClassName = "IES.WORKER",
                IncludeShowObjectsCommand = true
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Валидация прикреплений",
                ClassName = "IES.VALIDATE_ATTACHMENT_LEXEM",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Настройка замены вызываемых процедур",
                ClassName = "IES.SP_REPLACE",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Настройка скрытых фильтров",
                ClassName = "IES.HIDDEN_FILTER",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            // "UniteObjectsCtx" is the context string that DefineCommands compares against for
            // INSURED. Lists opened under that context get different object commands.
            action = new Action
            {
                Description = "Настройки списков",
                ClassName = "IES.LISTS_ENTITY",
                Context = "UniteObjectsCtx",
                IncludeShowObjectsCommand = true
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Настраиваемые имена отчетов",
                ClassName = "IES.REPORT_NAME",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Действие",
                ClassName = "IES.ACTION_SCHEDULER",
                Context = "UniteObjectsCtx",
                IncludeShowObjectsCommand = true
            };
            mainMenuAdmin.Add(new Command(action));

            action = new Action
            {
                Description = "Настройка полей для идентификации",
                ClassName = "IES.PERS_FIELDS",
                IncludeShowObjectsCommand = true
            };
            mainMenuAdmin.Add(new Command(action));

            action = new Action
            {
                Description = "Настройка XML выгрузок",
                ClassName = "IES.EXPORT_XML_DATA",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Обновление Федеральных справочников",
                ClassName = "IES.NSI_UPDATE",
                IncludeShowObjectsCommand = false
            };
            newMenu = CommandsManager.GetOpenFormCommand(action);
            mainMenuAdmin.Add(newMenu);

            action = new Action
            {
                Description = "Настройка обновления справочников через файл",
                ClassName = "IES.DICTIONARY_UPDATE_LEXEM",
            };
            mainMenuAdmin.Add(new Command(action));

            action = new Action
            {
                Description = "Настройка опроса критериев качества экспертизы",
                ClassName = "IES.QUALITY_QUESTION_GROUP"
            };
            mainMenuAdmin.Add(new Command(action));

            action = new Action
            {
                Description = "Добавление отчетов к предустановленному действию",
                ClassName = "IES.REPORT_ON_ACTION",
            };
            mainMenuAdmin.Add(new Command(action));

            action = new Action
            {
                Description = "Настройка списка справочников",
                ClassName = "IES.DICTIONARY_LIST",
            };
            mainMenuAdmin.Add(new Command(action));

            // The "Разъединение" submenu sits under the Administration path. Its insured list is
            // opened with "UniteObjectsCtx", which is what makes DefineCommands offer the namesake
            // split command on its rows.
            Command uniteCommand = commands.Item("Модуль Администратора/Администрирование/Разъединение");

            action = new Action
            {
                Description = "Застрахованные",
                ClassName = "IES.INSURED",
                Context = "UniteObjectsCtx",
                IncludeShowObjectsCommand = true
            };
            uniteCommand.Add(new Command(action));
        }

        /// <summary>
        /// Asks the module processor whether a module registered as ("IES",
        /// "AdministrationClientModule") is loaded. The answer depends on those two strings
        /// matching the registration.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new ModuleInfo("IES", "AdministrationClientModule"));
        }

        /// <summary>
        /// Returns the column's database type as text, using the ToString of TypeInDB.
        /// </summary>
        private string GetDBType(ColumnDescriptor ad)
        {
            return ad.TypeInDB.ToString();
        }

        /// <summary>
        /// For a foreign-key column, returns text naming the referenced table's description. For
        /// any other column, returns null, so callers must handle a missing value.
        /// </summary>
        private string GetParentDescription(ColumnDescriptor ad)
        {
            if (ad.IsForeign())
            {
                return String.Format("Ссылка на таблицу '{0}'", ((ForeignColumnDescriptor)ad).Reference.Description);
            }

            return null;
        }

        /// <summary>
        /// Extends the base permission list rather than replacing it. Entries pair a process name
        /// with a class name when the permission is tied to one class, and use a single name for
        /// commands that are not. Names held in members such as ExportLoadSettings or
        /// ExportVerificationPattern are the same members DefineCommands puts into its actions, so
        /// a permission and its command carry the same process name.
        /// </summary>
        public override List<ProcessingPermissionInfo> GetProcessingPermissions()
        {
            var permissions = base.GetProcessingPermissions();
            // Доступ к формам
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.ACTION_SCHEDULER"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.MEDICAL_TREATMENT_TYPE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.WORKER"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.BRANCH"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.USERS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.COMPANY"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.SCHET_LOAD_HISTORY"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.FLK_DOCUMENT"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.VALIDATE_ATTACHMENT_LEXEM"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.INTEGRATION_QUEUE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.RABBIT_REDIRECT"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.QUEUE_RESPONSE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.QUEUE_SIGNATURE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.SP_REPLACE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.SERVICE_LINK"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.NAMESAKE_INSURED"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.HIDDEN_FILTER"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS_PARAMETER"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.REPORT_NAME"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.LISTS_ENTITY"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.PERS_FIELDS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.NSI_UPDATE"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.DICTIONARY_UPDATE_LEXEM"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION_GROUP"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.REMOTE_SERVERS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.REPORT_ON_ACTION"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.DELETE_SCHET_OPTION"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.UPDATE_CRITERIA"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA_PARAMS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST_ROLES"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.DICTIONARY_TYPE"));

            // Доступ к прочим командам
            permissions.Add(new ProcessingPermissionInfo("GetDatabaseInfo"));
            permissions.Add(new ProcessingPermissionInfo(FomsUnloading));
            permissions.Add(new ProcessingPermissionInfo("ReSend", "IES.MTR_SCHET_LPU"));
            permissions.Add(new ProcessingPermissionInfo("GetLoadQueueStatus"));
            permissions.Add(new ProcessingPermissionInfo("GetFiles"));
            permissions.Add(new ProcessingPermissionInfo("CompanySettings"));
            permissions.Add(new ProcessingPermissionInfo("OpenSendMessageClientForm"));
            permissions.Add(new ProcessingPermissionInfo("genZA7", "IES.POLICY_PACK"));
            permissions.Add(new ProcessingPermissionInfo("PolicyExpertise", "IES.POLICY_PACK"));
            permissions.Add(new ProcessingPermissionInfo("NSIUpdateProcess"));
            permissions.Add(new ProcessingPermissionInfo("NamesakeInsuredSplitProcess"));
            permissions.Add(new ProcessingPermissionInfo("DiagTest", "IES.SCHET"));

            // Forms and export or reimport commands for load history, postponed deletion, load
            // settings and verification patterns are granted here. Their object commands come from
            // DefineCommands.
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.LOAD_HISTORY"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.POSTPONED_DELETE_ENTITY"));
            permissions.Add(new ProcessingPermissionInfo(ExportPostponedDeleteEntity, "IES.POSTPONED_DELETE_ENTITY"));
            permissions.Add(new ProcessingPermissionInfo("ReimportLoadHistory", "IES.LOAD_HISTORY"));
            permissions.Add(new ProcessingPermissionInfo(ExportLoadSettings, "IES.LOAD_SETTINGS"));
            permissions.Add(new ProcessingPermissionInfo(ExportVerificationPattern, "IES.VERIFICATION_PATTERN"));
            permissions.Add(new ProcessingPermissionInfo(ExportLoadSettingsPattern, "IES.LOAD_SETTINGS_PATTERNS"));
            permissions.Add(new ProcessingPermissionInfo("COMMAND_OPEN_FORM", "IES.POLICY_SEARCH_CONDITION"));

            return permissions;
        }

        /// <summary>
        /// Adds object commands according to the runtime type of bo. The branches are tested in
        /// order and only the first matching type adds anything, so at most one command is added
        /// per call. Most branches ignore context and requestType.
        /// </summary>
        public void DefineCommands(Commands collection, BusinessObject bo, string context, RequestType requestType)
        {
            // Both request-type branches below add the same ReSend command under the same
            // condition. The net effect is that ReSend appears for any request type unless the
            // context is "reestrselect"; for example, an ItemCommand request in context
            // "reestrselect" adds nothing.
            if (bo is MTR_SCHET_LPU)
            {
                if (requestType == RequestType.ItemCommand)
                {
                    if (context != "reestrselect")
                    {
                        collection.Add(new Command(new Action("Повторно отправить в ФФОМС", "ReSend")));
                    }
                }
                else if (context != "reestrselect")
                {
                    collection.Add(new Command(new Action("Повторно отправить в ФФОМС", "ReSend")));
                }
            }
            else if (bo is POLICY_PACK)
            {
                collection.Add(new Command(new Action("Экспертиза", "PolicyExpertise")));
            }
            else if (bo is INSURED && context == "UniteObjectsCtx")
            {
                collection.Add(new Command(new Action("Разъединить однофамильцев", "NamesakeInsuredSplitProcess")));
            }
            else if (bo is NSI_UPDATE)
            {
                collection.Add(new Command(new Action("Обновить справочник", "NSIUpdateProcess")));
            }
            else if (bo is POSTPONED_DELETE_ENTITY)
            {
                collection.Add(new Command(new Action("Выгрузить", ExportPostponedDeleteEntity)));
            }
            else if (bo is LOAD_SETTINGS)
            {
                collection.Add(new Command(new Action("Выгрузить", ExportLoadSettings)));
            }
            else if (bo is LOAD_HISTORY)
            {
                collection.Add(new Command(new Action("Перезагрузить", "ReimportLoadHistory")));
            }
            else if (bo is VERIFICATION_PATTERN)
            {
                collection.Add(new Command(new Action("Выгрузить", ExportVerificationPattern)));
            }
            else if (bo is LOAD_SETTINGS_PATTERNS)
            {
                collection.Add(new Command(new Action("Выгрузить", ExportLoadSettingsPattern)));
            }
        }

        /// <summary>
        /// Формы и диалоги не выполняются на сервере.
        /// </summary>
        public override void ProcessRequest(Process.Stage stage, Process process, ProcessOutput processOutput)
        {
            // Only the Initialization stage of COMMAND_OPEN_FORM is handled. Setting SendOnServer
            // to false for a business-object target keeps the form-opening process on the client,
            // which the summary above requires.
            if (stage == Process.Stage.Initialization && process.Name == "COMMAND_OPEN_FORM")
            {
                process.GetParameter("Context");
                if (process.Object is BusinessObject)
                {
                    process.SendOnServer = false; // Ключевой параметр
                }
            }
        }
        /// <summary>
        /// Кнопка "Разъединить однофамильцев" из контекстных команд 
        /// (где в названии таблице NAMESAKE_INSURED, а в списке IES.INSURED)
        /// </summary>
        private static void NamesakeInsuredSplitProcess(Process process, ProcessOutput processOutput)
        {
            // When the command runs for several selected rows, each row's process shares one head
            // process. The "firstRun" parameter on that head lets only the first invocation build
            // the pair, and the later ones return at once. The flag is set before any work, so it
            // stays set even if no pair is opened.
            process.SendOnServer = false; // Ключевой параметр
            if (process.GetHeadProcess().GetParameterValue("firstRun") != null)
            {
                return;
            }
            process.GetHeadProcess().SetParameterValue("firstRun", true);
            NAMESAKE_INSURED namesakeInsured = null;
            // A standalone process, or one whose parent is not "GROUP", uses its own object as the
            // first namesake. In this branch the insured is assigned directly, while the group
            // branch assigns a DataMapperClient.New copy instead.
            if (process.ParentProcess == null || process.ParentProcess.Name != "GROUP")
            {
                if (process.Object is INSURED insured)
                {
                    namesakeInsured = (NAMESAKE_INSURED)BusinessObject.Create("IES.NAMESAKE_INSURED", true);
                    namesakeInsured.Namesake1 = insured;
                }
            }
            else
            {
                // Walks all sibling processes of the group. The first INSURED fills Namesake1 and
                // the next fills Namesake2. For example, with rows A, B and C selected, A becomes
                // Namesake1 and B becomes Namesake2. C matches neither condition, because the pair
                // exists and Namesake2 is already set, so it is ignored. Non-insured items skip
                // both branches.
                foreach (Process item in process.ParentProcess)
                {
                    if (item.Object is INSURED insured && namesakeInsured == null)
                    {
                        namesakeInsured = (NAMESAKE_INSURED)BusinessObject.Create("IES.NAMESAKE_INSURED", true);
                        namesakeInsured.Namesake1 = DataMapperClient.New<INSURED>(insured);
                    }
                    else if (item.Object is INSURED namesake &&
                        namesakeInsured.Namesake2 == null)
                    {
                        namesakeInsured.Namesake2 = DataMapperClient.New<INSURED>(namesake);
                    }
                }
            }
            // The form opens only when at least the first namesake was found. With one selected
            // insured, it opens with Namesake2 empty.
            if (namesakeInsured != null && namesakeInsured.Namesake1 != null)
            {
                OpenFormProcess.Run(namesakeInsured, true);
            }
        }

        /// <summary>
        /// Exports all objects of type T selected by the process into one XML file chosen by the
        /// user. The "Objects" data flag on the head process makes the export run only once when
        /// several processes share a head. The flag is set before the dialog, so cancelling the
        /// dialog still consumes that run.
        /// </summary>
        public void ExportBaseObjects<T>(string dataName, Process process, Condition pc = null) where T : BusinessObject
        {
            if (process.GetHeadProcess().GetDataValue("Objects") != null)
            {
                return;
            }

            process.GetHeadProcess().SetDataValue("Objects", true);
            // A null condition, or one with no elements, is replaced by a new Condition built with
            // Context.Esrn. The condition is not used for selection here; it is handed to the
            // translation process as its current condition.
            if (pc == null || pc.ElementsCount == 0)
            {
                pc = new Condition(context: Context.Esrn);

            }
            List<object> items = new List<object>();
            // The serialization descriptor is looked up by dataName, and its columns drive
            // WriteXML. dataName also supplies the root element name and the translation process
            // name, so all three must agree.
            ObjectDescriptor descriptor = XMLDescriptorsManager.SerializationDescriptors().GetObjectDescriptorByName(dataName);
            // Выгрузка всех настроек
            foreach (T mb in DataMapperClient.SelectObjects<T>(process))
            {
                items.Add(((BusinessObject)mb).ToDictionary());
            }

            SaveFileDialog sfdFile = new SaveFileDialog();
            // The suggested file name is derived from the process name, for example a process
            // named "X" suggests "XSettings.xml".
            sfdFile.FileName = $"{process.Name}Settings.xml";
            sfdFile.ValidateNames = false;
            sfdFile.DefaultExt = ".xml";
            sfdFile.Filter = $"{sfdFile.DefaultExt} файл (*.{sfdFile.DefaultExt})|*.{sfdFile.DefaultExt}|Все файлы (*.*)|*.*";

            if (sfdFile.ShowDialog() == DialogResult.OK)
            {
                List<IDictionary<string, object>> dictionaries = new List<IDictionary<string, object>>(items.Count);
                foreach (object item in items)
                {
                    dictionaries.Add((IDictionary<string, object>)item);
                }

                // The dictionaries are passed through a TranslationProcess run as SubmitForm,
                // starting from an empty collection value. The objects written to the file are the
                // ones in the translation result's Objects, not the originally selected instances.
                Process translationProcess = new TranslationProcess(dataName, new CollectionValue(System.Linq.Enumerable.Empty<IValue>()), new DictionaryInstanceValue(dictionaries),
                    RequestType.SubmitForm);
                translationProcess.SetDataValue(KeyStorage.CurentCondition, pc);
                Process process1 = translationProcess.Run();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.Indent = true;
                // The whole document is written with raw strings, wrapping every object in a root
                // element named dataName followed by "_group".
                using (XmlWriter writer = XmlWriter.Create(sfdFile.FileName))
                {
                    writer.WriteRaw($"<{dataName}_group>");
                    foreach (BusinessObject newBusinessObject in process1.Objects)
                    {
                        WriteXML(writer, newBusinessObject, descriptor);
                    }

                    writer.WriteRaw($"</{dataName}_group>");
                }
            }
        }

        /// <summary>
        /// Writes one object as an element named by bo.GetName(), then handles each descriptor
        /// column in order. Nested object collections recurse with the referenced type's
        /// descriptor, so the output's depth follows the descriptor tree.
        /// </summary>
        private void WriteXML(XmlWriter writer, BusinessObject bo, ObjectDescriptor objDescript)
        {
            writer.WriteRaw($"<{bo.GetName()}>");
            foreach (IColumnDescriptor f in objDescript.GetColumns())
            {
                // Columns flagged by IsPh, and identifier columns, are never written at any
                // nesting level.
                if (!f.IsPh() && !f.IsIdentifier())
                {
                    if (f.Interest())
                    {
                        // A column that passes Interest and is an object column is written as a
                        // child collection. If the collection is empty, the column is skipped
                        // entirely, with no wrapper and no empty element. Otherwise the children
                        // are wrapped in an element named after the referenced type. The continue
                        // keeps such a column from also reaching the Shows branch.
                        if (f is IObjectColumnDescriptor ties)
                        {
                            BusinessObjectCollection collection = (BusinessObjectCollection)bo.Selection(new Path(f.DbName));
                            if (collection.Count <= 0)
                            {
                                continue;
                            }

                            writer.WriteRaw($"<{ties.TypedReference().Name}>");
                            foreach (BusinessObject _bo in collection)
                            {
                                WriteXML(writer, _bo, ties.TypedReference());
                            }

                            writer.WriteRaw($"</{ties.TypedReference().Name}>");
                            continue;
                        }
                    }
                    // Scalar columns, and Interest columns that are not object columns, are
                    // written only when Shows is true. The element name is the column's DbName and
                    // the value is read through Unification on the same path.
                    if (f.Shows())
                    {
                        // Scalar values are written as text. SecurityElement.Escape turns
                        // characters such as <, >, &, quotes and apostrophes into entities, so a
                        // value like "a<b" is stored as "a&lt;b". A null value becomes an empty
                        // element.
                        writer.WriteRaw($"<{f.DbName}>{SecurityElement.Escape(Convert.ToString(bo.Unification(new Path(f.DbName))))}</{f.DbName}>");
                    }
                }
            }

            writer.WriteRaw($"</{bo.GetName()}>");
        }
    }
}
