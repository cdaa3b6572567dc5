<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointComprehensive.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.JointComprehensive" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointComprehensive</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="JointComprehensive" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="WeldJointId" DataIDField="WeldJointId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="WorkAreaCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="Specification" DataField="Specification" FieldType="String" HeaderText="Specification" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" FieldType="String" HeaderText="Dia" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="Thickness" />
                        <f:RenderField ColumnID="JointAttribute" DataField="JointAttribute" FieldType="String" HeaderText="JointAttribute" />
                        <f:RenderField ColumnID="WeldingDailyCode" DataField="WeldingDailyCode" FieldType="String" HeaderText="WeldingDailyCode" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" FieldType="String" HeaderText="WeldingDate" />
                        <f:RenderField ColumnID="CoverWelderCode" DataField="CoverWelderCode" FieldType="String" HeaderText="CoverWelderCode" />
                        <f:RenderField ColumnID="BackingWelderCode" DataField="BackingWelderCode" FieldType="String" HeaderText="BackingWelderCode" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="Material1Code" DataField="Material1Code" FieldType="String" HeaderText="Material1Code" />
                        <f:TemplateField ColumnID="tfIsHotProess" HeaderText="tfIsHotProess">
                            <ItemTemplate>
                                <asp:Label ID="lblIsHotProess" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:TemplateField ColumnID="tfif_dk" HeaderText="tfif_dk">
                            <ItemTemplate>
                                <asp:Label ID="lblif_dk" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpWorkAreaId" runat="server" Label="WorkAreaId" />
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
