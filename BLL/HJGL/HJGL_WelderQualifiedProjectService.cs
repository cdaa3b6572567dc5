/*
 * Keeps welders' qualified items in HJGL_BS_WelderQualifiedProject and sets the IsSync marks on
 * OAM_User and OAM_UesrQualified rows. Each method puts Funs.DB into one local, loads the rows it
 * works on, changes them and submits in the same call, so nothing stays pending between calls.
 * Item fields are written by two methods: UpdateWelderQualifiedProject copies the code, date and
 * range fields, while UpdateWelderQualifiedLimitDate writes the date with the steel-structure and
 * demoted-use marks, which the first one never touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Qualified items of welders (HJGL_BS_WelderQualifiedProject) and the sync marks of the welder
    /// records taken over from the other system (OAM_User, OAM_UesrQualified).
    /// </summary>
    public static class HJGL_WelderQualifiedProjectService
    {
        public static void AddWelderQualifiedProject(Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject)
        {
            // Only a null or empty id is replaced through SQLHelper.GetNewID; a given id is
            // inserted as it is.
            if (string.IsNullOrEmpty(welderQualifiedProject.WelderQualifiedProjectId))
            {
                welderQualifiedProject.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
            }
            Model.SGGLDB db = Funs.DB;
            db.HJGL_BS_WelderQualifiedProject.InsertOnSubmit(welderQualifiedProject);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the item's code, limit date and the welding range worked out from the code.
        /// </summary>
        public static void UpdateWelderQualifiedProject(Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject)
        {
            Model.SGGLDB db = Funs.DB;
            // A missing id leaves the table unchanged without any error.
            Model.HJGL_BS_WelderQualifiedProject item = db.HJGL_BS_WelderQualifiedProject.FirstOrDefault(x => x.WelderQualifiedProjectId == welderQualifiedProject.WelderQualifiedProjectId);
            if (item != null)
            {
                // The range fields are copied as the caller set them; nothing here derives them
                // from QualifiedProjectCode, and IsSteelStru, IsDemoteUse and DemoteUseSteelType
                // keep their stored values.
                item.WED_ID = welderQualifiedProject.WED_ID;
                item.QualifiedProjectCode = welderQualifiedProject.QualifiedProjectCode;
                item.LimitDate = welderQualifiedProject.LimitDate;
                item.WeldingMethodId = welderQualifiedProject.WeldingMethodId;
                item.MaterialType = welderQualifiedProject.MaterialType;
                item.WeldingLocationId = welderQualifiedProject.WeldingLocationId;
                item.WeldType = welderQualifiedProject.WeldType;
                item.ThicknessMax = welderQualifiedProject.ThicknessMax;
                item.SizesMin = welderQualifiedProject.SizesMin;
                item.MaterialTypeName = welderQualifiedProject.MaterialTypeName;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Saves the limit date and the steel structure / demoted use marks of the item.
        /// </summary>
        public static void UpdateWelderQualifiedLimitDate(string welderQualifiedProjectId, DateTime? limitDate, bool? isSteelStru, bool? isDemoteUse, string demoteUseSteelType)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_WelderQualifiedProject item = db.HJGL_BS_WelderQualifiedProject.FirstOrDefault(x => x.WelderQualifiedProjectId == welderQualifiedProjectId);
            if (item != null)
            {
                // Every argument is written as given, so a null clears the stored value rather
                // than keeping it.
                item.LimitDate = limitDate;
                item.IsSteelStru = isSteelStru;
                item.IsDemoteUse = isDemoteUse;
                item.DemoteUseSteelType = demoteUseSteelType;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Marks the taken-over welder records of the identity card as synchronised (or not).
        /// </summary>
        public static void UpdateOAWelder(string identityCard, bool isSync)
        {
            Model.SGGLDB db = Funs.DB;
            // All user rows with this identity card are marked, not just the first; when there are
            // none, SubmitChanges has nothing to save.
            var users = db.OAM_User.Where(x => x.MID_IdentityCard == identityCard).ToList();
            foreach (var user in users)
            {
                user.IsSync = isSync;
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Marks the taken-over qualified item as synchronised (or not).
        /// </summary>
        public static void UpdateOAWelderQue(long welderQualifiedId, bool isSync)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the first row with this MIDWelder_ID is marked; an unknown id changes nothing.
            Model.OAM_UesrQualified item = db.OAM_UesrQualified.FirstOrDefault(x => x.MIDWelder_ID == welderQualifiedId);
            if (item != null)
            {
                item.IsSync = isSync;
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_BS_WelderQualifiedProject GetWelderQualifiedProjectById(string welderQualifiedProjectId)
        {
            return Funs.DB.HJGL_BS_WelderQualifiedProject.FirstOrDefault(x => x.WelderQualifiedProjectId == welderQualifiedProjectId);
        }

        /// <summary>
        /// The welder's qualified items, by code.
        /// </summary>
        public static List<Model.HJGL_BS_WelderQualifiedProject> GetWelderQualifiedProjectByWedId(string welderId)
        {
            // Sorted by QualifiedProjectCode; a welder with no items gives an empty list, not
            // null.
            return Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == welderId).OrderBy(x => x.QualifiedProjectCode).ToList();
        }

        public static void DeleteWelderQualifiedProjectByWelderQualifiedProjectId(string welderQualifiedProjectId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_BS_WelderQualifiedProject item = db.HJGL_BS_WelderQualifiedProject.FirstOrDefault(x => x.WelderQualifiedProjectId == welderQualifiedProjectId);
            if (item != null)
            {
                db.HJGL_BS_WelderQualifiedProject.DeleteOnSubmit(item);
                db.SubmitChanges();
            }
        }

        public static void DeleteWelderQualifiedProjectByWED_ID(string welderId)
        {
            Model.SGGLDB db = Funs.DB;
            var items = db.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == welderId).ToList();
            // The count check skips the submit when the welder has no items; otherwise all of them
            // are deleted in one SubmitChanges.
            if (items.Count > 0)
            {
                db.HJGL_BS_WelderQualifiedProject.DeleteAllOnSubmit(items);
                db.SubmitChanges();
            }
        }
    }
}
