namespace BLL
{
    /// <summary>
    /// Welders taken into a project (Project_Welder).
    /// </summary>
    public static class Project_WelderService
    {
        public static void AddProjectWelder(Model.Project_Welder projectWelder)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_Welder.InsertOnSubmit(projectWelder);
            db.SubmitChanges();
        }
    }
}
