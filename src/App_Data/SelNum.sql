-- 选号库: 车主 ZL_SUser, 号码池 ZL_SNum (Num 为鲁E后的五位)
create table ZL_SUser(su_id integer primary key autoincrement, Uname text, IDnum text, IDType int, VinNum text, Invoice int, InvoiceTime datetime, jinkou int, LivingNum text, tel text, motel text, adress text, adressgo text, postcode text, addtime datetime, endtime datetime, SNID int default 0);
create table ZL_SNum(s_id integer primary key autoincrement, Num text, SUserID int default 0, addtime datetime, endtime datetime);
insert into ZL_SNum(Num) values('A1234'),('A5678'),('A8888'),('B2468'),('B1357'),('C6666'),('C3388'),('D5201'),('D1314'),('E0518'),('F7788'),('G9999'),('H2580'),('J6868'),('K1088'),('L3579'),('M8008'),('N2266'),('P5858'),('Q1688'),('R7070'),('S0531'),('T8899'),('U6688');
