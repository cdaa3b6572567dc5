using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welders (HJGL_BS_Welder).
    /// </summary>
    public static class HJGL_PersonManageService
    {
        /// <summary>
        /// Adds a welder; a new id is given when the welder has none.
        /// </summary>
        public static void AddBSWelder(Model.HJGL_BS_Welder welder)
        {
            if (string.IsNullOrEmpty(welder.WED_ID))
            {
                welder.WED_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_Welder));
            }
            Model.SGGLDB db = Funs.DB;
            db.HJGL_BS_Welder.InsertOnSubmit(welder);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the welder's personal fields (those the welder synchronisation and the edit form set).
        /// </summary>
        public static void UpdateBSWelder(Model.HJGL_BS_Welder welder)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_Welder newWelder = db.HJGL_BS_Welder.FirstOrDefault(x => x.WED_ID == welder.WED_ID);
            if (newWelder != null)
            {
                newWelder.WED_Code = welder.WED_Code;
                newWelder.WED_Name = welder.WED_Name;
                newWelder.WED_Unit = welder.WED_Unit;
                newWelder.WED_Sex = welder.WED_Sex;
                newWelder.IdentityCard = welder.IdentityCard;
                newWelder.WED_WorkCode = welder.WED_WorkCode;
                newWelder.WED_IfOnGuard = welder.WED_IfOnGuard;
                newWelder.WED_Remark = welder.WED_Remark;
                newWelder.MaxHanTiao = welder.MaxHanTiao;
                newWelder.MaxWeldingWire = welder.MaxWeldingWire;
                newWelder.IsOAM = welder.IsOAM;
                db.SubmitChanges();
            }
        }
    }
}
