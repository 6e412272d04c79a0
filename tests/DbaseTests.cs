/*
 * Tests the startup choice of database, the buttons of dbaseForm and the reads and writes of
 * MainForm. Each test runs against its own temporary folder from Helper. Dialogs are driven by
 * handlers registered through OnDialog before the blocking call that opens them. Private members
 * of dbaseForm are reached by reflection.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace denden3.Tests
{
	//
	// 顧客データベース（起動、dbaseForm の各ボタン、MainForm の DB 読み書き）
	//------------------------------------------------------
	public class DbaseTests : Helper
	{
		/// <summary>
		/// Uses the same encoding as WriteEnviron and MainForm.
		/// </summary>
		string[] ReadEnviron(MainForm main) {
			return File.ReadAllLines(main.m_sEnvironFile, Encoding.GetEncoding("Shift_JIS"));
		}

		// メニューの「顧客データベース選択」を開いて act で操作し、閉じた時の結果を返す
		DialogResult OpenDbase(MainForm main, Action<Form> act) {
			DialogResult r = DialogResult.None;
			// Registered before the click, because the click blocks in ShowDialog. The result is
			// captured inside the handler while the dialog is still open.
			OnDialog("顧客データベース選択", f => { act(f); r = f.DialogResult; });
			// Item 0 is the customer database selection menu.
			main.MainMenuStrip.Items[0].PerformClick();
			return r;
		}

		[Fact]
		public void StartWithoutEnvironFileMakesAndReadsDefaultDatabase() {
			MainForm main = new MainForm(sDir);
			// With no environment file, the default database is created in the test folder.
			Assert.Equal(Path.Combine(sDir, "default.sql"), main.g_dbPath);

			main.m_sName = "山田";
			main.MyInfoWriteDB(1, main.g_dbPath);
			// A second form on the same folder reads the updated row, so writing and reading meet
			// on id 1.
			Assert.Equal("山田", new MainForm(sDir).m_sName);
		}

		[Fact]
		public void StartWithEnvironFileUsesStarredDatabase() {
			MainForm main = new MainForm(sDir);
			string sB = MakeDB(main, "b.sql", "B");
			// The first line is unmarked and the second starred, so the new form must pick b.sql
			// and its sender name.
			WriteEnviron(main, main.g_dbPath + ",名称未設定 0,", sB + ",名称未設定 1,*");

			MainForm main2 = new MainForm(sDir);
			Assert.Equal(sB, main2.g_dbPath);
			Assert.Equal("B", main2.m_sName);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SelectOrDoubleClickMarksEntryAndReadsIt(bool bDoubleClick) {
			MainForm main = new MainForm(sDir);
			string sA = main.g_dbPath;
			string sB = MakeDB(main, "b.sql", "B");
			main.m_sName = "";
			// The mark starts on A; selecting index 1 must move it to B without reordering the
			// lines.
			WriteEnviron(main, sA + ",名称未設定 0,*", sB + ",名称未設定 1,");

			DialogResult r = OpenDbase(main, f => {
				ListBox list = Find<ListBox>(f, "db_listBox");
				list.SelectedIndex = 1;
				if(bDoubleClick)
					Call(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
				else
					Click(f, "db_selBtn");
			});

			Assert.Equal(DialogResult.OK, r);
			Assert.Equal(new[] { sA + ",名称未設定 0,", sB + ",名称未設定 1,*" }, ReadEnviron(main));
			Assert.Equal(sB, main.g_dbPath);
			Assert.Equal(sB, Find<TextBox>(main, "db_textBox").Text);
			Assert.Equal("B", main.m_sName);
		}

		[Fact]
		public void CreateDatabaseAddsSqlAndWritesSettings() {
			MainForm main = new MainForm(sDir);
			main.m_sName = "新規";
			// Given a path without an extension; the read below expects the file at cust.sql.
			Call(new dbaseForm(main), "CreateDatabase", Path.Combine(sDir, "cust"));

			main.g_dbPath = Path.Combine(sDir, "cust.sql");
			main.m_sName = "";
			main.MyInfoReadDB();
			Assert.Equal("新規", main.m_sName);
		}

		[Fact]
		public void AddRefusesSameName() {
			MainForm main = new MainForm(sDir);
			string sB = Path.Combine(sDir, "b.sql");
			bool bTold = false;

			OpenDbase(main, f => {
				Call(f, "CheckSameDBFile", sB);
				// Registered only after the first call, so a dialog from the first addition would
				// be reported as unexpected. The second, identical addition must raise this
				// message and add nothing.
				OnDialog("ご確認！", m => { bTold = true; m.Close(); });
				Call(f, "CheckSameDBFile", sB);
				Click(f, "db_saveBtn");
			});

			Assert.True(bTold);
			Assert.Equal(new[] { main.g_dbPath + ",名称未設定 0,*", sB + ",名称未設定 1," }, ReadEnviron(main));
		}

		// 印（b.sql）より前・印・後を消して保存。印は同じDBに残り、消したら印なし
		[Theory]
		[InlineData(0, "b.sql,名称未設定 0,*", "c.sql,名称未設定 1,")]
		[InlineData(1, "a.sql,名称未設定 0,", "c.sql,名称未設定 1,")]
		[InlineData(2, "a.sql,名称未設定 0,", "b.sql,名称未設定 1,*")]
		public void DeleteRemovesEntryAndKeepsMark(int iDel, string sLine0, string sLine1) {
			MainForm main = new MainForm(sDir);
			// The entries need not exist as files. The expected lines show the names renumbered by
			// position, and the mark removed when the starred entry is deleted.
			WriteEnviron(main, "a.sql,名称未設定 0,", "b.sql,名称未設定 1,*", "c.sql,名称未設定 2,");

			OpenDbase(main, f => {
				Find<ListBox>(f, "db_listBox").SelectedIndex = iDel;
				Click(f, "db_delBtn");
				Click(f, "db_saveBtn");
			});

			Assert.Equal(new[] { sLine0, sLine1 }, ReadEnviron(main));
		}

		[Fact]
		public void SaveRewritesFileReadsSettingsAndCloses() {
			MainForm main = new MainForm(sDir);
			main.m_sName = "読む前";

			// Saving with no change rewrites one starred line for the current database and reloads
			// it. The stored empty name then replaces the unsaved one.
			Assert.Equal(DialogResult.OK, OpenDbase(main, f => Click(f, "db_saveBtn")));

			Assert.Equal(new[] { main.g_dbPath + ",名称未設定 0,*" }, ReadEnviron(main));
			Assert.Equal("", main.m_sName);
		}

		[Fact]
		public void NotADatabaseIsToldAndSettingsStay() {
			MainForm main = new MainForm(sDir);
			main.m_sName = "そのまま";
			main.g_dbPath = Path.Combine(sDir, "memo.txt");
			File.WriteAllText(main.g_dbPath, "これはデータベースではありません");
			int nTold = 0;

			// Two handlers with the same title are consumed in order: one for the failed read, one
			// for creating inside a missing folder.
			OnDialog("データベースエラー", m => { nTold++; m.Close(); });
			main.MyInfoReadDB();
			OnDialog("データベースエラー", m => { nTold++; m.Close(); });
			Assert.NotEqual(0, main.InitCreateDatabaseTable(Path.Combine(sDir, "none", "x.sql")));

			Assert.Equal(2, nTold);
			Assert.Equal("そのまま", main.m_sName);
		}
	}
}
