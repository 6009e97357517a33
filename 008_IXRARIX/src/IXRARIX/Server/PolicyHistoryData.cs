using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace IXRARIX.Server
{
    /// <summary>
    /// Запрос и ответ сервиса истории страхования (CheckPolicyService, операция GetPolicys): застрахованные по ФИО
    /// и дате рождения (yyyyMMdd), в ответе - их полисы.
    /// </summary>
    [XmlRoot("ULPATIENTS")]
    public class UlPatients : List<UlPatient>
    {
    }

    [XmlType("ULPATIENT")]
    public class UlPatient
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Patronymic { get; set; }
        public string BirthDay { get; set; }
        public List<UlPolicy> ULPOLICIES { get; set; }
    }

    [XmlType("ULPOLICY")]
    public class UlPolicy
    {
        public string OGRN_STRH { get; set; }
        public string OKATO_STRH { get; set; }
        public string NAMESTRH { get; set; }
        public string DATE_END { get; set; }
        public string DATE_STRHEND { get; set; }
    }

    /// <summary>
    /// Полис истории страхования, как его получает клиент (GetPolicyHistoryProcess).
    /// </summary>
    [Serializable]
    public class PolicyItem
    {
        public string InsuranceOGRN { get; set; }
        public string InsuranceOKATO { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// Запись XML в строку с объявлением кодировки UTF-8.
    /// </summary>
    public class UTF8StringWriter : StringWriter
    {
        public UTF8StringWriter(StringBuilder builder) : base(builder)
        {
        }

        public override Encoding Encoding => Encoding.UTF8;
    }
}
