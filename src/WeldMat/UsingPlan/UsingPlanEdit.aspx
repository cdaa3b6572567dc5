<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingPlanEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingPlan.UsingPlanEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingPlanEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
            <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:HiddenField ID="hdWeldId" runat="server" />
                    <f:HiddenField ID="hdUsingMan1" runat="server" />
                    <f:DropDownList ID="drpProjectId" Label="项目" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_OnSelectedIndexChanged" runat="server" />
                    <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                    <f:Button ID="btnSelect" Text="选择" OnClick="btnSelect_Click" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="规格" runat="server" />
                    <f:TextBox ID="txtWeldCode" Label="焊材编号" runat="server" />
                    <f:DropDownList ID="drpUsingUnit" Label="领用单位" AutoPostBack="true" OnSelectedIndexChanged="drpUsingUnit_OnSelectedIndexChanged" runat="server" />
                    <f:DropDownList ID="drpUsePosition" Label="使用位置" EnableEdit="true" runat="server" />
                    <f:DropDownList ID="drpIsSteelStru" Label="钢结构" runat="server">
                        <f:ListItem Text="否" Value="0" Selected="true" />
                        <f:ListItem Text="是" Value="1" />
                    </f:DropDownList>
                    <f:TextBox ID="txtUsingManOne" Label="领料人" runat="server" />
                    <f:Button ID="btnSelectUsingMan" Text="选择领料人" OnClick="btnSelectUsingMan_Click" runat="server" />
                    <f:DropDownList ID="drpTeamGroup" Label="班组" runat="server" />
                    <f:NumberBox ID="txtAmount" Label="数量" runat="server" />
                    <f:DatePicker ID="txtInPutDate" Label="录入日期" runat="server" />
                    <f:DatePicker ID="txtOrderDate" Label="领用日期" runat="server" />
                    <f:DropDownList ID="drpOrderTime" Label="领用时间段" runat="server" />
                    <f:DropDownList ID="drpSheet" Label="材质" EnableMultiSelect="true" AutoPostBack="true" OnSelectedIndexChanged="drpSheet_OnSelectedIndexChanged" runat="server" />
                    <f:RadioButtonList ID="rblIsCancel" Label="已取消" AutoPostBack="true" OnSelectedIndexChanged="rblIsCancel_SelectedIndexChanged" runat="server">
                        <f:RadioItem Text="是" Value="true" />
                        <f:RadioItem Text="否" Value="false" Selected="true" />
                    </f:RadioButtonList>
                    <f:DatePicker ID="txtCancelDate" Label="取消日期" runat="server" />
                    <f:TextBox ID="txtCancelResult" Label="取消原因" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                            <f:Button ID="btnSubmit" Text="提交" OnClick="btnSubmit_Click" runat="server" />
                            <f:Button ID="btnClose" Text="关闭" EnablePostBack="false" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window2_Close" runat="server" />
    </form>
</body>
</html>
