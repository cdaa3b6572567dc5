<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OneTimeSignedContracts.aspx.cs" Inherits="FineUIPro.Web.SES.OneTimeSignedContracts" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>One Time Signed Contracts</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtFO" Label="Item No." Readonly="true" runat="server" />
                        <f:TextBox ID="txtFileName" Label="File Name" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpFileType" Label="File Type" runat="server" />
                        <f:TextBox ID="txtFileTypeCode" Label="File Type Code" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpUploadMan" Label="Upload By" runat="server" />
                        <f:DatePicker ID="txtUploadDate" Label="Upload Date" DateFormatString="yyyy-MM-dd" runat="server" />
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
                                <f:Button ID="btnAttach" Icon="Attach" Text="Upload" ToolTip="Upload the attachment" OnClick="btnAttach_Click" runat="server" />
                            </Items>
                        </f:Panel>
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdId" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Icon="SystemSave" Text="Save" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" EnablePostBack="false" Text="Close" Icon="SystemClose" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="WindowAtt" Title="Attachment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="700px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
