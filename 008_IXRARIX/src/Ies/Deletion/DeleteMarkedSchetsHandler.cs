/*
 * Finds every record flagged for deletion across the entity types held by PostponedDeleteHolder
 * and submits them all as one delete-only process. Execute acts only when the process is named
 * "DeleteMarkedSchets", the name GetOperations adds to the base list. For each type it reads the
 * key and ObjectType of rows whose IsDelete is true. Each row becomes a child process, and all the
 * children go into one parent process that is submitted and loaded.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using System.Collections.Generic;
using RaldaVia.SDProcessing.Server;
using RaldaVia.Entities;
using IXRARIX.Entities;
using System.Data;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using GEst.Expression;
using ProcessCore;
using ProcessModel;
using ExpressionCore;
using FilterModel;
using ValueModel;
using PostponedDeleteHolders;

namespace Ies.Deletion
{
    internal class DeleteMarkedSchetsHandler: ProcessHandlerBase
    {
        public override List<ProcessDescriptor> GetOperations()
        {
            // Extends the base handler's operation list instead of replacing it, adding the one
            // name Execute reacts to.
            var list = base.GetOperations();
            list.Add(new ProcessDescriptor("DeleteMarkedSchets", null));
            return list;
        }
        
        public override void Execute(Process process, ProcessOutput p_plocOut)
        {
            if(StringOperations.Equals(ProcessOperations.GetName(process), "DeleteMarkedSchets"))
            {
                try {
                IEnumerable<ImportContext> entityTypes = PostponedDeleteHolder.instance.EntityTypes;
                List<Process> childrenToRemove = new List<Process>();
                foreach (var entityType in entityTypes)
                {
                    var query = new EntityRecord();
                    query.EntityName = entityType.Name;
                    // Only rows whose IsDelete property equals true are selected.
                    query.Filter = new FilterCondition(new Path(new PropertyAccess(entityType.Properties["IsDelete"].Name)), new ConstantValue(true));
                    // The field list puts the key first and ObjectType second, so the reader below
                    // takes the Guid from index 0 and the type name from index 1.
                    query.Fields = new CompositeFilter(new PathSegment[]
                    {
                        new Path(new PropertyAccess(entityType.KeyProperty.Name)),
                        new Path(new PropertyAccess(entityType.Properties["ObjectType"].Name))
                    });
                    using (ReadableContext.Open())
                    {
                        using (var command = new DataReaderSupport(query, null))
                        {
                            using (IDataReader reader = command.ExecuteReader(null))
                            {
                                while (reader.Read())
                                {
                                    // The type comes from each row's own ObjectType value, not
                                    // from the entity type being queried.
                                    var type = ImportContext.GetByFQN(reader.GetString(1));
                                    var iteminfo = new ValidationError(type, reader.GetGuid(0));
                                    childrenToRemove.Add(ProcessMessageHelper.NewProcess(iteminfo));
                                }
                            }
                        }
                    }
                }
                // Rows from every entity type go into this one parent process, which is still
                // built and submitted when no row matched.
                Process deleteProcess = ProcessMessageHelper.NewProcess(childrenToRemove);
                deleteProcess.DeleteOnly = true;
                ProcessOperations.SubmitAndLoad(deleteProcess);
                }
                catch(Exception x) 
                {
                    // Any failure, even part way through the loop, is logged as critical and
                    // swallowed, so nothing already collected is submitted and the caller gets no
                    // exception.
                    Logger.Write(StringOperations.ToString(x), "DeleteMarkedSchets", LogLevel.Critical);
                }
            }
        }
    }

}
