namespace BLL
{
    /// <summary>
    /// Named by a using alias of the procedure image page (using AttachFile = BLL.AttachFile); no member is called.
    /// </summary>
    public static class AttachFile
    {
    }
}
