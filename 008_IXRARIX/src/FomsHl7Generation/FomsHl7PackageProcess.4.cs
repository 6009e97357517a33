using FOMS_HL7.PersonTemplate.Builders;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.TargetClasses;
using IXRARIX.Entities;
using IXRARIX.Entities.TFOMSentitites;
using NHapi.Base.Parser;
using TFOMS.GVP.Facades.Reporting.Entities;
using TFOMS.GVP.Model;
using TFOMS.GVP.Services;
using RaldaVia.Objects;

namespace FomsHl7Generation
{
    internal sealed class FomsHl7PackageProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Fills the header, event, report period and region, then one event-specific block: П20
        /// gives an ENP list, П21 gives per-person PID records, П27 gives PFR counts. Any other
        /// event code gets only the common fields.
        /// </summary>
        private ZPI_ZWI BuildZpiMessage(FOMS_MESSAGE_TYPE_ZWI task, COMPANY_SETTINGS company)
        {
            ZPI_ZWI zpi_zwi = new ZPI_ZWI();
            zpi_zwi.Msh.InitByDefault(zpi_zwi);
            zpi_zwi.Msh.Identificator = task.ZWI_ID.ToString();
            zpi_zwi.Evn.CodeReasonEvent = task.MESSAGE_TYPE.ToString();
            zpi_zwi.Evn.DateRegistrationEvent = task.MESSAGE_DATE.ToString("yyyy-MM-dd");
            zpi_zwi.ZWP.PeriodCode.FiveDigitCode = task.REPORT_MONTH.ToString();
            zpi_zwi.ZWP.ReportYear = task.REPORT_YEAR.ToString();
            zpi_zwi.ZWP.Region.FiveDigitCode = CompanyMethods.GetSmoRegionId62(CompanyMethods.GetCompanyMO(company)).ToString();

            //если кодом-Событием сообщения является событие «П20» «On demand представления списка СНИЛС только загруженных в процессе ЮЛ или мероприятия в период»
            if (task.MESSAGE_TYPE.ToString() == "П20")
            {
                zpi_zwi.PFR = null;
                ZWL con1_zwl = new ZWL();
                foreach (PFR_SNILS SS in task.PFR_SNILS_LIST)
                {
                    // A null ENP is written as the literal "TEST-with-null", so every list entry
                    // is kept and the list length always matches PFR_SNILS_LIST.
                    con1_zwl.EnpList.Add(SS.ENP?.ToString() ?? "TEST-with-null");
                }
                // All ENPs go into a single ZWL segment, added even when the list is empty.
                zpi_zwi.ZWLList.Add(con1_zwl);
                

            }

            //Если кодом-Событием сообщения является событие «П21» «On demand предоставление данных по списку СНИЛС по запросу в отношении уже ранее загруженных в РС ЕРЗ данных»
            else if (task.MESSAGE_TYPE.ToString() == "П21")
            {
                zpi_zwi.PFR = null; //как для П20 блок PFR будет пустым
                foreach (PFR_SNILS SS in task.PFR_SNILS_LIST)
                {
                    //заполняем данные по пациенту
                    MessagePid MP = new();
                    // Each person gets two identifiers: the TIP/IP pair and a PEN identifier taken
                    // from IC.
                    MP.BirthDay = SS.IM_R.ToString("yyyy-MM-dd");
                    MP.Sex = SS.IM_POL.ToString();
                    //заполенение полей идентификатора: СНИЛС, Тип, Значение
                    MP.IdentificatorsList.Add(new Identificators { identificatorType = SS.TIP.ToString(), identificator = SS.IP.ToString(), enp = null });
                    //заполенение полей идентификатора: PEN, Тип, Значение
                    MP.IdentificatorsList.Add(new Identificators { identificatorType = "PEN", identificator = SS.IC.ToString(), enp = null });
                    //Заполняем полную информацию по пациенту, так как в нашем случае эта информация пришла
                    MP.FioList.Add(new Fio(new Surname(SS.FAM.ToString()), SS.IM.ToString(), SS.OT.ToString(), "L"));
                    MP.Nationality = null; //В нашем случае поле Nationality не нужно, на момент последних редакций спецификации, хоть и обязательное поле
                    zpi_zwi.PidList.Add(MP);
                }
            }

            //Если кодом-Событием сообщения является событие «П27» «On demand подтверждения о подготовке к отправке файла, содержащего запрошенную информацию по списку СНИЛС на текущую дату»
            else if (task.MESSAGE_TYPE.ToString() == "П27")
            {
                // Unlike П20 and П21, PFR is not cleared here and is written to, so it must be
                // non-null after construction. Counts come from the first envelope.
                zpi_zwi.PFR.FoundCount = SELECT_FROM_PFR_SNILS.SNILS_GetFoundCount(task._PFR_ENVELOPE.FIRST()).ToString();
                zpi_zwi.PFR.NotFoundCount = SELECT_FROM_PFR_SNILS.SNILS_GetNotFoundCount(task._PFR_ENVELOPE.FIRST()).ToString();
                // The total is found plus not-found, recomputed by calling both queries again,
                // e.g. 7 found and 3 not found gives "10".
                zpi_zwi.PFR.TotalCount = (SELECT_FROM_PFR_SNILS.SNILS_GetFoundCount(task._PFR_ENVELOPE.FIRST()) + SELECT_FROM_PFR_SNILS.SNILS_GetNotFoundCount(task._PFR_ENVELOPE.FIRST())).ToString();
            }
            return zpi_zwi;
        }
    }
}
