/*
 * Shows one item as a push-style check button and keeps the two in step. Unless it is built as a
 * tool button, the control subscribes to the item's selection and enabled events and mirrors them
 * onto the button. A user check becomes a TryActivate request followed by a resync, so the button
 * ends up matching the item. ApplyLabel chooses whether the button shows an image, an image-list
 * entry or text. A hover tooltip gives the item name whenever the button is not showing that name
 * as text. The subscriptions are removed when the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 登録ボタンを表現するクラス
/// </summary>
internal abstract partial class CheckBoxControlBase : UserControl, IImageButton
{
	private System.ComponentModel.IContainer components;
	private CheckBox checkButton;
	private ToolTip toolTip;

	//参照
	protected ItemBase Source;

	//ツールボタンとして使用するフラグ
	private bool m_isToolButton;

	//ボタンに項目名のテキストがそのまま表示されていなければ true（ツールチップで項目名を示す）
	private bool m_valid;
	/// <summary>
	/// Which of the three display modes ApplyLabel last chose; DisplayKind reads it back.
	/// </summary>
	private ButtonImageKind m_useInfoKind;
	/// <summary>
	/// 項目の状態をUIに反映している間ならtrue
	/// </summary>
	private bool m_refSelfUpdating;

	private CheckBoxControlBase()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Source and m_isToolButton are set before ApplyLabel because ApplyLabel reads both.
	/// </summary>
	public CheckBoxControlBase(bool isToolButton, ItemBase source, string name, Font font, Image image) 
		: this()
	{
		this.Source = source;

		//ツールボタン
		this.m_isToolButton = isToolButton;

		//ImageとTextが必要
		this.ApplyLabel(name, font, image);

		//アプリケーション固有のツール
		if (this.m_isToolButton)
		{
			// A tool button toggles freely and starts unchecked; CheckButton_CheckedChange returns
			// early for it, so the item is never activated from it.
			checkButton.AutoCheck = true;
			checkButton.Checked = false;
		}
		//アプリケーション固有のツール以外
		else
		{
			this.Source.AddSelectionChanged(new EventHandler<EventArgs>(this.Source_SelectionChanged));
			this.Source.AddEnabledChanged(new EventHandler<EventArgs>(this.Source_EnabledChanged));

			//イベントhandler
			this.Disposed += new EventHandler(this.CheckBoxControlBase_Disposed);
		}
	}

	/// <summary>
	/// 使用中のリソースをすべてクリーンアップします。
	/// </summary>
	/// <param name="disposing"></param>
	protected override void Dispose(bool disposing)
	{
		// components owns the tooltip, so disposing it also disposes the tooltip.
		if (disposing == true && this.components != null)
			this.components.Dispose();
		base.Dispose(disposing);
	}

	#region Windows フォーム デザイナで生成されたコード

	/// <summary>
	/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		this.checkButton = new System.Windows.Forms.CheckBox();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.SuspendLayout();
		// 
		// checkButton
		// 
		this.checkButton.Appearance = System.Windows.Forms.Appearance.Button;
		this.checkButton.Location = new System.Drawing.Point(0, 0);
		this.checkButton.Name = "checkButton";
		this.checkButton.Size = new System.Drawing.Size(46, 36);
		this.checkButton.TabIndex = 1;
		this.checkButton.Text = "テキスト";
		this.checkButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.checkButton.UseVisualStyleBackColor = true;
		this.checkButton.CheckedChanged += new System.EventHandler(this.CheckButton_CheckedChange);
		this.checkButton.MouseEnter += new System.EventHandler(this.CheckButton_MouseEnter);
		this.checkButton.MouseLeave += new System.EventHandler(this.CheckButton_MouseLeave);
		// 
		// toolTip
		// 
		this.toolTip.AutoPopDelay = 5000;
		this.toolTip.InitialDelay = 0;
		this.toolTip.ReshowDelay = 100;
		// 
		// UserButton
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.checkButton);
		this.Name = "UserButton";
		this.ApplySize(new Size(54, 42));
		this.ResumeLayout(false);

	}

	#endregion

	//フォントが指定されていないときの規定のフォント
	static Font DefaultFont = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));

	#region IImageButton メンバ

	public String Caption
	{
		get { return this.Source.GetName(); }
	}

	public bool ImageSelfSwitching
	{
		// Example: index 2 with five images gives true; index -1 or 5 gives false.
		get { return (0 <= this.Source.GetIndex()) && (this.Source.GetIndex() < this.Source.GetImageList().Images.Count); }
	}

	public ButtonImageKind DisplayKind
	{
		get { return this.m_useInfoKind; }
	}

	public Size GetBoxSize()
	{
		return this.checkButton.Size;
	}

	public void ApplySize(Size value)
	{
		// The control and its inner button always get the same size, so the button fills the
		// control.
		this.Size = value;
		this.checkButton.Size = value;
	}

	Size IImageButton.GetSize()
	{
		return this.GetBoxSize();
	}

	void IImageButton.SetItemSize(Size value)
	{
		this.ApplySize(value);
	}

	Point IImageButton.GetLocation()
	{
		return this.Location;
	}

	void IImageButton.SetItemLocation(Point value)
	{
		this.Location = value;
	}

	string IImageButton.GetCaption()
	{
		return this.Caption;
	}

	ButtonImageKind IImageButton.GetImageKind()
	{
		return this.DisplayKind;
	}

	bool IImageButton.CanUseDefault()
	{
		return this.ImageSelfSwitching;
	}

	void IImageButton.SetContent(string text, Font font, Image image)
	{
		this.ApplyLabel(text, font, image);
	}

	#endregion

	public void ApplyLabel(string text, Font font, Image image)
	{
		//フォントを作る
		this.checkButton.AutoSize = false;
		if (font == null)
			this.checkButton.Font = CheckBoxControlBase.DefaultFont;
		else
			this.checkButton.Font = font;
		//画像管理手法
		if (image != null)
		{
			m_valid = true;
			this.checkButton.FlatStyle = FlatStyle.Standard;
			this.checkButton.Text = string.Empty;
			this.checkButton.ImageList = null;
			this.checkButton.Image = image;
			this.m_useInfoKind = ButtonImageKind.Image;
		}
		else
		{
			// An image-list entry is used only when no text was given and the item's index is in
			// range; otherwise imageIndex stays -1 and the text path runs.
			int imageIndex = -1;
			if (string.IsNullOrEmpty(text))
			{
				if (0 <= this.Source.GetIndex() && this.Source.GetIndex() < this.Source.GetImageList().Images.Count)
					imageIndex = this.Source.GetIndex();
			}
			if (imageIndex < 0)
			{
				if (string.IsNullOrEmpty(text))
				{
					// With no text the item name itself is shown, so the tooltip is switched off.
					m_valid = false;
					text = this.Source.GetName();
				}
				else
				{
					m_valid = true;
				}
				this.checkButton.ImageList = null;
				this.checkButton.Image = null;
				this.checkButton.Text = text;
				this.m_useInfoKind = ButtonImageKind.Text;
			}
			else
			{
				m_valid = true;
				this.checkButton.FlatStyle = FlatStyle.Standard;
				this.checkButton.Text = string.Empty;
				this.checkButton.Image = null;
				this.checkButton.ImageList = this.Source.GetImageList();
				this.checkButton.ImageIndex = imageIndex;
				this.m_useInfoKind = ButtonImageKind.ImageList;
			}
		}

		//アプリケーション固有のツール以外
		if (!this.m_isToolButton)
		{
			//項目の状態を反映する
			try
			{
				// The flag makes CheckButton_CheckedChange ignore the CheckedChanged that the next
				// line raises; finally clears it even if a call throws.
				m_refSelfUpdating = true;
				this.checkButton.Checked = this.Source.IsItemSelected();
				// While the item is selected AutoCheck is off, so clicking cannot uncheck its
				// button.
				this.checkButton.AutoCheck = !this.Source.IsItemSelected();
				this.checkButton.Enabled = this.Source.IsEnabled();
			}
			finally
			{
				m_refSelfUpdating = false;
			}
		}
	}

	/// <summary>
	/// 項目の有効状態の変更に同期する(AddEnabledChangedで接合してます)
	/// </summary>
	private void Source_EnabledChanged(object sender, EventArgs e)
	{
		this.checkButton.Enabled = this.Source.IsEnabled();

		return;
	}

	/// <summary>
	/// ベース
	/// </summary>
	private void CheckButton_MouseLeave(object sender, EventArgs e)
	{
		//テキストが隠れている場合
		if (m_valid == true)
			//Tipし終わったら
			this.toolTip.Active = false;
	}

	private void CheckButton_MouseEnter(object sender, EventArgs e)
	{
		//テキストが隠れている場合
		if (m_valid == true)
		{
			//ToolTip有効
			this.toolTip.Active = true;
			//Showの前にEnableにする必要あり
			this.toolTip.Show(this.Source.GetName(), this.checkButton);
		}
	}

	/// <summary>
	/// ボタンが押されたら項目をカレントにする（ツールボタンと項目状態の反映中は何もしない）
	/// </summary>
	private void CheckButton_CheckedChange(object sender, EventArgs e)
	{
		if (m_refSelfUpdating || this.m_isToolButton)
			return;
		// TryActivate runs only on a check; the resync then sets the button to IsItemSelected,
		// undoing the check if the item did not become selected.
		if (this.checkButton.Checked)
			this.Source.TryActivate();
		//項目の状態に戻す（カレントにできなかった場合）
		this.Source_SelectionChanged(sender, e);
	}

	/// <summary>
	/// 項目のカレント状態の変更に同期する
	/// </summary>
	private void Source_SelectionChanged(object sender, EventArgs e)
	{
		try
		{
			m_refSelfUpdating = true;
			this.checkButton.Checked = this.Source.IsItemSelected();
			this.checkButton.AutoCheck = !this.Source.IsItemSelected();
		}
		finally
		{
			m_refSelfUpdating = false;
		}
	}

	private void CheckBoxControlBase_Disposed(object sender, EventArgs e)
	{
		//接合解除
		this.Source.RemoveSelectionChanged(new EventHandler<EventArgs>(this.Source_SelectionChanged));
		this.Source.RemoveEnabledChanged(new EventHandler<EventArgs>(this.Source_EnabledChanged));
	}
}
