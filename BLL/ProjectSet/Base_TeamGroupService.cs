using System.Linq;

namespace BLL
{
    /// <summary>
    /// Team groups of a unit in a project (Base_TeamGroup).
    /// </summary>
    public static class Base_TeamGroupService
    {
        /// <summary>
        /// How many team groups work in the work area.
        /// </summary>
        public static int GetTeamGroupCountByworkAreaId(string workAreaId)
        {
            return Funs.DB.Base_TeamGroup.Count(x => x.WorkAreaId == workAreaId);
        }

        /// <summary>
        /// Adds the team group; a new id is given when it has none.
        /// </summary>
        public static void AddTeamGroup(Model.Base_TeamGroup teamGroup)
        {
            if (string.IsNullOrEmpty(teamGroup.TeamGroupId))
            {
                teamGroup.TeamGroupId = SQLHelper.GetNewID(typeof(Model.Base_TeamGroup));
            }
            Model.SGGLDB db = Funs.DB;
            db.Base_TeamGroup.InsertOnSubmit(teamGroup);
            db.SubmitChanges();
        }

        public static void UpdateTeamGroup(Model.Base_TeamGroup teamGroup)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Base_TeamGroup old = db.Base_TeamGroup.FirstOrDefault(x => x.TeamGroupId == teamGroup.TeamGroupId);
            if (old != null)
            {
                old.TeamGroupCode = teamGroup.TeamGroupCode;
                old.TeamGroupName = teamGroup.TeamGroupName;
                old.Remark = teamGroup.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteTeamGroup(string teamGroupId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Base_TeamGroup old = db.Base_TeamGroup.FirstOrDefault(x => x.TeamGroupId == teamGroupId);
            if (old != null)
            {
                db.Base_TeamGroup.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The team groups of the unit in the project.
        /// </summary>
        public static System.Collections.Generic.List<Model.Base_TeamGroup> GetTeamGroupByUnit(string projectId, string unitId)
        {
            return (from x in Funs.DB.Base_TeamGroup
                    where x.ProjectId == projectId && x.UnitId == unitId
                    orderby x.TeamGroupCode
                    select x).ToList();
        }
    }
}
