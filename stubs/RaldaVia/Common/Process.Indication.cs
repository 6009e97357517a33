// Stand-in for the framework's process, client side (RaldaVia.Common.Process): the progress display
// of a long process with the period (ms) at which the client asks for its state.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public int IndicationRefreshPeriod { get; private set; }

        public void SetIndicationMode(bool usePercentMode, bool allowCancel, bool localProcess, int refreshPeriod, string message)
        {
            IndicationRefreshPeriod = refreshPeriod;
            SetIndicationMode(usePercentMode, allowCancel, localProcess, message);
        }
    }
}
