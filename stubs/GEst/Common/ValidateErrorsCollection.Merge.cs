// Stands in for the framework's GEst.Common.ValidateErrorsCollection: the errors of a validation as one list,
// each with its text.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Common
{
	public partial class ValidateErrorsCollection
	{
		public static IEnumerable<ValidateError> MergeValidations(ValidateErrorsCollection errors)
		{
			return errors == null ? Enumerable.Empty<ValidateError>() : errors.ToList();
		}
	}

	public partial class ValidateError
	{
		public string ErrorText
		{
			get { return ToString(); }
		}
	}
}
