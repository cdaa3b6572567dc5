<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESRelatedDataContractManage3.aspx.cs" Inherits="FineUIPro.Web.SES.SESRelatedDataContractManage3" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Allocation Change</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="150px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtFileType" Label="File Type" runat="server" />
                        <f:TextBox ID="txtFileName" Label="File Name" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpUploadMan" Label="Upload Man" runat="server" />
                        <f:TextBox ID="txtContractor" Label="Contractor" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtFO" Label="FO" runat="server" />
                        <f:NumberBox ID="txtInitialBudget" Label="Initial Budget" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtCurrentAllocation" Label="Current Allocation" runat="server" />
                        <f:Label ID="Label1" Text="%" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="Remark" Height="60px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Panel ID="Panel3" ShowHeader="false" ShowBorder="false" Layout="HBox" runat="server">
                            <Items>
                                <f:Label ID="lblAttach" Label="Attachment" runat="server" />
                                <f:Button ID="btnAttach" Text="Upload" Icon="Attach" OnClick="btnAttach_Click" runat="server" />
                            </Items>
                        </f:Panel>
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdAttachUrl" runat="server" />
                        <f:HiddenField ID="hdId" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" ValidateForms="SimpleForm1" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="WindowAtt" Title="Attachment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="800px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
