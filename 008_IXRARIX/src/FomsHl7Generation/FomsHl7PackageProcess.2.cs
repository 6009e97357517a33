/*
 * Builds HL7 query messages of the QBP_ZP1, QBP_ZP2, QBP_ZP4 and QBP_ZP6 kinds from the current
 * request and the company settings. Each builder creates its result, passes its header and the
 * whole message to CreateQbpQuery, and only then sets the header identifier and the query fields.
 * The person query is filled from whichever request records are present, and an integer bit flag
 * narrows which identifiers and policy fields it adds, with zero letting every part through.
 * MapFlagsToCodes turns such a flag into a list of numeric codes, one per set bit.
 */
namespace FomsHl7Generation
{
    using GEst.Expression;
    using IXRARIX.Entities;
    using System;
    using System.Collections.Generic;
    using RaldaVia;

    /// <summary>
    /// Reads the current request through the inherited Request accessor; none of the builders below
    /// keep state between calls, so each call returns a fresh message object.
    /// </summary>
    internal sealed class FomsHl7PackageProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Walks bits 1 through 16384 from the lowest to the highest and appends one fixed code per
        /// set bit, so the list order follows bit order and not code order. For example, flag 5
        /// (bits 1 and 4) gives [30, 14], flag 0 gives an empty list, and bits above 16384 are
        /// ignored.
        /// </summary>
        private List<int> MapFlagsToCodes(int flag)
        {
            List<int> list = new List<int>();

            if ((flag & 1) == 1)
            {
                list.Add(30);
            }

            if ((flag & 2) == 2)
            {
                list.Add(22);
            }

            if ((flag & 4) == 4)
            {
                list.Add(14);
            }

            if ((flag & 8) == 8)
            {
                list.Add(26);
            }

            if ((flag & 16) == 16)
            {
                list.Add(28);
            }

            if ((flag & 32) == 32)
            {
                list.Add(6);
            }

            if ((flag & 64) == 64)
            {
                list.Add(20);
            }

            if ((flag & 128) == 128)
            {
                list.Add(18);
            }

            if ((flag & 256) == 256)
            {
                list.Add(24);
            }

            if ((flag & 512) == 512)
            {
                list.Add(12);
            }

            if ((flag & 1024) == 1024)
            {
                list.Add(10);
            }

            if ((flag & 2048) == 2048)
            {
                list.Add(2);
            }

            if ((flag & 4096) == 4096)
            {
                list.Add(4);
            }

            if ((flag & 8192) == 8192)
            {
                list.Add(16);
            }

            if ((flag & 16384) == 16384)
            {
                list.Add(8);
            }

            return list;
        }

        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP1 BuildPersonQuery(FOMS_MESSAGE_TYPE_ZP messageType, int flag)
        {
            #region соглашения

            // Takes the first company settings entry, so at least one entry must exist or the
            // indexer fails. It is read before any branch, even when no branch later uses its
            // region code.
            COMPANY_SETTINGS p101 = CompanySettingsHolder.CurrentHolder.CompanySettings()[0];

            #endregion

            FOMS_HL7.PersonTemplate.Requests.QBP_ZP1 _result_ = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP1();

            // The identifier, message name and every query field are set after this call, so they
            // hold the final values whatever the call puts there.
            CreateQbpQuery(_result_.Msh, _result_);

            // The identifier joins the looked-up message type and the raw flag with an underscore,
            // so flag 10 ends in "_10" and flag 0 ends in "_0".
            _result_.Msh.Identificator = $"{FOMS_MESSAGE_TYPE_ZP_Lookups.R025(messageType)}_{flag}";
            _result_.Qpd.MessageName.Name = "СП";
            #region ZP1 - По идентификаторам документов

            // The sections below are not exclusive: more than one can run for the same call. Each
            // appends to IdentificatorsList and FioList, while a later section overwrites the
            // single fields such as PlaceOfBirth, BirthDay and Sex.
            if (messageType.In(FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy) && Request.TempInsuredPolicy() != null)
            {
                TEMP_INSURED_POLICY obj = Request.TempInsuredPolicy();
                _result_.Qpd.PlaceOfBirth = $"{obj.PlaceOfBirth()}";
                // With an empty series only the number is sent; otherwise series and number are
                // joined by " № ", so series "12" and number "345678" give "12 № 345678".
                _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                {
                    identificatorType = FOMS_INSURANCE_DOC_ZP_Lookups.R025(obj.InsuranceDocType()),
                    identificator = $"{obj.InsuranceDocSerNum()}" == "" ? $"{obj.InsuranceDocNum()}" : $"{obj.InsuranceDocSerNum()} № {obj.InsuranceDocNum()}"
                });

                // The literal "000-000-000 00" is skipped like an empty value. Dashes and spaces
                // are stripped before sending, so "123-456-789 01" becomes "12345678901".
                if (C.Empty($"{obj.Snils()}") == false && $"{obj.Snils()}" != "000-000-000 00")
                {
                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                    {
                        identificatorType = "PEN",
                        identificator = $"{obj.Snils()}".Replace("-", "").Replace(" ", "")
                    });
                }

                // An empty patronymic is passed as null here, unlike the sections further down,
                // which pass string.Empty.
                _result_.Qpd.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname($"{obj.LastName()}"), $"{obj.FirstName()}", $"{obj.PatronymicName()}" == "" ? null : $"{obj.PatronymicName()}", "L"));
                // Birthday is read through Value without a check, so this section expects the
                // birthday to be set.
                _result_.Qpd.BirthDay = obj.Birthday().Value.ToString("yyyy-MM-dd");
                _result_.Qpd.Sex = Convert.ToString((int)obj.Sex());
            }

            // Unlike the section above, this one has no message type check and runs for any
            // message type whenever the newborn record carries a temporary policy.
            if (Request.OmsNewbornInfo() != null && Request.OmsNewbornInfo().TempInsuredPolicy() != null)
            {
                TEMP_INSURED_POLICY obj = Request.OmsNewbornInfo().TempInsuredPolicy();
                _result_.Qpd.PlaceOfBirth = $"{obj.PlaceOfBirth()}";
                _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                {
                    identificatorType = FOMS_INSURANCE_DOC_ZP_Lookups.R025(obj.InsuranceDocType()),
                    identificator = $"{obj.InsuranceDocSerNum()}" == "" ? $"{obj.InsuranceDocNum()}" : $"{obj.InsuranceDocSerNum()} № {obj.InsuranceDocNum()}"
                });

                if (C.Empty($"{obj.Snils()}") == false && $"{obj.Snils()}" != "000-000-000 00")
                {
                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                    {
                        identificatorType = "PEN",
                        identificator = $"{obj.Snils()}".Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }

                _result_.Qpd.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname($"{obj.LastName()}"), $"{obj.FirstName()}", $"{obj.PatronymicName()}" == "" ? null : $"{obj.PatronymicName()}", "L"));
                _result_.Qpd.BirthDay = obj.Birthday().Value.ToString("yyyy-MM-dd");
                _result_.Qpd.Sex = Convert.ToString((int)obj.Sex());

                // The switch adds policy data only for insurance types 1 to 4; any other value
                // adds nothing.
                if (obj.InsuranceType() != null && obj.InsuranceType().InsuranceType() != null)
                {
                    switch ((int)obj.InsuranceType().InsuranceType())
                    {
                        case 1:
                            #region Тип - полис ОМС старого образца

                            // A zero flag includes this part; otherwise bit 8 must be set. Type 1
                            // sends series and number, type 2 below sends only the number.
                            if (flag == 0 || (flag & 8) == 8)
                            {
                                _result_.Qpd.InsuranceType = "С";
                                _result_.Qpd.InsuranceSerNum = $"{obj.InsuranceDocSerNum()}" == "" ? $"{obj.Npolis()}" : $"{obj.InsuranceDocSerNum()} № {obj.Npolis()}";
                                _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                            }

                            #endregion
                            break;
                        case 2:
                            #region Тип - полис ОМС единого образца

                            if (flag == 0 || (flag & 8) == 8)
                            {
                                _result_.Qpd.InsuranceType = "В";
                                _result_.Qpd.InsuranceSerNum = $"{obj.Npolis()}";
                                _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                            }

                            #endregion
                            break;
                        case 3:
                        case 4:
                            #region Тип - временное свидетельство и удостоверение УВКЭ

                            // Types 3 and 4 are gated by bit 2 rather than bit 8, and they add an
                            // "NI" identifier instead of setting the policy fields.
                            if (flag == 0 || (flag & 2) == 2)
                            {
                                _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                                {
                                    identificatorType = "NI",
                                    identificator = $"{obj.Npolis()}",
                                    enp = null
                                });
                            }

                            #endregion
                            break;
                    }
                }
            }

            if (messageType.In(FOMS_MESSAGE_TYPE_ZP.sipSchetZap) && Request.SchetZap() != null)
            {
                SCHET_ZAP obj = Request.SchetZap();

                // The insurance document identifier is added only when the policy number is not
                // empty, and it needs a zero flag or bit 16.
                if (obj.SubjectInsurance() != null && $"{obj.SubjectInsurance().Npolis()}" != "")
                {
                    if (flag == 0 || (flag & 16) == 16)
                    {
                        _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                        {
                            enp = null,
                            identificatorType = FOMS_INSURANCE_DOC_ZP_Lookups.R025(obj.SubjectInsurance().InsuranceDocType()),
                            identificator = $"{obj.SubjectInsurance().InsuranceDocSerNum()}" == "" ? $"{obj.SubjectInsurance().Npolis()}" : $"{obj.SubjectInsurance().InsuranceDocSerNum()} № {obj.SubjectInsurance().Npolis()}"
                        });
                    }
                }

                if ($"{obj.SubjectPerson().PlaceOfBirth()}" != "")
                {
                    _result_.Qpd.PlaceOfBirth = $"{obj.SubjectPerson().PlaceOfBirth()}";
                }

                // The SNILS of the subject person is gated by bit 4, the only place where that bit
                // is checked.
                if ($"{obj.SubjectPerson().Snils()}" != "" && $"{obj.SubjectPerson().Snils()}" != "000-000-000 00")
                {
                    if (flag == 0 || (flag & 4) == 4)
                    {
                        _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                        {
                            identificatorType = "PEN",
                            identificator = $"{obj.SubjectPerson().Snils()}".Replace("-", "").Replace(" ", ""),
                            enp = null
                        });
                    }
                }

                // When the policy number is empty, the Enp value is tried instead: first as
                // OMS_SCHET_ZAP, then as MTR_SCHET_ZAP, and the first non-empty one becomes an
                // "NI" identifier under bit 2. This fallback is reached only when SubjectInsurance
                // and its Type are both present.
                if (obj.SubjectInsurance() != null && obj.SubjectInsurance().Type() != null)
                {
                    if ($"{obj.SubjectInsurance().Npolis()}" != "")
                    {
                        // The cast to int? lets a null insurance type match no case, so nothing is
                        // added for it.
                        switch ((int?)obj.SubjectInsurance().Type().InsuranceType())
                        {
                            case 1:
                                #region Тип - полис ОМС старого образца

                                if (flag == 0 || (flag & 8) == 8)
                                {
                                    _result_.Qpd.InsuranceType = "С";
                                    _result_.Qpd.InsuranceSerNum = $"{obj.SubjectInsurance().InsuranceDocSerNum()}" == "" ? $"{obj.SubjectInsurance().Npolis()}" : $"{obj.SubjectInsurance().InsuranceDocSerNum()} № {obj.SubjectInsurance().Npolis()}";
                                    _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                                }

                                #endregion
                                break;
                            case 2:
                                #region Тип - полис ОМС единого образца

                                if (flag == 0 || (flag & 8) == 8)
                                {
                                    _result_.Qpd.InsuranceType = "В";
                                    _result_.Qpd.InsuranceSerNum = $"{obj.SubjectInsurance().Npolis()}";
                                    _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                                }

                                #endregion
                                break;
                            case 3:
                            case 4:
                                #region Тип - временное свидетельство и удостоверение УВКЭ

                                if (flag == 0 || (flag & 2) == 2)
                                {
                                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                                    {
                                        identificatorType = "NI",
                                        identificator = $"{obj.SubjectInsurance().Npolis()}",
                                        enp = null
                                    });
                                }

                                #endregion
                                break;
                        }
                    }
                    else
                    {
                        OMS_SCHET_ZAP omsZap = obj as OMS_SCHET_ZAP;

                        if (omsZap != null && $"{omsZap.Enp()}" != "")
                        {
                            if (flag == 0 || (flag & 2) == 2)
                            {
                                _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                                {
                                    identificatorType = "NI",
                                    identificator = $"{omsZap.Enp()}",
                                    enp = null
                                });
                            }
                        }
                        else
                        {
                            MTR_SCHET_ZAP mtrZap = obj as MTR_SCHET_ZAP;

                            if (mtrZap != null && $"{mtrZap.Enp()}" != "")
                            {
                                if (flag == 0 || (flag & 2) == 2)
                                {
                                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                                    {
                                        identificatorType = "NI",
                                        identificator = $"{mtrZap.Enp()}",
                                        enp = null
                                    });
                                }
                            }
                        }
                    }
                }

                // Structured data replaces the person's own name when both surname and first name
                // are empty or match "НЕТ", or when Vpolis is not "0". In either case, C.Empty
                // must return false for at least one of the structured last name, first name or
                // Dr; otherwise the person's own fields are used.
                if ((($"{obj.SubjectPerson().LastName()}" == "" || $"{obj.SubjectPerson().LastName()}".ToUpper().In("НЕТ") || $"{obj.SubjectPerson().LastName()}" == "") && ($"{obj.SubjectPerson().FirstName()}" == "" || $"{obj.SubjectPerson().FirstName()}".ToUpper().In("НЕТ") || $"{obj.SubjectPerson().FirstName()}" == "") || $"{obj.Vpolis()}" != "0")
                    && (C.Empty($"{obj.StructuredData().LastName()}") == false || C.Empty($"{obj.StructuredData().FirstName()}") == false || C.Empty($"{obj.StructuredData().Dr()}") == false))
                {
                    _result_.Qpd.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname($"{obj.StructuredData().LastName()}"), C.Empty($"{obj.StructuredData().FirstName()}") == false ? $"{obj.StructuredData().FirstName()}" : string.Empty, C.Empty($"{obj.StructuredData().Otchestvo()}") == false ? $"{obj.StructuredData().Otchestvo()}" : string.Empty, "L"));
                    // An empty Dr leaves BirthDay null instead of reading Value, and Sex is set
                    // only when a gender is present.
                    _result_.Qpd.BirthDay = C.Empty($"{obj.StructuredData().Dr()}") == true ? null : obj.StructuredData().Dr().Value.ToString("yyyy-MM-dd");

                    if (obj.StructuredData().Gender() != null)
                    {
                        _result_.Qpd.Sex = Convert.ToString((int)obj.StructuredData().Gender());
                    }
                }
                else
                {
                    _result_.Qpd.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname($"{obj.SubjectPerson().LastName()}"), C.Empty($"{obj.SubjectPerson().FirstName()}") == false ? $"{obj.SubjectPerson().FirstName()}" : string.Empty, C.Empty($"{obj.SubjectPerson().PatronymicName()}") == false ? $"{obj.SubjectPerson().PatronymicName()}" : string.Empty, "L"));
                    _result_.Qpd.BirthDay = C.Empty($"{obj.SubjectPerson().Birthday()}") == true ? null : obj.SubjectPerson().Birthday().Value.ToString("yyyy-MM-dd");

                    if (obj.SubjectPerson().Sex() != null)
                    {
                        _result_.Qpd.Sex = Convert.ToString((int)obj.SubjectPerson().Sex());
                    }
                }

                // With more than one case, the cases are sorted by DATE_2 using one direction
                // flag, and the first case after sorting supplies the request date. The date sent
                // is that case's DateSystem, not the DATE_2 sort key; with a single case no sort
                // is done.
                if (obj.AnalyzedSEs().Count() > 0)
                {
                    if (obj.AnalyzedSEs().Count() > 1)
                    {
                        CompositeFilter compositeFilter = new CompositeFilter();
                        PathExtensions.Add(compositeFilter, new GEst.Expression.Path(SCHET_SLUCH.siaDATE_2));
                        obj.AnalyzedSEs().Sort(compositeFilter, new List<bool>
                        {
                            true
                        });
                    }

                    _result_.Qpd.DateRequest = ((SCHET_SLUCH)obj.AnalyzedSEs().ElementAt(0)).DateSystem().Value.ToString("yyyy-MM-dd");
                }
            }

            if (messageType.In(FOMS_MESSAGE_TYPE_ZP.sipFomsIdentification) && Request.FomsIdentification() != null)
            {
                FOMS_IDENTIFICATION obj = Request.FomsIdentification();

                if ($"{obj.Npolis()}" != "")
                {
                    // Without a SubjectInsurance the identifier type falls back to the literal
                    // "18".
                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                    {
                        enp = null,
                        identificatorType = obj.SubjectInsurance() != null ? FOMS_INSURANCE_DOC_ZP_Lookups.R025(obj.SubjectInsurance().InsuranceDocType()) : "18",
                        identificator = $"{obj.InsuranceDocSerNum()}" == "" ? $"{obj.Npolis()}" : $"{obj.InsuranceDocSerNum()} № {obj.Npolis()}"
                    });
                }

                if (C.Empty($"{obj.Snils()}") == false && $"{obj.Snils()}" != "000-000-000 00")
                {
                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                    {
                        identificatorType = "PEN",
                        identificator = $"{obj.Snils()}".Replace("-", "").Replace(" ", ""),
                        enp = null
                    });
                }

                // A 16-character EnpOrSsPolis goes out as an "NI" identifier. Any other non-empty
                // value fills the policy fields instead: type "В" when the serial is empty, or
                // type "С" with "serial № number" when it is present. For example, "1234567" with
                // no serial gives type "В" and number "1234567".
                if ($"{obj.EnpOrSsPolis()}" != "" && $"{obj.EnpOrSsPolis()}".Length == 16)
                {
                    _result_.Qpd.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                    {
                        identificatorType = "NI",
                        identificator = $"{obj.EnpOrSsPolis()}",
                        enp = null
                    });
                }
                else if ($"{obj.OmsPolisNonDecompSerial()}" == "" && $"{obj.EnpOrSsPolis()}" != "" && $"{obj.EnpOrSsPolis()}".Length != 16)
                {
                    _result_.Qpd.InsuranceType = "В";
                    _result_.Qpd.InsuranceSerNum = $"{obj.EnpOrSsPolis()}";
                    _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                }
                else if ($"{obj.OmsPolisNonDecompSerial()}" != "" && $"{obj.EnpOrSsPolis()}" != "" && $"{obj.EnpOrSsPolis()}".Length != 16)
                {
                    _result_.Qpd.InsuranceType = "С";
                    _result_.Qpd.InsuranceSerNum = $"{obj.OmsPolisNonDecompSerial()}" == "" ? $"{obj.EnpOrSsPolis()}" : $"{obj.OmsPolisNonDecompSerial()} № {obj.EnpOrSsPolis()}";
                    _result_.Qpd.InsuranceTerritory = $"{p101.OkatoId().KLADR_CODE()}";
                }

                _result_.Qpd.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname($"{obj.Familia()}"), C.Empty($"{obj.Imya()}") == false ? $"{obj.Imya()}" : string.Empty, C.Empty($"{obj.Otchestvo()}") == false ? $"{obj.Otchestvo()}" : string.Empty, "L"));
                _result_.Qpd.BirthDay = C.Empty($"{obj.Dr()}") == true ? null : obj.Dr().Value.ToString("yyyy-MM-dd");

                if (obj.Pol() != null)
                {
                    _result_.Qpd.Sex = Convert.ToString((int)obj.Pol());
                }

                // VDate is read through Value without a check, so this section expects it to be
                // set.
                _result_.Qpd.DateRequest = obj.VDate().Value.ToString("yyyy-MM-dd");
            }

            #endregion

            return _result_;
        }

        /// <summary>
        /// Message type 6 gives "ВСТ" with transaction code "ZP2", and 7 gives "СНТ" with "ZP3".
        /// Any other value leaves the name and code as the constructor or CreateQbpQuery set them,
        /// while the region code is still filled in.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP2 BuildRegionQuery(FOMS_MESSAGE message, int messageType, COMPANY_SETTINGS options)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZP2 _result_ = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP2();

            CreateQbpQuery(_result_.Msh, _result_);

            // The identifier comes from the message record here, not from a message type and flag
            // as in the person query.
            _result_.Msh.Identificator = FOMS_MESSAGE_Lookups.R025(message);

            if (messageType == 6)
            {
                _result_.Qpd.MessageName.Name = "ВСТ";
                _result_.Msh.MessageType.TransactionCode = "ZP2";
            }
            else if (messageType == 7)
            {
                _result_.Qpd.MessageName.Name = "СНТ";
                _result_.Msh.MessageType.TransactionCode = "ZP3";
            }

            _result_.Qpd.CodeOfRegion.Code = $"{options.OkatoId().KLADR_CODE()}";
            _result_.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";

            return _result_;
        }

        /// <summary>
        /// Both bounds are read through Value, so DateFrom and DateTo must both be set on the
        /// message, and each is formatted by paramDateInFormat.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP4 BuildDateRangeQuery(FOMS_MESSAGE message, COMPANY_SETTINGS options)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZP4 _result_ = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP4();

            CreateQbpQuery(_result_.Msh, _result_);

            _result_.Msh.Identificator = FOMS_MESSAGE_Lookups.R025(message);

            _result_.Qpd.MessageName.Name = "УМ";
            _result_.Qpd.CodeOfRegion.Code = $"{options.OkatoId().KLADR_CODE()}";
            _result_.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";
            _result_.Qpd.DateRange.DateFrom = CONST.PersonTemplate.paramDateInFormat(message.DateFrom().Value);
            _result_.Qpd.DateRange.DateTo = CONST.PersonTemplate.paramDateInFormat(message.DateTo().Value);

            return _result_;
        }

        /// <summary>
        /// The region code comes from the passed settings, while the report type, period code and
        /// period are read from the current request.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP6 BuildResidentQuery(FOMS_MESSAGE_TYPE_ZP messageType, COMPANY_SETTINGS options)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZP6 _result_ = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP6();

            CreateQbpQuery(_result_.Msh, _result_);

            _result_.Msh.Identificator = FOMS_MESSAGE_TYPE_ZP_Lookups.R025(messageType);

            _result_.Qpd.MessageName.Name = "РЗЛ";
            _result_.Qpd.CodeOfRegion.CodeOfRegion = $"{options.OkatoId().KLADR_CODE()}";

            // Only a looked-up report type of exactly 64 marks the query "Y"; every other value,
            // including an unmatched one, gives "N".
            if (ReportType_Lookups.R025(Request.ReportType()) == 64)
            {
                _result_.Qpd.ResidentEployee = "Y";
            }
            else
            {
                _result_.Qpd.ResidentEployee = "N";
            }

            // The period code goes through Convert.ToInt32 and back to text, so numeric text loses
            // leading zeros ("05" becomes "5"), and text that is not a number throws here.
            _result_.Qpd.PeriodCode.FiveDigitCode = Convert.ToInt32(Request.PeriodCode()).ToString();
            _result_.Qpd.ReportYear = Convert.ToString(ReportPeriod_Lookups.R025(Request.ReportPeriod()));

            return _result_;
        }
    }
}
