using System;
using System.Collections.Generic;
using System.Linq;
using PostponedProcesses;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.DataAccess;
using RaldaVia.Entities;
using RaldaVia.Server.DataAccess.RDBMS;

/// <summary> Обработчик процесса - удаление связанных объектов
/// </summary>
internal class DeleteEntityByOrderProcessor : PostponedProcess
{
    /// <summary> Список процессов
    /// </summary>
    public override List<ProcessDescriptor> GetProcessNames()
    {
        var lst = base.GetProcessNames();
        lst.Add(new ProcessDescriptor("DeleteEntityByOrderProcess", null));
        return lst;
    }

    /// <summary> Определение команды удаления
    /// </summary>
    /// <param name="schemaName"></param>
    /// <param name="entity"></param>
    /// <returns></returns>
    protected override string BuildDeleteCommand(string schemaName, EntityDescriptor entity)
    {
        var sql = "DELETE t0\r\n";
        // The schema text is expected to contain "FROM"; everything from it onward becomes the
        // FROM clause, and a missing "FROM" makes IndexOf return -1 so Substring throws.
        var deleteFromClause = schemaName.Substring(schemaName.IndexOf("FROM"));

        return sql + deleteFromClause;
    }

    /// <summary> Формирование сценария на выполнение
    /// </summary>
    /// <param name="commands"></param>
    /// <returns></returns>
    protected override string BuildCommandScript(List<(int order, string statement)> commands)
    {
        // Commands are sorted by descending order so higher-order statements run first; for
        // example orders 1, 3, 2 run as 3, 2, 1.
        commands.Sort((a, b) => b.order.CompareTo(a.order));
        // Duplicate statements are dropped after sorting, so each text runs once, at its first
        // position.
        return SqlExecutionUnit.AddReturning2(SqlExecutionHelper.MultiCommandsAssemblingCore, commands.Select(oc => oc.statement).Distinct());
    }
}
