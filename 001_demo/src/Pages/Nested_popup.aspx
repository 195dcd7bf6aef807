<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Nested_popup.aspx.cs" Inherits="demo.Pages.Nested_popup" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Locations</title>
</head>
<body>
    <form id="form1" runat="server">
        <water:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="demo.Objects.BLL.Locations" SelectMethod="FindToDataSet">
            <SelectParameters>
                <asp:QueryStringParameter Name="COUNTRY_ID" QueryStringField="COUNTRY_ID" />
            </SelectParameters>
        </water:ObjectDataSource>
        <water:Container ID="Container1" runat="server">
            <water:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" />
        </water:Container>
    </form>
</body>
</html>
