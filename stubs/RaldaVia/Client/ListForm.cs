// Stands in for the framework's other list and form API (RaldaVia.Client): ListFormParameters and ListForm.ShowForm
// (the modal choice of an object of a class that meets a condition, its context's attributes then loaded),
// Schemas.Filter (the objects of a class that meet a condition, ordered, at most MaxResults) and WFManager
// (an object's or a form's open-form process, shown at once or handed back to run).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.UI;
using GEst.UI.Common;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;

namespace RaldaVia.Client
{
	public partial class ListFormParameters
	{
		public string ClassName { get; set; }
		public string HeaderText { get; set; }
		public bool FilterMode { get; set; }
		public string FilterModeName { get; set; }
		public ILexem LogicalCondition { get; set; }
		/// <summary>Attributes loaded into the chosen object.</summary>
		public BeginEditContext Context { get; set; }
	}

	public static partial class ListForm
	{
		/// <summary>The object chosen in the class's list (of those meeting the condition), or null.</summary>
		public static object ShowForm(ListFormParameters parameters)
		{
			var list = new StandardListForm
			{
				Parameters = new StandardListFormParameters
				{
					Entity = parameters.ClassName,
					Title = parameters.FilterMode ? parameters.FilterModeName : parameters.HeaderText,
					Condition = parameters.LogicalCondition
				}
			};
			BaseObject chosen = Utility.ShowForm(MainForm.Form, list, null, true) as BaseObject;
			if (chosen != null && parameters.Context != null)
			{
				chosen.LoadPropertyValue(parameters.Context);
				chosen.UpdateView();
			}
			return chosen;
		}
	}

	public static partial class Schemas
	{
		public partial class Filter
		{
			private readonly string className;
			private BeginEditContext context = new BeginEditContext();
			private readonly List<KeyValuePair<ILexem, bool>> orders = new List<KeyValuePair<ILexem, bool>>();

			public Filter(string className)
			{
				this.className = className;
			}

			public ILexem LogicalCondition { get; set; }

			/// <summary>At most this many objects (0: all).</summary>
			public int MaxResults { get; set; }

			/// <summary>The objects are read from the shared store, which keeps them.</summary>
			public bool IntializeCache { get; set; }

			public BeginEditContext GetContext() { return context; }

			public void SetContext(BeginEditContext value) { context = value; }

			public void AddOrder(ILexem lexem, bool descending)
			{
				orders.Add(new KeyValuePair<ILexem, bool>(lexem, descending));
			}

			public List<BaseObject> DoSearch()
			{
				IEnumerable<BaseObject> found = new Query(className) { Condition = LogicalCondition }.Run().Cast<BaseObject>();
				IComparer<object> comparer = Comparer<object>.Create(Operand.Compare);
				IOrderedEnumerable<BaseObject> sorted = null;
				foreach (var order in orders)
				{
					ILexem lexem = order.Key;
					System.Func<BaseObject, object> key = bo => Operand.Values(bo, lexem).FirstOrDefault();
					sorted = sorted == null
						? (order.Value ? found.OrderByDescending(key, comparer) : found.OrderBy(key, comparer))
						: (order.Value ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer));
				}
				List<BaseObject> result = (sorted ?? found).ToList();
				return MaxResults > 0 ? result.Take(MaxResults).ToList() : result;
			}
		}
	}

	public static partial class WFManager
	{
		/// <summary>Opens the object's form (navigation to a related object).</summary>
		public static Process GetProcessGoToPartner(BaseObject partner)
		{
			return OpenFormProcess.Create(partner);
		}

		public static Process GetShowFormProcess(BaseObject data, bool modal, string context)
		{
			return OpenFormProcess.Create(data, modal, context);
		}

		/// <summary>The form's open process (modal when asked), to be run.</summary>
		public static Process DoFormExec(IForm form, bool modal)
		{
			Process process = OpenFormProcess.Create(form);
			process.Context["ForceModal"] = modal;
			return process;
		}

		/// <summary>Shows the form over its data; the data when it is closed with OK, else null.</summary>
		public static object ShowFormEdit(IForm form, bool modal)
		{
			object result = Utility.ShowForm(MainForm.Form, form, null, modal);
			return !modal || Equals(result, System.Windows.Forms.DialogResult.OK) ? form.Data : null;
		}

		public static ProcessOutput ShowFormEdit(BaseObject data, bool modal, string context = null)
		{
			return OpenFormProcess.Run(data, modal, context);
		}
	}
}
