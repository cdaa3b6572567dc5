using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Value lists kept in Base_Const, one list per GroupId.
    /// </summary>
    public static class ConstService
    {
        public static Model.Base_Const GetConstById(string constId)
        {
            return Funs.DB.Base_Const.FirstOrDefault(e => e.ConstId == constId);
        }

        /// <summary>
        /// True when a row other than constId already has this value.
        /// </summary>
        public static bool IsExitConstValue(string constValue, string constId)
        {
            return Funs.DB.Base_Const.FirstOrDefault(e => e.ConstValue == constValue && (constId == null || e.ConstId != constId)) != null;
        }

        /// <summary>
        /// True when a row other than constId already has this text.
        /// </summary>
        public static bool IsExitConstText(string constText, string constId)
        {
            return Funs.DB.Base_Const.FirstOrDefault(e => e.ConstText == constText && (constId == null || e.ConstId != constId)) != null;
        }

        public static void AddConst(Model.Base_Const newConst)
        {
            Funs.DB.Base_Const.InsertOnSubmit(newConst);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Changes value, text and group type; the group stays.
        /// </summary>
        public static void UpdateConst(Model.Base_Const newConst)
        {
            var old = Funs.DB.Base_Const.FirstOrDefault(e => e.ConstId == newConst.ConstId);
            if (old != null)
            {
                old.ConstValue = newConst.ConstValue;
                old.ConstText = newConst.ConstText;
                old.GroupType = newConst.GroupType;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteConstById(string constId)
        {
            var old = Funs.DB.Base_Const.FirstOrDefault(e => e.ConstId == constId);
            if (old != null)
            {
                Funs.DB.Base_Const.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The row of the group with the text.
        /// </summary>
        public static Model.Base_Const GetConstListByTextAndGroupId(string constText, string groupId)
        {
            return Funs.DB.Base_Const.FirstOrDefault(e => e.ConstText == constText && e.GroupId == groupId);
        }

        /// <summary>
        /// The group's rows (text ConstText, value ConstId).
        /// </summary>
        public static void InitConstIdDropDownList(FineUIPro.DropDownList dropName, string groupId, bool isShowPlease)
        {
            dropName.DataValueField = "ConstId";
            dropName.DataTextField = "ConstText";
            dropName.DataSource = (from x in Funs.DB.Base_Const where x.GroupId == groupId orderby x.SortIndex, x.ConstText select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    
        /// <summary>
        /// The group's rows in their order.
        /// </summary>
        public static List<Model.Base_Const> GetConstListByGroupId(string groupId)
        {
            return (from x in Funs.DB.Base_Const where x.GroupId == groupId orderby x.SortIndex, x.ConstText select x).ToList();
        }

        /// <summary>
        /// The group's rows (text ConstText, value ConstValue).
        /// </summary>
        public static void InitConstValueDropDownList(FineUIPro.DropDownList dropName, string groupId, bool isShowPlease)
        {
            dropName.DataValueField = "ConstValue";
            dropName.DataTextField = "ConstText";
            dropName.DataSource = GetConstListByGroupId(groupId);
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// The job statuses of a kind of job: GroupType 1 (all jobs) and the given one (2 other than
        /// "Other", 3 "Other").
        /// </summary>
        public static void InitConstValueProjectStatus(FineUIPro.DropDownList dropName, string groupId, string groupType, bool isShowPlease)
        {
            dropName.DataValueField = "ConstValue";
            dropName.DataTextField = "ConstText";
            dropName.DataSource = (from x in Funs.DB.Base_Const
                                   where x.GroupId == groupId && (x.GroupType == "1" || x.GroupType == groupType)
                                   orderby x.SortIndex, x.ConstText
                                   select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelectJobStatus(dropName);
            }
        }
    }
}
