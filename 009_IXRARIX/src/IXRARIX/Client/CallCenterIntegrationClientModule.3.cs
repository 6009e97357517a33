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

namespace IXRARIX.Client
{
    internal sealed partial class CallCenterIntegrationClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            isLoaded = true;

            Thread serverThread = new Thread(ServerThread);
            serverThread.IsBackground = true;
            serverThread.Start();

            Thread pingThread = new Thread(PingThread);
            pingThread.IsBackground = true;
            pingThread.Start();

            RaldaVia.Commands.Commands tbOperators = commands.AddToolbar("ТулбарДляОператоров");

            if (features["LoadAudioByDate"] != null)
            {
                tbOperators.AddCommand(new RaldaVia.Client.ToolbarButton("Загрузить аудиозаписи", "LoadAudioByDate"), "IES.Client", "IES.Client.Resources.download.ico", ToolbarItemSize.Medium);
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> handlers = base.GetProcessKeys();

            handlers.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CALL_CENTER_INFO"));
            handlers.Add(new ProcessKey("LoadAudio", "IES.CONTROL_REGISTRATION_CARD"));
            handlers.Add(new ProcessKey("LoadAudioByDate", null));
            handlers.Add(new ProcessKey("UnLoadAudio", "IES.CALL_CENTER_AUDIO_FILE"));

            handlers.Add(new ProcessKey("CallCenterMessageProcess", null));

            return handlers;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            string sContext = process.GetParameter<string>("Context");

            BaseEntityObject entityObject = null;
            if (process.Object is BaseEntityObject)
                entityObject = (BaseEntityObject)process.Object;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        if (entityObject.EntityName == "IES.CALL_CENTER_INFO")
                        {
                            //Если форма открывается из-под КЦ то только в режиме просмотра
                            AutoDataForm form = new AutoDataForm();
                            form.Data = entityObject;
                            form.ForceReadOnly = true;
                            return;
                        }
                    }
                    break;

                case "LoadAudio":
                    {
                        ControlRegistrationCard entity = (ControlRegistrationCard)entityObject;

                        entity.SetFieldSet(new FieldSet());
                        entity.GetLoadPaths().Add(new QueryDataContainer(new DataAccessData[] { ControlRegistrationCard.CallCenterInfoField, EntityField.All }));
                        entity.GetLoadPaths().Add(new QueryDataContainer(new DataAccessData[] { ControlRegistrationCard.CallCenterInfoField, CallCenterInfo.CallCenterLinksField, EntityField.All }));
                        entity.Load();

                        if (entity.CallCenterInfo == null)
                            System.Windows.Forms.MessageBox.Show("У обращения отсутствует информация о звонках в Call-центр", "Error");
                        else if (entity.CallCenterInfo.CallCenterLinks.IsNull == false && entity.CallCenterInfo.CallCenterLinks.Count > 0)
                            System.Windows.Forms.MessageBox.Show("У обращения уже загружены аудио-файлы из Call-центра", "Error");
                        else
                        {
                            FileSystemProvider.loadCallCenterAudioInfo(entity.CallCenterInfo);
                            System.Windows.Forms.MessageBox.Show("Аудиозаписи успешно загружены");
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "LoadAudioByDate":
                    {
                        CollectionEntityBaseQueryProcessor queryProcessor = new CollectionEntityBaseQueryProcessor();
                        queryProcessor.AddCondition(new BinaryCondition(new QueryDataContainer(ControlRegistrationCard.RegistrationDateField), new FilterParameter(DataType.DateTime, "Дата с", false, null), ConditionType.GreaterOrEqual));
                        queryProcessor.AddCondition(new BinaryCondition(new QueryDataContainer(ControlRegistrationCard.RegistrationDateField), new FilterParameter(DataType.DateTime, "Дата по", false, null), ConditionType.LessOrEqual));

                        EntitySubquery noAudioSubquery = new EntitySubquery();
                        noAudioSubquery.SetNegate(true);
                        noAudioSubquery.SetLinkPath(new QueryDataContainer(new DataAccessData[] { ControlRegistrationCard.CallCenterInfoField, CallCenterInfo.CallCenterLinksField }));
                        noAudioSubquery.SetEntityName("IES.CALL_CENTER_AUDIO_FILE");
                        queryProcessor.AddCondition(noAudioSubquery);

                        queryProcessor.AddCondition(new BinaryCondition(new QueryDataContainer(ControlRegistrationCard.CallCenterInfoField), new EntityReferenceValue("IES.CALL_CENTER_INFO", null, null), true));

                        EntityQuery cardsQuery = new EntityQuery("IES.CONTROL_REGISTRATION_CARD");

                        List<FilterParameter> parameters = new List<FilterParameter>();
                        FilterParameter.CollectParameters(queryProcessor, parameters);

                        Dictionary<string, DataAccessData> actualParameters = FilterParameter.GetActualParameters(parameters);
                        if (actualParameters != null)
                        {
                            FilterParameter.ApplyActualParameters(queryProcessor, actualParameters);

                            cardsQuery.QueryProcessor = queryProcessor;
                            cardsQuery.GetLinkPaths().Add(new QueryDataContainer(new DataAccessData[] { ControlRegistrationCard.CallCenterInfoField, EntityField.All }));

                            EntityCollection loadedCards = cardsQuery.GetEntitiesShortWithLinks();
                            foreach (BaseEntityObject item in loadedCards)
                            {
                                FileSystemProvider.loadCallCenterAudioInfo(((ControlRegistrationCard)item).CallCenterInfo);
                            }

                            System.Windows.Forms.MessageBox.Show(string.Format("Загружено {0} аудиозаписей!", loadedCards.Count));
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "UnLoadAudio":
                    CallCenterAudioFile totalCallInfo = (CallCenterAudioFile)entityObject;

                    totalCallInfo.SetFieldSet(new FieldSet());
                    totalCallInfo.GetLoadPaths().AddField(CallCenterAudioFile.SessionIdField);
                    totalCallInfo.GetLoadPaths().AddField(CallCenterAudioFile.AudioFileBase64Field);
                    totalCallInfo.Load();

                    string UnLoadAudioPath = Utils.GetPathParamFromProcess(process, "UnLoadAudioPath", out int dateType);
                    if (UnLoadAudioPath == String.Empty)
                    {
                        process.SendOnServer = false;
                        return;
                    }
                    string orgPath = Path.Combine(UnLoadAudioPath, "Connection_" + totalCallInfo.SessionID.Value + ".mp3");

                    File.WriteAllBytes(orgPath, Convert.FromBase64String(totalCallInfo.AudioFileBase64.Value));
                    process.SendOnServer = false;

                    break;
                case "CallCenterMessageProcess":
                    string messageStr = String.Empty;
                    if (process.Object is string)
                        messageStr = (string)process.Object;


                    string[] messages = messageStr.Split(';');
                    string linkIn = messages[0].ToString();
                    string linkTag = messages[1].ToString();
                    string callID = messages[2].ToString();
                    string timestamp = messages[3].ToString();

                    string l = linkIn.Replace("-", "").Replace("+7", "8").Replace("(", "").Replace(")", "").Replace(" ", "");

                    ControlRegistrationCard card1 = (ControlRegistrationCard)BaseEntityObject.CreateObjectEntityObject("IES.CONTROL_REGISTRATION_CARD", true);
                    card1.SpecializedEmployee.LoadIfNull(1);

                    EntityQuery insur = new EntityQuery("IES.INSURED_CONTACT");
                    insur.GetLinkPaths().Add(new QueryDataContainer(new DataAccessData[] { InsuredContact.InsuredField, Insured.IdField }));
                    CollectionEntityBaseQueryProcessor ebqp = new CollectionEntityBaseQueryProcessor();
                    ebqp.AddCondition(new BinaryCondition(new QueryDataContainer(InsuredContact.PhoneField), new StringFormattor(l)));
                    insur.QueryProcessor = ebqp;
                    EntityCollection enityConatacts = insur.GetEntitiesShortWithLinks();

                    if (enityConatacts.Count >= 1)
                    {
                        Insured insured = null;

                        if (enityConatacts.Count > 1)
                        {
                            CollectionEntityBaseQueryProcessor q = new CollectionEntityBaseQueryProcessor(EntityBaseQueryProcessor.ValueFormatType.NonFormat);
                            foreach (BaseEntityObject c in enityConatacts)
                            {
                                InsuredContact contact = (InsuredContact)c;
                                q.AddCondition(new BinaryCondition(new QueryDataContainer(Insured.IdField), new StringFormattor(contact.ParentInsured.ID)));
                            }
                            Filter filter = new Filter();
                            filter.FilterEntityName = "IES.INSURED";
                            filter.QueryProcessor = q;
                            filter.ReadOnly = false;
                            filter.MultiSelect = false;
                            filter.DisableAddDateRange = true;
                            filter.DisplayFields = new FieldSet(Insured.NameField);
                            insured = SelectionDialog.SelectObject(filter) as Insured;
                        }
                        else
                        {

                            insured = ((InsuredContact)enityConatacts[0]).ParentInsured;
                        }

                        if (insured != null)
                        {
                            insured.GetLoadPaths().Add(new QueryDataContainer(Insured.ContactsField));
                            insured.GetLoadPaths().Add(new QueryDataContainer(Insured.PassportField));
                            insured.Load();
                            card1.SetAccountOwner(insured.GetLink());
                        }
                    }
                    else
                    {
                        card1.AccountOwnerContact.Value = linkIn;

                    }

                    CallCenterInfo callCenterInfo = (CallCenterInfo)card1.DataGate.CreateObjectEntityObject("IES.CALL_CENTER_INFO", true);
                    callCenterInfo.SessionID.Value = callID;
                    callCenterInfo.CallTime.Value = timestamp;
                    callCenterInfo.PhoneNumber.Value = linkIn;
                    callCenterInfo.LinkTag.Value = linkTag;
                    callCenterInfo.AttachTo(card1);
                    card1.SetCallCenterInfo(callCenterInfo);
                    card1.SetExecutor(null);

                    LogCommon.Message("CALL_CENTER_INFO прикрепился к CONTROL_REGISTRATION_CARD, SessionID = " + callID);

                    card1.SaveTransaction();

                    EntityFormManager.OpenForm(card1, false, "operatorSecondLevel");

                    process.SendOnServer = false;

                    break;

            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject obj, string context, GEst.CommandsRequestType requestType)
        {
            if (obj is CallCenterInfo)
            {
                collection.AddCommand(CallCenterInfo.COMMAND_OPEN_FORM);
                collection.AddCommand(CallCenterInfo.COMMAND_ELECTRON_VIEW);

            }

            if (obj is ControlRegistrationCard)
            {
                ControlRegistrationCard card = (ControlRegistrationCard)obj;

                collection.AddCommand(RaldaVia.Client.ToolbarButton.CreateMenuItem("Загрузить аудиозаписи", "LoadAudio"), null, null);

            }

            if (obj is CallCenterAudioFile)
            {
                CallCenterAudioFile audio = (CallCenterAudioFile)obj;

                collection.AddCommand(RaldaVia.Client.ToolbarButton.CreateMenuItem("Выгрузить аудиозапись", "UnLoadAudio"), null, null);
            }


        }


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
                LogCommon.Message(exp.ToString());
            }
        }
        void WorkTcpServer(object state)
        {
            try
            {
                string data = string.Empty;
                Socket handler = (Socket)state;

                // Мы дождались клиента, пытающегося с нами соединиться
                byte[] bytes = new byte[100];
                int bytesRec = handler.Receive(bytes);

                if (bytesRec > 0)
                {
                    data = Encoding.ASCII.GetString(bytes, 0, bytesRec);

                    MainForm.RunProcessRequired("CallCenterMessageProcess", data);
                }
            }
            catch (Exception exp)
            {
                LogCommon.Message(exp.ToString());
            }
        }
    }

}
