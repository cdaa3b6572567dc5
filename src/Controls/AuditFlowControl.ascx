<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AuditFlowControl.ascx.cs" Inherits="FineUIPro.Web.Controls.AuditFlowControl" %>
<f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" runat="server">
    <Items>
        <f:Panel ID="Panel3" Title="审批意见" ShowBorder="true" ShowHeader="true" runat="server">
            <Items>
                <f:Form ID="Form3" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Rows>
                        <f:FormRow>
                            <Items>
                                <f:TextArea ID="txtOpinions" Label="意见" Height="60px" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                </f:Form>
            </Items>
        </f:Panel>
        <f:Panel ID="Panel5" Title="下一步流程设置" ShowBorder="true" ShowHeader="true" runat="server">
            <Items>
                <f:Form ID="Form4" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Rows>
                        <f:FormRow>
                            <Items>
                                <f:RadioButtonList ID="rblIsAgree" Label="是否同意" AutoPostBack="true" OnSelectedIndexChanged="rblIsAgree_SelectedIndexChanged" runat="server">
                                    <f:RadioItem Text="同意" Value="True" Selected="true" />
                                    <f:RadioItem Text="不同意" Value="False" />
                                </f:RadioButtonList>
                                <f:DropDownList ID="drpType" Label="下一步" AutoPostBack="true" OnSelectedIndexChanged="drpType_SelectedIndexChanged" runat="server" />
                                <f:DropDownList ID="drpPerson" Label="办理人" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                </f:Form>
            </Items>
        </f:Panel>
    </Items>
</f:Panel>
