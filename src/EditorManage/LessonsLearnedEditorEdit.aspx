<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonsLearnedEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.LessonsLearnedEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>LessonsLearned Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="SimpleForm1" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:TextBox ID="txtId" runat="server" Label="Id" />
                <f:DropDownList ID="drpAppliedDiscip" runat="server" Label="Applied Discip" />
                <f:TextBox ID="txtJobNo" runat="server" Label="Job No" />
                <f:DropDownList ID="drpStage" runat="server" Label="Stage" />
                <f:DropDownList ID="drpPostBy" runat="server" Label="Post By" />
                <f:DropDownList ID="drpKeyword" runat="server" Label="Keyword" />
                <f:DatePicker ID="txtEntryDate" runat="server" Label="Entry Date" DateFormatString="yyyy-MM-dd" />
                <f:Label ID="Label1" runat="server" />
                <f:TextArea ID="txtDescription" runat="server" Label="Description" Height="60px" />
                <f:TextArea ID="txtRootCause" runat="server" Label="Root Cause" Height="60px" />
                <f:TextArea ID="txtLessonLearned" runat="server" Label="Lesson Learned" Height="60px" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                        <f:Button ID="btnClose" runat="server" Text="Close" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
</form>
</body>
</html>
