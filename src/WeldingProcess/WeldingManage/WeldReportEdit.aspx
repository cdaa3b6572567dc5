<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.WeldReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:HiddenField ID="hdTablerId" runat="server" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Form ID="SimpleForm1" runat="server" ShowHeader="false"><Rows></Rows></f:Form>
                <f:TextBox ID="txtWeldingDailyCode" runat="server" Label="WeldingDailyCode" />
                <f:DropDownList ID="drpUnit" runat="server" Label="Unit" OnSelectedIndexChanged="drpUnit_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpInstallation" runat="server" Label="Installation" />
                <f:DatePicker ID="txtWeldingDate" runat="server" Label="WeldingDate" />
                <f:TextBox ID="txtTabler" runat="server" Label="Tabler" />
                <f:DatePicker ID="txtTableDate" runat="server" Label="TableDate" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                <f:Label ID="lbAmount" runat="server" Label="Amount" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="WeldReportEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="WeldJointId" DataIDField="WeldJointId" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="CoverWelderCode" DataField="CoverWelderCode" FieldType="String" HeaderText="CoverWelderCode" />
                        <f:RenderField ColumnID="BackingWelderCode" DataField="BackingWelderCode" FieldType="String" HeaderText="BackingWelderCode" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="JointAttribute" DataField="JointAttribute" FieldType="String" HeaderText="JointAttribute">
                            <Editor>
                                <f:DropDownList ID="drpJointAttribute" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="WeldingLocationCode" DataField="WeldingLocationCode" FieldType="String" HeaderText="WeldingLocationCode">
                            <Editor>
                                <f:DropDownList ID="drpWeldingLocation" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size">
                            <Editor>
                                <f:NumberBox ID="txtSize" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Dia" DataField="Dia" FieldType="String" HeaderText="Dia">
                            <Editor>
                                <f:NumberBox ID="txtDia" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="Thickness">
                            <Editor>
                                <f:NumberBox ID="txtThickness" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="WeldingMethodCode" DataField="WeldingMethodCode" FieldType="String" HeaderText="WeldingMethodCode">
                            <Editor>
                                <f:DropDownList ID="drpWeldingMethod" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="JointArea" DataField="JointArea" FieldType="String" HeaderText="JointArea" />
                        <f:RenderField ColumnID="WeldMatCode" DataField="WeldMatCode" FieldType="String" HeaderText="WeldMatCode" />
                        <f:RenderField ColumnID="Material1Code" DataField="Material1Code" FieldType="String" HeaderText="Material1Code" />
                        <f:RenderField ColumnID="WeldMatCode" DataField="WeldMatCode" FieldType="String" HeaderText="WeldMatCode" />
                        <f:RenderField ColumnID="CoverWelderId" DataField="CoverWelderId" FieldType="String" HeaderText="CoverWelderId" />
                        <f:RenderField ColumnID="BackingWelderId" DataField="BackingWelderId" FieldType="String" HeaderText="BackingWelderId" />
                    </Columns>
                </f:Grid>
                <f:Button ID="ckSelect" runat="server" Text="选择焊缝" OnClick="ckSelect_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="MenuDelete" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
