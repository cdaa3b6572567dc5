<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TwoWeekNDEWithOut.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.TwoWeekNDEWithOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>TwoWeekNDEWithOut</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="TwoWeekNDEWithOut" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" FieldType="String" HeaderText="UnitName" />
                        <f:RenderField ColumnID="DetectionTypeCode" DataField="DetectionTypeCode" FieldType="String" HeaderText="DetectionTypeCode" />
                        <f:RenderField ColumnID="Day01" DataField="Day01" FieldType="String" HeaderText="Day01" />
                        <f:RenderField ColumnID="Day02" DataField="Day02" FieldType="String" HeaderText="Day02" />
                        <f:RenderField ColumnID="Day03" DataField="Day03" FieldType="String" HeaderText="Day03" />
                        <f:RenderField ColumnID="Day04" DataField="Day04" FieldType="String" HeaderText="Day04" />
                        <f:RenderField ColumnID="Day05" DataField="Day05" FieldType="String" HeaderText="Day05" />
                        <f:RenderField ColumnID="Day06" DataField="Day06" FieldType="String" HeaderText="Day06" />
                        <f:RenderField ColumnID="Day07" DataField="Day07" FieldType="String" HeaderText="Day07" />
                        <f:RenderField ColumnID="Day08" DataField="Day08" FieldType="String" HeaderText="Day08" />
                        <f:RenderField ColumnID="Day09" DataField="Day09" FieldType="String" HeaderText="Day09" />
                        <f:RenderField ColumnID="Day10" DataField="Day10" FieldType="String" HeaderText="Day10" />
                        <f:RenderField ColumnID="Day11" DataField="Day11" FieldType="String" HeaderText="Day11" />
                        <f:RenderField ColumnID="Day12" DataField="Day12" FieldType="String" HeaderText="Day12" />
                        <f:RenderField ColumnID="Day13" DataField="Day13" FieldType="String" HeaderText="Day13" />
                        <f:RenderField ColumnID="Day14" DataField="Day14" FieldType="String" HeaderText="Day14" />
                        <f:RenderField ColumnID="Total" DataField="Total" FieldType="String" HeaderText="Total" />
                    </Columns>
                </f:Grid>
                <f:DatePicker ID="txtDate" runat="server" Label="Date" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
