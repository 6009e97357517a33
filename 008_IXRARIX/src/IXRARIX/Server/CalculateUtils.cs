using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    public static class CalculateUtils
    {
        /// <summary>
        /// Удаляет у законченного случая данные по КСЛП
        /// </summary>
        /// <param name="process">Связка процессов с БД</param>
        /// <param name="sluch">Законченный случай</param>
        public static void DeleteKslp(List<RaldaVia.Common.Process> process, SCHET_SLUCH sluch)
        {
            if (process != null)
            {
                // Only records with a non-empty KOEF_TYPE are queued; others stay on the case.
                IEnumerable<TARIFF_KOEF_DATA> useData = sluch.TariffKoefDatas.OfType<TARIFF_KOEF_DATA>().Where(x => !x.KOEF_TYPE.IsEmpty);

                foreach (var data in useData)
                {
                    // Deletes are only queued here; the caller runs them later.
                    process.Add(KernelDeleteProcess.Create(data));
                }
            }
        }

        /// <summary>
        /// Создает у законченного случая данные по КСЛП
        /// </summary>
        /// <param name="process">Связка процессов с БД</param>
        /// <param name="sluch">Законченный случай</param>
        /// <param name="ci">Рассчитаный коэфициент КСЛП</param>
        public static void CreateKslp(List<RaldaVia.Common.Process> process, SCHET_SLUCH sluch, CoefficentInfo ci)
        {
            // With a null process list, not even the in-memory child is added.
            if (process != null)
            {
                var koef = (TARIFF_KOEF_DATA)(object)sluch.TariffKoefDatas.AddNewChild();
                koef.KOEF.Value = ci.Coefficent;
                koef.KOEF_TYPE.Value = ci.Info;

                // The record is already attached to the case; this insert persists it.
                process.Add(KernelInsertProcess.Create(koef));
            }
        }
    }
}
