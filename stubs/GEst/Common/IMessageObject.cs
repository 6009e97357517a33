// Stands in for the framework's queue message contracts (IMessageObject, IRoutedObject): an object sent
// through a message queue as a dictionary under its type name, and the routing of its answer.
using System.Collections.Generic;

namespace GEst.Common
{
    public partial interface IMessageObject
    {
        string TypeName { get; }

        IDictionary<string, object> GetJsonObject();

        void FillFromJsonObject(IDictionary<string, object> obj);
    }

    public partial interface IRoutedObject
    {
        string RoutingKey { get; set; }

        string AnswerTo { get; set; }

        string ReplyTo { get; set; }
    }
}
