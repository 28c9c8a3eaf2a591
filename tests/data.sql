-- Test data: two job categories (dev a child of tech), fourteen openings (4 and 13 unpublished, 14 in
-- another language; 3 has dev first and tech second, 5 and 6 tech first and dev second), and downloads.
insert into Job_Category (pk_Category, ParentID, CategoryName, PageName, SEO_Title, SortID, [Language]) values
  (1, 0, '技术部', 'tech', '', 1, 'zh-cn'), (2, 1, '开发组', 'dev', 'dev-seo', 2, 'zh-cn');
with recursive n(i) as (select 1 union all select i + 1 from n where i < 14)
insert into Job_List (pk_Job, CategoryID1, CategoryID2, Title, PageName, Place, Number, Issue, [Language], CreateDate, EndDate)
  select i, iif(i = 3, 2, 1), case i when 3 then 1 when 5 then 2 when 6 then 2 else 0 end, 'Job ' || i, 'job-' || i, 'Place ' || i, i,
    i not in (4, 13), iif(i = 14, 'en', 'zh-cn'), printf('2026-11-%02d 09:00:00', i), '2027-01-31' from n;
update Job_List set Subtitle = 'sub-5', TypeID = 1, Department = '研发部', Position = '后端', Sex = '不限', Age = '25-35', Education = '本科',
  Experiences = '3年', Wages = '面议', Description = '<p>desc-5</p>', SEO_Title = 'seo-5', SEO_Keyword = 'kw-5', SEO_Description = 'sd-5', Clicks = 7
  where pk_Job = 5;

insert into Download_Category (pk_Category, ParentID, CategoryName, PageName, Visible, SortID, [Language]) values
  (1, 0, '软件', 'soft', 1, 1, 'zh-cn'), (2, 1, '工具', 'tools', 1, 2, 'zh-cn'), (3, 0, '隐藏', 'hidden', 0, 3, 'zh-cn');
insert into Download_List (pk_Download, CategoryID1, CategoryID2, Title, PageName, FileType, FileSize, Downloads, Issue, [Language], CreateDate,
  Subtitle, Description, SEO_Title) values
  (1, 1, 0, 'Doc 1', 'doc-1', 'pdf', 512, 1, 1, 'zh-cn', '2026-11-01 09:00:00', '', '', ''),
  (2, 1, 2, 'Setup', 'doc-2', 'zip', 2621440, 9, 1, 'zh-cn', '2026-11-02 09:00:00', 'sub-setup', '<p>desc-setup</p>', 'seo-setup'),
  (3, 1, 0, 'Doc 3', 'doc-3', 'pdf', 1, 0, 0, 'zh-cn', '2026-11-03 09:00:00', '', '', ''),
  (4, 1, 0, 'Doc 4', 'doc-4', 'pdf', 1, 0, 1, 'zh-cn', '2026-11-04 09:00:00', '', '', '');
