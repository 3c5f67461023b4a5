<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_client_Exit" %>
