/*
 * Maintains the detection-rate table Base_DetectionRate through Funs.DB. It offers lookup, add,
 * update and delete, a code-uniqueness check, and a drop-down list. Each write that finds or
 * inserts its row submits at once. Callers check IsExistDetectionRateCode before saving, because
 * the write methods themselves accept any code.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Detection rates (Base_DetectionRate).
    /// </summary>
    public static class Base_DetectionRateService
    {
        public static Model.Base_DetectionRate GetDetectionRateByDetectionRateId(string id)
        {
            // Returns null when no row has this id.
            return Funs.DB.Base_DetectionRate.FirstOrDefault(x => x.DetectionRateId == id);
        }

        public static void DeleteDetectionRateByDetectionRateId(string id)
        {
            var old = Funs.DB.Base_DetectionRate.FirstOrDefault(x => x.DetectionRateId == id);
            // An unknown id is ignored and nothing is submitted.
            if (old != null)
            {
                Funs.DB.Base_DetectionRate.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The detection rates (text DetectionRateCode, value DetectionRateId).
        /// </summary>
        public static void InitDetectionRateDropDownList(FineUIPro.DropDownList dropName, string pleaseText, bool isShowPlease)
        {
            // Here pleaseText comes before isShowPlease, the reverse of the groove-type and
            // piping-class versions, so take care with argument order. The code is shown while the
            // id is stored.
            dropName.DataValueField = "DetectionRateId";
            dropName.DataTextField = "DetectionRateCode";
            dropName.DataSource = (from x in Funs.DB.Base_DetectionRate orderby x.DetectionRateCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// 探伤比例代号是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistDetectionRateCode(string detectionRateCode, string id)
        {
            // A null id means a new record, so every row counts. A given id excludes that record,
            // so an edit that keeps its own code passes.
            return Funs.DB.Base_DetectionRate.Any(x => x.DetectionRateCode == detectionRateCode && (id == null || x.DetectionRateId != id));
        }

        public static void AddDetectionRate(Model.Base_DetectionRate detectionRate)
        {
            Funs.DB.Base_DetectionRate.InsertOnSubmit(detectionRate);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDetectionRate(Model.Base_DetectionRate detectionRate)
        {
            var old = Funs.DB.Base_DetectionRate.FirstOrDefault(x => x.DetectionRateId == detectionRate.DetectionRateId);
            if (old != null)
            {
                // Code, value and remark are copied. An unknown id writes nothing.
                old.DetectionRateCode = detectionRate.DetectionRateCode;
                old.DetectionRateValue = detectionRate.DetectionRateValue;
                old.Remark = detectionRate.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
