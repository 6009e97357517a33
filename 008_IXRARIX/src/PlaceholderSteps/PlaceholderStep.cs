/*
 * Declares an internal process step that adds no members to AProcessStart.
 */
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace PlaceholderSteps
{
    class PlaceholderStep : AProcessStart
    {
    }
}
