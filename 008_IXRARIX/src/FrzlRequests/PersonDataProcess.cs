/*
 * Builds FRZL person-data requests from registry records, branching on the metadata name of the
 * incoming process. For FRZL_Processes on a FRZL_MESSAGE_ZP, it reads the linked SCHET_ZAP record
 * and the first company's FRZL_SEARCH_PARAMS setting and emits a getPersonDataHistoryRequest. For
 * FRZL_Process_PersonData, it collects the SCHET_ZAP records matched by a lexem filter into a new
 * FRZL_MESSAGE_PACK with one FRZL_MESSAGE_ZP per record, then saves, commits and emits the pack.
 * Any exception is logged and swallowed, so Execute never throws to its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTELIN;
using FRZL;
using GEst;
using GEst.Expression;
using IXRARIX;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using FRZL.FrzlService;

namespace FrzlRequests
{    
    internal sealed class PersonDataProcess : ProcessCore.ProcessHandlerBase
    {       
        /// <summary>
        /// Declares the process names this handler is bound to; Execute only acts on two of these
        /// names, so a new entry here does nothing until Execute gets a matching branch.
        /// </summary>
        public override List<ProcessMetadata.ProcessDescriptor> GetRequiredProcesses()
        {
           var modules = base.GetRequiredProcesses();
           modules.Add(new ProcessMetadata.ProcessDescriptor("FRZL_Processes", "IES.FRZL_MESSAGE_PACK"));
           modules.Add(new ProcessMetadata.ProcessDescriptor("FRZL_Processes", "IES.FRZL_MESSAGE"));
           modules.Add(new ProcessMetadata.ProcessDescriptor("FRZL_Process_PersonData", null));
           return modules;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                var mdu = process.GetMdName();
                if (mdu == "FRZL_Processes")
                {
                    //процесс "Отправить запрос на получение изменений по регистру ЗЛ государственного пенсионного страхования (страховщика)" 
                    if (process.GetEntity() is FRZL_MESSAGE entity)
                    {
                        // Only the ZP subtype carries a SCHET_ZAP; any other FRZL_MESSAGE returns
                        // without producing output.
                        FRZL_MESSAGE_ZP msg = (entity as FRZL_MESSAGE_ZP);
                        if (msg == null)
                            return;
                        // First() throws when no company settings exist; the outer catch logs that
                        // and no request is emitted.
                        var companySettings = CompanySettingsHolder.CurrentHolder.GetCompanySettingsList().First();
                        SCHET_ZAP zap = msg.SCHET_ZAP;
                        var request = new getPersonDataHistoryRequest();
                        request.Id = entity.Id;
                        var mainParams = new PersonDataHistorySearchParamsType();
                        var nestedParams = new PersonCommonSearchParamsType();                         
                        nestedParams.PcyData = new PcyData();

                        // A non-numeric DR_TIP code throws and is logged by the catch; numeric
                        // values outside 1 to 5 match no case, leaving PcyData without any
                        // identifying field.
                        Int32 DR_Tip = Convert.ToInt32(zap.DR_TIP.Code);

                        switch (DR_Tip)
                        {
                            case 1:
                                // For type 1, Snils is set only when present, while RegNum is
                                // always set, falling back to an empty string when ZPOLIS is
                                // empty.
                                nestedParams.PcyData.SpjCode = "С";
                                if (!string.IsNullOrEmpty(zap.SNILS))
                                    nestedParams.PcyData.Snils = String.IsNullOrEmpty(zap.SNILS) ? String.Empty : zap.SNILS;
                                nestedParams.PcyData.RegNum = String.IsNullOrEmpty(zap.ZPOLIS) ? String.Empty : zap.ZPOLIS;
                                break;
                            case 2:
                                nestedParams.PcyData.SpjCode = "В";
                                nestedParams.PcyData.PersonId = String.IsNullOrEmpty(zap.ZPOLIS) ? String.Empty : zap.ZPOLIS;
                                break;
                            // Types 3, 4 and 5 share one branch: the surname comes from FAM, and
                            // from ZPOLIS when FAM is empty.
                            case 3:
                            case 4:
                            case 5:
                                if (!String.IsNullOrEmpty(zap.FAM))
                                    nestedParams.PcyData.PersonSurName = String.IsNullOrEmpty(zap.FAM) ? String.Empty : zap.FAM;
                                else                                
                                    nestedParams.PcyData.PersonSurName = String.IsNullOrEmpty(zap.ZPOLIS) ? String.Empty : zap.ZPOLIS;
  
                                break;
                        }
                        // FRZL_SEARCH_PARAMS acts as a selector: 1 enables both the document block
                        // and the SNILS_DR block, 2 only the document block, 4 only SNILS_DR; for
                        // example 16 enables neither.
                        if (Convert.ToInt32(companySettings.FRZL_SEARCH_PARAMS) == 2 || Convert.ToInt32(companySettings.FRZL_SEARCH_PARAMS) == 1)
                        {
                            // With no DOCUMENT the whole DocIdentSerNum stays unset, even if
                            // series or number are filled.
                            if (zap.DOCUMENT != null) {
                                nestedParams.DocIdentSerNum = new PersonDocIdentSerNum();
                                nestedParams.DocIdentSerNum.DocType = zap.DOCUMENT.Id;
                                if (!String.IsNullOrEmpty(zap.S_DOCUMENT))
                                    nestedParams.DocIdentSerNum.DocSeries = String.IsNullOrEmpty(zap.S_DOCUMENT) ? String.Empty : zap.S_DOCUMENT;
                                nestedParams.DocIdentSerNum.DocNumber = String.IsNullOrEmpty(zap.N_DOCUMENT) ? String.Empty : zap.N_DOCUMENT;
                            }
                        }
                        if (Convert.ToInt32(companySettings.FRZL_SEARCH_PARAMS) == 4 || Convert.ToInt32(companySettings.FRZL_SEARCH_PARAMS) == 1)
                        {                            
                            if (!String.IsNullOrEmpty(zap.SNILS_DR))
                            {
                                nestedParams.SnilsDrData = new SnilsDrData();
                                nestedParams.SnilsDrData.DrPay = String.IsNullOrEmpty(zap.SNILS_DR) ? String.Empty : zap.SNILS_DR;
                                // COMMON_SNGV equal to "0" selects SNPU_DR as the claim code, and
                                // any other value, including empty, selects SNO_DR.
                                if (!String.IsNullOrEmpty(zap.COMMON_SNGV) && zap.COMMON_SNGV == "0")
                                    nestedParams.SnilsDrData.PcyClaimCodeGpsv = Convert.ToInt32(zap.SNPU_DR);
                                else
                                    nestedParams.SnilsDrData.PcyClaimCodeGpsv = Convert.ToInt32(zap.SNO_DR);
                            }
                        }
                        // Policy fields are filled for every setting except 16. COMMON_SNGV "0"
                        // takes SPOLIS, NPOLIS and EPOLIS; otherwise the _ENP variants are used.
                        // The state link is left unset rather than set to empty when its source is
                        // empty.
                        if (Convert.ToInt32(companySettings.FRZL_SEARCH_PARAMS) != 16)
                        {
                            if (!String.IsNullOrEmpty(zap.COMMON_SNGV) && zap.COMMON_SNGV == "0") 
                            {                            
                                mainParams.PcyMsNam = String.IsNullOrEmpty(zap.SPOLIS) ? String.Empty : zap.SPOLIS;
                                mainParams.PcyMsNum = String.IsNullOrEmpty(zap.NPOLIS) ? String.Empty : zap.NPOLIS;
                                if (!String.IsNullOrEmpty(zap.EPOLIS))
                                    mainParams.PcyMsStateLink = String.IsNullOrEmpty(zap.EPOLIS) ? String.Empty : zap.EPOLIS;
                            } 
                            else
                            {
                                mainParams.PcyMsNam = String.IsNullOrEmpty(zap.SPOLIS_ENP) ? String.Empty : zap.SPOLIS_ENP;
                                mainParams.PcyMsNum = String.IsNullOrEmpty(zap.NPOLIS_ENP) ? String.Empty : zap.NPOLIS_ENP;
                                if (!String.IsNullOrEmpty(zap.EPOLIS_ENP))
                                    mainParams.PcyMsStateLink = String.IsNullOrEmpty(zap.EPOLIS_ENP) ? String.Empty : zap.EPOLIS_ENP;
                            }                            
                        }
                        mainParams.Params = nestedParams;
                        request.SearchParams = mainParams;
                        // The built request is only handed to the process output here; this method
                        // does not send it anywhere.
                        output.AddOutputEntity(process, request);
                        
                        
                    }
                } else if(mdu == "FRZL_Process_PersonData")
                {
                    //процесс "Получить зачисление в Территорию Здоровья / прикрепление к МО по регистру ЗЛ государственного пенсионного страхования (по стране)"
                    var filter = DB_SYSTEM.Search(new Queries.EntityQuery("IES.SCHET_ZAP", (EntityModel.EntityField)(Lexem)process.GetLexemValue("FrzlPersonDataLexemParameter")) { IsTrusted = true });
                    FRZL_MESSAGE_PACK message = null;
                    // With no matching records, no pack is created and nothing is output.
                    if ((int)filter.Count()>0) {
                        message = FRZL_MESSAGE_PACK.Create(true, null);
                        // One captured time is shared by every message in the pack:
                        // ProcessStartDateTime gets it whole and ProcessDataActualTime gets its
                        // date part, so 14:30 on a day yields midnight of that day.
                        DateTime dt = DateTime.Now;
                        message.CreateDateTime.Value = dt;
                        foreach(SCHET_ZAP zap in filter)
                        {

                            // Each message is created in the pack's context and keyed to the pack
                            // before being added, so all of them are saved together with the pack.
                            var msg = FRZL_MESSAGE_ZP.Create(true, message.Context);
                            msg.SetPrimaryKey(message);
                            msg.SCHET_ZAP = zap;
                            msg.ALGORITM.Value = 0;
                            msg.IS_TERTIARY_ALGORITM_USED.Value = 0;
                            msg.ProcessDataActualTime.Value = dt.Date;
                            msg.ProcessStartDateTime.Value = dt;
                            message.SCHET_ZAPs.Add(msg);
                        }

                        // The pack is saved, moved to its forming phase, stamped with a fresh
                        // MessageDateTime that can be later than CreateDateTime, committed, and
                        // only then added to the output.
                        DB_SYSTEM.SaveEntity(message);
                        message.SetFormingPhase();
                        message.MessageDateTime.Value = DateTime.Now;
                        message.Transaction.Commit();
                        output.AddOutputEntity(process, message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Both branches end up here on failure; the full exception text is logged under
                // the process name and Execute returns normally.
                Log.Error("FRZL: Ошибка генерации запроса "+ex.ToString(), process.GetMdName(), LogLevel.Error);
            }
        }
    }
}
