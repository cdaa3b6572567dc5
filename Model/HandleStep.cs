namespace Model
{
    /// <summary>
    /// A heat treatment step (code and name) for the process type lists; not a table.
    /// </summary>
    public class HandleStep
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
