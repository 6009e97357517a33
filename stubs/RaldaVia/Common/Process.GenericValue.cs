// Stands in for the framework's process (RaldaVia.Common.Process), a parameter's value read as its type
// (the cast fails on a value of another type; a missing parameter gives the type's default).
namespace RaldaVia.Common
{
    public partial class Process
    {
        public T GetParameterValue<T>(string name)
        {
            object value = GetParameterValue(name);
            return value == null ? default(T) : (T)value;
        }
    }
}
