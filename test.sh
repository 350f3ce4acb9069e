#!/usr/bin/env bash
# Builds everything and runs the tests: mail goes to Debian's aiosmtpd on 127.0.0.1:2525,
# which writes each message into $MAILDIR/new; the window test runs under xvfb-run.
set -eu
cd "$(dirname "$0")"
export MAILDIR=$(mktemp -d)/mail
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$MAILDIR" &
smtp=$!
trap 'kill $smtp' EXIT
dotnet build example/Example.csproj
xvfb-run -a dotnet test tests/Tests.csproj
