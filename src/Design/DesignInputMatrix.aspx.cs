/*
 * Shows a matrix of design-input types against thirteen receiving disciplines for the project
 * named by the eProjectId request parameter, and saves the ticked cells as Design_Input records.
 * BindGrid runs one SQL query over every Design_Rect_Init row and marks a discipline cell 1 when a
 * stored input already exists for that project, rect and discipline. Grid1_RowDataBound then sets
 * cell CSS classes from fixed row ID lists and locks the SelectedDiscipline cell outside three
 * rows. btnSave_Click reads the edited grid, builds candidate records through the two
 * AddDesignInput overloads, and inserts only those IsExistDesignInput does not already find.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.Design
{
    public partial class DesignInputMatrix : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load also runs before btnSave_Click on every postback, so binding only on the
            // first request leaves the grid unbound there and the save handler works on the state
            // the client posted.
            if (!IsPostBack)
            {
                // BindGrid is the only place this page gives the grid its data.
                BindGrid();
            }
        }
        #endregion

        #region 绑定列表
        /// <summary>
        /// Loads the matrix into Grid1 from one query, run with the project ID from the request.
        /// The inner query reads every Design_Rect_Init row with no filter. DesignInputName joins
        /// the Chinese and English names with '&lt;br/&gt; ' so they show on two lines.
        /// SelectedDiscipline is filled only for DesignRectId 80, 310 and 660, and only when the
        /// project already has inputs for them. It holds the distinct
        /// IssuedDisciplineCode-IssuedDiscipline pairs, joined by FOR XML PATH with STUFF removing
        /// the leading comma, e.g. ',C1-N1,C2-N2' becomes 'C1-N1,C2-N2'. AllDiscip is 1 only when
        /// exactly 13 Design_Input rows exist for that rect and project; any other count gives 0.
        /// </summary>
        private void BindGrid()
        {
            // Each discipline column is 1 only when AllDiscip is 0 and at least one Design_Input
            // row exists for this rect, this project and that exact ReceivedDiscipline text. When
            // AllDiscip is 1, every discipline column is 0, so the grid shows only the AllDiscip
            // tick. Each ReceivedDiscipline literal must match, character for character, the
            // string btnSave_Click passes to AddDesignInput, or saved inputs will never show as
            // ticked.
            string strSql = @"  SELECT t.DesignRectId,t.DesignInputName, t.DesignInputNo,t.IssuedDiscipline,t.IssuedDisciplineCode,t.SelectedDiscipline,
                                     (CASE WHEN t.AllDiscip =0 
	                                       THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='项目经理 PM')>0 THEN 1 ELSE 0 END) 
			                               ELSE 0 END) AS PM,
                                     (CASE WHEN t.AllDiscip =0 
	                                       THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='工艺 Process')>0 THEN 1 ELSE 0 END) 
			                               ELSE 0 END) AS Process,
                                     (CASE WHEN t.AllDiscip =0 
	                                       THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='配管 Piping')>0 THEN 1 ELSE 0 END) 
			                               ELSE 0 END) AS Piping,
                                      (CASE WHEN t.AllDiscip =0 
	                                        THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='给排水 Plumbing')>0 THEN 1 ELSE 0 END) 
			                                ELSE 0 END) AS Plumbing,
	                                  (CASE WHEN t.AllDiscip =0 
	                                        THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='自控 Instrument')>0 THEN 1 ELSE 0 END) 
			                                ELSE 0 END) AS Instrument,
                                       (CASE WHEN t.AllDiscip =0 
	                                         THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='电气 Electrical')>0 THEN 1 ELSE 0 END) 
			                                 ELSE 0 END) AS Electrical,
	                                    (CASE WHEN t.AllDiscip =0 
	                                         THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='电信 Telecomm.')>0 THEN 1 ELSE 0 END) 
			                                  ELSE 0 END) AS Telecomm,
	                                    (CASE WHEN t.AllDiscip =0 
	                                         THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='设备 Equipment')>0 THEN 1 ELSE 0 END) 
			                                  ELSE 0 END) AS Equipment,
		                                (CASE WHEN t.AllDiscip =0 
	                                          THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='建筑 Architectral')>0 THEN 1 ELSE 0 END) 
			                                  ELSE 0 END) AS Architectral,
		                                 (CASE WHEN t.AllDiscip =0 
	                                           THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='结构 Structure')>0 THEN 1 ELSE 0 END) 
			                                   ELSE 0 END) AS Structure,
                                         (CASE WHEN t.AllDiscip =0 
	                                           THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='总图 Master plan')>0 THEN 1 ELSE 0 END) 
			                                   ELSE 0 END) AS MasterPlan,
                                         (CASE WHEN t.AllDiscip =0 
	                                           THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='暖通 HVAC')>0 THEN 1 ELSE 0 END) 
			                                   ELSE 0 END) AS HVAC,
		                                 (CASE WHEN t.AllDiscip =0 
	                                           THEN (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=t.DesignRectId AND input.EProjectId=@eprojectId
									                            AND input.ReceivedDiscipline='概算 Cost Eng.')>0 THEN 1 ELSE 0 END) 
			                                   ELSE 0 END) AS CostEng,
                                          t.AllDiscip
                                  FROM
                                     (SELECT rect.DesignRectId,(rect.DesignInputChName+'<br/> '+rect.DesignInputEnName) AS DesignInputName,
                                             rect.DesignInputNo,rect.IssuedDiscipline,rect.IssuedDisciplineCode,
											 (CASE WHEN (rect.DesignRectId=80 OR rect.DesignRectId=310 OR  rect.DesignRectId=660) AND 
											             (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=rect.DesignRectId AND input.EProjectId=@eprojectId)>0
							    				            THEN (SELECT STUFF(( select ','+ dese from  
							                                             (SELECT DISTINCT (IssuedDisciplineCode+'-'+IssuedDiscipline) AS dese 
																     FROM dbo.Design_Input WHERE DesignRectId=rect.DesignRectId AND EProjectId=@eprojectId) t for xml path('')),1,1,'')) 
												   ELSE '' END) AS SelectedDiscipline,
									        (CASE WHEN (SELECT COUNT(input.DesignInputId) FROM dbo.Design_Input input WHERE input.DesignRectId=rect.DesignRectId 
									                    AND input.EProjectId=@eprojectId)=13 THEN
                                              1 ELSE 0 END) AS AllDiscip          
                              FROM dbo.Design_Rect_Init rect)t";           
            // The project ID goes in as a parameter, not as SQL text, and the single @eprojectId
            // value feeds every subquery. If the request has no eProjectId, the parameter value is
            // null, which ADO.NET treats as not supplied, and the command fails.
            SqlParameter[] parameter = new List<SqlParameter>
            {
                new SqlParameter("@eprojectId", Request.Params["eProjectId"])
            }.ToArray();
            DataTable rptTable = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // The save handler reads columns bound from this table back by their SQL alias, e.g.
            // PM, AllDiscip and SelectedDiscipline, so renaming an alias means changing the grid
            // columns and btnSave_Click as well.
            Grid1.DataSource = rptTable;
            Grid1.DataBind();
        }

        #endregion

        #region 列渲染
        /// <summary>
        /// Runs for each row as the grid binds and changes only cell CSS classes, never values. A
        /// discipline column gets "color1" when the row ID is in that column's fixed list, and the
        /// AllDiscip column gets it for one row. The SelectedDiscipline cell gets the uneditable
        /// class on every row except three. These literal lists are the only thing that decides
        /// which cells are marked, so a new Design_Rect_Init row needs its ID added here before any
        /// of its cells are marked.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            #region 获取列
            // Columns are looked up by name on every row. Each must exist as a RenderCheckField,
            // or as a RenderField for SelectedDiscipline; otherwise the as-cast yields null and
            // the ColumnIndex access below throws.
            RenderCheckField PM = Grid1.FindColumn("PM") as RenderCheckField;
            RenderCheckField Process = Grid1.FindColumn("Process") as RenderCheckField;
            RenderCheckField Piping = Grid1.FindColumn("Piping") as RenderCheckField;
            RenderCheckField Plumbing = Grid1.FindColumn("Plumbing") as RenderCheckField;
            RenderCheckField Instrument = Grid1.FindColumn("Instrument") as RenderCheckField;
            RenderCheckField Electrical = Grid1.FindColumn("Electrical") as RenderCheckField;
            RenderCheckField Telecomm = Grid1.FindColumn("Telecomm") as RenderCheckField;
            RenderCheckField Equipment = Grid1.FindColumn("Equipment") as RenderCheckField;
            RenderCheckField Architectral = Grid1.FindColumn("Architectral") as RenderCheckField;
            RenderCheckField Structure = Grid1.FindColumn("Structure") as RenderCheckField;
            RenderCheckField MasterPlan = Grid1.FindColumn("MasterPlan") as RenderCheckField;
            RenderCheckField HVAC = Grid1.FindColumn("HVAC") as RenderCheckField;
            RenderCheckField CostEng = Grid1.FindColumn("CostEng") as RenderCheckField;
            RenderCheckField AllDiscip = Grid1.FindColumn("AllDiscip") as RenderCheckField;
            RenderField SelectedDiscipline = Grid1.FindColumn("SelectedDiscipline") as RenderField;
            #endregion

            #region 设置PM背景颜色
            // e.RowID is compared as text, so each value must match the row ID string exactly. One
            // row can appear in several discipline lists, and each match sets its own cell; e.g.
            // row 380 is marked in PM, Process, Piping, Plumbing, Instrument, Electrical and more.
            if (e.RowID == "380" || e.RowID == "390" || e.RowID == "420" || e.RowID == "430" || e.RowID == "440" || e.RowID == "560")
            {
                // Assigning by ColumnIndex replaces any class already set for that cell in this
                // row.
                e.CellCssClasses[PM.ColumnIndex] = "color1";

            }
            #endregion

            #region 设置Process背景颜色
            // Process uses its own list; the lists are independent, so a row in this list and not
            // in the PM list has only its Process cell marked.
            if (e.RowID == "320" || e.RowID == "330" || e.RowID == "340" || e.RowID == "350" || e.RowID == "360" || e.RowID == "370" || e.RowID == "380" || e.RowID == "390"
                || e.RowID == "540" || e.RowID == "550" || e.RowID == "560" || e.RowID == "640" || e.RowID == "650"
                )
            {
                e.CellCssClasses[Process.ColumnIndex] = "color1";

            }
            #endregion

            #region 设置Piping背景颜色
            // Piping marks rows such as 410 and 530 that the Process list does not include.
            if (e.RowID == "320" || e.RowID == "330" || e.RowID == "340" || e.RowID == "360" || e.RowID == "370" || e.RowID == "380" || e.RowID == "390" || e.RowID == "410"
                || e.RowID == "440" || e.RowID == "450" || e.RowID == "460" || e.RowID == "470" || e.RowID == "530"
                || e.RowID == "640" || e.RowID == "650")
            {
                e.CellCssClasses[Piping.ColumnIndex] = "color1";

            }
            #endregion

            #region 设置Plumbing背景颜色
            // Plumbing is the only list here that includes row 40.
            if (e.RowID == "40" || e.RowID == "380" || e.RowID == "390" || e.RowID == "400" || e.RowID == "430" || e.RowID == "440" || e.RowID == "540" || e.RowID == "550")  
            {
                e.CellCssClasses[Plumbing.ColumnIndex] = "color1";

            }
            #endregion

            #region 设置Instrument背景颜色
            // Instrument has the longest list, covering many low IDs from 10 to 170 as well as the
            // 380 to 650 range.
            if (e.RowID == "10" || e.RowID == "20" || e.RowID == "30" ||  e.RowID == "50" || e.RowID == "60" || e.RowID == "70" ||
                e.RowID == "110" || e.RowID == "120" || e.RowID == "130" ||e.RowID == "140" ||  e.RowID == "150" || e.RowID == "160"
                || e.RowID == "170" || e.RowID == "300" || e.RowID == "380" || e.RowID == "390" ||e.RowID == "400" || e.RowID == "420" ||
                e.RowID == "430" || e.RowID == "440" || e.RowID == "520" || e.RowID == "540" || e.RowID == "550"
                || e.RowID == "560" || e.RowID == "570" || e.RowID == "580" || e.RowID == "590" || e.RowID == "600"
                || e.RowID == "640" || e.RowID == "650")
            {
                e.CellCssClasses[Instrument.ColumnIndex] = "color1";

            }
            #endregion

            #region 设置Electrical背景颜色
            // Some IDs appear more than once in this condition; a repeat changes nothing, since
            // any match sets the same class.
            if (e.RowID == "70" || e.RowID == "80" || e.RowID == "90" || e.RowID == "100" ||
                  e.RowID == "110" ||e.RowID == "70" || e.RowID == "110" || e.RowID == "120" || e.RowID == "130" ||e.RowID == "140" ||
                  e.RowID == "150" || e.RowID == "170" ||e.RowID == "220" ||e.RowID == "230" || e.RowID == "240" || e.RowID == "250" ||
                e.RowID == "400" || e.RowID == "420" ||
                e.RowID == "430" || e.RowID == "440" || e.RowID == "520" || e.RowID == "540" || e.RowID == "550" ||
                e.RowID == "560" || e.RowID == "260" || e.RowID == "270" || e.RowID == "380" || e.RowID == "390" ||
                e.RowID == "400" || e.RowID == "430" || e.RowID == "440" || e.RowID == "520" || e.RowID == "540" || e.RowID == "550" ||
                 e.RowID == "580" || e.RowID == "590" || e.RowID == "600"
                || e.RowID == "640" || e.RowID == "650")
            {
                e.CellCssClasses[Electrical.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置Telecomm背景颜色
            // Telecomm marks row 290 and a set of rows between 380 and 560.
            if (e.RowID == "290" || e.RowID == "380" || e.RowID == "390" || e.RowID == "400"
                   || e.RowID == "440" || e.RowID == "520" || e.RowID == "540" || e.RowID == "550"
                   || e.RowID == "560")
            {
                e.CellCssClasses[Telecomm.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置Equipment背景颜色
            // Equipment marks rows 620 and 630 along with lower IDs.
            if (e.RowID == "160" || e.RowID == "170" || e.RowID == "320" || e.RowID == "330" || e.RowID == "350" ||
               e.RowID == "370" ||e.RowID == "420" || e.RowID == "430" ||e.RowID == "560" ||e.RowID == "620" ||e.RowID == "630" ||
               e.RowID == "640")
            {
                e.CellCssClasses[Equipment.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置Architectral背景颜色
            // Architectral and Structure share rows 90, 100, 310 and 480 to 500.
            if (e.RowID == "90" || e.RowID == "100" ||
               e.RowID == "310" ||e.RowID == "380" || e.RowID == "390" ||
               e.RowID == "440" || e.RowID == "480" || e.RowID == "490" || e.RowID == "500" || e.RowID == "510" || e.RowID == "560")
            {
                e.CellCssClasses[Architectral.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置Structure背景颜色
            // Structure adds rows 180 to 210, 280 and 630.
            if (e.RowID == "90" || e.RowID == "100" ||
               e.RowID == "180" || e.RowID == "190" || e.RowID == "200" || e.RowID == "210" ||
               e.RowID == "280" || e.RowID == "310" || e.RowID == "390" ||e.RowID == "440" ||e.RowID == "450" || e.RowID == "460" || e.RowID == "470" ||
               e.RowID == "480" || e.RowID == "490" || e.RowID == "500" || e.RowID == "560"
               || e.RowID == "630")
            {
                e.CellCssClasses[Structure.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置MasterPlan背景颜色
            // MasterPlan marks seven rows.
            if (e.RowID == "90" || e.RowID == "100" ||
                 e.RowID == "400" || e.RowID == "410" || e.RowID == "440" ||
                 e.RowID == "540" || e.RowID == "550")
            {
                e.CellCssClasses[MasterPlan.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置HVAC背景颜色
            // HVAC marks rows from 380 to 560.
            if (e.RowID == "380" || e.RowID == "390" || e.RowID == "400"  || e.RowID == "430" || e.RowID == "440" ||
                e.RowID == "520" || e.RowID == "540" || e.RowID == "550" || e.RowID == "560")
            {
                e.CellCssClasses[HVAC.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置CostEng背景颜色
            // CostEng is marked only on rows 160 and 170.
            if (e.RowID == "160" || e.RowID == "170" )
            {
                e.CellCssClasses[CostEng.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置AllDiscip背景颜色
            // Row 660 is also one of the three rows whose SelectedDiscipline cell stays editable
            // below.
            if (e.RowID == "660" )
            {
                e.CellCssClasses[AllDiscip.ColumnIndex] = "color1";
            }
            #endregion

            #region 设置专业不可编辑
            // Rows 80, 310 and 660 are the same IDs for which BindGrid fills SelectedDiscipline
            // and btnSave_Click reads it. On every other row the cell is given the grid's
            // uneditable class.
            if (e.RowID != "80" && e.RowID != "310" && e.RowID != "660")
            {
                e.CellCssClasses[SelectedDiscipline.ColumnIndex] = "f-grid-cell-uneditable";
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Turns the edited grid into new Design_Input records. For each row it loads the
        /// Design_Rect_Init by DesignRectId, then adds one input per ticked discipline, or all
        /// thirteen when AllDiscip is ticked. Rows 80, 310 and 660 repeat that for every code-name
        /// pair in SelectedDiscipline and use the pair as the issued discipline. Candidates are
        /// collected first and inserted afterwards, each only if no match exists. Nothing is ever
        /// removed here, so clearing a tick leaves an existing input in place.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // eprojectId is used only for the existence check; AddDesignInput reads the same
            // request parameter again for each new record.
            string eprojectId = Request.Params["eProjectId"];
            List<Model.Design_Input> inputList = new List<Model.Design_Input>();
            // GetMergedData returns the grid rows as JSON with the client's edits merged in. Each
            // element's "values" object holds the cell values keyed by column name.
            JArray mergedDatas = Grid1.GetMergedData();
            // With no rows, nothing is saved and neither the notification nor the window script is
            // sent.
            if (mergedDatas.Count > 0)
            {
                for (int i = 0; i < mergedDatas.Count; i++)
                {
                    // The cast throws if an element is not a JSON object.
                    JObject rowValues = (JObject)mergedDatas[i];
                    int designRectId = 0;
                    // DesignRectId must be present and numeric. A missing value throws on
                    // ToString, and non-numeric text makes Convert.ToInt32 throw.
                    designRectId = Convert.ToInt32(rowValues["values"]["DesignRectId"].ToString());
                    // The rect supplies the names, the number and, for ordinary rows, the issued
                    // discipline of every input built from this row. If this returns null,
                    // AddDesignInput dereferences it and throws.
                    Model.Design_Rect_Init rect = BLL.DesignInputService.GetDesignRectById(designRectId);
                    // Rows 80, 310 and 660 take their issued disciplines from SelectedDiscipline.
                    // Every other row goes to default, which uses the rect's own issued discipline
                    // through the three-argument AddDesignInput.
                    switch (designRectId)
                    {
                        // This cell starts as the comma list BindGrid built from issued
                        // disciplines already stored and can be edited in the grid, since it is
                        // editable on this row.
                        case 80:
                            //专业协调会纪要默认选择出图专业
                            string selectedDiscipline = rowValues["values"]["SelectedDiscipline"].ToString();
                            // An empty SelectedDiscipline adds nothing for this row, even when
                            // discipline boxes are ticked.
                            if (!string.IsNullOrEmpty(selectedDiscipline))
                            {
                                // Items are split on commas to match the list BindGrid builds.
                                // E.g. 'C1-N1,C2-N2' gives two items, and every ticked discipline
                                // is added once per item, so two items with three ticks give six
                                // candidates.
                                string[] disciplineCode = selectedDiscipline.Split(',');
                                foreach (var disciplineCodes in disciplineCode)
                                {
                                    // Each item is read as code-name: ename[0] becomes
                                    // IssuedDisciplineCode and ename[1] IssuedDiscipline. An item
                                    // with no '-' leaves one element, and ename[1] throws. A name
                                    // that itself contains '-' keeps only the part before its next
                                    // '-'.
                                    string[] ename = disciplineCodes.Split('-'); 
                                      // JSON booleans print as "True" or "False", so the checks
                                      // compare those exact strings. Any AllDiscip text other than
                                      // "False" takes the else branch and adds all thirteen
                                      // disciplines.
                                      if (rowValues["values"]["AllDiscip"].ToString()=="False")
                                    {
                                        // Each discipline box is checked on its own. The received
                                        // name passed here is the text that BindGrid's query and
                                        // IsExistDesignInput later match on.
                                        if (rowValues["values"]["PM"].ToString() == "True")
                                        {
                                            Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                            inputList.Add(pm);
                                        }
                                        if (rowValues["values"]["Process"].ToString() == "True")
                                        {
                                            Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                            inputList.Add(process);
                                        }
                                        if (rowValues["values"]["Piping"].ToString() == "True")
                                        {
                                            Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                            inputList.Add(piping);
                                        }
                                        if (rowValues["values"]["Plumbing"].ToString() == "True")
                                        {
                                            Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                            inputList.Add(plumbing);
                                        }
                                        if (rowValues["values"]["Instrument"].ToString() == "True")
                                        {
                                            Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                            inputList.Add(instrument);
                                        }
                                        if (rowValues["values"]["Electrical"].ToString() == "True")
                                        {
                                            Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                            inputList.Add(electrical);
                                        }
                                        if (rowValues["values"]["Telecomm"].ToString() == "True")
                                        {
                                            Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                            inputList.Add(telecomm);
                                        }
                                        if (rowValues["values"]["Equipment"].ToString() == "True")
                                        {
                                            Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                            inputList.Add(equipment);
                                        }
                                        if (rowValues["values"]["Architectral"].ToString() == "True")
                                        {
                                            Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                            inputList.Add(architectral);
                                        }
                                        if (rowValues["values"]["Structure"].ToString() == "True")
                                        {
                                            Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                            inputList.Add(structure);
                                        }
                                        if (rowValues["values"]["MasterPlan"].ToString() == "True")
                                        {
                                            Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                            inputList.Add(masterPlan);
                                        }
                                        if (rowValues["values"]["HVAC"].ToString() == "True")
                                        {
                                            Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                            inputList.Add(hVAC);
                                        }
                                        if (rowValues["values"]["CostEng"].ToString() == "True")
                                        {
                                            Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                            inputList.Add(costEng);
                                        }
                                    }
                                    else
                                    {
                                        // With AllDiscip ticked, the individual boxes are ignored
                                        // and one input per discipline, thirteen in all, is added
                                        // for this item.
                                        Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                        inputList.Add(pm);
                                        Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                        inputList.Add(process);
                                        Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                        inputList.Add(piping);
                                        Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                        inputList.Add(plumbing);
                                        Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                        inputList.Add(instrument);
                                        Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                        inputList.Add(electrical);
                                        Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                        inputList.Add(telecomm);
                                        Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                        inputList.Add(equipment);
                                        Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                        inputList.Add(architectral);
                                        Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                        inputList.Add(structure);
                                        Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                        inputList.Add(masterPlan);
                                        Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                        inputList.Add(hVAC);
                                        Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                        inputList.Add(costEng);
                                    }
                                }
                            }

                            break;
                        // Same handling as row 80, reading this row's own SelectedDiscipline and
                        // flags.
                        case 310:
                            //单元会默认选择出图专业
                            string selectedDiscipline1 = rowValues["values"]["SelectedDiscipline"].ToString();
                            // As with row 80, an empty list adds nothing for this row.
                            if (!string.IsNullOrEmpty(selectedDiscipline1))
                            {
                                string[] disciplineCode = selectedDiscipline1.Split(',');
                                foreach (var disciplineCodes in disciplineCode)
                                {
                                    string[] ename = disciplineCodes.Split('-');
                                    // The AllDiscip flag is read again for every item, although it
                                    // is the same for all items of one row.
                                    if (rowValues["values"]["AllDiscip"].ToString() == "False")
                                    {
                                        if (rowValues["values"]["PM"].ToString() == "True")
                                        {
                                            Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                            inputList.Add(pm);
                                        }
                                        if (rowValues["values"]["Process"].ToString() == "True")
                                        {
                                            Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                            inputList.Add(process);
                                        }
                                        if (rowValues["values"]["Piping"].ToString() == "True")
                                        {
                                            Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                            inputList.Add(piping);
                                        }
                                        if (rowValues["values"]["Plumbing"].ToString() == "True")
                                        {
                                            Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                            inputList.Add(plumbing);
                                        }
                                        if (rowValues["values"]["Instrument"].ToString() == "True")
                                        {
                                            Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                            inputList.Add(instrument);
                                        }
                                        if (rowValues["values"]["Electrical"].ToString() == "True")
                                        {
                                            Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                            inputList.Add(electrical);
                                        }
                                        if (rowValues["values"]["Telecomm"].ToString() == "True")
                                        {
                                            Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                            inputList.Add(telecomm);
                                        }
                                        if (rowValues["values"]["Equipment"].ToString() == "True")
                                        {
                                            Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                            inputList.Add(equipment);
                                        }
                                        if (rowValues["values"]["Architectral"].ToString() == "True")
                                        {
                                            Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                            inputList.Add(architectral);
                                        }
                                        if (rowValues["values"]["Structure"].ToString() == "True")
                                        {
                                            Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                            inputList.Add(structure);
                                        }
                                        if (rowValues["values"]["MasterPlan"].ToString() == "True")
                                        {
                                            Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                            inputList.Add(masterPlan);
                                        }
                                        if (rowValues["values"]["HVAC"].ToString() == "True")
                                        {
                                            Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                            inputList.Add(hVAC);
                                        }
                                        if (rowValues["values"]["CostEng"].ToString() == "True")
                                        {
                                            Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                            inputList.Add(costEng);
                                        }
                                    }
                                    else
                                    {
                                        // Thirteen inputs per item, so two items give twenty-six
                                        // candidates.
                                        Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                        inputList.Add(pm);
                                        Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                        inputList.Add(process);
                                        Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                        inputList.Add(piping);
                                        Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                        inputList.Add(plumbing);
                                        Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                        inputList.Add(instrument);
                                        Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                        inputList.Add(electrical);
                                        Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                        inputList.Add(telecomm);
                                        Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                        inputList.Add(equipment);
                                        Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                        inputList.Add(architectral);
                                        Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                        inputList.Add(structure);
                                        Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                        inputList.Add(masterPlan);
                                        Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                        inputList.Add(hVAC);
                                        Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                        inputList.Add(costEng);
                                    }
                                }
                            }

                            break;
                        // Same handling again for row 660, the row whose AllDiscip cell is marked
                        // in Grid1_RowDataBound.
                        case 660:
                            //HSE审查会纪要默认选择出图专业
                            string selectedDiscipline2 = rowValues["values"]["SelectedDiscipline"].ToString();
                            // An empty list again adds nothing, whatever is ticked.
                            if (!string.IsNullOrEmpty(selectedDiscipline2))
                            {
                                string[] disciplineCode = selectedDiscipline2.Split(',');
                                foreach (var disciplineCodes in disciplineCode)
                                {
                                    string[] ename = disciplineCodes.Split('-');
                                    if (rowValues["values"]["AllDiscip"].ToString() == "False")
                                    {
                                        if (rowValues["values"]["PM"].ToString() == "True")
                                        {
                                            Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                            inputList.Add(pm);
                                        }
                                        if (rowValues["values"]["Process"].ToString() == "True")
                                        {
                                            Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                            inputList.Add(process);
                                        }
                                        if (rowValues["values"]["Piping"].ToString() == "True")
                                        {
                                            Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                            inputList.Add(piping);
                                        }
                                        if (rowValues["values"]["Plumbing"].ToString() == "True")
                                        {
                                            Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                            inputList.Add(plumbing);
                                        }
                                        if (rowValues["values"]["Instrument"].ToString() == "True")
                                        {
                                            Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                            inputList.Add(instrument);
                                        }
                                        if (rowValues["values"]["Electrical"].ToString() == "True")
                                        {
                                            Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                            inputList.Add(electrical);
                                        }
                                        if (rowValues["values"]["Telecomm"].ToString() == "True")
                                        {
                                            Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                            inputList.Add(telecomm);
                                        }
                                        if (rowValues["values"]["Equipment"].ToString() == "True")
                                        {
                                            Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                            inputList.Add(equipment);
                                        }
                                        if (rowValues["values"]["Architectral"].ToString() == "True")
                                        {
                                            Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                            inputList.Add(architectral);
                                        }
                                        if (rowValues["values"]["Structure"].ToString() == "True")
                                        {
                                            Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                            inputList.Add(structure);
                                        }
                                        if (rowValues["values"]["MasterPlan"].ToString() == "True")
                                        {
                                            Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                            inputList.Add(masterPlan);
                                        }
                                        if (rowValues["values"]["HVAC"].ToString() == "True")
                                        {
                                            Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                            inputList.Add(hVAC);
                                        }
                                        if (rowValues["values"]["CostEng"].ToString() == "True")
                                        {
                                            Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                            inputList.Add(costEng);
                                        }
                                    }
                                    else
                                    {
                                        // All thirteen disciplines for each item in the list.
                                        Model.Design_Input pm = AddDesignInput(rect, ename[1], ename[0], "项目经理 PM", "90");
                                        inputList.Add(pm);
                                        Model.Design_Input process = AddDesignInput(rect, ename[1], ename[0], "工艺 Process", "01");
                                        inputList.Add(process);
                                        Model.Design_Input piping = AddDesignInput(rect, ename[1], ename[0], "配管 Piping", "50");
                                        inputList.Add(piping);
                                        Model.Design_Input plumbing = AddDesignInput(rect, ename[1], ename[0], "给排水 Plumbing", "30");
                                        inputList.Add(plumbing);
                                        Model.Design_Input instrument = AddDesignInput(rect, ename[1], ename[0], "自控 Instrument", "70");
                                        inputList.Add(instrument);
                                        Model.Design_Input electrical = AddDesignInput(rect, ename[1], ename[0], "电气 Electrical", "60");
                                        inputList.Add(electrical);
                                        Model.Design_Input telecomm = AddDesignInput(rect, ename[1], ename[0], "电信 Telecomm.", "65");
                                        inputList.Add(telecomm);
                                        Model.Design_Input equipment = AddDesignInput(rect, ename[1], ename[0], "设备 Equipment", "40");
                                        inputList.Add(equipment);
                                        Model.Design_Input architectral = AddDesignInput(rect, ename[1], ename[0], "建筑 Architectral", "20");
                                        inputList.Add(architectral);
                                        Model.Design_Input structure = AddDesignInput(rect, ename[1], ename[0], "结构 Structure", "70");
                                        inputList.Add(structure);
                                        Model.Design_Input masterPlan = AddDesignInput(rect, ename[1], ename[0], "总图 Master plan", "10");
                                        inputList.Add(masterPlan);
                                        Model.Design_Input hVAC = AddDesignInput(rect, ename[1], ename[0], "暖通 HVAC", "20");
                                        inputList.Add(hVAC);
                                        Model.Design_Input costEng = AddDesignInput(rect, ename[1], ename[0], "概算 Cost Eng.", "92");
                                        inputList.Add(costEng);
                                    }
                                }
                            }
                            break;
                        // All other rows have no per-item loop, so each adds at most thirteen
                        // candidates, with the issued discipline copied from the rect.
                        default:
                            if (rowValues["values"]["AllDiscip"].ToString() == "False")
                            {
                                // Only ticked boxes add a candidate; a row with no ticks and
                                // AllDiscip unticked adds nothing.
                                if (rowValues["values"]["PM"].ToString() == "True")
                                {
                                    Model.Design_Input pm = AddDesignInput(rect, "项目经理 PM", "90");
                                    inputList.Add(pm);
                                }
                                if (rowValues["values"]["Process"].ToString() == "True")
                                {
                                    Model.Design_Input process = AddDesignInput(rect, "工艺 Process", "01");
                                    inputList.Add(process);
                                }
                                if (rowValues["values"]["Piping"].ToString() == "True")
                                {
                                    Model.Design_Input piping = AddDesignInput(rect, "配管 Piping", "50");
                                    inputList.Add(piping);
                                }
                                if (rowValues["values"]["Plumbing"].ToString() == "True")
                                {
                                    Model.Design_Input plumbing = AddDesignInput(rect, "给排水 Plumbing", "30");
                                    inputList.Add(plumbing);
                                }
                                if (rowValues["values"]["Instrument"].ToString() == "True")
                                {
                                    Model.Design_Input instrument = AddDesignInput(rect, "自控 Instrument", "70");
                                    inputList.Add(instrument);
                                }
                                if (rowValues["values"]["Electrical"].ToString() == "True")
                                {
                                    Model.Design_Input electrical = AddDesignInput(rect, "电气 Electrical", "60");
                                    inputList.Add(electrical);
                                }
                                if (rowValues["values"]["Telecomm"].ToString() == "True")
                                {
                                    Model.Design_Input telecomm = AddDesignInput(rect, "电信 Telecomm.", "65");
                                    inputList.Add(telecomm);
                                }
                                if (rowValues["values"]["Equipment"].ToString() == "True")
                                {
                                    Model.Design_Input equipment = AddDesignInput(rect, "设备 Equipment", "40");
                                    inputList.Add(equipment);
                                }
                                if (rowValues["values"]["Architectral"].ToString() == "True")
                                {
                                    Model.Design_Input architectral = AddDesignInput(rect, "建筑 Architectral", "20");
                                    inputList.Add(architectral);
                                }
                                if (rowValues["values"]["Structure"].ToString() == "True")
                                {
                                    Model.Design_Input structure = AddDesignInput(rect, "结构 Structure", "70");
                                    inputList.Add(structure);
                                }
                                if (rowValues["values"]["MasterPlan"].ToString() == "True")
                                {
                                    Model.Design_Input masterPlan = AddDesignInput(rect, "总图 Master plan", "10");
                                    inputList.Add(masterPlan);
                                }
                                if (rowValues["values"]["HVAC"].ToString() == "True")
                                {
                                    Model.Design_Input hVAC = AddDesignInput(rect, "暖通 HVAC", "20");
                                    inputList.Add(hVAC);
                                }
                                if (rowValues["values"]["CostEng"].ToString() == "True")
                                {
                                    Model.Design_Input costEng = AddDesignInput(rect, "概算 Cost Eng.", "92");
                                    inputList.Add(costEng);
                                }
                            }
                            else
                            {
                                // With AllDiscip ticked, all thirteen disciplines are added
                                // regardless of the individual boxes, which BindGrid shows as 0 in
                                // that state anyway.
                                Model.Design_Input pm = AddDesignInput(rect, "项目经理 PM", "90");
                                inputList.Add(pm);
                                Model.Design_Input process = AddDesignInput(rect, "工艺 Process", "01");
                                inputList.Add(process);
                                Model.Design_Input piping = AddDesignInput(rect, "配管 Piping", "50");
                                inputList.Add(piping);
                                Model.Design_Input plumbing = AddDesignInput(rect, "给排水 Plumbing", "30");
                                inputList.Add(plumbing);
                                Model.Design_Input instrument = AddDesignInput(rect, "自控 Instrument", "70");
                                inputList.Add(instrument);
                                Model.Design_Input electrical = AddDesignInput(rect, "电气 Electrical", "60");
                                inputList.Add(electrical);
                                Model.Design_Input telecomm = AddDesignInput(rect, "电信 Telecomm.", "65");
                                inputList.Add(telecomm);
                                Model.Design_Input equipment = AddDesignInput(rect, "设备 Equipment", "40");
                                inputList.Add(equipment);
                                Model.Design_Input architectral = AddDesignInput(rect, "建筑 Architectral", "20");
                                inputList.Add(architectral);
                                Model.Design_Input structure = AddDesignInput(rect, "结构 Structure", "70");
                                inputList.Add(structure);
                                Model.Design_Input masterPlan = AddDesignInput(rect, "总图 Master plan", "10");
                                inputList.Add(masterPlan);
                                Model.Design_Input hVAC = AddDesignInput(rect, "暖通 HVAC", "20");
                                inputList.Add(hVAC);
                                Model.Design_Input costEng = AddDesignInput(rect, "概算 Cost Eng.", "92");
                                inputList.Add(costEng);
                            }
                            break;
                    }
                }
                // Inserts start only after every row has been processed, so an exception while
                // reading any row means this click inserts nothing.
                foreach (var inputs in inputList)
                {
                    // DesignRectId is copied from the rect, so this skips a candidate only when
                    // that rect's own ID is null.
                    if (inputs.DesignRectId != null)
                    {
                        // The check matches project, rect, issued discipline and received
                        // discipline but not the codes, so saving the same ticks again adds
                        // nothing new.
                        if (!BLL.DesignInputService.IsExistDesignInput(eprojectId, inputs.DesignRectId.Value, inputs.IssuedDiscipline, inputs.ReceivedDiscipline))
                        {
                            BLL.DesignInputService.AddDesignInput(inputs);
                        }
                    }
                }

                // Shown after the loop whether or not any candidate was inserted.
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
                // Registers client script from FineUIPro's ActiveWindow that hides the window this
                // page is shown in and triggers a postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// Builds a candidate for an ordinary row: a new GUID ID, the project from the request,
        /// names and number from the rect, the issued discipline and code copied from the rect, and
        /// the given received discipline and code. It only creates the object; btnSave_Click
        /// decides whether to store it.
        /// </summary>
        private Model.Design_Input AddDesignInput(Model.Design_Rect_Init designRect, string receivedDiscipline, string receivedDisciplineCode)
        {
            Model.Design_Input newDesignInput = new Model.Design_Input
            {
                DesignInputId = Guid.NewGuid().ToString(),
                EProjectId = Request.Params["eProjectId"],
                DesignRectId = designRect.DesignRectId,
                DesignInputChName = designRect.DesignInputChName,
                DesignInputEnName = designRect.DesignInputEnName,
                DesignInputNo = designRect.DesignInputNo,
                IssuedDiscipline = designRect.IssuedDiscipline,
                IssuedDisciplineCode = designRect.IssuedDisciplineCode,             
                ReceivedDiscipline = receivedDiscipline,
                ReceivedDisciplineCode = receivedDisciplineCode,
            };
            return newDesignInput;
        }

        /// <summary>
        /// Like the three-argument overload, except that the caller supplies the issued discipline
        /// and code. For rows 80, 310 and 660 they are one pair parsed from SelectedDiscipline, so
        /// each pair yields its own candidate per received discipline.
        /// </summary>
        private Model.Design_Input AddDesignInput(Model.Design_Rect_Init designRect, string issuedDiscipline, string issuedDisciplineCode, string receivedDiscipline, string receivedDisciplineCode)
        {
            Model.Design_Input newDesignInput = new Model.Design_Input
            {
                DesignInputId = Guid.NewGuid().ToString(),
                EProjectId = Request.Params["eProjectId"],
                DesignRectId = designRect.DesignRectId,
                DesignInputChName = designRect.DesignInputChName,
                DesignInputEnName = designRect.DesignInputEnName,
                DesignInputNo = designRect.DesignInputNo,
                IssuedDiscipline =issuedDiscipline,
                IssuedDisciplineCode = issuedDisciplineCode,
                ReceivedDiscipline = receivedDiscipline,
                ReceivedDisciplineCode = receivedDisciplineCode,
            };
            // The caller adds the record to its candidate list; nothing is stored here.
            return newDesignInput;
        }

    }
}
