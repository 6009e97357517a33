/*
 * Recalculates fact periods for a loaded schet. For "FactCalculationDiagramProcess" on
 * PROCESS_OBJECT_SCHET, it uses the currently open fact calculation setting to run
 * RecalculateFactPeriodsProcess for that one schet. It logs the warning count and the critical
 * error list from the result. Initialize caches the component info of FactCalcSettingHolder, and
 * Prepare resolves the holder from it, so Initialize must run first.
 */
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик бинарных процессов для схемы ОМС
    /// </summary>
    public class FactCalcOnDiagramSchetProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", nameof(FactCalcOnDiagramSchetProcessHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("FactCalculationDiagramProcess", "IES.PROCESS_OBJECT_SCHET"));
            return keys;
        }

        ComponentInfo _factCalcSettingHolderInfo;
        
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _factCalcSettingHolderInfo = info.Provider.GetComponentInfo(FactCalcSettingHolder.Key);
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Objects of another type, or a schet process with no Schet, skip straight to
            // base.Prepare.
            if ((BaseObject)process.Object is PROCESS_OBJECT_SCHET schetProc && schetProc.Schet is not null)
            {
                //получаем активный расчётный период
                
                if (_factCalcSettingHolderInfo.Get<FactCalcSettingHolder>().TryGetOpenSetting(out var fcset))
                {
                    // The calculation runs for exactly one setting ID and one schet ID.
                    var factSettingsIDs = new Guid[] { fcset.FactCalcSettingID.Value } ;
                    var schetIDs = new Guid[] {schetProc.Schet.SchetID.Value};
                    var calcProcess = RecalculateFactPeriodsProcess.Create(factSettingsIDs, schetIDs);
                    ProcessOutput processoutput = calcProcess.Run();

                    // The warning count is logged only when WARNINGS holds an int.
                    if (processoutput["WARNINGS"] is int errorCount)
                    {
                        TraceWrapper.WriteLine($"Ошибок сопоставления - {errorCount}", "Результаты расчета факта по счёту", RaldaVia.Common.Logging.LogLevel.Warning);
                    }

                    // Errors are joined with ";\n". For example, the list ["a","b"] is logged as a
                    // count of 2 followed by "a;\nb".
                    if (processoutput["ERROR_LIST"] is List<string> errList)
                    {
                        TraceWrapper.WriteLine($"Критических ошибок - {errList.Count}:\n{string.Join(";\n", errList)}", "Результаты расчета факта по счёту", RaldaVia.Common.Logging.LogLevel.Error);
                    }
                }
                else
                {
                    // Without an open calculation period, only this message is logged and no
                    // calculation runs.
                    TraceWrapper.WriteLine("Для загруженного счета не открыт расчётный период");
                }



            }

            // base.Prepare runs whether or not the calculation took place.
            base.Prepare(process, processOutput);
        }
    }
}
