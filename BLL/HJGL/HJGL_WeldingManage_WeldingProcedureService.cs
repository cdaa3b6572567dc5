/*
 * Keeps welding procedure qualification records in HJGL_WeldingProcedure_WeldingProcedure: a
 * lookup by WeldingProcedureId, an insert, an update that copies a fixed set of columns onto the
 * stored row, and a delete. Each write uses one Funs.DB local for both the lookup and
 * SubmitChanges, so the loaded row's changes are the ones saved.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding procedure qualification records (HJGL_WeldingProcedure_WeldingProcedure).
    /// </summary>
    public static class HJGL_WeldingManage_WeldingProcedureService
    {
        public static Model.HJGL_WeldingProcedure_WeldingProcedure GetWeldingProcedureById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_WeldingProcedure.FirstOrDefault(e => e.WeldingProcedureId == id);
        }

        public static void AddWeldingProcedure(Model.HJGL_WeldingProcedure_WeldingProcedure item)
        {
            // Unlike the joint type and weld method services, no ID is generated, so the row is
            // inserted with the WeldingProcedureId the caller set.
            var db = Funs.DB;
            db.HJGL_WeldingProcedure_WeldingProcedure.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateWeldingProcedure(Model.HJGL_WeldingProcedure_WeldingProcedure item)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingProcedure_WeldingProcedure.FirstOrDefault(e => e.WeldingProcedureId == item.WeldingProcedureId);
            if (old != null)
            {
                // Every assignment overwrites, so a field left null on the argument clears the
                // stored value; columns not listed here, such as the key, stay as stored, and an
                // unknown id changes nothing.
                old.WeldingProcedureCode = item.WeldingProcedureCode;
                old.CompileDate = item.CompileDate;
                old.STE_ID1 = item.STE_ID1;
                old.STE_ID2 = item.STE_ID2;
                old.Specifications = item.Specifications;
                old.WeldingModel = item.WeldingModel;
                old.WeldingGrade = item.WeldingGrade;
                old.WeldingSpecifications = item.WeldingSpecifications;
                old.WeldingPosition = item.WeldingPosition;
                old.WeldingMethodId = item.WeldingMethodId;
                old.MinImpactDia = item.MinImpactDia;
                old.MaxImpactDia = item.MaxImpactDia;
                old.MinImpactThickness = item.MinImpactThickness;
                old.MaxImpactThickness = item.MaxImpactThickness;
                old.NoMinImpactThickness = item.NoMinImpactThickness;
                old.NoMaxImpactThickness = item.NoMaxImpactThickness;
                old.IsHotTreatment = item.IsHotTreatment;
                old.StandardId = item.StandardId;
                old.Remark = item.Remark;
                old.JointType = item.JointType;
                old.Motorization = item.Motorization;
                old.ProtectiveGas = item.ProtectiveGas;
                old.Stretching = item.Stretching;
                old.Bend = item.Bend;
                old.ToAttack = item.ToAttack;
                old.Others = item.Others;
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldingProcedureById(string id)
        {
            var db = Funs.DB;
            // An unknown id leaves the table as it is.
            var old = db.HJGL_WeldingProcedure_WeldingProcedure.FirstOrDefault(e => e.WeldingProcedureId == id);
            if (old != null)
            {
                db.HJGL_WeldingProcedure_WeldingProcedure.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }


    }
}
