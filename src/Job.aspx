<%@ Page Language="C#" Src="Job.cs" Inherits="Job" %>
<%@ Register Assembly="MojoCube" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="人才招聘" /></h2>
    <h3><asp:Label ID="lblCategory" runat="server" Text="职位分类" /></h3>
    <ul id="firstpane" runat="server" class="left_snav_ul"></ul>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" GridLines="None" CssClass="table" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="职位名称">
                <ItemTemplate>
                    <asp:HyperLink ID="gvView" runat="server" Text='<%# Eval("Title") %>' />
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Job") %>' Visible="false" />
                    <asp:Label ID="lblPageName" runat="server" Text='<%# Eval("PageName") %>' Visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField HeaderText="工作地点" DataField="Place" />
            <asp:BoundField HeaderText="招聘人数" DataField="Number" />
            <asp:BoundField HeaderText="发布日期" DataField="CreateDate" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:TemplateField>
                <ItemTemplate><asp:HyperLink ID="gvApply" runat="server" Text="在线应聘" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" />
</form>
</body>
</html>
