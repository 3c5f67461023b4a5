<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Delete" %>
