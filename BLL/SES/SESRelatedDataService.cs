using System.Linq;

namespace BLL
{
    /// <summary>
    /// The framework contracts (FC_SESRelatedData): what the FC list and the punishments read.
    /// </summary>
    public static partial class SESRelatedDataService
    {
        /// <summary>
        /// The contract of id (its ID as text), or null.
        /// </summary>
        public static Model.FC_SESRelatedData GetSESRelatedDataById(string id)
        {
            int? key = Funs.GetNewInt(id);
            return key.HasValue ? Funs.DB.FC_SESRelatedData.FirstOrDefault(x => x.ID == key.Value) : null;
        }

        /// <summary>
        /// The contract foNo with the names of its contractor, discipline and people.
        /// </summary>
        public static Model.View_FC_SESRelatedData GetSESRelatedDataViewByFO(string foNo)
        {
            return Funs.DB.View_FC_SESRelatedData.FirstOrDefault(x => x.FO_NO == foNo);
        }

        /// <summary>
        /// The FO numbers of the contracts of contractor contractorId (text and value the FO number).
        /// </summary>
        public static void InitFONoDropDownList(FineUIPro.DropDownList dropName, string contractorId, bool isShowPlease)
        {
            dropName.DataValueField = "FO_NO";
            dropName.DataTextField = "FO_NO";
            dropName.DataSource = (from x in Funs.DB.FC_SESRelatedData
                                   where x.Contractor == contractorId
                                   orderby x.FO_NO
                                   select new { x.FO_NO }).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
