using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld joints of the pipelines (HJGL_PW_JointInfo).
    /// </summary>
    public static class HJGL_PW_JointInfoService
    {
        public static Model.HJGL_PW_JointInfo GetJointInfoByJotID(string id)
        {
            return Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == id);
        }

        /// <summary>
        /// How many joints use this steel as their first material.
        /// </summary>
        public static int GetJointInfoBySTEID(string steId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.STE_ID == steId);
        }

        /// <summary>
        /// How many joints use this steel as their second material.
        /// </summary>
        public static int GetJointInfoBySTEID2(string steId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.STE_ID2 == steId);
        }

        /// <summary>
        /// How many joints this welder welded as cover (cell) welder.
        /// </summary>
        public static int GetJointInfoByCellWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.JOT_CellWelder == welderId);
        }

        /// <summary>
        /// How many joints this welder welded as root (floor) welder.
        /// </summary>
        public static int GetJointInfoByFloorWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.JOT_FloorWelder == welderId);
        }

    
        /// <summary>
        /// The joint of this number on the pipeline.
        /// </summary>
        public static Model.HJGL_PW_JointInfo GetJointInfoByJointNoAndIsoId(string jointNo, string isoId, string projectId)
        {
            return Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_JointNo == jointNo && e.ISO_ID == isoId && e.ProjectId == projectId);
        }

        /// <summary>
        /// Whether another joint of the pipeline has this number.
        /// </summary>
        public static bool IsExistJointInfoCode(string projectId, string jointNo, string isoId, string jotId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Any(e => e.ProjectId == projectId && e.JOT_JointNo == jointNo && e.ISO_ID == isoId && (jotId == null || e.JOT_ID != jotId));
        }

        /// <summary>
        /// Adds a copy of the joint, so that a caller may add the same object again under a new JOT_ID (batch add).
        /// </summary>
        public static void AddJointInfo(Model.HJGL_PW_JointInfo jointInfo)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(jointInfo.JOT_ID))
            {
                jointInfo.JOT_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_JointInfo));
            }
            Model.HJGL_PW_JointInfo newJoint = new Model.HJGL_PW_JointInfo { JOT_ID = jointInfo.JOT_ID };
            HJGL_EntityCopy.CopyColumns(jointInfo, newJoint);
            db.HJGL_PW_JointInfo.InsertOnSubmit(newJoint);
            db.SubmitChanges();
        }

        public static void UpdateJointInfo(Model.HJGL_PW_JointInfo jointInfo)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jointInfo.JOT_ID);
            if (j != null && !ReferenceEquals(j, jointInfo))
            {
                HJGL_EntityCopy.CopyColumns(jointInfo, j);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Writes what a daily report gives the joint: report, welders, weld data.
        /// </summary>
        public static void UpdateJointInfoByDReport(Model.HJGL_PW_JointInfo jointInfo)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jointInfo.JOT_ID);
            if (j != null)
            {
                j.DReportID = jointInfo.DReportID;
                j.JOT_CellWelder = jointInfo.JOT_CellWelder;
                j.JOT_FloorWelder = jointInfo.JOT_FloorWelder;
                j.WLO_Code = jointInfo.WLO_Code;
                j.JOT_DoneDin = jointInfo.JOT_DoneDin;
                j.JOT_JointAttribute = jointInfo.JOT_JointAttribute;
                j.JOT_Location = jointInfo.JOT_Location;
                j.JOT_Sch = jointInfo.JOT_Sch;
                j.JOT_Dia = jointInfo.JOT_Dia;
                j.JOT_Size = jointInfo.JOT_Size;
                j.WME_ID = jointInfo.WME_ID;
                j.JOT_WeldMat = jointInfo.JOT_WeldMat;
                j.JOT_WeldSilk = jointInfo.JOT_WeldSilk;
                j.JOT_JointStatus = jointInfo.JOT_JointStatus;
                j.JOT_JointNo = jointInfo.JOT_JointNo;
                db.SubmitChanges();
            }
        }

        public static List<Model.HJGL_PW_JointInfo> GetJointInfoByDReportId(string dReportId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Where(e => e.DReportID == dReportId && dReportId != null).ToList();
        }

        public static List<Model.HJGL_PW_JointInfo> GetJointInfosByDReportID(string dReportId)
        {
            return GetJointInfoByDReportId(dReportId);
        }

        /// <summary>
        /// The weld date of a daily report (DateTime.MinValue when there is no such report).
        /// </summary>
        public static DateTime GetReportDateByDReportID(string dReportId)
        {
            var report = Funs.DB.HJGL_BO_WeldReportMain.FirstOrDefault(e => e.DReportID == dReportId);
            return report != null ? report.JOT_WeldDate : DateTime.MinValue;
        }

        /// <summary>
        /// The joint numbers of a comma separated list of joint ids, comma separated.
        /// </summary>
        public static string ConvertJointCodeString(string jotIds)
        {
            List<string> ids = jotIds.Split(',').ToList();
            var nos = Funs.DB.HJGL_PW_JointInfo.Where(e => ids.Contains(e.JOT_ID)).Select(e => e.JOT_JointNo).ToList();
            return string.Join(",", nos);
        }

        /// <summary>
        /// Heat treatment types a joint may need ("|" separated codes in ProessTypes).
        /// </summary>
        public static List<Model.HandleStep> GetProessTypes()
        {
            return new List<Model.HandleStep>
            {
                new Model.HandleStep { Id = "1", Name = "预热" },
                new Model.HandleStep { Id = "2", Name = "消氢" },
                new Model.HandleStep { Id = "3", Name = "后热" },
                new Model.HandleStep { Id = "4", Name = "消应力热处理" },
                new Model.HandleStep { Id = "5", Name = "稳定化处理" },
            };
        }

        /// <summary>
        /// The names of "|" separated heat treatment codes, comma separated ("1|4" gives "预热,消应力热处理").
        /// </summary>
        public static string ConvertProessTypes(string proessTypes)
        {
            if (string.IsNullOrEmpty(proessTypes))
            {
                return string.Empty;
            }
            var types = GetProessTypes();
            var names = proessTypes.Split('|').Select(c => types.FirstOrDefault(t => t.Id == c)).Where(t => t != null).Select(t => t.Name);
            return string.Join(",", names);
        }

        /// <summary>
        /// The diameter inches (done DIN) this welder welded in the project on that date, as cover welder.
        /// </summary>
        public static decimal? GetWelderDN(string projectId, string welderId, DateTime weldDate)
        {
            Model.SGGLDB db = Funs.DB;
            return (from x in db.HJGL_PW_JointInfo
                    join y in db.HJGL_BO_WeldReportMain on x.DReportID equals y.DReportID
                    where x.ProjectId == projectId && x.JOT_CellWelder == welderId && y.JOT_WeldDate == weldDate.Date
                    select x.JOT_DoneDin).Sum();
        }

        /// <summary>
        /// Whether the welder's daily diameter inches are limited on that date. No limits (adjustment records)
        /// are kept here, so no welder is limited.
        /// </summary>
        public static bool GetWelderLimitDN(string projectId, string welderId, DateTime weldDate)
        {
            return false;
        }

        /// <summary>
        /// Writes the testing request onto the joint: the testing type (NDT_ID) it was requested for, request code
        /// and date, point type and check state.
        /// </summary>
        public static void JointTrustWriteBack(string jotId, string ndtId, string pointType, string trustCode, DateTime? trustDate, string state)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null)
            {
                j.JOT_TrustFlag = "1";
                j.TrustNDT = ndtId;
                j.JOT_CheckFlag = state;
                j.TrustCode = trustCode;
                j.TrustDate = trustDate;
                j.PointType = pointType;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// A fixed ("固定") joint's number ends with "G"; a movable one's doesn't.
        /// </summary>
        public static void UpdateJointNoAddG(string jotId, string jointAttribute, string operate)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null && !string.IsNullOrEmpty(j.JOT_JointNo))
            {
                if (jointAttribute == "固定" && !j.JOT_JointNo.EndsWith("G"))
                {
                    j.JOT_JointNo = j.JOT_JointNo + "G";
                }
                else if (jointAttribute != "固定" && j.JOT_JointNo.EndsWith("G"))
                {
                    j.JOT_JointNo = j.JOT_JointNo.Substring(0, j.JOT_JointNo.Length - 1);
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteJointInfo(string jotId)
        {
            Model.SGGLDB db = Funs.DB;
            var joint = db.HJGL_PW_JointInfo.FirstOrDefault(x => x.JOT_ID == jotId);
            if (joint != null)
            {
                db.HJGL_PW_JointInfo.DeleteOnSubmit(joint);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The joint's check state, overall and for the method (RT/PT/MT/UT/PAUT) of the request.
        /// </summary>
        public static void JointCheckStateWriteBack(string jotId, string ndtId, string state)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null)
            {
                j.JOT_CheckFlag = state;
                var ndt = db.HJGL_BS_NDTType.FirstOrDefault(x => x.NDT_ID == ndtId);
                switch (ndt == null ? null : ndt.NDT_Code)
                {
                    case "RT": j.RT_States = state; break;
                    case "PT": j.PT_States = state; break;
                    case "MT": j.MT_States = state; break;
                    case "UT": j.UT_States = state; break;
                    case "PAUT": j.PAUT_States = state; break;
                }
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The date the result of the joint's radiographic test came back (other methods leave it).
        /// </summary>
        public static void JointRTFeedbackDateWriteBack(string jotId, string ndtId, DateTime? feedbackDate)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            var ndt = db.HJGL_BS_NDTType.FirstOrDefault(x => x.NDT_ID == ndtId);
            if (j != null && ndt != null && ndt.NDT_Code == "RT")
            {
                j.RT_FeedbackDate = feedbackDate;
                db.SubmitChanges();
            }
        }

        public static void JointFileNumWriteBack(string jotId, int? filmNum)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null)
            {
                j.FileNum = filmNum;
                db.SubmitChanges();
            }
        }

        public static void JointRMaterialWriteBack(string jotId, int? rMaterialNum)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null)
            {
                j.RMaterialNum = rMaterialNum;
                db.SubmitChanges();
            }
        }
    

        /// <summary>
        /// Sets a joint's columns through a setter and stores them (the write-backs below).
        /// </summary>
        private static void WriteBack(string jotId, Action<Model.HJGL_PW_JointInfo> set)
        {
            Model.SGGLDB db = Funs.DB;
            var j = db.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == jotId);
            if (j != null)
            {
                set(j);
                db.SubmitChanges();
            }
        }

        public static void WriteBackHardTrustDate(string jotId, DateTime? date) { WriteBack(jotId, j => j.HardTrustDate = date); }
        public static void WriteBackHardTestResultOKAndDate(string jotId, bool? ok) { WriteBack(jotId, j => { j.HardTestResultOK = ok; j.HardTestResultDate = ok.HasValue ? DateTime.Now : (DateTime?)null; }); }
        public static void WriteBackHotProessTrustDate(string jotId, DateTime? date) { WriteBack(jotId, j => j.HotProessTrustDate = date); }
        public static void WriteBackHotProessResultOKAndDate(string jotId, bool? ok) { WriteBack(jotId, j => { j.HotProessResultOK = ok; j.HotProessResultDate = ok.HasValue ? DateTime.Now : (DateTime?)null; }); }
        public static void UpdateHotProessRemark(Model.HJGL_PW_JointInfo joint) { WriteBack(joint.JOT_ID, j => j.HotProessRemark = joint.HotProessRemark); }
        public static void WriteBackMTIsRepair1(string jotId, bool? isRepair) { WriteBack(jotId, j => j.MT_IsRepair1 = isRepair); }
        public static void WriteBackMTIsRepair2(string jotId, bool? isRepair) { WriteBack(jotId, j => j.MT_IsRepair2 = isRepair); }
        public static void WriteBackMTIsRepair3(string jotId, bool? isRepair) { WriteBack(jotId, j => j.MT_IsRepair3 = isRepair); }
        public static void WriteBackPTIsRepair1(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PT_IsRepair1 = isRepair); }
        public static void WriteBackPTIsRepair2(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PT_IsRepair2 = isRepair); }
        public static void WriteBackPTIsRepair3(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PT_IsRepair3 = isRepair); }
        public static void WriteBackUTIsRepair1(string jotId, bool? isRepair) { WriteBack(jotId, j => j.UT_IsRepair1 = isRepair); }
        public static void WriteBackUTIsRepair2(string jotId, bool? isRepair) { WriteBack(jotId, j => j.UT_IsRepair2 = isRepair); }
        public static void WriteBackUTIsRepair3(string jotId, bool? isRepair) { WriteBack(jotId, j => j.UT_IsRepair3 = isRepair); }
        public static void WriteBackPAUTIsRepair1(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PAUT_IsRepair1 = isRepair); }
        public static void WriteBackPAUTIsRepair2(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PAUT_IsRepair2 = isRepair); }
        public static void WriteBackPAUTIsRepair3(string jotId, bool? isRepair) { WriteBack(jotId, j => j.PAUT_IsRepair3 = isRepair); }
        public static void WriteBackRT1RepairFilmAndNum(string jotId, string filmNum) { WriteBack(jotId, j => { j.RT1_RepairFilm = filmNum; j.RT1_RepairNum = string.IsNullOrEmpty(filmNum) ? (int?)null : filmNum.Split(',').Length; }); }
        public static void WriteBackRT2RepairFilmAndNum(string jotId, string filmNum) { WriteBack(jotId, j => { j.RT2_RepairFilm = filmNum; j.RT2_RepairNum = string.IsNullOrEmpty(filmNum) ? (int?)null : filmNum.Split(',').Length; }); }
        public static void WriteBackRT3RepairFilmAndNum(string jotId, string filmNum) { WriteBack(jotId, j => { j.RT3_RepairFilm = filmNum; j.RT3_RepairNum = string.IsNullOrEmpty(filmNum) ? (int?)null : filmNum.Split(',').Length; }); }
        public static void DeleteWriteBackRT2RepairFilmAndNum(string jotId, string filmNum) { WriteBack(jotId, j => { j.RT2_RepairFilm = null; j.RT2_RepairNum = null; }); }
        public static void DeleteWriteBackRT3RepairFilmAndNum(string jotId, string filmNum) { WriteBack(jotId, j => { j.RT3_RepairFilm = null; j.RT3_RepairNum = null; }); }
}
}
