#!/usr/bin/env bash
# Installs what the app's Android resource step needs (see Android.Resources.targets): Debian's aapt and the
# Android framework resources it links the app's res/ files against.
set -euo pipefail
sudo=""
[ "$(id -u)" -eq 0 ] || sudo="sudo"

if [ ! -x /usr/bin/aapt ] || [ ! -f /usr/share/android-framework-res/framework-res.apk ]; then
  export DEBIAN_FRONTEND=noninteractive
  $sudo apt-get install -y -q aapt android-framework-res >/dev/null 2>&1 \
    || { $sudo apt-get update -q >/dev/null && $sudo apt-get install -y -q aapt android-framework-res >/dev/null; }
fi
echo "aapt ready: $(aapt version)"
