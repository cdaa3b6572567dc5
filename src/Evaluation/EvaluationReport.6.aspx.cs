namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
    }
}
