using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Загрузка сведений из внешних источников: процесс ImportOuterInfoProcess, загружаемый файл - объект процесса,
    /// вид сведений - параметр InfoType (008's starter keys its ImportOuterInfoProcessHandler, which no file holds).
    /// </summary>
    public static class ImportOuterInfoProcess
    {
        public const string Name = "ImportOuterInfoProcess";
        public const string pInfoType = "InfoType";

        /// <summary>Файл ФСС (FSSClientModule).</summary>
        public static ProcessOutput LoadFss(FSS_FILE file)
        {
            return Create("Fss", file).Run();
        }

        /// <summary>Файлы пакета ПФР: содержимое файлов и номер пакета (ImportClientModule).</summary>
        public static ProcessOutput LoadPFR(string[] files, string packageNumber)
        {
            var process = Create("PFR", files);
            process.SetParameterValue("PackageNumber", packageNumber);
            return process.Run();
        }

        /// <summary>Дополнительный файл (ответ) ПФР к пакету.</summary>
        public static ProcessOutput LoadPFRAdditional(PFR_PACK pack, string file, string packageNumber)
        {
            var process = Create("PFRAdditional", pack);
            process.SetParameterValue("File", file);
            process.SetParameterValue("PackageNumber", packageNumber);
            return process.Run();
        }

        /// <summary>Обработка результатов пакета ПФР (процесс, запускаемый клиентом в фоне).</summary>
        public static Process CreateProcessingPFR(PFR_PACK pack)
        {
            return Create("ProcessingPFR", pack);
        }

        /// <summary>DBF-файл ЗАГС: содержимое и имя файла.</summary>
        public static ProcessOutput LoadZAGS(byte[] content, string fileName)
        {
            var process = Create("ZAGS", content);
            process.SetParameterValue("FileName", fileName);
            return process.Run();
        }

        /// <summary>Сообщения в ЕРЗ по умершим пакета ЗАГС.</summary>
        public static ProcessOutput ProcessingDeadInfoToERZ(ZAGS_PACK pack)
        {
            return Create("DeadInfoToERZ", pack).Run();
        }

        /// <summary>Обработка запроса ЕРЗ (PolicyERZClientModule: по его типу сообщения) и её отмена.</summary>
        public static ProcessOutput ProcessingZAGS_Cancel_ERZ(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingZAGS_Cancel_ERZ", message).Run(); }
        public static ProcessOutput ProcessingZAGS_Cut_ERZ(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingZAGS_Cut_ERZ", message).Run(); }
        public static ProcessOutput ProcessingZAGS_ERZ(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingZAGS_ERZ", message).Run(); }
        public static ProcessOutput ProcessingPFR_ERZ(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingPFR_ERZ", message).Run(); }
        public static ProcessOutput ProcessingZAGSCancel_ERZ_UNDO(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingZAGSCancel_ERZ_UNDO", message).Run(); }
        public static ProcessOutput ProcessingCansel_Cut_ERZ(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingCansel_Cut_ERZ", message).Run(); }
        public static ProcessOutput ProcessingZAGS_ERZ_UNDO(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingZAGS_ERZ_UNDO", message).Run(); }
        public static ProcessOutput ProcessingPFR_ERZ_UNDO(FOMS_MESSAGE_TYPE_ZP message) { return Create("ProcessingPFR_ERZ_UNDO", message).Run(); }

        static Process Create(string infoType, object data)
        {
            var process = new Process(Name, data);
            process.SetParameterValue(pInfoType, infoType);
            return process;
        }
    }
}
