/*
 * Collects the mail sending settings: sender name, From address, SMTP server, port choice, and
 * whether the server needs an account. The entry controls are internal and the wait and login
 * values are public fields, so outside code fills and reads them around ShowDialog. 保存 closes with
 * OK only after its input checks pass. 待機設定 and ユーザパス設定 open child dialogs seeded from the current
 * field values and copy results back only when the child returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace denden3
{
	/// <summary>
	/// setForm の概要の説明です。
	/// </summary>
	public class setForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.TextBox portTextBox;
		internal System.Windows.Forms.RadioButton portRadioBtn2;
		internal System.Windows.Forms.RadioButton portRadioBtn1;
		internal System.Windows.Forms.TextBox smtpTextBox;
		internal System.Windows.Forms.TextBox mailTextBox;
		internal System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Button set_taikiBtn;
		private System.Windows.Forms.Button set_OkBtn;
		private System.Windows.Forms.Button set_cancelBtn;
		private System.Windows.Forms.Button accountBtn;
		private System.Windows.Forms.Label label7;
		internal System.Windows.Forms.CheckBox acnt_checkBox;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// These three values are handed to taikiForm and replaced from it only by
		/// set_taikiBtn_Click.
		/// </summary>
		public short iWait_flag; // 0=オフ 1=オン
		public int iWait_case; // AcceptTcpClient以前に発信できない場合
		public int iWait_second; // AcceptTcpClient以後に発信できない場合
		/// <summary>
		/// Login name and password are edited through AcntForm and stay unchanged when that dialog
		/// is cancelled.
		/// </summary>
		public string slogin_id;
		public string slogin_pass;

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
                                                                                typeof (setForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.accountBtn = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.acnt_checkBox = new System.Windows.Forms.CheckBox();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.portRadioBtn2 = new System.Windows.Forms.RadioButton();
            this.portRadioBtn1 = new System.Windows.Forms.RadioButton();
            this.smtpTextBox = new System.Windows.Forms.TextBox();
            this.mailTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.set_taikiBtn = new System.Windows.Forms.Button();
            this.set_OkBtn = new System.Windows.Forms.Button();
            this.set_cancelBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::denden3.Properties.Resources.settei;
            this.pictureBox1.Location = new System.Drawing.Point(14, 14);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 38);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(72, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(300, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "ＳＭＴＰは、ご利用させているプロバイだのＳＭＴＰサーバ名です。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(72, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "送信に必要なメール情報を入力してください。";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.accountBtn);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.acnt_checkBox);
            this.groupBox2.Controls.Add(this.portTextBox);
            this.groupBox2.Controls.Add(this.portRadioBtn2);
            this.groupBox2.Controls.Add(this.portRadioBtn1);
            this.groupBox2.Controls.Add(this.smtpTextBox);
            this.groupBox2.Controls.Add(this.mailTextBox);
            this.groupBox2.Controls.Add(this.nameTextBox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(16, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(432, 208);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " ＳＭＴＰ設定 ";
            // 
            // accountBtn
            // 
            this.accountBtn.Location = new System.Drawing.Point(176, 168);
            this.accountBtn.Name = "accountBtn";
            this.accountBtn.Size = new System.Drawing.Size(232, 25);
            this.accountBtn.TabIndex = 12;
            this.accountBtn.Text = "ユーザパス設定";
            this.accountBtn.UseVisualStyleBackColor = true;
            this.accountBtn.Click += new System.EventHandler(this.accountBtn_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(176, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(218, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = "ある場合、ユーザーパス設定を行ってください。";
            // 
            // acnt_checkBox
            // 
            this.acnt_checkBox.AutoSize = true;
            this.acnt_checkBox.Location = new System.Drawing.Point(160, 128);
            this.acnt_checkBox.Name = "acnt_checkBox";
            this.acnt_checkBox.Size = new System.Drawing.Size(257, 16);
            this.acnt_checkBox.TabIndex = 10;
            this.acnt_checkBox.Text = "メール送信時にサーバアカウントを入力する必要が";
            this.acnt_checkBox.UseVisualStyleBackColor = true;
            this.acnt_checkBox.CheckedChanged += new System.EventHandler(this.acnt_checkBox_CheckedChanged);
            // 
            // portTextBox
            // 
            this.portTextBox.Location = new System.Drawing.Point(320, 96);
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.Size = new System.Drawing.Size(40, 19);
            this.portTextBox.TabIndex = 9;
            // 
            // portRadioBtn2
            // 
            this.portRadioBtn2.AutoSize = true;
            this.portRadioBtn2.Location = new System.Drawing.Point(240, 98);
            this.portRadioBtn2.Name = "portRadioBtn2";
            this.portRadioBtn2.Size = new System.Drawing.Size(71, 16);
            this.portRadioBtn2.TabIndex = 8;
            this.portRadioBtn2.TabStop = true;
            this.portRadioBtn2.Text = "入力設定";
            this.portRadioBtn2.UseVisualStyleBackColor = true;
            this.portRadioBtn2.CheckedChanged += new System.EventHandler(this.portRadioBtn2_CheckedChanged);
            // 
            // portRadioBtn1
            // 
            this.portRadioBtn1.AutoSize = true;
            this.portRadioBtn1.Location = new System.Drawing.Point(160, 98);
            this.portRadioBtn1.Name = "portRadioBtn1";
            this.portRadioBtn1.Size = new System.Drawing.Size(75, 16);
            this.portRadioBtn1.TabIndex = 7;
            this.portRadioBtn1.TabStop = true;
            this.portRadioBtn1.Text = "標準ポート";
            this.portRadioBtn1.UseVisualStyleBackColor = true;
            this.portRadioBtn1.CheckedChanged += new System.EventHandler(this.portRadioBtn1_CheckedChanged);
            // 
            // smtpTextBox
            // 
            this.smtpTextBox.Location = new System.Drawing.Point(160, 72);
            this.smtpTextBox.Name = "smtpTextBox";
            this.smtpTextBox.Size = new System.Drawing.Size(248, 19);
            this.smtpTextBox.TabIndex = 6;
            // 
            // mailTextBox
            // 
            this.mailTextBox.Location = new System.Drawing.Point(160, 48);
            this.mailTextBox.Name = "mailTextBox";
            this.mailTextBox.Size = new System.Drawing.Size(248, 19);
            this.mailTextBox.TabIndex = 5;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(160, 24);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(248, 19);
            this.nameTextBox.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 98);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "メールポート番号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "ＳＭＴＰサーバ名";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "Ｆｒｏｍメールアドレス";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "送信者名（あなたの名前）";
            // 
            // set_taikiBtn
            // 
            this.set_taikiBtn.Location = new System.Drawing.Point(144, 296);
            this.set_taikiBtn.Name = "set_taikiBtn";
            this.set_taikiBtn.Size = new System.Drawing.Size(90, 27);
            this.set_taikiBtn.TabIndex = 2;
            this.set_taikiBtn.Text = "待機設定";
            this.set_taikiBtn.UseVisualStyleBackColor = true;
            this.set_taikiBtn.Click += new System.EventHandler(this.set_taikiBtn_Click);
            // 
            // set_OkBtn
            // 
            this.set_OkBtn.Location = new System.Drawing.Point(264, 296);
            this.set_OkBtn.Name = "set_OkBtn";
            this.set_OkBtn.Size = new System.Drawing.Size(90, 27);
            this.set_OkBtn.TabIndex = 3;
            this.set_OkBtn.Text = "保　存";
            this.set_OkBtn.UseVisualStyleBackColor = true;
            this.set_OkBtn.Click += new System.EventHandler(this.set_OkBtn_Click);
            // 
            // set_cancelBtn
            // 
            this.set_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.set_cancelBtn.Location = new System.Drawing.Point(360, 296);
            this.set_cancelBtn.Name = "set_cancelBtn";
            this.set_cancelBtn.Size = new System.Drawing.Size(90, 27);
            this.set_cancelBtn.TabIndex = 4;
            this.set_cancelBtn.Text = "キャンセル";
            this.set_cancelBtn.UseVisualStyleBackColor = true;
            // 
            // setForm
            // 
            this.AcceptButton = this.set_OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.set_cancelBtn;
            this.ClientSize = new System.Drawing.Size(466, 340);
            this.Controls.Add(this.set_cancelBtn);
            this.Controls.Add(this.set_OkBtn);
            this.Controls.Add(this.set_taikiBtn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "setForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "送信環境設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		public setForm() {
			InitializeComponent();
			// The designer leaves the box unchecked, so the button starts disabled. If other code
			// later sets Checked to true, acnt_checkBox_CheckedChanged enables it.
			if(acnt_checkBox.Checked == true)
				accountBtn.Enabled = true;
			else
				accountBtn.Enabled = false;
		}
		//
		// メールアドレスのチェック
		//----------------------------------
		private bool MailAddrCheck(string email) {

			// Empty input fails at once; set_OkBtn_Click already rejects an empty address before
			// calling this.
			if (email.Length <= 0)
				return false;

			// RFC822準拠のメールアドレスチェックaddr-spec部分
			int c;
			// Each character must be ASCII 43 or 45–57, 64–90 or 95–122, so "+" (43), "." (46) and
			// "`" (96) pass, while any non-ASCII character fails. There must be one "@", with text
			// on both sides, so "a@@b", "@b" and "a@" fail.
			for(int i = 0; i < email.Length; i++) {
				c = email[i];
				if( c == 43 ||              // +
					45 <= c && c <= 57 ||   // - / 0-9
					64 <= c && c <= 90 ||   // @ A-Z
					95 <= c && c <= 122){   // _ a-z
				} else {
					return false;
				} 
			}
			// Example: "a.b@c" has its single "@" at index 3, neither first nor last, so it
			// passes.
			int iAt = email.IndexOf('@');
			if(iAt <= 0 || iAt != email.LastIndexOf('@') || iAt == email.Length - 1)
				return false;

			return true;
		}

		private void set_OkBtn_Click(object sender, System.EventArgs e) {
			// Checks run in field order and stop at the first failure, so only one message shows
			// and the dialog stays open.
			if(nameTextBox.Text == "") {
				MessageBox.Show("送信者名（あなたの名前）の入力がありません！", "送信環境設定エラー");
				return;
			}
			if(mailTextBox.Text == "") {
				MessageBox.Show("Ｆｒｏｍメールアドレスの入力がありません！", "送信環境設定エラー");
				return;
			}

			// メールアドレスのチェック
			if(this.MailAddrCheck(mailTextBox.Text) == false) {
				MessageBox.Show("メールアドレスに誤りがございます。入力文字を確認してください。", "登録エラー");
				return;
			}

			if(smtpTextBox.Text == "") {
				MessageBox.Show("ＳＭＴＰサーバ名の入力がありません！", "送信環境設定エラー");
				return;
			}
			// The port box only has to be non-empty, and only when 入力設定 is chosen; with 標準ポート its
			// text is not checked.
			if(portRadioBtn2.Checked == true) {
				if(portTextBox.Text == "") {
					MessageBox.Show("メールポート番号入力設定の入力がありません！", "送信環境設定エラー");
					return;
				}
			}
			// OK is set only after every check passes, which closes the modal dialog.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		//
		// メール送信時にサーバアカウントを入力するか、しないか？
		//---------------------------------------
		private void acnt_checkBox_CheckedChanged(object sender, System.EventArgs e) {
			if(acnt_checkBox.Checked == true)
				accountBtn.Enabled = true;
			else
				accountBtn.Enabled = false;
		}
		//
		// ユーザパス設定
		//
		private void accountBtn_Click(object sender, System.EventArgs e) {
			// The child form is disposed after use, and cancelling leaves slogin_id and
			// slogin_pass as they were.
			AcntForm aform = new AcntForm();
			aform.userTextBox.Text = this.slogin_id;
			aform.passTextBox.Text = this.slogin_pass;
			aform.ShowDialog();
			if(aform.DialogResult == System.Windows.Forms.DialogResult.OK) {
				this.slogin_id =  aform.userTextBox.Text;
				this.slogin_pass =  aform.passTextBox.Text;
			}
			aform.Dispose();
		}
		//
		// 待機設定
		//
		private void set_taikiBtn_Click(object sender, System.EventArgs e) {
			// taikiForm gets the current flag through its constructor and the two numbers as text.
			// On OK, the flag is copied back and both texts are read with int.Parse.
			taikiForm taiform = new taikiForm(this.iWait_flag); // 入力データの制限用に使用する
			taiform.taikiTextBox1.Text = this.iWait_case.ToString();
			taiform.taikiTextBox2.Text = this.iWait_second.ToString();
			taiform.ShowDialog();
			
			if(taiform.DialogResult == System.Windows.Forms.DialogResult.OK) {
				this.iWait_flag = taiform.iWait_flag;
				this.iWait_case = int.Parse(taiform.taikiTextBox1.Text);
				this.iWait_second = int.Parse(taiform.taikiTextBox2.Text);
			}
			taiform.Dispose();
		}
		//
		// ポート番号を選択
		//
		private void portRadioBtn1_CheckedChanged(object sender, System.EventArgs e) {
			// Choosing 標準ポート disables the number box, and choosing 入力設定 enables it again.
			portTextBox.Enabled = false;
		}

		private void portRadioBtn2_CheckedChanged(object sender, System.EventArgs e) {
			portTextBox.Enabled = true;
		}
	}
}
