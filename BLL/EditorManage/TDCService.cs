using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Technical documents received for engineering projects, by type and discipline (Editor_TDC).
    /// </summary>
    public static class TDCService
    {
        /// <summary>
        /// The project's document of this type (the first one).
        /// </summary>
        public static Model.Editor_TDC GetTDCByEprojectId(string eProjectId, string type)
        {
            return Funs.DB.Editor_TDC.FirstOrDefault(e => e.EProjectId == eProjectId && e.Type == type);
        }

        /// <summary>
        /// True when the project has a document of this type and discipline.
        /// </summary>
        public static bool IsExistTDC(string eProjectId, string type, string disc)
        {
            return Funs.DB.Editor_TDC.Any(e => e.EProjectId == eProjectId && e.Type == type && e.Disc == disc);
        }

        /// <summary>
        /// The document disciplines to choose from (the TDC-Disc list, text ConstText, value ConstValue).
        /// </summary>
        public static List<Model.Base_Const> GetTDCDiscByEprojectId(string eProjectId)
        {
            return ConstService.GetConstListByGroupId("TDC-Disc");
        }

        /// <summary>
        /// The project's documents, by type and discipline.
        /// </summary>
        public static DataTable GetDataTable(string eProjectId)
        {
            string strSql = @"SELECT TDCId, EProjectId, Type, Disc, A1Pages, ReceiveHC, ReceivePDF, ReceiveNative, PublishPDF, PublishNative,
                                     ToPlant, ToCHA, InputDate, Remarks, IsSync
                              FROM dbo.Editor_TDC WHERE EProjectId = @EProjectId ORDER BY Type, Disc";
            return SQLHelper.GetDataTableRunText(strSql, new[] { new SqlParameter("@EProjectId", eProjectId) });
        }

        public static void AddEditorTDC(List<Model.Editor_TDC> list)
        {
            Funs.DB.Editor_TDC.InsertAllOnSubmit(list);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Deletes the project's documents.
        /// </summary>
        public static void DeleteEditorTDC(string eProjectId)
        {
            var rows = Funs.DB.Editor_TDC.Where(e => e.EProjectId == eProjectId).ToList();
            if (rows.Count > 0)
            {
                Funs.DB.Editor_TDC.DeleteAllOnSubmit(rows);
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteEditorTDCById(string tdcId)
        {
            var old = Funs.DB.Editor_TDC.FirstOrDefault(e => e.TDCId == tdcId);
            if (old != null)
            {
                Funs.DB.Editor_TDC.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
