// Stand-in for SQL Server, engine side: what it creates once in a PostgreSQL database — the T-SQL functions and
// operators the translated statements call, the stand-in's own catalog (original names and types, modules) and the
// sys / INFORMATION_SCHEMA views the code reads.
namespace SqlServerStandIn.Engine
{
    internal static class Setup
    {
        public const int Version = 19;

        public const string Sql = """
SET LOCAL check_function_bodies = off;
CREATE EXTENSION IF NOT EXISTS citext;
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE SCHEMA IF NOT EXISTS tsql;
CREATE SCHEMA IF NOT EXISTS tsql_cat;
CREATE TABLE IF NOT EXISTS tsql_cat.setup (version int);
CREATE TABLE IF NOT EXISTS tsql_cat.columns (relid oid, attname name, origname text, typename text, maxlen int, prec int, scale int,
  is_identity boolean DEFAULT false, PRIMARY KEY (relid, attname));
CREATE TABLE IF NOT EXISTS tsql_cat.objects (id serial, name citext PRIMARY KEY, kind text, parent citext, events text, definition text,
  created timestamp DEFAULT localtimestamp);
-- int -> bit as SQL Server assigns it; bit compared to 0/1.
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
CREATE OR REPLACE FUNCTION tsql.booleq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql.boolne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql.inteqbool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $2 = ($1 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql.intnebool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $2 <> ($1 <> 0) $$;
DO $$ BEGIN CREATE OPERATOR tsql.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.booleq); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.boolne); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql.inteqbool); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql.intnebool); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
-- string + string, datetime +/- days.
CREATE OR REPLACE FUNCTION tsql.concat2(text, text) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 || $2)::citext $$;
CREATE OR REPLACE FUNCTION tsql.concat2(citext, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT ($1::text || $2::text)::citext $$;
CREATE OR REPLACE FUNCTION tsql.adddays(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 + $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION tsql.subdays(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2 * interval '1 day' $$;
DO $$ BEGIN CREATE OPERATOR tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql.concat2); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.+ (LEFTARG = citext, RIGHTARG = citext, FUNCTION = tsql.concat2); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.+ (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql.adddays); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR tsql.- (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql.subdays); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
-- datetime - datetime is a datetime: the difference counted from 1900-01-01.
CREATE OR REPLACE FUNCTION tsql.subdt(timestamp, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT timestamp '1900-01-01' + ($1 OPERATOR(pg_catalog.-) $2) $$;
DO $$ BEGIN CREATE OPERATOR tsql.- (LEFTARG = timestamp, RIGHTARG = timestamp, FUNCTION = tsql.subdt); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE AGGREGATE tsql.max(boolean) (SFUNC = boolor_statefunc, STYPE = boolean); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE AGGREGATE tsql.min(boolean) (SFUNC = booland_statefunc, STYPE = boolean); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE AGGREGATE tsql.sum(int4) (SFUNC = int4pl, STYPE = int4); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
CREATE OR REPLACE FUNCTION tsql.avg_int(int8[]) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $1[1] = 0 THEN NULL ELSE ($1[2] / $1[1])::int END $$;
DO $$ BEGIN CREATE AGGREGATE tsql.avg(int4) (SFUNC = int4_avg_accum, STYPE = int8[], FINALFUNC = tsql.avg_int, INITCOND = '{0,0}'); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;
DO $$ BEGIN CREATE AGGREGATE tsql.sum(int8) (SFUNC = int8pl, STYPE = int8); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;

CREATE OR REPLACE FUNCTION tsql.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT statement_timestamp()::timestamp(3) $$;
CREATE OR REPLACE FUNCTION tsql.getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT (statement_timestamp() AT TIME ZONE 'utc')::timestamp(3) $$;
CREATE OR REPLACE FUNCTION tsql.len(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE OR REPLACE FUNCTION tsql.datalength(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length($1) $$;
CREATE OR REPLACE FUNCTION tsql.datalength(bytea) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length($1) $$;
CREATE OR REPLACE FUNCTION tsql.charindex(text, text, int DEFAULT 1) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $1 IS NULL OR $2 IS NULL THEN NULL WHEN strpos(substr(lower($2), greatest($3, 1)), lower($1)) = 0 THEN 0
    ELSE strpos(substr(lower($2), greatest($3, 1)), lower($1)) + greatest($3, 1) - 1 END $$;
CREATE OR REPLACE FUNCTION tsql.stuff(text, int, int, text) RETURNS citext LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $2 < 1 OR $2 > length($1) + 1 THEN NULL ELSE (substr($1, 1, $2 - 1) || coalesce($4, '') || substr($1, $2 + $3))::citext END $$;
CREATE OR REPLACE FUNCTION tsql.quotename(text, text DEFAULT '[') RETURNS citext LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $2 = '''' THEN quote_literal($1) WHEN $2 = '"' THEN quote_ident($1)
    ELSE '[' || replace($1, ']', ']]') || ']' END::citext $$;
CREATE OR REPLACE FUNCTION tsql.isnumeric(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION tsql.isdate(text) RETURNS int LANGUAGE plpgsql IMMUTABLE AS $$
  BEGIN PERFORM $1::timestamp; RETURN CASE WHEN $1 IS NULL THEN 0 ELSE 1 END; EXCEPTION WHEN others THEN RETURN 0; END $$;
CREATE OR REPLACE FUNCTION tsql.try_cast(text, anyelement) RETURNS anyelement LANGUAGE plpgsql STABLE AS $$
  DECLARE r ALIAS FOR $0; BEGIN EXECUTE format('SELECT %L::%s', $1, pg_typeof($2)) INTO r; RETURN r;
  EXCEPTION WHEN others THEN RETURN NULL; END $$;
CREATE OR REPLACE FUNCTION tsql.square(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT $1 * $1 $$;
CREATE OR REPLACE FUNCTION tsql.round(double precision, int) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT round($1::numeric, $2)::double precision $$;
CREATE OR REPLACE FUNCTION tsql.round(numeric, int, int) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $3 = 0 THEN round($1, $2) ELSE trunc($1, $2) END $$;
CREATE OR REPLACE FUNCTION tsql.scope_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS $$
  BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $$;
CREATE OR REPLACE FUNCTION tsql.unit(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1) WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'year' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
    WHEN 'quarter' THEN 'quarter' WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'month' THEN 'month' WHEN 'dy' THEN 'doy' WHEN 'y' THEN 'doy'
    WHEN 'dayofyear' THEN 'doy' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'day' THEN 'day' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
    WHEN 'week' THEN 'week' WHEN 'dw' THEN 'dow' WHEN 'weekday' THEN 'dow' WHEN 'hh' THEN 'hour' WHEN 'hour' THEN 'hour' WHEN 'mi' THEN 'minute'
    WHEN 'n' THEN 'minute' WHEN 'minute' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'second' THEN 'second'
    WHEN 'ms' THEN 'millisecond' WHEN 'millisecond' THEN 'millisecond' WHEN 'mcs' THEN 'microsecond' WHEN 'microsecond' THEN 'microsecond'
    ELSE lower($1) END $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql.unit($1) WHEN 'quarter' THEN $3 + trunc($2) * 3 * interval '1 month' WHEN 'doy' THEN $3 + trunc($2) * interval '1 day'
    WHEN 'dow' THEN $3 + trunc($2) * interval '1 day' WHEN 'millisecond' THEN $3 + trunc($2) * interval '1 millisecond'
    WHEN 'microsecond' THEN $3 + trunc($2) * interval '1 microsecond' ELSE $3 + trunc($2) * ('1 ' || tsql.unit($1))::interval END $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(text, numeric, timestamptz) RETURNS timestamptz LANGUAGE sql STABLE AS $$
  SELECT (tsql.dateadd($1, $2, $3::timestamp))::timestamptz $$;
CREATE OR REPLACE FUNCTION tsql.datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT (CASE tsql.unit($1)
    WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
    WHEN 'quarter' THEN (extract(year FROM $3) * 4 + extract(quarter FROM $3)) - (extract(year FROM $2) * 4 + extract(quarter FROM $2))
    WHEN 'month' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
    WHEN 'week' THEN (($3::date - extract(dow FROM $3)::int) - ($2::date - extract(dow FROM $2)::int)) / 7
    WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', $3)) / 3600) - floor(extract(epoch FROM date_trunc('hour', $2)) / 3600)
    WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', $3)) / 60) - floor(extract(epoch FROM date_trunc('minute', $2)) / 60)
    WHEN 'second' THEN extract(epoch FROM date_trunc('second', $3)) - extract(epoch FROM date_trunc('second', $2))
    WHEN 'millisecond' THEN floor(extract(epoch FROM $3) * 1000) - floor(extract(epoch FROM $2) * 1000)
    WHEN 'microsecond' THEN floor(extract(epoch FROM $3) * 1000000) - floor(extract(epoch FROM $2) * 1000000)
    ELSE $3::date - $2::date END)::int $$;
CREATE OR REPLACE FUNCTION tsql.datediff(text, timestamptz, timestamptz) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT tsql.datediff($1, $2 AT TIME ZONE 'utc', $3 AT TIME ZONE 'utc') $$;
CREATE OR REPLACE FUNCTION tsql.datepart(text, timestamp) RETURNS int LANGUAGE plpgsql IMMUTABLE AS $$
  BEGIN RETURN CASE tsql.unit($1) WHEN 'dow' THEN extract(dow FROM $2)::int + 1
    WHEN 'millisecond' THEN (extract(milliseconds FROM $2)::int % 1000) WHEN 'second' THEN floor(extract(second FROM $2))::int
    ELSE date_part(tsql.unit($1), $2)::int END; END $$;
CREATE OR REPLACE FUNCTION tsql.datename(text, timestamp) RETURNS citext LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql.unit($1) WHEN 'month' THEN trim(to_char($2, 'Month')) WHEN 'dow' THEN trim(to_char($2, 'Day'))
    ELSE tsql.datepart($1, $2)::text END::citext $$;
CREATE OR REPLACE FUNCTION tsql.year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.day(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::int $$;
CREATE OR REPLACE FUNCTION tsql.eomonth(timestamp) RETURNS date LANGUAGE sql IMMUTABLE AS $$ SELECT (date_trunc('month', $1) + interval '1 month' - interval '1 day')::date $$;
-- CONVERT(string type, value, style).
CREATE OR REPLACE FUNCTION tsql.fmt(timestamp, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$
  SELECT to_char($1, CASE WHEN $2 >= 100 AND position('YYYY' IN f) = 0 THEN replace(f, 'YY', 'YYYY') ELSE f END)::citext FROM (SELECT CASE $2 % 100 WHEN 1 THEN 'MM/DD/YY' WHEN 2 THEN 'YY.MM.DD' WHEN 3 THEN 'DD/MM/YY' WHEN 4 THEN 'DD.MM.YY'
    WHEN 5 THEN 'DD-MM-YY' WHEN 6 THEN 'DD Mon YY' WHEN 7 THEN 'Mon DD, YY' WHEN 8 THEN 'HH24:MI:SS' WHEN 10 THEN 'MM-DD-YY'
    WHEN 11 THEN 'YY/MM/DD' WHEN 12 THEN 'YYMMDD' WHEN 14 THEN 'HH24:MI:SS.MS' WHEN 20 THEN 'YYYY-MM-DD HH24:MI:SS'
    WHEN 21 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 23 THEN 'YYYY-MM-DD' WHEN 24 THEN 'HH24:MI:SS' WHEN 26 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS'
    WHEN 27 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS' ELSE 'Mon DD YYYY HH12:MIAM' END AS f) x $$;
CREATE OR REPLACE FUNCTION tsql.fmt(timestamptz, int) RETURNS citext LANGUAGE sql STABLE AS $$ SELECT tsql.fmt($1::timestamp, $2) $$;
CREATE OR REPLACE FUNCTION tsql.fmt(date, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.fmt($1::timestamp, $2) $$;
CREATE OR REPLACE FUNCTION tsql.fmt(text, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT $1::citext $$;
CREATE OR REPLACE FUNCTION tsql.fmt(numeric, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text::citext $$;
CREATE OR REPLACE FUNCTION tsql.fmt(double precision, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text::citext $$;
CREATE OR REPLACE FUNCTION tsql.fmt(bytea, int) RETURNS citext LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $2 IN (1, 2) THEN (CASE WHEN $2 = 1 THEN '0x' ELSE '' END || upper(encode($1, 'hex'))) ELSE convert_from($1, 'UTF8') END::citext $$;
CREATE OR REPLACE FUNCTION tsql.todt(text, int) RETURNS timestamp LANGUAGE sql STABLE AS $$
  SELECT CASE $2 % 100 WHEN 3 THEN to_timestamp($1, 'DD/MM/YYYY HH24:MI:SS') WHEN 4 THEN to_timestamp($1, 'DD.MM.YYYY HH24:MI:SS')
    WHEN 5 THEN to_timestamp($1, 'DD-MM-YYYY HH24:MI:SS') WHEN 1 THEN to_timestamp($1, 'MM/DD/YYYY HH24:MI:SS')
    ELSE $1::timestamp END::timestamp $$;
CREATE OR REPLACE FUNCTION tsql.object_id(text, text DEFAULT NULL) RETURNS int LANGUAGE plpgsql STABLE AS $$
  DECLARE n text := lower($1); parts text[]; sch text; nm text; r int;
  BEGIN
    n := regexp_replace(n, '^tempdb\.[^.]*\.', '');
    parts := ARRAY(SELECT coalesce(m[1], m[2]) FROM regexp_matches(n, '\[((?:[^\]]|\]\])*)\]|([^.\[]+)', 'g') m);
    IF array_length(parts, 1) IS NULL THEN RETURN NULL; END IF;
    nm := replace(parts[array_length(parts, 1)], ']]', ']');
    IF array_length(parts, 1) >= 2 THEN sch := replace(parts[array_length(parts, 1) - 1], ']]', ']'); END IF;
    SELECT id INTO r FROM tsql_cat.objects WHERE name = nm AND kind IN ('P', 'FN', 'TR', 'TT');
    IF r IS NOT NULL THEN RETURN r; END IF;
    IF sch IS NOT NULL AND sch <> '' THEN RETURN to_regclass(quote_ident(sch) || '.' || quote_ident(nm))::oid::int; END IF;
    RETURN to_regclass(quote_ident(nm))::oid::int;
  END $$;
CREATE OR REPLACE FUNCTION tsql.type_id(text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT o.id FROM tsql_cat.objects o WHERE o.kind = 'TT' AND o.name = regexp_replace(replace(replace($1, '[', ''), ']', ''), '^.*\.', '')),
    (SELECT t.system_type_id FROM sys.types t WHERE t.name = lower($1) LIMIT 1)) $$;
CREATE OR REPLACE FUNCTION tsql.object_name(int) RETURNS citext LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT o.name FROM tsql_cat.objects o WHERE o.id = $1),
    (SELECT coalesce(o.name, c.relname::citext) FROM pg_class c LEFT JOIN tsql_cat.objects o ON o.name = c.relname::citext AND o.kind = 'U'
     WHERE c.oid = $1::oid)) $$;

CREATE OR REPLACE FUNCTION tsql.serverproperty(text) RETURNS citext LANGUAGE sql STABLE AS $$
  SELECT CASE lower($1) WHEN 'productversion' THEN '16.0.1000.6' WHEN 'productlevel' THEN 'RTM' WHEN 'edition' THEN 'Developer Edition (64-bit)'
    WHEN 'engineedition' THEN '3' WHEN 'collation' THEN 'SQL_Latin1_General_CP1_CI_AS' WHEN 'islocaldb' THEN '0' WHEN 'isclustered' THEN '0'
    WHEN 'machinename' THEN split_part(inet_server_addr()::text, '/', 1) WHEN 'servername' THEN split_part(inet_server_addr()::text, '/', 1)
    WHEN 'instancedefaultdatapath' THEN current_setting('data_directory') || '/' WHEN 'instancedefaultlogpath' THEN current_setting('data_directory') || '/'
    END::citext $$;
CREATE OR REPLACE FUNCTION tsql.databasepropertyex(text, text) RETURNS citext LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = lower($1)) THEN NULL
    ELSE CASE lower($2) WHEN 'collation' THEN 'SQL_Latin1_General_CP1_CI_AS' WHEN 'status' THEN 'ONLINE' WHEN 'recovery' THEN 'SIMPLE'
    WHEN 'updateability' THEN 'READ_WRITE' WHEN 'useraccess' THEN 'MULTI_USER' WHEN 'version' THEN '957' END END::citext $$;

-- A string compared with a number or a date converts to it, as SQL Server's type precedence does.
DO $$
DECLARE t text; op text; n int := 0; conv text;
BEGIN
  FOREACH t IN ARRAY ARRAY['integer', 'bigint', 'numeric', 'timestamp'] LOOP
    conv := CASE WHEN t = 'timestamp' THEN 'timestamp' ELSE 'numeric' END;
    FOREACH op IN ARRAY ARRAY['=', '<>', '<', '>', '<=', '>='] LOOP
      n := n + 1;
      EXECUTE format('CREATE OR REPLACE FUNCTION tsql.strcmp%s(citext, %s) RETURNS boolean LANGUAGE sql STABLE AS $f$ SELECT trim($1::text)::%s %s $2 $f$', n, t, conv, op);
      EXECUTE format('CREATE OR REPLACE FUNCTION tsql.cmpstr%s(%s, citext) RETURNS boolean LANGUAGE sql STABLE AS $f$ SELECT $1 %s trim($2::text)::%s $f$', n, t, op, conv);
      BEGIN EXECUTE format('CREATE OPERATOR tsql.%s (LEFTARG = citext, RIGHTARG = %s, FUNCTION = tsql.strcmp%s)', op, t, n);
      EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
      BEGIN EXECUTE format('CREATE OPERATOR tsql.%s (LEFTARG = %s, RIGHTARG = citext, FUNCTION = tsql.cmpstr%s)', op, t, n);
      EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
    END LOOP;
  END LOOP;
END $$;
CREATE OR REPLACE FUNCTION tsql.dt(int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT timestamp '1900-01-01' + $1 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION tsql.datediff(text, int, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.datediff($1, tsql.dt($2), $3) $$;
CREATE OR REPLACE FUNCTION tsql.datediff(text, timestamp, int) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.datediff($1, $2, tsql.dt($3)) $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(text, numeric, int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.dateadd($1, $2, tsql.dt($3)) $$;
CREATE OR REPLACE FUNCTION tsql.datepart(text, timestamptz) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN lower($1) IN ('tz', 'tzoffset') THEN (extract(timezone FROM $2) / 60)::int ELSE tsql.datepart($1, $2::timestamp) END $$;
CREATE OR REPLACE FUNCTION tsql.len(int) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(text, double precision, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.dateadd($1, $2::numeric, $3) $$;
CREATE OR REPLACE FUNCTION tsql.dateadd(text, double precision, int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT tsql.dateadd($1, $2::numeric, tsql.dt($3)) $$;
CREATE OR REPLACE FUNCTION tsql.todatetimeoffset(timestamp, text) RETURNS timestamptz LANGUAGE sql IMMUTABLE AS $$ SELECT ($1::text || $2)::timestamptz $$;
CREATE OR REPLACE FUNCTION tsql.todatetimeoffset(timestamp, int) RETURNS timestamptz LANGUAGE sql IMMUTABLE AS $$ SELECT $1 AT TIME ZONE 'utc' - $2 * interval '1 minute' $$;
CREATE OR REPLACE FUNCTION tsql.switchoffset(timestamptz, text) RETURNS timestamptz LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE OR REPLACE FUNCTION tsql.len(bigint) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION tsql.len(numeric) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION tsql.is_srvrolemember(text) RETURNS int LANGUAGE sql STABLE AS $$ SELECT CASE WHEN (SELECT rolsuper FROM pg_roles WHERE rolname = current_user) THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION tsql.fileproperty(text, text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN lower($2) = 'spaceused' THEN (pg_database_size(current_database()) / 8192)::int END $$;
CREATE OR REPLACE FUNCTION tsql.columnproperty(int, text, text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE lower($3) WHEN 'isidentity' THEN (a.attidentity <> '')::int WHEN 'allowsnull' THEN (NOT a.attnotnull)::int WHEN 'precision' THEN NULL END
  FROM pg_attribute a WHERE a.attrelid = $1::oid AND a.attname = lower($2) $$;
CREATE OR REPLACE FUNCTION tsql.objectproperty(int, text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE lower($2) WHEN 'isusertable' THEN (type = 'U')::int WHEN 'isview' THEN (type = 'V')::int WHEN 'isprocedure' THEN (type = 'P')::int
    WHEN 'istrigger' THEN (type = 'TR')::int WHEN 'ismsshipped' THEN 0 END FROM sys.objects WHERE object_id = $1 $$;

-- sys.* and INFORMATION_SCHEMA: what the code reads, from PostgreSQL's catalog.
DROP SCHEMA IF EXISTS sys CASCADE;
DROP SCHEMA IF EXISTS tsql_is CASCADE;
CREATE SCHEMA sys;
CREATE SCHEMA tsql_is;
-- SQL Server's type ids; a column's type is the one its CREATE TABLE wrote (the catalog), else its PostgreSQL type's.
CREATE OR REPLACE FUNCTION tsql.type_of(text, oid) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE coalesce(lower($1), CASE $2 WHEN 'bool'::regtype THEN 'bit' WHEN 'int2'::regtype THEN 'smallint' WHEN 'int4'::regtype THEN 'int'
      WHEN 'int8'::regtype THEN 'bigint' WHEN 'numeric'::regtype THEN 'decimal' WHEN 'float8'::regtype THEN 'float' WHEN 'float4'::regtype THEN 'real'
      WHEN 'timestamp'::regtype THEN 'datetime2' WHEN 'date'::regtype THEN 'date' WHEN 'time'::regtype THEN 'time' WHEN 'timestamptz'::regtype THEN 'datetimeoffset'
      WHEN 'uuid'::regtype THEN 'uniqueidentifier' WHEN 'bytea'::regtype THEN 'varbinary' ELSE 'nvarchar' END)
    WHEN 'bit' THEN 104 WHEN 'tinyint' THEN 48 WHEN 'smallint' THEN 52 WHEN 'int' THEN 56 WHEN 'bigint' THEN 127 WHEN 'decimal' THEN 106
    WHEN 'numeric' THEN 108 WHEN 'money' THEN 60 WHEN 'smallmoney' THEN 122 WHEN 'float' THEN 62 WHEN 'real' THEN 59 WHEN 'datetime' THEN 61
    WHEN 'smalldatetime' THEN 58 WHEN 'datetime2' THEN 42 WHEN 'date' THEN 40 WHEN 'time' THEN 41 WHEN 'datetimeoffset' THEN 43
    WHEN 'uniqueidentifier' THEN 36 WHEN 'varbinary' THEN 165 WHEN 'binary' THEN 173 WHEN 'image' THEN 34 WHEN 'timestamp' THEN 189
    WHEN 'varchar' THEN 167 WHEN 'char' THEN 175 WHEN 'nchar' THEN 239 WHEN 'text' THEN 35 WHEN 'ntext' THEN 99 WHEN 'xml' THEN 241
    WHEN 'sql_variant' THEN 98 ELSE 231 END $$;
CREATE OR REPLACE FUNCTION tsql.col_name(int, int) RETURNS citext LANGUAGE sql STABLE AS $$
  SELECT coalesce(tc.origname, a.attname::text)::citext FROM pg_attribute a LEFT JOIN tsql_cat.columns tc ON tc.relid = a.attrelid AND tc.attname = a.attname
  WHERE a.attrelid = $1::oid AND a.attnum = $2 $$;
CREATE OR REPLACE VIEW sys.schemas AS SELECT n.oid::int AS schema_id, n.nspname::citext AS name, 1 AS principal_id FROM pg_namespace n;
CREATE OR REPLACE VIEW sys.objects AS
  SELECT c.oid::int AS object_id, coalesce(o.name, c.relname::citext) AS name, c.relnamespace::int AS schema_id, 0 AS parent_object_id,
    (CASE c.relkind WHEN 'r' THEN 'U' WHEN 'v' THEN 'V' WHEN 'S' THEN 'SO' ELSE 'IT' END)::citext AS type,
    (CASE c.relkind WHEN 'r' THEN 'USER_TABLE' WHEN 'v' THEN 'VIEW' ELSE 'OTHER' END)::citext AS type_desc,
    false AS is_ms_shipped, localtimestamp AS create_date, localtimestamp AS modify_date
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace LEFT JOIN tsql_cat.objects o ON o.name = c.relname::citext AND o.kind = 'U'
  WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'tsql', 'tsql_cat', 'sys', 'tsql_is') AND n.nspname NOT LIKE 'pg\_%' AND c.relkind IN ('r', 'v')
  UNION ALL
  SELECT o.id, o.name, (SELECT oid::int FROM pg_namespace WHERE nspname = 'dbo'), coalesce(tsql.object_id(o.parent), 0), o.kind::citext,
    (CASE o.kind WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'FN' THEN 'SQL_SCALAR_FUNCTION' WHEN 'TR' THEN 'SQL_TRIGGER' ELSE 'TYPE_TABLE' END)::citext,
    false, o.created, o.created
  FROM tsql_cat.objects o WHERE o.kind IN ('P', 'FN', 'TR');
CREATE OR REPLACE VIEW sys.tables AS SELECT * FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.views AS SELECT * FROM sys.objects WHERE type = 'V';
CREATE OR REPLACE VIEW sys.procedures AS SELECT * FROM sys.objects WHERE type = 'P';
CREATE OR REPLACE VIEW sys.triggers AS SELECT o.object_id, o.name, o.parent_object_id AS parent_id, false AS is_disabled FROM sys.objects o WHERE type = 'TR';
CREATE OR REPLACE VIEW sys.types AS
  SELECT tsql.type_of(n, NULL)::int AS system_type_id, (CASE WHEN n = 'sysname' THEN 256 ELSE tsql.type_of(n, NULL) END)::int AS user_type_id,
    n::citext AS name, 4 AS schema_id, false AS is_user_defined, false AS is_table_type
  FROM unnest(ARRAY['bit', 'tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney', 'float', 'real', 'datetime',
    'smalldatetime', 'datetime2', 'date', 'time', 'datetimeoffset', 'uniqueidentifier', 'varbinary', 'binary', 'image', 'timestamp', 'varchar',
    'char', 'nvarchar', 'nchar', 'text', 'ntext', 'xml', 'sql_variant', 'sysname']) n
  UNION ALL SELECT 243, o.id, o.name, 1, true, true FROM tsql_cat.objects o WHERE o.kind = 'TT';
CREATE OR REPLACE VIEW sys.table_types AS SELECT name, user_type_id AS type_table_object_id, user_type_id, schema_id FROM sys.types WHERE is_table_type;
CREATE OR REPLACE VIEW sys.columns AS
  SELECT a.attrelid::int AS object_id, coalesce(tc.origname, a.attname::text)::citext AS name, a.attnum::int AS column_id,
    tsql.type_of(tc.typename, a.atttypid) AS system_type_id, tsql.type_of(tc.typename, a.atttypid) AS user_type_id,
    (CASE WHEN coalesce(tc.maxlen, -1) > 8000 OR coalesce(tc.maxlen, a.attlen::int) < 0 THEN -1 WHEN tc.typename ILIKE 'n%char' THEN tc.maxlen * 2
      ELSE coalesce(tc.maxlen, a.attlen::int) END)::smallint AS max_length,
    coalesce(tc.prec, 0)::smallint AS precision, coalesce(tc.scale, 0)::smallint AS scale, NOT a.attnotnull AS is_nullable,
    (a.attidentity <> '' OR coalesce(tc.is_identity, false)) AS is_identity, (a.attgenerated <> '') AS is_computed,
    (a.atttypid <> 'citext'::regtype) AS is_case_sensitive,
    (CASE WHEN a.atttypid IN ('citext'::regtype, 'text'::regtype) THEN 'SQL_Latin1_General_CP1_CI_AS' END)::citext AS collation_name,
    coalesce(d.oid::int, 0) AS default_object_id
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
  LEFT JOIN tsql_cat.columns tc ON tc.relid = a.attrelid AND tc.attname = a.attname
  LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
  WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'v') AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'tsql', 'tsql_cat', 'sys', 'tsql_is') AND n.nspname NOT LIKE 'pg\_%';
CREATE OR REPLACE VIEW sys.all_columns AS SELECT * FROM sys.columns;
CREATE OR REPLACE VIEW sys.default_constraints AS
  SELECT d.oid::int AS object_id, ('DF_' || c.relname || '_' || a.attname)::citext AS name, d.adrelid::int AS parent_object_id, d.adnum::int AS parent_column_id,
    ('(' || pg_get_expr(d.adbin, d.adrelid) || ')')::citext AS definition, 'D'::citext AS type
  FROM pg_attrdef d JOIN pg_class c ON c.oid = d.adrelid JOIN pg_attribute a ON a.attrelid = d.adrelid AND a.attnum = d.adnum;
CREATE OR REPLACE VIEW sys.indexes AS
  SELECT i.indrelid::int AS object_id, regexp_replace(c.relname, '^[^$]*\$', '')::citext AS name, (row_number() OVER (PARTITION BY i.indrelid ORDER BY i.indisprimary DESC, c.oid))::int AS index_id,
    (CASE WHEN i.indisprimary THEN 1 ELSE 2 END)::smallint AS type, i.indisunique AS is_unique, i.indisprimary AS is_primary_key,
    (i.indisunique AND NOT i.indisprimary AND EXISTS (SELECT 1 FROM pg_constraint k WHERE k.conindid = i.indexrelid AND k.contype = 'u')) AS is_unique_constraint,
    i.indexrelid AS index_oid
  FROM pg_index i JOIN pg_class c ON c.oid = i.indexrelid
  UNION ALL SELECT t.object_id, NULL, 0, 0::smallint, false, false, false, 0::oid FROM sys.tables t
    WHERE NOT EXISTS (SELECT 1 FROM pg_index i WHERE i.indrelid = t.object_id AND i.indisprimary);
CREATE OR REPLACE VIEW sys.index_columns AS
  SELECT x.object_id, x.index_id, k.ord::int AS index_column_id, k.att::int AS column_id, k.ord::smallint AS key_ordinal,
    false AS is_descending_key, (k.ord > i.indnkeyatts) AS is_included_column
  FROM sys.indexes x JOIN pg_index i ON i.indexrelid = x.index_oid, unnest(i.indkey) WITH ORDINALITY k(att, ord);
CREATE OR REPLACE VIEW sys.partitions AS
  SELECT i.object_id::bigint * 1000 + i.index_id AS partition_id, i.object_id, i.index_id, 1 AS partition_number,
    greatest(c.reltuples, 0)::bigint AS rows
  FROM sys.indexes i JOIN pg_class c ON c.oid = i.object_id;
CREATE OR REPLACE VIEW sys.allocation_units AS
  SELECT p.partition_id AS allocation_unit_id, 1::smallint AS type, p.partition_id AS container_id,
    (pg_relation_size(p.object_id::oid) / 8192)::bigint AS total_pages, (pg_relation_size(p.object_id::oid) / 8192)::bigint AS used_pages,
    (pg_relation_size(p.object_id::oid) / 8192)::bigint AS data_pages
  FROM sys.partitions p;
CREATE OR REPLACE VIEW sys.database_files AS
  SELECT 1 AS file_id, 0::smallint AS type, current_database()::citext AS name, (pg_database_size(current_database()) / 8192)::int AS size,
    'ROWS'::citext AS type_desc, -1 AS max_size, (current_setting('data_directory') || '/base/' || (SELECT oid FROM pg_database WHERE datname = current_database()))::citext AS physical_name;
CREATE OR REPLACE VIEW sys.databases AS
  SELECT d.oid::int AS database_id, d.datname::citext AS name, 160::smallint AS compatibility_level, 0::smallint AS state, 'ONLINE'::citext AS state_desc,
    false AS is_read_only, true AS is_read_committed_snapshot_on, false AS is_broker_enabled
  FROM pg_database d WHERE NOT d.datistemplate;
CREATE OR REPLACE VIEW sys.foreign_keys AS
  SELECT k.oid::int AS object_id, k.conname::citext AS name, k.conrelid::int AS parent_object_id, k.confrelid::int AS referenced_object_id,
    (CASE k.confdeltype WHEN 'c' THEN 1 WHEN 'n' THEN 2 WHEN 'd' THEN 3 ELSE 0 END)::smallint AS delete_referential_action,
    (CASE k.confdeltype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET_NULL' WHEN 'd' THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END)::citext AS delete_referential_action_desc,
    (CASE k.confupdtype WHEN 'c' THEN 1 WHEN 'n' THEN 2 WHEN 'd' THEN 3 ELSE 0 END)::smallint AS update_referential_action,
    (CASE k.confupdtype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET_NULL' WHEN 'd' THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END)::citext AS update_referential_action_desc,
    false AS is_disabled, false AS is_ms_shipped
  FROM pg_constraint k WHERE k.contype = 'f';
CREATE OR REPLACE VIEW sys.foreign_key_columns AS
  SELECT k.oid::int AS constraint_object_id, u.ord::int AS constraint_column_id, k.conrelid::int AS parent_object_id, u.a::int AS parent_column_id,
    k.confrelid::int AS referenced_object_id, k.confkey[u.ord]::int AS referenced_column_id
  FROM pg_constraint k, unnest(k.conkey) WITH ORDINALITY u(a, ord) WHERE k.contype = 'f';
CREATE OR REPLACE VIEW sys.sql_modules AS
  SELECT coalesce(CASE WHEN o.kind = 'U' THEN tsql.object_id(o.name) END, o.id) AS object_id, o.definition::citext AS definition
  FROM tsql_cat.objects o WHERE o.definition IS NOT NULL;
CREATE OR REPLACE FUNCTION tsql.object_definition(int) RETURNS citext LANGUAGE sql STABLE AS $$ SELECT definition FROM sys.sql_modules WHERE object_id = $1 $$;
-- The old compatibility views (sysobjects, syscolumns) and what the code reads of the server's principals and partition stats.
CREATE OR REPLACE VIEW sys.sysobjects AS
  SELECT name, object_id AS id, type AS xtype, type, schema_id AS uid, parent_object_id AS parent_obj, create_date AS crdate FROM sys.objects;
CREATE OR REPLACE VIEW sys.syscolumns AS
  SELECT object_id AS id, name, column_id::smallint AS colid, system_type_id::smallint AS xtype, max_length AS length, is_nullable::int AS isnullable FROM sys.columns;
CREATE OR REPLACE VIEW sys.dm_db_partition_stats AS
  SELECT p.partition_id, p.object_id, p.index_id, p.partition_number, p.rows AS row_count,
    a.used_pages AS used_page_count, a.used_pages AS in_row_data_page_count, a.total_pages AS reserved_page_count
  FROM sys.partitions p JOIN sys.allocation_units a ON a.container_id = p.partition_id;
CREATE OR REPLACE VIEW sys.server_principals AS
  SELECT r.oid::int AS principal_id, r.rolname::citext AS name, 'S'::citext AS type, 'SQL_LOGIN'::citext AS type_desc, NOT r.rolcanlogin AS is_disabled
  FROM pg_roles r WHERE r.rolname NOT LIKE 'pg\_%'
  UNION ALL SELECT v.id, v.n::citext, 'R'::citext, 'SERVER_ROLE'::citext, false FROM (VALUES (3, 'sysadmin'), (9, 'dbcreator')) v(id, n);
CREATE OR REPLACE VIEW sys.server_role_members AS
  SELECT 3 AS role_principal_id, r.oid::int AS member_principal_id FROM pg_roles r WHERE r.rolsuper AND r.rolname NOT LIKE 'pg\_%'
  UNION ALL SELECT 9, r.oid::int FROM pg_roles r WHERE r.rolcreatedb AND r.rolname NOT LIKE 'pg\_%';
CREATE OR REPLACE VIEW tsql_is.tables AS
  SELECT current_database()::citext AS table_catalog, s.name AS table_schema, o.name AS table_name,
    (CASE o.type WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END)::citext AS table_type
  FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('U', 'V');
CREATE OR REPLACE VIEW tsql_is.columns AS
  SELECT current_database()::citext AS table_catalog, (SELECT s.name FROM sys.schemas s WHERE s.schema_id = t.schema_id) AS table_schema, t.name AS table_name, c.name AS column_name,
    c.column_id AS ordinal_position, NULL::citext AS column_default, (CASE WHEN c.is_nullable THEN 'YES' ELSE 'NO' END)::citext AS is_nullable,
    coalesce(tc.typename, format_type(a.atttypid, NULL))::citext AS data_type,
    CASE WHEN tc.maxlen IS NOT NULL AND tc.typename ILIKE '%char%' THEN tc.maxlen END AS character_maximum_length,
    tc.prec::smallint AS numeric_precision, tc.scale AS numeric_scale
  FROM sys.columns c JOIN sys.objects t ON t.object_id = c.object_id
  JOIN pg_attribute a ON a.attrelid = c.object_id AND a.attnum = c.column_id
  LEFT JOIN tsql_cat.columns tc ON tc.relid = a.attrelid AND tc.attname = a.attname;
CREATE OR REPLACE VIEW tsql_is.routines AS
  SELECT current_database()::citext AS routine_catalog, 'dbo'::citext AS routine_schema, name AS routine_name,
    (CASE kind WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END)::citext AS routine_type
  FROM tsql_cat.objects WHERE kind IN ('P', 'FN');
CREATE OR REPLACE VIEW tsql_is.table_constraints AS
  SELECT current_database()::citext AS constraint_catalog, 'dbo'::citext AS constraint_schema, k.conname::citext AS constraint_name,
    current_database()::citext AS table_catalog, 'dbo'::citext AS table_schema, tsql.object_name(k.conrelid::int) AS table_name,
    (CASE k.contype WHEN 'p' THEN 'PRIMARY KEY' WHEN 'f' THEN 'FOREIGN KEY' WHEN 'u' THEN 'UNIQUE' ELSE 'CHECK' END)::citext AS constraint_type
  FROM pg_constraint k JOIN pg_namespace n ON n.oid = k.connamespace WHERE n.nspname = 'dbo';
CREATE OR REPLACE VIEW tsql_is.key_column_usage AS
  SELECT current_database()::citext AS constraint_catalog, 'dbo'::citext AS constraint_schema, k.conname::citext AS constraint_name,
    'dbo'::citext AS table_schema, tsql.object_name(k.conrelid::int) AS table_name,
    coalesce(tc.origname, a.attname::text)::citext AS column_name, u.ord::int AS ordinal_position
  FROM pg_constraint k JOIN pg_namespace n ON n.oid = k.connamespace, unnest(k.conkey) WITH ORDINALITY u(a, ord)
  JOIN pg_attribute a ON a.attnum = u.a
  LEFT JOIN tsql_cat.columns tc ON tc.relid = a.attrelid AND tc.attname = a.attname
  WHERE n.nspname = 'dbo' AND a.attrelid = k.conrelid;
CREATE OR REPLACE VIEW tsql_is.referential_constraints AS
  SELECT current_database()::citext AS constraint_catalog, 'dbo'::citext AS constraint_schema, k.conname::citext AS constraint_name,
    current_database()::citext AS unique_constraint_catalog, 'dbo'::citext AS unique_constraint_schema,
    (SELECT p.conname FROM pg_constraint p WHERE p.conrelid = k.confrelid AND p.contype IN ('p', 'u') ORDER BY p.contype LIMIT 1)::citext AS unique_constraint_name,
    'NO ACTION'::citext AS update_rule, (CASE k.confdeltype WHEN 'c' THEN 'CASCADE' ELSE 'NO ACTION' END)::citext AS delete_rule
  FROM pg_constraint k WHERE k.contype = 'f';
CREATE OR REPLACE FUNCTION tsql.toint(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT trunc($1) $$;
CREATE OR REPLACE FUNCTION tsql.toint(double precision) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT trunc($1::numeric) $$;
CREATE OR REPLACE FUNCTION tsql.toint(text) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN trim($1) = '' THEN 0 ELSE trunc(trim($1)::numeric) END $$;
CREATE OR REPLACE FUNCTION tsql.toint(bigint) RETURNS bigint LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE OR REPLACE FUNCTION tsql.toint(boolean) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT $1::int $$;
CREATE OR REPLACE FUNCTION tsql.toint(bytea) RETURNS bigint LANGUAGE sql IMMUTABLE AS $$ SELECT ('x' || lpad(encode($1, 'hex'), 16, '0'))::bit(64)::bigint $$;
CREATE OR REPLACE FUNCTION tsql.likere(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN left($1, 1) = '%' THEN '' ELSE '^' END
    || replace(replace(regexp_replace(trim(BOTH '%' FROM $1), '([.*+?^${}()|\\])', '\\\1', 'g'), '%', '.*'), '_', '.')
    || CASE WHEN right($1, 1) = '%' THEN '' ELSE '$' END $$;
-- A statement-level trigger hands its transition rows to the engine, which runs the T-SQL trigger body.
CREATE OR REPLACE FUNCTION tsql.capture() RETURNS trigger LANGUAGE plpgsql AS $$
  BEGIN
    IF TG_OP IN ('INSERT', 'UPDATE') THEN
      EXECUTE format('CREATE TEMP TABLE IF NOT EXISTS "#inserted_%s" AS SELECT * FROM %I.%I WITH NO DATA', TG_RELID, TG_TABLE_SCHEMA, TG_TABLE_NAME);
      EXECUTE format('INSERT INTO "#inserted_%s" SELECT * FROM newrows', TG_RELID);
    END IF;
    IF TG_OP IN ('DELETE', 'UPDATE') THEN
      EXECUTE format('CREATE TEMP TABLE IF NOT EXISTS "#deleted_%s" AS SELECT * FROM %I.%I WITH NO DATA', TG_RELID, TG_TABLE_SCHEMA, TG_TABLE_NAME);
      EXECUTE format('INSERT INTO "#deleted_%s" SELECT * FROM oldrows', TG_RELID);
    END IF;
    PERFORM set_config('tsql.fired', coalesce(current_setting('tsql.fired', true), '') || TG_RELID || ':' || left(TG_OP, 1) || ',', false);
    RETURN NULL;
  END $$;
""";
    }
}
