<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IncidentInvestigationEdit.aspx.cs" Inherits="FineUIPro.Web.ContractorQuality.IncidentInvestigationEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>承包商质量事件</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="110px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtPunishDate" Label="发现日期" Required="true" ShowRedStar="true" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:TextBox ID="txtLocation" Label="位置" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtDescription" Label="质量事件描述" Required="true" ShowRedStar="true" Height="80px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpViolationInspector" Label="发起人" runat="server" />
                        <f:TextBox ID="txtFO_No" Label="合同号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:RadioButtonList ID="rblSeType" Label="类型" runat="server">
                            <f:RadioItem Text="Contract" Value="1" Selected="true" />
                            <f:RadioItem Text="PVT" Value="2" />
                        </f:RadioButtonList>
                        <f:RadioButtonList ID="rbIsFrame" Label="框架合同" runat="server">
                            <f:RadioItem Text="是" Value="1" />
                            <f:RadioItem Text="否" Value="0" Selected="true" />
                        </f:RadioButtonList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractRequester" Label="合同请购人" runat="server" />
                        <f:DropDownList ID="drpPVTRequester" Label="PVT请购人" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnSubmit" Text="提交" Icon="Accept" ValidateForms="SimpleForm1" OnClick="btnSubmit_Click" runat="server" />
                        <f:Button ID="btnNoPass" Text="不通过" Icon="Delete" Hidden="true" OnClick="btnNoPass_Click" runat="server" />
                        <f:Button ID="btnReturn" Text="退回" Icon="ArrowUndo" Hidden="true" OnClick="btnReturn_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="Window1" Title="原因" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true"
            OnClose="Window1_Close" CloseAction="HidePostBack" Width="500px" Height="300px">
        </f:Window>
    </form>
</body>
</html>
