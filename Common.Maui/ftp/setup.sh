#!/usr/bin/env bash
# Makes this machine the FTP server that Common.Maui's FileHelper talks to (example and tests): installs
# Debian's vsftpd if missing, makes the local user haushalt (password Ftp-Geheim-123, FTP root its home
# folder), installs vsftpd.conf as /etc/vsftpd.conf and starts vsftpd on port 21.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
sudo=""
[ "$(id -u)" -eq 0 ] || sudo="sudo"

if [ ! -x /usr/sbin/vsftpd ]; then
  export DEBIAN_FRONTEND=noninteractive
  $sudo apt-get install -y -q vsftpd >/dev/null 2>&1 \
    || { $sudo apt-get update -q >/dev/null && $sudo apt-get install -y -q vsftpd >/dev/null; }
fi

id -u haushalt >/dev/null 2>&1 || $sudo useradd -m -s /bin/sh haushalt
echo "haushalt:Ftp-Geheim-123" | $sudo chpasswd

listening() { (echo > /dev/tcp/127.0.0.1/21) 2>/dev/null; }

changed=false
if ! cmp -s "$here/vsftpd.conf" /etc/vsftpd.conf; then
  $sudo cp "$here/vsftpd.conf" /etc/vsftpd.conf
  changed=true
fi

if $changed || ! listening; then
  $sudo mkdir -p /var/run/vsftpd/empty
  $sudo service vsftpd restart >/dev/null 2>&1 || ($sudo /usr/sbin/vsftpd /etc/vsftpd.conf >/dev/null 2>&1 &)
  for _ in $(seq 1 30); do
    listening && break
    sleep 1
  done
fi

listening || { echo "vsftpd did not start" >&2; exit 1; }
echo "vsftpd ready: ftp://127.0.0.1 (port 21), user haushalt"
