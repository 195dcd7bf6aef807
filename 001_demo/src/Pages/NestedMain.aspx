<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NestedMain.aspx.cs" Inherits="demo.Pages.NestedMain" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Countries</title>
</head>
<body>
    <form id="form1" runat="server">
        <water:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="demo.Objects.DAL.CountriesDAL" SelectMethod="FindToDataSet" />
        <water:Container ID="Container1" runat="server">
            <water:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField HeaderText="Country">
                        <ItemTemplate>
                            <%# Eval("COUNTRY_NAME") %><br />
                            <iframe src='Nested_popup.aspx?COUNTRY_ID=<%# Eval("COUNTRY_ID") %>' frameborder="0"></iframe>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </water:GridView>
        </water:Container>
    </form>
</body>
</html>
