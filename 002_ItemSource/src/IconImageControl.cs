/*
 * A user control that only hosts an ImageList of eight color-keyed icons loaded from its
 * resources; disposing it disposes the container that owns that ImageList.
 */
using System.Windows.Forms;

internal sealed class IconImageControl : UserControl
{
    public IconImageControl()
    {
        InitializeComponent();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (_Container != null))
        {
            _Container.Dispose();
        }
        base.Dispose(disposing);
    }
    //フォームデザイナに必要なメソッドです。
    //このメソッドの内容をコード エディタで変更しないでください。
    private void InitializeComponent()
    {
        this._Container = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconImageControl));
        this.IconImages = new System.Windows.Forms.ImageList(this._Container);
        this.SuspendLayout();
        //
        //IconImages
        //
        this.IconImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
        this.IconImages.TransparentColor = System.Drawing.Color.Transparent;
        this.IconImages.Images.SetKeyName(0, "Magenta.png");
        this.IconImages.Images.SetKeyName(1, "Red.png");
        this.IconImages.Images.SetKeyName(2, "Orange.png");
        this.IconImages.Images.SetKeyName(3, "Yellow.png");
        this.IconImages.Images.SetKeyName(4, "Green.png");
        this.IconImages.Images.SetKeyName(5, "Blue.png");
        this.IconImages.Images.SetKeyName(6, "Navy.png");
        this.IconImages.Images.SetKeyName(7, "Purple.png");
        //
        //IconImageControl
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "LangTable";
        this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer _Container;

    public System.Windows.Forms.ImageList IconImages;
}
