<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManHoursActual.aspx.cs" Inherits="FineUIPro.Web.ManHours.ManHoursActual" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Time sheet</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowHeader="false" ShowBorder="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DatePicker ID="txtMonth" Label="Month" DateFormatString="yyyyMM" AutoPostBack="true" OnTextChanged="txtMonth_TextChanged" runat="server" />
                                <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnSelect" Text="Select plan" Icon="Find" Hidden="true" OnClick="btnSelect_Click" runat="server" />
                                <f:HiddenField ID="hidsIdArr" runat="server" />
                                <f:HiddenField ID="HiddenField1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                            DataKeyNames="ManHoursActualId" DataIDField="ManHoursActualId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            EnableSummary="true" SummaryPosition="Bottom" OnPreDataBound="Grid1_PreDataBound">
                            <Columns>
                                <f:RenderField ColumnID="ManHoursActualId" DataField="ManHoursActualId" Hidden="true" />
                                <f:RenderField ColumnID="Type" DataField="Type" HeaderText="Type" Width="160px">
                                    <Editor>
                                        <f:DropDownList ID="ddType" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Account" DataField="Account" HeaderText="Account" Width="160px">
                                    <Editor>
                                        <f:TextBox ID="txtAccount" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Description" DataField="Description" HeaderText="Description" Width="240px">
                                    <Editor>
                                        <f:TextBox ID="txtDescription" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Month" DataField="Month" HeaderText="Date" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                                    <Editor>
                                        <f:TextBox ID="txttime" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Hours" DataField="Hours" HeaderText="Hours" Width="80px" FieldType="Float">
                                    <Editor>
                                        <f:NumberBox ID="txtHours" NoNegative="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="ManHoursPlanId" DataField="ManHoursPlanId" Hidden="true" />
                                <f:RenderField ColumnID="ResourcePlanId" DataField="ResourcePlanId" Hidden="true" />
                                <f:RenderField ColumnID="EProjectId" DataField="EProjectId" Hidden="true" />
                                <f:RenderField ColumnID="DisciplineId" DataField="DisciplineId" Hidden="true" />
                                <f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="120px" />
                                <f:RenderField ColumnID="UserId" DataField="UserId" Hidden="true" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" HeaderText="Engineer" Width="100px" />
                                <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="90px" />
                                <f:RenderField ColumnID="Itype" DataField="Itype" Hidden="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:HiddenField ID="hdItemsString" runat="server" />
                        <f:ToolbarFill runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
        <f:Window ID="Window1" Title="Select plan" Hidden="true" EnableIFrame="true" Target="Parent"
            OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="900px" Height="500px" />
    </form>
    <script>
        // The Delete button removes the selected rows of the time sheet (saved with Save).
        document.addEventListener('DOMContentLoaded', function () {
            var b = document.getElementById('<%= btnDelete.ClientID %>');
            if (b) { b.onclick = function () { <%= Grid1.GetDeleteSelectedRowsReference() %> return false; }; }
        });
    </script>
</body>
</html>
