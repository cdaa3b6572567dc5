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
                    <f:DropDownList ID="drpProjectId" Label="drpProjectId" OnOnSelectedIndexChanged="drpProjectId_OnSelectedIndexChanged" runat="server" />
                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                    <f:Button ID="btnSelect" Text="btnSelect" OnClick="btnSelect_Click" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="txtWeldSpec" runat="server" />
                    <f:TextBox ID="txtWeldCode" Label="txtWeldCode" runat="server" />
                    <f:DropDownList ID="drpUsingUnit" Label="drpUsingUnit" OnOnSelectedIndexChanged="drpUsingUnit_OnSelectedIndexChanged" runat="server" />
                    <f:DropDownList ID="drpUsePosition" Label="drpUsePosition" runat="server" />
                    <f:DropDownList ID="drpIsSteelStru" Label="drpIsSteelStru" runat="server" />
                    <f:TextBox ID="txtUsingManOne" Label="txtUsingManOne" runat="server" />
                    <f:Button ID="btnSelectUsingMan" Text="btnSelectUsingMan" OnClick="btnSelectUsingMan_Click" runat="server" />
                    <f:DropDownList ID="drpTeamGroup" Label="drpTeamGroup" runat="server" />
                    <f:NumberBox ID="txtAmount" Label="txtAmount" runat="server" />
                    <f:DatePicker ID="txtInPutDate" Label="txtInPutDate" runat="server" />
                    <f:DatePicker ID="txtOrderDate" Label="txtOrderDate" runat="server" />
                    <f:DropDownList ID="drpOrderTime" Label="drpOrderTime" runat="server" />
                    <f:DropDownList ID="drpSheet" Label="drpSheet" OnOnSelectedIndexChanged="drpSheet_OnSelectedIndexChanged" runat="server" />
                    <f:RadioButtonList ID="rblIsCancel" Label="rblIsCancel" AutoPostBack="true" OnSelectedIndexChanged="rblIsCancel_SelectedIndexChanged" runat="server">
                        <f:RadioItem Text="是" Value="true" Selected="true" />
                        <f:RadioItem Text="否" Value="false" />
                    </f:RadioButtonList>
                    <f:DatePicker ID="txtCancelDate" Label="txtCancelDate" runat="server" />
                    <f:TextBox ID="txtCancelResult" Label="txtCancelResult" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                            <f:Button ID="btnSubmit" Text="btnSubmit" OnClick="btnSubmit_Click" runat="server" />
                            <f:Button ID="btnClose" Text="btnClose" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window2_Close" runat="server" />
    </form>
</body>
</html>
