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
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" FieldType="String" HeaderText="PipingClassCode" />
                        <f:RenderField ColumnID="JointAttribute" DataField="JointAttribute" FieldType="String" HeaderText="JointAttribute" />
                        <f:RenderField ColumnID="Material1Code" DataField="Material1Code" FieldType="String" HeaderText="Material1Code" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="Specification" DataField="Specification" FieldType="String" HeaderText="Specification" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" FieldType="String" HeaderText="Dia" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="Thickness" />
                        <f:RenderField ColumnID="WeldingMethodCode" DataField="WeldingMethodCode" FieldType="String" HeaderText="WeldingMethodCode" />
                        <f:RenderField ColumnID="WeldingDailyCode" DataField="WeldingDailyCode" FieldType="String" HeaderText="WeldingDailyCode" />
                        <f:RenderField ColumnID="BackingWelderCode" DataField="BackingWelderCode" FieldType="String" HeaderText="BackingWelderCode" />
                        <f:RenderField ColumnID="CoverWelderCode" DataField="CoverWelderCode" FieldType="String" HeaderText="CoverWelderCode" />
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
