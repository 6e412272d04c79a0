/*
 * Tests the sender settings round trip through MainForm and its database, the validation in the
 * wait dialog and OK versus Cancel in the account dialog. Each dialog is operated by a handler
 * queued with OnDialog. Private click handlers of setForm are called by reflection.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace denden3.Tests
{
	//
	// 送信環境設定（MainForm の「送信環境設定」、待機設定、ユーザパス設定）
	//------------------------------------------------------
	public class SetTests : Helper
	{
		[Fact]
		public void SettingsSavedAndReadBackIntoNewSetForm() {
			MainForm main = new MainForm(sDir);
			OnDialog("送信環境設定", f => {
				setForm s = (setForm)f;
				s.nameTextBox.Text = "山田";
				s.mailTextBox.Text = "yamada@example.com";
				s.smtpTextBox.Text = "smtp.example.com";
				s.portRadioBtn2.Checked = true;
				s.portTextBox.Text = "587";
				s.acnt_checkBox.Checked = true;
				s.slogin_id = "yamada";
				s.slogin_pass = "himitsu";
				s.iWait_flag = 1;
				s.iWait_case = 3;
				s.iWait_second = 10;
				Click(f, "set_OkBtn");
			});
			// Item 1 is the send settings menu; OK there writes the values to the database.
			main.MainMenuStrip.Items[1].PerformClick();

			// 再起動して開き直すと、保存した値が入っている。キャンセルでは何も変わらない
			MainForm main2 = new MainForm(sDir);
			string sSeen = null;
			OnDialog("送信環境設定", f => {
				setForm s = (setForm)f;
				sSeen = string.Join("|", s.nameTextBox.Text, s.mailTextBox.Text, s.smtpTextBox.Text, s.portRadioBtn2.Checked,
					s.portTextBox.Text, s.acnt_checkBox.Checked, s.slogin_id, s.slogin_pass, s.iWait_flag, s.iWait_case, s.iWait_second);
				s.nameTextBox.Text = "変更";
				Click(f, "set_cancelBtn");
			});
			main2.MainMenuStrip.Items[1].PerformClick();

			// Booleans join as True, and the radio and checkbox states are included.
			Assert.Equal("山田|yamada@example.com|smtp.example.com|True|587|True|yamada|himitsu|1|3|10", sSeen);
			// Cancel left the in-memory name as loaded.
			Assert.Equal("山田", main2.m_sName);
		}

		[Fact]
		public void WaitSettingsBackOnOkAndKeptOpenOnBadNumber() {
			setForm s = new setForm();
			// Starts true so the false assertion proves the box was read as disabled.
			bool bEnabledAtOpen = true, bOpenAfterBad = false, bTold = false;

			OnDialog("待機設定", f => {
				taikiForm t = (taikiForm)f;
				bEnabledAtOpen = t.taikiTextBox1.Enabled;
				Find<CheckBox>(f, "taikiCheckBox").Checked = true;
				t.taikiTextBox1.Text = "3回";
				t.taikiTextBox2.Text = "10";
				// Registered inside the outer handler, because the error box opens from the click
				// below while the wait dialog is busy.
				OnDialog("待機設定エラー", m => { bTold = true; m.Close(); });
				Click(f, "taiki_OkBtn");
				// After bad input the dialog must still be open, with its boxes enabled.
				bOpenAfterBad = t.taikiTextBox2.Enabled && t.DialogResult == DialogResult.None;
				t.taikiTextBox1.Text = "3";
				Click(f, "taiki_OkBtn");
			});
			// Opens the wait dialog; the assertions show its results copied into setForm fields.
			Call(s, "set_taikiBtn_Click", s, EventArgs.Empty);

			Assert.False(bEnabledAtOpen);
			Assert.True(bTold && bOpenAfterBad);
			Assert.Equal(1, s.iWait_flag);
			Assert.Equal(3, s.iWait_case);
			Assert.Equal(10, s.iWait_second);
		}

		[Fact]
		public void AccountBackOnOkKeptOnCancel() {
			setForm s = new setForm();
			OnDialog("ユーザパス設定", f => {
				AcntForm a = (AcntForm)f;
				a.userTextBox.Text = "user1";
				a.passTextBox.Text = "pass1";
				Click(f, "acnt_OkBtn");
			});
			Call(s, "accountBtn_Click", s, EventArgs.Empty);
			// The second opening is cancelled, so the values from the first must remain.
			OnDialog("ユーザパス設定", f => {
				((AcntForm)f).userTextBox.Text = "user2";
				Click(f, "acnt_cancelBtn");
			});
			Call(s, "accountBtn_Click", s, EventArgs.Empty);

			Assert.Equal("user1", s.slogin_id);
			Assert.Equal("pass1", s.slogin_pass);
		}
	}
}
