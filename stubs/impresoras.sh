#!/usr/bin/env bash
# Stand-in for the receipt printers on Linux: starts CUPS (when it is not running) and adds two raw
# queues, "POS-80", a receipt printer that PrinterManager.GetPOSPrinters keeps, and
# "Oficina-Laser", one that it leaves out. Mono's PrinterSettings lists these queues; CUPS never
# carries a job: stubs/winspool.c writes each one to impresiones/<printer>. Run as root.
set -euo pipefail

if ! lpstat -r | grep -q "is running"; then
    cupsd
    for _ in $(seq 50); do
        lpstat -r | grep -q "is running" && break
        sleep 0.1
    done
fi

for impresora in POS-80 Oficina-Laser; do
    lpadmin -p "$impresora" -E -v file:///dev/null
done
