/// <summary>
/// 項目の名前、アイコンまたは画像を表示するボタンの抽象コントロールです。
/// </summary>
internal abstract partial class ImageButtonControl : System.Windows.Forms.UserControl, IImageButton
{
	/// <summary>
	/// 項目名に使う既定のフォント。
	/// </summary>
	private static readonly System.Drawing.Font defaultFont = new System.Drawing.Font( StringResourceLoader.LookupString( -622430585 ), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( byte ) 128 );
	/// <summary>
	/// 操作情報。
	/// </summary>
	protected ListEntry model = null;
	/// <summary>
	/// true のとき、クリックで操作を実行せず、有効状態も追従しない。
	/// </summary>
	private bool isSelection;
	/// <summary>
	/// ボタンの表示の種類。
	/// </summary>
	private ButtonImageKind imageKind;
	/// <summary>
	/// ツールチップを表示するかどうか。
	/// </summary>
	private bool showToolTip;
	/// <summary>
	/// コンポーネントのコンテナ。
	/// </summary>
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// 表示するボタン。
	/// </summary>
	private System.Windows.Forms.Button button;
	/// <summary>
	/// 項目名を表示するツールチップ。
	/// </summary>
	private System.Windows.Forms.ToolTip toolTip;
    
	#region Constructor
	/// <summary>
	/// The public constructor chains to this private one, so the button and tooltip exist before
	/// ApplyAppearance sets them up.
	/// </summary>
	private ImageButtonControl()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// ボタンコントロールのインスタンスを初期化します。
	/// </summary>
	/// <param name="isSelection">クリックで操作を実行しないならば true。</param>
	/// <param name="naviItem">操作情報。</param>
	/// <param name="text">項目名。</param>
	/// <param name="reachFont">項目名のフォント。</param>
	/// <param name="reachImage">ボタンに表示される画像。</param>
	public ImageButtonControl( bool isSelection, ListEntry naviItem, string text, System.Drawing.Font reachFont, System.Drawing.Image reachImage ) 
		: this()
	{
		// The model has to be set before ApplyAppearance, which reads its index, image list, name
		// and enabled state.
		this.model = naviItem;
		this.isSelection = isSelection;
		this.ApplyAppearance( text, reachFont, reachImage );
		// Only non-selection buttons track the model's enabled state. The Disposed handler removes
		// that subscription so the model stops calling into a disposed control.
		if ( !this.isSelection ) {
			this.model.AddEnabledChangedHandler( OnModelEnabledChanged );
			this.Disposed += OnDisposed;
		}
	}
	#endregion
    
	#region Procedure

	/// <summary>
	/// 項目名を取得します。
	/// </summary>
	public string Caption
	{
		get { return this.model.GetName(); }
	}

	/// <summary>
	/// 項目のアイコン番号がイメージリストの範囲内にあるかどうかの値を取得します。
	/// </summary>
	public bool HasImageIndex
	{
		// True only when the index lies in [0, Count); for example, index 3 with 3 images gives
		// false.
		get { return 0 <= this.model.GetIndex() && this.model.GetIndex() < this.model.GetImageList().Images.Count; }
	}

	/// <summary>
	/// ボタンの表示の種類を取得します。
	/// </summary>
	public ButtonImageKind ImageKind
	{
		get { return this.imageKind; }
	}

	/// <summary>
	/// リソースを破棄します。
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// The components container owns the tooltip, so disposing it also disposes the tooltip.
		if ( disposing && ( this.components != null ) ) {
			this.components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// ボタンのサイズを取得します。
	/// </summary>
	public System.Drawing.Size ButtonSize()
	{
		return this.button.Size;
	}

	/// <summary>
	/// コントロールとボタンのサイズを設定します。
	/// </summary>
	/// <param name="size">サイズ。</param>
	public void SetButtonSize( System.Drawing.Size size )
	{
		// The control and the button are given the same size, so the button fills the control.
		this.Size = size;
		this.button.Size = size;
	}

	/// <summary>
	/// ボタンの表示を設定します。
	/// </summary>
	/// <param name="text">ボタンに書く項目名。</param>
	/// <param name="reachFont">項目名のフォント。</param>
	/// <param name="reachImage">ボタンに表示される画像。</param>
	public void ApplyAppearance( string text, System.Drawing.Font reachFont, System.Drawing.Image reachImage )
	{
		// InitializeComponent turned AutoSize on. Turning it off here keeps the size set through
		// SetButtonSize, 82x72 at first, instead of fitting the button to its content.
		this.button.AutoSize = false;
		if ( reachFont == null ) {
			this.button.Font = defaultFont;
		} else {
			this.button.Font = reachFont;
		}
		// A supplied image takes precedence over both text and the image list. The item name then
		// appears only in the tooltip.
		if ( reachImage != null ) {
			this.showToolTip = true;
			this.button.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.button.Text = string.Empty;
			this.button.ImageList = null;
			this.button.Image = reachImage;
            
			this.imageKind = ButtonImageKind.Image;
		} else {
			// A value of -1 means no image-list icon. An icon is chosen only when the text is
			// empty and the model's index is in range.
			int imageNumber = -1;
			if ( string.IsNullOrEmpty( text ) ) {
				// Both bounds are checked, so a negative or too-large index leaves imageNumber at
				// -1 and the button falls back to text.
				if ( this.model.GetIndex() >= 0 && this.model.GetIndex() < this.model.GetImageList().Images.Count ) {
					imageNumber = this.model.GetIndex();
				}
			}
			if ( imageNumber < 0 ) {
				// With neither text nor an icon, the model's name becomes the button text and the
				// tooltip is turned off, since the name is already visible.
				if ( string.IsNullOrEmpty( text ) ) {
					this.showToolTip = false;
					text = this.model.GetName();
				} else {
					this.showToolTip = true;
				}
				this.button.ImageList = null;
				this.button.Image = null;
				this.button.Text = text;
                
				this.imageKind = ButtonImageKind.Text;
			} else {
				this.showToolTip = true;
				this.button.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
				this.button.Text = string.Empty;
				this.button.Image = null;
				this.button.ImageList = this.model.GetImageList();
				this.button.ImageIndex = imageNumber;
                
				this.imageKind = ButtonImageKind.ImageList;
			}
		}
        
		// Selection buttons keep their current enabled state; other buttons copy the model's
		// state.
		if ( !this.isSelection ) {
			this.button.Enabled = this.model.GetEnabled();
		}
	}
    
	/// <summary>
	/// ボタンがクリックされた時に操作を実行する。
	/// </summary>
	private void OnButtonClick( object sender, System.EventArgs e )
	{
		// Selection buttons ignore clicks; other buttons pass the click's event args on to the
		// model.
		if ( !this.isSelection ) {
			this.model.OnSourceChanged( e );
		}
	}

	/// <summary>
	/// 関連付けられている項目の有効状態をボタンに反映する。
	/// </summary>
	private void OnModelEnabledChanged( object sender, System.EventArgs e )
	{
		this.button.Enabled = this.model.GetEnabled();
	}

	/// <summary>
	/// ボタンからカーソルが外れた時の処理。ツールチップを無効にする。
	/// </summary>
	private void OnButtonMouseLeave( object sender, System.EventArgs e )
	{
		// This mirrors OnButtonMouseEnter: both act only when showToolTip is true.
		if ( this.showToolTip ) {
			this.toolTip.Active = false;
		}
	}

	/// <summary>
	/// ボタンにカーソルをあてた時の処理。項目名をツールチップで表示する。
	/// </summary>
	private void OnButtonMouseEnter( object sender, System.EventArgs e )
	{
		if ( this.showToolTip ) {
			this.toolTip.Active = true;
			// The tooltip always shows the model's name, not the text passed to ApplyAppearance.
			this.toolTip.Show( this.model.GetName(), this.button );
		}
	}
	#endregion
    
	#region Genarate code

	/// <summary>
	/// コンポーネントの配置とコントロールのサイズを設定する
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.button = new System.Windows.Forms.Button();
		this.toolTip = new System.Windows.Forms.ToolTip( this.components );

		this.SuspendLayout();
		//
		// button
		//
		this.button.AutoSize = true;
		this.button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.button.Location = new System.Drawing.Point( 0, 0 );
		this.button.Name = StringResourceLoader.LookupString( -622429404 );
		this.button.Size = new System.Drawing.Size( 43, 21 );
		this.button.TabIndex = 1;
		this.button.Text = StringResourceLoader.LookupString( -622458212 );
		this.button.UseVisualStyleBackColor = true;
		this.button.Click += OnButtonClick;
		this.button.MouseEnter += OnButtonMouseEnter;
		this.button.MouseLeave += OnButtonMouseLeave;
		//
		// toolTip
		//
		this.toolTip.AutoPopDelay = 5000;
		this.toolTip.InitialDelay = 0;
		this.toolTip.ReshowDelay = 100;
		//
		// ImageButtonControl
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add( this.button );
		this.Name = StringResourceLoader.LookupString( -622424793 );
		this.SetButtonSize( new System.Drawing.Size( 82, 72 ) );
		this.ResumeLayout( false );
		this.PerformLayout();

	}
	#endregion

	#region Develope code
	/// <summary>
	/// These explicit interface members forward to the public members above; CanUseDefault reports
	/// HasImageIndex.
	/// </summary>
	System.Drawing.Size IImageButton.GetSize() { return this.ButtonSize(); }
	void IImageButton.SetItemSize( System.Drawing.Size value ) { this.SetButtonSize( value ); }
	System.Drawing.Point IImageButton.GetLocation() { return this.Location; }
	void IImageButton.SetItemLocation( System.Drawing.Point value ) { this.Location = value; }
	public string GetCaption() { return this.Caption; }
	ButtonImageKind IImageButton.GetImageKind() { return this.ImageKind; }
	bool IImageButton.CanUseDefault() { return this.HasImageIndex; }
	void IImageButton.SetContent( string text, System.Drawing.Font reachFont, System.Drawing.Image reachImage ) { this.ApplyAppearance( text, reachFont, reachImage ); }
	
	#endregion
    
	#region Event
	/// <summary>
	/// 破棄された時に項目のイベントハンドラを外す。
	/// </summary>
	private void OnDisposed( object sender, System.EventArgs e )
	{
		// This handler is attached only when isSelection is false, so it runs only for buttons
		// that registered the enabled-changed handler.
		this.model.RemoveEnabledChangedHandler( this.OnModelEnabledChanged );
	}
	#endregion
}
