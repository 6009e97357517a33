using System.Xml;

namespace RaldaVia.Update.Client
{
    /// <summary>
    /// Represents the classes that apply and roll back single update items.
    /// </summary>
    public interface IHandler
    {
        /// <summary>
        /// Called in reverse order, only for items whose ApplyItem returned.
        /// </summary>
        void ApplyItem(string appFolder, string tmpFolder, XmlElement item);

        void RollbackItem(string appFolder, string tmpFolder, XmlElement item);
    }
}
