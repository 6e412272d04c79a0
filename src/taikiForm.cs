/*
 * Modal dialog for the wait on/off flag and two integer values. The checkbox enables the two text
 * boxes, and OK closes the dialog only when both boxes parse as integers. The flag comes in
 * through the constructor and goes back out through iWait_flag. The caller fills and reads the
 * internal text boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace denden3
{
	/// <summary>
	/// taikiForm の概要の説明です。（待機設定）
	/// </summary>
	public class taikiForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox taikiCheckBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox taikiTextBox1;
		internal System.Windows.Forms.TextBox taikiTextBox2;
		private System.Windows.Forms.Button taiki_OkBtn;
		private System.Windows.Forms.Button taiki_cancelBtn;

		/// <summary>
		/// Changed only by a successful OK, so after Cancel it still holds the value given to the
		/// constructor.
		/// </summary>
		public short iWait_flag; // 0=オフ 1=オン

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
			this.taikiCheckBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.taikiTextBox1 = new System.Windows.Forms.TextBox();
			this.taikiTextBox2 = new System.Windows.Forms.TextBox();
			this.taiki_OkBtn = new System.Windows.Forms.Button();
			this.taiki_cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// taikiCheckBox
			// 
			this.taikiCheckBox.AutoSize = true;
			this.taikiCheckBox.Location = new System.Drawing.Point(16, 16);
			this.taikiCheckBox.Name = "taikiCheckBox";
			this.taikiCheckBox.Size = new System.Drawing.Size(84, 16);
			this.taikiCheckBox.TabIndex = 0;
			this.taikiCheckBox.Text = "待機を行う";
			this.taikiCheckBox.UseVisualStyleBackColor = true;
			this.taikiCheckBox.CheckedChanged += new System.EventHandler(this.taikiCheckBox_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(245, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "AcceptTcpClient以前に発信できない場合";
			// 
			// taikiTextBox1
			// 
			this.taikiTextBox1.Location = new System.Drawing.Point(288, 44);
			this.taikiTextBox1.Name = "taikiTextBox1";
			this.taikiTextBox1.Size = new System.Drawing.Size(56, 19);
			this.taikiTextBox1.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(245, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "AcceptTcpClient以後に発信できない場合";
			// 
			// taikiTextBox2
			// 
			this.taikiTextBox2.Location = new System.Drawing.Point(288, 72);
			this.taikiTextBox2.Name = "taikiTextBox2";
			this.taikiTextBox2.Size = new System.Drawing.Size(56, 19);
			this.taikiTextBox2.TabIndex = 4;
			// 
			// taiki_OkBtn
			// 
			this.taiki_OkBtn.Location = new System.Drawing.Point(160, 108);
			this.taiki_OkBtn.Name = "taiki_OkBtn";
			this.taiki_OkBtn.Size = new System.Drawing.Size(90, 27);
			this.taiki_OkBtn.TabIndex = 5;
			this.taiki_OkBtn.Text = "ＯＫ";
			this.taiki_OkBtn.UseVisualStyleBackColor = true;
			this.taiki_OkBtn.Click += new System.EventHandler(this.taiki_OkBtn_Click);
			// 
			// taiki_cancelBtn
			// 
			this.taiki_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.taiki_cancelBtn.Location = new System.Drawing.Point(256, 108);
			this.taiki_cancelBtn.Name = "taiki_cancelBtn";
			this.taiki_cancelBtn.Size = new System.Drawing.Size(90, 27);
			this.taiki_cancelBtn.TabIndex = 6;
			this.taiki_cancelBtn.Text = "キャンセル";
			this.taiki_cancelBtn.UseVisualStyleBackColor = true;
			// 
			// taikiForm
			// 
			this.AcceptButton = this.taiki_OkBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.taiki_cancelBtn;
			this.ClientSize = new System.Drawing.Size(362, 150);
			this.Controls.Add(this.taiki_cancelBtn);
			this.Controls.Add(this.taiki_OkBtn);
			this.Controls.Add(this.taikiTextBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.taikiTextBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.taikiCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "taikiForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "待機設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public taikiForm(short iWait_flag) {
			InitializeComponent();

			this.iWait_flag = iWait_flag;
			taikiCheckBox.Checked = (iWait_flag == 1);
			// Called directly because setting Checked to false on a new, unchecked box raises no
			// CheckedChanged, which would leave the boxes enabled.
			taikiCheckBox_CheckedChanged(this, System.EventArgs.Empty);
		}
		//
		// 待機するか、しないか？（待機がオンの時だけ入力できる）
		//---------------------------------------
		private void taikiCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			taikiTextBox1.Enabled = taikiCheckBox.Checked;
			taikiTextBox2.Enabled = taikiCheckBox.Checked;
		}

		private void taiki_OkBtn_Click(object sender, System.EventArgs e) {
			int n;
			// 呼び出し側で数値に変換するので、どちらも整数でなければ閉じない
			if(int.TryParse(taikiTextBox1.Text, out n) == false || int.TryParse(taikiTextBox2.Text, out n) == false) {
				MessageBox.Show("待機の回数・秒数は整数で入力してください！", "待機設定エラー");
				return;
			}
			iWait_flag = (short)((taikiCheckBox.Checked == true) ? 1 : 0);
			// The OK button has no DialogResult of its own, so only this assignment closes the
			// dialog, after validation passes.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
