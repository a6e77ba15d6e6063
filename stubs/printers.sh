#!/usr/bin/env bash
# Stand-in for the printers: starts cupsd when it isn't running and adds sample queues.
#   Office  socket://127.0.0.1:9100, ready, the default
#   Draft   socket://127.0.0.1:9101, ready
#   Label   usb://Sample/Label, stopped
#   Fax     ipp://127.0.0.1:631/printers/Fax-Remote, a port the sample settings don't list
set -eu
if ! lpstat -r >/dev/null 2>&1 || lpstat -r 2>&1 | grep -q "not running"; then
  /usr/sbin/cupsd || true
  for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
lpadmin -p Office -E -v socket://127.0.0.1:9100 -D "Office printer" -L "Second floor"
lpadmin -p Draft -E -v socket://127.0.0.1:9101 -D "Draft printer" -L "Second floor"
lpadmin -p Label -E -v usb://Sample/Label -D "Label printer" -L "Warehouse"
cupsdisable Label
lpadmin -p Fax -E -v ipp://127.0.0.1:631/printers/Fax-Remote -D "Fax" -L "Front desk"
lpadmin -d Office
lpstat -p -d
