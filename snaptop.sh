#!/bin/sh
# Starts Snaptop from bin/ (built by `make build`) on the stand-ins of stubs/:
# under a new Xvfb, with trayer as the system tray, when no display is set.
cd "$(dirname "$0")/bin" || exit 1
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:42
  Xvfb "$DISPLAY" -screen 0 1024x768x24 -nolisten tcp &
  sleep 1
  trayer --edge top --align right --widthtype request --height 24 &
  sleep 1
fi
# The shell's Cache folder, where view and e-mail put their PNG files
CACHE="${XDG_CACHE_HOME:-$HOME/.cache}/snaptop"
mkdir -p "$CACHE"
csharp -e 'var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
  @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders");
if (k.GetValue("Cache") == null) k.SetValue("Cache", "'"$CACHE"'");'
MONO_IOMAP=all exec mono Snaptop.exe
