/*
 * Modal dialog that asks for a user ID and a masked password. Each button closes it through its
 * DialogResult value. AcceptButton and CancelButton map Enter and Esc to those buttons, so the
 * form needs no click handlers. The caller fills and reads the internal text boxes around
 * ShowDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace denden3
{
	/// <summary>
	/// AcntForm の概要の説明です。（ユーザパス設定）
	/// </summary>
	public class AcntForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox userTextBox;
		internal System.Windows.Forms.TextBox passTextBox;
		private System.Windows.Forms.Button acnt_OkBtn;
		private System.Windows.Forms.Button acnt_cancelBtn;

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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.passTextBox = new System.Windows.Forms.TextBox();
			this.acnt_OkBtn = new System.Windows.Forms.Button();
			this.acnt_cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "ユーザID";
			// 
			// userTextBox
			// 
			this.userTextBox.Location = new System.Drawing.Point(96, 16);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(200, 19);
			this.userTextBox.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "パスワード";
			// 
			// passTextBox
			// 
			this.passTextBox.Location = new System.Drawing.Point(96, 44);
			this.passTextBox.Name = "passTextBox";
			this.passTextBox.PasswordChar = '*';
			this.passTextBox.Size = new System.Drawing.Size(200, 19);
			this.passTextBox.TabIndex = 3;
			// 
			// acnt_OkBtn
			// 
			this.acnt_OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.acnt_OkBtn.Location = new System.Drawing.Point(112, 80);
			this.acnt_OkBtn.Name = "acnt_OkBtn";
			this.acnt_OkBtn.Size = new System.Drawing.Size(90, 27);
			this.acnt_OkBtn.TabIndex = 4;
			this.acnt_OkBtn.Text = "ＯＫ";
			this.acnt_OkBtn.UseVisualStyleBackColor = true;
			// 
			// acnt_cancelBtn
			// 
			this.acnt_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.acnt_cancelBtn.Location = new System.Drawing.Point(208, 80);
			this.acnt_cancelBtn.Name = "acnt_cancelBtn";
			this.acnt_cancelBtn.Size = new System.Drawing.Size(90, 27);
			this.acnt_cancelBtn.TabIndex = 5;
			this.acnt_cancelBtn.Text = "キャンセル";
			this.acnt_cancelBtn.UseVisualStyleBackColor = true;
			// 
			// AcntForm
			// 
			this.AcceptButton = this.acnt_OkBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.acnt_cancelBtn;
			this.ClientSize = new System.Drawing.Size(314, 122);
			this.Controls.Add(this.acnt_cancelBtn);
			this.Controls.Add(this.acnt_OkBtn);
			this.Controls.Add(this.passTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.userTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AcntForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ユーザパス設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public AcntForm() {
			InitializeComponent();
		}
	}
}
