<%@ WebService Language="C#" Class="WebApplication.NorthwindService" %>
