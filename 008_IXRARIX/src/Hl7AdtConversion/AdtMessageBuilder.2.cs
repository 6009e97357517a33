/*
 * Builds an HL7 ADT A01 message from a patient record, filling the MSH, EVN, PID, PV1 and IN1
 * parts in a fixed order. When the record carries a representativeForLPU, person data comes from
 * RepresentativeForLPUBuilder (ins) and InsuredCitizenEnpBuilder (insuredCitizenEnp), and two IN1
 * entries numbered "1" and "2" are added. Otherwise the data comes from account.Insured and one
 * IN1 entry numbered "1" is added. If a person has no ENP, one is generated from a numbered range
 * and written back into that person object, so the input record is changed as a side effect.
 */
using System;
using RaldaVia.Common.Models;
using RaldaVia.Tools;
using RaldaVia.Common;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.TargetClasses;
using RaldaVia.Entities;
using RaldaVia.Crypto;
using RaldaVia.SDProcessing;
using IXRARIX.Common.Enums;
using IXRARIX.Common.Classes.Caches;
using IXRARIX.Common.Helpers;
using IXRARIX.Server;
using IXRARIX.Entities.PMD;
using IXRARIX.Entities;

namespace Hl7AdtConversion
{
    internal sealed partial class AdtMessageBuilder : MessageBuilderBase
    {
        /// <summary>
        /// Returns a new ADT_A01 on each call. Nullable dates read with .Value (DateUpdate,
        /// DateBirth, DateBeginInsurance and the document's DateUpdate) throw
        /// InvalidOperationException when unset, so the record must carry them.
        /// </summary>
        private ADT_A01 BuildAdtMessage(PatientSource.PatientRecord account)
        {
            // The first cached territory entry supplies the OKATO code used for ENP generation. An
            // empty cache makes the [0] index throw even when no ENP is generated.
            InsuranceSource.TerritoryInformation territoryInformation =
                ((RecordCacheBase<string, InsuranceSource.TerritoryInformation>)RefBookCache.EmptyCast).GetAll()[0];
            // Counter for the IN1 Id fields. It starts at 1 and is raised only between the two IN1
            // entries of the representative branch.
            int insuranceIdentificator = 1;
            ADT_A01 msgA01 = new ADT_A01();
            INS ins;
            InsuredCitizenEnp insuredCitizenEnp;
            ADT_A01_INSURANCE in1;
            ADT_A01_INSURANCE in1Empl;

            // The two branches fill the same segments but read from different sources; only this
            // branch sets IN1 person fields and adds a second IN1.
            if (account.representativeForLPU != null)
            {
                ins = RepresentativeForLPUBuilder.Build(account.representativeForLPU);
                insuredCitizenEnp = InsuredCitizenEnpBuilder.Build(account.representativeForLPU);

                // FillMsh fills the header from the message itself. The identificator is then
                // replaced with the record's ToString() text.
                FillMsh(msgA01.Msh, msgA01);
                msgA01.Msh.Identificator = account.ToString();

                // The format writes a literal T and a literal Z and then the zzz offset, so the
                // time ends like "Z+03:00".
                msgA01.Evn.DateRegistrationEvent =
                    ins.DateUpdate.Value.ToString("yyyy-MM-dd\\THH:mm:ss\\Zzzz");
                // Only the first three characters of the change event's text are sent. A text
                // shorter than three characters makes Substring throw ArgumentOutOfRangeException.
                msgA01.Evn.CodeReasonEvent =
                    ins.ChangeEvent.ToString().Substring(0, 3);

                // Both parts are cleared to null for this message type.
                msgA01.Zvn = null;
                msgA01.Pv2 = null;

                if (ins.DocumentType != null)
                {
                    // With an empty series the number stands alone; otherwise they are joined,
                    // e.g. series "12 34" and number "567890" give "12 34 № 567890". The document
                    // type ID's text is the identifier type.
                    msgA01.Pid.IdentificatorsList.Add(new Identificators
                    {
                        identificatorType =
                            ins.DocumentType.InsuredCitizenDocumentTypeID.ToString(),
                        identificator = string.IsNullOrEmpty(ins.DocumentType.DocumentSeries)
                            ? ins.DocumentType.DocumentNumber
                            : string.Format("{0} № {1}", ins.DocumentType.DocumentSeries, ins.DocumentType.DocumentNumber),
                        ActualFrom = ins.DocumentType.DateUpdate.Value.ToString("yyyy-MM-dd"),
                        enp = null
                    });

                    // Place of birth is read only when a document type exists; without one it is
                    // never set.
                    if (!string.IsNullOrEmpty(ins.PlaceOfBirth))
                    {
                        msgA01.Pid.PlaceOfBirth = ins.PlaceOfBirth;
                    }
                }

                // Skips an empty SNILS and the all-zero form. Hyphens and spaces are stripped, so
                // "123-456-789 01" becomes "12345678901".
                if (!string.IsNullOrEmpty(ins.Person.SNILS) && ins.Person.SNILS.ToString() != "000-000-000 00")
                {
                    msgA01.Pid.IdentificatorsList.Add(new Identificators
                    {
                        identificatorType = "PEN",
                        identificator = ins.Person.SNILS.ToString().Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }

                Enp enp = null;

                // The NI identifier is always added below, but its Enp region object is set only
                // when InsuredCitizenENP exists; otherwise enp stays null.
                if (ins.InsuredCitizenENP != null)
                {
                    if (string.IsNullOrEmpty(ins.Person.ENP))
                    {
                        // The next number from the "IES.INSURED" range is formatted with the OKATO
                        // code and the person's EnpBirthPart.
                        string temp = NumberedUniqueRanges.GetNextNumber("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}",
                            new object[]
                            {
                                territoryInformation.Region.Okato.Code.ToString(),
                                ins.Person.EnpBirthPart
                            });

                        // The suffix from EvensAndOddsSumm and EndingOfHash is appended to temp.
                        // Storing the result in Person.ENP means a second build of the same
                        // in-memory record reuses this number and does not take another one from
                        // the range.
                        ins.Person.ENP = string.Format("{0}{1}", temp, temp.EvensAndOddsSumm("0").EndingOfHash());
                    }

                    enp = new Enp(ins.InsuredCitizenENP.Region);
                }

                // Added even when ENP is still empty (no InsuredCitizenENP and no stored ENP), in
                // which case the identificator is null or empty.
                msgA01.Pid.IdentificatorsList.Add(new Identificators
                {
                    identificatorType = "NI",
                    identificator = ins.Person.ENP,
                    enp = enp
                });

                // An empty patronymic is passed as null. "L" is the name type code.
                msgA01.Pid.FioList.Add(new Fio(new Surname(ins.Surname), 
                                               ins.Name, 
                                               !string.IsNullOrEmpty(ins.Patronymic) ? ins.Patronymic : null, 
                                               "L"));

                msgA01.Pid.BirthDay = ins.DateBirth.Value.ToString("yyyy-MM-dd");
                // Sex is the numeric value of the Gender enum, not its name.
                msgA01.Pid.Sex = ((int)ins.Gender).ToString();

                if (ins.Nationality != null)
                {
                    msgA01.Pid.Nationality.Nationality = ins.Nationality.KladrName;
                }

                // Death data in PID comes from Person.DateDeath, while the IN1 end dates below
                // read ins.DateDeath, a separate property.
                if (ins.Person.DateDeath.HasValue)
                {
                    msgA01.Pid.DeadDay =
                        ins.Person.DateDeath.Value.ToString("yyyy-MM-dd");
                    msgA01.Pid.IsDead = "Y";
                }

                // Fixed insured type "1"; registration territory and date are cleared.
                msgA01.Pv1.InsuredType = "1";
                msgA01.Pv1.TerritoryRegistration = null;
                msgA01.Pv1.DateRegistration = null;

                // First IN1 entry. The plan is always "ОМС", and employment is cleared.
                in1 = new ADT_A01_INSURANCE();

                in1.In1.Id = insuranceIdentificator.ToString();

                in1.In1.PlanId.Id = "ОМС";
                in1.In1.Employment = null;

                // Region and company fields are filled only when InsuredCitizenENP exists;
                // otherwise they keep whatever the new object holds.
                if (ins.InsuredCitizenENP != null)
                {
                    in1.In1.CodeOfRegion = ins.InsuredCitizenENP.Region;
                    in1.In1.CompanyId.Id = ins.InsuredCitizenENP.InsuranceIIN;
                    in1.In1.CompanyId.CompanyIdType = "NII";
                    in1.In1.CompanyName.Name = ins.InsuredCitizenENP.CompanyName;
                    in1.In1.CompanyName.DescriptionType = "L";
                }

                // The IN1 person fields come from insuredCitizenEnp, not from ins, so name, birth
                // date, sex and ENP here can differ from PID. Its DateBirth must also be set.
                in1.In1.FioList.Add(new Fio
                {
                    Surname = new Surname(insuredCitizenEnp.Surname),
                    Name = insuredCitizenEnp.Name,
                    Otchestvo = !string.IsNullOrEmpty(insuredCitizenEnp.Patronymic)
                                    ? insuredCitizenEnp.Patronymic : null,
                    TypeCodeFio = "L"
                });

                in1.In1.BirthDay =
                    insuredCitizenEnp.DateBirth.Value.ToString("yyyy-MM-dd");

                in1.In1.Sex =
                    ((int)insuredCitizenEnp.Gender).ToString();

                // This ENP is read as it is; unlike the PID value, none is generated for
                // insuredCitizenEnp.Person here.
                in1.In1.IdentificatorsList.Add(new Identificators
                {
                    identificatorType = "NI",
                    identificator = insuredCitizenEnp.Person.ENP
                });


                // The end date is the death date if present; otherwise it is today plus 30 days,
                // so the value changes with the day the message is built.
                in1.In1.DateBeginInsurence =
                    ins.DateBeginInsurance.Value.ToString("yyyy-MM-dd");
                if (ins.DateDeath.HasValue)
                {
                    in1.In1.DateEndInsurence =
                        ins.DateDeath.Value.ToString("yyyy-MM-dd");
                }
                else
                    in1.In1.DateEndInsurence =
                        DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");

                // The policy form maps to a one-letter code. Any other enum value leaves
                // InsuranceType untouched.
                switch (ins.Policy.PolicyType.InsuranceType)
                {
                    case InsuranceTypesEnum.UnityFormPolicy: in1.In1.InsuranceType = "С"; break;
                    case InsuranceTypesEnum.ChetgahsFormPolicy: in1.In1.InsuranceType = "В"; break;
                    case InsuranceTypesEnum.ElectronPolicy: in1.In1.InsuranceType = "П"; break;
                }

                // Same series/number rule as the document identifier, e.g. series "AB" and number
                // "123" give "AB № 123".
                if (string.IsNullOrEmpty(ins.Policy.Series))
                {
                    in1.In1.InsuranceSerNum = ins.Policy.Number;
                }
                else
                {
                    in1.In1.InsuranceSerNum = string.Format("{0} № {1}", ins.Policy.Series,
                                                 ins.Policy.Number);
                }

                // Raised before the first entry is added, so the second entry gets Id "2".
                insuranceIdentificator++;
                msgA01.InsuranceList.Add(in1);

                // Second IN1 entry: it repeats the first entry's plan, company, dates, type and
                // policy number but gets no name, birth date, sex or NI identifier.
                in1Empl = new ADT_A01_INSURANCE();

                in1Empl.In1.Id = insuranceIdentificator.ToString();

                in1Empl.In1.PlanId.Id = "ОМС";
                in1Empl.In1.Employment = null;

                // Same condition and values as the first entry's company block.
                if (ins.InsuredCitizenENP != null)
                {
                    in1Empl.In1.CodeOfRegion = ins.InsuredCitizenENP.Region;
                    in1Empl.In1.CompanyId.Id = ins.InsuredCitizenENP.InsuranceIIN;
                    in1Empl.In1.CompanyId.CompanyIdType = "NII";
                    in1Empl.In1.CompanyName.Name = ins.InsuredCitizenENP.CompanyName;
                    in1Empl.In1.CompanyName.DescriptionType = "L";
                }

                // Dates follow the same rule as the first entry: death date or today plus 30 days.
                in1Empl.In1.DateBeginInsurence =
                    ins.DateBeginInsurance.Value.ToString("yyyy-MM-dd");

                if (ins.DateDeath.HasValue)
                {
                    in1Empl.In1.DateEndInsurence =
                        ins.DateDeath.Value.ToString("yyyy-MM-dd");
                }
                else
                    in1Empl.In1.DateEndInsurence =
                        DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");

                switch (ins.Policy.PolicyType.InsuranceType)
                {
                    case InsuranceTypesEnum.UnityFormPolicy: in1Empl.In1.InsuranceType = "С"; break;
                    case InsuranceTypesEnum.ChetgahsFormPolicy: in1Empl.In1.InsuranceType = "В"; break;
                    case InsuranceTypesEnum.ElectronPolicy: in1Empl.In1.InsuranceType = "П"; break;
                }

                if (string.IsNullOrEmpty(ins.Policy.Series))
                {
                    in1Empl.In1.InsuranceSerNum = ins.Policy.Number;
                }
                else
                {
                    in1Empl.In1.InsuranceSerNum = string.Format("{0} № {1}", ins.Policy.Series,
                                                 ins.Policy.Number);
                }

                // Both entries share one policy number and type; only their Id and the person
                // fields differ.
                msgA01.InsuranceList.Add(in1Empl);
            }
            else
            {
                // Without a representative, every segment reads from the record's Insured object,
                // and its Enp property plays the role that InsuredCitizenENP plays above.
                InsuredCitizenEnp insured = account.Insured;

                // Header, event and PID steps below follow the same rules as in the representative
                // branch.
                FillMsh(msgA01.Msh, msgA01);
                msgA01.Msh.Identificator = account.ToString();

                msgA01.Evn.DateRegistrationEvent =
                    insured.DateUpdate.Value.ToString("yyyy-MM-dd\\THH:mm:ss\\Zzzz");
                msgA01.Evn.CodeReasonEvent =
                    insured.ChangeEvent.ToString().Substring(0, 3);

                msgA01.Zvn = null;
                msgA01.Pv2 = null;

                if (insured.DocumentType != null)
                {
                    msgA01.Pid.IdentificatorsList.Add(new Identificators
                    {
                        identificatorType =
                            insured.DocumentType.InsuredCitizenDocumentTypeID.ToString(),
                        identificator = string.IsNullOrEmpty(insured.DocumentType.DocumentSeries)
                            ? insured.DocumentType.DocumentNumber
                            : string.Format("{0} № {1}", insured.DocumentType.DocumentSeries, insured.DocumentType.DocumentNumber),
                        ActualFrom = insured.DocumentType.DateUpdate.Value.ToString("yyyy-MM-dd"),
                        enp = null
                    });

                    if (!string.IsNullOrEmpty(insured.PlaceOfBirth))
                    {
                        msgA01.Pid.PlaceOfBirth = insured.PlaceOfBirth;
                    }
                }

                if (!string.IsNullOrEmpty(insured.Person.SNILS) && insured.Person.SNILS.ToString() != "000-000-000 00")
                {
                    msgA01.Pid.IdentificatorsList.Add(new Identificators
                    {
                        identificatorType = "PEN",
                        identificator = insured.Person.SNILS.ToString().Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }

                // The generated ENP is stored in insured.Person, so account.Insured is changed in
                // place.
                Enp enp = null;

                if (insured.Enp != null)
                {
                    if (string.IsNullOrEmpty(insured.Person.ENP))
                    {
                        string temp = NumberedUniqueRanges.GetNextNumber("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}",
                            new object[]
                            {
                                territoryInformation.Region.Okato.Code.ToString(),
                                insured.Person.EnpBirthPart
                            });

                        // Same number and suffix scheme as the representative branch, sharing the
                        // "IES.INSURED" range.
                        insured.Person.ENP = string.Format("{0}{1}", temp, temp.EvensAndOddsSumm("0").EndingOfHash());
                    }

                    enp = new Enp(insured.Enp.Region);
                }

                // This NI identifier has a null enp object whenever insured.Enp is null.
                msgA01.Pid.IdentificatorsList.Add(new Identificators
                {
                    identificatorType = "NI",
                    identificator = insured.Person.ENP,
                    enp = enp
                });

                msgA01.Pid.FioList.Add(new Fio(new Surname(insured.Surname),
                                               insured.Name,
                                               !string.IsNullOrEmpty(insured.Patronymic) ? insured.Patronymic : null,
                                               "L"));

                msgA01.Pid.BirthDay = insured.DateBirth.Value.ToString("yyyy-MM-dd");
                msgA01.Pid.Sex = ((int)insured.Gender).ToString();

                if (insured.Nationality != null)
                {
                    msgA01.Pid.Nationality.Nationality = insured.Nationality.KladrName;
                }

                // PID death data again reads Person.DateDeath, while the IN1 end date reads
                // insured.DateDeath.
                if (insured.Person.DateDeath.HasValue)
                {
                    msgA01.Pid.DeadDay =
                        insured.Person.DateDeath.Value.ToString("yyyy-MM-dd");
                    msgA01.Pid.IsDead = "Y";
                }

                msgA01.Pv1.InsuredType = "1";
                msgA01.Pv1.TerritoryRegistration = null;
                msgA01.Pv1.DateRegistration = null;

                // This branch builds one IN1 entry with Id "1". It sets no person fields or NI
                // identifier, unlike the first entry of the representative branch.
                in1 = new ADT_A01_INSURANCE();

                in1.In1.Id = insuranceIdentificator.ToString();

                in1.In1.PlanId.Id = "ОМС";
                in1.In1.Employment = null;

                // Company and region fields are skipped when insured.Enp is null.
                if (insured.Enp != null)
                {
                    in1.In1.CodeOfRegion = insured.Enp.Region;
                    in1.In1.CompanyId.Id = insured.Enp.InsuranceIIN;
                    in1.In1.CompanyId.CompanyIdType = "NII";
                    in1.In1.CompanyName.Name = insured.Enp.CompanyName;
                    in1.In1.CompanyName.DescriptionType = "L";
                }

                in1.In1.DateBeginInsurence =
                    insured.DateBeginInsurance.Value.ToString("yyyy-MM-dd");
                // Without a death date, the end date is today plus 30 days.
                if (insured.DateDeath.HasValue)
                {
                    in1.In1.DateEndInsurence =
                        insured.DateDeath.Value.ToString("yyyy-MM-dd");
                }
                else
                    in1.In1.DateEndInsurence =
                        DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");

                // Same three-way mapping of policy form codes; any other value leaves the type
                // unset.
                switch (insured.Policy.PolicyType.InsuranceType)
                {
                    case InsuranceTypesEnum.UnityFormPolicy: in1.In1.InsuranceType = "С"; break;
                    case InsuranceTypesEnum.ChetgahsFormPolicy: in1.In1.InsuranceType = "В"; break;
                    case InsuranceTypesEnum.ElectronPolicy: in1.In1.InsuranceType = "П"; break;
                }

                // An empty series gives the bare number; otherwise "series № number".
                if (string.IsNullOrEmpty(insured.Policy.Series))
                {
                    in1.In1.InsuranceSerNum = insured.Policy.Number;
                }
                else
                {
                    in1.In1.InsuranceSerNum = string.Format("{0} № {1}", insured.Policy.Series,
                                                 insured.Policy.Number);
                }

                // insuranceIdentificator is not raised here because no second entry follows.
                msgA01.InsuranceList.Add(in1);
            }

            // The message holds one IN1 entry in the plain branch and two in the representative
            // branch.
            return msgA01;
        }
    }
}
