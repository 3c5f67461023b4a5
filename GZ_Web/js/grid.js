/*
 * 列表页共用脚本: 分页读取 Dataview 页面的 JSON (rows, page, sort, order 及各过滤字段), 画出带复选框的表格,
 * 点击表头排序. 按钮: 添加, 修改 (?id=), 删除 (deleteKey / deleteList), 导入; 添加, 修改, 导入在新窗口打开,
 * 由 window.opener.reload() 刷新本列表.
 * options: url, columns [{field, title, sort, check: setShow 地址}], filters [{name, title}], rows,
 *          add, edit, del, importUrl, importKey, pick {name, key} (选择模式: 点击一行填回打开者并关闭)
 */
function Grid(options) {
    var state = { page: 1, rows: options.rows || 10, total: 0, sort: null, order: 'asc', filter: {} };
    var root = document.getElementById('grid');
    var html = '<div class="toolbar">';
    (options.filters || []).forEach(function (f) {
        html += f.title + '：<input type="text" class="filter" name="' + f.name + '" size="12" /> ';
    });
    if (options.filters && options.filters.length) html += '<button type="button" data-act="query">查询</button> ';
    if (options.add) html += '<button type="button" data-act="add">添加</button> ';
    if (options.edit) html += '<button type="button" data-act="edit">修改</button> ';
    if (options.del) html += '<button type="button" data-act="del">删除</button> ';
    if (options.importUrl) html += '<button type="button" data-act="import">导入</button> ';
    html += '</div><table class="list" border="1" cellspacing="0" cellpadding="3"><thead><tr><th><input type="checkbox" class="all" /></th>';
    options.columns.forEach(function (c) {
        html += '<th' + (c.sort === false ? '' : ' class="sortable" data-field="' + c.field + '" style="cursor:pointer"') + '>' + c.title + '</th>';
    });
    html += '</tr></thead><tbody></tbody></table><div class="pager">' +
        '<button type="button" data-act="first">首页</button> <button type="button" data-act="prev">上一页</button> ' +
        '<span class="info"></span> <button type="button" data-act="next">下一页</button> <button type="button" data-act="last">末页</button></div>';
    root.innerHTML = html;
    var body = root.querySelector('tbody');

    function lastPage() { return Math.max(1, Math.ceil(state.total / state.rows)); }

    function query() {
        var params = ['rows=' + state.rows, 'page=' + state.page];
        if (state.sort) params.push('sort=' + state.sort, 'order=' + state.order);
        for (var name in state.filter) if (state.filter[name] !== '') params.push(name + '=' + encodeURIComponent(state.filter[name]));
        return options.url + '?' + params.join('&') + '&_=' + new Date().getTime();
    }

    function load(page) {
        if (page === 'last') { state.page = -1; } else if (page) { state.page = page; }
        var xhr = new XMLHttpRequest();
        xhr.open('GET', state.page === -1 ? query().replace('page=-1', 'page=1') : query());
        xhr.onload = function () {
            var data = JSON.parse(xhr.responseText);
            state.total = data.total;
            if (state.page === -1 || (state.page > lastPage())) { state.page = lastPage(); return load(); }
            draw(data.rows);
        };
        xhr.send();
    }

    function draw(rows) {
        var html = '';
        rows.forEach(function (row) {
            html += '<tr data-id="' + row.id + '"><td><input type="checkbox" class="row" value="' + row.id + '" /></td>';
            options.columns.forEach(function (c) {
                var v = row[c.field] == null ? '' : String(row[c.field]);
                if (c.check) {
                    var on = v.toLowerCase() === 'true' || v === '1';
                    html += '<td><input type="checkbox" class="switch" data-field="' + c.field + '"' + (on ? ' checked' : '') + ' /></td>';
                } else {
                    html += '<td>' + v.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</td>';
                }
            });
            html += '</tr>';
        });
        body.innerHTML = html;
        root.querySelector('.info').textContent = '第 ' + state.page + ' / ' + lastPage() + ' 页，共 ' + state.total + ' 条';
    }

    function checked() {
        return Array.prototype.map.call(root.querySelectorAll('input.row:checked'), function (c) { return c.value; });
    }

    function open(url) { window.open(url, '_blank', 'width=760,height=640,scrollbars=yes,resizable=yes'); }

    function remove() {
        var keys = checked();
        if (keys.length === 0) { alert('请选择要删除的项！'); return; }
        if (!confirm('确定删除选中的 ' + keys.length + ' 项？')) return;
        var xhr = new XMLHttpRequest();
        xhr.open('GET', options.del + (keys.length === 1 ? '?deleteKey=' + keys[0] : '?deleteList=' + keys.join(',')));
        xhr.onload = function () {
            var r = JSON.parse(xhr.responseText);
            alert(r.state == 1 && keys.length > 1 ? '已删除 ' + r.data + ' 项！' : r.data);
            load();
        };
        xhr.send();
    }

    root.addEventListener('click', function (e) {
        var t = e.target, act = t.getAttribute('data-act');
        if (act === 'query') {
            Array.prototype.forEach.call(root.querySelectorAll('input.filter'), function (f) { state.filter[f.name] = f.value; });
            load(1);
        } else if (act === 'add') open(options.add);
        else if (act === 'edit') {
            var keys = checked();
            if (keys.length !== 1) { alert('请选择一项！'); return; }
            open(options.edit + '?id=' + keys[0]);
        } else if (act === 'del') remove();
        else if (act === 'import') open(options.importUrl);
        else if (act === 'first') load(1);
        else if (act === 'prev') load(Math.max(1, state.page - 1));
        else if (act === 'next') load(Math.min(lastPage(), state.page + 1));
        else if (act === 'last') load('last');
        else if (t.classList.contains('all')) {
            Array.prototype.forEach.call(root.querySelectorAll('input.row'), function (c) { c.checked = t.checked; });
        } else if (t.classList.contains('sortable')) {
            var field = t.getAttribute('data-field');
            state.order = state.sort === field && state.order === 'asc' ? 'desc' : 'asc';
            state.sort = field;
            load();
        } else if (t.classList.contains('switch')) {
            var id = t.parentNode.parentNode.getAttribute('data-id');
            var column = options.columns.filter(function (c) { return c.field === t.getAttribute('data-field'); })[0];
            var xhr = new XMLHttpRequest();
            xhr.open('GET', column.check + '?id=' + id + '&show=' + t.checked + '&column=' + column.field);
            xhr.onload = function () { if (JSON.parse(xhr.responseText).state != 1) { alert('保存设置失败！'); load(); } };
            xhr.send();
        } else if (options.pick && t.tagName === 'TD') {
            var tr = t.parentNode, name = tr.cells[options.columns.map(function (c) { return c.field; }).indexOf('e_name') + 1].textContent;
            window.opener.document.getElementById(options.pick.name).value = name;
            window.opener.document.getElementById(options.pick.key).value = tr.getAttribute('data-id');
            window.close();
        }
    });

    window.reload = function (page) { load(page); };
    window.reloadImport = function (key) {
        state.filter = {};
        state.filter[options.importKey] = key;
        load(1);
    };
    load(1);
}
