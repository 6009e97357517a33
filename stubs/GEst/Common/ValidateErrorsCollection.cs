// Stand-in for the framework's GEst.Common.ValidateErrorsCollection: the errors InternalValidate
// finds, one message per object and attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;

namespace GEst.Common
{
	[Serializable]
	public partial class ValidateError
	{
		public BaseObject Object { get; set; }
		public string Attribute { get; set; }
		public string Message { get; set; }

		public override string ToString()
		{
			return (Attribute == null ? "" : Attribute + ": ") + Message;
		}
	}

	[Serializable]
	public partial class ValidateErrorsCollection : IEnumerable<ValidateError>
	{
		private readonly List<ValidateError> errors = new List<ValidateError>();

		public int Count { get { return errors.Count; } }

		/// <summary>The message for the object's attribute; setting it adds or replaces the error.</summary>
		public string this[BaseObject bo, string attribute]
		{
			get { return Find(bo, attribute)?.Message; }
			set
			{
				ValidateError error = Find(bo, attribute);
				if (error == null)
					errors.Add(error = new ValidateError { Object = bo, Attribute = attribute });
				error.Message = value;
			}
		}

		public string this[BaseObject bo, StepString step]
		{
			get { return this[bo, step.Name]; }
			set { this[bo, step.Name] = value; }
		}

		private ValidateError Find(BaseObject bo, string attribute)
		{
			return errors.FirstOrDefault(e => e.Object == bo && e.Attribute == attribute);
		}

		public void Add(BaseObject bo, string attribute, string message)
		{
			this[bo, attribute] = message;
		}

		public void RemoveErrorMessage(BaseObject bo, string attribute)
		{
			errors.RemoveAll(e => e.Object == bo && e.Attribute == attribute);
		}

		/// <summary>Adds another collection's errors to this one.</summary>
		public void Join(ValidateErrorsCollection other)
		{
			if (other != null)
				foreach (ValidateError error in other)
					this[error.Object, error.Attribute] = error.Message;
		}

		public IEnumerator<ValidateError> GetEnumerator() { return errors.ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override string ToString()
		{
			return string.Join(Environment.NewLine, errors);
		}
	}
}
