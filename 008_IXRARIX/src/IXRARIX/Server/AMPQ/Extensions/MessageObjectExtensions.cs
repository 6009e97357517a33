using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace IXRARIX.Server.AMPQ.Extensions
{
	/// <summary>
	/// Reading a message object from one node of a received message: a dictionary built by another
	/// message object, or a JSON object parsed from the queue.
	/// </summary>
	public static class MessageObjectExtensions
	{
		public static void FillFromJsonNode(this IMessageObject message, object node)
		{
			var obj = node as IDictionary<string, object> ?? ((JObject)node).ToObject<Dictionary<string, object>>();
			message.FillFromJsonObject(obj);
		}
	}
}
