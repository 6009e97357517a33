// Stands in for CoreWCF's configuration of the service model (CoreWCF.Configuration, not served on NuGet): the
// binding elements of the application's <system.serviceModel> section, read through System.ServiceModel's own.
using System.Collections.Generic;
using System.Linq;

namespace CoreWCF.Configuration
{
	public partial interface IStandardBindingElement
	{
		string Name { get; }
	}

	public partial class ServiceModelSectionGroup
	{
		public BindingsSection Bindings { get; private set; }

		public static ServiceModelSectionGroup GetSectionGroup(System.Configuration.Configuration configuration)
		{
			var group = System.ServiceModel.Configuration.ServiceModelSectionGroup.GetSectionGroup(configuration);
			return group == null ? null : new ServiceModelSectionGroup { Bindings = new BindingsSection(group.Bindings) };
		}
	}

	public partial class BindingsSection
	{
		public BindingsSection(System.ServiceModel.Configuration.BindingsSection section)
		{
			BasicHttpBinding = new BindingCollectionElement(section.BasicHttpBinding.Bindings.Cast<System.ServiceModel.Configuration.StandardBindingElement>().Select(b => b.Name));
		}

		public BindingCollectionElement BasicHttpBinding { get; private set; }
	}

	public partial class BindingCollectionElement
	{
		public BindingCollectionElement(IEnumerable<string> names)
		{
			Bindings = names.Select(name => (IStandardBindingElement)new NamedBinding(name)).ToList();
		}

		public List<IStandardBindingElement> Bindings { get; private set; }

		private sealed class NamedBinding : IStandardBindingElement
		{
			public NamedBinding(string name) { Name = name; }

			public string Name { get; private set; }
		}
	}
}
