/*
 * Looks up a person's insurance policy history by name and birth date through a remote message
 * service. Prepare serialises the person into a one-entry UlPatients list and sends it as a
 * GetPolicys request over a channel created for the call. It then turns the policies of a single
 * returned patient into PolicyItem objects. Once the parameters have been read, any failure in the
 * call is logged and swallowed, so the callback still receives the list, possibly empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using System.Text;
using System.Xml.Serialization;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;
using RaldaVia.Tools;
using IXRARIX.Entities;
using IXRARIX.Communication;
using RaldaVia.SDProcessing;
using RaldaVia.Crypto;
using ExcelDataReader;
using System.Runtime.Serialization.Json;
using System.Data;

namespace IXRARIX.Server
{
    /// <summary>
    /// обработчик запроса истории страхования по ФИО и ДР
    /// </summary>
    class GetPolicyHistoryHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "GetPolicyHistoryHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey>
            {
                 new ProcessKey("GetPolicyHistoryProcess", null)
            };
        }

        public override void Prepare(Process process, ProcessOutput callback)
        {
            if (process.Name == "GetPolicyHistoryProcess")
            {
                // The parameters are cast directly; a missing Birhday value fails to unbox to
                // DateTime and throws before the try block, so no result is set at all.
                string firstName = (string)process.GetParameterValue("FirstName");
                string lastName = (string)process.GetParameterValue("LastName");
                string patronimic = (string)process.GetParameterValue("Patronymic");
                DateTime birhday = (DateTime)process.GetParameterValue("Birhday");

                List<PolicyItem> items = new List<PolicyItem>();
                ChannelFactory<IMsgService> factory = null;
                try
                {
                    // A channel is created on every call from the "CheckPolicyService" endpoint
                    // configuration; its factory is closed when the call ends.
                    factory = new ChannelFactory<IMsgService>("CheckPolicyService");
                    IMsgService numberService = factory.CreateChannel();
                    MsgRequest request = new MsgRequest();
                    request.Name = "GetPolicys";
                    MsgResponse response;
                    // Отправлять запрос на информацию об застрахованном в ТФОМС
                    UlPatients urPatients = new UlPatients();

                    UlPatient urPatient = new UlPatient();
                    urPatient.LastName = lastName;
                    urPatient.FirstName = firstName;
                    urPatient.Patronymic = patronimic;
                    // The date goes out as yyyyMMdd, e.g. 5 March 1980 becomes "19800305"; the
                    // time part is dropped.
                    urPatient.BirthDay = birhday.ToString("yyyyMMdd");

                    urPatients.Add(urPatient);

                    var _UlPatientSerializer = new XmlSerializer(typeof(UlPatients));
                    StringBuilder data = new StringBuilder();
                    UTF8StringWriter utf8StringWriter = new UTF8StringWriter(data);

                    // The serialised XML is collected in data and sent as the request's XML text.
                    _UlPatientSerializer.Serialize(utf8StringWriter, urPatients);
                    request.XML = data.ToString();
                    // Any other ResultName is turned into an exception below, which the catch only
                    // logs.
                    response = numberService.Call(request);
                    //
                    // Результат операции
                    //
                    if (response.ResultName == "GetPolicys")
                    {
                        // Формирование ответа
                        UlPatients resultPatients = (UlPatients)(new XmlSerializer(typeof(UlPatients)).Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(response.XML))));
                        // Policies are used only when exactly one patient comes back with at least
                        // one policy; zero or several matching patients give an empty list without
                        // any error.
                        if (resultPatients.Count == 1 && resultPatients[0].ULPOLICIES != null && resultPatients[0].ULPOLICIES.Count > 0)
                        {
                            foreach (var ulResult in resultPatients[0].ULPOLICIES)
                            {
                                PolicyItem item = new PolicyItem();
                                item.InsuranceOGRN = ulResult.OGRN_STRH;
                                item.InsuranceOKATO = ulResult.OKATO_STRH;
                                item.StartDate = ulResult.DATE_END;
                                item.EndDate = ulResult.DATE_STRHEND;
                                item.Title = ulResult.NAMESTRH;
                                items.Add(item);
                            }
                        }
                    }
                    else
                        throw new Exception("Неверное наименование результата операции: " + response.ResultName);

                }
                catch (Exception ex)
                {
                    // No rethrow: execution continues to the callback with whatever items holds.
                    Log.Error(ex.ToString());
                }
                finally
                {
                    if (factory != null)
                    {
                        // A faulted factory is aborted, because Close on it would throw; a Close
                        // that fails for any other reason also falls back to Abort, so this
                        // cleanup step does not throw.
                        if (factory.State == CommunicationState.Faulted)
                            factory.Abort();
                        else
                        {
                            try { factory.Close(); }
                            catch { factory.Abort(); }
                        }
                    }
                }

                // Runs after the finally block whether the call succeeded or not.
                callback.SetResult(process, items);
            }
        }
    }
}
