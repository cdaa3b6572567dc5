<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManageEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.PipelineManageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:TextBox ID="txtUnitName" runat="server" Label="UnitName" />
                <f:TextBox ID="txtWorkAreaCode" runat="server" Label="WorkAreaCode" />
                <f:DropDownList ID="drpMainMaterial" runat="server" Label="MainMaterial" />
                <f:DropDownList ID="drpMedium" runat="server" Label="Medium" />
                <f:DropDownList ID="drpPipingClass" runat="server" Label="PipingClass" OnSelectedIndexChanged="drpPipingClass_SelectedIndexChanged" AutoPostBack="true" />
                <f:TextBox ID="txtSpecification" runat="server" Label="Specification" />
                <f:TextBox ID="txtSingleNumber" runat="server" Label="SingleNumber" />
                <f:TextBox ID="txtWorkPackageCode" runat="server" Label="WorkPackageCode" />
                <f:TextBox ID="txtSystemNumber" runat="server" Label="SystemNumber" />
                <f:TextBox ID="txtSubSystemNumber" runat="server" Label="SubSystemNumber" />
                <f:NumberBox ID="txtPipeSegment" runat="server" Label="PipeSegment" />
                <f:TextBox ID="txtSheet" runat="server" Label="Sheet" />
                <f:TextBox ID="txtDrawingsNum" runat="server" Label="DrawingsNum" />
                <f:TextBox ID="txtDesignTemperature" runat="server" Label="DesignTemperature" />
                <f:TextBox ID="txtTestPressure" runat="server" Label="TestPressure" />
                <f:TextBox ID="txtDesignPressure" runat="server" Label="DesignPressure" />
                <f:DropDownList ID="drpIfPickling" runat="server" Label="IfPickling" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="PipelineManageEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PipelineDetectionTypeId" DataIDField="PipelineDetectionTypeId" OnSort="Grid1_Sort" OnPageIndexChange="Grid1_PageIndexChange" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="DetectionTypeId" DataField="DetectionTypeId" FieldType="String" HeaderText="DetectionTypeId" />
                        <f:RenderField ColumnID="DetectionRateId" DataField="DetectionRateId" FieldType="String" HeaderText="DetectionRateId" />
                        <f:RenderField ColumnID="WeldTypeId" DataField="WeldTypeId" FieldType="String" HeaderText="WeldTypeId" />
                        <f:RenderField ColumnID="MinDia" DataField="MinDia" FieldType="String" HeaderText="MinDia" />
                        <f:RenderField ColumnID="MaxDia" DataField="MaxDia" FieldType="String" HeaderText="MaxDia" />
                        <f:RenderField ColumnID="MinThickness" DataField="MinThickness" FieldType="String" HeaderText="MinThickness" />
                        <f:RenderField ColumnID="MaxThickness" DataField="MaxThickness" FieldType="String" HeaderText="MaxThickness" />
                        <f:RenderField ColumnID="QualificationLevel" DataField="QualificationLevel" FieldType="String" HeaderText="QualificationLevel" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnNew" runat="server" Text="New" OnClick="btnNew_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" runat="server" Text="MenuEdit" EnablePostBack="true" OnClick="btnMenuEdit_Click" />
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="MenuDelete" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
