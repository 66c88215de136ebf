create table authors (au_id, au_lname, au_fname, state);
insert into authors values
('101', 'Hale', 'Ada', 'CA'),
('102', 'Moss', 'Ben', 'UT'),
('103', 'Reyes', 'Cleo', 'CA'),
('104', 'Stone', 'Dan', 'KS');
