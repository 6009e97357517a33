/*
 * Concrete process handler that only inherits ProcessHandlerBase and calls its parameterless
 * constructor.
 */
namespace App.Defaults
{
    public class DefaultProcessHandler : ProcessHandlerBase
    {
        public DefaultProcessHandler() : base()
        {
        }
    }
}
