<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Store_StorePrint.aspx.cs" Inherits="Store_StorePrint" %>

<!DOCTYPE html>
<html>
<head>
    <title>Store Print</title>
    <script src="/javascript/jquery/jquery.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div class="TitleDisplay">
            <h2><span id="spTitle" runat="server">Store Print</span></h2>
        </div>
        <div id="PrintAreaDiv" runat="server"></div>
    </form>
</body>
</html>
