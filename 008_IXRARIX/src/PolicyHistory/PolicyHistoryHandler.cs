/*
 * Fetches a person's policy history from the WCF service configured as "CheckPolicyService" and
 * returns it as a list of PolicyRecord. The name and birthday taken from the process are
 * serialized as a single UlPatient in a "GetPolicys" request. The XML in the reply is deserialized
 * back into UlPatients, and the policies of the one match are copied field by field. Any failure
 * inside the call is logged, not rethrown, so the list, possibly empty or partial, is always
 * passed to processOutput, and the channel factory is closed or aborted in every case.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml.Serialization;

using RaldaVia.Common;
using RaldaVia.Communication;

using IES.Communication;

namespace PolicyHistory
{
    class PolicyHistoryHandler : ProcessHandlerBase
    {
        public override void HandlePolicyHistoryProcess(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "GetPolicyHistoryProcess")
            {
                // These reads happen before the try block: a birthday value that is not a DateTime
                // throws here, escapes the handler and never reaches processOutput.
                string firstName = (string)process.Parameters["FirstName"];
                string lastName = (string)process.Parameters["LastName"];
                string patronymic = (string)process.Parameters["Patronymic"];
                DateTime birthday = (DateTime)process.Parameters["Birhday"];

                List<PolicyRecord> policyParamses = new List<PolicyRecord>();
                ChannelFactory<IMsgService> channelFactory = null;

                try
                {
                    // The string names an endpoint configuration that is read from the
                    // application's configuration.
                    channelFactory = new ChannelFactory<IMsgService>("CheckPolicyService");
                    IMsgService msgPolicyService = channelFactory.CreateChannel();
                    MsgRequest msgRequest = new MsgRequest { Name = "GetPolicys" };
                    MsgResponse msgResponse;

                    UlPatients ulPatients = new UlPatients();
                    UlPatient ulPatient = new UlPatient();
                    ulPatient.LastName = lastName;
                    ulPatient.FirstName = firstName;
                    ulPatient.Patronymic = patronymic;
                    // The birthday is sent as yyyyMMdd with no separators.
                    ulPatient.Birthday = birthday.ToString("yyyyMMdd");
                    ulPatients.Add(ulPatient);
                    XmlSerializer xs = new XmlSerializer(typeof(UlPatients));
                    StringBuilder sb = new StringBuilder();
                    StringWriter sw = new UTF8StringWriter(sb);
                    xs.Serialize(sw, ulPatients);
                    // The request body is the serialized text collected in sb.
                    msgRequest.XML = sb.ToString();
                    msgResponse = msgPolicyService.GetFounds(msgRequest);
                    // Only a reply carrying the request's own name is accepted; any other name
                    // throws, the catch below logs it, and an empty list is returned.
                    if (msgResponse.ResultName == "GetPolicys")
                    {
                        XmlSerializer xsPolicys = new XmlSerializer(typeof(UlPatients));
                        // The reply text is turned into UTF-8 bytes before it is deserialized.
                        UlPatients foundResult = (UlPatients)xsPolicys.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(msgResponse.XML)));

                        // Policies are copied only when exactly one patient matched and that
                        // patient has at least one policy, so zero or several matches give an
                        // empty list.
                        if (foundResult.Count == 1 && foundResult[0].Policies != null && foundResult[0].Policies.Count > 0)
                        {
                            foreach (UlPolicy ulPolicyHistory in foundResult[0].Policies)
                            {
                                PolicyRecord policyParams = new PolicyRecord();
                                policyParams.Series = ulPolicyHistory.Sernum;
                                policyParams.Number = ulPolicyHistory.Docnum;
                                policyParams.Created = ulPolicyHistory.Created;
                                policyParams.Closed = ulPolicyHistory.Closed;
                                policyParams.Paycod = ulPolicyHistory.Paycod;
                                policyParamses.Add(policyParams);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Неверное наименование результата операции: " + msgResponse.ResultName);
                    }
                }
                catch (Exception ex)
                {
                    // Because the exception is swallowed, a failure partway through the copy loop
                    // leaves the caller with a partial list.
                    UserInfo.Log(ex.ToString());
                }
                finally
                {
                    if (channelFactory != null)
                    {
                        // Close can throw on a faulted channel; Abort then releases it without
                        // throwing.
                        try { channelFactory.Close(); }
                        catch { channelFactory.Abort(); }
                    }
                }

                processOutput(process, policyParamses);
            }
        }
    }
}
