using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public static partial class SESRelatedDataService
    {
        /// <summary>
        /// All framework contracts, by FO number (the evaluation files tree).
        /// </summary>
        public static List<Model.FC_SESRelatedData> GetSESRelatedDataList()
        {
            return Funs.DB.FC_SESRelatedData.OrderBy(x => x.FO_NO).ToList();
        }
    }
}
