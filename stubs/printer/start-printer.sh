#!/usr/bin/env bash
# Stand-in for a printer: the report layouts read their paper from the default printer, so
# this starts CUPS (when it is not running) with a PDF queue from printer-driver-cups-pdf as
# the default printer.
set -e
running() { lpstat -r 2>/dev/null | grep -q "is running"; }
if ! running; then
    cupsd
    for i in $(seq 1 30); do
        running && break
        sleep 1
    done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E 2>/dev/null
fi
lpoptions -d PDF >/dev/null
