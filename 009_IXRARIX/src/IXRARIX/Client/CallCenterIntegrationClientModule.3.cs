/*
 * Registers client-side handlers and context commands for call-centre audio, and on initialization
 * starts two background threads. One thread listens on TCP port 11000 and gives each accepted
 * connection to a thread-pool worker. The worker reads one short ASCII message and runs it as
 * CallCenterMessageProcess. Prepare splits that message, matches the caller's number against
 * insured contacts, fills and saves a new registration card with a CALL_CENTER_INFO, and opens its
 * form. The other thread runs a blank process every five minutes, and the static isLoaded flag is
 * set when initialization begins.
 */
using GEst.Common;
using IXRARIX.UserArm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.Client.ClientModules;
using GEst.Expression;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal sealed partial class CallCenterIntegrationClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Static, so it is shared by every instance; the shown code sets it to true and never
        /// clears it.
        /// </summary>
        static bool isLoaded;

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// The flag is set before the threads start, so IsLoaded reports true even if the listener
        /// later fails; ServerThread only logs such a failure and ends.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            isLoaded = true;

            // Both threads are background threads, so their endless loops do not keep the
            // application alive when it exits.
            Thread serverThread = new Thread(ServerThread);
            serverThread.IsBackground = true;
            serverThread.Start();

            Thread pingThread = new Thread(PingThread);
            pingThread.IsBackground = true;
            pingThread.Start();

            RaldaVia.Commands.Commands tbOperators = commands.GetCollection("ТулбарДляОператоров");

            // The toolbar button is added only when the features table holds a non-null
            // LoadAudioByDate entry.
            if (features["LoadAudioByDate"] != null)
            {
                tbOperators.AddCommand(RaldaVia.Client.UI.Command.CreateProcess("Загрузить аудиозаписи", "LoadAudioByDate"), "IES.Client", "IES.Client.Resources.download.ico", RaldaVia.Client.UI.CommandDisplayMode.Image);
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // The base list is extended rather than replaced; the two keys with a null data name
            // are the processes whose Prepare branch does not use process.Object as an entity.
            List<ProcessKey> handlers = base.GetProcessKeys();

            handlers.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CALL_CENTER_INFO"));
            handlers.Add(new ProcessKey("LoadAudio", "IES.CONTROL_REGISTRATION_CARD"));
            handlers.Add(new ProcessKey("LoadAudioByDate", null));
            handlers.Add(new ProcessKey("UnLoadAudio", "IES.CALL_CENTER_AUDIO_FILE"));

            handlers.Add(new ProcessKey("CallCenterMessageProcess", null));

            return handlers;
        }

        /// <summary>
        /// Dispatches on process.Name; each handled branch sets SendOnServer to false, and
        /// entityObject stays null when process.Object is not a BaseObject.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            string sContext = process.GetParameter("Context") as string;

            BaseObject entityObject = null;
            if (process.Object is BaseObject)
                entityObject = (BaseObject)process.Object;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        // Only CALL_CENTER_INFO data gets a read-only AutoDataForm, and the method
                        // returns early; other data names fall through to break and leave the
                        // process untouched.
                        if (entityObject.DataName == "IES.CALL_CENTER_INFO")
                        {
                            //Если форма открывается из-под КЦ то только в режиме просмотра
                            AutoDataForm form = new AutoDataForm();
                            form.Data = entityObject;
                            form.ForceReadOnly = true;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                            process.SendOnServer = false;
                            return;
                        }
                    }
                    break;

                case "LoadAudio":
                    {
                        CONTROL_REGISTRATION_CARD entity = (CONTROL_REGISTRATION_CARD)entityObject;

                        // Both paths are added before the single Fetch, so the null and count
                        // checks below see the loaded info and its audio-file collection.
                        entity.FetchAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo));
                        entity.FetchAttributes.Add(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo, CALL_CENTER_INFO.sicCallCenterAudioFiles));
                        entity.Fetch();

                        // There are three outcomes: no call info, files already present, or a
                        // synchronous CallCenterProcess run followed by the success message.
                        if (entity.CallCenterInfo == null)
                            System.Windows.Forms.MessageBox.Show("У обращения отсутствует информация о звонках в Call-центр", "Error");
                        else if (entity.CallCenterInfo.CallCenterAudioFiles.IsNull == false && entity.CallCenterInfo.CallCenterAudioFiles.Count > 0)
                            System.Windows.Forms.MessageBox.Show("У обращения уже загружены аудио-файлы из Call-центра", "Error");
                        else
                        {
                            new Process("CallCenterProcess", entity.CallCenterInfo).Run();
                            System.Windows.Forms.MessageBox.Show("Аудиозаписи успешно загружены");
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "LoadAudioByDate":
                    {
                        // the cards of the period with a call and no audio files yet (008's CallCenterProcess loads them)
                        Dictionary<string, FilterParameter> actualParameters = FilterParameter.ShowParameterFilterDialog(new List<FilterParameter> { new FilterParameter(DataType.DateTime, "Дата с"), new FilterParameter(DataType.DateTime, "Дата по") });
                        // A null result from the dialog skips the query, and only SendOnServer is
                        // cleared.
                        if (actualParameters != null)
                        {
                            Criteria queryProcessor = new Criteria();
                            // Each date bound is optional: with only "Дата с" given, every card
                            // whose DateCall is on or after that date qualifies.
                            if (actualParameters.ContainsKey("Дата с"))
                                queryProcessor.Add(new Criterion(CONTROL_REGISTRATION_CARD.siaDateCall, new ConstOperand(actualParameters["Дата с"].GetValue()), CriterionOperator.GreaterEqual));
                            if (actualParameters.ContainsKey("Дата по"))
                                queryProcessor.Add(new Criterion(CONTROL_REGISTRATION_CARD.siaDateCall, new ConstOperand(actualParameters["Дата по"].GetValue()), CriterionOperator.LessEqual));
                            queryProcessor.Add(new Criterion(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo), new ConstOperand(null), true));

                            // The no-audio filter runs in memory after the query, and the message
                            // counts cards, not files: if 5 cards match and 2 already have files,
                            // 3 processes run and the message reports 3.
                            List<CONTROL_REGISTRATION_CARD> loadedCards = new Query("IES.CONTROL_REGISTRATION_CARD") { Condition = queryProcessor }.Run()
                                .Cast<CONTROL_REGISTRATION_CARD>().Where(card => card.CallCenterInfo.CallCenterAudioFiles.Count == 0).ToList();
                            foreach (CONTROL_REGISTRATION_CARD item in loadedCards)
                            {
                                new Process("CallCenterProcess", item.CallCenterInfo).Run();
                            }

                            System.Windows.Forms.MessageBox.Show(string.Format("Загружено {0} аудиозаписей!", loadedCards.Count));
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "UnLoadAudio":
                    CALL_CENTER_AUDIO_FILE totalCallInfo = (CALL_CENTER_AUDIO_FILE)entityObject;

                    // Only the connection ID and the Base64 content are fetched, since the export
                    // needs nothing else.
                    totalCallInfo.FetchAttributes.Add(CALL_CENTER_AUDIO_FILE.siaIDConnection);
                    totalCallInfo.FetchAttributes.Add(CALL_CENTER_AUDIO_FILE.siaContentBase64);
                    totalCallInfo.Fetch();

                    string UnLoadAudioPath = IXRARIX.Entities.Utils.GetPathParamFromProcess(process, "UnLoadAudioPath", out int dateType);
                    // An empty path from the process parameters means nothing is written.
                    if (UnLoadAudioPath == String.Empty)
                    {
                        process.SendOnServer = false;
                        return;
                    }
                    // With IDConnection 42 the file becomes Connection_42.mp3 in the chosen
                    // folder; File.WriteAllBytes overwrites any existing file of that name.
                    string orgPath = System.IO.Path.Combine(UnLoadAudioPath, "Connection_" + totalCallInfo.IDConnection.Value + ".mp3");

                    File.WriteAllBytes(orgPath, Convert.FromBase64String(totalCallInfo.ContentBase64.Value));
                    process.SendOnServer = false;

                    break;
                case "CallCenterMessageProcess":
                    // A non-string object leaves the message empty. The code expects at least four
                    // semicolon-separated parts: caller number, dialed number, call ID and a
                    // fourth part.
                    string messageStr = String.Empty;
                    if (process.Object is string)
                        messageStr = (string)process.Object;


                    string[] messages = messageStr.Split(';');
                    string linkIn = messages[0].ToString();
                    string linkTag = messages[1].ToString();
                    string callID = messages[2].ToString();
                    string timestamp = messages[3].ToString();

                    // Normalizes the caller number for the CorrectNumber lookup: "+7 (900)
                    // 123-45-67" becomes "89001234567".
                    string l = linkIn.Replace("-", "").Replace("+7", "8").Replace("(", "").Replace(")", "").Replace(" ", "");

                    // The card is obtained before the lookup and is saved whichever branch runs
                    // below.
                    CONTROL_REGISTRATION_CARD card1 = (CONTROL_REGISTRATION_CARD)BaseObject.GetInstance("IES.CONTROL_REGISTRATION_CARD", true);

                    QueryResult enityConatacts = new Query("IES.INSURED_CONTACT") { Condition = new Criterion(INSURED_CONTACT.siaCorrectNumber, new ConstOperand(l)) }.Run();

                    if (enityConatacts.Count >= 1)
                    {
                        INSURED insured = null;

                        if (enityConatacts.Count > 1)
                        {
                            // Several matching contacts are ORed by their insured IDs and shown in
                            // a list for the operator to choose from. Two contacts of the same
                            // insured add the same criterion twice. Cancelling leaves insured
                            // null, so the card gets no policy.
                            Criteria q = new Criteria(ConditionType.Or);
                            foreach (BaseObject c in enityConatacts)
                            {
                                INSURED_CONTACT contact = (INSURED_CONTACT)c;
                                q.Add(new Criterion(INSURED.siaInsuredID, new ConstOperand(contact.Insured.InsuredID.Value)));
                            }
                            var filter = new GEst.UI.StandardListForm();
                            filter.Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = "IES.INSURED", Condition = q };
                            if (filter.ShowDialog() == DialogResult.OK)
                                insured = filter.SelectedObject as INSURED;
                        }
                        else
                        {

                            // A single match uses that contact's insured directly, with no dialog.
                            insured = ((INSURED_CONTACT)enityConatacts[0]).Insured;
                        }

                        if (insured != null)
                        {
                            // The actual policy is fetched before it is assigned as the card's
                            // declarant policy.
                            insured.FetchAttributes.Add(INSURED.sipActualInsuredPolicy);
                            insured.Fetch();
                            card1.InsuredPolicyDeclarant = insured.ActualInsuredPolicy;
                        }
                    }
                    else
                    {
                        // With no matching contact, the raw number as received, not the normalized
                        // one, is stored as the declarant's free phone.
                        card1.PhoneFreeDeclarant.Value = linkIn;

                    }

                    // CALL_CENTER_INFO has no field for the call's time: the message's fourth part is its operator
                    CALL_CENTER_INFO callCenterInfo = CALL_CENTER_INFO.GetInstance(true, card1.Apartment);
                    callCenterInfo.SessionID.Value = callID;
                    // The message's fourth part is stored in OperatorID.
                    callCenterInfo.OperatorID.Value = timestamp;
                    callCenterInfo.AONPhone.Value = linkIn;
                    callCenterInfo.DialedPhone.Value = linkTag;
                    callCenterInfo.ControlRegistrationCard = card1;
                    card1.CallCenterInfo = callCenterInfo;

                    Singleton.AppLog.LogMsg("CALL_CENTER_INFO прикрепился к CONTROL_REGISTRATION_CARD, SessionID = " + callID, "CallCenter", RaldaVia.Common.Logging.LogLevel.Info);

                    card1.Save();

                    // The saved card is opened in the operatorSecondLevel context.
                    Process openCard = new Process("COMMAND_OPEN_FORM", card1);
                    openCard.SetParameterValue("Context", "operatorSecondLevel");
                    openCard.Run();

                    process.SendOnServer = false;

                    break;

            }
        }

        /// <summary>
        /// Adds LoadAudio to cards and UnLoadAudio to audio files, and Prepare handles both; other
        /// object types get no commands here.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject obj, string context, GEst.CommandsRequestType requestType)
        {
            if (obj is CONTROL_REGISTRATION_CARD)
            {
                CONTROL_REGISTRATION_CARD card = (CONTROL_REGISTRATION_CARD)obj;

                collection.AddToAll(ProcessCommand.CreateForObject("Загрузить аудиозаписи", "LoadAudio"), null, null);

            }

            if (obj is CALL_CENTER_AUDIO_FILE)
            {
                CALL_CENTER_AUDIO_FILE audio = (CALL_CENTER_AUDIO_FILE)obj;

                collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить аудиозапись", "UnLoadAudio"), null, null);
            }


        }


        /// <summary>
        /// Runs BLANK_PROCESS every 300000 ms, that is five minutes. Exceptions are swallowed, and
        /// the sleep sits in finally, so a failed run still waits before the next one. The loop
        /// never ends.
        /// </summary>
        private void PingThread()
        {
            while (true)
            {
                try
                {
                    MainForm.RunProcessRequired("BLANK_PROCESS", null);
                }
                catch (Exception)
                {
                }
                finally
                {
                    System.Threading.Thread.Sleep(300000);
                }
            }
        }

        /// <summary>
        /// Binds to the first address the host name resolves to, on port 11000 with a backlog of
        /// 100. Each accepted socket goes to the thread pool, with a 100 ms pause between accepts.
        /// Any exception, such as a failed bind, is logged and ends listening for the session.
        /// </summary>
        private void ServerThread()
        {
            try
            {
                IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
                IPAddress ipAddr = ipHost.AddressList[0];
                IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, 11000);

                Socket sListener = new Socket(ipAddr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                sListener.Bind(ipEndPoint);
                sListener.Listen(100);

                while (true)
                {
                    Socket handler = sListener.Accept();
                    ThreadPool.QueueUserWorkItem(WorkTcpServer, handler);
                    Thread.Sleep(100);
                }

            }
            catch (Exception exp)
            {
                Singleton.AppLog.LogMsg(exp.ToString(), "CallCenter", RaldaVia.Common.Logging.LogLevel.Error);
            }
        }
        /// <summary>
        /// state must be a Socket. The finally block closes it on every path, including a rejected
        /// sender and a failed receive.
        /// </summary>
        void WorkTcpServer(object state)
        {
            try
            {
                string data = string.Empty;
                Socket handler = (Socket)state;

                // calls come from this computer or the call centre's server (the company settings' CallCenterServer, where
                // 008's CallCenterProcess fetches the recordings); another host's connection is closed unread
                IPAddress sender = ((IPEndPoint)handler.RemoteEndPoint).Address;
                if (!sender.Equals(((IPEndPoint)handler.LocalEndPoint).Address) && !Dns.GetHostAddresses(new Uri("http://" + CompanySettingsHolder.CurrentHolder.GetValues()[0].CallCenterServer.Value).DnsSafeHost).Contains(sender))
                    return;

                // Мы дождались клиента, пытающегося с нами соединиться
                byte[] bytes = new byte[100];
                // A single Receive into 100 bytes means a longer message is cut at 100 bytes. A
                // result of 0, a closed peer, runs nothing.
                int bytesRec = handler.Receive(bytes);

                if (bytesRec > 0)
                {
                    // ASCII decoding turns any byte above 127 into '?'.
                    data = Encoding.ASCII.GetString(bytes, 0, bytesRec);

                    // The text reaches Prepare's CallCenterMessageProcess branch as
                    // process.Object.
                    MainForm.RunProcessRequired("CallCenterMessageProcess", data);
                }
            }
            catch (Exception exp)
            {
                Singleton.AppLog.LogMsg(exp.ToString(), "CallCenter", RaldaVia.Common.Logging.LogLevel.Error);
            }
            finally
            {
                ((Socket)state).Close();
            }
        }
    }

}
