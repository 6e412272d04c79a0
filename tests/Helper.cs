/*
 * Base class for the tests. Each instance gets a fresh temporary folder that stands in for the
 * program folder. An Application.Idle handler operates modal dialogs, which keeps firing while
 * ShowDialog blocks in its own message loop. Dialogs are matched by title against queued handlers.
 * Dispose unhooks the handler, deletes the folder and fails if any dialog appeared with no handler
 * waiting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

// ダイアログは一つずつ開くので、テストを並行して走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace denden3.Tests
{
	//
	// テストごとの一時フォルダ（プログラムのフォルダの代わり）と、ダイアログ操作の補助
	//------------------------------------------------------
	public class Helper : IDisposable
	{
		protected string sDir = Path.Combine(Path.GetTempPath(), "denden3-" + Path.GetRandomFileName());
		/// <summary>
		/// Pairs of title and action; the first match is used and removed, so each handler runs
		/// once.
		/// </summary>
		List<Tuple<string, Action<Form>>> m_waits = new List<Tuple<string, Action<Form>>>();
		/// <summary>
		/// Forms whose action is running. A nested dialog inside an action fires Idle again, and
		/// this list keeps the outer form from being handled twice.
		/// </summary>
		List<Form> m_busy = new List<Form>();
		string m_sUnexpected = "";

		public Helper() {
			Directory.CreateDirectory(sDir);
			Application.Idle += OnIdle;
		}

		public void Dispose() {
			Application.Idle -= OnIdle;
			Directory.Delete(sDir, true);
			Assert.Equal("", m_sUnexpected); // 待っていないダイアログは出なかったか
		}

		// 自分の情報（送信者名 sName）を持つ顧客DBファイルを作る
		protected string MakeDB(MainForm main, string sFile, string sName) {
			string sPath = Path.Combine(sDir, sFile);
			main.m_sName = sName;
			main.InitCreateDatabaseTable(sPath);
			main.MyInfoWriteDB(0, sPath);
			return sPath;
		}

		protected void WriteEnviron(MainForm main, params string[] sLines) {
			File.WriteAllLines(main.m_sEnvironFile, sLines, Encoding.GetEncoding("Shift_JIS"));
		}

		// タイトルが sText のダイアログ（メッセージボックスも）が開いたら act で操作する
		protected void OnDialog(string sText, Action<Form> act) {
			m_waits.Add(Tuple.Create(sText, act));
		}

		// 開いたダイアログを操作する。待っていないものと、act の後も開いたままのものは閉じる
		// （壊れた時にテストが止まらないように）
		void OnIdle(object sender, EventArgs e) {
			// Only visible, open modal forms are taken. The list is copied because closing forms
			// changes OpenForms during the loop.
			foreach(Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal && x.DialogResult == DialogResult.None && !m_busy.Contains(x)).ToList()) {
				Tuple<string, Action<Form>> w = m_waits.FirstOrDefault(x => x.Item1 == f.Text);
				if(w != null) {
					m_waits.Remove(w);
					m_busy.Add(f);
					w.Item2(f);
					m_busy.Remove(f);
				}
				else
					m_sUnexpected += f.Text + ";";
				// Closes any dialog left open after its action, so a broken test ends instead of
				// waiting forever.
				if(f.DialogResult == DialogResult.None)
					f.Close();
			}
		}

		public static T Find<T>(Form f, string sName) where T : Control {
			// Searches nested controls by name; an unknown name throws on index 0.
			return (T)f.Controls.Find(sName, true)[0];
		}

		public static void Click(Form f, string sName) {
			Find<Button>(f, sName).PerformClick();
		}

		// フォームの private メソッドを呼ぶ
		public static void Call(object o, string sMethod, params object[] args) {
			// Finds only non-public instance methods, so public methods or overloaded names cannot
			// be called this way.
			o.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}
	}
}
