<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_index_UpdatePassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>修改用户名和密码</title>
</head>
<body>
    <form id="fm" runat="server" onsubmit="return save();">
    <h3>修改用户名和密码</h3>
    <p>原用户名：<input type="text" name="oldName" id="oldName" /></p>
    <p>原密码：<input type="password" name="oldPassword" id="oldPassword" /></p>
    <p>新用户名：<input type="text" name="newName" id="newName" /></p>
    <p>新密码：<input type="password" name="newPassword" id="newPassword" /></p>
    <p>确认新密码：<input type="password" name="newPasswordTow" id="newPasswordTow" /></p>
    <p><input type="submit" value="保存" /></p>
    </form>
    <script>
        function save() {
            var names = ['oldName', 'oldPassword', 'newName', 'newPassword', 'newPasswordTow'], data = [];
            for (var i = 0; i < names.length; i++) {
                var v = document.getElementById(names[i]).value;
                if (v === '') { alert('请填写所有项！'); return false; }
                data.push(names[i] + '=' + encodeURIComponent(v));
            }
            if (document.getElementById('newPassword').value !== document.getElementById('newPasswordTow').value) {
                alert('两次密码输入不一致！'); return false;
            }
            var xhr = new XMLHttpRequest();
            xhr.open('POST', 'UpdatePassword.aspx');
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () {
                var r = JSON.parse(xhr.responseText);
                alert(r.state == 1 ? '修改成功！' : r.msg);
            };
            xhr.send(data.join('&'));
            return false;
        }
    </script>
</body>
</html>
