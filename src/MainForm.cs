/*
 * Main window that decides which customer database file is in use and holds the sender settings
 * stored in it. The constructor takes a folder and picks default.sql there, or the starred entry
 * in dbenv.txt. If that file is absent, it creates it with a one-row myinfo table, then loads the
 * row into the public m_ fields. Those fields are the shared state: setMenuItem_Click copies them
 * into setForm and, on OK, back again before rewriting row id 1. dbaseForm is given this form so
 * it can switch g_dbPath and reload, as the tests check.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace denden3
{
	/// <summary>
	/// MainForm の概要の説明です。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem dbaseMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setMenuItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox db_textBox;

		/// <summary>
		/// Set in the constructor as dbenv.txt inside the given folder; tests write and read this
		/// path directly.
		/// </summary>
		public string m_sEnvironFile; // 顧客DB環境ファイル
		/// <summary>
		/// Every read and update targets this path, so assigning it and then calling MyInfoReadDB
		/// switches databases.
		/// </summary>
		public string g_dbPath; // 利用中の顧客DBファイル

		// 送信環境設定（自分の情報）
		public string m_sName = ""; // 送信者名
		public string m_sMail = ""; // Fromメールアドレス
		public string m_sSmtp = ""; // SMTPサーバ名
		/// <summary>
		/// The save path writes only 0 or 1 here: the second radio button gives 1, anything else
		/// gives 0.
		/// </summary>
		public int m_iPortKind = 0; // 0=標準ポート 1=入力設定
		public string m_sPort = ""; // メールポート番号
		public bool m_bAcnt = false; // サーバアカウントの入力が必要か
		public string m_sLogin_id = "";
		public string m_sLogin_pass = "";
		/// <summary>
		/// Stored in an INTEGER column and cast back to short when read.
		/// </summary>
		public short m_iWait_flag = 0; // 0=オフ 1=オン
		public int m_iWait_case = 0; // AcceptTcpClient以前に発信できない場合
		public int m_iWait_second = 0; // AcceptTcpClient以後に発信できない場合

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent() {
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.dbaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.db_textBox = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.dbaseMenuItem,
				this.setMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(480, 24);
			this.menuStrip1.TabIndex = 0;
			// 
			// dbaseMenuItem
			// 
			this.dbaseMenuItem.Name = "dbaseMenuItem";
			this.dbaseMenuItem.Text = "顧客データベース選択";
			this.dbaseMenuItem.Click += new System.EventHandler(this.dbaseMenuItem_Click);
			// 
			// setMenuItem
			// 
			this.setMenuItem.Name = "setMenuItem";
			this.setMenuItem.Text = "送信環境設定";
			this.setMenuItem.Click += new System.EventHandler(this.setMenuItem_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "利用中の顧客データベース";
			// 
			// db_textBox
			// 
			this.db_textBox.Location = new System.Drawing.Point(16, 56);
			this.db_textBox.Name = "db_textBox";
			this.db_textBox.ReadOnly = true;
			this.db_textBox.Size = new System.Drawing.Size(448, 19);
			this.db_textBox.TabIndex = 2;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(480, 96);
			this.Controls.Add(this.db_textBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "denden3";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Uses the program folder; tests call the internal overload with a temporary folder
		/// instead.
		/// </summary>
		public MainForm() : this(Application.StartupPath) {
		}
		//
		// sDir（プログラムのフォルダ）の顧客DB環境ファイルから利用するDBを決めて読み込む
		//------------------------------------------------------
		internal MainForm(string sDir) {
			InitializeComponent();

			m_sEnvironFile = Path.Combine(sDir, "dbenv.txt");
			g_dbPath = Path.Combine(sDir, "default.sql"); // 既定の顧客DBファイル

			// 顧客DB環境ファイルがあれば、"*"の付いたDBを利用する
			if(File.Exists(m_sEnvironFile) == true) {
				// Read as Shift_JIS, the same encoding the tests use to write the file.
				StreamReader sr = new StreamReader(m_sEnvironFile, Encoding.GetEncoding("Shift_JIS"));
				while (sr.Peek() != -1) {
					// Each line is "path,name,mark". For example, "b.sql,名称未設定 1,*" selects b.sql.
					// Because the loop never stops early, the last starred line wins, and with no
					// starred line default.sql stays.
					string[] dest = sr.ReadLine().Split(',');
					if(dest[2] == "*")
						g_dbPath = dest[0];
				}
				sr.Close();
			}

			// DBファイルがなければ新規作成と同じように作る
			if(File.Exists(g_dbPath) == false) {
				// The row is inserted only when the table was created, since the insert needs the
				// table. It stores the field initial values, so a fresh database holds empty
				// strings and zeros.
				if(InitCreateDatabaseTable(g_dbPath) == 0)
					MyInfoWriteDB(0, g_dbPath);
			}

			// Runs even when creation failed, in which case the read shows its own error message.
			MyInfoReadDB();
		}
		//
		// 顧客DBファイルを開く
		//-------------------------------------------
		private SqliteConnection OpenDB(string sDBFileName) {
			// FailIfMissing makes Open throw for an absent file instead of creating an empty one,
			// so reads and writes of a wrong path end in their catch blocks.
			SqliteConnection con = new SqliteConnection("Data Source=" + sDBFileName + ";FailIfMissing=True");
			con.Open();
			return con;
		}
		//
		// 顧客DBファイルと自分の情報テーブルを新規作成する（既存のファイルは作り直す）
		//-------------------------------------------
		public int InitCreateDatabaseTable(string sDBFileName) {
			try {
				// Creates the file, or empties an existing one, before the table is added; a
				// missing folder throws here and the method returns -1.
				SqliteConnection.CreateFile(sDBFileName);
				using(SqliteConnection con = OpenDB(sDBFileName)) {
					SqliteCommand cmd = con.CreateCommand();
					// The INSERT in MyInfoWriteDB lists values by position, so the column order
					// here must match it.
					cmd.CommandText = "CREATE TABLE myinfo (id INTEGER PRIMARY KEY, name TEXT, mail TEXT, smtp TEXT, port_kind INTEGER, port TEXT, "
						+ "acnt INTEGER, login_id TEXT, login_pass TEXT, wait_flag INTEGER, wait_case INTEGER, wait_second INTEGER)";
					cmd.ExecuteNonQuery();
				}
			}
			catch(Exception ex) {
				MessageBox.Show("顧客データベースを作成できません。\n" + ex.Message, "データベースエラー");
				return -1;
			}
			return 0;
		}
		//
		// 自分の情報をDBファイルに書き込む（0=新規追加 それ以外=更新）
		//-------------------------------------------
		public void MyInfoWriteDB(int iMode, string sDBFileName) {
			try {
				using(SqliteConnection con = OpenDB(sDBFileName)) {
					SqliteCommand cmd = con.CreateCommand();
					// Mode 0 inserts the fixed id 1 and fails with a duplicate key if the row
					// exists. Any other mode updates id 1, which changes nothing if the row is
					// absent.
					if(iMode == 0)
						cmd.CommandText = "INSERT INTO myinfo VALUES (1, @name, @mail, @smtp, @port_kind, @port, @acnt, @login_id, @login_pass, @wait_flag, @wait_case, @wait_second)";
					else
						cmd.CommandText = "UPDATE myinfo SET name = @name, mail = @mail, smtp = @smtp, port_kind = @port_kind, port = @port, acnt = @acnt, "
							+ "login_id = @login_id, login_pass = @login_pass, wait_flag = @wait_flag, wait_case = @wait_case, wait_second = @wait_second WHERE id = 1";
					cmd.Parameters.AddWithValue("@name", m_sName);
					cmd.Parameters.AddWithValue("@mail", m_sMail);
					cmd.Parameters.AddWithValue("@smtp", m_sSmtp);
					cmd.Parameters.AddWithValue("@port_kind", m_iPortKind);
					cmd.Parameters.AddWithValue("@port", m_sPort);
					// Stored as 1 or 0; MyInfoReadDB turns any nonzero value back into true.
					cmd.Parameters.AddWithValue("@acnt", m_bAcnt ? 1 : 0);
					cmd.Parameters.AddWithValue("@login_id", m_sLogin_id);
					cmd.Parameters.AddWithValue("@login_pass", m_sLogin_pass);
					cmd.Parameters.AddWithValue("@wait_flag", m_iWait_flag);
					cmd.Parameters.AddWithValue("@wait_case", m_iWait_case);
					cmd.Parameters.AddWithValue("@wait_second", m_iWait_second);
					cmd.ExecuteNonQuery();
				}
			}
			catch(Exception ex) {
				MessageBox.Show("顧客データベースに書き込めません。\n" + ex.Message, "データベースエラー");
			}
		}
		//
		// 利用中のDBファイルから自分の情報を読み込む
		//-------------------------------------------
		public void MyInfoReadDB() {
			// Shown before the read, so the box shows the path even when the read fails.
			this.db_textBox.Text = g_dbPath;

			try {
				using(SqliteConnection con = OpenDB(g_dbPath)) {
					SqliteCommand cmd = con.CreateCommand();
					cmd.CommandText = "SELECT name, mail, smtp, port_kind, port, acnt, login_id, login_pass, wait_flag, wait_case, wait_second FROM myinfo WHERE id = 1";
					SqliteDataReader dr = cmd.ExecuteReader();
					// With no row, every field keeps its previous value.
					if(dr.Read() == true) {
						m_sName = dr.GetString(0);
						m_sMail = dr.GetString(1);
						m_sSmtp = dr.GetString(2);
						m_iPortKind = dr.GetInt32(3);
						m_sPort = dr.GetString(4);
						m_bAcnt = (dr.GetInt32(5) != 0);
						m_sLogin_id = dr.GetString(6);
						m_sLogin_pass = dr.GetString(7);
						// Narrowed to short to match the field type.
						m_iWait_flag = (short)dr.GetInt32(8);
						m_iWait_case = dr.GetInt32(9);
						m_iWait_second = dr.GetInt32(10);
					}
					dr.Close();
				}
			}
			catch(Exception ex) {
				MessageBox.Show("顧客データベースを読み込めません。\n" + g_dbPath + "\n" + ex.Message, "データベースエラー");
			}
		}
		//
		// 顧客データベース選択
		//-------------------------------------------
		private void dbaseMenuItem_Click(object sender, System.EventArgs e) {
			// The dialog gets this form so it can change g_dbPath and reload the settings; the
			// tests check both after a selection.
			dbaseForm dform = new dbaseForm(this);
			dform.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			dform.Dispose();
		}
		//
		// 送信環境設定（保存したら利用中のDBファイルに書き込む）
		//-------------------------------------------
		private void setMenuItem_Click(object sender, System.EventArgs e) {
			// Login and wait values travel through public fields of setForm, because they are
			// edited in its sub-dialogs.
			setForm sform = new setForm();
			sform.nameTextBox.Text = m_sName;
			sform.mailTextBox.Text = m_sMail;
			sform.smtpTextBox.Text = m_sSmtp;
			// Any value other than 0 selects the second button, so saving normalises the kind to 0
			// or 1.
			if(m_iPortKind == 0)
				sform.portRadioBtn1.Checked = true;
			else
				sform.portRadioBtn2.Checked = true;
			sform.portTextBox.Text = m_sPort;
			sform.acnt_checkBox.Checked = m_bAcnt;
			sform.slogin_id = m_sLogin_id;
			sform.slogin_pass = m_sLogin_pass;
			sform.iWait_flag = m_iWait_flag;
			sform.iWait_case = m_iWait_case;
			sform.iWait_second = m_iWait_second;

			// Only OK copies the values back and writes them; Cancel leaves the fields and the
			// file unchanged.
			if(sform.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				m_sName = sform.nameTextBox.Text;
				m_sMail = sform.mailTextBox.Text;
				m_sSmtp = sform.smtpTextBox.Text;
				m_iPortKind = (sform.portRadioBtn2.Checked == true) ? 1 : 0;
				m_sPort = sform.portTextBox.Text;
				m_bAcnt = sform.acnt_checkBox.Checked;
				m_sLogin_id = sform.slogin_id;
				m_sLogin_pass = sform.slogin_pass;
				m_iWait_flag = sform.iWait_flag;
				m_iWait_case = sform.iWait_case;
				m_iWait_second = sform.iWait_second;

				// Mode 1 updates the existing row id 1 of the database in use.
				MyInfoWriteDB(1, g_dbPath);
			}
			sform.Dispose();
		}
	}
}
