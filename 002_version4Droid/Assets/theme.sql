-- 默认主题 theme.th：各颜色项（ARGB 的 32 位有符号整数）；图片表为空，键盘不用图片
create table newStyle(name text, color int);
insert into newStyle values('color0', -1118482); -- 键盘背景色
insert into newStyle values('color1', -1); -- 韵母键底色
insert into newStyle values('color2', -1); -- 声母键底色
insert into newStyle values('color3', -2236963); -- 操作键底色
insert into newStyle values('color4', -1); -- 文字键底色
insert into newStyle values('color5', -4464901); -- 被按时的底色
insert into newStyle values('color6', -1); -- 符号键底色
insert into newStyle values('color7', -1); -- 英文键底色
insert into newStyle values('color8', -16777216); -- 键盘前景色
insert into newStyle values('color9', -1); -- 拼音键底色
insert into newStyle values('color10', -14575885); -- 笔画颜色
create table picture(key text, content blob);
