/*
 * Looks up a person's insurance data through an external SOAP service and returns one row per
 * response. Execute first takes the company settings from the session principal. It then prepares
 * a BasicHttpBinding, either from the exe config or with defaults. When the process type matches
 * and the settings hold search settings, it builds a UIRRequest for type 0 or a UIRRequest2 for
 * type 1 from the process fields and collects TFOMS codes from sll. It calls the service at the
 * configured address. Each response is turned into a Hashtable, holding either the insurance
 * values or the joined error texts, and the list goes out as indexed fields.
 */
using ProcessCore;
using ProcessModel;
using IXRARIX.Server.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using RaldaVia.Common;

namespace InsuranceServiceLinks
{
    class GetServLinkProcessHandler : ProcessHandlerBase
    {
        public override List<ProcessDescriptor> GetProcessList()
        {
            var temp = base.GetProcessList();
            temp.Add(new ProcessDescriptor("GetServLinkProcess", null));
            return temp;
        }

        public override void Execute(Process resp, ProcessOutput finalOutput)
        {
            // Settings stay null unless the principal has both a company id and a settings id, and
            // null settings skip all work below.
            var compSettings = this.Session.Principal.CompanyId != null && this.Session.Principal.CompanySettingsId != null ? IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetSetting(this.Session.Principal.CompanySettingsId.ToString()) : null;

            var appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

            BasicHttpBinding bd = null;

            // A binding named basicServiceBinding in the exe config is used as configured; without
            // one, a default binding gets the same name.
            if (System.ServiceModel.Configuration.ServiceModelSectionGroup.GetSectionGroup(appConfig).Bindings.BasicHttpBinding.Bindings.ContainsKey("basicServiceBinding"))
            {
                bd = new BasicHttpBinding("basicServiceBinding");
            }
            else
            {
                bd = new BasicHttpBinding();
                bd.Name = "basicServiceBinding";
            }

            // If any condition fails, nothing is written to finalOutput.
            if (GetTypeWithoutProcessPackage(resp) == "GetServLinkProcess" && compSettings != null && compSettings.InInsuranceSearchSetting.Count > 0)
            {
                var fam = (string)resp.Fields["sname"];
                var im = (string)resp.Fields["fname"];
                var ot = (string)resp.Fields["pname"];
                var dr = (DateTime)resp.Fields["dt"];
                var sdoc = (string)resp.Fields["sdoc"];
                var ndoc = (string)resp.Fields["ndoc"];
                // Only 0 and 1 are handled; any other value throws in the switch below before the
                // service is contacted.
                var type = (int)resp.Fields["type"];
                var insDt = (DateTime)resp.Fields["insDt"];

                var sll = (List<IXRARIX.Entities.SERVICE_LINK>)resp.Fields["sll"];

                var req = new UIRRequest();

                var req2 = new UIRRequest2();

                List<UIRResponse> result = new List<UIRResponse>();

                switch (type)
                {
                    case 0:
                        req = new UIRRequest()
                        {
                            FullName = new UIRRequestFullName()
                            {
                                Surname = fam,
                                Name = im,
                                Patronymic = ot
                            },
                            Birth = new UIRRequestBirth()
                            {
                                Dt = dr,
                                Place = string.Empty
                            },
                            Document = new UIRRequestDocument[]
                            {
                                new UIRRequestDocument()
                                {
                                    // With sdoc "1234" and ndoc "567890" the description is "1234
                                    // № 567890"; with an empty or null sdoc it is just "567890".
                                    Description = string.IsNullOrEmpty(sdoc) ? ndoc : sdoc + " № " + ndoc
                                }
                            },
                            InsDt = insDt
                        };
                        break;
                    case 1:
                        // Unlike type 0, the document goes as a single string rather than an array
                        // of document objects.
                        req2 = new UIRRequest2()
                        {
                            FullName = new UIRRequest2FullName()
                            {
                                Surname = fam,
                                Name = im,
                                Patronymic = ot
                            },
                            Birth = new UIRRequest2Birth()
                            {
                                Dt = dr,
                                Place = string.Empty
                            },
                            Document = string.IsNullOrEmpty(sdoc) ? ndoc : sdoc + " № " + ndoc,
                            InsDt = insDt
                        };
                        break;
                    default:
                        throw new Exception("Ошибка!");
                }

                // Codes keep the order of sll and are sent with either request type.
                var tfom = new List<string>();

                foreach (var l in sll)
                {
                    tfom.Add(l.TFOMSCode);
                }

                // Failures here are logged and thrown on, so the process fails instead of
                // completing with zero rows.
                try
                {
                    var serv = compSettings.ForeignEsiaRegPolicyServiceAddress;
                    // With an empty address no call is made, result stays the empty list, and zero
                    // rows are output.
                    if (!string.IsNullOrEmpty(serv))
                    {
                        var client = new GetInsuranceFacilitiesServiceClient(bd, new EndpointAddress(serv));

                        switch (type)
                        {
                            case 0:
                                // The request of the other type is passed as null, so the service
                                // receives only the one built above.
                                result = client.GetInsFacilitiesAsync(req, null, tfom);
                                break;
                            case 1:
                                result = client.GetInsFacilitiesAsync(null, req2, tfom);
                                break;
                            default:
                                throw new Exception("Ошибка!");
                        }

                        client.Close();
                    }
                }
                catch (Exception ex)
                {
                    Vega.Errors.Operator.WriteToLogEx(ex.ToString());
                    throw;
                }

                var listRes = new List<Hashtable>();

                foreach(var res in result)
                {
                    var hashtable = new Hashtable();
                    // Acknowledgement 0 marks a success row with ackField 0; any other value
                    // yields ackField -1 and error text only.
                    if (res.Acknowledgement == 0)
                    {
                        hashtable["ackField"] = 0;
                        // Null string values are replaced by a fixed placeholder text so every
                        // success row has all keys filled.
                        hashtable["mainENPField"] = res.UIRData.MainENP == null ? "Не указано" : res.UIRData.MainENP;
                        hashtable["regionalENPField"] = res.UIRData.RegionalENP == null ? "Не указано" : res.UIRData.RegionalENP;
                        hashtable["medInsCompanyIdField"] = res.UIRData.Insurance.MedInsCompanyID == null ? "Не указано" : res.UIRData.Insurance.MedInsCompanyID;
                        hashtable["insRegionField"] = res.UIRData.Insurance.InsRegion == null ? "Не указано" : res.UIRData.Insurance.InsRegion;
                        // The start date is read through Value and turned into text in the current
                        // culture's format.
                        hashtable["startDateField"] = res.UIRData.Insurance.StartDate.Value.ToString();
                        hashtable["insTypeField"] = res.UIRData.Insurance.InsType == null ? "Не указано" : res.UIRData.Insurance.InsType;
                        hashtable["insIdField"] = res.UIRData.Insurance.InsID == null ? "Не указано" : res.UIRData.Insurance.InsID;
                    }
                    else
                    {
                        string errMess = "";
                        foreach (var err in res.Errored)
                        {
                            // Each error text is followed by a newline, so errors "A" and "B" give
                            // "A", newline, "B", newline.
                            errMess += err.Text + Environment.NewLine;
                        }
                        hashtable["ackField"] = -1;
                        hashtable["errTextField"] = errMess;
                    }
                    listRes.Add(hashtable);
                }

                // One indexed row per response, in the order the service returned them.
                finalOutput.setIndexedFields(resp, listRes);
            }
        }
    }
}
