-- Zenravel 分类信息 / 商家名录 —— SQL Server 数据库结构 (T-SQL)
-- Zenravel classified-info site: the SQL Server schema the code-behind classes in the
-- 0NN_* part folders read and write, plus the rows the site cannot run without
-- (the single zenravel_webconfig row, the default admin account, one area row).
-- Loaded into a fresh database by the TDS stand-in (stubs/sqlserver/), so it stays plain:
-- one CREATE TABLE per table, one column per line, no GO, no constraints beyond the
-- PRIMARY KEY, no indexes, no schema prefix.
--
-- Approval flags (power):
--   zenravel_mess.power       bit  0 = 待审核 (waiting), 1 = 已审核 (shown when qth8s3 = 0)
--   zenravel_review.power     int  0 = waiting, 1 = approved (shown when qth8s5 = 0)
--   zenravel_bizreview.power  int  0 = waiting, 1 = approved (shown when qth8s5 = 0)
--   zenravel_user_list.power  int  1 = 未审核 (new registration), 0 = 已审核 (listed)
--   zenravel_keysword.zenravel_u    int  0 = not enabled, 1 = enabled (hot keywords)
--   zenravel_commodity.sort1        int  1 = new/edited, not yet checked, 0 = checked by admin

-- 管理员 (admin login: /acad/login.aspx, password = tools.md5(pw,16))
CREATE TABLE zenravel_admin (
    id int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50) DEFAULT (''),
    password nvarchar(50) DEFAULT ('')
);

-- 网站配置 (exactly one row, read by webinfo and the admin config/ad/link pages)
--   qth8s1 list page size (list.aspx) and message count on index.aspx
--   qth8s2 votes needed to pin a message for a week (tool.tpoint)
--   qth8s3 0 = only approved messages (power=1) are listed, 1 = all
--   qth8s4 message count on index_1.aspx
--   qth8s5 0 = only approved reviews (power=1) are shown, 1 = all
--   qth8s6 upload size limit in KB
--   qth8s7 0 = company pages at /company/company_{id}.html, 1 = www.{user}.{domain}
--   qth8s8 list display type: 0 = boxes, 1 = list
--   qth8Link / qth8Link1 hold lists of li items: li, a href=url target=_blank, name
CREATE TABLE zenravel_webconfig (
    id int IDENTITY(1,1) PRIMARY KEY,
    qth8Name nvarchar(100) DEFAULT (''),
    qth8Title nvarchar(255) DEFAULT (''),
    qth8Domain nvarchar(100) DEFAULT (''),
    qth8City nvarchar(50) DEFAULT (''),
    qth8Keywords nvarchar(255) DEFAULT (''),
    qth8Description nvarchar(500) DEFAULT (''),
    qth8Sitesay nvarchar(max) DEFAULT (''),
    qth8Sitesay1 nvarchar(max) DEFAULT (''),
    qth8about nvarchar(max) DEFAULT (''),
    qth8tel nvarchar(50) DEFAULT (''),
    qth8qq nvarchar(50) DEFAULT (''),
    qth8ipc nvarchar(100) DEFAULT (''),
    qth8stat nvarchar(max) DEFAULT (''),
    qth8Address nvarchar(255) DEFAULT (''),
    qth8Email nvarchar(100) DEFAULT (''),
    qth8Link nvarchar(max) DEFAULT (''),
    qth8Link1 nvarchar(max) DEFAULT (''),
    qth8ad1 nvarchar(max) DEFAULT (''),
    qth8ad2 nvarchar(max) DEFAULT (''),
    qth8ad3 nvarchar(max) DEFAULT (''),
    qth8ad4 nvarchar(max) DEFAULT (''),
    qth8ad5 nvarchar(max) DEFAULT (''),
    qth8ad6 nvarchar(max) DEFAULT (''),
    qth8ad7 nvarchar(max) DEFAULT (''),
    qth8ad8 nvarchar(max) DEFAULT (''),
    qth8ad9 nvarchar(max) DEFAULT (''),
    qth8s1 int DEFAULT (0),
    qth8s2 int DEFAULT (0),
    qth8s3 int DEFAULT (0),
    qth8s4 int DEFAULT (0),
    qth8s5 int DEFAULT (0),
    qth8s6 int DEFAULT (0),
    qth8s7 int DEFAULT (0),
    qth8s8 int DEFAULT (0)
);

-- 分类信息 (classified messages, posted by /action/index.aspx?s=postMess)
--   sort/sort1 = zenravel_sort ids (main/sub), address = zenravel_city id (as text)
--   topstate 0 = normal, 1/2/4 = pinned (weight), topoverdate = pin expiry
--   adminpassword = tools.md5(pw,16), checked by /delinfo/
CREATE TABLE zenravel_mess (
    id int IDENTITY(1,1) PRIMARY KEY,
    title nvarchar(200) DEFAULT (''),
    content nvarchar(max) DEFAULT (''),
    sort int DEFAULT (0),
    sort1 int DEFAULT (0),
    sortname nvarchar(50) DEFAULT (''),
    sortname1 nvarchar(50) DEFAULT (''),
    price float DEFAULT (0),
    name nvarchar(50) DEFAULT (''),
    tel nvarchar(50) DEFAULT (''),
    phone nvarchar(50) DEFAULT (''),
    qq nvarchar(50) DEFAULT (''),
    pic nvarchar(255) DEFAULT (''),
    address nvarchar(50) DEFAULT (''),
    address1 nvarchar(255) DEFAULT (''),
    url nvarchar(255) DEFAULT (''),
    searchText nvarchar(500) DEFAULT (''),
    ip nvarchar(50) DEFAULT (''),
    adminpassword nvarchar(50) DEFAULT (''),
    date datetime DEFAULT (getdate()),
    overdate datetime DEFAULT (getdate()),
    topstate int DEFAULT (0),
    topoverdate datetime DEFAULT (getdate()),
    tpoint int DEFAULT (0),
    comment int DEFAULT (0),
    power bit DEFAULT (0)
);

-- 信息评论 (reviews of messages, mid = zenravel_mess.id)
CREATE TABLE zenravel_review (
    id int IDENTITY(1,1) PRIMARY KEY,
    mid int DEFAULT (0),
    content nvarchar(max) DEFAULT (''),
    ip nvarchar(50) DEFAULT (''),
    date datetime DEFAULT (getdate()),
    power int DEFAULT (0)
);

-- 信息分类 (message categories, sortid = parent id, 0 = main category)
CREATE TABLE zenravel_sort (
    id int IDENTITY(1,1) PRIMARY KEY,
    sortid int DEFAULT (0),
    sortname nvarchar(50) DEFAULT (''),
    sortorder int DEFAULT (0)
);

-- 商家分类 (business categories, sortid = parent id, 0 = main category)
CREATE TABLE zenravel_bizsort (
    id int IDENTITY(1,1) PRIMARY KEY,
    sortid int DEFAULT (0),
    sortname nvarchar(50) DEFAULT (''),
    sortorder int DEFAULT (0)
);

-- 地区 (areas, qth8TopId = parent id, 0 = top level)
CREATE TABLE zenravel_city (
    id int IDENTITY(1,1) PRIMARY KEY,
    qth8TopId int DEFAULT (0),
    qth8Name nvarchar(50) DEFAULT (''),
    qth8Order int DEFAULT (0)
);

-- 搜索关键字 (search keywords, zenravel_num = search count)
CREATE TABLE zenravel_keysword (
    id int IDENTITY(1,1) PRIMARY KEY,
    zenravel_keysword nvarchar(200) DEFAULT (''),
    zenravel_num int DEFAULT (0),
    zenravel_ip nvarchar(50) DEFAULT (''),
    zenravel_date datetime DEFAULT (getdate()),
    zenravel_u int DEFAULT (0)
);

-- 商家会员 (business users, login /login/, registration /register/)
--   zenravel_name stays NULL until the user fills in the company details:
--   /acad/biz/action.aspx?s=delUser1 deletes power=1 and zenravel_name is null users.
--   zenravel_sort / zenravel_sort_1 = zenravel_bizsort ids, zenravel_sort_2 = comma list
--   zenravel_address / zenravel_city = zenravel_city id or name (as text)
--   zenravel_today_Date = date (yyyyMMdd) of the last counted visit (tools.userVisitCount)
CREATE TABLE zenravel_user_list (
    id int IDENTITY(1,1) PRIMARY KEY,
    zenravel_user_name nvarchar(50) DEFAULT (''),
    zenravel_pass_word nvarchar(50) DEFAULT (''),
    zenravel_name nvarchar(100),
    zenravel_email nvarchar(100) DEFAULT (''),
    zenravel_tel nvarchar(50) DEFAULT (''),
    zenravel_phone nvarchar(50) DEFAULT (''),
    zenravel_qq nvarchar(50) DEFAULT (''),
    zenravel_faxes nvarchar(50) DEFAULT (''),
    zenravel_address nvarchar(50) DEFAULT (''),
    zenravel_address_1 nvarchar(255) DEFAULT (''),
    zenravel_city nvarchar(50) DEFAULT (''),
    zenravel_businesshours nvarchar(100) DEFAULT (''),
    zenravel_about nvarchar(max) DEFAULT (''),
    zenravel_keysword nvarchar(255) DEFAULT (''),
    zenravel_sort int DEFAULT (0),
    zenravel_sort_1 int DEFAULT (0),
    zenravel_sort_2 nvarchar(500) DEFAULT (''),
    zenravel_pic nvarchar(255) DEFAULT (''),
    zenravel_top_pic nvarchar(255) DEFAULT (''),
    zenravel_bg_pic nvarchar(255) DEFAULT (''),
    zenravel_url nvarchar(255) DEFAULT (''),
    zenravel_video nvarchar(255) DEFAULT (''),
    zenravel_page_style int DEFAULT (0),
    zenravel_Link nvarchar(max) DEFAULT (''),
    zenravel_Domain nvarchar(500) DEFAULT (''),
    zenravel_DomainDate datetime DEFAULT (getdate()),
    zenravel_vip int DEFAULT (0),
    zenravel_vstart_date datetime DEFAULT (getdate()),
    zenravel_vover_date datetime DEFAULT (getdate()),
    zenravel_num int DEFAULT (0),
    point int DEFAULT (0),
    zenravel_today_Point int DEFAULT (0),
    zenravel_today_Date int DEFAULT (0),
    zenravel_reviewcount int DEFAULT (0),
    zenravel_kill int DEFAULT (0),
    zenravel_date datetime DEFAULT (getdate()),
    zenravel_up_date datetime DEFAULT (getdate()),
    zenravel_over_date datetime DEFAULT (getdate()),
    zenravel_Reg_Ip nvarchar(50) DEFAULT (''),
    zenravel_Login_Ip nvarchar(50) DEFAULT (''),
    power int DEFAULT (1)
);

-- 商家评论/举报 (reviews and complaints about businesses, reviewSort 1 = 评论, 2 = 举报)
CREATE TABLE zenravel_bizreview (
    id int IDENTITY(1,1) PRIMARY KEY,
    reviewBizId int DEFAULT (0),
    reviewSort int DEFAULT (1),
    reviewContent nvarchar(max) DEFAULT (''),
    reviewIp nvarchar(50) DEFAULT (''),
    reviewDate datetime DEFAULT (getdate()),
    reviewRevert nvarchar(max) DEFAULT (''),
    power int DEFAULT (0)
);

-- 商家商品 (business products, uid = zenravel_user_list.id, num = display order)
--   sort = 商品属性 (text), sort2 1 = highlighted, sort1 see header
CREATE TABLE zenravel_commodity (
    id int IDENTITY(1,1) PRIMARY KEY,
    uid int DEFAULT (0),
    title nvarchar(200) DEFAULT (''),
    content nvarchar(max) DEFAULT (''),
    sort nvarchar(50) DEFAULT (''),
    sort1 int DEFAULT (1),
    sort2 int DEFAULT (0),
    price float DEFAULT (0),
    pic_path nvarchar(255) DEFAULT (''),
    pic_path1 nvarchar(255) DEFAULT (''),
    pic_path2 nvarchar(255) DEFAULT (''),
    pic_path3 nvarchar(255) DEFAULT (''),
    num int DEFAULT (0),
    ip nvarchar(50) DEFAULT (''),
    ms_date datetime DEFAULT (getdate())
);

-- 商家留言 (guestbook messages left on a business mini-site, uid = zenravel_user_list.id)
CREATE TABLE zenravel_user_mess (
    id int IDENTITY(1,1) PRIMARY KEY,
    uid int DEFAULT (0),
    mess nvarchar(max) DEFAULT (''),
    ip nvarchar(50) DEFAULT (''),
    msdate datetime DEFAULT (getdate())
);

-- 网站配置：唯一的一行 (the one configuration row, webinfo reads select top 1)
INSERT INTO zenravel_webconfig (qth8Name, qth8Title, qth8Domain, qth8City, qth8Keywords, qth8Description, qth8Sitesay, qth8Sitesay1, qth8about, qth8tel, qth8qq, qth8ipc, qth8stat, qth8Address, qth8Email, qth8Link, qth8Link1, qth8ad1, qth8ad2, qth8ad3, qth8ad4, qth8ad5, qth8ad6, qth8ad7, qth8ad8, qth8ad9, qth8s1, qth8s2, qth8s3, qth8s4, qth8s5, qth8s6, qth8s7, qth8s8) VALUES ('Zenravel分类信息', 'Zenravel分类信息 - 免费发布分类信息', '127.0.0.1', '杭州', '分类信息，免费发布，商家名录', 'Zenravel分类信息：免费发布和查找本地分类信息与商家。', '欢迎来到Zenravel分类信息，免费发布本地分类信息。', '请如实填写信息内容，发布后等待管理员审核。', 'Zenravel分类信息是一个本地分类信息和商家名录网站。', '0571-88888888', '10000', '本地测试站', '', '杭州市', 'admin@localhost', '', '', '广告位1', '广告位2', '广告位3', '广告位4', '广告位5', '广告位6', '广告位7', '广告位8', '广告位9', 20, 3, 0, 10, 0, 500, 0, 0);

-- 默认管理员 admin / admin  (password = md5 of admin characters 8..23)
INSERT INTO zenravel_admin (username, password) VALUES ('admin', '7a57a5a743894a0e');

-- 一个地区：tools.getCityStr (used by /biz/index.aspx) fails on an empty zenravel_city
INSERT INTO zenravel_city (qth8TopId, qth8Name, qth8Order) VALUES (0, '市区', 1);
