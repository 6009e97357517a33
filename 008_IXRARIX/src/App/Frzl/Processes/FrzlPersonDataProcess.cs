/*
 * Builds the data for the person data service in one of two ways, chosen by the process name. For
 * "FRZL_Processes" it turns a FRZL_MESSAGE_ZP and its linked SCHET_ZAP record into a
 * getPersonDataHistoryRequest. The company setting FrzlMaskBit decides which search keys that
 * request carries. For "FRZL_Process_PersonData" it queries SCHET_ZAP records with a criteria
 * parameter and saves one message pack holding one ZP message per record. Each branch hands its
 * result to output.SetResult, and any exception is logged rather than rethrown.
 */
namespace IXRARIX.Server
  {
   /// <summary>
   /// Процесс обработки сообщений и параметров обращения к сервису ФРЗЛ
   /// </summary>
   internal sealed class FrzlCreateProcessHandler : BaseHandler
     {
      /// <summary>
      /// Keeps whatever keys the base handler returns and adds three. Two of them share the name
      /// "FRZL_Processes" and differ only in the second value, and the third has a null second
      /// value.
      /// </summary>
      public override global::System.Collections.Generic.List<ProcessKey> GetProcessKeys()
        {
         var mappings = base.GetProcessKeys();
         mappings.Add(new ProcessKey(@"FRZL_Processes", @"IES.FRZL_MESSAGE_PACK"));
         mappings.Add(new ProcessKey(@"FRZL_Processes", @"IES.FRZL_MESSAGE"));
         mappings.Add(new ProcessKey(@"FRZL_Process_PersonData", null));
         return mappings;
        }
      public override void Prepare(RaldaVia . Common . Process process, RaldaVia . Common . ProcessOutput output)
        {
         try
           {
            switch (process.Name)
              {
               //Запрос в ФРЗЛ на получение данных по ПД.
               case @"FRZL_Processes":
                  //7450: начало
                  if (process.Object is global::IXRARIX.Entities.FRZL_MESSAGE frzlMessage && frzlMessage is global::IXRARIX.Entities.FRZL_MESSAGE_ZP message)
                    {
                     // The search keys come from the first company settings entry, not from the
                     // FrzlMaskBit stored on the message itself.
                     var settings = global::IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetValues()[0];
                     var record = message.SchetZap;
                     var request = new global::FRZL.FrzlService.getPersonDataHistoryRequest();
                     // The message id becomes the external request id, so FrzlMessageID must
                     // already have a value.
                     request.ExternalRequestId = message.FrzlMessageID.Value.ToString();
                     var searchParams = new global::FRZL.FrzlService.PersonDataHistorySearchParamsType();
                     searchParams.IncludeHistory = true;
                     // The flags are combined bitwise, so one request asks for all six data
                     // groups, with history included.
                     searchParams.ListOfShow = global::FRZL.FrzlService.listOfShow1.Person | global::FRZL.FrzlService.listOfShow1.OmsPolicy | global::FRZL.FrzlService.listOfShow1.Dudl | global::FRZL.FrzlService.listOfShow1.Attach | global::FRZL.FrzlService.listOfShow1.Contact | global::FRZL.FrzlService.listOfShow1.Snils;
                     var commonParams = new global::FRZL.FrzlService.PersonCommonSearchParamsType();
                     // The policy block is built for every mask value except 64. For example, mask
                     // 2 fills the policy block and also the document block below.
                     if (global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) != 64)
                       {
                        commonParams.PcyData = new global::FRZL.FrzlService.PcyData();
                        if (!string.IsNullOrEmpty(record.ENP.Value))
                           commonParams.PcyData.Enp = record.ENP.Value.Trim();
                        if (record.VPOLIS != null)
                          {
                           // Policy kind 1 gives type "С" with an optional series and a number.
                           // Kind 2 gives type "В" with a certificate number. Kinds 3 to 5 use the
                           // policy number as Enp only when ENP is empty. Any other kind leaves
                           // just the Enp set above.
                           switch (global::System.Convert.ToInt32(record.VPOLIS.IDDOC.Value))
                             {
                              case 1:
                                 commonParams.PcyData.PcyType = @"С";
                                 if (!string.IsNullOrEmpty(record.SPOLIS.Value))
                                    commonParams.PcyData.PcySer = record.SPOLIS.Value.Trim();
                                 commonParams.PcyData.PcyNum = record.NPOLIS.Value.Trim();
                                 break;
                              case 2:
                                 commonParams.PcyData.PcyType = @"В";
                                 commonParams.PcyData.TmpCertNum = record.NPOLIS.Value.Trim();
                                 break;
                              case 3:
                              case 4:
                              case 5:
                                 if (string.IsNullOrEmpty(record.ENP.Value))
                                    commonParams.PcyData.Enp = record.NPOLIS.Value.Trim();
                                 break;
                              default:
                                 break;
                             }
                          }
                     }
                     // Identity document keys are sent only for masks 1, 2 and 64, and only when
                     // DOCTYPE is set. An empty series is left out, but the number is always
                     // trimmed.
                     if (global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 2 ||
                        global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 1 ||
                        global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 64)
                       {
                        if (record.DOCTYPE != null)
                          {
                           commonParams.PersonDocIdentSerNum = new global::FRZL.FrzlService.PersonDocIdentSerNum();
                           commonParams.PersonDocIdentSerNum.DocType = record.DOCTYPE.IDDOC.Value;
                           if (!string.IsNullOrEmpty(record.DOCSER.Value))
                              commonParams.PersonDocIdentSerNum.DocSer = record.DOCSER.Value.Trim();
                           commonParams.PersonDocIdentSerNum.DocNum = record.DOCNUM.Value.Trim();
                          }
                     }
                     // SNILS keys are sent only for masks 1, 4 and 64, and only when SNILS is not
                     // empty. With mask 64 the SNILS number itself is left out and only the birth
                     // date is sent.
                     if (global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 4 ||
                        global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 1 ||
                        global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) == 64)
                       {
                        if (!string.IsNullOrEmpty(record.SNILS.Value))
                          {
                           commonParams.SnilsDrData = new global::FRZL.FrzlService.SnilsDrData();
                           if (global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) != 64)
                              commonParams.SnilsDrData.Snils = record.SNILS.Value.Trim();
                           // A NOVOR that is not empty and not "0" selects the DR_P birth date.
                           // NOVOR "0" or empty falls back to DR.
                           if (!string.IsNullOrEmpty(record.NOVOR.Value) && record.NOVOR.Value.Trim() != @"0")
                              commonParams.SnilsDrData.BirthDate = global::System.Convert.ToDateTime(record.DR_P.Value);
                           else
                              commonParams.SnilsDrData.BirthDate = global::System.Convert.ToDateTime(record.DR.Value);
                          }
                     }
                     // Names are sent for every mask except 32. The same NOVOR test picks the _P
                     // name fields instead of FAM, IM and OT.
                     if (global::System.Convert.ToInt32(settings.FrzlMaskBit.Value) != 32)
                       {
                        if (!string.IsNullOrEmpty(record.NOVOR.Value) && record.NOVOR.Value.Trim() != @"0")
                          {
                           searchParams.Fam = record.FAM_P.Value.Trim();
                           searchParams.Im = record.IM_P.Value.Trim();
                           if (!string.IsNullOrEmpty(record.OT_P.Value))
                              searchParams.Ot = record.OT_P.Value.Trim();
                          }
                        else
                          {
                           searchParams.Fam = record.FAM.Value.Trim();
                           searchParams.Im = record.IM.Value.Trim();
                           if (!string.IsNullOrEmpty(record.OT.Value))
                              searchParams.Ot = record.OT.Value.Trim();
                          }
                     }
                     // The common parameters are attached even when no block above filled them,
                     // for example with mask 32 when SNILS is empty.
                     searchParams.PersonCommonSearchParams = commonParams;
                     request.SearchParams = searchParams;
                     // The built request becomes the process result. For any other object type
                     // this case sets no result.
                     output.SetResult(process, request);
                     //7450: конец
                    }
                  break;
               // The criteria parameter is cast directly, so a wrong type throws and ends up in
               // the catch below. A pack is created only when the query finds records; with none,
               // no result is set.
               case @"FRZL_Process_PersonData":
                  {
                  //получаем параметры по обработке
                  var queryResult = new GEst.Expression.Query(@"IES.SCHET_ZAP", (GEst.Expression.Criteria)process.GetParameterValue(@"FrzlPersonDataLexemParameter")).Run();
                  //пакет сообщений для ФРЗЛ для массовых отправлений
                  global::IXRARIX.Entities.FRZL_MESSAGE_PACK pack = null;
                  //находим пакеты с SCHET_ZAP
                  if (queryResult.Count > 0)
                    {
                     //формируем пачку с сообщением по ФРЗЛ
                     pack = global::IXRARIX.Entities.FRZL_MESSAGE_PACK.GetInstance(true, null);
                     // Установим дату создания пакета
                     var now = global::System.DateTime.Now;
                     // A single timestamp is taken, so the pack and every message in it share the
                     // same creation moment.
                     pack.CreateDate.Value = now;
                     //На каждый пакет создаем 1 сообщение по ФРЗЛ
                     foreach (global::IXRARIX.Entities.SCHET_ZAP record in queryResult)
                       {
                        // Each message is created in the pack's apartment, so the single commit
                        // below saves the pack and all its messages together.
                        var zpMessage = global::IXRARIX.Entities.FRZL_MESSAGE_ZP.GetInstance(true, pack.Apartment);
                        zpMessage.FrzlMessagePack = pack;
                        zpMessage.SchetZap = record;
                        // Тип сообщения и ключи поиска - из параметров диаграммы (DIAG_FrzlProcessHandler)
                        if (process.GetParameterValue(@"MessageType") != null)
                           zpMessage.MessageType.Value = global::System.Convert.ToInt32(process.GetParameterValue(@"MessageType"));
                        // MessageType and BitKeyList are copied only when the parameter is
                        // present. When it is missing, the message keeps its default value.
                        if (process.GetParameterValue(@"BitKeyList") != null)
                           zpMessage.FrzlMaskBit.Value = global::System.Convert.ToInt32(process.GetParameterValue(@"BitKeyList"));
                        // Установим статус
                        zpMessage.Status.Value = 0;
                        // Установим дату создания
                        zpMessage.MessageDate.Value = now.Date;
                        // MessageDate holds only the date part, while MessageTime keeps the full
                        // timestamp.
                        zpMessage.MessageTime.Value = now;
                        // Добавим сообщение по ФРЗЛ в упаковку
                        pack.FrzlMessages.Add(zpMessage);
                       }
                     // The commit comes before SetResult, so a failed commit leaves no result and
                     // is only logged.
                     pack.Apartment.Commit();
                     // добавим в выходную переменную созданную упаковку
                     output.SetResult(process, pack);
                    }
                  // Leaving the braced case block ends the handling of this process.
                  break;
                  }
              }
           }
         catch (global::System.Exception ex)
           {
            // Exceptions from either branch are written with the process name at Fatal level and
            // then swallowed. The caller therefore sees no result rather than an error.
            TraceWrapper.WriteLine(
                        @"FRZL: Ошибка генерации запроса " + ex.ToString(),
                        process.Name,
                        RaldaVia.Common.Logging.LogLevel.Fatal
                        );
           }
        }
     }
  }
