/*
 * Concrete model type that adds only a public parameterless constructor to ModelBase.
 */
using System.Linq.Expressions;
using e83d5a12e41748858c1b2486ec4d5f06;

namespace Models
{
	public class DefaultModel : ModelBase
	{
		public DefaultModel() : base() { }
	}
}
