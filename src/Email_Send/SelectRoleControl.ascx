<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SelectRoleControl.ascx.cs" Inherits="FineUIPro.Web.Email_Send.SelectRoleControl" %>
<f:Panel ID="Panel1" runat="server" ShowHeader="false" ShowBorder="true" Width="500px" Height="360px" Layout="VBox">
    <Items>
        <f:Form ID="Form5" runat="server" ShowHeader="false" ShowBorder="false" BodyPadding="5px">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TwinTriggerBox ID="ttbSearch" Label="Role name" LabelWidth="90px" ShowTrigger1="false" Trigger1Icon="Cross" Trigger2Icon="Find"
                            OnTrigger1Click="ttbSearch_Trigger1Click" OnTrigger2Click="ttbSearch_Trigger2Click" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="false" BoxFlex="1"
            DataKeyNames="RoleId" DataIDField="RoleId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
            AllowSorting="true" SortField="RoleName" SortDirection="ASC" OnSort="Grid1_Sort"
            AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange">
            <Columns>
                <f:RenderField ColumnID="RoleName" DataField="RoleName" SortField="RoleName" HeaderText="Role name" Width="200px" />
                <f:RenderField ColumnID="RoleCode" DataField="RoleCode" SortField="RoleCode" HeaderText="Role code" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </Items>
</f:Panel>
