<%@ Page Language="C#" Src="JobDetail.cs" Inherits="JobDetail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="人才招聘" /></h2>
    <div id="ContentDiv" runat="server"></div>
    <div id="PNDiv" runat="server"></div>
    <h3><asp:Label ID="lblList" runat="server" Text="最新职位" /></h3>
    <ul id="JobUL" runat="server"></ul>
    <h3><asp:Label ID="lblCategory" runat="server" Text="职位分类" /></h3>
    <ul id="firstpane" runat="server" class="left_snav_ul"></ul>
    <asp:Label ID="lblPrev" runat="server" Text="上一篇：" Visible="false" />
    <asp:Label ID="lblNext" runat="server" Text="下一篇：" Visible="false" />
    <asp:Label ID="lblClick" runat="server" Text="浏览次数：" Visible="false" />
    <asp:Label ID="lblCreateDate" runat="server" Text="发布日期：" Visible="false" />
    <asp:Label ID="lblJobTitle" runat="server" Text="招聘职位：" Visible="false" />
    <asp:Label ID="lblType" runat="server" Text="工作性质：" Visible="false" />
    <asp:Label ID="lblType1" runat="server" Text="全职" Visible="false" />
    <asp:Label ID="lblType2" runat="server" Text="兼职" Visible="false" />
    <asp:Label ID="lblDepartment" runat="server" Text="所属部门：" Visible="false" />
    <asp:Label ID="lblPosition" runat="server" Text="工作职位：" Visible="false" />
    <asp:Label ID="lblNumber" runat="server" Text="招聘人数：" Visible="false" />
    <asp:Label ID="lblPlace" runat="server" Text="工作地点：" Visible="false" />
    <asp:Label ID="lblEndDate" runat="server" Text="截止日期：" Visible="false" />
    <asp:Label ID="lblSex" runat="server" Text="性别要求：" Visible="false" />
    <asp:Label ID="lblAge" runat="server" Text="年龄要求：" Visible="false" />
    <asp:Label ID="lblEducation" runat="server" Text="学历要求：" Visible="false" />
    <asp:Label ID="lblExperiences" runat="server" Text="工作经验：" Visible="false" />
    <asp:Label ID="lblWages" runat="server" Text="薪资待遇：" Visible="false" />
    <asp:Label ID="lblDescription" runat="server" Text="职位描述：" Visible="false" />
    <asp:Label ID="lblApply" runat="server" Text="在线应聘" Visible="false" />
</form>
</body>
</html>
