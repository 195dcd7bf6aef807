<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CollapseExpand.aspx.cs" Inherits="demo.Pages.CollapseExpand" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Menu</title>
</head>
<body>
    <form id="form1" runat="server">
        <water:ObjectHierarchicalDataSource ID="ObjectHierarchicalDataSource1" runat="server" TypeName="demo.Objects.BLL.Menu"
            SelectMethod="FindToDataSet" DataIDField="ID" DataParentIDField="PARENTID" IsLeafField="ISLEAF" RootParentID="0" />
        <water:Accordion ID="Accordion1" runat="server" DataSourceID="ObjectHierarchicalDataSource1" TextField="NAME" ValueField="ID" NavigateUrlField="URL" />
    </form>
</body>
</html>
