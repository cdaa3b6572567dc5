using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment trusts: the step codes and names of their check lists.
    /// </summary>
    public static class HJGL_CH_HotProessTrustService
    {
        /// <summary>
        /// The code of a step given its name (a check list bound to names has the name as its value); a code stays as it is.
        /// </summary>
        public static string GetProessTypesId(string name)
        {
            var step = HJGL_PW_JointInfoService.GetProessTypes().FirstOrDefault(x => x.Name == name);
            return step != null ? step.Id : name;
        }

        /// <summary>
        /// The name of a step code.
        /// </summary>
        public static string GetProessTypesName(string id)
        {
            var step = HJGL_PW_JointInfoService.GetProessTypes().FirstOrDefault(x => x.Id == id);
            return step != null ? step.Name : id;
        }

        /// <summary>
        /// The names of the steps the weld needs (its "|"-separated heat treatment types) that no other trust has done yet.
        /// </summary>
        public static List<string> GetWeldNeedProessTypes(string heatTreatmentType, List<string> used, string hotProessTrustId, string hotId, string hotProessTrustItemId)
        {
            if (string.IsNullOrEmpty(heatTreatmentType))
            {
                return new List<string>();
            }
            return heatTreatmentType.Split('|').Where(x => !string.IsNullOrEmpty(x) && (used == null || !used.Contains(x))).Select(GetProessTypesName).ToList();
        }

        public static List<Model.HJGL_CH_HotProessTrustItem> GetCH_HotProessTrustItemByJOT_ID(string jotId)
        {
            return Funs.DB.HJGL_CH_HotProessTrustItem.Where(x => x.JOT_ID == jotId).ToList();
        }

        public static void AddCH_HotProessTrust(Model.HJGL_CH_HotProessTrust trust)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_CH_HotProessTrust.InsertOnSubmit(trust);
            db.SubmitChanges();
        }

        public static void AddCH_HotProessTrustItem(Model.HJGL_CH_HotProessTrustItem item)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(item.HotProessTrustItemId))
            {
                item.HotProessTrustItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessTrustItem));
            }
            db.HJGL_CH_HotProessTrustItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }
    

        public static Model.HJGL_CH_HotProessTrust GetCH_HotProessTrustByID(string id)
        {
            return Funs.DB.HJGL_CH_HotProessTrust.FirstOrDefault(x => x.HotProessTrustId == id);
        }

        /// <summary>
        /// Stores the trust's header fields (and its print mark when one is given).
        /// </summary>
        public static void UpdateCH_HotProessTrust(Model.HJGL_CH_HotProessTrust trust)
        {
            Model.SGGLDB db = Funs.DB;
            var t = db.HJGL_CH_HotProessTrust.FirstOrDefault(x => x.HotProessTrustId == trust.HotProessTrustId);
            if (t != null)
            {
                t.ProjectId = trust.ProjectId;
                t.HotProessTrustCode = trust.HotProessTrustCode;
                t.ProjectName = trust.ProjectName;
                t.ConstructionNo = trust.ConstructionNo;
                t.TrustUnitId = trust.TrustUnitId;
                t.TrstManId = trust.TrstManId;
                if (trust.IsPrint.HasValue)
                {
                    t.IsPrint = trust.IsPrint;
                }
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes a trust with its joints.
        /// </summary>
        public static void DeleteCH_HotProessTrustByCH_HotProessTrustID(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_CH_HotProessTrustItem.DeleteAllOnSubmit(db.HJGL_CH_HotProessTrustItem.Where(x => x.HotProessTrustId == id));
            var t = db.HJGL_CH_HotProessTrust.FirstOrDefault(x => x.HotProessTrustId == id);
            if (t != null)
            {
                db.HJGL_CH_HotProessTrust.DeleteOnSubmit(t);
            }
            db.SubmitChanges();
        }

        public static void DeleteCH_HotProessTrustItemByCH_HotProessTrustID(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_CH_HotProessTrustItem.DeleteAllOnSubmit(db.HJGL_CH_HotProessTrustItem.Where(x => x.HotProessTrustId == id));
            db.SubmitChanges();
        }

        public static Model.HJGL_CH_HotProessTrustItem GetCH_HotProessTrustItemByHotProessTrustIdAndJotId(string hotProessTrustId, string jotId)
        {
            return Funs.DB.HJGL_CH_HotProessTrustItem.FirstOrDefault(x => x.HotProessTrustId == hotProessTrustId && x.JOT_ID == jotId);
        }

        /// <summary>
        /// A trust code used by another trust of the project.
        /// </summary>
        public static bool IsExistTrustCode(string code, string hotProessTrustId, string projectId)
        {
            return Funs.DB.HJGL_CH_HotProessTrust.Any(x => x.HotProessTrustCode == code && x.ProjectId == projectId && (hotProessTrustId == null || x.HotProessTrustId != hotProessTrustId));
        }

        /// <summary>
        /// The joints of a trust, one row a joint (its first item).
        /// </summary>
        public static List<Model.HJGL_View_CH_HotProessTrustItem> GetHotProessTrustItem(string projectId, string hotProessTrustId)
        {
            var items = Funs.DB.HJGL_View_CH_HotProessTrustItem.Where(x => x.HotProessTrustId == hotProessTrustId).ToList();
            return items.GroupBy(x => x.JOT_ID).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// Rows for joints chosen in the joint window: "|" separated entries "JOT_ID[,HardTestResultId][,TrustItemID]"
        /// (an id of a repair record is a trust item id, any other second id a hardness result).
        /// </summary>
        public static List<Model.HJGL_View_CH_HotProessTrustItem> GetHotProessTrustAddItem(string itemsString)
        {
            var list = new List<Model.HJGL_View_CH_HotProessTrustItem>();
            if (string.IsNullOrEmpty(itemsString))
            {
                return list;
            }
            Model.SGGLDB db = Funs.DB;
            foreach (string entry in itemsString.Split('|'))
            {
                var parts = entry.Split(',');
                var joint = db.HJGL_PW_JointInfo.FirstOrDefault(x => x.JOT_ID == parts[0]);
                if (joint == null || list.Any(x => x.JOT_ID == joint.JOT_ID))
                {
                    continue;
                }
                var row = new Model.HJGL_View_CH_HotProessTrustItem
                {
                    HotProessTrustItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessTrustItem)),
                    JOT_ID = joint.JOT_ID,
                    ProjectId = joint.ProjectId,
                    ISO_IsoNo = db.HJGL_PW_IsoInfo.Where(x => x.ISO_ID == joint.ISO_ID).Select(x => x.ISO_IsoNo).FirstOrDefault(),
                    JOT_JointNo = joint.JOT_JointNo,
                    TrustDate = DateTime.Now.Date
                };
                for (int i = 1; i < parts.Length; i++)
                {
                    string id = parts[i];
                    var record = db.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == id);
                    if (record != null)
                    {
                        row.TrustItemID = id;
                        row.JOT_JointNo = row.JOT_JointNo + record.RepairMark;
                    }
                    else if (!string.IsNullOrEmpty(id))
                    {
                        row.HardTestResultId = id;
                    }
                }
                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// The step names (as ListItems) a joint needs of its "|" separated heat treatment types, less those
        /// other trusts have done.
        /// </summary>
        public static List<System.Web.UI.WebControls.ListItem> GetNeedProessTypes(string proessTypes, List<string> done, string hotProessTrustId, string jotId, string hotProessTrustItemId)
        {
            return GetWeldNeedProessTypes(proessTypes, done, hotProessTrustId, jotId, hotProessTrustItemId).Select(x => new System.Web.UI.WebControls.ListItem(x, x)).ToList();
        }
}
}
