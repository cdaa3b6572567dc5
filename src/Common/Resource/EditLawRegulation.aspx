<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditLawRegulation.cs" Inherits="FineUIPro.Web.common.Resource.EditLawRegulation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>法律法规</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtLawRegulationCode" Label="编号" NoDecimal="true" NoNegative="true" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtLawRegulationName" Label="名称" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpLawRegulationGrade" Label="级别" runat="server">
                            <f:ListItem Text="- 请选择 -" Value="0" />
                            <f:ListItem Text="宪法" Value="1" />
                            <f:ListItem Text="法律" Value="2" />
                            <f:ListItem Text="行政法规" Value="3" />
                            <f:ListItem Text="规章" Value="4" />
                            <f:ListItem Text="自治/单行条例" Value="5" />
                            <f:ListItem Text="经济特区法规" Value="6" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtApproveDate" Label="批准日期" runat="server" />
                        <f:DatePicker ID="txtAffectiveDate" Label="生效日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtRevisionDate" Label="修订日期" runat="server" />
                        <f:DatePicker ID="txtImplementationDate" Label="实施日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="UploadAttach" Label="附件" Text="上传和查看" OnClick="UploadAttach_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtAttentionItem" Label="注意事项" Height="70px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" OnClick="btnClose_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="700px" Height="500px" runat="server">
        </f:Window>
    </form>
</body>
</html>
