/*
 * Stores heat treatment process cards: lookup by HpcId, insert, field-by-field update, delete and
 * a full list. Writes keep the context in a local, so the lookup and SubmitChanges share it.
 * Update and delete skip silently when no card has the id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment process cards (HJGL_Base_HotProcessCard).
    /// </summary>
    public static class HJGL_HotProcessCardService
    {
        public static Model.HJGL_Base_HotProcessCard GetHotProcessCardById(string id)
        {
            return Funs.DB.HJGL_Base_HotProcessCard.FirstOrDefault(e => e.HpcId == id);
        }

        public static void AddHotProcessCard(Model.HJGL_Base_HotProcessCard item)
        {
            // No key is generated here, so HpcId is stored as the caller set it.
            var db = Funs.DB;
            db.HJGL_Base_HotProcessCard.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateHotProcessCard(Model.HJGL_Base_HotProcessCard item)
        {
            var db = Funs.DB;
            // Finds the stored card by the incoming HpcId; when none exists, nothing is written
            // and no error is raised.
            var old = db.HJGL_Base_HotProcessCard.FirstOrDefault(e => e.HpcId == item.HpcId);
            if (old != null)
            {
                // Each column listed below is copied, nulls included, so the caller passes a fully
                // filled card; HpcId itself is not changed.
                old.Shejiwj = item.Shejiwj;
                old.Guandaocz = item.Guandaocz;
                old.Guandaogg = item.Guandaogg;
                old.Jietouxs = item.Jietouxs;
                old.Yijuhanpin = item.Yijuhanpin;
                old.Kzxtxh = item.Kzxtxh;
                old.Jiareqixh = item.Jiareqixh;
                old.Cewenyq = item.Cewenyq;
                old.Buchangdx = item.Buchangdx;
                old.Jiaredaigd = item.Jiaredaigd;
                old.Bwkuandu = item.Bwkuandu;
                old.Bwcailao = item.Bwcailao;
                old.Bwdianshu = item.Bwdianshu;
                old.Cewendianshc = item.Cewendianshc;
                old.Hanhouchl = item.Hanhouchl;
                old.Jiaresd = item.Jiaresd;
                old.Bwwendu = item.Bwwendu;
                old.Bwshijian = item.Bwshijian;
                old.Lenquesd = item.Lenquesd;
                old.Ewailq = item.Ewailq;
                old.Lilunhanhou = item.Lilunhanhou;
                old.Qishuyq = item.Qishuyq;
                db.SubmitChanges();
            }
        }

        public static void DeleteHotProcessCardById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_Base_HotProcessCard.FirstOrDefault(e => e.HpcId == id);
            if (old != null)
            {
                db.HJGL_Base_HotProcessCard.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static List<Model.HJGL_Base_HotProcessCard> GetHotProcessCardList()
        {
            // Loads all cards in one query, ascending by Shejiwj.
            return (from x in Funs.DB.HJGL_Base_HotProcessCard orderby x.Shejiwj select x).ToList();
        }

    }
}
