/*
 * Handles a process action by recording a "Delete" change under the process's key, but only when
 * the action is Execute and the process's entity is a ProcessEntry.
 */
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Server;

namespace ProcessCommands
{
    class ProcessDeleteHandler : ProcessHandlerBase
    {
        public override void Handle( ProcessAction action, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output )
        {
            if ( action == ProcessAction.Execute )
            {
                var entity = ProcessHelpers.Entities.GetEntity( process );
                
                // Any other entity type, including null, registers nothing, since the is test is
                // false for null.
                if( entity is ProcessEntry ){
                   ProcessHelpers.Changes.Register(ProcessHelpers.Keys.GetKey( process ), "Delete");
                }
            }
        }
    }
}
