namespace BLL
{
    /// <summary>
    /// Heat treatment results of a trust's joints (HJGL_CH_HotProessResult).
    /// </summary>
    public static class HJGL_CH_HotProessResultService
    {
        public static void AddHotProessResult(Model.HJGL_CH_HotProessResult result)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(result.HotProessResultId))
            {
                result.HotProessResultId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessResult));
            }
            db.HJGL_CH_HotProessResult.InsertOnSubmit(result);
            db.SubmitChanges();
        }
    }
}
