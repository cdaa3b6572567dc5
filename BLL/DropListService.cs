namespace BLL
{
    /// <summary>
    /// Fixed choice lists of drop-down lists.
    /// </summary>
    public static class DropListService
    {
        /// <summary>
        /// A unit's roles in a project (Project_Unit.UnitType) for a construction contractor.
        /// </summary>
        public static FineUIPro.ListItem[] UnitTypeSubSearchList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("施工单位", "5"),
                new FineUIPro.ListItem("检测单位", "4"),
            };
        }

        /// <summary>
        /// A unit's roles in a project (Project_Unit.UnitType) for any other unit; "8" is the unit a testing trust is
        /// sent to (HJGL/YLRQ trusts list their check units by it).
        /// </summary>
        public static FineUIPro.ListItem[] UnitTypeNotSubSearchList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("建设单位", "1"),
                new FineUIPro.ListItem("总包单位", "2"),
                new FineUIPro.ListItem("监理单位", "3"),
                new FineUIPro.ListItem("检测单位", "4"),
                new FineUIPro.ListItem("无损检测单位", "8"),
            };
        }

        /// <summary>
        /// Steel types (HJGL_BS_Steel.STE_SteelType, Weld_WeldInfo.SteelType): the codes the weld material import takes
        /// and welder qualifications hold in their material types (MaterialType), named as their analysis names them.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_GetSteTypeList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("碳钢", "FeⅠ"),
                new FineUIPro.ListItem("不锈钢", "FeⅡ"),
                new FineUIPro.ListItem("合金钢", "FeⅢ"),
                new FineUIPro.ListItem("铬钼钢", "FeⅣ"),
                new FineUIPro.ListItem("其他", "其他"),
            };
        }

        /// <summary>
        /// Weld groups of a joint type (HJGL_BS_JointType.JOTY_Group), as the joint type list names them.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_DrpJOTY_GroupItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("对接焊缝", "1"),
                new FineUIPro.ListItem("角焊缝", "2"),
                new FineUIPro.ListItem("支管连接焊缝", "3"),
            };
        }

        /// <summary>
        /// Acceptance levels of welds (HJGL_BS_WeldControl.Joty_Level ...), stored as shown.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_Joty_LevelItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("Ⅰ", "Ⅰ"),
                new FineUIPro.ListItem("Ⅱ", "Ⅱ"),
                new FineUIPro.ListItem("Ⅲ", "Ⅲ"),
                new FineUIPro.ListItem("Ⅳ", "Ⅳ"),
            };
        }

        /// <summary>
        /// Yes / no, with the values bool.Parse reads.
        /// </summary>
        public static FineUIPro.ListItem[] IsTrueOrFalseDrpList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("是", "True"),
                new FineUIPro.ListItem("否", "False"),
            };
        }

        /// <summary>
        /// Radiographic testing equipment (HJGL_WeldingManage_TestingParameters.TestingEquipment), as its list names them.
        /// </summary>
        public static FineUIPro.ListItem[] TestingEquipmentListItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("分Se75", "1"),
                new FineUIPro.ListItem("lr192", "2"),
                new FineUIPro.ListItem("射线机", "3"),
            };
        }

        /// <summary>
        /// What may follow a welder violation of the kind (Base_WelderViolationType.Flag: "1" general, "2" serious, "3" zero tolerance).
        /// </summary>
        public static FineUIPro.ListItem[] GetResultsList(string flag)
        {
            if (flag == "3")
            {
                return new FineUIPro.ListItem[]
                {
                    new FineUIPro.ListItem("清退出场", "清退出场"),
                };
            }
            if (flag == "2")
            {
                return new FineUIPro.ListItem[]
                {
                    new FineUIPro.ListItem("停焊学习", "停焊学习"),
                    new FineUIPro.ListItem("清退出场", "清退出场"),
                };
            }
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("口头警告", "口头警告"),
                new FineUIPro.ListItem("书面警告", "书面警告"),
                new FineUIPro.ListItem("罚款", "罚款"),
            };
        }

        /// <summary>
        /// The welder cards that the qualified-project page prints ("1": WelderCardPrint1, "2": WelderCardPrint2).
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_Welder_PrintTypeItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("焊工卡（一）", "1"),
                new FineUIPro.ListItem("焊工卡（二）", "2"),
            };
        }

        /// <summary>
        /// Acceptance levels of a piping class detail (Base_PipingClassDetail.AcceptLevel).
        /// </summary>
        public static FineUIPro.ListItem[] AcceptLevelList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("Ⅰ", "Ⅰ"),
                new FineUIPro.ListItem("Ⅱ", "Ⅱ"),
                new FineUIPro.ListItem("Ⅲ", "Ⅲ"),
                new FineUIPro.ListItem("Ⅳ", "Ⅳ"),
                new FineUIPro.ListItem("Ⅴ", "Ⅴ"),
            };
        }
            /// <summary>
        /// Welding positions of a joint (HJGL_PW_JointInfo.JOT_Location), stored as shown.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_JOT_LocationItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("1G", "1G"),
                new FineUIPro.ListItem("2G", "2G"),
                new FineUIPro.ListItem("5G", "5G"),
                new FineUIPro.ListItem("6G", "6G"),
            };
        }

        /// <summary>
        /// Joint attribute (HJGL_PW_JointInfo.JOT_JointAttribute): movable or fixed; a fixed joint's number ends with "G".
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_JointAttributeItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("活动", "活动"),
                new FineUIPro.ListItem("固定", "固定"),
            };
        }

        /// <summary>
        /// Qualified grades of a joint's test (HJGL_PW_JointInfo.JOT_QualifiedLevel), stored as shown.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_NDTClassItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("Ⅰ", "Ⅰ"),
                new FineUIPro.ListItem("Ⅱ", "Ⅱ"),
                new FineUIPro.ListItem("Ⅲ", "Ⅲ"),
                new FineUIPro.ListItem("Ⅳ", "Ⅳ"),
            };
        }

        /// <summary>
        /// Pipeline classes (HJGL_PW_IsoInfo.PipeLineClass), stored as shown.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_PipeLineClassItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("GA1", "GA1"),
                new FineUIPro.ListItem("GA2", "GA2"),
                new FineUIPro.ListItem("GB1", "GB1"),
                new FineUIPro.ListItem("GB2", "GB2"),
                new FineUIPro.ListItem("GC1", "GC1"),
                new FineUIPro.ListItem("GC2", "GC2"),
                new FineUIPro.ListItem("GC3", "GC3"),
                new FineUIPro.ListItem("GD1", "GD1"),
                new FineUIPro.ListItem("GD2", "GD2"),
            };
        }

        /// <summary>
        /// Pipeline exports of the pipeline list: "1" and "2" open the two export windows.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_Pipe_OutListItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("管线导出", "1"),
                new FineUIPro.ListItem("管线导出（二）", "2"),
            };
        }

        /// <summary>
        /// Welding area of a joint (HJGL_PW_JointInfo.WLO_Code): "F" site installation, "S" prefabrication.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_WLO_CODEItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("安装", "F"),
                new FineUIPro.ListItem("预制", "S"),
            };
        }

        /// <summary>
        /// Time slots in which a welder takes planned welding material (Weld_UsingPlan.OrderTime).
        /// </summary>
        public static FineUIPro.ListItem[] OrderTimeList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("上午", "上午"),
                new FineUIPro.ListItem("下午", "下午"),
                new FineUIPro.ListItem("晚上", "晚上"),
            };
        }

        /// <summary>
        /// The kinds of a signed contract file: "1" contract, "2" changed contract.
        /// </summary>
        public static FineUIPro.ListItem[] getFileTypeDropList()
        {
            FineUIPro.ListItem[] list = new FineUIPro.ListItem[2];
            list[0] = new FineUIPro.ListItem("合同", "1");
            list[1] = new FineUIPro.ListItem("变更的合同", "2");
            return list;
        }
    
        /// <summary>
        /// The contract management file types (FC_ContractManagement.FileTypeId), one for each tab of SESRelatedData.
        /// </summary>
        public static FineUIPro.ListItem[] getConFileTypeDropList()
        {
            return new[]
            {
                new FineUIPro.ListItem("合同续签", "1"),
                new FineUIPro.ListItem("费用增补", "2"),
                new FineUIPro.ListItem("份额变更", "3"),
                new FineUIPro.ListItem("短期续延", "4"),
                new FineUIPro.ListItem("EHSQ审计报告", "5"),
                new FineUIPro.ListItem("NCR", "6"),
                new FineUIPro.ListItem("合同约谈", "7"),
                new FineUIPro.ListItem("开工会", "8"),
                new FineUIPro.ListItem("会议纪要", "9"),
                new FineUIPro.ListItem("停工整改报告", "10"),
                new FineUIPro.ListItem("合同终止", "11"),
                new FineUIPro.ListItem("组织架构", "12"),
                new FineUIPro.ListItem("框架承包商评估表", "13")
            };
        }

        /// <summary>
        /// Test results of a joint (HJGL check lists), the text being what the lists show and search on.
        /// </summary>
        public static System.Web.UI.WebControls.ListItem[] CheckStatesList()
        {
            // Web controls' items: the check pages add them to each grid row's RadioButtonList too. The values are
            // the states a request item is written with: 1 requested (not yet checked), 2 passed, 4 failed.
            return new System.Web.UI.WebControls.ListItem[]
            {
                new System.Web.UI.WebControls.ListItem("合格", "2"),
                new System.Web.UI.WebControls.ListItem("不合格", "4"),
                new System.Web.UI.WebControls.ListItem("待检测", "1"),
            };
        }

        /// <summary>
        /// The results of a contractor EHSQ audit (SESRelatedDataContractManage5).
        /// </summary>
        public static FineUIPro.ListItem[] getAuditResultDropList()
        {
            return new[]
            {
                new FineUIPro.ListItem("Pass", "Pass"),
                new FineUIPro.ListItem("Fail", "Fail")
            };
        }

        /// <summary>
        /// Welded or not.
        /// </summary>
        public static FineUIPro.ListItem[] WeldedStatesList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("已焊", "1"),
                new FineUIPro.ListItem("未焊", "0"),
            };
        }

        /// <summary>
        /// Detection states of a pressure-vessel trust item (DetectionStatus 1-4, the texts the RT_States ... columns hold);
        /// plain list items, as the rework result grid adds them to its radio button lists.
        /// </summary>
        public static System.Web.UI.WebControls.ListItem[] PvCheckStatesList()
        {
            return new System.Web.UI.WebControls.ListItem[]
            {
                new System.Web.UI.WebControls.ListItem("待检测", "1"),
                new System.Web.UI.WebControls.ListItem("检测合格", "2"),
                new System.Web.UI.WebControls.ListItem("待重检", "3"),
                new System.Web.UI.WebControls.ListItem("待返修", "4"),
            };
        }

        /// <summary>
        /// Print forms of a test package (its audit window): 1 the package, 2 its checklist.
        /// </summary>
        public static FineUIPro.ListItem[] HJGL_TP_PrintListItem()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("试压包", "1"),
                new FineUIPro.ListItem("试压包审查表", "2"),
            };
        }
    }
}
