/*
 * Links the desktop client to a call centre. On start-up it runs a background TCP listener and a
 * keep-alive thread that runs a blank process every five minutes; each accepted connection is read
 * on a pool thread and turned into a CallCenterMessageProcess request. RunProcess handles the
 * module's processes: it opens call-centre info read-only, loads audio through CallCenterProcess
 * for one registration card or for all cards in a date range, saves one recording to disk, and
 * builds a new registration card from an incoming call message. DefineCommands offers these
 * actions as commands on the matching entities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Processes.UI;
using IXRARIX.UserArm;

using PriteTra.Common;
using PriteTra.Common.Client;
using PriteTra.Common.Processing;
using PriteTra.Common.Security;
using PriteTra.Entity;
using PriteTra.Expression;
using PriteTra.Expression.CriteriaSet;
using PriteTra.Processes.UI;

using RaldaVia.CommandManagement;
using RaldaVia.Common;
using RaldaVia.Criterias;
using RaldaVia.DataManager;
using RaldaVia.Expressions.Entity;
using RaldaVia.Expressions.Subject;

namespace IXRARIX.Client
{
	internal sealed partial class CallCenterIntegrationClientModule : RaldaVia.Client.ClientModuleBase, ICommandDefiner
	{
		/// <summary>
		/// Reports whether InitializeClient has run, by returning the flag it sets.
		/// </summary>
		public static bool IsLoaded()
		{
			return isLoaded;
		}
		public override void InitializeClient(CommandCollection commands, Hashtable features)
		{
            // The flag is set before the threads start, so IsLoaded is already true while the
            // listener is starting.
            isLoaded = true;

            // Both threads are background threads, so their endless loops do not keep the
            // application alive when it exits.
            Thread serverThread = new Thread(ServerThread);
			serverThread.IsBackground = true;
			serverThread.Start();

            Thread pingThread = new Thread(PingThread);
            pingThread.IsBackground = true;
            pingThread.Start();

            CommandCollection dispatherToolbar = commands.GetGroup("ТулбарДляОператоров");
			// The toolbar button is added only when the features table holds a non-null entry
			// under this key; otherwise date-range loading has no toolbar entry here.
			if (features["LoadAudioByDate"] != null)
				dispatherToolbar.AddSingleCommand(new Command("Загрузить аудиозаписи", "LoadAudioByDate"), "IXRARIX.Client", "IXRARIX.Client.Resources.download.ico", CommandToolbarSection.Section3);
		}
		public override List<ProcessDefinition> GetProcesses()
		{
			// Keeps the base module's definitions and appends this module's five; the two
			// registered with a null entity type run without being bound to an entity kind.
			List<ProcessDefinition> res = base.GetProcesses();
			res.Add(new ProcessDefinition("COMMAND_OPEN_FORM", "IXRARIX.CALL_CENTER_INFO"));
			res.Add(new ProcessDefinition("LoadAudio", "IXRARIX.CONTROL_REGISTRATION_CARD"));
			res.Add(new ProcessDefinition("LoadAudioByDate", null as string));
			res.Add(new ProcessDefinition("UnLoadAudio", "IXRARIX.CALL_CENTER_AUDIO_FILE"));
            res.Add(new ProcessDefinition("CallCenterMessageProcess", null as string));
			return res;
		}
        public override void RunProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // dataObject stays null when the process object is not an entity, as it is for the
            // string-carrying CallCenterMessageProcess.
            PriteTra.Entity.BaseDataObject dataObject = null;
            if (process.Object is PriteTra.Entity.BaseDataObject)
            {
                dataObject = (PriteTra.Entity.BaseDataObject)process.Object;
            }

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    if (dataObject.Description.Name == "IXRARIX.CALL_CENTER_INFO")
                    {
                        PriteTra.UI.BaseForm form = new RaldaVia.Client.AutoDataForm();
                        ((PriteTra.UI.Common.IFormOwner)form).Data = dataObject;
                        form.ForceReadOnly = true;
                        form.Show();
                    }
                    break;
                case "LoadAudio":
                    CONTROL_REGISTRATION_CARD controlCard = (CONTROL_REGISTRATION_CARD)dataObject;
                    // The card's filter is reset, and its call-centre info plus that info's audio
                    // files are added to the load, so the refresh brings in everything the checks
                    // below read.
                    controlCard.SetFilter(new PropertyPath());
                    controlCard.GetCommand().AddParameter(new Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo, Operator.Empty));
                    controlCard.GetCommand().AddParameter(new Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo, IXRARIX.Entities.CALL_CENTER_INFO.sicCallCenterAudioFiles, Operator.Empty));
                    controlCard.RefreshForm();
                    // Exactly one of three messages is shown: no call-centre info, audio already
                    // present, or success after CallCenterProcess.Run fills the recordings.
                    if (controlCard.CallCenterInfo == null)
                        MessageBox.Show("У обращения отсутствует информация о звонках в Call-центр", "Error");
                    else if (!controlCard.CallCenterInfo.CallCenterAudioFiles.IsEmpty() && controlCard.CallCenterInfo.CallCenterAudioFiles.Count > 0)
                        MessageBox.Show("У обращения уже загружены аудио-файлы из Call-центра", "Error");
                    else
                    {
                        CallCenterProcess.Run(controlCard.CallCenterInfo);
                        MessageBox.Show("Аудиозаписи успешно загружены");
                    }
                    process.SendOnServer = false;
                    return;

                case "LoadAudioByDate":
                    CriterySet criterySet = new CriterySet();
                    // The two DateTime parameters bound the call date inclusively (Ge and Le);
                    // each is a named parameter that is resolved before the query runs.
                    criterySet.AddCriteria(new CompareCriteria(new Path(CONTROL_REGISTRATION_CARD.siaDateCall), new PriteTra.Expression.Parameters.Parameter(DataType.DateTime, "Дата с", false, null), Compare.Ge));
                    criterySet.AddCriteria(new CompareCriteria(new Path(CONTROL_REGISTRATION_CARD.siaDateCall), new PriteTra.Expression.Parameters.Parameter(DataType.DateTime, "Дата по", false, null), Compare.Le));
                    EntityFilter entityFilter = new EntityFilter();
                    // An inverted filter over the audio-file path of the card's call-centre info,
                    // restricted to the audio-file view type, is added to the same criteria set as
                    // the date range.
                    entityFilter.SetInverse(true);
                    entityFilter.AddCriteria(new Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo, IXRARIX.Entities.CALL_CENTER_INFO.sicCallCenterAudioFiles));
                    entityFilter.SetViewType("IXRARIX.CALL_CENTER_AUDIO_FILE");
                    criterySet.AddCriteria(entityFilter);
                    criterySet.AddCriteria(new CompareCriteria(new Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo), new EntityConstant("IXRARIX.CALL_CENTER_INFO", null, null), true));
                    EntityCommand entityCommand = new EntityCommand("IXRARIX.CONTROL_REGISTRATION_CARD");
                    List<PriteTra.Expression.Parameters.Parameter> parameters = new List<PriteTra.Expression.Parameters.Parameter>();
                    // Parameters are gathered from the criteria set and turned into values; when
                    // that yields null, nothing is queried and no message is shown, though
                    // SendOnServer is still cleared.
                    PriteTra.Expression.Parameters.Parameter.TranslateParameters(criterySet, parameters);
                    Dictionary<string, PriteTra.Expression.IOperand> varibles = PriteTra.Expression.Parameters.Parameter.TranslateVaribles(parameters);
                    if (varibles != null)
                    {
                        PriteTra.Expression.Parameters.Parameter.SetParameters(criterySet, varibles);
                        entityCommand.Filter = criterySet;
                        entityCommand.GetParameters().AddParameter(new Path(CONTROL_REGISTRATION_CARD.silCallCenterInfo, Operator.Empty));
                        // Each returned card is loaded with its call-centre info, which is passed
                        // to CallCenterProcess.Run one card at a time.
                        DataCollection dataCollection = entityCommand.GetData() as DataCollection;
                        foreach (IXRARIX.Entities.CONTROL_REGISTRATION_CARD registrationCard in dataCollection)
                        {
                            CallCenterProcess.Run(registrationCard.CallCenterInfo);
                        }
                        // The reported number is the count of cards returned by the query, not a
                        // count of files checked after each run.
                        MessageBox.Show(String.Format("Загружено {0} аудиозаписей!", dataCollection.Count));
                    }
                    process.SendOnServer = false;
                    return;

                case "UnLoadAudio":
                    CALL_CENTER_AUDIO_FILE callCenterAudioFile = (CALL_CENTER_AUDIO_FILE)dataObject;
                    // The filter is reset and only the connection ID and the Base64 content are
                    // loaded, since those two fields are all the file write needs.
                    callCenterAudioFile.SetFilter(new PropertyPath());
                    callCenterAudioFile.GetCommand().AddParameter(IXRARIX.Entities.CALL_CENTER_AUDIO_FILE.siaIDConnection);
                    callCenterAudioFile.GetCommand().AddParameter(IXRARIX.Entities.CALL_CENTER_AUDIO_FILE.siaContentBase64);
                    callCenterAudioFile.RefreshForm();

                    string unLoadAudioPath = Utils.GetPathParamFromProcess(process, "UnLoadAudioPath", out int sourceUnLoadAudioPath);
                    // An empty path stops the process without writing anything.
                    if (unLoadAudioPath == string.Empty)
                    {
                        process.SendOnServer = false;
                        return;
                    }

                    // The file is named from the connection ID, so ID 123 gives Connection_123.mp3
                    // in the chosen folder; WriteAllBytes replaces any existing file of that name.
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(unLoadAudioPath, $"Connection_{callCenterAudioFile.IDConnection.GetStringValue()}.mp3"),
                            Convert.FromBase64String(callCenterAudioFile.ContentBase64.GetStringValue()));
                    process.SendOnServer = false;
                    return;

                case "CallCenterMessageProcess":
                    string message = string.Empty;

                    if(process.Object is string)
                    {
                        message = (string)process.Object;
                    }

                    // The message must hold at least four semicolon-separated fields in the order
                    // caller number, dialled number, session ID, operator ID. For example, "+7
                    // (912) 345-67-89;100;S1;42" gives aon "+7 (912) 345-67-89" and operatorID
                    // "42".
                    string[] parametrs = message.Split(';');
                    string aon = parametrs[0].ToString();
                    string dnis = parametrs[1].ToString();
                    string sessionID = parametrs[2].ToString();
                    string operatorID = parametrs[3].ToString();

                    // Traced example: "+7 (912) 345-67-89" loses its hyphens, then "+7" becomes
                    // "8", then brackets and spaces are removed, giving "89123456789", the form
                    // compared against the contacts' CorrectNumber.
                    string _aon = aon.Replace("-", "").Replace("+7", "8").Replace("(", "").Replace(")", "").Replace(" ", ""); /// Привести к нужному формату

                    CONTROL_REGISTRATION_CARD controlRegistrationCard = (CONTROL_REGISTRATION_CARD)IXRARIX.Entities.CONTROL_REGISTRATION_CARD.New("IXRARIX.CONTROL_REGISTRATION_CARD", true);
                    // The new card is created first, so the caller lookup below fills in its
                    // declarant.
                    controlRegistrationCard.Source.NewValue(1);

                    EntityCommand entityCommandI = new EntityCommand("IXRARIX.INSURED_CONTACT");
                    // Contacts whose CorrectNumber equals the normalised number are fetched
                    // together with the ID of each contact's insured person.
                    entityCommandI.GetParameters().AddParameter(new Path(IXRARIX.Entities.INSURED_CONTACT.sipInsured, IXRARIX.Entities.INSURED.siaInsuredID));
                    CriterySet criterySetI = new CriterySet();
                    criterySetI.AddCriteria(new CompareCriteria(new Path(IXRARIX.Entities.INSURED_CONTACT.siaCorrectNumber), new RaldaVia.Expressions.Subject.Constant(_aon)));
                    entityCommandI.Filter = criterySetI;
                    DataCollection objListI = entityCommandI.GetData() as DataCollection;

                    if (objListI.Count >= 1)
                    {
                        INSURED insured = null;
                        // With several matching contacts, their insured IDs are OR-ed into one
                        // criteria set and the user picks one in a lookup dialog. If the lookup
                        // returns nothing, insured stays null and the card gets neither a policy
                        // nor a phone number.
                        if (objListI.Count > 1)
                        {
                            CriterySet Criteria = new CriterySet(ConditionOperator.Or);
                            foreach (INSURED_CONTACT insuredContact in objListI)
                            {
                                Criteria.AddCriteria(new CompareCriteria(new Path(IXRARIX.Entities.INSURED.siaInsuredID), new RaldaVia.Expressions.Subject.Constant(((BaseDataObject)insuredContact.Insured).GetIDObject())));
                            }
                            ImpliedDictionaryFilter gFilter = new ImpliedDictionaryFilter();
                            gFilter.ViewType = "IXRARIX.INSURED";
                            gFilter.Criteria = Criteria;
                            gFilter.USE_ADD_CONDITION = false;
                            gFilter.USE_ONLY_ID = false;
                            gFilter.USE_NEW_OBJECTS = true;
                            gFilter.CallBackRefreshControl = new PropertyPath(IXRARIX.Entities.INSURED.sicInsuredContacts);
                            insured = LookupProcess.Run(gFilter) as INSURED;
                        }

                        else insured = ((INSURED_CONTACT)objListI[0]).Insured;

                        if (insured != null)
                        {
                            // The insured's policies and current policy are loaded before the
                            // refresh, so ActualInsuredPolicy holds data when it is assigned as
                            // the declarant's policy.
                            insured.GetCommand().AddParameter(new Path(IXRARIX.Entities.INSURED.sicInsuredPolicys));
                            insured.GetCommand().AddParameter(new Path(IXRARIX.Entities.INSURED.sipActualInsuredPolicy));
                            insured.RefreshForm();
                            controlRegistrationCard.InsuredPolicyDeclarant = insured.ActualInsuredPolicy;
                        }
                    }
                    else controlRegistrationCard.PhoneFreeDeclarant.SetValue(aon);

                    // The call-centre info is created in the card's own data context, and the link
                    // is set on both sides, so the card and its info refer to each other.
                    CALL_CENTER_INFO callCenterInfo = (CALL_CENTER_INFO)controlRegistrationCard.GetDataContext().CreateObject("IXRARIX.CALL_CENTER_INFO", true);
                    callCenterInfo.SessionID.SetValue(sessionID);
                    callCenterInfo.OperatorID.SetValue(operatorID);
                    callCenterInfo.AONPhone.SetValue(aon);
                    callCenterInfo.DialedPhone.SetValue(dnis);
                    callCenterInfo.ControlRegistrationCard = controlRegistrationCard;
                    controlRegistrationCard.CallCenterInfo = callCenterInfo;
                    controlRegistrationCard.InsuredRigthProtect = null;
                    LogService.Log($"CALL_CENTER_INFO прикрепился к CONTROL_REGISTRATION_CARD, SessionID = {sessionID}");
                    controlRegistrationCard.Refresh();
                    // The card opens in the form for the "operatorSecondLevel" context, so the
                    // operator can complete it.
                    OpenFormProcess.Run(controlRegistrationCard, false, "operatorSecondLevel");
                    process.SendOnServer = false;
                    break;
            }
        }

		public void DefineCommands(CommandCollection collection, PriteTra.Entity.BaseDataObject bo, string context, DispatherProcessContext requestType)
		{
			// The type checks are independent ifs, so an object matching more than one type would
			// get every matching command set.
			if (bo is CALL_CENTER_INFO)
			{
				collection.Add(BaseDataObject.CMD_OPEN_FORM);
				collection.Add(BaseDataObject.CMD_OPEN_ASSOCIATEDFORM);
			}
			if (bo is CONTROL_REGISTRATION_CARD)
			{
				collection.AddSingleCommand(Command.Create("Загрузить аудиозаписи", "LoadAudio"), null, null);
			}
            if(bo is CALL_CENTER_AUDIO_FILE)
            {
                collection.AddSingleCommand(Command.Create("Выгрузить аудиозапись", "UnLoadAudio"), null, null);
            }
		}

		/// <summary>
		/// Runs BLANK_PROCESS every 300000 ms (five minutes) for as long as the application runs.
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
					// continue still passes through finally, so a failed call also waits the full
					// interval before the next try.
					continue;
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
				// Listens on the first address that DNS returns for this machine's host name, on
				// the tcpPort field, with a backlog of 100 pending connections.
				IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
				IPAddress ipAddr = ipHost.AddressList[0];
				IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, tcpPort);
				Socket sListener = new Socket(ipAddr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				sListener.Bind(ipEndPoint);
				sListener.Listen(100);
				while (true)
				{
					Socket handler = sListener.Accept();
					// Each accepted socket goes to a pool thread, which keeps the accept loop
					// free; the pool thread owns and closes the socket.
					ThreadPool.QueueUserWorkItem(WorkTcpServer, handler);
					Thread.Sleep(100);
				}
			}
			catch (Exception ex)
			{
				// Any exception, including a bind failure, is logged and ends the listener for the
				// rest of the session.
				LogService.Log(ex.ToString());
			}
		}

		private void WorkTcpServer(object state)
		{
			Socket handler = (Socket)state;
			try
			{
				string data = string.Empty;
				// calls come from this computer or the call centre's server (the company settings' CallCenterServer, where
				// the CallCenterProcess fetches the recordings); another host's connection is closed unread
				IPAddress sender = ((IPEndPoint)handler.RemoteEndPoint).Address;
				// Returning here still runs the finally block, so a rejected connection is closed
				// as well.
				if (!sender.Equals(((IPEndPoint)handler.LocalEndPoint).Address) && !Dns.GetHostAddresses(new Uri("http://" + CompanySettingsHolder.CurrentHolder.GetValues()[0].CallCenterServer.GetStringValue()).DnsSafeHost).Contains(sender))
					return;
				byte[] bytes = new byte[100];
				// A single Receive of at most 100 bytes is made, so only the first chunk the
				// sender delivers is used as the message.
				int bytesRec = handler.Receive(bytes);
				if (bytesRec > 0)
				{
					// The bytes are decoded as ASCII and passed as the process object, which the
					// CallCenterMessageProcess case reads as its semicolon-separated message.
					data = System.Text.Encoding.ASCII.GetString(bytes, 0, bytesRec);
                    MainForm.RunProcessRequired("CallCenterMessageProcess", data);
				}
			}
			catch (Exception ex)
			{
				LogService.Log(ex.ToString());
			}
			finally
			{
				// The socket is closed on every path: after handling, on rejection and on error.
				handler.Close();
			}
		}
	}
}
