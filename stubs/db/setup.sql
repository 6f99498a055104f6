-- Part of the mm40Database stand-in (PostgreSQL in place of SQL Server): the T-SQL built-ins that
-- the plug-in's SQL calls, once per database. Objects land in schema dbo, first on the search_path.
create schema if not exists dbo;
do $$ begin
  execute format('alter database %I set search_path = dbo, public', current_database());
  execute format('alter database %I set datestyle = ''ISO, YMD''', current_database());
end $$;
set search_path = dbo, public;
set datestyle = 'ISO, YMD';

create domain datetime as timestamp(3);
create operator + (leftarg = text, rightarg = text, function = textcat);

-- [診療行為コード] in (140036710, ...): T-SQL converts the varchar side to int
create function tsql_eq(text, int) returns bool language sql immutable strict
  as $$ select btrim($1)::bigint = $2 $$;
create operator = (leftarg = text, rightarg = int, function = tsql_eq);

-- trailing blanks are not counted
create function len(text) returns int language sql immutable strict
  as $$ select char_length(rtrim($1, ' ')) $$;

-- bytes in code page 932: a full-width character takes 2
create function datalength(text) returns int language sql immutable strict
  as $$ select octet_length(convert_to($1, 'SJIS')) $$;

create function isdate(text) returns int language plpgsql stable as $$
begin
  if $1 is null then return 0; end if;
  perform $1::timestamp;
  return 1;
exception when others then return 0;
end $$;

create function year(timestamp) returns int language sql immutable strict
  as $$ select extract(year from $1)::int $$;

-- the plug-in asks for months only
create function dateadd(text, int, timestamp) returns timestamp language sql immutable strict
  as $$ select $3 + $2 * interval '1 month' $$;

-- month boundaries crossed, not months elapsed; the last argument arrives as text
create function datediff(text, timestamp, text) returns int language sql stable strict as $$
  select ((extract(year from $3::timestamp) - extract(year from $2)) * 12
    + extract(month from $3::timestamp) - extract(month from $2))::int $$;
