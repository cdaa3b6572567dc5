using System.Linq;

namespace BLL
{
    /// <summary>
    /// Repair records of joints that failed a test (HJGL_CH_RepairItemRecord).
    /// </summary>
    public static class HJGL_CH_RepairItemRecordService
    {
        public static Model.HJGL_CH_RepairItemRecord GetRepairItemRecordById(string id)
        {
            return Funs.DB.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == id);
        }

        public static void UpdateCH_RepairItemRecord(Model.HJGL_CH_RepairItemRecord record)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == record.RepairItemRecordId);
            if (r != null)
            {
                r.JOT_ID = record.JOT_ID;
                r.IsPrint = record.IsPrint;
                r.PrintDate = record.PrintDate;
                r.PrintMan = record.PrintMan;
                db.SubmitChanges();
            }
        }

        public static void AddCH_RepairItemRecord(Model.HJGL_CH_RepairItemRecord record)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(record.RepairItemRecordId))
            {
                record.RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItemRecord));
            }
            db.HJGL_CH_RepairItemRecord.InsertOnSubmit(record);
            db.SubmitChanges();
        }
    }
}
