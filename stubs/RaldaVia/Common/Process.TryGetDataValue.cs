// Stands in for the framework's process (RaldaVia.Common.Process): whether a data value is kept under a key.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public bool TryGetDataValue(string key, out object value)
        {
            value = null;
            return dataValues != null && dataValues.TryGetValue(key, out value);
        }
    }
}
