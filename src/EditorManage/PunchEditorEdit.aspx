<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PunchEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PunchEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Punch Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="SimpleForm1" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:TextBox ID="txtTagNo" runat="server" Label="Tag No" />
                <f:TextBox ID="txtArea" runat="server" Label="Area" />
                <f:DropDownList ID="drpDiscipline" runat="server" Label="Discipline" />
                <f:TextBox ID="txtDescription" runat="server" Label="Description" />
                <f:TextBox ID="txtActionType" runat="server" Label="Action Type" />
                <f:DropDownList ID="drpClass" runat="server" Label="Class" />
                <f:GroupPanel ID="GroupPanel3" runat="server" Title="Responsible">
                    <Items>
                        <f:TextBox ID="txtRespUnitPerson" runat="server" Label="Resp Unit Person" />
                        <f:TextBox ID="txtBYCPerson" runat="server" Label="BYCPerson" />
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel4" runat="server" Title="Initiated">
                    <Items>
                        <f:TextBox ID="txtInitiatedBy" runat="server" Label="Initiated By" />
                        <f:DatePicker ID="txtInitiatedByDate" runat="server" Label="Initiated By Date" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPlanedFinishDate" runat="server" Label="Planed Finish Date" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel1" runat="server" Title="CTE Check">
                    <Items>
                        <f:DropDownList ID="drpCTEChecker" runat="server" Label="CTEChecker" />
                        <f:DatePicker ID="txtCTECheckDate" runat="server" Label="CTECheck Date" DateFormatString="yyyy-MM-dd" />
                        <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                    </Items>
                </f:GroupPanel>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnCTEChecked" runat="server" Text="CTEChecked" Hidden="true" OnClick="btnCTEChecked_Click" />
                        <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                        <f:Button ID="btnClose" runat="server" Text="Close" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
</form>
</body>
</html>
