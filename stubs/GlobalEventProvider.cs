// Stand-in for the global keyboard hook library Gma.UserActivityMonitor,
// which no package registry serves. Only what Snaptop calls is here: the
// KeyDown event. Instead of a Windows low-level keyboard hook it grabs the
// Print Screen key, alone and with Alt, Shift or Ctrl, on the X display
// (libX11), and raises KeyDown of every live component on the thread that
// created it. X allows one grab of a key, so the components share one
// connection to the display.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Gma.UserActivityMonitor {
public class GlobalEventProvider : Component {
  private const int XK_Print = 0xFF61;
  private const int KeyPress = 2;
  private const uint ShiftMask = 1, LockMask = 2, ControlMask = 4;
  private const uint Mod1Mask = 8, Mod2Mask = 16;
  private const int GrabModeAsync = 1;

  private static IntPtr _display;
  private static readonly IntPtr _event = Marshal.AllocHGlobal(24 * 8);
  private static readonly List<GlobalEventProvider> _providers =
    new List<GlobalEventProvider>();
  private readonly Timer _timer = new Timer();

  /// <summary>Print Screen went down, with its modifiers.</summary>
  public event KeyEventHandler KeyDown;

  public GlobalEventProvider() {
    if(_display == IntPtr.Zero) {
      GrabPrintScreen();
    }
    if(_display == IntPtr.Zero) {
      return;
    }
    _providers.Add(this);
    _timer.Interval = 50;
    _timer.Tick += delegate { ReadEvents(); };
    _timer.Start();
  }

  private static void GrabPrintScreen() {
    _display = XOpenDisplay(IntPtr.Zero);
    if(_display == IntPtr.Zero) {
      return;
    }
    IntPtr root = XDefaultRootWindow(_display);
    int keycode = XKeysymToKeycode(_display, (IntPtr)XK_Print);
    // grab with each modifier, whatever the state of Caps Lock and Num Lock
    foreach(uint modifier in new uint[] {0, ShiftMask, ControlMask, Mod1Mask}) {
      foreach(uint ignored in new uint[] {0, LockMask, Mod2Mask, LockMask | Mod2Mask}) {
        XGrabKey(_display, keycode, modifier | ignored, root, false,
          GrabModeAsync, GrabModeAsync);
      }
    }
    XFlush(_display);
  }

  private static void ReadEvents() {
    int p = IntPtr.Size;
    while(XPending(_display) > 0) {
      XNextEvent(_display, _event);
      if(Marshal.ReadInt32(_event) != KeyPress) {
        continue;
      }
      uint state = (uint)Marshal.ReadInt32(_event, 8 * p + 16);
      Keys keys = Keys.Snapshot;
      if((state & ShiftMask) != 0) keys |= Keys.Shift;
      if((state & ControlMask) != 0) keys |= Keys.Control;
      if((state & Mod1Mask) != 0) keys |= Keys.Alt;
      foreach(GlobalEventProvider provider in _providers.ToArray()) {
        if(provider.KeyDown != null) {
          provider.KeyDown(provider, new KeyEventArgs(keys));
        }
      }
    }
  }

  protected override void Dispose(bool disposing) {
    if(disposing) {
      _timer.Dispose();
      _providers.Remove(this);
    }
    base.Dispose(disposing);
  }

  [DllImport("libX11.so.6")]
  private static extern IntPtr XOpenDisplay(IntPtr name);
  [DllImport("libX11.so.6")]
  private static extern IntPtr XDefaultRootWindow(IntPtr display);
  [DllImport("libX11.so.6")]
  private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
  [DllImport("libX11.so.6")]
  private static extern int XGrabKey(IntPtr display, int keycode, uint modifiers,
    IntPtr window, bool ownerEvents, int pointerMode, int keyboardMode);
  [DllImport("libX11.so.6")]
  private static extern int XFlush(IntPtr display);
  [DllImport("libX11.so.6")]
  private static extern int XPending(IntPtr display);
  [DllImport("libX11.so.6")]
  private static extern int XNextEvent(IntPtr display, IntPtr xevent);
}
}
