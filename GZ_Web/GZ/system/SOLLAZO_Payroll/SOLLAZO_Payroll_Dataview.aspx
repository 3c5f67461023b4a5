<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Dataview" %>
