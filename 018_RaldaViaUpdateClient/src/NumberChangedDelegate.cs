/*
 * Callback for reporting a new byte count, total or downloaded so far.
 */
namespace RaldaVia.Update.Client
{
    public delegate void NumberChangedDelegate(int number);
}
