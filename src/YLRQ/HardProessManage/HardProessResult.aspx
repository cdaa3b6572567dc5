<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessResult.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessResult" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HardProessResult</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="false" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                    <PopPanel>
                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                            </Columns>
                        </f:Grid>
                    </PopPanel>
                </f:DropDownBox>
                <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" EnableSingleClickExpand="false" />
                <f:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
                <f:Grid ID="Grid1" runat="server" Title="HardProessResult" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:HiddenField ID="hdIndex" runat="server" Label="hdIndex" />
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:RadioButtonList ID="rblIsOk" runat="server" Label="rblIsOk"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:DatePicker ID="txtResultDate" runat="server" Label="txtResultDate" DateFormatString="yyyy-MM-dd" />
                <f:TextBox ID="txtRemark" runat="server" Label="txtRemark" />
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
