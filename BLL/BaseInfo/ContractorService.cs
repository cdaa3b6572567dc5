using System.Linq;

namespace BLL
{
    /// <summary>
    /// Contractors (Base_Contractor). The Contractor page keeps name, short name and remark; the
    /// Contractor List page keeps vendor number, English and Chinese name and short name.
    /// </summary>
    public static class ContractorService
    {
        public static Model.Base_Contractor GetContractorById(string contractorId)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorId == contractorId);
        }

        public static bool IsExitContractorName(string contractorName, string contractorId)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorName == contractorName && (contractorId == null || e.ContractorId != contractorId)) != null;
        }

        public static bool IsExitContractorShortName(string contractorShortName, string contractorId)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorShortName == contractorShortName && (contractorId == null || e.ContractorId != contractorId)) != null;
        }

        public static bool IsExitContractor(string contractor, string contractorId)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.Contractor == contractor && (contractorId == null || e.ContractorId != contractorId)) != null;
        }

        public static bool IsExitVendor(string vendorNumber, string contractorId)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.VendorNumber == vendorNumber && (contractorId == null || e.ContractorId != contractorId)) != null;
        }

        public static void AddContractor(Model.Base_Contractor contractor)
        {
            Funs.DB.Base_Contractor.InsertOnSubmit(contractor);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Changes the columns the calling page sets (those not null), so that each of the two
        /// pages keeps the other's columns.
        /// </summary>
        public static void UpdateContractor(Model.Base_Contractor contractor)
        {
            var old = Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorId == contractor.ContractorId);
            if (old != null)
            {
                old.ContractorName = contractor.ContractorName ?? old.ContractorName;
                old.ContractorShortName = contractor.ContractorShortName ?? old.ContractorShortName;
                old.Contractor = contractor.Contractor ?? old.Contractor;
                old.ContractorCN = contractor.ContractorCN ?? old.ContractorCN;
                old.VendorNumber = contractor.VendorNumber ?? old.VendorNumber;
                old.Remark = contractor.Remark ?? old.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteContractorById(string contractorId)
        {
            var old = Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorId == contractorId);
            if (old != null)
            {
                Funs.DB.Base_Contractor.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The contractors (text Contractor, value ContractorId).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "ContractorId";
            dropName.DataTextField = "Contractor";
            dropName.DataSource = (from x in Funs.DB.Base_Contractor orderby x.Contractor select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// The contractor with this short name.
        /// </summary>
        public static Model.Base_Contractor GetContractorByShortName(string contractorShortName)
        {
            return Funs.DB.Base_Contractor.FirstOrDefault(e => e.ContractorShortName == contractorShortName);
        }

        /// <summary>
        /// The contractors by short name (text and value: the short name, as the CM HTD grid looks them up).
        /// </summary>
        public static void InitContractorDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "ContractorShortName";
            dropName.DataTextField = "ContractorShortName";
            dropName.DataSource = (from x in Funs.DB.Base_Contractor orderby x.ContractorShortName select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
