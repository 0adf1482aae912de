/*
 * Borderless, topmost 650 by 350 splash window that shows a bitmap from AppResources as its
 * background. It writes the product version into the logo picture box when the form is first shown
 * and again on each repaint of that box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SplashForm : Form {
	#region  フォーム内部ui
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.PictureBox pictureLogo;
	private System.Windows.Forms.PictureBox pictureMessage;
	
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}

		base.Dispose(disposing);
	}
	
	public SplashForm() {
		InitializeComponent();
	}
	
	private void InitializeComponent() {
		this.pictureLogo = new System.Windows.Forms.PictureBox();
		this.pictureMessage = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureMessage)).BeginInit();
		this.SuspendLayout();
		// 
		// pictureLogo
		// 
		this.pictureLogo.BackColor = System.Drawing.Color.Transparent;
		this.pictureLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.pictureLogo.Location = new System.Drawing.Point(426, 136);
		this.pictureLogo.Margin = new System.Windows.Forms.Padding(0);
		this.pictureLogo.Name = "pictureLogo";
		this.pictureLogo.Size = new System.Drawing.Size(215, 27);
		this.pictureLogo.TabIndex = 1;
		this.pictureLogo.TabStop = false;
		this.pictureLogo.UseWaitCursor = true;
		this.pictureLogo.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureLogo_Paint);
		// 
		// pictureMessage
		// 
		this.pictureMessage.BackColor = System.Drawing.Color.Transparent;
		this.pictureMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.pictureMessage.Location = new System.Drawing.Point(359, 52);
		this.pictureMessage.Margin = new System.Windows.Forms.Padding(0);
		this.pictureMessage.Name = "pictureMessage";
		this.pictureMessage.Size = new System.Drawing.Size(282, 84);
		this.pictureMessage.TabIndex = 2;
		this.pictureMessage.TabStop = false;
		this.pictureMessage.UseWaitCursor = true;
		// 
		// Splash
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackgroundImage = (System.Drawing.Image)AppResources.GetFirstBitmap();
		this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.ClientSize = new System.Drawing.Size(650, 350);
		this.ControlBox = false;
		this.Controls.Add(this.pictureMessage);
		this.Controls.Add(this.pictureLogo);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "Splash";
		this.ShowIcon = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.TopMost = true;
		this.UseWaitCursor = true;
		this.Shown += new System.EventHandler(this.Splash_Shown);
		((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureMessage)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	#region バージョン表示
	private void Splash_Shown(object sender, EventArgs e) {
		Application.DoEvents();
		ShowVersion();
	}

	private void pictureLogo_Paint(object sender, PaintEventArgs e) {
		ShowVersion();
	}

	/// <summary>
	/// バージョンを表示する
	/// </summary>
	private void ShowVersion() {
		using (Graphics grfx = pictureLogo.CreateGraphics()) {
			using (System.Drawing.FontFamily fontfamily = new System.Drawing.FontFamily("ＭＳ ゴシック")) {
				using (var font = new Font(fontfamily, 15f)) {
					string wText = "Ver" + Application.ProductVersion;
					Size w最大領域 = new Size(int.MaxValue, int.MaxValue);
					
					Size 文字列の物理的大きさ = TextRenderer.MeasureText(wText, font, w最大領域, TextFormatFlags.NoPadding);

					// x right-aligns the text within the logo box: a 215-pixel box and 120-pixel
					// text give x = 95, and y = -3 lifts the text slightly.
					var		wPointF = new PointF(pictureLogo.Width - 文字列の物理的大きさ.Width * 100 / 100 , -3);
					grfx.DrawString(wText, font, Brushes.White, wPointF);
				}
			}
		}
	}
	#endregion
}
