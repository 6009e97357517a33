/*
 * Declares a sealed process handler that adds no members to its base.
 */
using ProcessHandlers;

namespace Placeholders
{
    sealed class PlaceholderProcess : ProcessHandlerBase
    {
    }
}
