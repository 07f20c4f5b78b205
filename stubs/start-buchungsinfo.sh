#!/bin/sh
# Startet die Beleglinkprüfung (Buchungsinfo) mit den Stand-ins aus stubs/ und ihren Beispieldaten
# (stubs/data): Beleg-Webservice auf Port 18080, Chipkarte aus smartcard.cer, PDF-Drucker (CUPS).
# Aufruf: stubs/start-buchungsinfo.sh [Startparameter]   (Vorgabe: 29098,10001,20230101,DATEN1)
set -e
cd "$(dirname "$0")/.."
dotnet build -nologo -v q Buchungsinfo/Buchungsinfo.csproj
dotnet build -nologo -v q stubs/BelegService/BelegService.csproj
if command -v cupsd >/dev/null; then
  pgrep -x cupsd >/dev/null || cupsd
  lpstat -p PDF >/dev/null 2>&1 || { lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E && lpadmin -d PDF; }
fi
mono stubs/BelegService/bin/Debug/net48/BelegService.exe stubs/data/belege.xml &
DIENST=$!
trap 'kill $DIENST' EXIT
export DVCCSA_ZERTIFIKAT="$PWD/stubs/data/smartcard.cer" MONO_HELP_VIEWER=xchm LANG=de_DE.UTF-8
cd Buchungsinfo/bin/Debug/net48
mono Buchungsinfo.exe "${1:-29098,10001,20230101,DATEN1}"
