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

        /// <summary>
        /// 缺陷名称是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistDefectName(string defectName, string id)
        {
            return Funs.DB.Base_Defect.Any(x => x.DefectName == defectName && (id == null || x.DefectId != id));
        }

        public static void AddDefect(Model.Base_Defect defect)
        {
            Funs.DB.Base_Defect.InsertOnSubmit(defect);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDefect(Model.Base_Defect defect)
        {
            var old = Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == defect.DefectId);
            if (old != null)
            {
                old.DefectName = defect.DefectName;
                old.DefectEngName = defect.DefectEngName;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
