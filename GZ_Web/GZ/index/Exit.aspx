<%@ Page Language="C#" AutoEventWireup="true" Inherits="MAA_admin_index_Exit" %>
