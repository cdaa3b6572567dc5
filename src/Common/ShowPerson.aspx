<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowPerson.aspx.cs" Inherits="FineUIPro.Web.common.ShowPerson" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择人员</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10">
            <Items>
                <f:DropDownBox ID="DropDownBox1" runat="server" Label="人员" EmptyText="请选择人员" EnableMultiSelect="true" DataControlID="RadioButtonList1">
                    <PopPanel>
                        <f:SimpleForm ID="SimpleForm2" runat="server" ShowBorder="true" ShowHeader="false" BodyPadding="10">
                            <Items>
                                <f:Label ID="Label1" runat="server" Text="请选择人员：" />
                                <f:CheckBoxList ID="RadioButtonList1" runat="server" ColumnNumber="3" />
                            </Items>
                        </f:SimpleForm>
                    </PopPanel>
                </f:DropDownBox>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" runat="server" Position="Bottom" ToolbarAlign="Right">
                    <Items>
                        <f:Button ID="btnSave" runat="server" Text="确定" Icon="SystemSave" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
