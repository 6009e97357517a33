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
            var process = new Process(Name, file);
            process.SetParameterValue(pInfoType, "Fss");
            return process.Run();
        }
    }
}
