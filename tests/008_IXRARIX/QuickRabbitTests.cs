using System;
using System.Linq;
using System.Text;
using GEst;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using RaldaVia.Server.BL;
using IXRARIX.Entities;
using IXRARIX.Server;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Exceptions;
using Xunit;

namespace Tests.IesServer
{
	public class QuickRabbitTests
	{
		static QuickRabbitTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		// RabbitClient publishes to the queue's Output exchange on the local broker (.ci/run starts rabbitmq-server):
		// a JSON message under the given routing key, an XML File as its raw bytes under the file's name.
		[Fact]
		public void RabbitClientPublishesToTheQueueExchangeAndLogsTheSend()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			RaldaVia.Common.Process.Runner = new ApplicationServer(new string[0]);
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var queue = RABBIT_QUEUE.GetInstance(true, new Apartment());
			queue.ServerName.Value = "127.0.0.1";
			queue.UserName.Value = "guest";
			queue.Password.Value = "guest";
			queue.Output.Value = "ies.quick-rabbit";

			IConnection connection;
			try { connection = RabbitClient.GetConnectionFactory(queue).CreateConnection(); }
			catch (BrokerUnreachableException e) { throw new Exception("No RabbitMQ broker on 127.0.0.1:5672 (start rabbitmq-server)", e); }
			using (connection)
			using (IModel channel = connection.CreateModel())
			{
				channel.ExchangeDeclare("ies.quick-rabbit", ExchangeType.Topic);
				string name = channel.QueueDeclare().QueueName;
				channel.QueueBind(name, "ies.quick-rabbit", "#");

				new RabbitClient().Send(queue, "420001", new ErrorPacket("OmsSchetImport", false) { ID = "S1", Error = "нет полиса" }, "SchetResult");
				new RabbitClient().Send(queue, "ignored", new IXRARIX.Server.File("ACT_420001.xml", Encoding.UTF8.GetBytes("<ACT/>")), "File", ContentType.XML);

				BasicGetResult json = channel.BasicGet(name, true), xml = channel.BasicGet(name, true);
				Assert.Equal(("420001", "JSON", "Cyrizo.IES", true), (json.RoutingKey, json.BasicProperties.ContentType, json.BasicProperties.AppId, json.BasicProperties.Persistent));
				var body = JObject.Parse(Encoding.UTF8.GetString(json.Body.ToArray()));
				Assert.Equal(("S1", "нет полиса"), ((string)body["ID"], (string)body["Error"]));
				Assert.Equal(("ACT_420001.xml", "ACT_420001.xml", "<ACT/>"), (xml.RoutingKey, xml.BasicProperties.Type, Encoding.UTF8.GetString(xml.Body.ToArray())));
			}
			var logs = Apartment.Root.GetObjects("IES.LOG_ROW_DATA_BUS").Cast<LOG_ROW_DATA_BUS>().Where(l => l.QueueName.Value == "127.0.0.1:ies.quick-rabbit").ToList();
			Assert.Equal(new[] { "420001", "ACT_420001.xml" }, logs.Select(l => l.RoutingKey.Value).OrderBy(k => k, StringComparer.Ordinal).ToArray());
		}

		// A message sent as XML is read from its bytes by an XML reader (its declaration names the bytes' encoding).
		[Fact]
		public void AnXmlMessageIsReadFromItsBytes()
		{
			byte[] body = RabbitClient.GetContent(new ErrorPacket("OmsSchetImport", false) { ID = "S1", Error = "нет полиса" }.GetJsonObject(), ContentType.XML);

			var doc = new System.Xml.XmlDocument();
			doc.Load(new System.IO.MemoryStream(body));
			Assert.Contains("нет полиса", doc.DocumentElement.InnerText);
		}
	}
}
