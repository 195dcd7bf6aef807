<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="test_listview.aspx.cs" Inherits="demo.Pages.test_listview" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employees</title>
</head>
<body>
    <form id="form1" runat="server">
        <water:ListView ID="ListView1" runat="server" ShowFooter="true">
            <Columns>
                <water:BoundField DataField="employee_id" HeaderText="ID" />
                <water:BoundField DataField="first_name" HeaderText="First name" />
                <water:BoundField DataField="last_name" HeaderText="Last name" />
                <water:BoundField DataField="salary" HeaderText="Salary" SummaryFunction="Sum" DataFormatString="{0:0.00}" />
            </Columns>
        </water:ListView>
    </form>
</body>
</html>
