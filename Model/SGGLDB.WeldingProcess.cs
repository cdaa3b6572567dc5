/*
 * Adds twenty-five tables to SGGLDB for welding process data. They cover consumables, materials,
 * media and welding locations, batch trusts, NDE and point batches with their items, hot-process
 * trust items, pipeline detection types, welding dailies and import staging. The rest are views
 * over batches, trusts, the NDT backlog, pipelines and weld joints.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<Base_Consumables> Base_Consumables => GetTable<Base_Consumables>();
        public Table<Base_Material> Base_Material => GetTable<Base_Material>();
        public Table<Base_Medium> Base_Medium => GetTable<Base_Medium>();
        public Table<Base_WeldingLocation> Base_WeldingLocation => GetTable<Base_WeldingLocation>();
        /// <summary>
        /// Batch_BatchTrustItem is declared here and Batch_BatchTrust with the administration
        /// tables. Both are members of one SGGLDB, so they can be joined in one query and saved
        /// together in one SubmitChanges transaction.
        /// </summary>
        public Table<Batch_BatchTrustItem> Batch_BatchTrustItem => GetTable<Batch_BatchTrustItem>();
        public Table<Batch_NDE> Batch_NDE => GetTable<Batch_NDE>();
        public Table<Batch_PointBatch> Batch_PointBatch => GetTable<Batch_PointBatch>();
        public Table<Batch_PointBatchItem> Batch_PointBatchItem => GetTable<Batch_PointBatchItem>();
        public Table<HotProess_TrustItem> HotProess_TrustItem => GetTable<HotProess_TrustItem>();
        public Table<Pipeline_PipelineDetectionType> Pipeline_PipelineDetectionType => GetTable<Pipeline_PipelineDetectionType>();
        public Table<View_Pipeline_Pipeline> View_Pipeline_Pipeline => GetTable<View_Pipeline_Pipeline>();
        public Table<Pipeline_WeldingDaily> Pipeline_WeldingDaily => GetTable<Pipeline_WeldingDaily>();
        /// <summary>
        /// Sys_DataInTemp and HJGL_Sys_DataInTemp are distinct types, each read from its own table.
        /// </summary>
        public Table<Sys_DataInTemp> Sys_DataInTemp => GetTable<Sys_DataInTemp>();
        public Table<View_Batch_BatchTrust> View_Batch_BatchTrust => GetTable<View_Batch_BatchTrust>();
        public Table<View_Batch_BatchTrustItem> View_Batch_BatchTrustItem => GetTable<View_Batch_BatchTrustItem>();
        public Table<View_Batch_NDE> View_Batch_NDE => GetTable<View_Batch_NDE>();
        public Table<View_Batch_NDEItem> View_Batch_NDEItem => GetTable<View_Batch_NDEItem>();
        public Table<View_Batch_PointBatch> View_Batch_PointBatch => GetTable<View_Batch_PointBatch>();
        public Table<View_Batch_PointBatchItem> View_Batch_PointBatchItem => GetTable<View_Batch_PointBatchItem>();
        public Table<View_GenerateTrust> View_GenerateTrust => GetTable<View_GenerateTrust>();
        public Table<View_GenerateTrustItem> View_GenerateTrustItem => GetTable<View_GenerateTrustItem>();
        public Table<View_NDTBacklogList> View_NDTBacklogList => GetTable<View_NDTBacklogList>();
        public Table<View_Pipeline_NoWeldingPipeline> View_Pipeline_NoWeldingPipeline => GetTable<View_Pipeline_NoWeldingPipeline>();
        /// <summary>
        /// A LINQ join across these or any tables becomes one SQL statement only when every source
        /// comes from this same context. Mixing tables from two SGGLDB instances throws.
        /// </summary>
        public Table<View_Pipeline_WeldJoint> View_Pipeline_WeldJoint => GetTable<View_Pipeline_WeldJoint>();
        public Table<View_WeldJointAndPipeline> View_WeldJointAndPipeline => GetTable<View_WeldJointAndPipeline>();
    }
}
