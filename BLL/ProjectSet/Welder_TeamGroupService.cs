/*
 * Adds, edits and deletes welder team groups, each by id and submitted at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welder team groups of a unit in a project (Welder_TeamGroup).
    /// </summary>
    public static class Welder_TeamGroupService
    {
        /// <summary>
        /// Adds the team group; a new id is given when it has none.
        /// </summary>
        public static void AddTeamGroup(Model.Welder_TeamGroup teamGroup)
        {
            // An empty or null id is replaced by a new one, written back onto the passed object.
            if (string.IsNullOrEmpty(teamGroup.TeamGroupId))
            {
                teamGroup.TeamGroupId = SQLHelper.GetNewID(typeof(Model.Welder_TeamGroup));
            }
            Model.SGGLDB db = Funs.DB;
            db.Welder_TeamGroup.InsertOnSubmit(teamGroup);
            db.SubmitChanges();
        }

        public static void UpdateTeamGroup(Model.Welder_TeamGroup teamGroup)
        {
            Model.SGGLDB db = Funs.DB;
            // A missing row makes the update do nothing, without error.
            Model.Welder_TeamGroup old = db.Welder_TeamGroup.FirstOrDefault(x => x.TeamGroupId == teamGroup.TeamGroupId);
            if (old != null)
            {
                // Only code, name and remark are copied; all other columns stay as stored.
                old.TeamGroupCode = teamGroup.TeamGroupCode;
                old.TeamGroupName = teamGroup.TeamGroupName;
                old.Remark = teamGroup.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteTeamGroupById(string teamGroupId)
        {
            Model.SGGLDB db = Funs.DB;
            // Deleting an unknown id does nothing.
            Model.Welder_TeamGroup old = db.Welder_TeamGroup.FirstOrDefault(x => x.TeamGroupId == teamGroupId);
            if (old != null)
            {
                db.Welder_TeamGroup.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
