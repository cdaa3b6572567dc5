using System.Collections.Generic;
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

        public static Model.HJGL_BS_Welder GetWelderByWenId(string welderId)
        {
            return Funs.DB.HJGL_BS_Welder.FirstOrDefault(x => x.WED_ID == welderId);
        }

        public static Model.HJGL_BS_Welder GetWelderByIdentityCard(string identityCard)
        {
            return Funs.DB.HJGL_BS_Welder.FirstOrDefault(x => x.IdentityCard == identityCard);
        }

        /// <summary>
        /// True when another welder (not welderId) has the welder code.
        /// </summary>
        public static bool IsExistWEDCode(string code, string welderId)
        {
            return Funs.DB.HJGL_BS_Welder.Any(x => x.WED_Code == code && (welderId == null || x.WED_ID != welderId));
        }

        /// <summary>
        /// True when another welder (not welderId) has the identity card number.
        /// </summary>
        public static bool IsExistIdentityCard(string identityCard, string welderId)
        {
            return Funs.DB.HJGL_BS_Welder.Any(x => x.IdentityCard == identityCard && (welderId == null || x.WED_ID != welderId));
        }

        public static void DeleteBSWelder(string welderId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_Welder welder = db.HJGL_BS_Welder.FirstOrDefault(x => x.WED_ID == welderId);
            if (welder != null)
            {
                db.HJGL_BS_Welder.DeleteOnSubmit(welder);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Stores the welder's fingerprint templates (template#finger, joined by @).
        /// </summary>
        public static void WelderFinger(string welderId, string myFinger)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_Welder welder = db.HJGL_BS_Welder.FirstOrDefault(x => x.WED_ID == welderId);
            if (welder != null)
            {
                welder.MyFinger = myFinger;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The welders with a registered fingerprint (the project argument is the one the caller passes; welders are not kept per project).
        /// </summary>
        public static List<Model.HJGL_BS_Welder> GetFingerWelderList(string projectId)
        {
            return Funs.DB.HJGL_BS_Welder.Where(x => x.MyFinger != null && x.MyFinger != "").ToList();
        }

        /// <summary>
        /// Saves whether the welder's face pictures have been taken.
        /// </summary>
        public static void UpdateBSWelderIsFaceTrain(Model.HJGL_BS_Welder welder)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_Welder newWelder = db.HJGL_BS_Welder.FirstOrDefault(x => x.WED_ID == welder.WED_ID);
            if (newWelder != null)
            {
                newWelder.IsFaceTrain = welder.IsFaceTrain;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The welders the plan names (text: code and name, value: id).
        /// </summary>
        public static FineUIPro.ListItem[] GetWelderByUsingPlan(string usingPlanId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan plan = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (plan == null)
            {
                return new FineUIPro.ListItem[0];
            }
            var welders = db.HJGL_BS_Welder.Where(x => x.WED_ID == plan.UsingManOne || x.WED_ID == plan.UsingManTwo).ToList();
            return welders.Select(x => new FineUIPro.ListItem(x.WED_Code + "-" + x.WED_Name, x.WED_ID)).ToArray();
        }
    
        /// <summary>
        /// The welders of the project: saved in it (HJGL_BS_Welder.ProjectId) or given to it (Project_Welder, SelectWelder).
        /// </summary>
        static IQueryable<Model.HJGL_BS_Welder> ProjectWelders(string projectId)
        {
            var db = Funs.DB;
            return db.HJGL_BS_Welder.Where(x => x.ProjectId == projectId || db.Project_Welder.Any(p => p.ProjectId == projectId && p.WED_ID == x.WED_ID));
        }

        /// <summary>
        /// The welders of the project as a list: name, welder id.
        /// </summary>
        public static FineUIPro.ListItem[] GetProjectWelderList(string projectId)
        {
            return ProjectWelders(projectId).OrderBy(x => x.WED_Code).ToList()
                .Select(x => new FineUIPro.ListItem(x.WED_Name, x.WED_ID)).ToArray();
        }

        /// <summary>
        /// The welders of the project as a list: welder code, welder id.
        /// </summary>
        public static FineUIPro.ListItem[] GetProjectWelderCodeList(string projectId)
        {
            return ProjectWelders(projectId).OrderBy(x => x.WED_Code).ToList()
                .Select(x => new FineUIPro.ListItem(x.WED_Code, x.WED_ID)).ToArray();
        }
    }
}
