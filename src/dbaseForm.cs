/*
 * Lets the user choose which customer database file the program uses, keeping the choices in the
 * environment file named by mainForm.m_sEnvironFile. The constructor fills the list from that
 * file, or with mainForm.g_dbPath alone when the file is missing, and remembers the marked entry
 * in m_nSel. Adding or removing entries only changes the list and m_nSel. Creating a new database
 * also goes through mainForm. Selecting (button or double-click) sets mainForm.g_dbPath, and both
 * selecting and 保存 rewrite the file, call MyInfoReadDB and close the dialog with OK.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace denden3
{
	/// <summary>
	/// dbaseForm の概要の説明です。
	/// </summary>
	public class dbaseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox db_textBox;
		private System.Windows.Forms.ListBox db_listBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button db_cancelBtn;
		private System.Windows.Forms.Button db_saveBtn;
		private System.Windows.Forms.Button db_delBtn;
		private System.Windows.Forms.Button db_addBtn;
		private System.Windows.Forms.Button db_newBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button db_selBtn;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		public MainForm mainForm;
		/// <summary>
		/// Index of the list entry that gets the "*" mark when the file is rewritten, or -1 for
		/// none. It starts at 0, so when no line carries "*" the first entry is the one marked.
		/// </summary>
		private int m_nSel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                                                                                typeof(dbaseForm));
            this.db_textBox = new System.Windows.Forms.TextBox();
            this.db_listBox = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.db_selBtn = new System.Windows.Forms.Button();
            this.db_cancelBtn = new System.Windows.Forms.Button();
            this.db_saveBtn = new System.Windows.Forms.Button();
            this.db_delBtn = new System.Windows.Forms.Button();
            this.db_addBtn = new System.Windows.Forms.Button();
            this.db_newBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // db_textBox
            // 
            this.db_textBox.Location = new System.Drawing.Point(16, 16);
            this.db_textBox.Name = "db_textBox";
            this.db_textBox.ReadOnly = true;
            this.db_textBox.Size = new System.Drawing.Size(354, 19);
            this.db_textBox.TabIndex = 0;
            // 
            // db_listBox
            // 
            this.db_listBox.FormattingEnabled = true;
            this.db_listBox.ItemHeight = 12;
            this.db_listBox.Location = new System.Drawing.Point(16, 48);
            this.db_listBox.Name = "db_listBox";
            this.db_listBox.Size = new System.Drawing.Size(354, 208);
            this.db_listBox.TabIndex = 1;
            this.db_listBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.db_listBox_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.db_selBtn);
            this.panel1.Controls.Add(this.db_cancelBtn);
            this.panel1.Controls.Add(this.db_saveBtn);
            this.panel1.Controls.Add(this.db_delBtn);
            this.panel1.Controls.Add(this.db_addBtn);
            this.panel1.Controls.Add(this.db_newBtn);
            this.panel1.Location = new System.Drawing.Point(384, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(120, 240);
            this.panel1.TabIndex = 2;
            // 
            // db_selBtn
            // 
            this.db_selBtn.Location = new System.Drawing.Point(10, 12);
            this.db_selBtn.Name = "db_selBtn";
            this.db_selBtn.Size = new System.Drawing.Size(100, 28);
            this.db_selBtn.TabIndex = 0;
            this.db_selBtn.Text = "選　　択";
            this.db_selBtn.UseVisualStyleBackColor = true;
            this.db_selBtn.Click += new System.EventHandler(this.db_selBtn_Click);
            // 
            // db_cancelBtn
            // 
            this.db_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.db_cancelBtn.Location = new System.Drawing.Point(10, 200);
            this.db_cancelBtn.Name = "db_cancelBtn";
            this.db_cancelBtn.Size = new System.Drawing.Size(100, 28);
            this.db_cancelBtn.TabIndex = 5;
            this.db_cancelBtn.Text = "キャンセル";
            this.db_cancelBtn.UseVisualStyleBackColor = true;
            // 
            // db_saveBtn
            // 
            this.db_saveBtn.Location = new System.Drawing.Point(10, 168);
            this.db_saveBtn.Name = "db_saveBtn";
            this.db_saveBtn.Size = new System.Drawing.Size(100, 28);
            this.db_saveBtn.TabIndex = 4;
            this.db_saveBtn.Text = "保　　存";
            this.db_saveBtn.UseVisualStyleBackColor = true;
            this.db_saveBtn.Click += new System.EventHandler(this.db_saveBtn_Click);
            // 
            // db_delBtn
            // 
            this.db_delBtn.Location = new System.Drawing.Point(10, 108);
            this.db_delBtn.Name = "db_delBtn";
            this.db_delBtn.Size = new System.Drawing.Size(100, 28);
            this.db_delBtn.TabIndex = 3;
            this.db_delBtn.Text = "削　　除";
            this.db_delBtn.UseVisualStyleBackColor = true;
            this.db_delBtn.Click += new System.EventHandler(this.db_delBtn_Click);
            // 
            // db_addBtn
            // 
            this.db_addBtn.Location = new System.Drawing.Point(10, 76);
            this.db_addBtn.Name = "db_addBtn";
            this.db_addBtn.Size = new System.Drawing.Size(100, 28);
            this.db_addBtn.TabIndex = 2;
            this.db_addBtn.Text = "追加登録";
            this.db_addBtn.UseVisualStyleBackColor = true;
            this.db_addBtn.Click += new System.EventHandler(this.db_addBtn_Click);
            // 
            // db_newBtn
            // 
            this.db_newBtn.Location = new System.Drawing.Point(10, 44);
            this.db_newBtn.Name = "db_newBtn";
            this.db_newBtn.Size = new System.Drawing.Size(100, 28);
            this.db_newBtn.TabIndex = 1;
            this.db_newBtn.Text = "新規作成";
            this.db_newBtn.UseVisualStyleBackColor = true;
            this.db_newBtn.Click += new System.EventHandler(this.db_newBtn_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Location = new System.Drawing.Point(16, 272);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(488, 1);
            this.label1.TabIndex = 3;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "SQLiteファイル(*.sql)|*.sql";
            this.saveFileDialog1.Title = "顧客データベースの新規作成";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 288);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(483, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "データベースの選択は、リストから選んで「選択」ボタンをクリックしてください。（リ" +
                "ストダブルクリックでも同じ）";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 304);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "保存後、プログラムに適用されます。";
            // 
            // dbaseForm
            // 
            this.AcceptButton = this.db_saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.db_cancelBtn;
            this.ClientSize = new System.Drawing.Size(520, 327);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.db_listBox);
            this.Controls.Add(this.db_textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dbaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "顧客データベース選択";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		// DB設定情報を取得
		public dbaseForm(MainForm mainF) {
			InitializeComponent();

			mainForm = mainF; // 参照モードで取得
			// 顧客DB環境ファイルがあるか？
			if(File.Exists(mainForm.m_sEnvironFile) == true) {
				SetReadDBList();
			}
			else {
				// With no environment file, the list starts with just the current path at index 0,
				// which matches the default m_nSel.
				this.db_listBox.Items.Add(mainForm.g_dbPath);
			}

			// The text box shows the path in use now, set independently of the list contents.
			this.db_textBox.Text = mainForm.g_dbPath;
		}
		//
		// 顧客DBリストを作成しセットする
		//------------------------------------------------------
		private void SetReadDBList() {
	
			// cnt equals the list index of each line only because the list is still empty when the
			// constructor calls this method.
			int cnt = 0;
			StreamReader sr = null;

			// 顧客DB環境ファイルを読み込みメモリにセットしておく
			try {
				sr = new StreamReader(mainForm.m_sEnvironFile, Encoding.GetEncoding("Shift_JIS")); 

				while (sr.Peek() != -1) {
					string s = sr.ReadLine();
					// Each line is name,label,mark. Only field 0 is shown, and when several lines
					// carry "*" the last one wins.
					string[] dest = s.Split(',');
					db_listBox.Items.Add(dest[0]); // DBファイル名

					// 選択されていたリストを保存しておく
					if(dest[2] == "*")
						m_nSel = cnt;

					cnt++;
				}
			}
			catch(IOException ex) {
				// Only IOException is caught; entries read before the error stay in the list.
				MessageBox.Show("顧客DB環境ファイルを読み込めません。\n" + ex.Message, "ご確認！");
			}
			finally {
				if(sr != null)
					sr.Close();
			}
		}
		//
		// 顧客DBファイルを選択する
		//-------------------------------------------
		private void db_selBtn_Click(object sender, System.EventArgs e) {
			if(db_listBox.SelectedIndex < 0)
				return;

			m_nSel = db_listBox.SelectedIndex; // リストで選択している場所を取得しておく。

			this.db_textBox.Text = this.db_listBox.Items[db_listBox.SelectedIndex].ToString();
			// プログラムで利用するDB名にセットする
			mainForm.g_dbPath = this.db_listBox.Items[db_listBox.SelectedIndex].ToString();
			string str = null;

			// 顧客DBファイルに保存する
			StreamWriter sw = new StreamWriter(mainForm.m_sEnvironFile, false, Encoding.GetEncoding("Shift_JIS"));
			
			// Writes one Shift_JIS line per list entry. For example, with entry 1 of 3 selected,
			// that entry becomes "b.sql,名称未設定 1,*" and the others end in a bare comma, so
			// SetReadDBList finds the mark in field 2 next time.
			int count = db_listBox.Items.Count;
			for(int i = 0; i < count; i++) {
				str = db_listBox.Items[i].ToString();
				str += ",名称未設定 " + i; // また名称未設定

				if(m_nSel == i) {
					str += ",*"; // 参照選択したもの
				}
				else {
					str += ",";
				}
				sw.WriteLine(str);
			}
			sw.Close();

			// Called after sw.Close, so the file is complete when mainForm reloads it.
			mainForm.MyInfoReadDB(); // DBファイル方式の読み込み

			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// リストのダブルクリックは「選択」ボタンと同じ。
		/// </summary>
		private void db_listBox_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			db_selBtn_Click(sender, e);
		}
		//
		// 新規顧客データベースの作成
		//-------------------------------------------------
		private void db_newBtn_Click(object sender, System.EventArgs e) {
			if(saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				string fname = saveFileDialog1.FileName; // 顧客ＤＢＩＮＦＯファイル名を取得
				fname = CreateDatabase(fname);
				// CreateDatabase returns "" on failure, so nothing is listed in that case. The
				// returned name may carry an added .sql extension and is not checked against
				// existing entries.
				if(fname != "")
					this.db_listBox.Items.Add(fname); // リストに登録
			}
		}
		//
		// 指定されたDBFILEを新規作成する（作成したファイル名を返す。作れなければ""）
		//-------------------------
		private string CreateDatabase(string fname) {
			
			if(fname == "") return "";

			// ＤＢファイルファイルの拡張子があるかを判断
			string sDBFileName = fname;

			// An extension is appended unless ".sql" or ".SQL" appears after the first character.
			// For example, "cust" becomes "cust.sql", while "cust.SQL" is kept as is.
			if((sDBFileName.IndexOf(".sql") <= 0) && (sDBFileName.IndexOf(".SQL") <= 0))
				sDBFileName += ".sql";

			// ＤＢファイルを新規作成
			int rc = mainForm.InitCreateDatabaseTable(sDBFileName); 
			
			// The new file is recorded through MyInfoWriteDB, and its name returned for the list,
			// only when InitCreateDatabaseTable returns 0.
			if(rc == 0) {
				mainForm.MyInfoWriteDB(0, sDBFileName);
				return sDBFileName;
			}
			return "";
		}
		//
		// 既存の顧客ＤＢファイルを追加
		//------------------------------
		private void db_addBtn_Click(object sender, System.EventArgs e) {
			openFileDialog1.Title = "既存顧客情報データベース追加";
			openFileDialog1.Filter = "顧客ＤＢファイル(*.sql)|*.sql|すべてのファイル|*.*";

			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				CheckSameDBFile(openFileDialog1.FileName); // リストに同じファイル名が登録をされているか？
			}
		}
		//
		// リストに同じファイル名が登録をされているか？
		//------------------------------------------------
		private void CheckSameDBFile(string sFileName) {

			int count = this.db_listBox.Items.Count;
			for(int i = 0; i < count; i++) {
				string s = this.db_listBox.Items[i].ToString(); // リースト名を取得

				// The comparison is exact and case-sensitive, so only an identical path string
				// counts as a duplicate.
				if(sFileName == s) {
					MessageBox.Show("既に同じ顧客データベースが登録されています。", "ご確認！");
					return;
				}
			}

			this.db_listBox.Items.Add(sFileName); // リストに登録
		}
		//
		// 顧客DBファイルを削除する。（リストから)
		//-----------------------------------
		private void db_delBtn_Click(object sender, System.EventArgs e) {
			if(db_listBox.SelectedIndex < 0)
				return;

			// 選択中の印は同じDBに残す（印の付いたDBを消したら印なし）
			int iDel = db_listBox.SelectedIndex;
			db_listBox.Items.RemoveAt(iDel);
			// Example: with m_nSel at 3, removing entry 1 makes it 2, removing entry 3 makes it -1
			// so no line is marked on save, and removing entry 5 leaves it at 3.
			if(iDel < m_nSel)
				m_nSel--;
			else if(iDel == m_nSel)
				m_nSel = -1;
		}
		//
		// 顧客DBファイルに保存する
		//----------------------------------
		private void db_saveBtn_Click(object sender, System.EventArgs e) {
			// Unlike selecting, this leaves mainForm.g_dbPath as it is and only rewrites the file
			// and reloads.
			string str = null;

			// 顧客DBファイルに保存する
			StreamWriter sw = new StreamWriter(mainForm.m_sEnvironFile, false, Encoding.GetEncoding("Shift_JIS"));
			
			// Same line format as db_selBtn_Click. m_nSel comes from the "*" line that was read or
			// from the last select or double-click, and 削除 keeps it on the same entry.
			int count = db_listBox.Items.Count;
			for(int i = 0; i < count; i++) {
				str = db_listBox.Items[i].ToString();
				str += ",名称未設定 " + i; // また名称未設定

				if(m_nSel == i) {
					str += ",*"; // 参照選択したもの
				}
				else {
					str += ",";
				}
				sw.WriteLine(str);
			}
			sw.Close();

			mainForm.MyInfoReadDB(); // DBファイル方式の読み込み

			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
