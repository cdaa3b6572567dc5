/*
 * Fills FineUIPro drop-down lists with materials, media or consumables, each sorted by its code,
 * and keeps the temporary rows of a data import. Every drop-down method binds the id as value and
 * the code as text, then adds the please-select entry through Funs.FineUIPleaseSelect when asked.
 * Import rows are added, edited and deleted one by one by TempId, or cleared in bulk for one
 * project and user. A delete by id also removes the HJGL import row with the same TempId.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Materials (Base_Material) of the pipe welding process.
    /// </summary>
    public static class Base_MaterialService
    {
        public static Model.Base_Material GetMaterialByMaterialId(string materialId)
        {
            return Funs.DB.Base_Material.FirstOrDefault(x => x.MaterialId == materialId);
        }

        public static void InitMaterialDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "MaterialId";
            dropName.DataTextField = "MaterialCode";
            // ToList runs the query now, so DataBind works on a loaded list rather than on a live
            // query.
            dropName.DataSource = Funs.DB.Base_Material.OrderBy(x => x.MaterialCode).ToList();
            dropName.DataBind();
            // The please-select entry is added after DataBind, so the binding does not replace it.
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    }

    /// <summary>
    /// Media (Base_Medium) of the pipelines.
    /// </summary>
    public static class Base_MediumService
    {
        public static void InitMediumDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "MediumId";
            dropName.DataTextField = "MediumCode";
            dropName.DataSource = Funs.DB.Base_Medium.OrderBy(x => x.MediumCode).ToList();
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    }

    /// <summary>
    /// Weld consumables (Base_Consumables): type "1" wire, "2" rod.
    /// </summary>
    public static class Base_ConsumablesService
    {
        public static void InitConsumablesDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string consumablesType, string pleaseText)
        {
            dropName.DataValueField = "ConsumablesId";
            dropName.DataTextField = "ConsumablesCode";
            // Only consumables whose type equals consumablesType exactly are listed; a type with
            // no rows binds an empty list.
            dropName.DataSource = Funs.DB.Base_Consumables.Where(x => x.ConsumablesType == consumablesType).OrderBy(x => x.ConsumablesCode).ToList();
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    }

    /// <summary>
    /// Rows read from an import file, kept per user until they are imported (Sys_DataInTemp).
    /// </summary>
    public static partial class DataInTempService
    {
        public static Model.Sys_DataInTemp GetDataInTempByTempId(string tempId)
        {
            return Funs.DB.Sys_DataInTemp.FirstOrDefault(x => x.TempId == tempId);
        }

        public static void AddDataInTemp(Model.Sys_DataInTemp temp)
        {
            Funs.DB.Sys_DataInTemp.InsertOnSubmit(temp);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDataInTemp(Model.Sys_DataInTemp temp)
        {
            var db = Funs.DB;
            var old = db.Sys_DataInTemp.FirstOrDefault(x => x.TempId == temp.TempId);
            if (old != null)
            {
                // When temp is the very instance the lookup returned, its edits are already
                // tracked, so the copy is skipped and the row is only submitted.
                if (!ReferenceEquals(old, temp))
                {
                    foreach (var p in typeof(Model.Sys_DataInTemp).GetProperties())
                    {
                        // Every public property but the key is copied, nulls included, so a caller
                        // must pass a fully filled row, not only the changed fields.
                        if (p.Name != "TempId") p.SetValue(old, p.GetValue(temp));
                    }
                }
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes an imported row, of the pipe welding process (Sys_DataInTemp) or of HJGL (HJGL_Sys_DataInTemp).
        /// </summary>
        public static void DeleteDataInTempByDataInTempID(string tempId)
        {
            var db = Funs.DB;
            var old = db.Sys_DataInTemp.FirstOrDefault(x => x.TempId == tempId);
            if (old != null)
            {
                db.Sys_DataInTemp.DeleteOnSubmit(old);
            }
            // The same id is looked up in both tables; rows found in either are deleted together
            // in one SubmitChanges, and an id in neither changes nothing.
            var hjgl = db.HJGL_Sys_DataInTemp.FirstOrDefault(x => x.TempId == tempId);
            if (hjgl != null)
            {
                db.HJGL_Sys_DataInTemp.DeleteOnSubmit(hjgl);
            }
            db.SubmitChanges();
        }

        public static void DeleteDataInTempByProjectIdAndUserId(string projectId, string userId)
        {
            var db = Funs.DB;
            // Removes every row of this project and user in one submit, leaving other users'
            // pending imports in place.
            db.Sys_DataInTemp.DeleteAllOnSubmit(db.Sys_DataInTemp.Where(x => x.ProjectId == projectId && x.UserId == userId));
            db.SubmitChanges();
        }
    }
}
