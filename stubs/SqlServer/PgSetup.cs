// Stand-in for Microsoft SQL Server: the PostgreSQL functions, operators and catalog tables that
// the translated T-SQL relies on. Created (or replaced) each time the stand-in starts.
namespace SqlServer;

/// <summary>
/// Where these functions depart from SQL Server, they do so without an error. Comparing a string
/// that is not a number with an integer gives false for = and true for &lt;&gt;, where SQL Server
/// raises a conversion error. CONVERT to int of a text such as '1.5' truncates to 1, where SQL
/// Server fails. ISNUMERIC accepts only plain decimal or exponent notation, so a lone currency sign
/// gives 0 where SQL Server gives 1.
/// </summary>
static class PgSetup
{
    /// <summary>
    /// DATEPART weekday and week always count from Sunday, as under SET DATEFIRST 7, whatever the
    /// session sets. STR cuts a number that does not fit to its first len characters, where SQL
    /// Server fills the field with asterisks: STR(12345, 3) gives '123' here and '***' there.
    /// CONVERT with a date style not listed falls to the 'Mon dd yyyy hh:miAM' form instead of that
    /// style's format or an error. FORMAT maps only the yyyy, MM, dd, HH, mm and ss patterns for
    /// dates, and it returns a number's plain text whatever the format.
    /// </summary>
    public const string Sql = """
-- string columns compare case-insensitively, as under SQL Server's Chinese_PRC_CI_AS
CREATE COLLATION IF NOT EXISTS tsql_ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false);
CREATE TABLE IF NOT EXISTS tsql_modules (name text PRIMARY KEY, kind text NOT NULL, definition text NOT NULL);
CREATE TABLE IF NOT EXISTS tsql_names (lname text PRIMARY KEY, name text NOT NULL, kind text);

CREATE OR REPLACE FUNCTION tsql_textcat(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a || b';
CREATE OR REPLACE FUNCTION tsql_booleq(a boolean, b integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a = (b <> 0)';
CREATE OR REPLACE FUNCTION tsql_boolne(a boolean, b integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a <> (b <> 0)';
CREATE OR REPLACE FUNCTION tsql_inteqbool(a integer, b boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT (a <> 0) = b';
CREATE OR REPLACE FUNCTION tsql_intnebool(a integer, b boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT (a <> 0) <> b';
CREATE OR REPLACE FUNCTION tsql_tsaddint(a timestamp, b integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a + make_interval(days => b)';
CREATE OR REPLACE FUNCTION tsql_tssubint(a timestamp, b integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a - make_interval(days => b)';

-- varcharcol = 1: SQL Server converts the string to a number
CREATE OR REPLACE FUNCTION tsql_textnum(a text) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $f$
  SELECT CASE WHEN a COLLATE "default" ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)\s*$' THEN btrim(a)::numeric END
$f$;
CREATE OR REPLACE FUNCTION tsql_texteqint(a text, b integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT coalesce(tsql_textnum(a) = b, false)';
CREATE OR REPLACE FUNCTION tsql_textneint(a text, b integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT coalesce(tsql_textnum(a) <> b, true)';
CREATE OR REPLACE FUNCTION tsql_inteqtext(a integer, b text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT coalesce(tsql_textnum(b) = a, false)';
CREATE OR REPLACE FUNCTION tsql_intnetext(a integer, b text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT coalesce(tsql_textnum(b) <> a, true)';

DO $$
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'text'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_texteqint);
    CREATE OPERATOR <> (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_textneint);
    CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_inteqtext);
    CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_intnetext);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_textcat);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_booleq);
    CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_boolne);
    CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_inteqbool);
    CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_intnebool);
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'timestamp'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = tsql_tsaddint);
    CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = tsql_tssubint);
  END IF;
END $$;

-- bit values: 0/1 go into boolean columns and back
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext = 'e';
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'boolean'::regtype AND casttarget = 'integer'::regtype AND castcontext = 'e';

-- GETDATE() rounded as SQL Server's datetime (1/300 s) and then to milliseconds, as the client sees it
CREATE OR REPLACE FUNCTION tsql_getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS $f$
  SELECT date_trunc('second', t) + make_interval(secs => round(round((extract(microseconds FROM t)::numeric % 1000000) * 0.0003) / 0.3) / 1000.0)
  FROM (SELECT clock_timestamp()::timestamp AS t) s
$f$;

CREATE OR REPLACE FUNCTION tsql_len(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim(s))';

CREATE OR REPLACE FUNCTION tsql_charindex(n text, h text, st integer DEFAULT 1) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE WHEN n IS NULL OR h IS NULL THEN NULL
              WHEN n = '' THEN 0
              WHEN coalesce(st, 1) <= 1 THEN strpos(lower(h) COLLATE "default", lower(n) COLLATE "default")
              ELSE (SELECT CASE WHEN p = 0 THEN 0 ELSE p + st - 1 END FROM (SELECT strpos(lower(substr(h, st)) COLLATE "default", lower(n) COLLATE "default") AS p) x) END
$f$;

CREATE OR REPLACE FUNCTION tsql_patindex(pat text, s text) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $f$
DECLARE p text COLLATE "default" := pat; re text COLLATE "default" := ''; i int := 1; c text COLLATE "default"; lead boolean := false; trail boolean := false; n int; k int;
BEGIN
  IF p IS NULL OR s IS NULL THEN RETURN NULL; END IF;
  IF left(p, 1) = '%' THEN lead := true; p := substr(p, 2); END IF;
  IF right(p, 1) = '%' AND p <> '' THEN trail := true; p := left(p, length(p) - 1); END IF;
  n := length(p);
  WHILE i <= n LOOP
    c := substr(p, i, 1);
    k := strpos(substr(p, i) COLLATE "default", ']');
    IF c = '%' THEN re := re || '.*';
    ELSIF c = '_' THEN re := re || '.';
    ELSIF c = '[' AND k > 0 THEN
      re := re || substr(p, i, k);
      i := i + k - 1;
    ELSIF strpos('\.^$|?*+(){}[]', c COLLATE "default") > 0 THEN re := re || '\' || c;
    ELSE re := re || c;
    END IF;
    i := i + 1;
  END LOOP;
  IF NOT lead THEN re := '^' || re; END IF;
  IF NOT trail THEN re := re || '$'; END IF;
  RETURN regexp_instr(s COLLATE "default", re, 1, 1, 0, 'i');
END $f$;

CREATE OR REPLACE FUNCTION tsql_stuff(s text, st integer, len integer, ins text) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE WHEN s IS NULL OR st IS NULL OR len IS NULL OR st < 1 OR st > length(s) OR len < 0 THEN NULL
              ELSE overlay(s PLACING coalesce(ins, '') FROM st FOR len) END
$f$;

CREATE OR REPLACE FUNCTION tsql_strfn(x float8, len integer, decs integer) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
  SELECT lpad(round(x::numeric, decs)::text, len)
$f$;

CREATE OR REPLACE FUNCTION tsql_isnumeric(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE WHEN s COLLATE "default" ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END
$f$;

CREATE OR REPLACE FUNCTION tsql_isdate(s text) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $f$
BEGIN
  PERFORM s::timestamp;
  RETURN CASE WHEN s IS NULL THEN 0 ELSE 1 END;
EXCEPTION WHEN others THEN RETURN 0;
END $f$;

CREATE OR REPLACE FUNCTION tsql_dateadd(p text, n integer, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE p
    WHEN 'year' THEN d + make_interval(years => n)
    WHEN 'quarter' THEN d + make_interval(months => 3 * n)
    WHEN 'month' THEN d + make_interval(months => n)
    WHEN 'week' THEN d + make_interval(weeks => n)
    WHEN 'hour' THEN d + make_interval(hours => n)
    WHEN 'minute' THEN d + make_interval(mins => n)
    WHEN 'second' THEN d + make_interval(secs => n)
    WHEN 'millisecond' THEN d + make_interval(secs => n / 1000.0)
    ELSE d + make_interval(days => n) END
$f$;

CREATE OR REPLACE FUNCTION tsql_datediff(p text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
  SELECT (CASE p
    WHEN 'year' THEN extract(year FROM b) - extract(year FROM a)
    WHEN 'quarter' THEN (extract(year FROM b) - extract(year FROM a)) * 4 + extract(quarter FROM b) - extract(quarter FROM a)
    WHEN 'month' THEN (extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a)
    WHEN 'week' THEN ((b::date - extract(dow FROM b)::int) - (a::date - extract(dow FROM a)::int)) / 7
    WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', b)) - extract(epoch FROM date_trunc('hour', a))) / 3600
    WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', b)) - extract(epoch FROM date_trunc('minute', a))) / 60
    WHEN 'second' THEN extract(epoch FROM date_trunc('second', b)) - extract(epoch FROM date_trunc('second', a))
    WHEN 'millisecond' THEN round((extract(epoch FROM b) - extract(epoch FROM a)) * 1000)
    ELSE b::date - a::date END)::int
$f$;

CREATE OR REPLACE FUNCTION tsql_datepart(p text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
  SELECT (CASE p
    WHEN 'year' THEN extract(year FROM d)
    WHEN 'quarter' THEN extract(quarter FROM d)
    WHEN 'month' THEN extract(month FROM d)
    WHEN 'dayofyear' THEN extract(doy FROM d)
    WHEN 'week' THEN (extract(doy FROM d)::int - 1 + extract(dow FROM date_trunc('year', d))::int) / 7 + 1
    WHEN 'weekday' THEN extract(dow FROM d) + 1
    WHEN 'hour' THEN extract(hour FROM d)
    WHEN 'minute' THEN extract(minute FROM d)
    WHEN 'second' THEN floor(extract(second FROM d))
    WHEN 'millisecond' THEN floor(extract(milliseconds FROM d))::int % 1000
    ELSE extract(day FROM d) END)::int
$f$;

CREATE OR REPLACE FUNCTION tsql_datename(p text, d timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE p WHEN 'month' THEN to_char(d, 'FMMonth') WHEN 'weekday' THEN to_char(d, 'FMDay') ELSE tsql_datepart(p, d)::text END
$f$;

-- CONVERT(<string type>, x, style)
CREATE OR REPLACE FUNCTION tsql_str(x text, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x';
CREATE OR REPLACE FUNCTION tsql_str(x integer, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x bigint, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x smallint, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x numeric, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x double precision, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x real, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';
CREATE OR REPLACE FUNCTION tsql_str(x boolean, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN x THEN ''1'' WHEN NOT x THEN ''0'' END';
CREATE OR REPLACE FUNCTION tsql_str(x uuid, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT upper(x::text)';
CREATE OR REPLACE FUNCTION tsql_str(x bytea, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT convert_from(x, ''UTF8'')';
CREATE OR REPLACE FUNCTION tsql_str(x timestamp, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE style
    WHEN 1 THEN to_char(x, 'MM/DD/YY') WHEN 101 THEN to_char(x, 'MM/DD/YYYY')
    WHEN 2 THEN to_char(x, 'YY.MM.DD') WHEN 102 THEN to_char(x, 'YYYY.MM.DD')
    WHEN 3 THEN to_char(x, 'DD/MM/YY') WHEN 103 THEN to_char(x, 'DD/MM/YYYY')
    WHEN 4 THEN to_char(x, 'DD.MM.YY') WHEN 104 THEN to_char(x, 'DD.MM.YYYY')
    WHEN 5 THEN to_char(x, 'DD-MM-YY') WHEN 105 THEN to_char(x, 'DD-MM-YYYY')
    WHEN 10 THEN to_char(x, 'MM-DD-YY') WHEN 110 THEN to_char(x, 'MM-DD-YYYY')
    WHEN 11 THEN to_char(x, 'YY/MM/DD') WHEN 111 THEN to_char(x, 'YYYY/MM/DD')
    WHEN 12 THEN to_char(x, 'YYMMDD') WHEN 112 THEN to_char(x, 'YYYYMMDD')
    WHEN 8 THEN to_char(x, 'HH24:MI:SS') WHEN 108 THEN to_char(x, 'HH24:MI:SS') WHEN 24 THEN to_char(x, 'HH24:MI:SS')
    WHEN 14 THEN to_char(x, 'HH24:MI:SS:MS') WHEN 114 THEN to_char(x, 'HH24:MI:SS:MS')
    WHEN 20 THEN to_char(x, 'YYYY-MM-DD HH24:MI:SS') WHEN 120 THEN to_char(x, 'YYYY-MM-DD HH24:MI:SS')
    WHEN 21 THEN to_char(x, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 121 THEN to_char(x, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 25 THEN to_char(x, 'YYYY-MM-DD HH24:MI:SS.MS')
    WHEN 23 THEN to_char(x, 'YYYY-MM-DD')
    WHEN 126 THEN to_char(x, 'YYYY-MM-DD"T"HH24:MI:SS.MS') WHEN 127 THEN to_char(x, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
    ELSE to_char(x, 'Mon ') || lpad(to_char(x, 'FMDD'), 2) || to_char(x, ' YYYY ') || lpad(to_char(x, 'FMHH12'), 2) || to_char(x, ':MIAM') END
$f$;
CREATE OR REPLACE FUNCTION tsql_str(x date, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN style = 0 THEN to_char(x, ''YYYY-MM-DD'') ELSE tsql_str(x::timestamp, style) END';

-- CONVERT(int, x): truncates as SQL Server does
CREATE OR REPLACE FUNCTION tsql_int(x text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN btrim(x) = '''' THEN 0 ELSE trunc(btrim(x)::numeric)::integer END';
CREATE OR REPLACE FUNCTION tsql_int(x integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT x';
CREATE OR REPLACE FUNCTION tsql_int(x bigint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT x::integer';
CREATE OR REPLACE FUNCTION tsql_int(x smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT x::integer';
CREATE OR REPLACE FUNCTION tsql_int(x numeric) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT trunc(x)::integer';
CREATE OR REPLACE FUNCTION tsql_int(x double precision) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT trunc(x)::integer';
CREATE OR REPLACE FUNCTION tsql_int(x boolean) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT x::integer';

CREATE OR REPLACE FUNCTION tsql_bit(x text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN x IS NULL THEN NULL WHEN lower(btrim(x)) IN (''true'', ''1'') THEN true WHEN lower(btrim(x)) IN (''false'', ''0'', '''') THEN false ELSE btrim(x)::numeric <> 0 END';
CREATE OR REPLACE FUNCTION tsql_bit(x integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT x <> 0';
CREATE OR REPLACE FUNCTION tsql_bit(x bigint) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT x <> 0';
CREATE OR REPLACE FUNCTION tsql_bit(x numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT x <> 0';
CREATE OR REPLACE FUNCTION tsql_bit(x boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT x';

CREATE OR REPLACE FUNCTION tsql_datetime(x text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN btrim(x) = '''' THEN ''1900-01-01''::timestamp ELSE btrim(x)::timestamp END';
CREATE OR REPLACE FUNCTION tsql_datetime(x timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT x';
CREATE OR REPLACE FUNCTION tsql_datetime(x date) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT x::timestamp';
CREATE OR REPLACE FUNCTION tsql_datetime(x integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT ''1900-01-01''::timestamp + make_interval(days => x)';

-- datecol = CONVERT(char(10), GETDATE(), 120): SQL Server converts the string to datetime
-- (date, varchar and char reach these through PostgreSQL's implicit casts to timestamp and text)
DO $$
DECLARE op text; n text;
BEGIN
  FOREACH op IN ARRAY ARRAY['=', '<>', '<', '<=', '>', '>='] LOOP
    n := CASE op WHEN '=' THEN 'eq' WHEN '<>' THEN 'ne' WHEN '<' THEN 'lt' WHEN '<=' THEN 'le' WHEN '>' THEN 'gt' ELSE 'ge' END;
    EXECUTE format('CREATE OR REPLACE FUNCTION tsql_ts%stext(a timestamp, b text) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', n, 'SELECT a ' || op || ' tsql_datetime(b)');
    EXECUTE format('CREATE OR REPLACE FUNCTION tsql_text%sts(a text, b timestamp) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', n, 'SELECT tsql_datetime(a) ' || op || ' b');
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = op AND oprleft = 'timestamp'::regtype AND oprright = 'text'::regtype) THEN
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = tsql_ts%stext)', op, n);
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = text, RIGHTARG = timestamp, FUNCTION = tsql_text%sts)', op, n);
    END IF;
  END LOOP;
END $$;

CREATE OR REPLACE FUNCTION tsql_isnull(a boolean, b integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b <> 0)';
CREATE OR REPLACE FUNCTION tsql_isnull(a integer, b integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a bigint, b integer) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a smallint, b integer) RETURNS smallint LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b::smallint)';
CREATE OR REPLACE FUNCTION tsql_isnull(a numeric, b integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a double precision, b integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a real, b integer) RETURNS real LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a text, b integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b::text)';
CREATE OR REPLACE FUNCTION tsql_isnull(a timestamp, b integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, ''1900-01-01''::timestamp + make_interval(days => b))';
CREATE OR REPLACE FUNCTION tsql_isnull(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b)';
CREATE OR REPLACE FUNCTION tsql_isnull(a boolean, b text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_bit(b))';
CREATE OR REPLACE FUNCTION tsql_isnull(a integer, b text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_int(b))';
CREATE OR REPLACE FUNCTION tsql_isnull(a bigint, b text) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_int(b))';
CREATE OR REPLACE FUNCTION tsql_isnull(a smallint, b text) RETURNS smallint LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_int(b)::smallint)';
CREATE OR REPLACE FUNCTION tsql_isnull(a numeric, b text) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, (CASE WHEN btrim(b) = '''' THEN ''0'' ELSE b END)::numeric)';
CREATE OR REPLACE FUNCTION tsql_isnull(a double precision, b text) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, (CASE WHEN btrim(b) = '''' THEN ''0'' ELSE b END)::float8)';
CREATE OR REPLACE FUNCTION tsql_isnull(a timestamp, b text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_datetime(b))';
CREATE OR REPLACE FUNCTION tsql_isnull(a date, b text) RETURNS date LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, tsql_datetime(b)::date)';
CREATE OR REPLACE FUNCTION tsql_isnull(a uuid, b text) RETURNS uuid LANGUAGE sql IMMUTABLE AS 'SELECT coalesce(a, b::uuid)';

CREATE OR REPLACE FUNCTION tsql_avgof(a numeric, t integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT trunc(a)::integer';
CREATE OR REPLACE FUNCTION tsql_avgof(a numeric, t smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT trunc(a)::integer';
CREATE OR REPLACE FUNCTION tsql_avgof(a numeric, t bigint) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'SELECT trunc(a)::bigint';
CREATE OR REPLACE FUNCTION tsql_avgof(a numeric, t numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT round(a, greatest(scale(t), 6))';
CREATE OR REPLACE FUNCTION tsql_avgof(a double precision, t double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT a';
CREATE OR REPLACE FUNCTION tsql_avgof(a double precision, t real) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT a';

CREATE OR REPLACE FUNCTION tsql_trynum(x text, whole boolean) RETURNS numeric LANGUAGE sql IMMUTABLE AS $f$
  SELECT CASE WHEN whole AND x COLLATE "default" ~ '^\s*[-+]?\d{1,18}\s*$' THEN btrim(x)::numeric
              WHEN NOT whole AND x COLLATE "default" ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN btrim(x)::numeric END
$f$;
CREATE OR REPLACE FUNCTION tsql_trydate(x text) RETURNS timestamp LANGUAGE plpgsql IMMUTABLE AS $f$
BEGIN
  RETURN tsql_datetime(x);
EXCEPTION WHEN others THEN RETURN NULL;
END $f$;

CREATE OR REPLACE FUNCTION tsql_format(x timestamp, f text) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
  SELECT to_char(x, replace(replace(replace(replace(replace(replace(f, 'yyyy', 'YYYY'), 'MM', 'MM'), 'dd', 'DD'), 'HH', 'HH24'), 'mm', 'MI'), 'ss', 'SS'))
$f$;
CREATE OR REPLACE FUNCTION tsql_format(x numeric, f text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT x::text';

CREATE OR REPLACE FUNCTION tsql_object_id(n text) RETURNS integer LANGUAGE plpgsql STABLE AS $f$
DECLARE r regclass;
BEGIN
  n := replace(replace(n, '[', ''), ']', '');
  IF position('..' IN n) > 0 THEN n := substr(n, position('..' IN n) + 2); END IF;
  IF lower(n) LIKE 'dbo.%' THEN n := substr(n, 5); END IF;
  r := to_regclass(quote_ident(lower(n)));
  IF r IS NOT NULL THEN RETURN r::oid::integer; END IF;
  IF EXISTS (SELECT 1 FROM tsql_modules WHERE name = lower(n)) THEN RETURN abs(hashtext(lower(n))); END IF;
  RETURN NULL;
END $f$;
""";
}
