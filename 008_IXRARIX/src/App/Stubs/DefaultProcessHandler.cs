/*
 * Adds nothing to ProcessHandlerBase, so all behaviour comes from the base class.
 */
using b00c1b26e3eb4462bb03a392cf20c922;

namespace App.Stubs
{
    internal class DefaultProcessHandler : ProcessHandlerBase
    {

    }
}
