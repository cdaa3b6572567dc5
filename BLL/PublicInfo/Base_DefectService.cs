using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld defect natures (Base_Defect).
    /// </summary>
    public static class Base_DefectService
    {
        public static Model.Base_Defect GetDefectByDefectId(string id)
        {
            return Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == id);
        }

        public static void DeleteDefectByDefectId(string id)
        {
            var old = Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == id);
            if (old != null)
            {
                Funs.DB.Base_Defect.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
