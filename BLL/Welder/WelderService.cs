using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welders of the welding-process module (Welder_Welder).
    /// </summary>
    public static class WelderService
    {
        public static Model.Welder_Welder GetWelderById(string welderId)
        {
            return Funs.DB.Welder_Welder.FirstOrDefault(x => x.WelderId == welderId);
        }

        /// <summary>
        /// True when another welder (not welderId) has the welder code.
        /// </summary>
        public static bool IsExisWelderCode(string welderId, string welderCode)
        {
            return Funs.DB.Welder_Welder.Any(x => x.WelderCode == welderCode && x.WelderId != welderId);
        }

        /// <summary>
        /// True when another welder (not welderId) has the identity card number (an empty number is never a duplicate).
        /// </summary>
        public static bool IsExisIdentityCard(string welderId, string identityCard)
        {
            if (string.IsNullOrEmpty(identityCard))
            {
                return false;
            }
            return Funs.DB.Welder_Welder.Any(x => x.IdentityCard == identityCard && x.WelderId != welderId);
        }

        public static void AddWelder(Model.Welder_Welder welder)
        {
            Model.SGGLDB db = Funs.DB;
            db.Welder_Welder.InsertOnSubmit(welder);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the fields of the edit form (the QR code path is kept).
        /// </summary>
        public static void UpdateWelder(Model.Welder_Welder welder)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Welder_Welder newWelder = db.Welder_Welder.FirstOrDefault(x => x.WelderId == welder.WelderId);
            if (newWelder != null)
            {
                newWelder.WelderCode = welder.WelderCode;
                newWelder.WelderName = welder.WelderName;
                newWelder.UnitId = welder.UnitId;
                newWelder.ProjectTypeId = welder.ProjectTypeId;
                newWelder.Sex = welder.Sex;
                newWelder.Birthday = welder.Birthday;
                newWelder.IdentityCard = welder.IdentityCard;
                newWelder.CertificateNum = welder.CertificateNum;
                newWelder.CertificateValidity = welder.CertificateValidity;
                newWelder.WelderLevel = welder.WelderLevel;
                newWelder.IsOnDuty = welder.IsOnDuty;
                newWelder.Remark = welder.Remark;
                newWelder.PhotoUrl = welder.PhotoUrl;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Stores the path of the welder's QR code image.
        /// </summary>
        public static void UpdateQRCode(string welderId, string qrCodeAttachUrl)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Welder_Welder welder = db.Welder_Welder.FirstOrDefault(x => x.WelderId == welderId);
            if (welder != null)
            {
                welder.QRCodeAttachUrl = qrCodeAttachUrl;
                db.SubmitChanges();
            }
        }

        /// <summary>The welders of the unit (text WelderCode) in the project's welders.</summary>
        public static void InitProjectWelderDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string projectId, string unitId, string pleaseText)
        {
            dropName.DataValueField = "WelderId";
            dropName.DataTextField = "WelderCode";
            dropName.DataSource = Funs.DB.Welder_Welder.Where(x => x.UnitId == unitId).OrderBy(x => x.WelderCode).ToList();
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    }
}
