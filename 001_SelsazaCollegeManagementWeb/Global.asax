<%@ Application Codebehind="src/Global.asax.cs" Inherits="Selsaza.CollegeManagement.Web.MvcApplication" Language="C#" %>
