/*
 * Adds twenty-one tables of welding base data to SGGLDB, covering material classes and groups,
 * steels, weld methods and materials, slope, joint and NDT types, standards, ISO classes,
 * hot-process cards, welding procedures and joint information. Each property returns GetTable of
 * its type. The resulting Table runs queries and queues inserts or deletes through this context,
 * and those changes reach the database only when SubmitChanges is called on the same instance.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_BS_MaterialClass> HJGL_BS_MaterialClass => GetTable<HJGL_BS_MaterialClass>();
        public Table<HJGL_BS_MaterialGroup> HJGL_BS_MaterialGroup => GetTable<HJGL_BS_MaterialGroup>();
        public Table<HJGL_BS_Steel> HJGL_BS_Steel => GetTable<HJGL_BS_Steel>();
        public Table<HJGL_BS_MaterialCompare> HJGL_BS_MaterialCompare => GetTable<HJGL_BS_MaterialCompare>();
        public Table<HJGL_BS_WeldMethod> HJGL_BS_WeldMethod => GetTable<HJGL_BS_WeldMethod>();
        public Table<HJGL_BS_WeldMaterial> HJGL_BS_WeldMaterial => GetTable<HJGL_BS_WeldMaterial>();
        public Table<HJGL_BS_SlopeType> HJGL_BS_SlopeType => GetTable<HJGL_BS_SlopeType>();
        public Table<HJGL_BS_JointType> HJGL_BS_JointType => GetTable<HJGL_BS_JointType>();
        public Table<HJGL_BS_NDTType> HJGL_BS_NDTType => GetTable<HJGL_BS_NDTType>();
        public Table<HJGL_BS_NDTRate> HJGL_BS_NDTRate => GetTable<HJGL_BS_NDTRate>();
        public Table<HJGL_BS_TestStandard> HJGL_BS_TestStandard => GetTable<HJGL_BS_TestStandard>();
        public Table<HJGL_BS_Standard> HJGL_BS_Standard => GetTable<HJGL_BS_Standard>();
        public Table<HJGL_BS_ExecStandard> HJGL_BS_ExecStandard => GetTable<HJGL_BS_ExecStandard>();
        public Table<HJGL_BS_IsoClass> HJGL_BS_IsoClass => GetTable<HJGL_BS_IsoClass>();
        public Table<HJGL_BS_WeldControl> HJGL_BS_WeldControl => GetTable<HJGL_BS_WeldControl>();
        public Table<HJGL_Base_HotProcessCard> HJGL_Base_HotProcessCard => GetTable<HJGL_Base_HotProcessCard>();
        public Table<HJGL_WeldingProcedure_JointImage> HJGL_WeldingProcedure_JointImage => GetTable<HJGL_WeldingProcedure_JointImage>();
        public Table<HJGL_WeldingProcedure_JointImageItem> HJGL_WeldingProcedure_JointImageItem => GetTable<HJGL_WeldingProcedure_JointImageItem>();
        public Table<HJGL_WeldingManage_TestingParameters> HJGL_WeldingManage_TestingParameters => GetTable<HJGL_WeldingManage_TestingParameters>();
        public Table<HJGL_WeldingProcedure_WeldingProcedure> HJGL_WeldingProcedure_WeldingProcedure => GetTable<HJGL_WeldingProcedure_WeldingProcedure>();
        /// <summary>
        /// Entities read through this property are tracked by the context that read them, so their
        /// edits are saved only by SubmitChanges on that same SGGLDB. Another instance does not see
        /// the changes.
        /// </summary>
        public Table<HJGL_PW_JointInfo> HJGL_PW_JointInfo => GetTable<HJGL_PW_JointInfo>();
    }
}
