// Stands in for the FRZL SOAP service's message types (FRZL.FrzlService): the requests that FrzlCreateProcessHandler
// builds and the answers that FrzlResponseProcessHandler reads, with only the members they use.
using System;

namespace FRZL.FrzlService
{
    public partial class CommonRequestType
    {
        public string ExternalRequestId { get; set; }
    }

    public partial class getPersonDataHistoryRequest : CommonRequestType
    {
        public PersonDataHistorySearchParamsType SearchParams { get; set; }
    }

    public partial class getInsuranceStatusRequest : CommonRequestType
    {
    }

    [Flags]
    public enum listOfShow1
    {
        Person = 1,
        OmsPolicy = 2,
        Dudl = 4,
        Attach = 8,
        Contact = 16,
        Snils = 32
    }

    public partial class PersonDataHistorySearchParamsType
    {
        public bool IncludeHistory { get; set; }
        public listOfShow1 ListOfShow { get; set; }
        public PersonCommonSearchParamsType PersonCommonSearchParams { get; set; }
        public string Fam { get; set; }
        public string Im { get; set; }
        public string Ot { get; set; }
    }

    public partial class PersonCommonSearchParamsType
    {
        public PcyData PcyData { get; set; }
        public PersonDocIdentSerNum PersonDocIdentSerNum { get; set; }
        public SnilsDrData SnilsDrData { get; set; }
    }

    public partial class PcyData
    {
        public string Enp { get; set; }
        public string PcyType { get; set; }
        public string PcySer { get; set; }
        public string PcyNum { get; set; }
        public string TmpCertNum { get; set; }
    }

    public partial class PersonDocIdentSerNum
    {
        public string DocType { get; set; }
        public string DocSer { get; set; }
        public string DocNum { get; set; }
    }

    public partial class SnilsDrData
    {
        public string Snils { get; set; }
        public DateTime BirthDate { get; set; }
    }

    public partial class CommonResponseType
    {
        public ResponseErrorData[] errors { get; set; }
    }

    public partial class ResponseErrorData
    {
        public string code { get; set; }
        public string value { get; set; }
        public string tag { get; set; }
        public string message { get; set; }
    }

    public partial class getPersonDataResponse : CommonResponseType
    {
        public PersonData pd { get; set; }
    }

    public partial class getInsuranceStatusResponse : CommonResponseType
    {
        public StatusData status { get; set; }
    }

    public partial class registerAttachResponse1 : CommonResponseType
    {
        public registerAttachResponse registerAttachResponse { get; set; }
    }

    public partial class registerAttachResponse
    {
        public CurrAttach currAttach { get; set; }
    }

    public partial class PersonData
    {
        public Person[] person { get; set; }
        public Attach[] attach { get; set; }
        public PersonDocIdent1[] dudl { get; set; }
        public SnilsData[] snils { get; set; }
        public OmsPolicy[] policy { get; set; }
    }

    /// <summary>What every part of an answer tells of its source.</summary>
    public partial class ResponseItemType
    {
        public string descr { get; set; }
        public string dsource { get; set; }
        public string dsourceType { get; set; }
    }

    public partial class Person
    {
        public string firstName { get; set; }
        public string surname { get; set; }
        public string patronymic { get; set; }
        public DateTime birthDay { get; set; }
        public DateTime deathDate { get; set; }
        public bool deathDateSpecified { get; set; }
        public string birthOksm { get; set; }
        public string gender { get; set; }
    }

    public partial class Attach : ResponseItemType
    {
        public string areaType { get; set; }
        public string areaId { get; set; }
        public string attachMethod { get; set; }
        public DateTime dateAttachB { get; set; }
        public DateTime dateAttachE { get; set; }
        public bool dateAttachESpecified { get; set; }
        public string moId { get; set; }
        public string moCode { get; set; }
        public string moFId { get; set; }
        public string snilsDoctor { get; set; }
        public string doctorId { get; set; }
        public DateTime doctorSince { get; set; }
        public bool doctorSinceSpecified { get; set; }
        public string moOkato { get; set; }
        public string attachStatus { get; set; }
    }

    public partial class CurrAttach : Attach
    {
        public string enp { get; set; }
    }

    public partial class PersonDocIdent1 : ResponseItemType
    {
        public string dudlSer { get; set; }
        public string dudlNum { get; set; }
        public DateTime dudlDateB { get; set; }
        public DateTime dudlDateE { get; set; }
        public bool dudlDateESpecified { get; set; }
        public string dudlType { get; set; }
        public string issuer { get; set; }
        public string issuerOksm { get; set; }
        public string ctznOksm { get; set; }
        public bool noCitizenship { get; set; }
        public string surname { get; set; }
        public string patronymic { get; set; }
        public string firstName { get; set; }
        public DateTime birthDay { get; set; }
        public string birthplace { get; set; }
        public string gender { get; set; }
        public string birthOksm { get; set; }
        public string dudlStatus { get; set; }
        public string dost { get; set; }
    }

    public partial class SnilsData : ResponseItemType
    {
        public string snils { get; set; }
    }

    public partial class OmsPolicy : ResponseItemType
    {
        public string pcySer { get; set; }
        public string pcyNum { get; set; }
        public string enpCalc { get; set; }
        public string enp { get; set; }
        public DateTime pcyDateB { get; set; }
        public DateTime pcyDateE { get; set; }
        public bool pcyDateESpecified { get; set; }
        public DateTime pcyDateH { get; set; }
        public bool pcyDateHSpecified { get; set; }
        public DateTime pcyDateT { get; set; }
        public bool pcyDateTSpecified { get; set; }
        public DateTime pcyDateEnpCalc { get; set; }
        public bool pcyDateEnpCalcSpecified { get; set; }
        public DateTime pcyDatePr { get; set; }
        public bool pcyDatePrSpecified { get; set; }
        public string pcyType { get; set; }
        public string pcyStatus { get; set; }
        public string okato { get; set; }
        public string gender { get; set; }
        public string insurName { get; set; }
        public string insurfName { get; set; }
        public string insurOgrn { get; set; }
        public string insurfOgrn { get; set; }
        public string insurCode { get; set; }
        public string insurfCode { get; set; }
        public DateTime insurfDate { get; set; }
        public bool insurfDateSpecified { get; set; }
        public string tmpcertNum { get; set; }
        public DateTime tmpcertDateB { get; set; }
        public bool tmpcertDateBSpecified { get; set; }
        public DateTime tmpcertDateE { get; set; }
        public bool tmpcertDateESpecified { get; set; }
        public string uekNum { get; set; }
        public string pcyCategory { get; set; }
        public string surname { get; set; }
        public string patronymic { get; set; }
        public string firstName { get; set; }
        public DateTime birthDay { get; set; }
        public bool birthDaySpecified { get; set; }
        public string blankNum { get; set; }
    }

    public partial class StatusData
    {
        public string fio { get; set; }
        public DateTime birthDay { get; set; }
        public bool birthDaySpecified { get; set; }
        public string gender { get; set; }
        public string policyType { get; set; }
        public string policySer { get; set; }
        public string policyNumEnp { get; set; }
        public string policyStatus { get; set; }
        public string smo { get; set; }
        public string terr { get; set; }
        public DateTime policyValidFrom { get; set; }
        public DateTime policyValidTo { get; set; }
        public bool policyValidToSpecified { get; set; }
    }
}
