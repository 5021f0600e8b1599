/*
 * Exercises frmMain with xUnit. Each test gets a freshly shown form with the config file deleted.
 * Tests set control text, raise protected Control events through reflection and call the private
 * keyboard hook procedure directly, checking locking, unlocking, password saving and the tray
 * menu. Dispose disposes the form, removes its hook and deletes the config file again, so no test
 * sees another's saved password.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AntiShaya.Tests
{
	public class FrmMainTests : IDisposable
	{
		/// <summary>
		/// A new form reads this file at startup. When it is absent, the form starts with the
		/// default password asserted in the first test.
		/// </summary>
		static readonly string ConfigPath = Application.StartupPath + "\\Config.axi";
		readonly frmMain form;

		public FrmMainTests()
		{
			File.Delete(ConfigPath);
			form = Start();
		}

		public void Dispose()
		{
			Release(form);
			File.Delete(ConfigPath);
		}

		static frmMain Start()
		{
			frmMain f = new frmMain();
			f.Show();
			return f;
		}

		static string LoadedPassword()
		{
			// Starting a second form makes it read the config file again; its loaded password text
			// is the result.
			using (frmMain next = Start())
			{
				return next.txtPass.Text;
			}
		}

		static void Release(frmMain f)
		{
			f.Dispose();
			// The hook handle is read from the private intLLKey field and unhooked explicitly
			// after disposal.
			frmMain.UnhookWindowsHookEx((int)typeof(frmMain).GetField("intLLKey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
		}

		static void Raise(Control control, string method, EventArgs e)
		{
			// Looks up a protected instance On* method declared on Control and invokes it with the
			// one EventArgs argument, so the control raises its event as if the user had acted.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		static void Press(Control control, Keys key)
		{
			Raise(control, "OnKeyDown", new KeyEventArgs(key));
		}

		int Hook(Keys key, int flags)
		{
			// Mimics a hook call: nCode 0, wParam 256 (the key-down message) and a struct holding
			// the key code and flags. As the assertions show, a return of 1 means the key was
			// swallowed and 0 means it was passed on.
			object[] args = { 0, 256, new frmMain.KBDLLHOOKSTRUCT { vkCode = (int)key, flags = flags } };
			return (int)typeof(frmMain).GetMethod("LowLevelKeyboardProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		static void AssertLockedPrompt(frmMain f)
		{
			Assert.True(f.panInsertPassword.Visible);
			Assert.False(f.panMain.Visible);
			Assert.False(f.mnuLock.Enabled);
			Assert.True(f.mnuUnlock.Enabled);
			Assert.EndsWith(" Keyboard is Locked !", f.panMessages.Text);
		}

		[Fact]
		public void Start_ShowsWelcome_LoadsSavedPassword()
		{
			Assert.EndsWith(" Welcome to AntiShaya", form.panMessages.Text);
			Assert.Equal("changeme", form.txtPass.Text);
			// Written after the form started, so only the form started inside LoadedPassword reads
			// this content.
			File.WriteAllText(ConfigPath, "3\n100\n101\n102\n");
			Assert.Equal("abc", LoadedPassword());
		}

		[Fact]
		public void ChangePassword_ByButtonAndEnter_IsSavedAndLoadedBack()
		{
			form.txtPass.Text = "secret";
			form.btnApplyPassword.PerformClick();
			Assert.EndsWith(" Password changed", form.panMessages.Text);
			Assert.Equal("secret", LoadedPassword());
			form.txtPass.Text = "other";
			Press(form.txtPass, Keys.Enter);
			Assert.Equal("other", LoadedPassword());
		}

		[Fact]
		public void ChangePassword_BlankOrUnchangedIsIgnored_EscapeRestoresOld()
		{
			form.txtPass.Text = "  ";
			form.btnApplyPassword.PerformClick();
			form.txtPass.Text = "changeme";
			Press(form.txtPass, Keys.Enter);
			// Neither a whitespace-only nor an unchanged password may write the config file or
			// replace the welcome message.
			Assert.False(File.Exists(ConfigPath));
			Assert.EndsWith(" Welcome to AntiShaya", form.panMessages.Text);
			form.txtPass.Text = "typo";
			Press(form.txtPass, Keys.Escape);
			Assert.Equal("changeme", form.txtPass.Text);
			Assert.EndsWith(" Old password restored", form.panMessages.Text);
		}

		[Fact]
		public void About_LogoOpensDialog_OkClosesIt()
		{
			bool modal = false;
			// The logo click opens the dialog with ShowDialog, which blocks this thread. This
			// WinForms timer still ticks inside that modal loop, finds the About form, records
			// that it is modal and clicks OK to end the loop.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				frmAbout about = Application.OpenForms.OfType<frmAbout>().FirstOrDefault();
				if (about != null)
				{
					timer.Stop();
					modal = about.Modal;
					about.btnOK.PerformClick();
				}
			};
			timer.Start();
			Raise(form.picCatSmallLogo, "OnClick", EventArgs.Empty);
			// Stopped again in case the dialog never appeared and the tick never stopped it.
			timer.Stop();
			Assert.True(modal);
			Assert.Empty(Application.OpenForms.OfType<frmAbout>());
		}

		[Fact]
		public void Lock_ByButtonAndTrayMenu_ShowsPrompt()
		{
			form.btnLockKeyboard.PerformClick();
			AssertLockedPrompt(form);
			frmMain other = Start();
			other.mnuLock.PerformClick();
			AssertLockedPrompt(other);
			Release(other);
		}

		[Fact]
		public void Hook_SwallowsKeysWhileLockedEvenAfterCollection_ExtendedHomeBringsPrompt()
		{
			Assert.Equal(0, Hook(Keys.A, 0));
			form.btnLockKeyboard.PerformClick();
			Assert.Equal(1, Hook(Keys.A, 0));
			Assert.Equal(1, Hook(Keys.Home, 0));
			// A second low-level hook (type 13) installed after the form's own sits ahead of it in
			// the chain. CallNextHookEx on it therefore reaches the form's procedure, and the
			// forced collection checks that the form's delegate survives garbage collection.
			frmMain.LowLevelKeyboardProcDelegate newer = delegate(int nCode, int wParam, ref frmMain.KBDLLHOOKSTRUCT key) { return 0; };
			int hNewer = frmMain.SetWindowsHookEx(13, newer, 0, 0);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			frmMain.KBDLLHOOKSTRUCT letter = new frmMain.KBDLLHOOKSTRUCT { vkCode = (int)Keys.A };
			Assert.Equal(1, frmMain.CallNextHookEx(hNewer, 0, 256, ref letter));
			frmMain.UnhookWindowsHookEx(hNewer);
			GC.KeepAlive(newer);
			// Home with flags 1 (extended) is passed through while locked. It brings up the prompt
			// and clears typed text, and afterwards letters pass again so the password can be
			// typed.
			form.txtPassword.Text = "typed";
			Assert.Equal(0, Hook(Keys.Home, 1));
			Assert.True(form.panInsertPassword.Visible);
			Assert.Equal("", form.txtPassword.Text);
			Assert.Equal(0, Hook(Keys.A, 0));
		}

		[Fact]
		public void Unlock_WrongPasswordStaysLocked_RightOneShowsMainPanel()
		{
			form.btnLockKeyboard.PerformClick();
			form.txtPassword.Text = "wrong";
			Press(form.txtPassword, Keys.Enter);
			Assert.True(form.panInsertPassword.Visible);
			Assert.EndsWith(" Wrong Password !", form.panMessages.Text);
			form.txtPassword.Text = "changeme";
			Press(form.txtPassword, Keys.Enter);
			Assert.True(form.panMain.Visible);
			Assert.False(form.panInsertPassword.Visible);
			Assert.True(form.mnuLock.Enabled);
			Assert.False(form.mnuUnlock.Enabled);
			Assert.EndsWith(" Keyboard is Unlocked", form.panMessages.Text);
		}

		[Fact]
		public void Tray_RestoreUnhooks_UnlockShowsPrompt()
		{
			form.btnLockKeyboard.PerformClick();
			form.mnuRestore.PerformClick();
			// Restoring from the tray stops keys being swallowed even though the keyboard had been
			// locked.
			Assert.Equal(0, Hook(Keys.A, 0));
			form.mnuLock.PerformClick();
			form.txtPassword.Text = "typed";
			form.mnuUnlock.PerformClick();
			Assert.True(form.panInsertPassword.Visible);
			Assert.Equal("", form.txtPassword.Text);
			Assert.Equal(0, Hook(Keys.A, 0));
		}

		[Fact]
		public void StayLocked_CloseWhilePromptShowsIsCancelled()
		{
			form.btnLockKeyboard.PerformClick();
			// Close is cancelled while the prompt shows, so the form is neither disposed nor
			// hidden.
			form.Close();
			Assert.False(form.IsDisposed);
			Assert.True(form.panInsertPassword.Visible);
		}
	}
}
