using System.IO;
using System.Xml.Serialization;

namespace IXRARIX.SmevData
{
	/// <summary>
	/// Чтение данных запроса СМЕВ3 из XML загруженного файла.
	/// </summary>
	public static class SmevDataDeserializer
	{
		public static T Deserialize<T>(byte[] content)
		{
			using (var stream = new MemoryStream(content))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}
	}
}
