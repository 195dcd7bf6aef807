<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="test.aspx.cs" Inherits="demo.test" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>test</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
