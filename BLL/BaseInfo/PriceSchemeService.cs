/*
 * Handles Base_PriceScheme rows: fetch by PriceSchemeId, a clash test on the scheme text, insert,
 * update, delete and a drop-down filler. Every read and write runs through Funs.DB, and each write
 * method calls SubmitChanges itself. The clash test is not part of the writes and must be called
 * before them.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Price schemes (Base_PriceScheme).
    /// </summary>
    public static class PriceSchemeService
    {
        public static Model.Base_PriceScheme GetPriceSchemeById(string priceSchemeId)
        {
            return Funs.DB.Base_PriceScheme.FirstOrDefault(e => e.PriceSchemeId == priceSchemeId);
        }

        /// <summary>
        /// True when another row than priceSchemeId already has this priceScheme.
        /// </summary>
        public static bool IsExitPriceScheme(string priceScheme, string priceSchemeId)
        {
            // With priceSchemeId null, any row with this text clashes. Otherwise that row is
            // excluded, so an edit that keeps its own text returns false.
            return Funs.DB.Base_PriceScheme.FirstOrDefault(e => e.PriceScheme == priceScheme && (priceSchemeId == null || e.PriceSchemeId != priceSchemeId)) != null;
        }

        public static void AddPriceScheme(Model.Base_PriceScheme priceScheme)
        {
            Funs.DB.Base_PriceScheme.InsertOnSubmit(priceScheme);
            Funs.DB.SubmitChanges();
        }

        public static void UpdatePriceScheme(Model.Base_PriceScheme priceScheme)
        {
            // Only PriceScheme and Remark are copied. An id with no row leaves the table
            // unchanged.
            var old = Funs.DB.Base_PriceScheme.FirstOrDefault(e => e.PriceSchemeId == priceScheme.PriceSchemeId);
            if (old != null)
            {
                old.PriceScheme = priceScheme.PriceScheme;
                old.Remark = priceScheme.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeletePriceSchemeById(string priceSchemeId)
        {
            // A missing id is passed over.
            var old = Funs.DB.Base_PriceScheme.FirstOrDefault(e => e.PriceSchemeId == priceSchemeId);
            if (old != null)
            {
                Funs.DB.Base_PriceScheme.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The price schemes (text PriceScheme, value PriceSchemeId).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "PriceSchemeId";
            dropName.DataTextField = "PriceScheme";
            // The rows are sorted by PriceScheme text. PriceSchemeId is the value posted back when
            // an item is chosen.
            dropName.DataSource = (from x in Funs.DB.Base_PriceScheme orderby x.PriceScheme select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
