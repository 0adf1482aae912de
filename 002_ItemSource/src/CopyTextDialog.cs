/*
 * Dialog that shows read-only, multiline text with a vertical scroll bar; the copy button puts
 * that text on the clipboard as plain text, and the close button ends the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>「計算書出力」ダイアログ・クラス</summary>
sealed class CopyTextDialog : Form {
	private IContainer components = null;
	private TextBox textBox;
	private Button closeButton;
	private Button copyButton;

	public CopyTextDialog() {
		InitializeComponent();
	}

	/// <summary>「閉じる」ボタンのクリック・イベントの処理をします。</summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void OnCloseClick(object sender, EventArgs e) {
		// ダイアログを OK で閉じる。
		DialogResult = DialogResult.OK;
	}

	/// <summary>「コピー」ボタンのクリック・イベントの処理をします。</summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void OnCopyClick(object sender, EventArgs e) {
		// The clipboard is cleared first, so nothing from an earlier copy in another format
		// remains next to the new text.
		System.Windows.Forms.Clipboard.Clear();
		System.Windows.Forms.Clipboard.SetText(textBox.Text,
			System.Windows.Forms.TextDataFormat.Text);
	}

	/// <summary>使用中のリソースをクリーン・アップします。</summary>
	/// <param name="disposing">アンマネージ・リソースとマネージ・リソースの
	/// クリーン・アップを行うときは true 。
	/// アンマネージ・リソースだけのクリーン・アップを行うときは false 。
	/// </param>
	protected override void Dispose(bool disposing) {
		// The designer container is disposed only on an explicit Dispose, not from a finalizer.
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region コンポーネント デザイナ生成のコード

	/// <summary>
	/// The border is fixed and maximizing is off, so the laid-out positions and sizes stay as set
	/// here.
	/// </summary>
	private void InitializeComponent() {
		this.textBox = new System.Windows.Forms.TextBox();
		this.closeButton = new System.Windows.Forms.Button();
		this.copyButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// textBox
		// 
		this.textBox.Location = new System.Drawing.Point(12, 26);
		this.textBox.Multiline = true;
		this.textBox.Name = "textBox";
		this.textBox.ReadOnly = true;
		this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textBox.Size = new System.Drawing.Size(468, 221);
		this.textBox.TabIndex = 0;
		// 
		// closeButton
		// 
		this.closeButton.Location = new System.Drawing.Point(192, 268);
		this.closeButton.Name = "closeButton";
		this.closeButton.Size = new System.Drawing.Size(75, 23);
		this.closeButton.TabIndex = 1;
		this.closeButton.Text = "閉じる(&O)";
		this.closeButton.UseVisualStyleBackColor = true;
		this.closeButton.Click += new System.EventHandler(this.OnCloseClick);
		// 
		// copyButton
		// 
		this.copyButton.Location = new System.Drawing.Point(390, 268);
		this.copyButton.Name = "copyButton";
		this.copyButton.Size = new System.Drawing.Size(90, 23);
		this.copyButton.TabIndex = 2;
		this.copyButton.Text = "クリップボード(&C)";
		this.copyButton.UseVisualStyleBackColor = true;
		this.copyButton.Click += new System.EventHandler(this.OnCopyClick);
		// 
		// CopyTextDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(492, 312);
		this.Controls.Add(this.copyButton);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.textBox);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.Name = "CopyTextDialog";
		this.Text = "計算書";
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
