<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_setShow" %>
