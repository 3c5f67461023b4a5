<%@ Page Language="C#" AutoEventWireup="true" Inherits="VIP_login_validCode" %>
