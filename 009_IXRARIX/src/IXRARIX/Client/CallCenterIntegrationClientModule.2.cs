/*
 * Connects the client to a call centre: it registers the module's processes and toolbar buttons,
 * turns incoming call messages into new registration cards, and loads or saves call audio
 * recordings. Run sets the isLoaded flag and starts two background threads. One pings the client
 * with BLANK_PROCESS every five minutes. The other listens on tcpPort and hands each connection to
 * WorkTcpServer, which passes the received text to CallCenterMessageProcess. GetProcessHandlings
 * declares which process names DoProcess serves and for which entity type, and AddToolbarItems
 * exposes the LoadAudio and UnLoadAudio buttons that start two of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RaldaVia.Client;
using RaldaVia.Common;
using System.IO;
using System.Windows.Forms;
using IXRARIX.Entities;
using IXRARIX.Expressions;
using GEst.Expression.Sys;
using System.Data;
using GEst.UI;
using IXRARIX.Processes;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль Call-центра
    /// </summary>
    sealed partial class CallCenterIntegrationClientModule : ClientModuleBase, IToolbarItemsProvider
    {
        /// <summary>
        /// Существует ли сборка
        /// </summary>
        public static bool IsLoaded()
        {
            // Stays false until Run has executed on this module.
            return isLoaded;
        }

        public override void Run(ClientCommandCollection commands, Hashtable features)
        {
            // The flag is set before the threads start, so IsLoaded reports true as soon as Run
            // begins.
            isLoaded = true;

            // Both threads are background threads, so their endless loops do not keep the
            // application alive at exit.
            Thread serverThread = new Thread(new ThreadStart(ServerThread));
            serverThread.IsBackground = true;
            serverThread.Start();

            Thread SendPingThread = new Thread(new ThreadStart(PingThread));
            SendPingThread.IsBackground = true;
            SendPingThread.Start();

            // The date-range button is added only when the features table holds a non-null
            // LoadAudioByDate entry.
            ClientCommandCollection cc = commands.GetCollection("ТулбарДляОператоров");

            //Загрузка аудиозаписей за дату
            if (features["LoadAudioByDate"] != null)
                cc.Add(new ClientLToolbarButton("Загрузить аудиозаписи", "LoadAudioByDate"), "IXRARIX.Client", "IXRARIX.Client.Resources.download.ico", DisplayType.TextImage);
        }

        public override List<ProcessHandling> GetProcessHandlings()
        {
            // The base handlings are kept and this module's entries are appended to them.
            List<ProcessHandling> result = base.GetProcessHandlings();


            result.Add(new ProcessHandling("COMMAND_OPEN_FORM", "IXRARIX.CALL_CENTER_INFO"));

            //Загрузка аудиозаписи
            result.Add(new ProcessHandling("LoadAudio", "IXRARIX.CONTROL_REGISTRATION_CARD"));

            //Загрузка аудиозаписей за дату
            result.Add(new ProcessHandling("LoadAudioByDate", (string)null));

            //Выгрузка аудиозаписи
            result.Add(new ProcessHandling("UnLoadAudio", "IXRARIX.CALL_CENTER_AUDIO_FILE"));

            //Создание обращения по входящему вызову
            result.Add(new ProcessHandling("CallCenterMessageProcess", (string)null));

            return result;
        }

        public override void DoProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            // This stays null when the process object is not a ProcessBaseEntity, as with the
            // string passed to CallCenterMessageProcess.
            ProcessBaseEntity objectProcess = null;
            if (process.Object is ProcessBaseEntity)
                objectProcess = (ProcessBaseEntity)process.Object;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    // Only a CALL_CENTER_INFO opens the form, read-only; other objects fall
                    // through with nothing shown.
                    if (objectProcess.GetEntityHeader().GetObjectName() == "IXRARIX.CALL_CENTER_INFO")
                    {
                        RaldaVia.Client.AutoDataForm form = new RaldaVia.Client.AutoDataForm();
                        form.Data = objectProcess;
                        form.ForceReadOnly = true;
                        form.Show();
                    }
                    break;

                case "LoadAudio":

                    CONTROL_REGISTRATION_CARD card = (CONTROL_REGISTRATION_CARD)objectProcess;

                    card.EnsureLoaded(new EntityDataLoader());
                    // The first EnsureLoaded loads the card with a fresh loader. These
                    // LoadProperty calls then queue the call-centre info id and its audio file
                    // ids, and the second EnsureLoaded fetches them so the checks below can see
                    // them.
                    card.GetDataLoader().LoadProperty(new GEst.Expression.Path(new ExpressionBase[] { CONTROL_REGISTRATION_CARD.silCallCenterInfo, EntityAttribute.Id }));
                    card.GetDataLoader().LoadProperty(
                        new GEst.Expression.Path(new ExpressionBase[] { CONTROL_REGISTRATION_CARD.silCallCenterInfo, CALL_CENTER_INFO.sicCallCenterAudioFiles, EntityAttribute.Id }));
                    card.EnsureLoaded();

                    // There are three outcomes: no call-centre info gives an error, existing audio
                    // files give an error, and otherwise CallCenterProcess.Run fetches the
                    // recordings.
                    if (card.CallCenterInfo == null)
                    {
                        MessageBox.Show("У обращения отсутствует информация о звонках в Call-центр", "Error");
                    }
                    else if (!card.CallCenterInfo.CallCenterAudioFiles.IsEmpty() && card.CallCenterInfo.CallCenterAudioFiles.Count > 0)
                    {
                        MessageBox.Show("У обращения уже загружены аудио-файлы из Call-центра", "Error");
                    }
                    else
                    {
                        CallCenterProcess.Run(card.CallCenterInfo);

                        MessageBox.Show("Аудиозаписи успешно загружены");
                    }

                    // Every branch except COMMAND_OPEN_FORM clears SendOnServer after doing its
                    // work on the client.
                    process.SendOnServer = false;
                    break;

                case "LoadAudioByDate":

                    TEntityDataSet conditions = new TEntityDataSet();
                    // The first two conditions select cards whose call date is after "Дата с" and
                    // up to and including "Дата по". Neither parameter has a value yet; the user
                    // fills them in below.
                    conditions.AddCondition(new ConditionColumnToValue(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.siaDateCall), new TParameter(GEst.Common.DataType.Date, "Дата с", false, null), OperationCompareType.More));
                    conditions.AddCondition(new ConditionColumnToValue(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.siaDateCall), new TParameter(GEst.Common.DataType.Date, "Дата по", false, null), OperationCompareType.LessEqual));

                    ConditionEntityExist cee = new ConditionEntityExist();
                    // The negated existence condition keeps only cards whose call-centre info has
                    // no CALL_CENTER_AUDIO_FILE yet, so recordings are not fetched twice.
                    cee.SetNegation(true);
                    cee.SetPath(new GEst.Expression.Path(new ExpressionBase[] { CONTROL_REGISTRATION_CARD.silCallCenterInfo, CALL_CENTER_INFO.sicCallCenterAudioFiles }));
                    cee.SetEntityType("IXRARIX.CALL_CENTER_AUDIO_FILE");
                    conditions.AddCondition(cee);

                    // This condition also requires the card to have a call-centre info at all, so
                    // every loaded card has a CallCenterInfo to pass to Run.
                    conditions.AddCondition(new ConditionColumnToValue(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo), new ConditionEntityListExist("IXRARIX.CALL_CENTER_INFO", null, null), true));

                    TQueryOnEntity query = new TQueryOnEntity("IXRARIX.CONTROL_REGISTRATION_CARD");

                    List<TParameter> queryParameters = new List<TParameter>();
                    TParameter.CollectParameters(conditions, queryParameters);
                    // The collected parameters are shown in a filter form; when it returns null,
                    // nothing is queried and no message appears.
                    Dictionary<string, ExpressionBase> parameters = TParameter.GetParametersFromFilterForm(queryParameters);
                    if (parameters != null)
                    {
                        TParameter.PutParameterValues(conditions, parameters);
                        query.Conditions = conditions;
                        // The call-centre info id is preloaded for each card, so the loop can hand
                        // CallCenterInfo straight to CallCenterProcess.Run.
                        query.GetDataLoader().LoadProperty(new GEst.Expression.Path(new ExpressionBase[] { CONTROL_REGISTRATION_CARD.silCallCenterInfo, EntityAttribute.Id }));

                        TEntityCollection res = query.LoadEntities();

                        foreach (CONTROL_REGISTRATION_CARD ss in res)
                            CallCenterProcess.Run(((CONTROL_REGISTRATION_CARD)ss).CallCenterInfo);

                        // The count is the number of cards processed, one Run per card, not the
                        // number of files fetched.
                        MessageBox.Show(String.Format("Загружено {0} аудиозаписей!", res.Count));
                    }

                    process.SendOnServer = false;
                    break;

                case "UnLoadAudio":

                    CALL_CENTER_AUDIO_FILE casCallCenterAudioFile = (CALL_CENTER_AUDIO_FILE)objectProcess;

                    casCallCenterAudioFile.EnsureLoaded(new EntityDataLoader());

                    //загрузка аудиофайла и путей
                    casCallCenterAudioFile.GetDataLoader().LoadProperty(CALL_CENTER_AUDIO_FILE.siaIDConnection);
                    casCallCenterAudioFile.GetDataLoader().LoadProperty(CALL_CENTER_AUDIO_FILE.siaContentBase64);
                    casCallCenterAudioFile.EnsureLoaded();

                    string nameFolder;

                    int lengthBytes;

                    // An empty folder string stops the export before anything is written.
                    nameFolder = Utils.GetPathParamFromProcess(process, "UnLoadAudioPath", out lengthBytes);
                    if (nameFolder == string.Empty)
                    {
                        process.SendOnServer = false;
                        break;
                    }
                    // The file is named after the connection id, so id 42 gives Connection_42.mp3.
                    // Its bytes are decoded from the Base64 content, and File.WriteAllBytes
                    // overwrites an existing file with that name.
                    File.WriteAllBytes(Path.Combine(nameFolder, String.Format("Connection_{0}.mp3", casCallCenterAudioFile.IDConnection.GetStringValue())), Convert.FromBase64String(casCallCenterAudioFile.ContentBase64.GetStringValue()));

                    process.SendOnServer = false;
                    break;

                case "CallCenterMessageProcess":
                    //создание обращения по входящему вызову

                    string str;
                    str = string.Empty;

                    if (process.Object is string)
                        str = (string)process.Object;

                    // The message is expected as "AON;dialed;session;operator". With fewer than
                    // four fields the indexing throws, and no card is created.
                    string[] array = str.Split(';');
                    string aon = array[0].ToString();
                    string dialedString = array[1].ToString();
                    string SessionID = array[2].ToString();
                    string OperatorID = array[3].ToString();
                    // The caller number is normalised for matching. "+7 (912) 345-67-89" loses its
                    // dashes, has +7 replaced by 8, and loses its brackets and spaces, giving
                    // "89123456789". The unnormalised aon is still what gets stored.
                    string comparePhone = aon.Replace("-", "").Replace("+7", "8").Replace("(", "").Replace(")", "").Replace(" ", "");

                    //верхнеуровневый PROCESS_REGISTER
                    CONTROL_REGISTRATION_CARD ss2 = (CONTROL_REGISTRATION_CARD)ProcessBaseEntity.NewEntity("IXRARIX.CONTROL_REGISTRATION_CARD", true);
                    ss2.Source.SetValue(1);

                    TQueryOnEntity qu = new TQueryOnEntity("IXRARIX.INSURED_CONTACT");
                    qu.GetDataLoader().LoadProperty(new GEst.Expression.Path(new ExpressionBase[] { INSURED_CONTACT.sipInsured, INSURED.siaInsuredID }));
                    TEntityDataSet phoneConditions = new TEntityDataSet();
                    // Contacts are matched by exact equality between CorrectNumber and the
                    // normalised number, with each contact's insured id preloaded.
                    phoneConditions.AddCondition(new ConditionColumnToValue(new GEst.Expression.Path(INSURED_CONTACT.siaCorrectNumber), new TConstant(comparePhone)));
                    qu.Conditions = phoneConditions;
                    TEntityCollection insuredContacts = qu.LoadEntities();

                    if (insuredContacts.Count >= 1)
                    {
                        INSURED la = null;

                        // With several matching contacts, the operator picks the insured from a
                        // dialog limited to those contacts' insured keys. With exactly one match,
                        // that contact's insured is used directly.
                        if (insuredContacts.Count > 1)
                        {
                            TEntityDataSet dsa = new TEntityDataSet(DataSetType.OnlyData);
                            foreach (INSURED_CONTACT item in insuredContacts)
                                dsa.AddCondition(new ConditionColumnToValue(new GEst.Expression.Path(INSURED.siaInsuredID), new TConstant(item.Insured.GetKeyValue())));
                            TDictionaryOfObject filterForm = new TDictionaryOfObject();
                            filterForm.EntityType = "IXRARIX.INSURED";
                            filterForm.IsMultipleSelect = false;
                            filterForm.IsGridWithCheckBoxes = false;
                            filterForm.SelectAsDefault = true;
                            filterForm.DataSet = dsa;
                            filterForm.DataLoader = new EntityDataLoader(INSURED.sicInsuredContacts);
                            la = RaldaVia.Client.Taskpanes.DictionaryTaskpane.ShowDialogForm(filterForm) as INSURED;
                        }
                        else
                            la = ((INSURED_CONTACT)insuredContacts[0]).Insured;

                        // When no insured is obtained, the card is saved without a declarant
                        // policy and without a free phone.
                        if (la != null)
                        {
                            la.GetDataLoader().LoadProperty(new GEst.Expression.Path(INSURED.sicInsuredPolicys));
                            la.GetDataLoader().LoadProperty(new GEst.Expression.Path(INSURED.sipActualInsuredPolicy));
                            // The policies and the actual policy are loaded first, so
                            // ActualInsuredPolicy is available to assign.
                            la.EnsureLoaded();

                            ss2.InsuredPolicyDeclarant = la.ActualInsuredPolicy;
                        }
                    }
                    else
                    {
                        // An unknown caller is recorded only by the raw number as it arrived.
                        ss2.PhoneFreeDeclarant.SetValue(aon);
                    }
                    // The info is created as a subordinate in the card's collection and linked in
                    // both directions, so it is saved together with the card.
                    CALL_CENTER_INFO callCenterInfo = (CALL_CENTER_INFO)ss2.GetCollection().CreateSubordinate("IXRARIX.CALL_CENTER_INFO", true);
                    callCenterInfo.SessionID.SetValue(SessionID);
                    callCenterInfo.OperatorID.SetValue(OperatorID);
                    callCenterInfo.AONPhone.SetValue(aon);
                    callCenterInfo.DialedPhone.SetValue(dialedString);
                    callCenterInfo.ControlRegistrationCard = ss2;
                    ss2.CallCenterInfo = callCenterInfo;
                    ss2.InsuredRigthProtect = null;

                    Diagnostics.WriteDebugMessage("CALL_CENTER_INFO прикрепился к CONTROL_REGISTRATION_CARD, SessionID = " + SessionID);

                    ss2.SaveEntity();
                    // operatorSecondLevel is called after SaveEntity, so the SQL function receives
                    // the card once it has been saved.
                    DataBase.CallSQLFunction(ss2, false, "operatorSecondLevel");

                    process.SendOnServer = false;
                    break;
            }
        }

        public void AddToolbarItems(ClientCommandCollection collection, ProcessBaseEntity en, string context, EntityOperationContextType requestType)
        {
            // A CALL_CENTER_INFO loses its open-form and context-menu commands. It is shown only
            // through the read-only form in DoProcess.
            if (en is CALL_CENTER_INFO)
            {
                collection.RemoveByCommandName(ProcessBaseEntity.COMMAND_OPEN_FORM);
                collection.RemoveByCommandName(ProcessBaseEntity.CLIENT_VIEW_CONTEXTMENU);
            }

            if (en is CONTROL_REGISTRATION_CARD)
            {
                // These buttons raise the LoadAudio and UnLoadAudio processes that DoProcess
                // handles for the matching entity types.
                collection.AddCommand(ClientLToolbarButton.Create("Загрузить аудиозаписи", "LoadAudio"), null, null);
            }
            if (en is CALL_CENTER_AUDIO_FILE)
            {
                collection.AddCommand(ClientLToolbarButton.Create("Выгрузить аудиозапись", "UnLoadAudio"), null, null);
            }
        }

        private void PingThread()
        {
            while (true)
            {
                try
                {
                    // The ping runs every 300000 ms, five minutes. Failures are ignored, and the
                    // sleep sits in finally, so the loop keeps the same pace after an error.
                    UserArm.MainForm.RunProcessRequired("BLANK_PROCESS", null);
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

        private void ServerThread()
        {
            try
            {
                // The listener binds to the first address in the local host's DNS entry, on
                // tcpPort, with a backlog of 100 pending connections.
                IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
                IPAddress ipAddr = ipHost.AddressList[0];
                IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, tcpPort);

                Socket sListener = new Socket(ipAddr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                sListener.Bind(ipEndPoint);
                sListener.Listen(100);

                while (true)
                {
                    // Accept blocks until a client connects. Each socket goes to the thread pool,
                    // and there is a 100 ms pause before the next accept.
                    Socket handler = sListener.Accept();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(WorkTcpServer), handler);
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed Bind, ends the listener thread for good after
                // logging; nothing restarts it.
                Diagnostics.WriteDebugMessage(ex.ToString());
            }
        }

        private void WorkTcpServer(Object state)
        {
            try
            {
                string data = string.Empty;
                Socket sObj = (Socket)state;

                // calls come from this computer or the call centre's server (the company settings' CallCenterServer, where
                // the CallCenterProcess fetches the recordings); another host's connection is closed unread
                IPAddress sender = ((IPEndPoint)sObj.RemoteEndPoint).Address;
                if (!sender.Equals(((IPEndPoint)sObj.LocalEndPoint).Address) && Array.IndexOf(Dns.GetHostAddresses(new Uri("http://" + CompanySettingsHolder.CurrentHolder.GetValues()[0].CallCenterServer.GetStringValue()).DnsSafeHost), sender) < 0)
                    return;

                // Only a single Receive of up to 100 bytes is made, decoded as ASCII. Longer
                // messages arrive truncated, and an empty read runs no process.
                byte[] bytes = new byte[100];
                int bytesRec = sObj.Receive(bytes);

                if (bytesRec > 0)
                {
                    data = Encoding.ASCII.GetString(bytes, 0, bytesRec);
                    UserArm.MainForm.RunProcessRequired("CallCenterMessageProcess", data);
                }
            }
            catch (Exception ex)
            {
                Diagnostics.WriteDebugMessage(ex.ToString());
            }
            finally
            {
                ((Socket)state).Close();
            }
        }
    }
}
