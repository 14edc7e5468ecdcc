/*
 * Runs a hidden tray form that captures either the union of all monitors or the foreground window,
 * then saves, emails or opens the image. Captures start from a global Print Screen hook, whose
 * work runs on a BackgroundWorker, or from tray double-clicks and menu items, which call
 * PrintScreen directly on the UI thread. Both paths share numeric codes: area 0 means desktop and
 * any other value means the foreground window; action 0 asks through ChoiceForm, 1 saves, 2
 * emails, 3 opens. Emailing and opening first write a PNG into the folder read from the registry.
 * The image is disposed after its action unless it was copied to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Threading;
using System.Net.Mail;
using System.Globalization;
using System.Text;
using Microsoft.Win32;
using Gma.UserActivityMonitor;
using System.Security.Cryptography;

namespace Sydavex.Snaptop {
/// <summary>
///  Interactive screenshot utility for Microsoft Windows OS.
/// </summary>
public class SnaptopForm : Form{
  /// <summary>
  /// Subkey under HKEY_CURRENT_USER that GetTempDir opens read-only to find the folder used for
  /// temporary PNG files.
  /// </summary>
  private const string KEY_TEMP =
                "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer" +
                    "\\User Shell Folders";
  /// <summary>
  /// Name of the value read from that subkey; its string is used as the directory for temporary
  /// files.
  /// </summary>
  private const string NAME_TEMP = "Cache";
  /// <summary>
  /// Re-entry guard for SaveImage: while a save dialog is open, further save requests only bring
  /// the form forward instead of opening a second dialog.
  /// </summary>
  private bool _saveDialogShown;
  /// <summary>
  /// Hands the capture from backgroundWorker1_DoWork, which sets it, to
  /// backgroundWorker1_RunWorkerCompleted, which uses and disposes it; the IsBusy check in the key
  /// handler keeps one run at a time.
  /// </summary>
  private Image _capture;
  
  public SnaptopForm() {
    // implement your own culture, if so specified in settings
    string strCulture = global::Sydavex.Snaptop.Properties.Settings
      .Default
      .Culture;
    // Only a five-character name with a hyphen at index 2, such as "de-DE", is applied; an empty
    // or short value like "de" keeps the system culture.
    if((strCulture.Length == 5) && (strCulture[2] == '-')) {
      CultureInfo c = new CultureInfo(strCulture);
      Thread.CurrentThread.CurrentCulture = c;
      Thread.CurrentThread.CurrentUICulture = c;
    }

    // Runs after the culture is set, so the resources it applies load in the chosen UI culture.
    InitializeComponent();
  }

  private void SnaptopForm_Shown(object sender, EventArgs e) {
    // The form never stays visible; it exists to host the tray icon, the key hook and the owner
    // for dialogs.
    Hide();

    if (global::Sydavex.Snaptop.Properties.Settings.Default.FirstRun) {
      // reset the first run flag
      global::Sydavex.Snaptop.Properties.Settings.Default.FirstRun = false;
      // The flag is cleared and saved before the startup entry and welcome tip, so the welcome is
      // shown only once even if a later step fails.
      global::Sydavex.Snaptop.Properties.Settings.Default.Save();

      // enable startup application
      StartupApp.SetStartupApp();

      // balloon tip with welcome message
      notifyIcon1.ShowBalloonTip(
        60, 
        "Snaptop",
        global::Sydavex.Snaptop.Properties.Resources.FirstRun, 
        ToolTipIcon.Info);
    }// end if(first run)
  }// end method

  //
  // Notify icon events
  //
  private void notifyIcon1_DoubleClick(object sender, EventArgs e) {
    // Uses the same area and action settings as a plain Print Screen, so action 0 here also shows
    // the choice dialog.
    PrintScreen(
      global::Sydavex.Snaptop.Properties.Settings.Default.PrntScreenArea, 
      global::Sydavex.Snaptop.Properties.Settings.Default.PrntScreenAction);
  }

  //
  // Context menu strip for notify icon events
  //

  private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
    // Each tray menu item fixes the action (1 save, 2 email, 3 open) but still takes the area from
    // the plain Print Screen setting.
    PrintScreen(
      global::Sydavex.Snaptop.Properties.Settings.Default.PrntScreenArea, 1); 
  }

  private void mailToolStripMenuItem_Click(object sender, EventArgs e) {
    PrintScreen(
      global::Sydavex.Snaptop.Properties.Settings.Default.PrntScreenArea, 2);
  }
  
  private void openToolStripMenuItem_Click(object sender, EventArgs e) {
    PrintScreen(
      global::Sydavex.Snaptop.Properties.Settings.Default.PrntScreenArea, 3);
  }//end method

  /// <summary>
  /// Modal; the settings form is not disposed here.
  /// </summary>
  private void settingsToolStripMenuItem_Click(object sender, EventArgs e) {
    SettingsForm formSettings = new SettingsForm();
    formSettings.ShowDialog();
  }

  private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
    AboutBox dlgAbout = new AboutBox();
    dlgAbout.ShowDialog();
  }

  private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
    // Closing this hidden main form is how the tray Exit item ends the program.
    Close();
  }

  //
  // Key capture monitor
  //

  /// <summary>
  /// global key down event
  /// </summary>
  private void globalEventProvider1_KeyDown(object sender, KeyEventArgs e) {
    // capture print screen key
    if((e.KeyCode == Keys.Snapshot) && !backgroundWorker1.IsBusy) {
      // The whole KeyEventArgs is passed so DoWork can read the modifier keys; presses while the
      // worker is busy are ignored and not marked handled.
      backgroundWorker1.RunWorkerAsync(e);
      // Reports the Print Screen press as consumed to the hook provider.
      e.Handled = true;
    }
  }// end method

  /// <summary>
  /// Gets the default <code>Files</code> directory of the temporary
  ///  internet files using the registry <para/>
  /// KEY:   <code>User Shell Folders</code><br/>
  /// NAME:  <code>Cache</code><para/>
  /// Example path for Windows XP:  C:\Documents and Settings\%UserName%
  ///  \Local Settings\Temporary Internet Files\Content.IE5
  /// </summary>
  private String GetTempDir() {
    string strTempDir;
    try {
      // A null key is turned into UnauthorizedAccessException with a localized message; callers
      // catch it and show the message in a box.
      RegistryKey key =
        Registry.CurrentUser.OpenSubKey(KEY_TEMP);
      if(key == null) {
        // access to registry key was denied
        throw new UnauthorizedAccessException(
          global::Sydavex.Snaptop.Properties.Resources.RegReadError);
      }//end if
      // The value is used as a string path; Close follows once it has been read.
      strTempDir = (String)key.GetValue(NAME_TEMP, 0);
      key.Close();
    } catch {
      // Exceptions pass unchanged to the callers.
      throw;
    }// end try/catch
    return strTempDir;
  }// end method

  /// <summary>
  ///  Prepares screenshot bitmap for further processing.
  /// </summary>
  /// <param name="area">region of capture</param>
  /// <param name="action">action to perform upon capture</param>
  private void PrintScreen(int area, int action) {
    // Synchronous path on the UI thread, unlike the key hook, which captures on the worker.
    Image capture;

    if(area == 0) {
      // desktop
      capture = GetDesktopWindowCaptureAsBitmap(false);
    } else {
      // current window
      capture = GetDesktopWindowCaptureAsBitmap(true);
    }// end if

    /*
     * copy to clipboard
     */
    try {
      if(global::Sydavex.Snaptop.Properties.Settings.Default.CopyToClipboard) {
        // Clipboard failures are swallowed so a busy clipboard does not stop the chosen action.
        Clipboard.SetImage(capture);
      }// end if
    } catch { }

    /*
     *  Perform action upon capture.
     */
    ChoiceForm formChoice;
    DialogResult choiceDialogResult;
    // Action values outside 0 to 3 do nothing beyond the disposal step below.
    switch(action) {
      case 0:
        formChoice = new ChoiceForm();
        // ChoiceForm results map as Yes to email, No to save and Ignore to open; any other result,
        // such as Cancel, skips every action.
        choiceDialogResult = formChoice.ShowDialog(true);
        formChoice.Dispose();
        if(choiceDialogResult == DialogResult.Yes) {
          EmailImage(capture);
        } else if(choiceDialogResult == DialogResult.No) {
          SaveImage(capture);
        } else if(choiceDialogResult == DialogResult.Ignore) {
          OpenImage(capture);
        }// end if
        break;
      case 1:
        SaveImage(capture);
        break;      
      case 2:
        EmailImage(capture);
        break;
      case 3:
        OpenImage(capture);
        break;
    }// end switch(action)
    // When the clipboard was given the image it is left undisposed, since the clipboard call may
    // keep using it.
    if(!global::Sydavex.Snaptop.Properties.Settings.Default.CopyToClipboard) {
      // the clipboard may keep the capture itself
      capture.Dispose();
    }// end if
  }// end method

  private void EmailImage(Image capture) {
    // The recipient is checked only when EnterMessage is off, because MessageForm lets the user
    // type a recipient later.
    if(!global::Sydavex.Snaptop.Properties.Settings.Default.EnterMessage) {
      // test for valid recipient
      if((global::Sydavex.Snaptop.Properties.Settings.Default.ToEmailAddress.
      Length == 0) ||
      (!global::Sydavex.Snaptop.Properties.Settings.Default.ToEmailAddress.
      Contains("@"))) {
        // The only test is a non-empty address containing "@", so "a@" passes. Each failed check
        // offers the settings window and then abandons this send; the user must capture again.
        DialogResult res = MessageBox.Show(
          global::Sydavex.Snaptop.Properties.Resources.InvalidDestinationEmail +
          "\n" +
          global::Sydavex.Snaptop.Properties.Resources.OpenSettingsWindow,
          "Snaptop",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Hand);
        if(res == DialogResult.Yes) {
          SettingsForm formSettings = new SettingsForm(true);
          formSettings.ShowDialog();
        }// end if
        return;
      }// end if
    }// end if

    // The sender is always checked, since it is used both in the body text and as the From
    // address.
    if((global::Sydavex.Snaptop.Properties.Settings.Default.FromEmailAddress.
      Length == 0) ||
      (!global::Sydavex.Snaptop.Properties.Settings.Default.FromEmailAddress.
      Contains("@"))) {
      DialogResult res = MessageBox.Show(
        global::Sydavex.Snaptop.Properties.Resources.InvalidSenderEmail + "\n" +
        global::Sydavex.Snaptop.Properties.Resources.OpenSettingsWindow,
        "Snaptop",
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Hand);
      if(res == DialogResult.Yes) {
          SettingsForm formSettings = new SettingsForm(true);
          formSettings.ShowDialog();
      }// end if
      return;
    }// end if

    // A non-empty server name is the only requirement here; SmtpClient reports an unreachable
    // server later.
    if(global::Sydavex.Snaptop.Properties.Settings.Default.MailServer.Length == 
      0) {
        DialogResult res = MessageBox.Show(
          global::Sydavex.Snaptop.Properties.Resources.InvalidMailServer + "\n" +
          global::Sydavex.Snaptop.Properties.Resources.OpenSettingsWindow,
          "Snaptop",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Hand);
        if(res == DialogResult.Yes) {
          SettingsForm formSettings = new SettingsForm(true);
          formSettings.ShowDialog();
        }// end if
        return;
      }// end if

      try {
        // assemble filename
        string filename = String.Format(
          global::Sydavex.Snaptop.Properties.Resources.FileName, 
           DateTime.Now.ToString());
        // The timestamp from DateTime.Now.ToString() is made usable in a file name; for example
        // "12/31/2024 3:05:09 PM" becomes "12-31-24_3.05.09_PM". The year is shortened by
        // replacing every occurrence of the four-digit year.
        filename = filename.Replace(":", ".");
        filename = filename.Replace(" ", "_");
        filename = filename.Replace("/", "-");
        filename = filename.Replace(
          DateTime.Now.Year.ToString(), DateTime.Now.Year.ToString().Substring(2));
        // The temporary PNG path; GetTempDir may throw, which is caught below.
        string strPath = Path.Combine(GetTempDir(), filename + ".png");
        char[] ar;
        char c;

        // increment char in filename to prevent file access collision
        if(File.Exists(strPath)) {
          // The character at Length-5 is the last one before ".png". A letter from a to y is
          // replaced by the next letter, so "..._pm.png" becomes "..._pn.png"; otherwise,
          // including 'z', an 'a' is inserted, so "..._PM.png" becomes "..._PMa.png". The new path
          // is not checked again.
          ar = strPath.ToCharArray();
          c = 'a';
          if((ar[strPath.Length - 5] >= 'a') &&
            (ar[strPath.Length - 5] < 'z')) {
            c = ar[strPath.Length - 5];
            c++;
            strPath = strPath.Remove(strPath.Length - 5, 1);
          }
          strPath = strPath.Insert(strPath.Length - 4, c.ToString());
        }//end if

        // create temporary bitmap to file
        capture.Save(strPath, ImageFormat.Png);

        // recipient and message body
        string recipient = global::Sydavex.Snaptop.Properties.Settings
          .Default
          .ToEmailAddress;
        // The default body names the sender, using the Body resource as a format string.
        string message = String.Format(
          global::Sydavex.Snaptop.Properties.Resources.Body,
          global::Sydavex.Snaptop.Properties.Settings.Default.FromEmailAddress);
        DialogResult dlgResultMessage;
        if(global::Sydavex.Snaptop.Properties.Settings.Default.EnterMessage) {
          MessageForm formMessage = new MessageForm();
          // MessageForm may change both recipient and message through ref; Cancel deletes the
          // temporary file and sends nothing.
          dlgResultMessage = 
            formMessage.ShowDialog(ref recipient, ref message);
          formMessage.Dispose();
          if(dlgResultMessage == DialogResult.Cancel) {
            File.Delete(strPath);
            return;
          }//end if
        } else if(global::Sydavex.Snaptop.Properties.Settings
                          .Default.ShowNotification) {
          // Without a message dialog, an optional notice names the configured recipient;
          // cancelling it deletes the file and confirms the cancel.
          AnnounceForm formAnnounce = new AnnounceForm(
            global::Sydavex.Snaptop.Properties.Settings.Default.ToEmailAddress);
          DialogResult dlgResultAnnounce = formAnnounce.ShowDialog();
          formAnnounce.Dispose();
          if(dlgResultAnnounce == DialogResult.Cancel) {
            MessageBox.Show(
              global::Sydavex.Snaptop.Properties.Resources.SendCanceled,
              "Snaptop",
              MessageBoxButtons.OK,
              MessageBoxIcon.Exclamation);
            File.Delete(strPath);
            return;
          }//end if
        }// end if
        // trail with program URI
        message += Environment.NewLine + Environment.NewLine
          + global::Sydavex.Snaptop.Properties.Resources.Credits;

        // Sends asynchronously; SendCompletedCallback deletes the file afterwards, or
        // SendBitmapInEmail deletes it at once if setup throws.
        SendBitmapInEmail(message, recipient, strPath);

      } catch(Exception ex) {
        // Shows registry, file and formatting errors; on this path the temporary file is not
        // deleted.
        MessageBox.Show(
          ex.Message,
          "Snaptop",
          MessageBoxButtons.OK, 
          MessageBoxIcon.Hand);
      }// end try/catch
  }// end method

  private void SaveImage(Image capture) {
    // A second request while the dialog is open only refocuses the form.
    if(_saveDialogShown) {
      Show();
      Focus();
      BringToFront();
      Activate();
      return;
    }//end if
    // Set before the dialog and reset after it, so nested calls from other events during the modal
    // loop hit the guard above.
    _saveDialogShown = true;

    string strFilename = String.Format(
      global::Sydavex.Snaptop.Properties.Resources.FileName,
      DateTime.Now.ToString());
    strFilename = strFilename.Replace(":", ".");
    strFilename = strFilename.Replace(" ", "_");
    strFilename = strFilename.Replace("/", "-");
    strFilename = strFilename.Replace(
      DateTime.Now.Year.ToString(), DateTime.Now.Year.ToString().Substring(2));
    // Same timestamp naming as the temporary files but without an extension; the dialog's
    // DefaultExt supplies "png" when the user types none.
    saveFileDialog1.FileName = strFilename;

    // The hidden form is briefly shown in the taskbar so the dialog has a visible, focused owner;
    // it is hidden again right after.
    ShowIcon = true;
    ShowInTaskbar = true;
    Show();
    Focus();
    BringToFront();
    Activate();
    DialogResult dlgResult = saveFileDialog1.ShowDialog(this);
    Hide();
    ShowInTaskbar = false;
    ShowIcon = false;
    if(dlgResult == DialogResult.OK && saveFileDialog1.FileName != "") {
      ImageFormat format;
      // FilterIndex is 1-based and must follow the order of the filter list in the resources; any
      // other index falls back to PNG.
      switch(saveFileDialog1.FilterIndex) {
        case 1:
          format = ImageFormat.Png;
          break;
        case 2:
          format = ImageFormat.Jpeg;
          break;
        case 3:
          format = ImageFormat.Tiff;
          break;
        case 4:
          format = ImageFormat.Gif;
          break;
        case 5:
          format = ImageFormat.Bmp;
          break;
        default:
          format = ImageFormat.Png;
          break;
      }// end switch(filter)
      try {
        // Write errors are shown in a box rather than thrown, so the guard reset below always
        // runs.
        capture.Save(saveFileDialog1.FileName, format);
      } catch (Exception ex) {
        MessageBox.Show(
          ex.Message,
          "Snaptop",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);
      }
    }// end if
    _saveDialogShown = false;
  }// end method

  private void OpenImage(Image capture) {
    try {
      // Builds the name and resolves collisions exactly as EmailImage does.
      string strFilename = String.Format(
        global::Sydavex.Snaptop.Properties.Resources.FileName,
        DateTime.Now.ToString());
      strFilename = strFilename.Replace(":", ".");
      strFilename = strFilename.Replace(" ", "_");
      strFilename = strFilename.Replace("/", "-");
      strFilename = strFilename.Replace(
        DateTime.Now.Year.ToString(), DateTime.Now.Year.ToString().Substring(2));
      string strPath = Path.Combine(GetTempDir(), strFilename + ".png");
      char[] ar;
      char c;

      // increment char in filename to prevent file access collision
      if(File.Exists(strPath)) {
        ar = strPath.ToCharArray();
        c = 'a';
        if((ar[strPath.Length - 5] >= 'a') &&
          (ar[strPath.Length - 5] < 'z')) {
          c = ar[strPath.Length - 5];
          c++;
          strPath = strPath.Remove(strPath.Length - 5, 1);
        }
        strPath = strPath.Insert(strPath.Length - 4, c.ToString());
      }//end if

      // create temporary bitmap to file
      capture.Save(strPath, ImageFormat.Png);

      if(Environment.OSVersion.Platform == PlatformID.Unix) {
        // Mono opens a document only through the desktop's opener
        System.Diagnostics.Process.Start("xdg-open", "\"" + strPath + "\"");
      } else {
        // Opens the file through the shell with its default program.
        System.Diagnostics.Process.Start(strPath);
      }
    } catch (Exception ex) {
      MessageBox.Show(
        ex.Message,
        "Snaptop",
        MessageBoxButtons.OK,
        MessageBoxIcon.Hand);
    }
  }// end method

  /// <summary>
  ///  Gets unmanaged screenshot bitmap.
  /// </summary>
  private Bitmap GetDesktopWindowCaptureAsBitmap(bool currentWindow) {
      // Bounds end up in virtual-screen coordinates: the foreground window's rectangle, or the
      // union of all monitors.
      Rectangle bounds = Rectangle.Empty;
      Screen[] screens = Screen.AllScreens;

      if(currentWindow) {
        // capture just the foreground window
        Win32.Rect r = new Win32.Rect();
        IntPtr hWnd = Win32.GetForegroundWindow();
        // Failures are only traced; the capture continues with whatever rectangle r holds.
        if(hWnd == IntPtr.Zero) {
          // error
          Trace.WriteLine(new Win32Exception());
        }
        if(!Win32.GetWindowRect(hWnd, ref r)) {
          // error
          Trace.WriteLine(new Win32Exception());
        }
        bounds = new Rectangle(r.left, r.top, r.Width, r.Height);
      } else {
        // Union the capture area of all monitors
        foreach(Screen m in screens) {
          // Union starts from Rectangle.Empty; for example monitors at (-1920,0,1920,1080) and
          // (0,0,2560,1440) give bounds (-1920,0,4480,1440).
          bounds = Rectangle.Union(bounds, m.Bounds);
        }// end foreach
      }//end if

      IntPtr hDest, hSrc;
      int x, y;
      bool success;

      // Create a container image to hold all the monitors capture areas
      Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
      Graphics desktop =
        Graphics.FromImage(bitmap);

      // Improve compositing speed because we're working in 32 bits per pixel
      desktop.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;

      // Fill in the region not captured by any monitor
      desktop.FillRectangle(SystemBrushes.Desktop,
        0, 0, bounds.Width - bounds.X, bounds.Height - bounds.Y);

      // While the HDC is held, no GDI+ drawing may be done on desktop; it is released after the
      // loop.
      hDest = desktop.GetHdc();// the magic
      // Every monitor is copied even in window mode; offsets relative to the window's rectangle
      // put the window at the bitmap origin, and GDI clips whatever falls outside.
      foreach(Screen m in screens) {
        // A DC for one monitor by device name, whose origin is that monitor's top-left corner; it
        // is deleted on every pass.
        hSrc = Win32.CreateDC(
          IntPtr.Zero, m.DeviceName, IntPtr.Zero, IntPtr.Zero);
        // Continuing the example, the left monitor lands at x = 0 and the right one at x = 1920.
        x = m.Bounds.X - bounds.X;
        y = m.Bounds.Y - bounds.Y;
        success = Win32.StretchBlt(
          hDest, x, y, m.Bounds.Width, m.Bounds.Height,
          hSrc, 0, 0, m.Bounds.Width, m.Bounds.Height,
          0x00CC0020u); // SRCCOPY
        if(!success) {
          // error
          Trace.WriteLine(new Win32Exception());
        }
        Win32.DeleteDC(hSrc);
      }// end foreach
      desktop.ReleaseHdc(hDest);
      desktop.Dispose();

      return bitmap;
  }// end method

  //
  // Email client event handlers
  //
  private void SendCompletedCallback(object sender, AsyncCompletedEventArgs e) {
    // Cancelled and error states each raise their own balloon tip.
    if(e.Cancelled) {
      notifyIcon1.ShowBalloonTip(
      20, 
      "Snaptop",
      global::Sydavex.Snaptop.Properties.Resources.SendCanceled, 
      ToolTipIcon.Info);
    }
    if(e.Error != null) {
      // error
      string msg = e.Error.ToString();
      // The full exception text is shown, with the longest display time used here.
      notifyIcon1.ShowBalloonTip(
        300, 
        "Snaptop",
        msg, 
        ToolTipIcon.Error);
    } else { // no error
      notifyIcon1.ShowBalloonTip(
        20, 
        "Snaptop",
        global::Sydavex.Snaptop.Properties.Resources.ScreenshotSent, 
        ToolTipIcon.Info);
    }// end if

    // process the attachment
    try {
      // UserState is the MailMessage passed as the token to SendAsync; its first attachment's Name
      // is the temporary file name.
      MailMessage msg = (MailMessage)e.UserState;
      IEnumerator<Attachment> attachment = msg.Attachments.GetEnumerator();
      attachment.MoveNext();
      string path = GetTempDir() + "\\" + attachment.Current.Name;
      // Disposing the message releases the attachment's hold on the file, so it must come before
      // the delete.
      msg.Dispose();
      File.Delete(path);
    } catch (Exception ex) {
      MessageBox.Show(
        ex.Message,
        "Snaptop",
        MessageBoxButtons.OK,
        MessageBoxIcon.Hand);
    }
  }

  /// <summary>
  ///   Populates <code>MailMessage</code> with specified receiver,
  ///    subject and sender data and attachment.
  /// </summary>
  /// <param name="bodyText">plain text email message</param>
  /// <param name="toAddr">recipient</param>
  /// <param name="filePath">file to attach</param>
  private void SendBitmapInEmail(string bodyText, string toAddr, string filePath) {
    try {
      // declare SMTP client
      SmtpClient client = new SmtpClient(
        global::Sydavex.Snaptop.Properties.Settings.Default.MailServer);
      // Timeout in milliseconds.
      client.Timeout = 50000; // 50 seconds
      if(global::Sydavex.Snaptop.Properties.Settings.Default.UseAuthentication) {
        // The stored password is decrypted with Triple DES using the program's key and IV; the
        // user name is used as stored.
        SymmetricCryptography<TripleDESCryptoServiceProvider> crypto = 
          new SymmetricCryptography<TripleDESCryptoServiceProvider>(Program.CryptoKey, Program.CryptoIV);
        NetworkCredential creds = new NetworkCredential(
          global::Sydavex.Snaptop.Properties
            .Settings.Default.UserName,
          crypto.Decrypt(global::Sydavex.Snaptop.Properties
            .Settings.Default.Password));
        client.Credentials = creds;// SMTP authentication
      }
      if(global::Sydavex.Snaptop.Properties
                        .Settings.Default.UseSSL) {
        client.EnableSsl = true;
        // With SSL the port is set to 587; without it SmtpClient keeps its default port.
        client.Port = 587;
        client.DeliveryMethod = SmtpDeliveryMethod.Network;
      }// end if

      string addrName = global::Sydavex.Snaptop.Properties
        .Settings
        .Default
        .FromEmailAddress;
      // The sender address is also used as its display name, encoded in UTF-8.
      MailAddress fromAddr = new MailAddress(
        addrName,
        addrName,
        Encoding.UTF8);

      MailAddress toAddress = new MailAddress(toAddr);

      // declare mail message
      MailMessage msg = new MailMessage(fromAddr, toAddress);
      msg.Body = bodyText;
      msg.BodyEncoding = Encoding.UTF8;
      msg.Subject = String.Format(
        global::Sydavex.Snaptop.Properties.Resources.Subject, 
        DateTime.Now.ToString());
      msg.SubjectEncoding = Encoding.UTF8;
      // Attached from disk as a generic binary type; the attachment name comes from the file name,
      // which the callback relies on.
      Attachment attach = new Attachment(
        filePath, "application/octet-stream");
      msg.Attachments.Add(attach);
      
      // add event handler for asynchronous call
      client.SendCompleted +=
        new SendCompletedEventHandler(SendCompletedCallback);

      // Send the email.
      client.SendAsync(msg, msg);
    } catch (Exception e) {
      MessageBox.Show(
        e.Message,
        "Snaptop",
        MessageBoxButtons.OK, 
        MessageBoxIcon.Hand);
      // Setup or send errors delete the temporary file here, since the callback will not run.
      File.Delete(filePath);
    }// end try/catch
  }// end method

  ///<remarks>
  ///  Runs on a worker thread so not to hold up the global key hook
  ///</remarks>
  private void backgroundWorker1_DoWork(object sender, 
                                        DoWorkEventArgs e) {
    int area = 0, action = 0;
    KeyEventArgs evtKeyDown = (KeyEventArgs)e.Argument;
    // Modifiers must match exactly, so Ctrl+Shift+Print Screen falls through to the plain Print
    // Screen settings.
    if(evtKeyDown.Modifiers == Keys.Alt) {
      // alt-print screen shortcut
      area = global::Sydavex.Snaptop.Properties
                          .Settings.Default.AltPrntScreenArea; 
      action = global::Sydavex.Snaptop.Properties
                            .Settings.Default.AltPrntScreenAction; 
    } else if(evtKeyDown.Modifiers == Keys.Shift) {
      // shift-print screen shortcut
      area = global::Sydavex.Snaptop.Properties
                          .Settings.Default.ShiftPrntScreenArea; 
      action = global::Sydavex.Snaptop.Properties
                            .Settings.Default.ShiftPrntScreenAction; 
    }  else if(evtKeyDown.Modifiers == Keys.Control) {
      // ctrl-print screen shortcut
      area = global::Sydavex.Snaptop.Properties
                          .Settings.Default.CtrlPrntScreenArea; 
      action = global::Sydavex.Snaptop.Properties
                            .Settings.Default.CtrlPrntScreenAction; 
    } else {
      //print screen shortcut
      area = global::Sydavex.Snaptop.Properties
                          .Settings.Default.PrntScreenArea; 
      action = global::Sydavex.Snaptop.Properties
                            .Settings.Default.PrntScreenAction; 
    }// end if

    // Capturing runs on the worker, so the key hook callback returns quickly.
    if(area == 0) {
      // desktop
      _capture = GetDesktopWindowCaptureAsBitmap(false);
    } else {
      // current window
      _capture = GetDesktopWindowCaptureAsBitmap(true);
    }// end if

    /*
     * copy to clipboard
     */
    try {
      if(global::Sydavex.Snaptop.Properties.Settings.Default.CopyToClipboard) {
        // the clipboard takes calls from the form's (single-threaded) thread
        Invoke((MethodInvoker)delegate { Clipboard.SetImage(_capture); });
      }// end if
    } catch { }

    /*
     *  Blocking operations
     */
    if(action == 0) {
      // forms are shown on the form's thread
      Invoke((MethodInvoker)delegate {
        // Brings the hidden form forward so the choice dialog opens on top.
        Activate();
        ChoiceForm formChoice = new ChoiceForm();
        DialogResult choiceDialogResult = formChoice.ShowDialog(true);
        formChoice.Dispose();
        if(choiceDialogResult == DialogResult.Yes) {
          // send
          action = 2;
        } else if(choiceDialogResult == DialogResult.No) {
          // save
          action = 1;
        } else if(choiceDialogResult == DialogResult.Ignore) {
          // view
          action = 3;
        }// end if
      });
    }// end if
    // value to indicate which blocking action to take
    e.Result = action;
  }// end method

  /// <summary>
  /// Runs on the UI thread, where the save, email and open dialogs are shown.
  /// </summary>
  private void backgroundWorker1_RunWorkerCompleted(
    object sender, RunWorkerCompletedEventArgs e) {
    int action = 0;

    // register result
    if(e.Error != null) {
      // Errors from DoWork are shown and the run ends without any action.
      MessageBox.Show(e.Error.Message);
      return;
    } else if(e.Cancelled) {
      // do nothing 
      return;
    }// end if

    // get user's choice
    action = (int)e.Result;
    // Action 0 or an unknown code does nothing beyond the disposal below.
    switch(action) {
      case 1:
        SaveImage(_capture);
        break;      
      case 2:
        EmailImage(_capture);
        break;
      case 3:
        OpenImage(_capture);
        break;
    }// end switch(action)
    if(!global::Sydavex.Snaptop.Properties.Settings.Default.CopyToClipboard) {
      // the clipboard may keep the capture itself
      _capture.Dispose();
    }// end if
  }// end method

  #region Windows Form Designer generated code
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing) {
      // components holds the context menu; the notify icon is disposed separately as well.
      if (disposing && (components != null)) {
          components.Dispose();
          // Mono's NotifyIcon(IContainer) stays out of the container
          notifyIcon1.Dispose();
      }
      base.Dispose(disposing);
  }

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = 
      new System.ComponentModel.ComponentResourceManager(
        typeof(SnaptopForm));
    this.globalEventProvider1 = 
      new Gma.UserActivityMonitor.GlobalEventProvider();
    this.notifyIcon1 = 
      new System.Windows.Forms.NotifyIcon(this.components);
    this.contextMenuStrip1 = 
      new System.Windows.Forms.ContextMenuStrip(this.components);
    this.saveToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.mailToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.openToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.toolStripSeparator1 = 
      new System.Windows.Forms.ToolStripSeparator();
    this.settingsToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.aboutToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.toolStripSeparator2 = 
      new System.Windows.Forms.ToolStripSeparator();
    this.exitToolStripMenuItem = 
      new System.Windows.Forms.ToolStripMenuItem();
    this.saveFileDialog1 = 
      new System.Windows.Forms.SaveFileDialog();
    this.backgroundWorker1 = 
      new System.ComponentModel.BackgroundWorker();
    this.contextMenuStrip1.SuspendLayout();
    this.SuspendLayout();
    //
    // globalEventProvider1
    //
    this.globalEventProvider1.KeyDown += 
      new System.Windows.Forms.KeyEventHandler(
      this.globalEventProvider1_KeyDown);
    //
    // notifyIcon1
    //
    this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
    resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
    this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
    this.notifyIcon1.DoubleClick += 
      new System.EventHandler(this.notifyIcon1_DoubleClick);
    //
    // contextMenuStrip1
    //
    this.contextMenuStrip1.AccessibleDescription = null;
    this.contextMenuStrip1.AccessibleName = null;
    resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
    this.contextMenuStrip1.BackgroundImage = null;
    this.contextMenuStrip1.Font = null;
    this.contextMenuStrip1.Items.AddRange(
      new System.Windows.Forms.ToolStripItem[] {
      this.saveToolStripMenuItem,
      this.mailToolStripMenuItem,
      this.openToolStripMenuItem,
      this.toolStripSeparator1,
      this.settingsToolStripMenuItem,
      this.aboutToolStripMenuItem,
      this.toolStripSeparator2,
      this.exitToolStripMenuItem});
    this.contextMenuStrip1.Name = "contextMenuStrip1";
    this.contextMenuStrip1.ShowImageMargin = false;
    //
    // saveToolStripMenuItem
    //
    this.saveToolStripMenuItem.AccessibleDescription = null;
    this.saveToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
    this.saveToolStripMenuItem.BackgroundImage = null;
    this.saveToolStripMenuItem.DisplayStyle = 
      ToolStripItemDisplayStyle.Text;
    this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
    this.saveToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.saveToolStripMenuItem.Click += 
      new System.EventHandler(this.saveToolStripMenuItem_Click);
    //
    // mailToolStripMenuItem
    //
    this.mailToolStripMenuItem.AccessibleDescription = null;
    this.mailToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.mailToolStripMenuItem, "mailToolStripMenuItem");
    this.mailToolStripMenuItem.BackgroundImage = null;
    this.mailToolStripMenuItem.DisplayStyle = 
      ToolStripItemDisplayStyle.Text;
    this.mailToolStripMenuItem.Name = "mailToolStripMenuItem";
    this.mailToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.mailToolStripMenuItem.Click += 
      new System.EventHandler(this.mailToolStripMenuItem_Click);
    //
    // openToolStripMenuItem
    //
    this.openToolStripMenuItem.AccessibleDescription = null;
    this.openToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
    this.openToolStripMenuItem.BackgroundImage = null;
    this.openToolStripMenuItem.Name = "openToolStripMenuItem";
    this.openToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
    //
    // toolStripSeparator1
    //
    this.toolStripSeparator1.AccessibleDescription = null;
    this.toolStripSeparator1.AccessibleName = null;
    resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
    this.toolStripSeparator1.Name = "toolStripSeparator1";
    //
    // settingsToolStripMenuItem
    //
    this.settingsToolStripMenuItem.AccessibleDescription = null;
    this.settingsToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
    this.settingsToolStripMenuItem.BackgroundImage = null;
    this.settingsToolStripMenuItem.DisplayStyle = 
      System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
    this.settingsToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.settingsToolStripMenuItem.Click += 
      new System.EventHandler(this.settingsToolStripMenuItem_Click);
    //
    // aboutToolStripMenuItem
    //
    this.aboutToolStripMenuItem.AccessibleDescription = null;
    this.aboutToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
    this.aboutToolStripMenuItem.BackgroundImage = null;
    this.aboutToolStripMenuItem.DisplayStyle = 
      System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
    this.aboutToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.aboutToolStripMenuItem.Click += 
      new System.EventHandler(this.aboutToolStripMenuItem_Click);
    //
    // toolStripSeparator2
    //
    this.toolStripSeparator2.AccessibleDescription = null;
    this.toolStripSeparator2.AccessibleName = null;
    resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
    this.toolStripSeparator2.Name = "toolStripSeparator2";
    //
    // exitToolStripMenuItem
    //
    this.exitToolStripMenuItem.AccessibleDescription = null;
    this.exitToolStripMenuItem.AccessibleName = null;
    resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
    this.exitToolStripMenuItem.BackgroundImage = null;
    this.exitToolStripMenuItem.DisplayStyle = 
      System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
    this.exitToolStripMenuItem.ShortcutKeyDisplayString = null;
    this.exitToolStripMenuItem.Click += 
      new System.EventHandler(this.exitToolStripMenuItem_Click);
    //
    // saveFileDialog1
    //
    this.saveFileDialog1.DefaultExt = "png";
    resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
    //
    // backgroundWorker1
    // 
    this.backgroundWorker1.DoWork += 
      new System.ComponentModel.DoWorkEventHandler(
      this.backgroundWorker1_DoWork);
    this.backgroundWorker1.RunWorkerCompleted += 
      new System.ComponentModel.RunWorkerCompletedEventHandler(
      this.backgroundWorker1_RunWorkerCompleted);
    
    //
    // Snaptop
    //
    this.AccessibleDescription = null;
    this.AccessibleName = null;
    resources.ApplyResources(this, "$this");
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackgroundImage = null;
    this.ControlBox = false;
    this.Font = null;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "SnaptopForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
    this.Shown += new System.EventHandler(this.SnaptopForm_Shown);
    this.contextMenuStrip1.ResumeLayout(false);
    this.ResumeLayout(false);
  }
  #endregion
  private System.ComponentModel.IContainer components;
  /// <summary>
  /// Source of global KeyDown events; its handler starts backgroundWorker1.
  /// </summary>
  private Gma.UserActivityMonitor.GlobalEventProvider globalEventProvider1;
  private NotifyIcon notifyIcon1;
  private SaveFileDialog saveFileDialog1;
  private ContextMenuStrip contextMenuStrip1;
  private ToolStripMenuItem saveToolStripMenuItem;
  private ToolStripMenuItem mailToolStripMenuItem;
  private ToolStripSeparator toolStripSeparator1;
  private ToolStripMenuItem settingsToolStripMenuItem;
  private ToolStripMenuItem aboutToolStripMenuItem;
  private ToolStripSeparator toolStripSeparator2;
  private ToolStripMenuItem exitToolStripMenuItem;
  private ToolStripMenuItem openToolStripMenuItem;
  /// <summary>
  /// One worker serves all hook captures; its IsBusy flag drops key presses that arrive while a
  /// capture is in progress.
  /// </summary>
  private BackgroundWorker backgroundWorker1;
}// end class
}// end namespace
