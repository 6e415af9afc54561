#!/usr/bin/env bash
# bash run.sh start: builds, starts MariaDB with the schema, RabbitMQ, the stand-in services, fastcgi-mono-server4
#   and nginx, and serves http://127.0.0.1:8080/PaymentGateway/frmFundWithdrawalCancellation.aspx until Ctrl-C.
# bash run.sh test: the same, then runs the tests and stops what it started.
set -eu
cd "$(dirname "$0")"
ROOT=$PWD
SITE=$ROOT/src/UserControl/PaymentGateway
RUN=/tmp/pgsite
PIDS=""
SERVICES=""
stop()
{
    kill $PIDS 2>/dev/null || true
    for strService in $SERVICES; do service $strService stop; done
}
trap stop EXIT
mkdir -p $RUN
rm -f $RUN/services.txt $SITE/App_Data/*.log
# both builds come first: a change in the site's bin/ restarts the running application
dotnet build $SITE/PaymentGateway.csproj
[ "${1:-start}" != test ] || dotnet build tests/Tests.csproj

if ! mysqladmin ping >/dev/null 2>&1; then service mariadb start; SERVICES="$SERVICES mariadb"; fi
mysql -e "DROP DATABASE IF EXISTS pgdb; DROP DATABASE IF EXISTS omdb; CREATE DATABASE pgdb; CREATE DATABASE omdb;
    CREATE USER IF NOT EXISTS 'pguser'@'127.0.0.1' IDENTIFIED BY 'pguser';
    GRANT ALL ON pgdb.* TO 'pguser'@'127.0.0.1'; GRANT ALL ON omdb.* TO 'pguser'@'127.0.0.1';"
mysql pgdb < $SITE/App_Data/Schema.sql
mysql omdb < $SITE/App_Data/Schema.sql
if ! rabbitmqctl status >/dev/null 2>&1; then service rabbitmq-server start; SERVICES="$SERVICES rabbitmq-server"; fi

mcs -out:$RUN/ServiceListener.exe stubs/ServiceListener.cs
mono $RUN/ServiceListener.exe http://127.0.0.1:8090/ $RUN/services.txt & PIDS="$PIDS $!"
fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 & PIDS="$PIDS $!"
nginx -p $ROOT/ -c $ROOT/nginx.conf & PIDS="$PIDS $!"
until curl -sf -o /dev/null "http://127.0.0.1:8080/PaymentGateway/frmFundWithdrawalCancellation.aspx"; do sleep 2; done
echo "serving http://127.0.0.1:8080/PaymentGateway/frmFundWithdrawalCancellation.aspx?UserId=C1&GroupId=G1"

if [ "${1:-start}" = test ]; then
    mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
else
    wait
fi
