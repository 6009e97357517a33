// Stands in for the framework's GEst.Expression.Criterion (part): a criterion built field by field (Type the
// operator, Exp1 the left operand, Exp2 the right).
namespace GEst.Expression
{
	public partial class Criterion
	{
		public Criterion() : this(null, null, CriterionOperator.Equal) { }

		public CriterionOperator Type { get { return Operator; } set { Operator = value; } }
		public ILexem Exp1 { get { return Left; } set { Left = value; } }
		public ILexem Exp2 { get { return Right; } set { Right = value; } }
	}
}
