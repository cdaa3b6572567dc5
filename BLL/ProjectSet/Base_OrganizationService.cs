/*
 * Stores the people of a unit's organization in a project, one row each with post, card number,
 * name, phones and email, through add, update and delete calls that each submit at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// People of a unit's organization in a project (Base_Organization).
    /// </summary>
    public static class Base_OrganizationService
    {
        /// <summary>
        /// Adds the person; a new id is given when it has none.
        /// </summary>
        public static void AddOrganization(Model.Base_Organization organization)
        {
            // The new id is written back onto the passed object, so the caller can read it after
            // the call.
            if (string.IsNullOrEmpty(organization.OrganizationId))
            {
                organization.OrganizationId = SQLHelper.GetNewID(typeof(Model.Base_Organization));
            }
            Model.SGGLDB db = Funs.DB;
            db.Base_Organization.InsertOnSubmit(organization);
            db.SubmitChanges();
        }

        public static void UpdateOrganization(Model.Base_Organization organization)
        {
            Model.SGGLDB db = Funs.DB;
            // Update copies only the six contact fields; the row's other columns keep their stored
            // values, and an unknown id changes nothing.
            Model.Base_Organization old = db.Base_Organization.FirstOrDefault(x => x.OrganizationId == organization.OrganizationId);
            if (old != null)
            {
                old.Post = organization.Post;
                old.CardNo = organization.CardNo;
                old.PersonName = organization.PersonName;
                old.Telephone = organization.Telephone;
                old.CellPhone = organization.CellPhone;
                old.Email = organization.Email;
                db.SubmitChanges();
            }
        }

        public static void DeleteOrganization(string organizationId)
        {
            Model.SGGLDB db = Funs.DB;
            // Deleting a missing id does nothing and raises no error.
            Model.Base_Organization old = db.Base_Organization.FirstOrDefault(x => x.OrganizationId == organizationId);
            if (old != null)
            {
                db.Base_Organization.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
