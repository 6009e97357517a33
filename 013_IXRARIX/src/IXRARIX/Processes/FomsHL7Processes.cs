using System;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Запросы в ЕРЗ (PolicyERZClientModule): процесс сообщения HL7 с его параметрами; no 008 component handles the
    /// ERZ exchange.
    /// </summary>
    public static class FOMS_HL7_ZP2_Process
    {
        public const string Name = "FOMS_HL7_ZP2_Process";

        /// <summary>Список лиц, восстанавливаемых (2) или снимаемых (3) с учёта.</summary>
        public static ProcessOutput Run(int type)
        {
            var process = new Process(Name);
            process.SetParameterValue("Type", type);
            return process.Run();
        }
    }

    public static class FOMS_HL7_ZP4_Process
    {
        public const string Name = "FOMS_HL7_ZP4_Process";

        /// <summary>Список лиц, умерших на другой территории, за период.</summary>
        public static ProcessOutput Run(DateTime dateBegin, DateTime dateEnd)
        {
            var process = new Process(Name);
            process.SetParameterValue("DateBegin", dateBegin);
            process.SetParameterValue("DateEnd", dateEnd);
            return process.Run();
        }
    }

    public static class FOMS_HL7_ZP6_Process
    {
        public const string Name = "FOMS_HL7_ZP6_Process";

        /// <summary>Список работающих застрахованных лиц за период года (FOMS_MESSAGE_TYPE_ZP.Period) по признаку.</summary>
        public static ProcessOutput Run(int period, int mask, int year)
        {
            var process = new Process(Name);
            process.SetParameterValue("Period", period);
            process.SetParameterValue("Mask", mask);
            process.SetParameterValue("Year", year);
            return process.Run();
        }
    }

    public static class FOMS_HL7_A08_Process
    {
        public const string Name = "FOMS_HL7_A08_Process";

        public enum SubTypes
        {
            SendZGS_ERZ,
            SendPFR_ERZ
        }

        /// <summary>Ответ в ЕРЗ (A08) на запрос.</summary>
        public static ProcessOutput Run(FOMS_MESSAGE_TYPE_ZP message, SubTypes subType)
        {
            var process = new Process(Name, message);
            process.SetParameterValue("SubType", subType.ToString());
            return process.Run();
        }
    }
}
