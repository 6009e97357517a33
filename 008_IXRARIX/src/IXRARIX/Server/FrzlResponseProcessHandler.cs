/*
 * Turns a reply from the FRZL service, held in a process parameter, into database writes for the
 * FRZL_MESSAGE it answers. Prepare builds an empty transactional container process. ParseResponse
 * fills it with a status update of the message and insert processes for the parsed rows, and the
 * container runs only when ParseResponse returns true. Error replies go to ParseErrorsRespons,
 * while successful replies are routed by runtime type to one of three mappers. Each mapper queues
 * a header row linked to the message, then child rows linked to that header. Exceptions are caught
 * and logged, and a failed parse leaves the container unrun.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Extensions.BaseObject;

using RaldaVia.Common;
using RaldaVia.Common.Logging;

using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;

using IXRARIX.Entities;

using FRZL;
using FRZL.FrzlService;

namespace IXRARIX.Server
{
	/// <summary>
	/// Реализует обработчик разбора ответов на сообщения в ФРЗЛ
	/// </summary>
    internal sealed class FrzlResponseProcessHandler : BaseHandler
    {
		#region Члены BaseHandler

		/// <summary>
		/// Adds to the base class keys the one key that binds FRZL_RespProcess on IES.FRZL_MESSAGE
		/// objects to this handler.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> lst = base.GetProcessKeys();
			lst.Add(new ProcessKey("FRZL_RespProcess", "IES.FRZL_MESSAGE"));
			return lst;
        }

        /// <summary>
        /// All work happens in Prepare; other process names and objects that are not FRZL_MESSAGE
        /// are passed over silently.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {

			try
			{
				switch (process.Name)
				{
					// обработка ответа на сообщение в ФРЗЛ
					case "FRZL_RespProcess":
						if (process.Object is FRZL_MESSAGE)
						{
							FRZL_MESSAGE message = process.Object as FRZL_MESSAGE;
							// The reply comes from the FRZL_RespProcess_response parameter. A null
							// value makes ParseResponse throw ArgumentNullException, which lands
							// in the catch below and is only logged.
							object response = process.GetParameterValue("FRZL_RespProcess_response");

							// Separate container collecting the status update and all inserts;
							// NeedTransaction asks for them to run in one transaction.
							RaldaVia.Common.Process saveProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
							saveProcess.NeedTransaction = true;
							saveProcess.DisableMoving = true;
							saveProcess.DisableSorting = true;
							if (ParseResponse(response, message, saveProcess))
							{
								// Run is reached only after every child process was queued, so a
								// parse that fails midway runs none of them.
								saveProcess.Run();
							}
						}
						break;
				}
			}
			catch(Exception ex)
			{
				// Catches the argument checks of ParseResponse and failures from saveProcess.Run,
				// logging the full exception text under the process name instead of rethrowing.
				TraceWrapper.WriteLine("FRZL: Ошибка обработки ответов " + ex.ToString(),
					process.Name, LogLevel.Error);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Производит разбор полученного от сервера ФРЗЛ ответа
		/// </summary>
		/// <param name="response">Возвращаемый сервером ФРЗЛ объект-ответ</param>
		/// <param name="message">Обрабатываемое сообщение в тиблице FRZL_MESSAGE</param>
		/// <param name="saveProcess">Вектор для записи объектов в БД</param>
		/// <returns>true - если разбор ответа произошел без ошибок, false - в случае возникновения исключений или неизвестного типа ответа</returns>
		private bool ParseResponse(object response, FRZL_MESSAGE message, RaldaVia.Common.Process saveProcess)
		{
			// These checks sit outside the try, so they propagate to Prepare rather than being
			// logged with a parse stage below.
			if (message == null) throw new ArgumentNullException("message");
			if (response == null) throw new ArgumentNullException("response");

			// Tells the log how far parsing got: it stays ParseError until the status update is
			// queued, then becomes ParseData, so an exception inside a mapper is logged with
			// ParseData.
			ParseStage stage = ParseStage.ParseError;

			try
			{
				// A reply that is not CommonResponseType skips every branch and falls through to
				// return false without any log entry.
				CommonResponseType commonRepsonse = response as CommonResponseType;

				if(commonRepsonse != null)
				{
					// были получены ошибки валидации - сохраняем их
					if(commonRepsonse.errors != null && commonRepsonse.errors.Length != 0)
					{
						// A non-empty errors array takes priority: the data part of the reply is
						// ignored and the message gets the error status instead.
						ParseErrorsRespons(message, saveProcess, commonRepsonse.errors);
					}
					else
					{
						// помечаем сообщение как обработанное
						message.Status.Value = 1;
						// Status 1 is queued before any data mapping, so it is saved in the same
						// run as whatever rows the mappers add.
						saveProcess.Add(KernelUpdateProcess.Create(message));

						// сохраняем разобранные данные о полученном ответе
						stage = ParseStage.ParseData;

						// если был получен ответ на запрос данных о застрахованном
						if (response is getPersonDataResponse)
						{
							ParseGetPersonDataResponse(message, saveProcess, response as getPersonDataResponse);
						}

						// если был получен ответ на запрос прикрепления застрахованного к МО
						if (response is registerAttachResponse1 registerResponse)
						{
							ParseRegisterAttachResponse(message, saveProcess, registerResponse);
						}

						// если был получен ответ по запросу данных о состоянии сведений о полисе ОМС
						if (response is getInsuranceStatusResponse)
						{
							ParseGetInsuranceStatusResponse(message, saveProcess, response as getInsuranceStatusResponse);

						}
					}

					// true is returned for both error and data replies once mapping ends without
					// an exception, including a CommonResponseType matching none of the three type
					// checks above, which saves only the status update.
					return true;
				}
			}
			catch (System.Exception ex)
			{
				// Only the exception message, not the stack trace, is logged here under the
				// FRZL_RESPONSE_PARSE category; the method then returns false.
				TraceWrapper.WriteLine("Ошибка парсинга на стадии " + stage.ToString() + ": " + ex.Message,
					"FRZL_RESPONSE_PARSE", LogLevel.Error);
			}
			
			return false;
		}

		/// <summary>
		/// Queues, in this order, the status update with value 2, one FRZL_RESPONSE_PARSE header
		/// tied to the message, and one FRZL_ERROR_ITEM per error tied to that header.
		/// </summary>
		private static void ParseErrorsRespons(FRZL_MESSAGE message, RaldaVia.Common.Process saveProcess, ResponseErrorData[] errors)
		{
			// помечаем сообщение как обработанное c ошибкой
			message.Status.Value = 2;
			saveProcess.Add(KernelUpdateProcess.Create(message));

			FRZL_RESPONSE_PARSE parse = FRZL_RESPONSE_PARSE.GetInstance();
			parse.FrzlMessage = message.GetTheSame<FRZL_MESSAGE>();
			saveProcess.Add(KernelInsertProcess.Create(parse));

			foreach (ResponseErrorData err in errors)
			{
				FRZL_ERROR_ITEM errItem = FRZL_ERROR_ITEM.GetInstance();
				errItem.FrzlResponseParse = parse.GetTheSame<FRZL_RESPONSE_PARSE>();
				// code is copied unconditionally; value, tag and message are set only when
				// non-null, so absent strings leave those fields unset.
				errItem.Code.Value = err.code;
				if (err.value != null) { errItem.Value.Value = err.value; }
				if (err.tag != null) { errItem.Tag.Value = err.tag; }
				if (err.message != null) { errItem.Message.Value = err.message; }
				saveProcess.Add(KernelInsertProcess.Create(errItem));
			}
		}

		/// <summary>
		/// Queues a FRZL_RESPONSE_PARSE_DATAHISTORY header and at most one FRZL_ATTACH_ITEM built
		/// from currAttach; when currAttach is null only the header is inserted.
		/// </summary>
		private static void ParseRegisterAttachResponse(FRZL_MESSAGE message, RaldaVia.Common.Process saveProcess, registerAttachResponse1 response)
		{
			FRZL_RESPONSE_PARSE_DATAHISTORY parse = FRZL_RESPONSE_PARSE_DATAHISTORY.GetInstance();
			parse.FrzlMessage = message.GetTheSame<FRZL_MESSAGE>();
			saveProcess.Add(KernelInsertProcess.Create(parse));

			// текущее прикрепление застрахованного
			if (response.registerAttachResponse.currAttach != null)
			{
				CurrAttach currAttach = response.registerAttachResponse.currAttach;
				FRZL_ATTACH_ITEM currAttachItem = FRZL_ATTACH_ITEM.GetInstance();
				currAttachItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
				currAttachItem.AreaType.Value = currAttach.areaType;
				if (currAttach.areaId != null) { currAttachItem.AreaID.Value = currAttach.areaId; }
				currAttachItem.AttachMethod.Value = currAttach.attachMethod;
				currAttachItem.DateAttachB.Value = currAttach.dateAttachB;
				// Optional dates follow the XmlSerializer xxxSpecified pattern: a date is stored
				// only when flagged present and its year is after 1900, so a default DateTime of
				// year 1 leaves the field unset.
				if (currAttach.dateAttachESpecified == true && currAttach.dateAttachE.Year > 1900)
				{
					currAttachItem.DateAttachE.Value = currAttach.dateAttachE;
				}
				if (currAttach.moId != null) { currAttachItem.MoID.Value = currAttach.moId; }
				currAttachItem.MoCode.Value = currAttach.moCode;
				if (currAttach.moFId != null) { currAttachItem.MoFID.Value = currAttach.moFId; }
				if (currAttach.snilsDoctor != null) { currAttachItem.SnilsDoctor.Value = currAttach.snilsDoctor; }
				if (currAttach.doctorId != null) { currAttachItem.DoctorID.Value = currAttach.doctorId; }
				if (currAttach.doctorSinceSpecified == true && currAttach.doctorSince.Year > 1900)
				{
					currAttachItem.DoctorSince.Value = currAttach.doctorSince;
				}
				currAttachItem.MoOkato.Value = currAttach.moOkato;
				currAttachItem.AttachStatus.Value = currAttach.attachStatus;
				// Enp is copied here but not in the attach loop of ParseGetPersonDataResponse.
				if (currAttach.enp != null) { currAttachItem.Enp.Value = currAttach.enp; }
				if (currAttach.descr != null) { currAttachItem.Descr.Value = currAttach.descr; }
				currAttachItem.DSource.Value = currAttach.dsource;
				currAttachItem.DSourceType.Value = currAttach.dsourceType;
				saveProcess.Add(KernelInsertProcess.Create(currAttachItem));
			}
		}

		/// <summary>
		/// Queues a FRZL_RESPONSE_PARSE_STATUSDATA header and, when response.status is present, one
		/// FRZL_STATUS_DATA row written through SetAttribute with that entity's attribute
		/// identifiers.
		/// </summary>
		private static void ParseGetInsuranceStatusResponse(FRZL_MESSAGE message, RaldaVia.Common.Process saveProcess, getInsuranceStatusResponse response)
		{
			FRZL_RESPONSE_PARSE_STATUSDATA parse = FRZL_RESPONSE_PARSE_STATUSDATA.GetInstance();
			parse.FrzlMessage = message.GetTheSame<FRZL_MESSAGE>();
			saveProcess.Add(KernelInsertProcess.Create(parse));
			StatusData sd = response.status;
			if (sd != null)
			{
				FRZL_STATUS_DATA sItem = FRZL_STATUS_DATA.GetInstance();
				sItem.SetAttribute(FRZL_STATUS_DATA.siaFio, sd.fio);
				if (sd.birthDaySpecified == true && sd.birthDay.Year > 1900)
				{
					sItem.SetAttribute(FRZL_STATUS_DATA.siaBirthDay, sd.birthDay);
				}
				int gender;
				// Gender is set only when the string parses as an integer; otherwise the attribute
				// stays unset, unlike the person-data mappers, which write 0.
				if (!String.IsNullOrEmpty(sd.gender) && int.TryParse(sd.gender, out gender))
				{
					sItem.SetAttribute(FRZL_STATUS_DATA.sichGender, gender);
				}
				sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicyType, sd.policyType);
				sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicySer, sd.policySer);
				sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicyNumEnp, sd.policyNumEnp);
				sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicyStatus, sd.policyStatus);
				sItem.SetAttribute(FRZL_STATUS_DATA.siaSmo, sd.smo);
				sItem.SetAttribute(FRZL_STATUS_DATA.siaTerr, sd.terr);
				// policyValidFrom has no Specified flag, so only the year test filters it: a
				// year-1 default is skipped, while 1901-01-01 is stored.
				if (sd.policyValidFrom.Year > 1900) { sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicyValidFrom, sd.policyValidFrom); }
				if (sd.policyValidToSpecified == true && sd.policyValidTo.Year > 1900)
				{
					sItem.SetAttribute(FRZL_STATUS_DATA.siaPolicyValidTo, sd.policyValidTo);
				}
				// The header link is set last, just before this insert is queued behind the
				// header's own insert.
				sItem.FrzlResponseParseStatusdata = parse.GetTheSame<FRZL_RESPONSE_PARSE_STATUSDATA>();
				saveProcess.Add(KernelInsertProcess.Create(sItem));
			}
		}

		/// <summary>
		/// Queues one FRZL_RESPONSE_PARSE_DATAHISTORY header, then one child row per element of
		/// each non-empty array in pd (persons, attachments, identity documents, SNILS records and
		/// policies), all linked to that header. When pd is null, only the header is saved.
		/// </summary>
		private static void ParseGetPersonDataResponse(FRZL_MESSAGE message, RaldaVia.Common.Process saveProcess, getPersonDataResponse response)
		{
			FRZL_RESPONSE_PARSE_DATAHISTORY parse = FRZL_RESPONSE_PARSE_DATAHISTORY.GetInstance();
			parse.FrzlMessage = message.GetTheSame<FRZL_MESSAGE>();
			saveProcess.Add(KernelInsertProcess.Create(parse));

			if (response.pd != null)
			{
				PersonData pd = response.pd;

				// человек, обратившийся в ФРЗЛ
				if (pd.person != null && pd.person.Length != 0)
				{
					foreach (Person person in pd.person)
					{
						FRZL_PERSON_DATA pItem = FRZL_PERSON_DATA.GetInstance();
						pItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
						pItem.FirstName.Value = person.firstName;
						pItem.SurName.Value = person.surname;
						if (person.patronymic != null) { pItem.Patronymic.Value = person.patronymic; }
						// Birth dates here use a cut-off of 1800, lower than the other dates, so a
						// birthDay in 1850 is kept while a deathDate in 1850 would be dropped.
						if (person.birthDay.Year > 1800) { pItem.BirthDay.Value = person.birthDay; }
						if (person.deathDateSpecified == true && person.deathDate.Year > 1900)
						{
							pItem.DeathDate.Value = person.deathDate;
						}
						if (person.birthOksm != null) { pItem.birthOksm.Value = person.birthOksm; }
						int gender;
						// A null or non-numeric gender is stored as 0, so this field is written
						// for every person row.
						if (person.gender != null && int.TryParse(person.gender, out gender))
						{
							pItem.Gender.Value = gender;
						}
						else
						{
							pItem.Gender.Value = 0;
						}
						saveProcess.Add(KernelInsertProcess.Create(pItem));
					}
				}

				// прикрепление застрахованного
				if (pd.attach != null && pd.attach.Length != 0)
				{
					foreach (Attach attach in pd.attach)
					{
						FRZL_ATTACH_ITEM aItem = FRZL_ATTACH_ITEM.GetInstance();
						aItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
						aItem.AreaType.Value = attach.areaType;
						if (attach.areaId != null) { aItem.AreaID.Value = attach.areaId; }
						aItem.AttachMethod.Value = attach.attachMethod;
						aItem.DateAttachB.Value = attach.dateAttachB;
						if (attach.dateAttachESpecified == true && attach.dateAttachE.Year > 1900)
						{
							aItem.DateAttachE.Value = attach.dateAttachE;
						}
						if (attach.moId != null) { aItem.MoID.Value = attach.moId; }
						aItem.MoCode.Value = attach.moCode;
						if (attach.moFId != null) { aItem.MoFID.Value = attach.moFId; }
						if (attach.snilsDoctor != null) { aItem.SnilsDoctor.Value = attach.snilsDoctor; }
						if (attach.doctorId != null) { aItem.DoctorID.Value = attach.doctorId; }
						if (attach.doctorSinceSpecified == true && attach.doctorSince.Year > 1900)
						{
							aItem.DoctorSince.Value = attach.doctorSince;
						}
						aItem.MoOkato.Value = attach.moOkato;
						aItem.AttachStatus.Value = attach.attachStatus;
						if (attach.descr != null) { aItem.Descr.Value = attach.descr; }
						aItem.DSource.Value = attach.dsource;
						aItem.DSourceType.Value = attach.dsourceType;
						saveProcess.Add(KernelInsertProcess.Create(aItem));
					}
				}

				// сведения о ДУДЛ
				if (pd.dudl != null && pd.dudl.Length != 0)
				{
					foreach (PersonDocIdent1 dudl in pd.dudl)
					{
						FRZL_DUDL_ITEM dItem = FRZL_DUDL_ITEM.GetInstance();
						dItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
						if (dudl.dudlSer != null) { dItem.DudlSer.Value = dudl.dudlSer; }
						dItem.DudlNum.Value = dudl.dudlNum;
						// The start date is never left empty: a year before 1900, such as a
						// default year-1 value, is replaced with SqlDateTime.MinValue
						// (1753-01-01), while a year of exactly 1900 is kept as is.
						if (dudl.dudlDateB.Year < 1900)
						{
							dItem.DudlDateB.Value = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
						}
						else
						{
							dItem.DudlDateB.Value = dudl.dudlDateB;
						}
						if (dudl.dudlDateESpecified == true && dudl.dudlDateE.Year > 1900)
						{
							dItem.DudlDateE.Value = dudl.dudlDateE;
						}
						dItem.DudlType.Value = dudl.dudlType;
						if (dudl.issuer != null) { dItem.Issuer.Value = dudl.issuer; }
						if (dudl.issuerOksm != null) { dItem.issuerOksm.Value = dudl.issuerOksm; }
						if (dudl.ctznOksm != null) { dItem.CtznOksm.Value = dudl.ctznOksm; }
						dItem.NoCitizenship.Value = dudl.noCitizenship;
						if (dudl.surname != null) { dItem.SurName.Value = dudl.surname; }
						if (dudl.patronymic != null) { dItem.Patronymic.Value = dudl.patronymic; }
						if (dudl.firstName != null) { dItem.FirstName.Value = dudl.firstName; }
						if (dudl.birthDay.Year > 1900) { dItem.BirthDay.Value = dudl.birthDay; }
						if (dudl.birthplace != null) { dItem.BirthPlace.Value = dudl.birthplace; }
						int gender;
						if (dudl.gender != null && int.TryParse(dudl.gender, out gender))
						{
							dItem.Gender.Value = gender;
						}
						else
						{
							dItem.Gender.Value = 0;
						}
						if (dudl.birthOksm != null) { dItem.BirthOksm.Value = dudl.birthOksm; }
						dItem.DudlStatus.Value = dudl.dudlStatus;
						if (dudl.dost != null) { dItem.Dost.Value = dudl.dost; }
						if (dudl.descr != null) { dItem.Descr.Value = dudl.descr; }
						dItem.DSource.Value = dudl.dsource;
						dItem.DSourceType.Value = dudl.dsourceType;
						saveProcess.Add(KernelInsertProcess.Create(dItem));
					}
				}

				// сведения об СНИЛС
				if (pd.snils != null && pd.snils.Length != 0)
				{
					foreach (SnilsData snils in pd.snils)
					{
						FRZL_SNILS_ITEM sItem = FRZL_SNILS_ITEM.GetInstance();
						sItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
						sItem.SNILS.Value = snils.snils;
						if (snils.descr != null) { sItem.Descr.Value = snils.descr; }
						sItem.DSource.Value = snils.dsource;
						sItem.DSourceType.Value = snils.dsourceType;
						saveProcess.Add(KernelInsertProcess.Create(sItem));
					}
				}

				// сведения о полисе ОМС
				if (pd.policy != null && pd.policy.Length != 0)
				{
					foreach (OmsPolicy policy in pd.policy)
					{
						FRZL_POLICY_ITEM pItem = FRZL_POLICY_ITEM.GetInstance();
						pItem.FrzlResponseParseDatahistory = parse.GetTheSame<FRZL_RESPONSE_PARSE_DATAHISTORY>();
						if (policy.pcySer != null) { pItem.PcySer.Value = policy.pcySer; }
						if (policy.pcyNum != null) { pItem.PcyNum.Value = policy.pcyNum; }
						if (policy.enpCalc != null) { pItem.EnpCalc.Value = policy.enpCalc; }
						pItem.ENP.Value = policy.enp;
						// This test is strictly greater than 1900, so a pcyDateB in 1900 is
						// replaced with SqlDateTime.MinValue, unlike dudlDateB above, where 1900
						// is kept.
						if (policy.pcyDateB.Year > 1900) { pItem.pcyDateB.Value = policy.pcyDateB; }
						else { pItem.pcyDateB.Value = System.Data.SqlTypes.SqlDateTime.MinValue.Value; }
						if (policy.pcyDateESpecified == true && policy.pcyDateE.Year > 1900)
						{
							pItem.pcyDateE.Value = policy.pcyDateE;
						}
						if (policy.pcyDateHSpecified == true && policy.pcyDateH.Year > 1900)
						{
							pItem.pcyDateH.Value = policy.pcyDateH;
						}
						if (policy.pcyDateTSpecified == true && policy.pcyDateT.Year > 1900)
						{
							pItem.pcyDateT.Value = policy.pcyDateT;
						}
						if (policy.pcyDateEnpCalcSpecified == true && policy.pcyDateEnpCalc.Year > 1900)
						{
							pItem.pcyDateEnpCalc.Value = policy.pcyDateEnpCalc;
						}
						if (policy.pcyDatePrSpecified == true && policy.pcyDatePr.Year > 1900)
						{
							pItem.PcyDatePr.Value = policy.pcyDatePr;
						}
						pItem.PcyType.Value = policy.pcyType;
						pItem.PcyStatus.Value = policy.pcyStatus;
						pItem.Okato.Value = policy.okato;
						int gender;
						if (policy.gender != null && int.TryParse(policy.gender, out gender))
						{
							pItem.Gender.Value = gender;
						}
						else
						{
							pItem.Gender.Value = 0;
						}
						if (policy.insurName != null) { pItem.InsurName.Value = policy.insurName; }
						// InsurfName, InsurfOgrn and InsurfCode are copied without a null check,
						// whereas InsurName, InsurOgrn and InsurCode are set only when non-null.
						pItem.InsurfName.Value = policy.insurfName;
						if (policy.insurOgrn != null) { pItem.InsurOgrn.Value = policy.insurOgrn; }
						pItem.InsurfOgrn.Value = policy.insurfOgrn;
						if (policy.insurCode != null) { pItem.InsurCode.Value = policy.insurCode; }
						pItem.InsurfCode.Value = policy.insurfCode;
						if (policy.insurfDateSpecified == true && policy.insurfDate.Year > 1900)
						{
							pItem.InsurfDate.Value = policy.insurfDate;
						}
						if (policy.tmpcertNum != null) { pItem.TmpCertNum.Value = policy.tmpcertNum; }
						if (policy.tmpcertDateBSpecified == true && policy.tmpcertDateB.Year > 1900)
						{
							pItem.TmpCertDateB.Value = policy.tmpcertDateB;
						}
						if (policy.tmpcertDateESpecified == true && policy.tmpcertDateE.Year > 1900)
						{
							pItem.TmpCertDateE.Value = policy.tmpcertDateE;
						}
						if (policy.uekNum != null) { pItem.UekNum.Value = policy.uekNum; }
						if (policy.pcyCategory != null) { pItem.PcyCategory.Value = policy.pcyCategory; }
						if (policy.surname != null) { pItem.SurName.Value = policy.surname; }
						if (policy.patronymic != null) { pItem.Patronymic.Value = policy.patronymic; }
						if (policy.firstName != null) { pItem.FirstName.Value = policy.firstName; }
						if (policy.birthDaySpecified == true && policy.birthDay.Year > 1900)
						{
							pItem.BirthDay.Value = policy.birthDay;
						}
						if (policy.blankNum != null) { pItem.BlankNum.Value = policy.blankNum; }
						if (policy.descr != null) { pItem.Descr.Value = policy.descr; }
						pItem.DSource.Value = policy.dsource;
						pItem.DSourceType.Value = policy.dsourceType;
						saveProcess.Add(KernelInsertProcess.Create(pItem));
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Stage names reported in the parse log, telling whether an exception came before or after
		/// the data mappers started.
		/// </summary>
		private enum ParseStage
		{
			ParseError, ParseData
		}
	}
}
