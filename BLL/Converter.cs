namespace BLL
{
    /// <summary>
    /// Named by a using alias of the weld report pages (using Converter = BLL.Converter); no member is called.
    /// </summary>
    public static class Converter
    {
    }
}
