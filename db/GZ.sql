-- 工资管理系统数据库 (SQL Server); GO 分隔. 密码为 EncryptString.Encrypt(密码, EncryptString.passKey).
CREATE TABLE SOLLAZO_Admin (
    a_id uniqueidentifier NOT NULL PRIMARY KEY,
    a_user nvarchar(50) NOT NULL,
    a_pass nvarchar(100) NOT NULL,
    a_name nvarchar(50) NULL,
    a_index int IDENTITY(1,1) NOT NULL,
    a_cdate datetime NULL,
    a_udate datetime NULL,
    a_islogin bit NULL,
    a_note nvarchar(100) NULL,
    a_isAdmin bit NULL
)
GO
CREATE TABLE SOLLAZO_Department (
    d_id uniqueidentifier NOT NULL PRIMARY KEY,
    d_name nvarchar(50) NULL,
    d_index int IDENTITY(1,1) NOT NULL,
    d_sort int NULL,
    d_cdate datetime NULL,
    d_note nvarchar(500) NULL
)
GO
CREATE TABLE SOLLAZO_Employee (
    e_id uniqueidentifier NOT NULL PRIMARY KEY,
    e_did uniqueidentifier NULL REFERENCES SOLLAZO_Department (d_id),
    e_name nvarchar(50) NULL,
    e_number nvarchar(50) NULL,
    e_user nvarchar(50) NULL,
    e_pass nvarchar(50) NULL,
    e_islogin bit NULL,
    e_sex nvarchar(1) NULL,
    e_sort int NULL,
    e_index int IDENTITY(1,1) NOT NULL,
    e_note nvarchar(50) NULL
)
GO
CREATE TABLE SOLLAZO_Overtime (
    o_id uniqueidentifier NOT NULL PRIMARY KEY,
    o_eid uniqueidentifier NULL REFERENCES SOLLAZO_Employee (e_id),
    o_zhiwujintie decimal(18,2) NULL,
    o_xingzheng decimal(18,2) NULL,
    o_keshijiegou decimal(18,2) NULL,
    o_caokeshifei decimal(18,2) NULL,
    o_zaodufei decimal(18,2) NULL,
    o_wanzixi decimal(18,2) NULL,
    o_kaoqing decimal(18,2) NULL,
    o_kaoqingbeizhu nvarchar(100) NULL,
    o_heji decimal(18,2) NULL,
    o_by1 decimal(18,2) NULL,
    o_by2 decimal(18,2) NULL,
    o_by3 nvarchar(50) NULL,
    o_month datetime NULL,
    o_index int IDENTITY(1,1) NOT NULL,
    o_cdate datetime NULL,
    o_importKey nvarchar(50) NULL
)
GO
CREATE TABLE SOLLAZO_Payroll (
    p_id uniqueidentifier NOT NULL PRIMARY KEY,
    p_eid uniqueidentifier NULL REFERENCES SOLLAZO_Employee (e_id),
    p_yingfagongzi decimal(18,2) NULL,
    p_gangweigongzi decimal(18,2) NULL,
    p_xinjigongzi decimal(18,2) NULL,
    p_gaodinggognzi decimal(18,2) NULL,
    p_baoliudiqubutie decimal(18,2) NULL,
    p_baoliudiqubutieliue decimal(18,2) NULL,
    p_guojiajiankubianyuandiqujintie decimal(18,2) NULL,
    p_gangweijintie decimal(18,2) NULL,
    p_narujixiaogongzidehuogongzi decimal(18,2) NULL,
    p_jixiaogognzi decimal(18,2) NULL,
    p_bufagongzi decimal(18,2) NULL,
    p_gerenjibenyiliaobaoxian decimal(18,2) NULL,
    p_shiyedanweishiyebaoxian decimal(18,2) NULL,
    p_dabingyiliaojiuzhujin decimal(18,2) NULL,
    p_zhufanggongjijin decimal(18,2) NULL,
    p_gerensuodeshuei decimal(18,2) NULL,
    p_daikou1 decimal(18,2) NULL,
    p_daikou2 decimal(18,2) NULL,
    p_yingfazongeheji decimal(18,2) NULL,
    p_shifazongeheji decimal(18,2) NULL,
    p_month datetime NULL,
    p_index int IDENTITY(1,1) NOT NULL,
    p_importKey nvarchar(50) NULL,
    p_cdate datetime NULL
)
GO
-- 管理员: 系统管理员 admin/admin123, 工资管理员 gongzi/gongzi123, 加班费管理员 jiaban/jiaban123
INSERT INTO SOLLAZO_Admin (a_id, a_user, a_pass, a_name, a_cdate, a_udate, a_islogin, a_note, a_isAdmin)
VALUES ('5D3C0F8E-2B7A-4C1E-9A56-0E1F2A3B4C5D', 'admin', 'f8x7pYSb1LH5eLWOunKJ0A==', '系统管理员', '2014-01-01 00:00:00.000', '2014-01-01 00:00:00.000', 1, '', 1)
GO
INSERT INTO SOLLAZO_Admin (a_id, a_user, a_pass, a_name, a_cdate, a_udate, a_islogin, a_note, a_isAdmin)
VALUES ('6E4D1A9F-3C8B-4D2F-8B67-1F2A3B4C5D6E', 'gongzi', 'DbOY8ukbWV4AP7jeB+bOnA==', '工资管理员', '2014-01-01 00:00:00.000', '2014-01-01 00:00:00.000', 1, '', 0)
GO
INSERT INTO SOLLAZO_Admin (a_id, a_user, a_pass, a_name, a_cdate, a_udate, a_islogin, a_note, a_isAdmin)
VALUES ('7F5E2B0A-4D9C-4E3A-9C78-2A3B4C5D6E7F', 'jiaban', 'Ap6+SDMj3EbXQQBEOXIThw==', '加班费管理员', '2014-01-01 00:00:00.000', '2014-01-01 00:00:00.000', 1, '', 0)
GO
-- 工资导入时自动新增的员工归入此部门
INSERT INTO SOLLAZO_Department (d_id, d_name, d_sort, d_cdate, d_note)
VALUES ('0FB4EFAC-8AAD-48C4-A04A-1B9F94A7CCAA', '导入新增员工', 0, '2014-01-01 00:00:00.000', '工资导入时自动新增的员工')
GO
