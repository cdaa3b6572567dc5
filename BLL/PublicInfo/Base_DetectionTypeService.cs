using System.Linq;

namespace BLL
{
    /// <summary>
    /// Detection (NDE) types (Base_DetectionType).
    /// </summary>
    public static class Base_DetectionTypeService
    {
        /// <summary>
        /// The detection types (text DetectionTypeCode, value DetectionTypeId). The last argument is not used here.
        /// </summary>
        public static void InitDetectionTypeDropDownList(FineUIPro.DropDownList dropName, string pleaseText, bool isShowPlease, string type)
        {
            dropName.DataValueField = "DetectionTypeId";
            dropName.DataTextField = "DetectionTypeCode";
            dropName.DataSource = (from x in Funs.DB.Base_DetectionType orderby x.DetectionTypeCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        public static Model.Base_DetectionType GetDetectionTypeByDetectionTypeId(string detectionTypeId)
        {
            return Funs.DB.Base_DetectionType.FirstOrDefault(x => x.DetectionTypeId == detectionTypeId);
        }
    }
}
