/*
 * This module connects the client to a call centre. InitializeModule sets the remoting flag,
 * starts a background TCP listener and a keep-alive loop, and can add a toolbar command.
 * HandleProcess runs each command named in GetCommandDefinitions by matching the form string: it
 * opens call info, loads audio for one appeal or for a date range, or saves one recording to disk.
 * Text from the socket goes back through RunProcess as CallCenterMessageProcess, which opens a new
 * registration card, finds the insured person by phone number and attaches the call details.
 * UseRemotingClient is the shared flag that IsInitialized reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using Process = RaldaVia.Common.Process;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using GEst.Common;

namespace IesCallCenter
{
    sealed partial class CallCenterAudioModule : ClientModuleBase, IClientModule2
    {
        #region Свойства
        /// <summary>
        /// Returns the UseRemotingClient flag, which InitializeModule sets to true before it starts
        /// the listener and keep-alive threads.
        /// </summary>
        public static bool IsInitialized()
        {
            return UseRemotingClient;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="menu">меню модуля</param>
        /// <param name="args">параметры модуля</param>
        public override void InitializeModule(MenuNode menu, Hashtable args)
        {
            // The flag is set first, so IsInitialized already returns true while the two threads
            // start.
            UseRemotingClient = true;
            // Both threads are background threads, so their endless loops do not keep the process
            // running when the application exits.
            Thread receiveAudioThread = new Thread(new ThreadStart(ReceiveAudio));
            receiveAudioThread.IsBackground = true;
            receiveAudioThread.Start();
            Thread keepConnectionThread = new Thread(new ThreadStart(KeepConnection));
            keepConnectionThread.IsBackground = true;
            keepConnectionThread.Start();

            MenuNode toolbarForOperators = FindMenu(menu, "ТулбарДляОператоров");

            // The code only tests whether the LoadAudioByDate argument is present and never reads
            // its value. When it is present, the date-range load command is added to the
            // operators' toolbar.
            if (args.GetValueAsString("LoadAudioByDate") != null)
            {
                AddMenu(toolbarForOperators, new MenuCommand("Загрузить аудиозаписи", "LoadAudioByDate"), "IES.Client", "IES.Client.Resources.download.ico", MenuRule.Optional);
            }
        }

        /// <summary>
        /// Получить список команд модуля
        /// </summary>
        /// <returns>список команд</returns>
        public override List<CommandBinding> GetCommandDefinitions()
        {
            // The list starts from the common context commands. Each binding pairs a command name
            // with the entity code it applies to. LoadAudioByDate and CallCenterMessageProcess
            // have no entity code because they run from the toolbar or from a socket message.
            List<CommandBinding> contextCommandList = GetCommonContextCommandList(this);

            contextCommandList.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CALL_CENTER_INFO"));
            contextCommandList.Add(new CommandBinding("LoadAudio", "IES.CONTROL_REGISTRATION_CARD"));
            contextCommandList.Add(new CommandBinding("LoadAudioByDate", null));
            contextCommandList.Add(new CommandBinding("UnLoadAudio", "IES.CALL_CENTER_AUDIO_FILE"));
            contextCommandList.Add(new CommandBinding("CallCenterMessageProcess", null));

            return contextCommandList;
        }

        /// <summary>
        /// Обработка контекстных меню
        /// </summary>
        /// <param name="process">описание процесса</param>
        /// <param name="result">результат выполнения</param>
        public override void HandleProcess(Process process, ProcessOutput result)
        {
            GetArgsValue(process, "Context");
            BusinessObject rc = null;
            // When the process entity is not a BusinessObject, rc stays null.
            // CallCenterMessageProcess passes a string, and its branch reads the entity again as
            // text.
            if ((GetEntityObjectFromProcess(process)) is BusinessObject)
            {
                rc = (BusinessObject)GetEntityObjectFromProcess(process);
            }
            string form = GetFormFromProcess(process);
            // Each branch matches one command name from GetCommandDefinitions, and each ends by
            // closing the context.
            if (form == "COMMAND_OPEN_FORM")
            {
                #region COMMAND_OPEN_FORM
                if (rc.SD.EntityCode == "IES.CALL_CENTER_INFO")
                {
                    AutoDataForm callCenterInfoForm = new RaldaVia.Client.AutoDataForm();
                    callCenterInfoForm.OpenForm(rc);
                    callCenterInfoForm.ShowForm(true);
                }
                #endregion
            }
            else if (form == "LoadAudio")
            {
                #region LoadAudio
                // The load paths are added before Load so that the call info and its audio-file
                // collection are fetched together, because the checks below read both.
                Appeal coin = (Appeal)rc;
                coin.ApplyRule(new ActAttributeRule());
                coin.LoadPaths.Add(new AccessList(new AccessRightItem[] { Appeal.CallCenterInfoLink, AccessLevel.Edit }));
                coin.LoadPaths.Add(new AccessList(new AccessRightItem[] { Appeal.CallCenterInfoLink, CallCenterInfo.AudioFilesLink, AccessLevel.Edit }));
                coin.Load();
                // There are three outcomes: the appeal has no call info, audio files are already
                // present (the collection is not empty), or the audio is fetched and a success
                // message is shown.
                if (coin.RELATED_ACCIDENT_NUMBER == null)
                {
                    MessageBox.Show("У обращения отсутствует информация о звонках в Call-центр", "Error");
                }
                else if (!Wrappers.CheckForNull(coin.RELATED_ACCIDENT_NUMBER.RELATED_CALL_FROM_CALL_CENTER) && coin.RELATED_ACCIDENT_NUMBER.RELATED_CALL_FROM_CALL_CENTER.Count > 0)
                {
                    MessageBox.Show("У обращения уже загружены аудио-файлы из Call-центра", "Error");
                }
                else
                {
                    coin.RELATED_ACCIDENT_NUMBER.ET_CALL_FROM_CALL_CENTER();
                    RMARMClient.ShowMessageBox("Аудиозаписи успешно загружены");
                }

                CloseContext(process, false);
                #endregion
            }
            else if (form == "LoadAudioByDate")
            {
                #region LoadAudioByDate
                // The filter selects cards registered between two dates the user enters. It also
                // applies a path condition with Exists set on the audio files reached through the
                // call info, and requires the call-info link to have type IES.CALL_CENTER_INFO.
                FilterGroup oq = new FilterGroup();
                oq.Add(new FilterCondition(new AccessList(Appeal.RegistrationDate), new UserQuery(DataType.DateTime, "Дата с", false, null), ValueKind.GreaterOrEqual));
                oq.Add(new FilterCondition(new AccessList(Appeal.RegistrationDate), new UserQuery(DataType.DateTime, "Дата по", false, null), ValueKind.LessOrEqual));
                PathCondition en = new PathCondition();
                en.Exists = true;
                en.Path = new AccessList(new AccessRightItem[] { Appeal.CallCenterInfoLink, CallCenterInfo.AudioFilesLink });
                en.EntityCode = "IES.CALL_CENTER_AUDIO_FILE";
                oq.Add(en);
                oq.Add(new FilterCondition(new AccessList(Appeal.CallCenterInfoLink), new EntityTypeValue("IES.CALL_CENTER_INFO", null, null), true));
                DataRequestArgs currentObject = new DataRequestArgs("IES.CONTROL_REGISTRATION_CARD");
                List<UserQuery> uiParameters = new List<UserQuery>();
                // The two date prompts are collected and passed to AnalyzeCommandParameters. When
                // that returns null, nothing is queried and the context is simply closed.
                oq.CollectUserQueries(uiParameters);
                Dictionary<string, AccessRightItem> list = StandardCommandManager.AnalyzeCommandParameters(uiParameters);
                if (list != null)
                {
                    oq.ApplyUserValues(list);
                    ((IDeadInfoHolder)currentObject).Filter = oq;
                    currentObject.LoadPaths.Add(new AccessList(new AccessRightItem[] { Appeal.CallCenterInfoLink, AccessLevel.Edit }));
                    // Every appeal the query returns gets the same audio-fetch call. The message
                    // reports spfe.Count, the number of appeals processed, not the number of
                    // files.
                    ObjectList spfe = QueryExecutor.Execute(currentObject);
                    foreach (BusinessObject a in spfe)
                    {
                        ((Appeal)a).RELATED_ACCIDENT_NUMBER.ET_CALL_FROM_CALL_CENTER();
                    }
                    RMARMClient.ShowMessageBox(string.Format("Загружено {0} аудиозаписей!", spfe.Count));
                }
                CloseContext(process, false);
                #endregion
            }
            else if (form == "UnLoadAudio")
            {
                #region UnLoadAudio
                // The UnloadPath process option keeps the folder choice for this process. Null
                // means the user has not been asked yet, an empty string means the dialog was
                // cancelled and the command stops, and any other value is used as the folder
                // without asking again.
                string folderPath = GetArgsValue(GetProcessOptions(process), "UnloadPath") as string;
                UnloadAppeal ca = (UnloadAppeal)rc;
                ca.ApplyRule(new ActAttributeRule());
                // The connection id and audio data are added to the load paths before Load,
                // because the file name and the file content come from them.
                ca.LoadPaths.Add(UnloadAppeal.ConnectionId);
                ca.LoadPaths.Add(UnloadAppeal.AudioData);
                ca.Load();
                if (folderPath == null)
                {
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    NameValueCollection settings = ApplicationSettings.Settings;
                    // The dialog opens on the folder last saved under UnLoadAudioPath in the
                    // application settings, if one was stored.
                    string defaultPath = (settings != null) ? settings.GetValueAsString("UnLoadAudioPath") : null;
                    if (defaultPath != null && !Wrappers.CheckForNull(defaultPath))
                    {
                        folderBrowserDialog.SelectedPath = defaultPath;
                    }
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen folder is saved twice: in the application settings as the
                        // default for future dialogs, and in the process options for this process.
                        ApplicationSettings.Settings.SetValue("UnLoadAudioPath", folderBrowserDialog.SelectedPath);
                        folderPath = folderBrowserDialog.SelectedPath;
                        GetProcessOptions(process).SetValue("UnloadPath", folderPath);
                    }
                    else
                    {
                        // On cancel, an empty string is stored so that later runs of this process
                        // stop through the empty-path branch instead of showing the dialog again.
                        GetProcessOptions(process).SetValue("UnloadPath", String.Empty);
                        CloseContext(process, false);
                        return;
                    }
                }
                else if (folderPath == String.Empty)
                {
                    CloseContext(process, false);
                    return;
                }
                // AUDIO_DATA holds Base64 text, which is decoded to bytes. The file is named from
                // the connection id, so id 42 gives Connection_42.mp3 in the chosen folder.
                // File.WriteAllBytes replaces any existing file with that name.
                File.WriteAllBytes(Path.Combine(folderPath, "Connection_" + Convert.ToString(ca.CONNECTION_ID) + ".mp3"), Convert.FromBase64String(Convert.ToString(ca.AUDIO_DATA)));
                CloseContext(process, false);
                #endregion
            }
            else if (form == "CallCenterMessageProcess")
            {
                #region CallCenterMessageProcess
                string callParameters = String.Empty;
                if ((GetEntityObjectFromProcess(process)) is string)
                {
                    callParameters = (string)GetEntityObjectFromProcess(process);
                }
                // The message is split on semicolons into caller number, call time, operator name
                // and operator full name, in that order, so indexes 0 to 3 are read.
                string[] parameters = callParameters.Split(';');
                string callerNumber = Wrappers.NotNullString(parameters[0]);
                string opDatetime = Wrappers.NotNullString(parameters[1]);
                string OperatorName = Wrappers.NotNullString(parameters[2]);
                string opFio = Wrappers.NotNullString(parameters[3]);
                // Dashes, brackets and spaces are removed, and +7 becomes 8. For example, "+7
                // (912) 345-67-89" becomes "89123456789", and only this normalized form is used in
                // the lookup.
                string normalizedPhoneNumber =
                    callerNumber.Replace("-", "").Replace("+7", "8").Replace("(", "").Replace(")", "").Replace(" ", "");
                // A new registration card form is opened, and its SD.CONTEXT is set to 1 before it
                // is filled.
                Appeal rc1 =
                    (Appeal)RMARMHandler.OpenForm("IES.CONTROL_REGISTRATION_CARD", true);
                rc1.SD.CONTEXT = 1;
                // The query finds insured contacts whose phone attribute equals the normalized
                // number. It also loads each contact's insured link and key so that their IDs can
                // be read.
                DataRequestArgs monitorContext1 = new DataRequestArgs("IES.INSURED_CONTACT");
                monitorContext1.LoadPaths.Add(new AccessList(new AccessRightItem[] { Contact.InsuredLink, InsuredContact.KeyAttr }));
                FilterGroup phoneFilter = new FilterGroup();
                phoneFilter.Add(new FilterCondition(new AccessList(Contact.PhoneAttr), new BoolValue(normalizedPhoneNumber)));
                ((IDeadInfoHolder)monitorContext1).Filter = phoneFilter;
                ObjectList result = QueryExecutor.Execute(monitorContext1);
                if (result.Count >= 1)
                {
                    InsuredContact insured_contact_contact = null;
                    // When several contacts match, an OR filter over their insured IDs lets the
                    // operator pick one insured in a single-select list with creating and editing
                    // disabled. If the operator picks nothing, or the result is not an
                    // InsuredContact, the variable is null and no insured is set.
                    if (result.Count > 1)
                    {
                        FilterGroup oq1 = new FilterGroup(FilterOperation.Or);
                        foreach (BusinessObject item in result)
                        {
                            Contact op = (Contact)item;
                            oq1.Add(new FilterCondition(new AccessList(InsuredContact.KeyAttr), new BoolValue(op.INSURED.ID)));
                        }
                        MenuEntry msoe = new MenuEntry();
                        ((ICodedObject)msoe).Code = "IES.INSURED";
                        msoe.Filter = oq1;
                        msoe.AllowCreate = false;
                        msoe.AllowEdit = false;
                        msoe.SingleSelect = true;
                        msoe.DisplayRule = new ActAttributeRule(InsuredContact.DisplayAttr);
                        insured_contact_contact = RMARMClient.SelectObject(msoe) as InsuredContact;
                    }
                    else
                    {
                        // When exactly one contact matches, its insured is used directly without
                        // asking.
                        insured_contact_contact = ((Contact)result.GetAtPosition(0)).INSURED;
                    }
                    if (insured_contact_contact != null)
                    {
                        // The details and contacts links are loaded before the reference is passed
                        // to SetInsured.
                        insured_contact_contact.LoadPaths.Add(new AccessList(InsuredContact.DetailsLink));
                        insured_contact_contact.LoadPaths.Add(new AccessList(InsuredContact.ContactsLink));
                        insured_contact_contact.Load();
                        rc1.SetInsured(insured_contact_contact.Reference);
                    }
                }
                else
                {
                    // When no contact matches, the caller number is stored exactly as it arrived,
                    // not in its normalized form, in the card's after-call phone field.
                    rc1.IES_MK_PHONE_AFTERCALL.Add(callerNumber);
                }

                // The call info is created in the card's session and filled with the raw message
                // fields. It is then owned by the card and linked to it as
                // RELATED_ACCIDENT_NUMBER.
                CallCenterInfo callCenterInfo = (CallCenterInfo)rc1.Session.CreateObject("IES.CALL_CENTER_INFO", true);
                callCenterInfo.OPERATOR_NAME.Add(OperatorName);
                callCenterInfo.OPERATOR_FIO.Add(opFio);
                callCenterInfo.CALLER_NUMBER.Add(callerNumber);
                callCenterInfo.CALL_DATETIME.Add(opDatetime);
                callCenterInfo.SetOwner(rc1);
                rc1.RELATED_ACCIDENT_NUMBER = callCenterInfo;
                rc1.EntitySrcPosition = null;
                RMARMClient.DebugMessage(OperatorName);
                // The filled card is serialized through RMARMClient and through ContextForm under
                // the name operatorSecondLevel before the context is closed.
                RMARMClient.SerializeContext(rc1);
                ContextForm.SerializeForm(rc1, false, "operatorSecondLevel");
                CloseContext(process, false);
                #endregion
            }
        }
        /// <summary>
        ///  Добавление пунктов контекстного меню
        /// </summary>
        public void AddContextMenuItems(MenuNode menu, BusinessObject obj, string menuName, ActionContext context)
        {
            // The three type checks are independent, so an object that matches more than one type
            // gets every change that applies. CallCenterInfo objects lose two commands, Appeal
            // objects gain LoadAudio, and UnloadAppeal objects gain UnLoadAudio.
            if (obj is CallCenterInfo)
            {
                menu.RemoveCommand(BusinessObject.Monitor);
                menu.RemoveCommand(BusinessObject.Expertise2);
            }
            if (obj is Appeal)
            {
                menu.AddCommand(MenuCommand.Create("Загрузить аудиозаписи", "LoadAudio"), null, null);
            }
            if (obj is UnloadAppeal)
            {
                menu.AddCommand(MenuCommand.Create("Выгрузить аудиозапись", "UnLoadAudio"), null, null);
            }
        }
        #endregion

        #region Разное

        /// <summary>
        /// Runs BLANK_PROCESS every 300000 ms, which is five minutes, without stopping. Exceptions
        /// are ignored, and the sleep sits in finally, so a failed run still waits the full
        /// interval before the next try.
        /// </summary>
        void KeepConnection()
        {
            while (true)
            {
                try
                {
                    RunProcess("BLANK_PROCESS", null);
                }
                catch (Exception)
                {
                }
                finally
                {
                    Thread.Sleep(300000);
                }
            }
        }
        /// <summary>
        /// Listens on the first address in the host's own DNS entry, on port 11000, with a backlog
        /// of 100. Each accepted socket is passed to the thread pool. Any exception, including a
        /// bind failure, is logged and ends this thread, and the code does not restart it.
        /// </summary>
        void ReceiveAudio()
        {
            try
            {
                IPAddress ipAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
                IPEndPoint localEndPoint = new IPEndPoint(ipAddress, 11000);
                Socket listener = new Socket((ipAddress).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(localEndPoint);
                listener.Listen(100);
                while (true)
                {
                    Socket soc = listener.Accept();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(HandleReceiving), soc);
                    // The 100 ms pause after each accept limits new connections to about ten per
                    // second.
                    Thread.Sleep(100);
                }
            }
            catch (Exception exec)
            {
                RMARMClient.DebugMessage(Wrappers.NotNullString(exec));
            }
        }

        void HandleReceiving(object soc)
        {
            // Only one Receive call into a 100-byte buffer is made, so at most the first 100 bytes
            // that arrive are decoded as UTF-8. Empty reads are ignored. The socket is closed in
            // finally in every case, including after an exception.
            try
            {
                String message = string.Empty;
                Socket s = (Socket)soc;
                Byte[] bytesFrom = new Byte[100];
                int bytesRead = s.Receive(bytesFrom);
                if (bytesRead > 0)
                {
                    message = Encoding.UTF8.GetString(bytesFrom, 0, bytesRead);
                    // The decoded text becomes the process entity, and HandleProcess reads it in
                    // the CallCenterMessageProcess branch.
                    RunProcess("CallCenterMessageProcess", message);
                }
            }
            catch (Exception exec)
            {
                RMARMClient.DebugMessage(Wrappers.NotNullString(exec));
            }
            finally
            {
                ((Socket)soc).Close();
            }
        }
        #endregion
    }
}
