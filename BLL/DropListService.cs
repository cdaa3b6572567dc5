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
        /// A unit's roles in a project (Project_Unit.UnitType) for any other unit.
        /// </summary>
        public static FineUIPro.ListItem[] UnitTypeNotSubSearchList()
        {
            return new FineUIPro.ListItem[]
            {
                new FineUIPro.ListItem("建设单位", "1"),
                new FineUIPro.ListItem("总包单位", "2"),
                new FineUIPro.ListItem("监理单位", "3"),
                new FineUIPro.ListItem("检测单位", "4"),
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
    }
}
