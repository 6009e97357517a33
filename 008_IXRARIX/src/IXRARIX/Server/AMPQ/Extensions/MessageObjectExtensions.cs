using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace IXRARIX.Server.AMPQ.Extensions
{
	/// <summary>
	/// Reading a message object from one node of a received message: a dictionary built by another
	/// message object, or a JSON object parsed from the queue, whose whole numbers are read as Int32
	/// when they fit, as the queue reader reads the message's top level.
	/// </summary>
	public static class MessageObjectExtensions
	{
		public static void FillFromJsonNode(this IMessageObject message, object node)
		{
			var obj = node as IDictionary<string, object>;
			if (obj == null)
			{
				obj = new Dictionary<string, object>();
				foreach (var pair in (JObject)node)
					obj[pair.Key] = pair.Value is JValue value ? ToValue(value) : pair.Value;
			}
			message.FillFromJsonObject(obj);
		}

		private static object ToValue(JValue value)
		{
			if (value.Type == JTokenType.Integer && value.Value is long number && number >= int.MinValue && number <= int.MaxValue)
				return (int)number;
			return value.Value;
		}
	}
}
