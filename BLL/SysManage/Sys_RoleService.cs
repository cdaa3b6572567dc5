/*
 * Reads, adds, edits and deletes role rows. Name uniqueness is checked only through
 * IsExistRoleName, which none of the writers here call themselves. DeleteRole also clears the
 * role's button and menu rights in the same submit.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Roles (Sys_Role).
    /// </summary>
    public static class Sys_RoleService
    {
        public static Model.Sys_Role GetRole(string roleId)
        {
            // Null when no role has the id.
            return Funs.DB.Sys_Role.FirstOrDefault(x => x.RoleId == roleId);
        }

        public static List<Model.Sys_Role> GetRoleList()
        {
            // AddRole sets no SortIndex, so roles created there sort among themselves by name.
            return (from x in Funs.DB.Sys_Role orderby x.SortIndex, x.RoleName select x).ToList();
        }

        /// <summary>
        /// Whether another role (not roleId) has the name.
        /// </summary>
        public static bool IsExistRoleName(string roleId, string roleName)
        {
            // A null roleId checks every role, as when adding; passing the edited role's id keeps
            // that role from matching itself.
            return Funs.DB.Sys_Role.Any(x => x.RoleName == roleName && (roleId == null || x.RoleId != roleId));
        }

        public static void AddRole(string roleName, string def, string roleType, bool? isAuditFlow, bool? isAPPLeaderRole)
        {
            Model.SGGLDB db = Funs.DB;
            db.Sys_Role.InsertOnSubmit(new Model.Sys_Role
            {
                RoleId = SQLHelper.GetNewID(typeof(Model.Sys_Role)),
                RoleName = roleName,
                Def = def,
                RoleType = roleType,
                IsAuditFlow = isAuditFlow,
                IsAPPLeaderRole = isAPPLeaderRole
            });
            db.SubmitChanges();
        }

        public static void UpdateRole(string roleId, string roleName, string def, bool? isAuditFlow, bool? isAPPLeaderRole)
        {
            Model.SGGLDB db = Funs.DB;
            // RoleType is not touched, so a role keeps the type it was created with; an unknown id
            // saves nothing.
            Model.Sys_Role role = db.Sys_Role.FirstOrDefault(x => x.RoleId == roleId);
            if (role != null)
            {
                role.RoleName = roleName;
                role.Def = def;
                role.IsAuditFlow = isAuditFlow;
                role.IsAPPLeaderRole = isAPPLeaderRole;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the role with its menu and button rights.
        /// </summary>
        public static void DeleteRole(string roleId)
        {
            Model.SGGLDB db = Funs.DB;
            // The rights are loaded and queued before the role, so a single SubmitChanges removes
            // the rights and the role together. The rights are removed even when the role row is
            // already gone.
            db.Sys_ButtonPower.DeleteAllOnSubmit(db.Sys_ButtonPower.Where(x => x.RoleId == roleId).ToList());
            db.Sys_RolePower.DeleteAllOnSubmit(db.Sys_RolePower.Where(x => x.RoleId == roleId).ToList());
            Model.Sys_Role role = db.Sys_Role.FirstOrDefault(x => x.RoleId == roleId);
            if (role != null)
            {
                db.Sys_Role.DeleteOnSubmit(role);
            }
            db.SubmitChanges();
        }
    }
}
