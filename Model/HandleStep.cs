namespace Model
{
    /// <summary>
    /// One choice of a fixed list (id and name), such as the heat treatment types of a joint.
    /// </summary>
    public class HandleStep
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
