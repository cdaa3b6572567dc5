using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Fixed value lists of the system (Sys_Const), one list per GroupId.
    /// </summary>
    public static class ConstValue
    {
        public static List<Model.Sys_Const> drpConstItemList(string groupId)
        {
            return (from x in Funs.DB.Sys_Const where x.GroupId == groupId orderby x.SortIndex select x).ToList();
        }

        /// <summary>
        /// Fills the list with the group's items (text ConstText, value ConstValue), with the
        /// "please select" item first when isShowPlease.
        /// </summary>
        public static void InitSysConstDropDownList(FineUIPro.DropDownList dropName, string groupId, bool isShowPlease)
        {
            dropName.DataValueField = "ConstValue";
            dropName.DataTextField = "ConstText";
            dropName.DataSource = drpConstItemList(groupId);
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
