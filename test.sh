#!/bin/bash
# Installs what is missing (Debian packages), builds everything and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")"
PKGS="mono-complete xvfb xauth fonts-wqy-zenhei gcc libsqlite3-0 cups printer-driver-cups-pdf poppler-utils"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi
# The badge printer's stand-in: a CUPS-PDF queue as the default printer (jobs land in ~/PDF).
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
dotnet build ValroZo.sln -nologo -v q
# The runner sits beside the tests so that Application.StartupPath is the tests' folder.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.* build/tests/
cd build/tests
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe ValroZo.Tests.dll -noappdomain -parallel none "$@"
