namespace Model
{
    /// <summary>
    /// A joint and whether its heat treatment / hardness test passed, as the point selection page lists them.
    /// </summary>
    public class HJGLPointManageCheckIsOk
    {
        public string Id { get; set; }
        public bool? IsOK { get; set; }
    }
}
