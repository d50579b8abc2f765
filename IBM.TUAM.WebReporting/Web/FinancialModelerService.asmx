<%@ WebService Language="C#" Class="FinancialModelerService" %>
