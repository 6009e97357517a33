/*
 * Defines a changeset-history record type on top of ChangesetEntityBase. Its constructors forward
 * unchanged to the base. The two factory overrides make the framework produce ObjectHistoryEntity
 * instances rather than base instances. AddViewMenuItems adds two commands that require a selected
 * row.
 */
using System;
using RaldaVia.Entities;
using Domain;
using Records;
using Sessions;

namespace ChangesetHistory
{
    [Serializable]
    public class ObjectHistoryEntity: ChangesetEntityBase
    {
        public ObjectHistoryEntity()
        {
        }

        protected ObjectHistoryEntity(string DataName)
            : base(DataName)
        {
        }

        protected ObjectHistoryEntity(ObjectDefinition od, Partition apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ObjectHistoryEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override DataRecord CreateInstance(ObjectDefinition definition, Partition partition, object key)
        {
            return new ObjectHistoryEntity(definition, partition, key);
        }

        /// <summary>
        /// Builds the copy from the data name alone, so this method passes none of the current
        /// record's field values along.
        /// </summary>
        protected override DataRecord Duplicate()
        {
            return new ObjectHistoryEntity(this.DataName);
        }

        public override void AddViewMenuItems(CommandMenu menu, DataRecord record, string viewName, ViewContext context)
        {
            // Only this first command is flagged IsDefault, and both commands require a selection
            // before they apply.
            MenuCommand command = new MenuCommand("Просмотр изменений", "ShowChangesetDetails");
            command.RequiresSelection = true;
            command.IsDefault = true;
            // The icon arguments name an assembly and an embedded resource path, and the two
            // commands take their icons from different assemblies.
            menu.Add(command, "WELTELIN.Client", "WELTELIN.Client.Resources.ViewChanges.ico");
            // The variable is reassigned only after the first command has already been handed to
            // menu.Add.
            command = new MenuCommand("Открыть форму объекта", "ShowHistoryForm");
            command.RequiresSelection = true;
            menu.Add(command, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
        }
    }
}
