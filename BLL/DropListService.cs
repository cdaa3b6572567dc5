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
