/*
 * Builds outgoing HL7 objects for the FOMS exchange from IXRARIX entities, with one private
 * builder per message kind: a person query (QBP_ZP9), a settlement request (QBP_ZPR), a death
 * notice (ADT_A03) and an insured-person message (ADT_A01). Each builder creates the message,
 * fills its MSH header through Services2.MessageHeader.Fill, sets the header identifier to the
 * source entity's text, and then copies entity fields into the segments, with dates rendered as
 * yyyy-MM-dd text. No state is kept between calls. The one side effect is in BuildInsuredMessage,
 * which may write a newly generated ENP for the insured before reading it back into the message.
 */
using System;
using System.Linq;

namespace FomsHl7Generation
{
    /// <summary>
    /// Sealed process handler built on ProcessCore.ProcessHandlerBase. Its builders are private, so
    /// only other members of this class call them.
    /// </summary>
    sealed class FomsHl7PackageProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Identifies the insured by the policy on the account record linked to the message. Only
        /// the header and message name are filled unless the message's entity state flags
        /// sipSchetZap as set and SchetZap returns a record. The policy type must also be present
        /// for any identifier to be written.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP9 BuildPersonQuery(IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP am)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZP9 q = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP9();
            // Cases 1 and 2 below copy the region from q.Msh.OriginOrganizationName, so the header
            // must be filled before the QPD fields.
            Services2.MessageHeader.Fill(q.Msh, q);
            q.Msh.Identificator = Services2.ObjectText.Of(am);
            q.Qpd.MessageName.Name = "ИСПД";
            // Both conditions are needed: the sipSchetZap state flag and a non-null SchetZap. The
            // record is then fetched again into zap rather than reused from this test.
            if (Services2.PropertyFlag.IsSet(Services2.EntityStateLookup.Find(Services2.EntityState.Of(am), IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP.sipSchetZap)) && Services2.ZpMessageFields.SchetZap(am) != null)
            {
                IXRARIX.Entities.SCHET_ZAP zap = Services2.ZpMessageFields.SchetZap(am);
                // Without a policy type nothing more is set, not even the ENP fallback in the else
                // branch below.
                if (Services2.SchetZapLinks.PolicyType(zap) != null)
                {
                    // A present policy number chooses the identifier by policy type. Only an empty
                    // policy number lets the ENP stored on the account record serve as a fallback.
                    if (!Services2.NullCheck.IsEmpty(Services2.SchetZapFields.PolicyNumber(zap)))
                    {
                        // Codes 1 and 2 fill insurance type, series/number and territory and clear
                        // InsuredId. Codes 3 and 4 send the policy number as an NI identifier
                        // instead. Any other code leaves these fields as the constructor set them.
                        switch (Services2.NumberFormatter.ToInt(Services2.PolicyTypeFields.Code(Services2.SchetZapLinks.PolicyType(zap))))
                        {
                            case 1:
                                q.Qpd.InsuranceType = "С";
                                // With a series the value is "series № number": series AB and
                                // number 123456 give "AB № 123456". A blank series sends the
                                // number alone.
                                q.Qpd.InsuranceSerNum = Services2.TextCheck.IsBlank(Services2.SchetZapFields.PolicySeries(zap))
                                    ? Services2.DateFormatter.Text(Services2.SchetZapFields.PolicyNumber(zap))
                                    : String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.SchetZapFields.PolicySeries(zap)), Services2.DateFormatter.Text(Services2.SchetZapFields.PolicyNumber(zap)));
                                // The territory is the origin region already placed in the header
                                // by MessageHeader.Fill.
                                q.Qpd.InsuranceTerritory = q.Msh.OriginOrganizationName.CodeOfRegion;
                                q.Qpd.InsuredId = null;
                                break;
                            case 2:
                                q.Qpd.InsuranceType = "В";
                                // Type 2 always sends the bare number, even when a series is
                                // stored.
                                q.Qpd.InsuranceSerNum = Services2.DateFormatter.Text(Services2.SchetZapFields.PolicyNumber(zap));
                                q.Qpd.InsuranceTerritory = q.Msh.OriginOrganizationName.CodeOfRegion;
                                q.Qpd.InsuredId = null;
                                break;
                            // Codes 3 and 4 share this branch. The policy number itself goes out
                            // as an NI identifier, and no type, series or territory is set.
                            case 3:
                            case 4:
                                q.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                                {
                                    identificatorType = "NI",
                                    identificator = Services2.DateFormatter.Text(Services2.SchetZapFields.PolicyNumber(zap)),
                                    enp = null
                                };
                                break;
                        }
                    }
                    else
                    {
                        // The fallback is chosen by runtime type. OMS_SCHET_ZAP is tried first,
                        // then MTR_SCHET_ZAP. A record of another type, or one whose ENP is empty,
                        // leaves InsuredId unset.
                        if (zap is IXRARIX.Entities.OMS_SCHET_ZAP omsZap && !Services2.NullCheck.IsEmpty(Services2.SchetZapFields.Enp(omsZap)))
                        {
                            q.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                            {
                                identificatorType = "NI",
                                identificator = Services2.DateFormatter.Text(Services2.SchetZapFields.Enp(omsZap)),
                                enp = null
                            };
                        }
                        else
                        {
                            if (zap is IXRARIX.Entities.MTR_SCHET_ZAP mtrZap && !Services2.NullCheck.IsEmpty(Services2.SchetZapFields.Enp(mtrZap)))
                            {
                                q.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                                {
                                    identificatorType = "NI",
                                    identificator = Services2.DateFormatter.Text(Services2.SchetZapFields.Enp(mtrZap)),
                                    enp = null
                                };
                            }
                        }
                    }
                }
            }
            // The query is returned even when no identifier was set, so callers get a message in
            // every case.
            return q;
        }
        /// <summary>
        /// Builds a settlement request for the report type given in codeTypeReport, stamped with
        /// yesterday's date and the origin region. Date range, period and data type are set to
        /// null, so only these fields are sent.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZPR BuildSettlementRequest(IXRARIX.Entities.FOMS_MESSAGE message, string codeTypeReport)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZPR q = new FOMS_HL7.PersonTemplate.Requests.QBP_ZPR();
            // The region read below for CodeOfRegion comes from this header, so Fill must run
            // first.
            Services2.MessageHeader.Fill(q.Msh, q);
            q.Msh.Identificator = Services2.ObjectText.Of(message);
            q.Qpd.MessageName.Name = "ЗСО";
            // The time of day is dropped from Clock.Now before one day is subtracted. A request
            // built at any hour therefore carries the previous calendar day.
            q.Qpd.DateRequest = (Services2.Clock.Now().Date
                .AddDays(-1)).ToString("yyyy-MM-dd");
            q.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";
            // A two-character region code gets "000" joined on, so "45" becomes "45000". Codes of
            // any other length are copied unchanged.
            q.Qpd.CodeOfRegion.Code = Services2.TextLength.Of(q.Msh.OriginOrganizationName.CodeOfRegion) == 2
                ? Services2.FileNameBuilder.Join((q.Msh.OriginOrganizationName.CodeOfRegion), "000")
                : q.Msh.OriginOrganizationName.CodeOfRegion;
            q.Qpd.DateRange = null;
            q.Qpd.PeriodCode = null;
            q.Qpd.CodeTypeReport.Oid = "1.2.643.2.40.3.3.0.6.15";
            // The caller's report code is sent as given, paired with the fixed Oid on the line
            // before.
            q.Qpd.CodeTypeReport.FiveDigitCode = codeTypeReport;
            q.Qpd.CodeTypeData = null;
            return q;
        }
        /// <summary>
        /// Builds a death notice from the registry death record linked to the message. The death
        /// date feeds both the event date and Pid.DeadDay, and IsDead is always "Y". Names, birth
        /// date and sex come from the same record.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Messages.ADT_A03 BuildDeathMessage(IXRARIX.Entities.FOMS_MESSAGE_TYPE_A fmA)
        {
            IXRARIX.Entities.ZAGS_DEAD_INFO zdi = Services2.DeathMessageFields.DeadInfo(fmA);
            FOMS_HL7.PersonTemplate.Messages.ADT_A03 adta03 = new FOMS_HL7.PersonTemplate.Messages.ADT_A03();
            Services2.MessageHeader.Fill(adta03.Msh, adta03);
            adta03.Msh.Identificator = Services2.ObjectText.Of(fmA);
            // StringFormatter.ToDate converts the stored value so it can be printed as yyyy-MM-dd.
            // The same conversion is used for every date field in these builders.
            adta03.Evn.DateRegistrationEvent = Services2.StringFormatter.ToDate(Services2.DeadInfoDates.DeathDate(zdi)).ToString("yyyy-MM-dd");
            adta03.Evn.CodeReasonEvent = "П07";
            adta03.Pv1.InsuredType = "1";
            adta03.Pv1.TerritoryRegistration = null;
            adta03.Pv1.DateRegistration = null;
            // The document identifier is added only when a document number exists. Without one,
            // Pid carries no identifiers, only names, dates and sex.
            if (!Services2.NullCheck.IsEmpty(Services2.DeadInfoFields.DocumentNumber(zdi)))
            {
                // The identifier type is the text of the document type entity, and ActualFrom is
                // the document date.
                adta03.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                {
                    identificatorType = Services2.ObjectText.Of(Services2.DeadInfoDocument.DocumentType(zdi)),
                    identificator = Services2.TextCheck.IsBlank(Services2.DeadInfoFields.DocumentSeries(zdi))
                        ? Services2.DateFormatter.Text(Services2.DeadInfoFields.DocumentNumber(zdi))
                        : String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.DeadInfoFields.DocumentSeries(zdi)), Services2.DateFormatter.Text(Services2.DeadInfoFields.DocumentNumber(zdi))),
                    ActualFrom = Services2.StringFormatter.ToDate(Services2.DeadInfoDates.DocumentDate(zdi)).ToString("yyyy-MM-dd"),
                    enp = null
                });
            }
            // Fio is built from surname, name, patronymic and type code "L". A blank patronymic is
            // sent as null rather than as empty text.
            adta03.Pid.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname(Services2.DateFormatter.Text(Services2.DeadInfoFields.Surname(zdi))), Services2.DateFormatter.Text(Services2.DeadInfoFields.Name(zdi)), !Services2.TextCheck.IsBlank(Services2.DeadInfoFields.Patronymic(zdi)) ? Services2.DateFormatter.Text(Services2.DeadInfoFields.Patronymic(zdi)) : null, "L"));
            adta03.Pid.BirthDay = Services2.StringFormatter.ToDate(Services2.DeadInfoDates.BirthDate(zdi)).ToString("yyyy-MM-dd");
            // Sex is the gender code converted to int and then back to text.
            adta03.Pid.Sex = Services2.NumberFormatter.ToInt(Services2.GenderFields.Code(Services2.DeadInfoGender.Gender(zdi))).ToString();
            adta03.Pid.DeadDay = Services2.StringFormatter.ToDate(Services2.DeadInfoDates.DeathDate(zdi)).ToString("yyyy-MM-dd");
            adta03.Pid.IsDead = "Y";
            return adta03;
        }
        /// <summary>
        /// Builds an insured-person message in one of two ways. When the message carries a
        /// temporary policy, person data, dates and blank come from it, and two IN1 entries are
        /// added. Otherwise everything comes from the message's insured policy, and one IN1 entry
        /// is added. Either path may first assign the insured an ENP.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Messages.ADT_A01 BuildInsuredMessage(IXRARIX.Entities.FOMS_MESSAGE_TYPE_A fmA)
        {
            // Company settings come from the current holder cast to a SettingsMap, taking the
            // first item. Its company's region code seeds any generated ENP number.
            IXRARIX.Entities.COMPANY_SETTINGS cmp = ((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).Items()[0];
            // Counter for the IN1 Id. The first insurance entry gets "1", and in the
            // temporary-policy path the second gets "2".
            int numberWELTELIN = 1;
            FOMS_HL7.PersonTemplate.Messages.ADT_A01 adta01 = new FOMS_HL7.PersonTemplate.Messages.ADT_A01();
            // Stays null unless the policy has a company. In that case it carries the company's
            // region code onto the NI identifier.
            FOMS_HL7.PersonTemplate.TargetClasses.Enp enp = null;
            // The temporary policy takes precedence. Here ip is the insured policy linked to it,
            // and it supplies only the first IN1 entry's names, birth date, sex and NI identifier.
            if (Services2.InsuredMessageFields.TempPolicy(fmA) != null)
            {
                IXRARIX.Entities.TEMP_INSURED_POLICY tmp = Services2.TempPolicySource.Policy(Services2.InsuredMessageFields.TempPolicy(fmA));
                IXRARIX.Entities.INSURED_POLICY ip = Services2.TempPolicyLinks.InsuredPolicy(Services2.InsuredMessageFields.TempPolicy(fmA));
                Services2.MessageHeader.Fill(adta01.Msh, adta01);
                adta01.Msh.Identificator = Services2.ObjectText.Of(fmA);

                // The format gives the date, a literal T, the time, a literal Z and then the UTC
                // offset from zzz, such as +03:00. The backslashes make T and Z literal
                // characters.
                adta01.Evn.DateRegistrationEvent = (Services2.StringFormatter.ToDate(Services2.TempPolicyDates.RegistrationDate(tmp))).ToString("yyyy-MM-dd\\THH:mm:ss\\Zzzz");
                // The event reason code is the reason entity's text passed through TextPart.Cut
                // with 0 and 3.
                adta01.Evn.CodeReasonEvent = Services2.TextPart.Cut(Services2.ObjectText.Of(Services2.TempPolicyReason.Reason(tmp)), 0, 3);
                adta01.Zvn = null;
                adta01.Pv2 = null;
                // The document identifier and place of birth are linked. Birth place is copied
                // only when a document exists and the birth place is not blank.
                if (Services2.TempPolicyDocument.Document(tmp) != null)
                {
                    adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                    {
                        identificatorType = Services2.ObjectText.Of(Services2.DocumentLinks.DocumentType(Services2.TempPolicyDocument.Document(tmp))),
                        identificator = Services2.TextCheck.IsBlank(Services2.DocumentFields.Series(Services2.TempPolicyDocument.Document(tmp)))
                            ? Services2.DateFormatter.Text(Services2.DocumentFields.Number(Services2.TempPolicyDocument.Document(tmp)))
                            : String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.DocumentFields.Series(Services2.TempPolicyDocument.Document(tmp))), Services2.DateFormatter.Text(Services2.DocumentFields.Number(Services2.TempPolicyDocument.Document(tmp)))),
                        ActualFrom = Services2.StringFormatter.ToDate(Services2.DocumentDates.IssueDate(Services2.TempPolicyDocument.Document(tmp))).ToString("yyyy-MM-dd"),
                        enp = null
                    });

                    if (!Services2.TextCheck.IsBlank(Services2.TempPolicyPerson.BirthPlace(tmp)))
                    {
                        adta01.Pid.PlaceOfBirth = Services2.DateFormatter.Text(Services2.TempPolicyPerson.BirthPlace(tmp));
                    }
                }
                // SNILS is sent as a PEN identifier only if it is non-blank and passes
                // TextCompare.Test against the mask "000-000-000 00". Dashes and spaces are then
                // removed, so "123-456-789 01" is sent as "12345678901".
                if (!Services2.TextCheck.IsBlank(Services2.InsuredFields.Snils(Services2.TempPolicyInsured.Insured(tmp))) && Services2.TextCompare.Test(Services2.DateFormatter.Text(Services2.InsuredFields.Snils(Services2.TempPolicyInsured.Insured(tmp))), "000-000-000 00"))
                {
                    adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                    {
                        identificatorType = "PEN",
                        identificator = (Services2.DateFormatter.Text(Services2.InsuredFields.Snils(Services2.TempPolicyInsured.Insured(tmp)))).Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }
                if (Services2.TempPolicyCompany.Company(tmp) != null)
                {
                    // An ENP is generated only when the policy has a company and the insured has
                    // no ENP yet. This must run before the NI identifier below, which reads the
                    // ENP field again.
                    if (Services2.NullCheck.IsEmpty(Services2.InsuredFields.Enp(Services2.TempPolicyInsured.Insured(tmp))))
                    {
                        // NumberSequence.Next under key "IES.INSURED" builds the number from the
                        // settings company's region code and the insured's Id, using the two
                        // format strings given.
                        string enpNumber = Services2.NumberSequence.Next("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}", new object[] { Services2.DateFormatter.Text(Services2.RegionFields.Code(Services2.CompanyLinks.Region(Services2.CompanySettingsLinks.Company(cmp)))), Services2.InsuredKey.Id(Services2.TempPolicyInsured.Insured(tmp)) });
                        // The stored ENP is the sequence number followed by ControlDigit.Compute
                        // of that number with "0" joined to its end.
                        Services2.DateWriter.Write(Services2.InsuredFields.Enp(Services2.TempPolicyInsured.Insured(tmp)), String.Format(
                            "{0}{1}", enpNumber, (object)Services2.ControlDigit.Compute(Services2.FileNameBuilder.Join(enpNumber, "0"))));
                    }
                    // enp takes the policy company's region code whether the ENP was just
                    // generated or already existed.
                    enp = new FOMS_HL7.PersonTemplate.TargetClasses.Enp(Services2.DateFormatter.Text(Services2.CompanyFields.RegionCode(Services2.TempPolicyCompany.Company(tmp))));
                }
                // The NI identifier is added in every case, even with no company. Then enp is null
                // and the ENP field is read as it stands.
                adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                {
                    identificatorType = "NI",
                    identificator = Services2.DateFormatter.Text(Services2.InsuredFields.Enp(Services2.TempPolicyInsured.Insured(tmp))),
                    enp = enp
                });
                // Pid names and birth data come from the temporary policy, while the first IN1
                // entry takes them from the linked insured policy ip.
                adta01.Pid.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname(Services2.DateFormatter.Text(Services2.TempPolicyPerson.Surname(tmp))), Services2.DateFormatter.Text(Services2.TempPolicyPerson.Name(tmp)), !Services2.TextCheck.IsBlank(Services2.TempPolicyPerson.Patronymic(tmp)) ? Services2.DateFormatter.Text(Services2.TempPolicyPerson.Patronymic(tmp)) : null, "L"));
                adta01.Pid.BirthDay = Services2.StringFormatter.ToDate(Services2.TempPolicyDates.BirthDate(tmp)).ToString("yyyy-MM-dd");
                adta01.Pid.Sex = Services2.NumberFormatter.ToInt(Services2.GenderFields.Code(Services2.TempPolicyGender.Gender(tmp))).ToString();
                // Citizenship is optional and is written only when present.
                if (Services2.TempPolicyCitizenship.Citizenship(tmp) != null)
                {
                    adta01.Pid.Nationality.Nationality = Services2.DateFormatter.Text(Services2.CitizenshipFields.Code(Services2.TempPolicyCitizenship.Citizenship(tmp)));
                }
                // Death date lives on the insured, not the policy. When it is set, DeadDay and
                // IsDead "Y" are written together.
                if (!Services2.NullCheck.IsEmpty(Services2.InsuredDates.DeathDate(Services2.TempPolicyInsured.Insured(tmp))))
                {
                    adta01.Pid.DeadDay = Services2.StringFormatter.ToDate(Services2.InsuredDates.DeathDate(Services2.TempPolicyInsured.Insured(tmp))).ToString("yyyy-MM-dd");
                    adta01.Pid.IsDead = "Y";
                }
                // Pv1 marks insured type "1" and clears registration territory and date, as in the
                // death notice.
                adta01.Pv1.InsuredType = "1";
                adta01.Pv1.TerritoryRegistration = null;
                adta01.Pv1.DateRegistration = null;
                // First IN1 entry. Company region, code (id type "NII") and name (description type
                // "L") are filled only when the temporary policy has a company.
                FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE adta01InsOms = new FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE();
                adta01InsOms.In1.Id = numberWELTELIN.ToString();
                adta01InsOms.In1.PlanId.Id = "ОМС";
                adta01InsOms.In1.Employment = null;
                if (Services2.TempPolicyCompany.Company(tmp) != null)
                {
                    adta01InsOms.In1.CodeOfRegion = Services2.DateFormatter.Text(Services2.CompanyFields.RegionCode(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsOms.In1.CompanyId.Id = Services2.DateFormatter.Text(Services2.CompanyFields.Code(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsOms.In1.CompanyId.CompanyIdType = "NII";
                    adta01InsOms.In1.CompanyName.Name = Services2.DateFormatter.Text(Services2.CompanyFields.Name(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsOms.In1.CompanyName.DescriptionType = "L";
                }
                // Names, birth date and sex in this entry come from ip, not tmp, so they can
                // differ from the Pid values.
                adta01InsOms.In1.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio()
                {
                    Surname = new FOMS_HL7.PersonTemplate.TargetClasses.Surname(Services2.DateFormatter.Text(Services2.PolicyPerson.Surname(ip))),
                    Name = Services2.DateFormatter.Text(Services2.PolicyPerson.Name(ip)),
                    Otchestvo = !Services2.TextCheck.IsBlank(Services2.PolicyPerson.Patronymic(ip)) ? Services2.DateFormatter.Text(Services2.PolicyPerson.Patronymic(ip)) : null,
                    TypeCodeFio = "L"
                });
                adta01InsOms.In1.BirthDay = Services2.StringFormatter.ToDate(Services2.PolicyDates.BirthDate(ip)).ToString("yyyy-MM-dd");
                adta01InsOms.In1.Sex = Services2.NumberFormatter.ToInt(Services2.GenderFields.Code(Services2.PolicyGender.Gender(ip))).ToString();
                // This NI identifier reads the ENP of ip's insured and has no enp region attached.
                adta01InsOms.In1.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                {
                    identificatorType = "NI",
                    identificator = Services2.DateFormatter.Text(Services2.InsuredFields.Enp(Services2.PolicyInsured.Insured(ip)))
                });
                // The insurance period starts at the temporary policy's begin date.
                adta01InsOms.In1.DateBeginInsurence = Services2.StringFormatter.ToDate(Services2.TempPolicyDates.DateBegin(tmp)).ToString("yyyy-MM-dd");
                if (!Services2.NullCheck.IsEmpty(Services2.TempPolicyDates.DateEnd(tmp)))
                {
                    adta01InsOms.In1.DateEndInsurence = Services2.StringFormatter.ToDate(Services2.TempPolicyDates.DateEnd(tmp)).ToString("yyyy-MM-dd");
                }
                else
                {
                    // An empty end date is replaced by today plus 30 days, so the entry always
                    // carries an end date.
                    adta01InsOms.In1.DateEndInsurence = Services2.Clock.Today().AddDays(30).ToString("yyyy-MM-dd");
                }
                // The blank's policy type codes 1, 2 and 3 map to the insurance type letters. Any
                // other code leaves InsuranceType unset.
                switch (Services2.NumberFormatter.ToInt(Services2.PolicyTypeFields.Code(Services2.BlankLinks.PolicyType(Services2.TempPolicyBlank.Blank(tmp)))))
                {
                    case 1:
                        adta01InsOms.In1.InsuranceType = "С";
                        break;
                    case 2:
                        adta01InsOms.In1.InsuranceType = "В";
                        break;
                    case 3:
                        adta01InsOms.In1.InsuranceType = "П";
                        break;
                }
                // Sends either the blank number alone or "series № number". The choice depends on
                // both the emptiness check and SeriesCheck.Test on the series text.
                if (Services2.NullCheck.IsEmpty(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp))) && Services2.SeriesCheck.Test(Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp)))))
                {
                    adta01InsOms.In1.InsuranceSerNum = Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.TempPolicyBlank.Blank(tmp)));
                }
                else
                {
                    adta01InsOms.In1.InsuranceSerNum = String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp))), Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.TempPolicyBlank.Blank(tmp))));
                }
                // Incremented here, so the second entry below gets Id "2".
                numberWELTELIN++;

                adta01.InsuranceList.Add(adta01InsOms);
                // Second IN1 entry, built from the same temporary policy. It repeats plan,
                // company, dates, insurance type and series/number, but has no names, birth date,
                // sex or NI identifier.
                FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE adta01InsDms = new FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE();
                adta01InsDms.In1.Id = numberWELTELIN.ToString();
                adta01InsDms.In1.PlanId.Id = "ОМС";
                adta01InsDms.In1.Employment = null;
                if (Services2.TempPolicyCompany.Company(tmp) != null)
                {
                    adta01InsDms.In1.CodeOfRegion = Services2.DateFormatter.Text(Services2.CompanyFields.RegionCode(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsDms.In1.CompanyId.Id = Services2.DateFormatter.Text(Services2.CompanyFields.Code(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsDms.In1.CompanyId.CompanyIdType = "NII";
                    adta01InsDms.In1.CompanyName.Name = Services2.DateFormatter.Text(Services2.CompanyFields.Name(Services2.TempPolicyCompany.Company(tmp)));
                    adta01InsDms.In1.CompanyName.DescriptionType = "L";
                }
                adta01InsDms.In1.DateBeginInsurence = Services2.StringFormatter.ToDate(Services2.TempPolicyDates.DateBegin(tmp)).ToString("yyyy-MM-dd");
                if (!Services2.NullCheck.IsEmpty(Services2.TempPolicyDates.DateEnd(tmp)))
                {
                    adta01InsDms.In1.DateEndInsurence = Services2.StringFormatter.ToDate(Services2.TempPolicyDates.DateEnd(tmp)).ToString("yyyy-MM-dd");
                }
                else
                {
                    // The same 30-day default as the first entry applies when the end date is
                    // empty.
                    adta01InsDms.In1.DateEndInsurence = Services2.Clock.Today().AddDays(30).ToString("yyyy-MM-dd");
                }
                switch (Services2.NumberFormatter.ToInt(Services2.PolicyTypeFields.Code(Services2.BlankLinks.PolicyType(Services2.TempPolicyBlank.Blank(tmp)))))
                {
                    case 1:
                        adta01InsDms.In1.InsuranceType = "С";
                        break;
                    case 2:
                        adta01InsDms.In1.InsuranceType = "В";
                        break;
                    case 3:
                        adta01InsDms.In1.InsuranceType = "П";
                        break;
                }
                if (Services2.NullCheck.IsEmpty(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp))) && Services2.SeriesCheck.Test(Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp)))))
                {
                    adta01InsDms.In1.InsuranceSerNum = Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.TempPolicyBlank.Blank(tmp)));
                }
                else
                {
                    adta01InsDms.In1.InsuranceSerNum = String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.TempPolicyBlank.Blank(tmp))), Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.TempPolicyBlank.Blank(tmp))));
                }
                // Added after the first entry, so InsuranceList keeps Ids "1" then "2" in order.
                adta01.InsuranceList.Add(adta01InsDms);
            }
            else
            {
                // Without a temporary policy, every field comes from the message's insured policy.
                // Header, Pid, ENP generation and identifiers follow the same steps as the
                // temporary-policy branch.
                IXRARIX.Entities.INSURED_POLICY ip = Services2.InsuredMessagePolicy.Policy(fmA);
                Services2.MessageHeader.Fill(adta01.Msh, adta01);
                adta01.Msh.Identificator = Services2.ObjectText.Of(fmA);
                adta01.Evn.DateRegistrationEvent = Services2.StringFormatter.ToDate(Services2.PolicyDates.RegistrationDate(ip)).ToString("yyyy-MM-dd\\THH:mm:ss\\Zzzz");
                // The reason code again comes from TextPart.Cut with 0 and 3, here on the policy's
                // reason text.
                adta01.Evn.CodeReasonEvent = Services2.TextPart.Cut(Services2.ObjectText.Of(Services2.PolicyReason.Reason(ip)), 0, 3);
                adta01.Zvn = null;
                adta01.Pv2 = null;
                if (Services2.PolicyDocument.Document(ip) != null)
                {
                    adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                    {
                        identificatorType = Services2.ObjectText.Of(Services2.DocumentLinks.DocumentType(Services2.PolicyDocument.Document(ip))),
                        identificator = Services2.TextCheck.IsBlank(Services2.DocumentFields.Series(Services2.PolicyDocument.Document(ip)))
                            ? Services2.DateFormatter.Text(Services2.DocumentFields.Number(Services2.PolicyDocument.Document(ip)))
                            : String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.DocumentFields.Series(Services2.PolicyDocument.Document(ip))), Services2.DateFormatter.Text(Services2.DocumentFields.Number(Services2.PolicyDocument.Document(ip)))),
                        ActualFrom = Services2.StringFormatter.ToDate(Services2.DocumentDates.IssueDate(Services2.PolicyDocument.Document(ip))).ToString("yyyy-MM-dd"),
                        enp = null
                    });

                    if (!Services2.TextCheck.IsBlank(Services2.PolicyPerson.BirthPlace(ip)))
                    {
                        adta01.Pid.PlaceOfBirth = Services2.DateFormatter.Text(Services2.PolicyPerson.BirthPlace(ip));
                    }
                }
                if (!Services2.TextCheck.IsBlank(Services2.InsuredFields.Snils(Services2.PolicyInsured.Insured(ip))) && Services2.TextCompare.Test(Services2.DateFormatter.Text(Services2.InsuredFields.Snils(Services2.PolicyInsured.Insured(ip))), "000-000-000 00"))
                {
                    adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                    {
                        identificatorType = "PEN",
                        identificator = (Services2.DateFormatter.Text(Services2.InsuredFields.Snils(Services2.PolicyInsured.Insured(ip)))).Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }
                if (Services2.PolicyCompany.Company(ip) != null)
                {
                    // As in the other branch, a missing ENP is generated and written before the NI
                    // identifier reads it.
                    if (Services2.NullCheck.IsEmpty(Services2.InsuredFields.Enp(Services2.PolicyInsured.Insured(ip))))
                    {
                        // The sequence key, formats and arguments match the temporary-policy
                        // branch, with the insured taken from ip.
                        string enpNumber = Services2.NumberSequence.Next("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}", new object[] { Services2.DateFormatter.Text(Services2.RegionFields.Code(Services2.CompanyLinks.Region(Services2.CompanySettingsLinks.Company(cmp)))), Services2.InsuredKey.Id(Services2.PolicyInsured.Insured(ip)) });
                        Services2.DateWriter.Write(Services2.InsuredFields.Enp(Services2.PolicyInsured.Insured(ip)), String.Format(
                            "{0}{1}", enpNumber, (object)Services2.ControlDigit.Compute(Services2.FileNameBuilder.Join(enpNumber, "0"))));
                    }
                    // Set only when ip has a company. Otherwise the NI identifier below carries a
                    // null enp.
                    enp = new FOMS_HL7.PersonTemplate.TargetClasses.Enp(Services2.DateFormatter.Text(Services2.CompanyFields.RegionCode(Services2.PolicyCompany.Company(ip))));
                }
                adta01.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators()
                {
                    identificatorType = "NI",
                    identificator = Services2.DateFormatter.Text(Services2.InsuredFields.Enp(Services2.PolicyInsured.Insured(ip))),
                    enp = enp
                });
                // Here Pid and IN1 both take names from ip, so they always match.
                adta01.Pid.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname(Services2.DateFormatter.Text(Services2.PolicyPerson.Surname(ip))), Services2.DateFormatter.Text(Services2.PolicyPerson.Name(ip)), !Services2.TextCheck.IsBlank(Services2.PolicyPerson.Patronymic(ip)) ? Services2.DateFormatter.Text(Services2.PolicyPerson.Patronymic(ip)) : null,
                    "L"));
                adta01.Pid.BirthDay = Services2.StringFormatter.ToDate(Services2.PolicyDates.BirthDate(ip)).ToString("yyyy-MM-dd");
                adta01.Pid.Sex = Services2.NumberFormatter.ToInt(Services2.GenderFields.Code(Services2.PolicyGender.Gender(ip))).ToString();
                if (Services2.PolicyCitizenship.Citizenship(ip) != null)
                {
                    adta01.Pid.Nationality.Nationality = Services2.DateFormatter.Text(Services2.CitizenshipFields.Code(Services2.PolicyCitizenship.Citizenship(ip)));
                }
                // DeadDay and IsDead are written only when the insured has a death date.
                if (!Services2.NullCheck.IsEmpty(Services2.InsuredDates.DeathDate(Services2.PolicyInsured.Insured(ip))))
                {
                    adta01.Pid.DeadDay = Services2.StringFormatter.ToDate(Services2.InsuredDates.DeathDate(Services2.PolicyInsured.Insured(ip))).ToString("yyyy-MM-dd");
                    adta01.Pid.IsDead = "Y";
                }
                adta01.Pv1.InsuredType = "1";
                adta01.Pv1.TerritoryRegistration = null;
                adta01.Pv1.DateRegistration = null;
                FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE adta01InsOms = new FOMS_HL7.PersonTemplate.Messages.ADT_A01_INSURANCE();
                // numberWELTELIN is still 1 here and is never incremented on this path, so the
                // single entry gets Id "1".
                adta01InsOms.In1.Id = numberWELTELIN.ToString();
                adta01InsOms.In1.PlanId.Id = "ОМС";
                adta01InsOms.In1.Employment = null;
                if (Services2.PolicyCompany.Company(ip) != null)
                {
                    adta01InsOms.In1.CodeOfRegion = Services2.DateFormatter.Text(Services2.CompanyFields.RegionCode(Services2.PolicyCompany.Company(ip)));
                    adta01InsOms.In1.CompanyId.Id = Services2.DateFormatter.Text(Services2.CompanyFields.Code(Services2.PolicyCompany.Company(ip)));
                    adta01InsOms.In1.CompanyId.CompanyIdType = "NII";
                    adta01InsOms.In1.CompanyName.Name = Services2.DateFormatter.Text(Services2.CompanyFields.Name(Services2.PolicyCompany.Company(ip)));
                    adta01InsOms.In1.CompanyName.DescriptionType = "L";
                }
                // Begin and end dates come from ip. An empty end date again becomes today plus 30
                // days.
                adta01InsOms.In1.DateBeginInsurence = Services2.StringFormatter.ToDate(Services2.PolicyDates.DateBegin(ip)).ToString("yyyy-MM-dd");
                if (!Services2.NullCheck.IsEmpty(Services2.PolicyDates.DateEnd(ip)))
                {
                    adta01InsOms.In1.DateEndInsurence = Services2.StringFormatter.ToDate(Services2.PolicyDates.DateEnd(ip)).ToString("yyyy-MM-dd");
                }
                else
                {
                    adta01InsOms.In1.DateEndInsurence = Services2.Clock.Today().AddDays(30).ToString("yyyy-MM-dd");
                }
                // The policy type comes from ip's blank, with the same 1, 2, 3 mapping as the
                // other branch.
                switch (Services2.NumberFormatter.ToInt(Services2.PolicyTypeFields.Code(Services2.BlankLinks.PolicyType(Services2.PolicyBlank.Blank(ip)))))
                {
                    case 1:
                        adta01InsOms.In1.InsuranceType = "С";
                        break;
                    case 2:
                        adta01InsOms.In1.InsuranceType = "В";
                        break;
                    case 3:
                        adta01InsOms.In1.InsuranceType = "П";
                        break;
                }
                if (Services2.NullCheck.IsEmpty(Services2.BlankFields.Series(Services2.PolicyBlank.Blank(ip))) && Services2.SeriesCheck.Test(Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.PolicyBlank.Blank(ip)))))
                {
                    adta01InsOms.In1.InsuranceSerNum = Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.PolicyBlank.Blank(ip)));
                }
                else
                {
                    adta01InsOms.In1.InsuranceSerNum = String.Format("{0} № {1}", Services2.DateFormatter.Text(Services2.BlankFields.Series(Services2.PolicyBlank.Blank(ip))), Services2.DateFormatter.Text(Services2.BlankFields.Number(Services2.PolicyBlank.Blank(ip))));
                }
                // This path adds only this one entry to InsuranceList.
                adta01.InsuranceList.Add(adta01InsOms);
            }

            // Returns the message with header, Pid, Pv1 and insurance list filled by whichever
            // branch ran.
            return adta01;
        }
    }
}
