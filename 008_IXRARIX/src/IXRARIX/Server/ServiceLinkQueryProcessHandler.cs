/*
 * Answers GetServLinkProcess by querying an insurance-facilities web service. It reads the
 * person's data and a request type from the process parameters and builds one of two request
 * shapes. It calls the service at the company's ServiceAddres with the source addresses from the
 * sll parameter, and turns each response into a Hashtable. The list of tables becomes the process
 * output. Output is set only when company settings exist and have at least one ServiceLink.
 */
using System.Collections;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Server.Services;
using Microsoft.AspNetCore.Http;
using Npgsql;
using RaldaVia.Common;
using RaldaVia.Entities;
using CoreWCF.Configuration;
using Newtonsoft.Json;

namespace IXRARIX.Server;

internal class ServiceLinkQueryProcessHandler : BaseHandler
{
    public override List<ProcessKey> GetProcessKeys()
    {
        // The base handler's keys are kept, and GetServLinkProcess is added to them.
        var result = base.GetProcessKeys();
        result.Add(new ProcessKey("GetServLinkProcess"));

        return result;
    }

    public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
        // Stays null when no company settings id is configured. GetServLinkProcess then writes no
        // output.
        COMPANY_SETTINGS? companySettings = null;
        if (LocalConfiguration.CompanySettingsId.HasValue)
        {
            companySettings = CompanySettingsHolder.CurrentHolder[LocalConfiguration.CompanySettingsId.Value];
        }

        // Application configuration is read on every Prepare call, whatever the process name.
        var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        BasicHttpBinding binding = null;
        var group = ServiceModelSectionGroup.GetSectionGroup(configuration);
        string name = "basicServiceBinding";

        // Both branches end with a default BasicHttpBinding named basicServiceBinding, whether or
        // not the config lists it.
        var e = group.Bindings?.BasicHttpBinding?.Bindings.OfType<IStandardBindingElement>();
        if (e != null)
        {
            foreach (var item in e)
            {
                if (item.Name == name)
                {
                    binding = new BasicHttpBinding();
                    binding.Name = name;
                    break;
                }
                
            }
        }

        if (binding == null)
        {
            binding = new BasicHttpBinding();
            binding.Name = "basicServiceBinding";
        }


        switch (process.Name)
        {
            case "GetServLinkProcess":
                if (companySettings != null)
                {


                    // Only the count is checked here. The addresses that are sent come from the
                    // sll parameter.
                    if (companySettings.ServiceLinks.Count > 0)
                    {
                        string surnameValue = (string)process.GetParameterValue("sname");
                        string nameValue = (string)process.GetParameterValue("fname");
                        string patronymicValue = (string)process.GetParameterValue("pname");
                        // Unboxing to DateTime or int throws if the parameter is null or of
                        // another type.
                        DateTime birthDateValue = (DateTime)process.GetParameterValue("dt");
                        string documentTypeValue = (string)process.GetParameterValue("sdoc");
                        string documentNumberValue = (string)process.GetParameterValue("ndoc");
                        int requestType = (int)process.GetParameterValue("type");
                        DateTime requestDate = (DateTime)process.GetParameterValue("insDt");


                        List<SERVICE_LINK> serviceLinks = (List<SERVICE_LINK>)process.GetParameterValue("sll");

                        UIRRequest uirRequest = new UIRRequest();
                        UIRRequest2 uirRequest2 = new UIRRequest2();

                        List<UIRResponse> response = new List<UIRResponse>();

                        // Type 0 identifies the person by document and type 1 by policy number.
                        // Any other value throws before any service call.
                        switch (requestType)
                        {
                            case 0:
                                uirRequest = new UIRRequest();
                                uirRequest.fullName = new UIRRequestFullName
                                {
                                    familyName = surnameValue,
                                    firstName = nameValue,
                                    middleName = patronymicValue
                                };

                                uirRequest.birth = new UIRRequestBirth
                                {
                                    birthDate = birthDateValue,
                                    birthPlace = ""
                                };
                                uirRequest.document = new UIRRequestDocument[]
                                {
                                    new UIRRequestDocument()
                                    {
                                        // A document type AB with number 123 gives "AB № 123". An
                                        // empty type leaves just the number.
                                        docIdent = string.IsNullOrEmpty(documentTypeValue)
                                        ? documentNumberValue
                                        : documentTypeValue + " № " + documentNumberValue
                                    }
                                };
                                uirRequest.insDate = requestDate;

                                break;
                            case 1:
                                uirRequest2 = new UIRRequest2();
                                uirRequest2.fullName = new UIRRequest2FullName
                                {
                                    familyName = surnameValue,
                                    firstName = nameValue,
                                    middleName = patronymicValue
                                };

                                uirRequest2.birth = new UIRRequest2Birth
                                {
                                    birthDate = birthDateValue,
                                    birthPlace = ""
                                };

                                // The policy number is built with the same "type № number" rule as
                                // docIdent.
                                uirRequest2.policyNumber = string.IsNullOrEmpty(documentTypeValue)
                                    ? documentNumberValue
                                    : documentTypeValue + " № " + documentNumberValue;
                                uirRequest2.insDate = requestDate;
                                break;
                            default:
                                throw new Exception("Ошибка!");
                        }

                        List<string> serviceLinksStrings = new List<string>();
                        // A null sll sends an empty address list.
                        if (serviceLinks != null)
                        {
                            foreach (var serviceLink in serviceLinks)
                            {
                                serviceLinksStrings.Add(serviceLink.SourceAddres.Value);
                            }
                        }

                        // Service failures are traced and thrown on, so the caller gets an
                        // error, not an empty list.
                        try
                        {
                            var serviceAddress = companySettings.ServiceAddres.Value;
                            // An empty address skips the call, so response stays empty and the
                            // output is an empty list.
                            if (!string.IsNullOrEmpty(serviceAddress))
                            {
                                GetInsuranceFacilitiesServiceClient client = new GetInsuranceFacilitiesServiceClient(binding, new EndpointAddress(serviceAddress));

                                switch (requestType)
                                {
                                    case 0:
                                        // Request type 0 sends only uirRequest and leaves the
                                        // second request slot null.
                                        response = client.GetResult(uirRequest, null, serviceLinksStrings);
                                        break;
                                    case 1:
                                        response = client.GetResult(null, uirRequest2, serviceLinksStrings);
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
                            TraceWrapper.WriteLine(ex.ToString());
                            throw;
                        }

                        List<Hashtable> result = new List<Hashtable>();
                        foreach (var item in response)
                        {
                            Hashtable response1 = new Hashtable();
                            // AA marks a successful answer. Each missing field is replaced with
                            // the text Не указано.
                            if (item.ack == UIRResponseAck.AA)
                            {

                                // ackField is 0 for success and -1 for an error.
                                response1.Add("ackField", 0);
                                response1.Add("mainENPField",
                                    item.uIRQueryResponse.person.mainENP == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.person.mainENP);
                                response1.Add("regionalENPField",
                                    item.uIRQueryResponse.person.regionalENP == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.person.regionalENP);
                                response1.Add("medInsCompanyIdField",
                                    item.uIRQueryResponse.insurance.medInsCompanyId == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.insurance.medInsCompanyId);
                                response1.Add("insRegionField",
                                    item.uIRQueryResponse.insurance.insRegion == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.insurance.insRegion);
                                // startDate is read through .Value only when present, like the
                                // other fields.
                                response1.Add("startDateField",
                                    item.uIRQueryResponse.insurance.startDate == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.insurance.startDate.Value.ToString());
                                response1.Add("insTypeField",
                                    item.uIRQueryResponse.insurance.insType == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.insurance.insType);
                                response1.Add("insIdField",
                                    item.uIRQueryResponse.insurance.insId == null
                                        ? "Не указано"
                                        : item.uIRQueryResponse.insurance.insId);


                            }
                            else
                            {
                                string err = "";
                                // Each error text is followed by a newline, so errors A and B give
                                // "A", newline, "B", newline.
                                foreach (var error in item.err)
                                {
                                    err += error.errText + System.Environment.NewLine;
                                }

                                response1.Add("ackField", -1);
                                response1.Add("errTextField", err);


                            }
                            result.Add(response1);
                        }


                        // Responses keep the service's order, one Hashtable each.
                        processOutput[process] = result;

                    }
                }
                break;
        }
    }
}
