#!/bin/sh
# Startet die Buchungssatz-Anzeige (Beleginfo) im Beispiel-Host mit den Stand-ins aus stubs/ und
# ihren Beispieldaten (stubs/data, vom Host nach bin/.../data kopiert) und einem PDF-Drucker (CUPS).
# Aufruf: stubs/start-beleginfo.sh <Berater> <Mandant> DoGuidInfo|check|getNotFoundGuids <Guids> <Daten> [<StartGuid>]
set -e
cd "$(dirname "$0")/.."
dotnet build -nologo -v q BeleginfoHost/BeleginfoHost.csproj
if command -v cupsd >/dev/null; then
  pgrep -x cupsd >/dev/null || cupsd
  lpstat -p PDF >/dev/null 2>&1 || { lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E && lpadmin -d PDF; }
fi
export MONO_HELP_VIEWER=xchm LANG=de_DE.UTF-8
cd BeleginfoHost/bin/Debug/net48
mono BeleginfoHost.exe "$@"
