/*
 * Schedules a process that deletes records flagged for deletion. For each root description held
 * for postponed deletion, Prepare queries rows whose IsDelete attribute is true and builds one
 * delete process per row from its key and object type. All of them run together as a single group
 * process, and any exception is logged rather than rethrown.
 */
using GEst.Common;
using IXRARIX.Entities.Processes;
using IXRARIX.Server.Holders;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;

namespace IXRARIX.Server.Handlers;

internal class ScheduledProcessHandler : BaseHandler
{
    /// <summary>
    /// The constant serves both as the process name matched in Prepare and as the log category for
    /// failures.
    /// </summary>
    public const string DeleteMarkedSchets = nameof(DeleteMarkedSchets);

    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> keys = base.GetProcessKeys();

        // Appends to the base handler's keys so its processes stay registered.
        keys.Add(new ProcessKey(DeleteMarkedSchets, null));

        return keys;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        switch (process.Name)
        {
            case DeleteMarkedSchets:
            {
                try
                {
                    var deletedObjects = PostponedDeleteEntityHolder.CurrentHolder.RootDescriptions;
                    var processList = new List<Process>();
                    foreach (var objectDescription in deletedObjects)
                    {
                        // Only the primary key and ObjectType columns are selected, in that order,
                        // so each row is read as entity[0] and entity[1] below.
                        var query = new GEst.Expression.QueryValue
                        {
                            EntityName = objectDescription.Name,
                            Condition = new GEst.Expression.Criterion(
                                new GEst.Expression.Path(
                                    new GEst.Expression.StepString(objectDescription.Attributes["IsDelete"].Name)),
                                new GEst.Expression.ConstOperand(true)),
                            Value = new GEst.Expression.LexemList(new GEst.Expression.Path
                                (new GEst.Expression.StepString(objectDescription.PrimaryKey.Name)), new GEst.Expression.Path
                                    (new GEst.Expression.StepString(objectDescription.Attributes["ObjectType"].Name)))
                        };

                        using (RaldaVia.Server.Holders.DataAccessEntryHolder.BypassDataAccessSection())
                        {
                            using var iterator = new QueryValueIterator(query, true);
                            var entities = iterator.Iterate<object[]>(e => e);
                            foreach (var entity in entities)
                            {
                                // The type column must hold a boxed int; anything else throws, and
                                // the catch below then drops the whole batch.
                                var objectDesk = BaseObject.GetObjectDescription((int)entity[1]);
                                var id = new KernelId(objectDesk, entity[0]);
                                processList.Add(PostponedDeleteEntityByOrderProcess.Create(id));
                            }
                        }
                    }

                    // Created and run even when nothing matched, with an empty list.
                    var groupProcess = GEst.Processes.GroupProcess.Create(processList);
                    groupProcess.SeparateRunOfGroupProcess = true;
                    groupProcess.Run();
                }
                catch (Exception ex)
                {
                    // Failures are only logged; processes built before the error never run.
                    TraceWrapper.WriteLine(ex.ToString(), DeleteMarkedSchets, LogLevel.Error);
                }

                break;
            }
        }
    }
}
