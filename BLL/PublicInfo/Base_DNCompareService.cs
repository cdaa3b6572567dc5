using System.Linq;

namespace BLL
{
    /// <summary>
    /// Nominal size against outside diameter (Base_DNCompare).
    /// </summary>
    public static class Base_DNCompareService
    {
        public static Model.Base_DNCompare GetDNCompareByDNCompareId(string id)
        {
            return Funs.DB.Base_DNCompare.FirstOrDefault(x => x.DNCompareId == id);
        }

        public static void DeleteDNCompareByDNCompareId(string id)
        {
            var old = Funs.DB.Base_DNCompare.FirstOrDefault(x => x.DNCompareId == id);
            if (old != null)
            {
                Funs.DB.Base_DNCompare.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
