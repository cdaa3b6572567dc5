namespace BLL.Email_Send
{
    /// <summary>
    /// The log of sent mails (Email_SendLog).
    /// </summary>
    public static class Email_SendLogService
    {
        public static void AddEmail_SendLog(Model.Email_SendLog log)
        {
            Model.SGGLDB db = Funs.DB;
            db.Email_SendLog.InsertOnSubmit(log);
            db.SubmitChanges();
        }
    }
}
