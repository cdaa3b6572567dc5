namespace BLL
{
    /// <summary>
    /// A project in the check record print tree, with whether it has unprinted requests.
    /// </summary>
    public class BaseProjectOutput
    {
        public string ProjectId { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public int isExists { get; set; }
    }
}
