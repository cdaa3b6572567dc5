<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManage.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.PipelineManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtWorkArea" runat="server" Label="WorkArea" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:TextBox ID="txtSingleNumber" runat="server" Label="SingleNumber" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="PipelineManage" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PipelineId" DataIDField="PipelineId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="管线号" />
                        <f:RenderField ColumnID="TotalDin" DataField="TotalDin" FieldType="String" HeaderText="总达因" />
                        <f:RenderField ColumnID="JointCount" DataField="JointCount" FieldType="String" HeaderText="总焊口数" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" FieldType="String" HeaderText="单位名称" />
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="施工区域" />
                        <f:RenderField ColumnID="MaterialCode" DataField="MaterialCode" FieldType="String" HeaderText="材质" />
                        <f:RenderField ColumnID="Specification" DataField="Specification" FieldType="String" HeaderText="规格" />
                        <f:RenderField ColumnID="MediumCode" DataField="MediumCode" FieldType="String" HeaderText="介质" />
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" FieldType="String" HeaderText="管道等级" />
                        <f:RenderField ColumnID="SystemNumber" DataField="SystemNumber" FieldType="String" HeaderText="系统号" />
                        <f:RenderField ColumnID="WorkPackageCode" DataField="WorkPackageCode" FieldType="String" HeaderText="工作包号" />
                        <f:RenderField ColumnID="SingleNumber" DataField="SingleNumber" FieldType="String" HeaderText="单线图号" />
                        <f:RenderField ColumnID="SubSystemNumber" DataField="SubSystemNumber" FieldType="String" HeaderText="子系统号" />
                        <f:RenderField ColumnID="Sheet" DataField="Sheet" FieldType="String" HeaderText="总页数" />
                        <f:RenderField ColumnID="PipeSegment" DataField="PipeSegment" FieldType="String" HeaderText="总管段数" />
                        <f:RenderField ColumnID="DrawingsNum" DataField="DrawingsNum" FieldType="String" HeaderText="图纸版次" />
                        <f:RenderField ColumnID="DesignTemperature" DataField="DesignTemperature" FieldType="String" HeaderText="设计温度" />
                        <f:RenderField ColumnID="TestPressure" DataField="TestPressure" FieldType="String" HeaderText="试验压力" />
                        <f:RenderField ColumnID="DesignPressure" DataField="DesignPressure" FieldType="String" HeaderText="设计压力" />
                        <f:RenderField ColumnID="IfPicklingStr" DataField="IfPicklingStr" FieldType="String" HeaderText="是否酸洗" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" FieldType="String" HeaderText="备注" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                <f:Button ID="btnTreeSearch" runat="server" Text="TreeSearch" OnClick="btnTreeSearch_Click" />
                <f:Button ID="btnNew" runat="server" Text="New" OnClick="btnNew_Click" />
                <f:Button ID="btnMenuEdit" runat="server" Text="MenuEdit" OnClick="btnMenuEdit_Click" />
                <f:Button ID="btnMenuDelete" runat="server" Text="MenuDelete" OnClick="btnMenuDelete_Click" />
                <f:Button ID="btnSelectColumn" runat="server" Text="SelectColumn" OnClick="btnSelectColumn_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window2_Close" />
    </form>
</body>
</html>
