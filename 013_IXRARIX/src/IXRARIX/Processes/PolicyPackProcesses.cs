using System;
using System.Collections.Generic;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Загрузка пакета полисов (оплиста) из файла: процесс LoadPP, содержимое файла - объект процесса. Результат:
    /// null - загружен, строка - протокол ФЛК, исключение - ошибка.
    /// </summary>
    public static class LoadPP
    {
        /// <summary>
        /// Откуда загружен пакет (POLICY_PACK.Source).
        /// </summary>
        public enum From
        {
            FOMS = 0,
            OnServerStandAlone = 1
        }

        public static object Run(byte[] content, string fileName, From from, string output = null)
        {
            var process = new Process("LoadPP", content);
            process.SetParameterValue("Filename", fileName);
            process.SetParameterValue("From", from);
            process.SetParameterValue("Output", output);
            return process.Run()[process];
        }
    }

    /// <summary>
    /// Приём пакета полисов без обращения к ФФОМС (ValidateInALRITOProcessOffline, процедура sp_AcceptPolicys).
    /// </summary>
    public static class ValidateInALRITO
    {
        public static ProcessOutput RunOffline(POLICY_PACK pack, COMPANY_SETTINGS settings)
        {
            return new Process("ValidateInALRITOProcessOffline", pack).Run();
        }
    }

    /// <summary>
    /// Ответ транспорту на пакет полисов: архив его реестра (процесс CreateRabbitRepListFile).
    /// </summary>
    public static class CreateRabbitRepListFile
    {
        public static List<IMessageObject> Run(POLICY_PACK pack)
        {
            var process = new Process("CreateRabbitRepListFile", pack);
            return process.Run()[process] as List<IMessageObject>;
        }
    }

    /// <summary>
    /// Номер временного свидетельства полиса (процесс GenTempCert, ID полиса - объект процесса).
    /// </summary>
    public static class GenTempCertProcess
    {
        public static object Run(Guid policyId)
        {
            var process = new Process("GenTempCert", policyId);
            return process.Run()[process];
        }
    }

    /// <summary>
    /// Пакет полисов, загруженный из XML оплиста (процесс LoadPolicyPackFile).
    /// </summary>
    public static class LoadPolicyPackFileProcess
    {
        public static POLICY_PACK Run(string xml)
        {
            var process = new Process("LoadPolicyPackFile", xml);
            return process.Run()[process] as POLICY_PACK;
        }
    }

    /// <summary>
    /// Пакет полисов для рассылки, дополненный полисом застрахованного (процесс CreatePolicyPackFile).
    /// </summary>
    public static class CreatePolicyPackFileProcess
    {
        public static POLICY_PACK Run(Guid policyPackId, INSURED_POLICY insuredPolicy)
        {
            var process = new Process("CreatePolicyPackFile", insuredPolicy);
            process.SetParameterValue("PolicyPackID", policyPackId);
            return process.Run()[process] as POLICY_PACK;
        }
    }
}
