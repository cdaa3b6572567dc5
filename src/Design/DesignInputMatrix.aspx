<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DesignInputMatrix.aspx.cs" Inherits="FineUIPro.Web.Design.DesignInputMatrix" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DesignInputMatrix</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" EnableCheckBoxSelect="true" DataKeyNames="DesignRectId" DataIDField="DesignRectId" OnRowDataBound="Grid1_RowDataBound" AllowCellEditing="true" ClicksToEdit="1">
                <Toolbars><f:Toolbar ID="Toolbar2" Position="Top" runat="server"><Items><f:ToolbarFill ID="ToolbarFill1" runat="server" /><f:Button ID="btnSave" Text="Save" Icon="SystemSave" runat="server" OnClick="btnSave_Click" /></Items></f:Toolbar></Toolbars>
                <Columns>
                <f:RenderField ColumnID="DesignRectId" DataField="DesignRectId" Hidden="true" />
                <f:RenderField ColumnID="DesignInputName" DataField="DesignInputName" HeaderText="Design Input" HtmlEncode="false" Width="220px" />
                <f:RenderField ColumnID="DesignInputNo" DataField="DesignInputNo" HeaderText="No" Width="70px" />
                <f:RenderField ColumnID="IssuedDiscipline" DataField="IssuedDiscipline" HeaderText="Issued Discipline" Width="120px" />
                <f:RenderField ColumnID="IssuedDisciplineCode" DataField="IssuedDisciplineCode" Hidden="true" />
                <f:RenderField ColumnID="SelectedDiscipline" DataField="SelectedDiscipline" HeaderText="Selected Discipline" Width="150px"><Editor><f:DropDownBox ID="DropDownBox1" EnableMultiSelect="true" DataControlID="cblDiscipline" runat="server"><PopPanel><f:SimpleForm ID="SimpleForm2" ShowHeader="false" runat="server"><Items><f:CheckBoxList ID="cblDiscipline" ColumnNumber="1" runat="server"><f:CheckItem Text="工艺 Process" Value="01-工艺 Process" /><f:CheckItem Text="配管 Piping" Value="50-配管 Piping" /><f:CheckItem Text="给排水 Plumbing" Value="30-给排水 Plumbing" /><f:CheckItem Text="自控 Instrument" Value="70-自控 Instrument" /><f:CheckItem Text="电气 Electrical" Value="60-电气 Electrical" /><f:CheckItem Text="电信 Telecomm." Value="65-电信 Telecomm." /><f:CheckItem Text="设备 Equipment" Value="40-设备 Equipment" /><f:CheckItem Text="建筑 Architectral" Value="20-建筑 Architectral" /><f:CheckItem Text="总图 Master plan" Value="10-总图 Master plan" /></f:CheckBoxList></Items></f:SimpleForm></PopPanel></f:DropDownBox></Editor></f:RenderField>
                <f:RenderCheckField ColumnID="PM" DataField="PM" HeaderText="PM" Width="70px" />
                <f:RenderCheckField ColumnID="Process" DataField="Process" HeaderText="Process" Width="70px" />
                <f:RenderCheckField ColumnID="Piping" DataField="Piping" HeaderText="Piping" Width="70px" />
                <f:RenderCheckField ColumnID="Plumbing" DataField="Plumbing" HeaderText="Plumbing" Width="70px" />
                <f:RenderCheckField ColumnID="Instrument" DataField="Instrument" HeaderText="Instrument" Width="70px" />
                <f:RenderCheckField ColumnID="Electrical" DataField="Electrical" HeaderText="Electrical" Width="70px" />
                <f:RenderCheckField ColumnID="Telecomm" DataField="Telecomm" HeaderText="Telecomm" Width="70px" />
                <f:RenderCheckField ColumnID="Equipment" DataField="Equipment" HeaderText="Equipment" Width="70px" />
                <f:RenderCheckField ColumnID="Architectral" DataField="Architectral" HeaderText="Architectral" Width="70px" />
                <f:RenderCheckField ColumnID="Structure" DataField="Structure" HeaderText="Structure" Width="70px" />
                <f:RenderCheckField ColumnID="MasterPlan" DataField="MasterPlan" HeaderText="MasterPlan" Width="70px" />
                <f:RenderCheckField ColumnID="HVAC" DataField="HVAC" HeaderText="HVAC" Width="70px" />
                <f:RenderCheckField ColumnID="CostEng" DataField="CostEng" HeaderText="CostEng" Width="70px" />
                <f:RenderCheckField ColumnID="AllDiscip" DataField="AllDiscip" HeaderText="AllDiscip" Width="70px" />
                </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
