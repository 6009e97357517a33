// Stands in for the framework's GEst.IRequestAttribute: an object that a lexem is evaluated on outside the
// entity layer (a report's result file when its file name template is filled in).
namespace GEst
{
	public partial interface IRequestAttribute
	{
	}
}
