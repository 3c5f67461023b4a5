<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Department_Dataview" %>
