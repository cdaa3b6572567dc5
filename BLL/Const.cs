namespace BLL
{
    /// <summary>
    /// Fixed values shared by the pages: button names, the administrator, systems, roles, states.
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// Value of the "please select" item of a drop-down list.
        /// </summary>
        public const string _Null = "null";

        #region 系统管理员
        /// <summary>
        /// The administrator ("gly"): every menu and every button.
        /// </summary>
        public const string sysglyUserId = "AF17168B-87BD-466E-1111-F0A0A1158F9B";

        public const string sysglyAccount = "gly";

        /// <summary>
        /// The administrator's initial password (a password reset sets it back).
        /// </summary>
        public const string sysglyPassWord = "gly123";
        #endregion

        #region 按钮
        public const string BtnAdd = "增加";

        public const string BtnModify = "修改";

        public const string BtnDelete = "删除";

        public const string BtnSave = "保存";

        public const string BtnSubmit = "提交";
        #endregion

        #region 系统 (Sys_System.SystemId = Sys_Menu.MenuModule)
        /// <summary>综合平台</summary>
        public const string System_1 = "1";

        /// <summary>焊接管理 (公司级)</summary>
        public const string System_2 = "2";

        /// <summary>焊接管理 (项目级)</summary>
        public const string System_3 = "3";

        /// <summary>压力容器 (公司级)</summary>
        public const string System_4 = "4";

        /// <summary>压力容器 (项目级)</summary>
        public const string System_5 = "5";

        /// <summary>焊工管理</summary>
        public const string System_6 = "6";

        /// <summary>焊材管理</summary>
        public const string System_7 = "7";
        #endregion

        #region 角色
        /// <summary>系统管理员</summary>
        public const string Role_AdministratorId = "0A0B5B3E-0000-4000-8000-000000000001";

        /// <summary>普通用户</summary>
        public const string Role_CommonUsers = "0A0B5B3E-0000-4000-8000-000000000002";

        /// <summary>承包商负责人</summary>
        public const string Role_Contractor_LeaderId = "0A0B5B3E-0000-4000-8000-000000000003";
        #endregion

        #region 状态
        public const string State_0 = "0";

        public const string State_1 = "1";

        public const string State_2 = "2";

        public const string State_3 = "3";

        public const string State_4 = "4";

        public const string State_5 = "5";

        public const string State_6 = "6";

        public const string State_7 = "7";

        /// <summary>项目状态: 在建</summary>
        public const string ProjectState_1 = "1";

        /// <summary>项目单位类型: 检测单位</summary>
        public const string ProjectUnitType_4 = "4";
        #endregion

        #region 通知
        public const string Common_Notice_Compile = "0";

        public const string Common_Notice_Check = "1";

        public const string Common_Notice_Sign = "2";

        public const string Common_Notice_ApproveCompleted = "3";
        #endregion

        #region 项目 (Editor)
        public const string ProjectType_MOC = "MOC";

        public const string ProjectProcess_Closed = "Closed";

        public const string ProjectProcess_PER = "PER";

        public const string Kick = "Kick";

        public const string Records = "Records";

        public const string Email_QIB = "QIB";

        public const string Email_PCFSR = "PCFSR";
        #endregion

        #region 文件
        public const string TempFileTemplate = "Template";

        public const string WelderFilePath = "FileUpload\\Welder\\";

        public const string HJGL_ImageUrl = "FileUpload\\HJGL\\JointImage\\";

        /// <summary>
        /// Menu id of the weld record import page.
        /// </summary>
        public const string WeldRecordIn_MenuId = "FEAF7FE7-528A-420F-B4C9-FD008B992293";
        #endregion
    }
}
