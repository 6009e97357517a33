#pragma warning disable 0108, 0109

#pragma warning disable 1591

namespace Hl7AdtConversion
{
    using Hl7Messaging;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Linq;

    /// <summary>
    /// Формирователь запросов и сообщений HL7 для реестров
    /// </summary>
    internal sealed class AdtMessageBuilder : Hl7Messaging.Hl7MessageBuilderBase
    {
        /// <summary>
        /// Запрос реестра (ВСТ, СНТ)
        /// </summary>
        /// <param name="parameters">Параметры формирования запроса</param>
        /// <param name="type">Тип протокола реестра. Используются: 6 - ВСТ, 7 - СНТ</param>
        /// <param name="organizationInfo">Информация об организации</param>
        /// <returns>Объект QBP_ZP2</returns>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP2 BuildZp2Request(RegistryRequests.RequestParameters parameters,
            int type, InsuranceSource.OrganizationInfo organizationInfo)
        {
            var request = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP2();
            // Fill must run before anything else, because later lines overwrite header values such
            // as Identificator or read back values it set, such as
            // OriginOrganizationName.CodeOfRegion.
            AppServices.MessageHeaders.Fill(request.Msh,
                request);
            request.Msh.Identificator = AppServices.OidResolver.Resolve(parameters);
            // Only types 6 and 7 are handled. For any other value, the message name and
            // transaction code stay as the new object and Fill left them, while the region code
            // below is still filled.
            if (type == 6)
            {
                request.Qpd.MessageName.Name = "ВСТ";
                request.Msh.MessageType.TransactionCode = "ZP2";
            }
            else if (type == 7)
            {
                request.Qpd.MessageName.Name = "СНТ";
                request.Msh.MessageType.TransactionCode = "ZP3";
            }
            // The region code is reached through a chain from organization to address, then to
            // region, then to region code, and the result is converted to text. BuildZp4Request
            // and BuildZp6Request use the same chain.
            request.Qpd.CodeOfRegion.Code =
                AppServices.TextValues.AsString(AppServices.RegionAccess.GetCode(
                    AppServices.AddressAccess.GetRegion(AppServices.OrganizationAccess.GetAddress(organizationInfo))));
            // This is a fixed OID string, the same literal that BuildZp4Request and
            // BuildZprRequest assign.
            request.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";
            return request;
        }

        /// <summary>
        /// Запрос реестра загрузки медицинских документов
        /// </summary>
        /// <param name="parameters">Типизированные параметры формирования запроса</param>
        /// <param name="organizationInfo">Информация об организации</param>
        /// <returns>Объект QBP_ZP4</returns>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP4 BuildZp4Request(RegistryRequests.RequestParameters parameters,
            InsuranceSource.OrganizationInfo organizationInfo)
        {
            var request = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP4();
            AppServices.MessageHeaders.Fill(request.Msh,
                request);
            request.Msh.Identificator = AppServices.OidResolver.Resolve(parameters);
            request.Qpd.MessageName.Name = "УМ";
            request.Qpd.CodeOfRegion.Code =
                AppServices.TextValues.AsString(AppServices.RegionAccess.GetCode(
                    AppServices.AddressAccess.GetRegion(AppServices.OrganizationAccess.GetAddress(organizationInfo))));
            request.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";
            // Each bound is a nullable date unwrapped by NullableDates.GetValue and rendered by
            // ToHl7Date. The two bounds are read independently, so nothing here checks that
            // DateFrom precedes DateTo.
            request.Qpd.DateRange.DateFrom = AppServices.DateFormatting.ToHl7Date(
                AppServices.NullableDates.GetValue(AppServices.RequestParametersAccess.GetDateFrom(parameters)));
            request.Qpd.DateRange.DateTo = AppServices.DateFormatting.ToHl7Date(
                AppServices.NullableDates.GetValue(AppServices.RequestParametersAccess.GetDateTo(parameters)));
            return request;
        }

        /// <summary>
        /// Запрос реестра по статистическим данным
        /// </summary>
        /// <param name="query">Типизированные параметры формирования запроса</param>
        /// <param name="organizationInfo">Информация об организации</param>
        /// <returns>Объект QBP_ZP6</returns>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP6 BuildZp6Request(RegistryRequests.RegistryQuery query,
            InsuranceSource.OrganizationInfo organizationInfo)
        {
            var request = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP6();
            AppServices.MessageHeaders.Fill(request.Msh,
                request);
            request.Msh.Identificator = AppServices.OidResolver.Resolve(query);
            request.Qpd.MessageName.Name = "РЗЛ";
            // Unlike ZP2 and ZP4, the region here goes into CodeOfRegion.CodeOfRegion, and no
            // TableCode is set.
            request.Qpd.CodeOfRegion.CodeOfRegion =
                AppServices.TextValues.AsString(AppServices.RegionAccess.GetCode(
                    AppServices.AddressAccess.GetRegion(AppServices.OrganizationAccess.GetAddress(organizationInfo))));

            // The employee category is converted to an int. Exactly 64 yields "Y", and every other
            // value yields "N".
            if (AppServices.CodeValues.ToInt(
                    AppServices.RegistryQueryAccess.GetEmployeeCategory(query)) == 64)
            {
                request.Qpd.ResidentEployee = "Y";
            }
            else
            {
                request.Qpd.ResidentEployee = "N";
            }
            // The period code and report year are sent as the decimal strings of ints, so a period
            // code of 3 becomes "3".
            request.Qpd.PeriodCode.FiveDigitCode = AppServices.CodeValues.ToInt(
                AppServices.RegistryQueryAccess.GetPeriodCode(query)).ToString();
            request.Qpd.ReportYear = AppServices.NullableInts.GetValue(AppServices.ReportParametersAccess.GetYear(query)).ToString();
            return request;
        }

        /// <summary>
        /// Запрос информации по застрахованным лицам
        /// </summary>
        /// <param name="query">Типизированные параметры формирования запроса</param>
        /// <returns>Объект QBP_ZP9</returns>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZP9 BuildZp9Request(RegistryRequests.RegistryQuery query)
        {
            var request = new FOMS_HL7.PersonTemplate.Requests.QBP_ZP9();
            AppServices.MessageHeaders.Fill(request.Msh,
                request);
            request.Msh.Identificator = AppServices.OidResolver.Resolve(query);
            request.Qpd.MessageName.Name = "ИСПД";
            // Person fields are filled only when the query kind has the ByInsuredPerson flag and
            // the query carries a document. Otherwise the request leaves the builder with only its
            // header and message name.
            if (AppServices.Booleans.IsTrue(
                    AppServices.EnumFlags.HasFlag(AppServices.QueryKindAccess.GetKind(query),
                    RegistryRequests.RegistryQuery.ByInsuredPerson)) &&
                AppServices.InsuredDocumentAccess.GetDocument(query) != null)
            {
                InsuranceDocuments.InsuranceDocument document = AppServices.InsuredDocumentAccess.GetDocument(query);
                // A document without a type gets no identifying fields at all, even if it is a
                // temporary certificate or a unified policy, because this check wraps every branch
                // below.
                if (AppServices.DocumentAccess.GetDocumentType(document) != null)
                {
                    if (!AppServices.EmptyChecks.IsNullOrEmpty(AppServices.DocumentFields.GetNumber(document)))
                    {
                        // Type codes 1 and 2 fill InsuranceType, InsuranceSerNum and
                        // InsuranceTerritory and clear InsuredId. Codes 3 and 4 fill only
                        // InsuredId. Any other code sets nothing.
                        switch (AppServices.NullableInts.GetValue(AppServices.DocumentTypeAccess.GetCode(
                                AppServices.DocumentAccess.GetDocumentType(document))))
                        {
                            case 1:
                                request.Qpd.InsuranceType = "С";
                                // With series "AB" and number "123" the value is "AB № 123". A
                                // null, empty or whitespace series gives just "123".
                                request.Qpd.InsuranceSerNum = AppServices.BlankChecks.IsNullOrWhiteSpace(
                                        AppServices.DocumentFields.GetSeries(document))
                                    ? AppServices.TextValues.AsString(
                                        AppServices.DocumentFields.GetNumber(document))
                                    : AppServices.Formatting.Format("{0} № {1}", AppServices.TextValues.AsString(
                                        AppServices.DocumentFields.GetSeries(document)), AppServices.TextValues.AsString(
                                        AppServices.DocumentFields.GetNumber(document)));
                                // The territory is copied from the header's origin organization
                                // region, which only has a value here because Fill ran first.
                                request.Qpd.InsuranceTerritory = request.Msh.OriginOrganizationName.CodeOfRegion;
                                request.Qpd.InsuredId = null;
                                break;
                            case 2:
                                request.Qpd.InsuranceType = "В";
                                request.Qpd.InsuranceSerNum = AppServices.TextValues.AsString(
                                    AppServices.DocumentFields.GetNumber(document));
                                request.Qpd.InsuranceTerritory = request.Msh.OriginOrganizationName.CodeOfRegion;
                                request.Qpd.InsuredId = null;
                                break;
                            case 3:
                            case 4:
                                request.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                                {
                                    identificatorType = "NI",
                                    identificator = AppServices.TextValues.AsString(
                                        AppServices.DocumentFields.GetNumber(document)),
                                    enp = null
                                };
                                break;
                        }
                    }
                    else if (document is InsuranceDocuments.TemporaryCertificate certificate && !AppServices.EmptyChecks.IsNullOrEmpty(
                                 AppServices.TemporaryCertificateAccess.GetNumber(certificate)))
                    {
                        request.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                        {
                            identificatorType = "NI",
                            identificator = AppServices.TextValues.AsString(AppServices.TemporaryCertificateAccess.GetNumber(certificate)),
                            enp = null
                        };
                    }

                    else if (document is InsuranceDocuments.UnifiedPolicy policy && !AppServices.EmptyChecks.IsNullOrEmpty(
                                 AppServices.UnifiedPolicyAccess.GetNumber(policy)))
                    {
                        request.Qpd.InsuredId = new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                        {
                            identificatorType = "NI",
                            identificator = AppServices.TextValues.AsString(AppServices.UnifiedPolicyAccess.GetNumber(policy)),
                            enp = null
                        };
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Запрос информации о застрахованном лице
        /// </summary>
        /// <param name="parameters">Параметры формирования запроса</param>
        /// <param name="reportCode">Код типа отчёта</param>
        /// <returns>Объект QBP_ZPR</returns>
        private FOMS_HL7.PersonTemplate.Requests.QBP_ZPR BuildZprRequest(RegistryRequests.RequestParameters parameters, string reportCode)
        {
            FOMS_HL7.PersonTemplate.Requests.QBP_ZPR request = new FOMS_HL7.PersonTemplate.Requests.QBP_ZPR();
            AppServices.MessageHeaders.Fill(request.Msh,
                request);
            request.Msh.Identificator = AppServices.OidResolver.Resolve(parameters);
            request.Qpd.MessageName.Name = "ЗСО";
            // The request date is yesterday at midnight, formatted yyyy-MM-dd. A call at any time
            // on the 10th of a month sends the 9th.
            request.Qpd.DateRequest = AppServices.Clock.Now().Date.AddDays(-1.0).ToString("yyyy-MM-dd");
            request.Qpd.CodeOfRegion.TableCode = "1.2.643.2.40.3.3.1.0";
            // A two-character region code is padded with "000", so "12" becomes "12000". Codes of
            // any other length pass through unchanged.
            request.Qpd.CodeOfRegion.Code = AppServices.StringLength.Of(
                    request.Msh.OriginOrganizationName.CodeOfRegion) == 2
                ? AppServices.Concatenation.Concat(request.Msh.OriginOrganizationName.CodeOfRegion, "000")
                : request.Msh.OriginOrganizationName.CodeOfRegion;

            // The date range, the period code and, below, the data type code are cleared to null.
            // That leaves name, request date, region and report type as the populated QPD parts.
            request.Qpd.DateRange = null;
            request.Qpd.PeriodCode = null;

            // reportCode is passed through as given, without any check on its value or length.
            request.Qpd.CodeTypeReport.Oid = "1.2.643.2.40.3.3.0.6.15";
            request.Qpd.CodeTypeReport.FiveDigitCode = reportCode;
            request.Qpd.CodeTypeData = null;

            return request;
        }

        /// <summary>
        /// Событие A03 - смерть застрахованного лица
        /// </summary>
        /// <param name="patient">Данные о застрахованном лице</param>
        /// <returns>Объект ADT_A03</returns>
        private FOMS_HL7.PersonTemplate.Messages.ADT_A03 BuildAdtA03Message(PatientSource.PatientRecord patient)
        {
            // Every EVN and PID value below is read from this one PersonInfo taken from the
            // patient record.
            Persons.PersonInfo person = AppServices.PatientRecordAccess.GetPerson(patient);
            var message = new FOMS_HL7.PersonTemplate.Messages.ADT_A03();
            AppServices.MessageHeaders.Fill(message.Msh,
                message);
            message.Msh.Identificator = AppServices.OidResolver.Resolve(patient);
            // The death date feeds both EVN.DateRegistrationEvent and PID.DeadDay, so both carry
            // the same yyyy-MM-dd string.
            message.Evn.DateRegistrationEvent = AppServices.NullableDates.GetValue(AppServices.PersonDates.GetDeathDate(person)).ToString("yyyy-MM-dd");
            message.Evn.CodeReasonEvent = "П07";
            message.Pv1.InsuredType = "1";
            // TerritoryRegistration and DateRegistration are explicitly set to null, whatever Fill
            // or the constructor produced.
            message.Pv1.TerritoryRegistration = null;
            message.Pv1.DateRegistration = null;
            // A document identifier is added only when the person has a non-empty document number.
            // Its type is resolved from the document type, its value follows the same "series №
            // number" rule as BuildZp9Request, and its ActualFrom is the document date.
            if (!AppServices.EmptyChecks.IsNullOrEmpty(AppServices.PersonFields.GetDocumentNumber(person)))
            {
                message.Pid.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Identificators
                {
                    identificatorType = AppServices.OidResolver.Resolve(AppServices.PersonDocumentAccess.GetDocumentType(person)),
                    identificator = AppServices.BlankChecks.IsNullOrWhiteSpace(AppServices.PersonFields.GetDocumentSeries(person))
                        ? AppServices.TextValues.AsString(AppServices.PersonFields.GetDocumentNumber(person)) : AppServices.Formatting.Format(
                            "{0} № {1}", AppServices.TextValues.AsString(AppServices.PersonFields.GetDocumentSeries(person)), AppServices.TextValues.AsString(
                                AppServices.PersonFields.GetDocumentNumber(person))),
                    ActualFrom = AppServices.NullableDates.GetValue(AppServices.PersonDates.GetDocumentDate(person)).ToString("yyyy-MM-dd"),
                    enp = null
                });
            }

            // The name is added with surname, first name and patronymic. A blank patronymic is
            // sent as null rather than as an empty or whitespace string.
            message.Pid.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(
                new FOMS_HL7.PersonTemplate.TargetClasses.Surname(AppServices.TextValues.AsString(
                    AppServices.PersonFields.GetSurname(person))),
                AppServices.TextValues.AsString(AppServices.PersonFields.GetFirstName(person)),
                !AppServices.BlankChecks.IsNullOrWhiteSpace(AppServices.PersonFields.GetPatronymic(person))
                    ? AppServices.TextValues.AsString(AppServices.PersonFields.GetPatronymic(person))
                    : null, "L"));
            message.Pid.BirthDay = AppServices.NullableDates.GetValue(AppServices.PersonDates.GetBirthDate(person)).ToString("yyyy-MM-dd");
            // Sex is the gender's integer code written as a decimal string.
            message.Pid.Sex = AppServices.NullableInts.GetValue(AppServices.GenderAccess.GetCode(AppServices.PersonGenderAccess.GetGender(person))).ToString();
            message.Pid.DeadDay = AppServices.NullableDates.GetValue(AppServices.PersonDates.GetDeathDate(person)).ToString("yyyy-MM-dd");
            message.Pid.IsDead = "Y";
            return message;
        }
    }
}
