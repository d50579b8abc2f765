<%@ Application Inherits="ASP.global_asax" ClassName="TuamApplication" Language="C#" %>
