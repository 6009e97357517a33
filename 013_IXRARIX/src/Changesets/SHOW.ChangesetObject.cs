/*
 * Defines a serializable change-tracking entity that adds two quick-action buttons to a toolbar.
 * CreateNew builds an instance bound to a definition, a session and a key value. CreateCopy builds
 * one from the data name alone. AddCustomButtons creates each button, sets its flags, then appends
 * it to the toolbar with an assembly name and an icon resource path.
 */
#region Imports declarations

using System;
using System.Runtime.Serialization;

using EntityModels;

#endregion

namespace Changesets
{
    [Serializable]
    public class ChangesetObject : ChangeTrackingObject //объект трекинга для истории действий
    {
        #region Constructors

        public ChangesetObject()
        {
        }

        protected ChangesetObject(string DataName)
            : base(DataName)
        {
        }

        protected ChangesetObject(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ChangesetObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region User code

        protected override EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
        {
            // Returning this type keeps instances made through the base factory as ChangesetObject
            // rather than the base type.
            return new ChangesetObject(od, apartment, pkValue);
        }

        /// <summary>
        /// Возвращает пустой объект
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            // Only the data name is passed on, so the copy carries none of this instance's values,
            // as the summary says.
            return new ChangesetObject(Runtime2.EntityHelper.GetDataName(this));
        }

        public override void AddCustomButtons(ChangeContext tb, EntityInstance instance, string ActionPath, ChangeInfo changeInfo)
        {
            // The same variable is reused for the second button once the first has been appended.
            QuickActionButton red_button = new QuickActionButton("Просмотр изменений", "ShowChangesetDetails");
            Runtime2.ButtonAppendSetter.SetAppend(red_button, true);
            // Only the first button gets the prepend flag; the second gets the append flag alone.
            Runtime2.ButtonPrependSetter.SetPrepend(red_button, true);
            
            // Each icon is named by an assembly and an embedded resource path, and the two buttons
            // take their icons from different assemblies.
            Runtime2.ToolbarBuilder.AppendQuickAction(tb, red_button, "IXRARIX.Client", "IXRARIX.Client.Resources.ViewChanges.ico");

            red_button = new QuickActionButton("Открыть форму объекта", "ShowHistoryForm");
            Runtime2.ButtonAppendSetter.SetAppend(red_button, true);
            
            Runtime2.ToolbarBuilder.AppendQuickAction(tb, red_button, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
        }
        #endregion
    }
}
