/*
 * Requests a person's insurance details from an external registry web service and returns the
 * answers as a list of hashtables. The settings of the current user's company decide whether the
 * call is made and which URL it goes to. The SOAP binding comes from the application configuration
 * when it has an entry named basicServiceBinding. For GetServLinkProcess, the process parameters
 * become one of two request shapes, chosen by the type parameter, and are sent with the codes of
 * the given service links. Each response becomes either a success row or an error row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using CacheTypes;
using IXRARIX.Entities;
using IXRARIX.Server.Services;
using ProcessCore;
using RaldaVia.Common;

namespace UirLinks
{
    /// <summary>
    /// Requests the insurance data of a person from the unified insurance registry service.
    /// </summary>
    internal class UirLinkProcessHandler : ProcessHandlerBase
    {
        public override void Process(Process process, ProcessOutput output)
        {
            // Without a server context or user there are no settings, and no request is made. The
            // company id is converted to an integer before it becomes the text key, so a stored
            // value of 7 looks up "7".
            COMPANY_SETTINGS settings = ServerContext.Current != null && ServerContext.Current.User != null
                ? ((Dictionary2<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValue(Convert.ToInt32(ServerContext.Current.User.COMPANY_ID).ToString())
                : null;

            BasicHttpBinding binding;
            // This runs on every call, before the process name is checked.
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (ServiceModelSectionGroup.GetSectionGroup(configuration).Bindings.BasicHttpBinding.Bindings.ContainsKey("basicServiceBinding"))
            {
                binding = new BasicHttpBinding("basicServiceBinding");
            }
            else
            {
                // Without a configured entry, a default binding is used and given the same name.
                binding = new BasicHttpBinding();
                binding.Name = "basicServiceBinding";
            }

            // UIR_ENABLED must be positive: zero or a negative value disables the lookup and
            // leaves the result unset.
            if (process.Name == "GetServLinkProcess" && settings != null && Convert.ToInt32(settings.UIR_ENABLED) > 0)
            {
                string surname = (string)process.GetParameter("sname");
                string firstName = (string)process.GetParameter("fname");
                string patronymic = (string)process.GetParameter("pname");
                DateTime birthDate = (DateTime)process.GetParameter("dt");
                string docSeries = (string)process.GetParameter("sdoc");
                string docNumber = (string)process.GetParameter("ndoc");
                int requestType = (int)process.GetParameter("type");
                DateTime insuranceDate = (DateTime)process.GetParameter("insDt");
                List<SERVICE_LINK> serviceLinks = (List<SERVICE_LINK>)process.GetParameter("sll");

                UIRRequest request = new UIRRequest();
                UIRRequest2 request2 = new UIRRequest2();
                List<UIRResponse> responses = new List<UIRResponse>();

                // Type 0 fills the structured request, which holds an array with one document.
                // Type 1 fills the flat request, where the document is a single string. Any other
                // type throws before the service is contacted.
                switch (requestType)
                {
                    case 0:
                        UIRRequestFullName fullName = new UIRRequestFullName();
                        fullName.surname = surname;
                        fullName.firstName = firstName;
                        fullName.patronymic = patronymic;
                        request.fullName = fullName;

                        UIRRequestBirth birth = new UIRRequestBirth();
                        birth.date = birthDate;
                        // The birth place is always sent as an empty string.
                        birth.place = "";
                        request.birth = birth;

                        UIRRequestDocument document = new UIRRequestDocument();
                        // With an empty series only the number is sent, while series AB and number
                        // 123 give "AB № 123".
                        document.number = string.IsNullOrEmpty(docSeries) ? docNumber : docSeries + " № " + docNumber;
                        request.document = new UIRRequestDocument[] { document };
                        request.insDate = insuranceDate;
                        break;
                    case 1:
                        UIRRequest2FullName fullName2 = new UIRRequest2FullName();
                        fullName2.surname = surname;
                        fullName2.firstName = firstName;
                        fullName2.patronymic = patronymic;
                        request2.fullName = fullName2;

                        UIRRequest2Birth birth2 = new UIRRequest2Birth();
                        birth2.date = birthDate;
                        birth2.place = "";
                        request2.birth = birth2;

                        request2.document = string.IsNullOrEmpty(docSeries) ? docNumber : docSeries + " № " + docNumber;
                        request2.insDate = insuranceDate;
                        break;
                    default:
                        throw new Exception("Ошибка!");
                }

                List<string> linkCodes = new List<string>();
                // The service receives each link's CODE converted to a string.
                foreach (SERVICE_LINK link in serviceLinks)
                {
                    linkCodes.Add(Convert.ToString(link.CODE));
                }

                // A failed call is logged and thrown on, so no empty row list is returned for it.
                try
                {
                    string url = Convert.ToString(settings.UIR_URL);
                    // An empty URL skips the call and leaves responses empty, so the result is an
                    // empty row list.
                    if (!string.IsNullOrEmpty(url))
                    {
                        GetInsuranceFacilitiesServiceClient client = new GetInsuranceFacilitiesServiceClient(binding, new EndpointAddress(url));
                        switch (requestType)
                        {
                            case 0:
                                responses = client.GetInsuranceFacilities(request, null, linkCodes);
                                break;
                            case 1:
                                // The request shape that was not chosen is passed as null.
                                responses = client.GetInsuranceFacilities(null, request2, linkCodes);
                                break;
                            default:
                                throw new Exception("Ошибка!");
                        }
                        // Close runs only after a successful call.
                        client.Close();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                    throw;
                }

                List<Hashtable> rows = new List<Hashtable>();
                foreach (UIRResponse response in responses)
                {
                    Hashtable row = new Hashtable();
                    // An ack of 0 marks success, and any other value is handled as an error.
                    if ((int)response.ack == 0)
                    {
                        var enp = response.result.enp;
                        var insurance = response.result.insurance;
                        row["ackField"] = 0;
                        // Each field missing from a success response is replaced by the same fixed
                        // placeholder text.
                        row["mainENPField"] = enp.mainENP ?? "Не указано";
                        row["regionalENPField"] = enp.regionalENP ?? "Не указано";
                        row["medInsCompanyIdField"] = insurance.medInsCompanyId ?? "Не указано";
                        row["insRegionField"] = insurance.insRegion ?? "Не указано";
                        // The start date is formatted by DateTime.ToString using the current
                        // culture.
                        row["startDateField"] = insurance.startDate.HasValue ? insurance.startDate.Value.ToString() : "Не указано";
                        row["insTypeField"] = insurance.insType ?? "Не указано";
                        row["insIdField"] = insurance.insId ?? "Не указано";
                    }
                    else
                    {
                        string errorText = "";
                        foreach (UIRResponseErr error in response.err)
                        {
                            // Every error text is followed by a newline, so errors A and B give A,
                            // a newline, B and a newline.
                            errorText = errorText + error.errText + Environment.NewLine;
                        }
                        // Error rows hold only ackField set to -1 and errTextField, while success
                        // rows hold ackField set to 0 and seven data fields, so readers must check
                        // ackField first.
                        row["ackField"] = -1;
                        row["errTextField"] = errorText;
                    }
                    rows.Add(row);
                }
                output.SetResult(process, rows);
            }
        }
    }
}
