/*
 * Concrete task handler that adds no members to TaskHandlerBase.
 */
namespace App.Stubs
{
    public class DefaultTaskHandler : TaskHandlerBase
    {
    }
}
