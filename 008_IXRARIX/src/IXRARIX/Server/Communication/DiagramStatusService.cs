using System;
using GEst.Expression;
using IXRARIX.Entities;

namespace IXRARIX.Communication
{
    /// <summary>
    /// Сервис получения статуса счета в диаграмме: стадия (ProcessItemID) объекта процесса счета.
    /// </summary>
    public class DiagramStatusService : IDiagramStatusService
    {
        public Guid? GetStatus(Guid schetId)
        {
            var query = new Query(PROCESS_OBJECT_SCHET._Entity) { Top = 1 };
            query.Condition = new Criterion(PROCESS_OBJECT_SCHET.sipSchet, new ConstOperand(schetId));
            foreach (PROCESS_OBJECT_SCHET pos in query.Run())
            {
                return pos.ProcessItemID.Value;
            }
            return null;
        }
    }
}
