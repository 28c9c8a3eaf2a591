-- The site's tables. The start command creates App_Data/site.db from this file when there is none.
create table Site_Settings ([Language] text primary key, SiteTitle text default '', SiteKeyword text default '', SiteDescription text default '', SiteTheme text default '', UrlExtension text default '');
insert into Site_Settings values ('zh-cn', '企业网站', '', '', 'Default', '.aspx');

create table Job_Category (pk_Category integer primary key, ParentID integer default 0, CategoryName text default '', PageName text default '',
  SEO_Title text default '', SEO_Keyword text default '', SEO_Description text default '', Visible boolean default 1, SortID integer default 0, [Language] text);
create table Job_List (pk_Job integer primary key, CategoryID1 integer default 0, CategoryID2 integer default 0, Title text default '', Subtitle text default '',
  PageName text default '', TypeID integer default 0, Department text default '', Position text default '', Number text default '', Place text default '',
  EndDate datetime, Sex text default '', Age text default '', Education text default '', Experiences text default '', Wages text default '',
  Description text default '', SEO_Title text default '', SEO_Keyword text default '', SEO_Description text default '', Clicks integer default 0,
  Issue boolean default 1, [Language] text, CreateDate datetime);

create table Download_Category (pk_Category integer primary key, ParentID integer default 0, CategoryName text default '', PageName text default '',
  SEO_Title text default '', SEO_Keyword text default '', SEO_Description text default '', Visible boolean default 1, SortID integer default 0, [Language] text);
create table Download_List (pk_Download integer primary key, CategoryID1 integer default 0, CategoryID2 integer default 0, Title text default '',
  Subtitle text default '', Description text default '', PageName text default '', FileType text default '', FileSize integer default 0,
  Downloads integer default 0, Clicks integer default 0, SEO_Title text default '', SEO_Keyword text default '', SEO_Description text default '',
  Issue boolean default 1, [Language] text, CreateDate datetime);

create table Comment_List (pk_Comment integer primary key, Title text, Subtitle text, Description text, Feedback text, Visual text, Author text,
  Email text, Phone text, Address text, Website text, IPAddress text, Browser text, Issue boolean, IsComment boolean, IsRecommend boolean, IsRead boolean,
  ReadDate datetime, Clicks integer, fk_ID integer, SortID integer, TypeID integer, StatusID integer, Score integer, ScoreIn integer,
  CreateDate datetime, CreateUserID integer, ModifyDate datetime, ModifyUserID integer, [Language] text);
