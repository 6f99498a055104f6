/*
 * Provides a fixed, centred progress window without a control box, showing a set title and a
 * read-only message line, plus helpers for modal error and information boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace rz30PlgConvOne
{
	public class frmMess : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// These are internal, so other classes in the assembly can set the texts.
		/// </summary>
		internal System.Windows.Forms.TextBox txt_Title;
		internal System.Windows.Forms.TextBox txt_Message;

		public frmMess()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txt_Message = new System.Windows.Forms.TextBox();
			this.txt_Title = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txt_Message
			// 
			this.txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_Message.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_Message.Location = new System.Drawing.Point(1, 46);
			this.txt_Message.Name = "txt_Message";
			this.txt_Message.ReadOnly = true;
			this.txt_Message.Size = new System.Drawing.Size(584, 21);
			this.txt_Message.TabIndex = 0;
			this.txt_Message.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txt_Title
			// 
			this.txt_Title.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_Title.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_Title.Location = new System.Drawing.Point(12, 4);
			this.txt_Title.Name = "txt_Title";
			this.txt_Title.ReadOnly = true;
			this.txt_Title.Size = new System.Drawing.Size(560, 29);
			this.txt_Title.TabIndex = 1;
			this.txt_Title.Text = "レセプト個別データ変換処理中！";
			this.txt_Title.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmMess
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 78);
			this.ControlBox = false;
			this.Controls.Add(this.txt_Title);
			this.Controls.Add(this.txt_Message);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "frmMess";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "レセプト個別データ変換";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		public void dspErrMsg( string msg )
		{
			// This is modal and blocks until OK is pressed.
			MessageBox.Show( msg, "エラーメッセージ", MessageBoxButtons.OK , MessageBoxIcon.Error );
		}
		public void dspInfoMsg( string msg )
		{
			MessageBox.Show( msg, "確認メッセージ", MessageBoxButtons.OK , MessageBoxIcon.Information );
		}


	}
}
