// Stands in for the framework's process (RaldaVia.Common.Process), a parameter read as its type: false when
// the parameter is not set or holds a value of another type.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public bool TryGetParameterValue<T>(string name, out T value)
        {
            object raw;
            if (TryGetParameterValue(name, out raw) && raw is T)
            {
                value = (T)raw;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
