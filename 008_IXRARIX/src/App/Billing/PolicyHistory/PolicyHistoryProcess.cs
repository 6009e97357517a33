/*
 * Looks up a person's policy history through the CheckPolicyService WCF endpoint. The name and
 * birth date from the process inputs are serialized into a single-patient request sent as
 * GetPolicys. The reply is deserialized into the same patient-list type and flattened into
 * PolicyItem entries. Failures during the call are logged rather than thrown, and whatever list
 * was collected is still returned.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using System.Xml.Serialization;
using RaldaVia.Common;
using RaldaVia.Communication;
using IXRARIX.Entities;
using IES.Communication;

namespace App.Billing.PolicyHistory
{

	internal class PolicyHistoryProcess : ProcessCore.ProcessHandlerBase
	{

		public override void Execute(RaldaVia.Common.Process process, ProcessOutput eventTarget)
		{
			if (process.GetName() == "GetPolicyHistoryProcess")
			{
				string firstName = (string)process.GetInputParam("FirstName");
				string lastName = (string)process.GetInputParam("LastName");
				string patronymic = (string)process.GetInputParam("Patronymic");
				// These casts run outside the try block, so a missing Birhday input makes the
				// unboxing throw.
				DateTime birhday = (DateTime)process.GetInputParam("Birhday");

				List<PolicyItem> policyItems = new List<PolicyItem>();
				ChannelFactory<RaldaVia.Communication.IMsgService> sl = null;

				try
				{
					// The endpoint settings come from configuration under the name
					// CheckPolicyService.
					sl = new ChannelFactory<RaldaVia.Communication.IMsgService>("CheckPolicyService");
					IMsgService msgService = sl.CreateChannel();
					MsgRequest request = new MsgRequest();
					request.Name = "GetPolicys";
					MsgResponse response;
					UlPatients ulPatients = new UlPatients();
					UlPatient ulPatient = new UlPatient();
					ulPatient.lastname = lastName;
					ulPatient.firstname = firstName;
					ulPatient.patronymic = patronymic;
					// The birth date is sent as yyyyMMdd with no separators.
					ulPatient.birthdate = birhday.ToString("yyyyMMdd");
					ulPatients.Add(ulPatient);

					XmlSerializer serializerReq = new XmlSerializer(typeof(UlPatients));
					StringBuilder builderReq = new StringBuilder();
					using(UTF8StringWriter writerReq = new UTF8StringWriter(builderReq))
					{
						serializerReq.Serialize(writerReq, ulPatients);
					}
					request.XML = builderReq.ToString();
					response = msgService.doOperation(request);

					// Any other result name is thrown into the catch below, which leaves the list
					// empty.
					if (response.ResultName == "GetPolicys")
					{
						XmlSerializer serializer = new XmlSerializer(typeof(UlPatients));
						UlPatients responsePatients = (UlPatients)serializer.Deserialize(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(response.XML)));

						// Policies are read only when exactly one patient comes back. No match, or
						// several matches, gives an empty list.
						if(responsePatients.Count == 1 && responsePatients[0].ulpolicies != null && responsePatients[0].ulpolicies.Count > 0)
						{
							foreach(UlPolicy pol in responsePatients[0].ulpolicies)
							{
								PolicyItem policy = new PolicyItem();

								policy.ALRITO = pol.UlpolicyALRITO;
								policy.ENP = pol.UlpolicyNPOLIS;
								policy.AllocPeriod = pol.UlpolicyDVALID;
								policy.ClosePeriod = pol.UlpolicyDCLOSE;
								policy.Status = pol.UlpolicyStatus;

								policyItems.Add(policy);
							}
						}
					}
					else
						throw new Exception("Неверное наименование результата операции: " + response.ResultName);
				}
				catch (Exception ex)
				{
					// The error is only logged, so a failed call reaches the caller the same way
					// as a person with no policies.
					Log.Error(ex.ToString());
				}
				finally
				{
					if (sl != null)
					{
						// Closing a faulted factory throws, so it is aborted instead. A failing
						// Close also falls back to Abort, which keeps the finally block from
						// throwing.
						if (sl.State == CommunicationState.Faulted)
							sl.Abort();
						else
						{
							try { sl.Close(); }
							catch { sl.Abort(); }
						}
					}
				}

				eventTarget.AddOutputParam(process, policyItems);
			}
		}

		public PolicyHistoryProcess()
		{
		}
	}
}
