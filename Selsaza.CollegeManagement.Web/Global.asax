<%@ Application Codebehind="Global.asax.cs" Inherits="Selsaza.CollegeManagement.Web.MvcApplication" Language="C#" %>
