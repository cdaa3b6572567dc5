/*
 * Extends the SGGLDB context with sixteen tables for material matching, storage, electrode
 * recovery, welder score, hot-process and joint-information types. Like every part of this partial
 * class, these property names share one member list with all the others, so a name repeated
 * anywhere fails to compile.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_Match_Material> HJGL_Match_Material => GetTable<HJGL_Match_Material>();
        public Table<HJGL_Match_PipeMaterial> HJGL_Match_PipeMaterial => GetTable<HJGL_Match_PipeMaterial>();
        public Table<HJGL_Match_InStorage> HJGL_Match_InStorage => GetTable<HJGL_Match_InStorage>();
        public Table<HJGL_Match_InStorageItem> HJGL_Match_InStorageItem => GetTable<HJGL_Match_InStorageItem>();
        public Table<HJGL_Match_Storage> HJGL_Match_Storage => GetTable<HJGL_Match_Storage>();
        public Table<HJGL_EMaterialRegist> HJGL_EMaterialRegist => GetTable<HJGL_EMaterialRegist>();
        public Table<HJGL_EMaterialRegistItem> HJGL_EMaterialRegistItem => GetTable<HJGL_EMaterialRegistItem>();
        public Table<HJGL_EWeldRHRecord> HJGL_EWeldRHRecord => GetTable<HJGL_EWeldRHRecord>();
        public Table<HJGL_EWeldRHRecordItem> HJGL_EWeldRHRecordItem => GetTable<HJGL_EWeldRHRecordItem>();
        public Table<HJGL_ElectrodeRecovery> HJGL_ElectrodeRecovery => GetTable<HJGL_ElectrodeRecovery>();
        public Table<HJGL_ElectrodeRecoveryItem> HJGL_ElectrodeRecoveryItem => GetTable<HJGL_ElectrodeRecoveryItem>();
        public Table<HJGL_BS_WelderScore> HJGL_BS_WelderScore => GetTable<HJGL_BS_WelderScore>();
        /// <summary>
        /// HJGL_Sys_DataInTemp is a different property from Sys_DataInTemp on the same context, and
        /// each returns the table of its own entity type, so using the wrong one reads and writes
        /// rows of a different type.
        /// </summary>
        public Table<HJGL_Sys_DataInTemp> HJGL_Sys_DataInTemp => GetTable<HJGL_Sys_DataInTemp>();
        public Table<HJGL_CH_HotProessTrust> HJGL_CH_HotProessTrust => GetTable<HJGL_CH_HotProessTrust>();
        public Table<HJGL_HotProessItem> HJGL_HotProessItem => GetTable<HJGL_HotProessItem>();
        public Table<HJGL_View_JointInfoAndIsoInfo> HJGL_View_JointInfoAndIsoInfo => GetTable<HJGL_View_JointInfoAndIsoInfo>();
    }
}
