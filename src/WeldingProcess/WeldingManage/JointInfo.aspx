<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfo.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.JointInfo" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfo</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Button ID="btnTreeSearch" runat="server" Text="TreeSearch" OnClick="btnTreeSearch_Click" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_TreeNodeExpanded" />
                <f:TextBox ID="txtWeldJointCode" runat="server" Label="WeldJointCode" />
                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                <f:Button ID="btnSelectColumn" runat="server" Text="SelectColumn" OnClick="btnSelectColumn_Click" />
                <f:Button ID="btnNew" runat="server" Text="New" OnClick="btnNew_Click" />
                <f:Button ID="btnBatchAdd" runat="server" Text="BatchAdd" OnClick="btnBatchAdd_Click" />
                <f:Button ID="btnOut2" runat="server" Text="Out2" OnClick="btnOut2_Click" />
                <f:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="JointInfo" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="WeldJointId" DataIDField="WeldJointId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="焊口号" />
                        <f:RenderField ColumnID="Is_hjName" DataField="Is_hjName" FieldType="String" HeaderText="是否焊接" />
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" FieldType="String" HeaderText="管道等级" />
                        <f:RenderField ColumnID="PipeSegment" DataField="PipeSegment" FieldType="String" HeaderText="焊口所在管段号" />
                        <f:RenderField ColumnID="JointAttribute" DataField="JointAttribute" FieldType="String" HeaderText="焊口质量" />
                        <f:RenderField ColumnID="Material1Code" DataField="Material1Code" FieldType="String" HeaderText="材质1" />
                        <f:RenderField ColumnID="Material2Code" DataField="Material2Code" FieldType="String" HeaderText="材质2" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="焊缝类型" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="寸径" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" FieldType="String" HeaderText="外径" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="壁厚" />
                        <f:RenderField ColumnID="DoneDin" DataField="DoneDin" FieldType="String" HeaderText="已完成达因" />
                        <f:RenderField ColumnID="ComponentsCode1" DataField="ComponentsCode1" FieldType="String" HeaderText="组件1" />
                        <f:RenderField ColumnID="ComponentsCode2" DataField="ComponentsCode2" FieldType="String" HeaderText="组件2" />
                        <f:RenderField ColumnID="Specification" DataField="Specification" FieldType="String" HeaderText="规格" />
                        <f:RenderField ColumnID="HeartNo1" DataField="HeartNo1" FieldType="String" HeaderText="批号1" />
                        <f:RenderField ColumnID="HeartNo2" DataField="HeartNo2" FieldType="String" HeaderText="批号2" />
                        <f:RenderField ColumnID="GrooveTypeCode" DataField="GrooveTypeCode" FieldType="String" HeaderText="坡口类型" />
                        <f:RenderField ColumnID="WeldingMethodCode" DataField="WeldingMethodCode" FieldType="String" HeaderText="焊接方法" />
                        <f:RenderField ColumnID="WeldSilkCode" DataField="WeldSilkCode" FieldType="String" HeaderText="焊丝" />
                        <f:RenderField ColumnID="WeldMatCode" DataField="WeldMatCode" FieldType="String" HeaderText="焊条" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" FieldType="Date" HeaderText="焊接日期" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="WeldingDailyCode" DataField="WeldingDailyCode" FieldType="String" HeaderText="日报编号" />
                        <f:RenderField ColumnID="BackingWelderCode" DataField="BackingWelderCode" FieldType="String" HeaderText="打底焊工" />
                        <f:RenderField ColumnID="CoverWelderCode" DataField="CoverWelderCode" FieldType="String" HeaderText="盖面焊工" />
                        <f:RenderField ColumnID="WeldingLocationCode" DataField="WeldingLocationCode" FieldType="String" HeaderText="焊接位置" />
                        <f:RenderField ColumnID="IsHotProessStr" DataField="IsHotProessStr" FieldType="String" HeaderText="是否热处理" />
                        <f:RenderField ColumnID="SystemNumber" DataField="SystemNumber" FieldType="String" HeaderText="系统号" />
                        <f:RenderField ColumnID="TestPackageNo" DataField="TestPackageNo" FieldType="String" HeaderText="试压包号" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" FieldType="String" HeaderText="备注" />
                        <f:RenderField ColumnID="IsCancel" DataField="IsCancel" FieldType="String" HeaderText="IsCancel" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" />
        <f:Window ID="Window3" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" />
        <f:Window ID="Window4" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window4_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" runat="server" Text="MenuEdit" EnablePostBack="true" OnClick="btnMenuEdit_Click" />
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="MenuDelete" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
                <f:MenuButton ID="btnMenuDelAll" runat="server" Text="MenuDelAll" EnablePostBack="true" OnClick="btnMenuDelAll_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
