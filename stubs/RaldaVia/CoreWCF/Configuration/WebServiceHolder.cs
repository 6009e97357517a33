// Stands in for the framework's web service host (RaldaVia.CoreWCF.Configuration.WebServiceHolder): the SOAP
// services that schemas add by contract name; when the server's appSettings "WebServicesUrl" is set, each is
// hosted there (basic HTTP binding, address = that URL + the contract name).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;

namespace RaldaVia.CoreWCF.Configuration
{
	public partial class WebServiceHolder
	{
		public static WebServiceHolder CurrentHolder { get; } = new WebServiceHolder();

		private readonly Dictionary<string, ServiceHost> hosts = new Dictionary<string, ServiceHost>();

		public void AddService(string name, string description, Type type)
		{
			string url = ConfigurationManager.AppSettings["WebServicesUrl"];
			if (string.IsNullOrEmpty(url))
				return;
			var contract = type.GetInterfaces().FirstOrDefault(i => i.IsDefined(typeof(ServiceContractAttribute), false)) ?? type;
			var host = new ServiceHost(type, new Uri(url.TrimEnd('/') + "/" + name));
			host.AddServiceEndpoint(contract, new BasicHttpBinding(), "");
			host.Open();
			hosts[name] = host;
		}
	}
}
