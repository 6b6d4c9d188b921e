<%-- Sign-in stand-in: signing in belongs to the rest of the program, which is not here. This page
     only sets Session["UserCode"] to the UserCode it is given and goes back to ReturnUrl. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["UserCode"] = Request["UserCode"];
        Response.Redirect(Request["ReturnUrl"]);
    }
</script>
