/*
 * Drives a modal dialog that edits a copy of a watermark text item in one of three faces: default,
 * caption text with a font, or an image loaded from a file. A preview control from
 * ToolItemRegistry sits in the empty area beside the inputs. It is re-rendered as the radios,
 * caption, font, image and size change, and LayoutPreview centres it or grows the form to fit. The
 * updating flag lets code write into controls without their change handlers echoing back into the
 * preview. On OK the chosen face is written into CurrentWatermark, and a new image is saved to the
 * work folder and added to the caller's image dictionary under a new key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

sealed internal partial class WatermarkForm : Form
{
	/// <summary>
	/// Designer size of the form; LayoutPreview starts from it each time, so the form can shrink
	/// back as well as grow.
	/// </summary>
	private Size originalSize;
	/// <summary>
	/// Free area right of the caption box and below the size group, inset by 6 px, measured once
	/// from the designer layout before any resize.
	/// </summary>
	private Rectangle previewArea;

	private EditorHost host;
	public Project.TextItem CurrentWatermark;
	/// <summary>
	/// The caller's dictionary, held by reference; okButton_Click adds to it, so new entries are
	/// visible to the caller.
	/// </summary>
	private Dictionary<int, Project.PageImage> images;

	private IImageButton previewButton;
	/// <summary>
	/// Image for the image face: the decoded picture plus the raw bytes that okButton_Click
	/// compares and writes.
	/// </summary>
	private Project.PageImage selectedImage;

	/// <summary>
	/// True while code itself sets control values; the value and text handlers, and the preview
	/// part of UpdateControlStates, return early while it is set.
	/// </summary>
	private bool updating;

	public WatermarkForm()
	{
		this.InitializeComponent();
		this.originalSize = this.Size;
		this.previewArea = new Rectangle(this.captionBox.Right + 6, this.sizeGroup.Bottom + 6, this.ClientSize.Width - this.captionBox.Right - 12, this.ClientSize.Height - this.sizeGroup.Bottom - 12);
	}

	public WatermarkForm(EditorHost editorHost, Project.TextItem scr, Dictionary<int, Project.PageImage> src)
		: this()
	{
		this.host = editorHost;
		// Edits go to the object returned by Clone, not to scr; the caller reads CurrentWatermark
		// after OK.
		this.CurrentWatermark = scr.Clone();
		this.images = src;

		this.previewButton = ToolItemRegistry.CreateItemContentByKey(this.CurrentWatermark.Label, this.host, this.CurrentWatermark.Caption, this.CurrentWatermark.TextFont, this.CurrentWatermark.GetImage(this.images));

		// Without a preview control every input and OK are disabled, and the handlers later skip
		// work on their null checks.
		if (this.previewButton == null)
		{
			this.defaultRadio.Enabled = false;
			this.textRadio.Enabled = false;
			this.imageRadio.Enabled = false;
			this.fontButton.Enabled = false;
			this.captionBox.Enabled = false;
			this.fileButton.Enabled = false;
			this.applySizeButton.Enabled = false;
			this.okButton.Enabled = false;
		}
		else
		{
			this.previewButton.SetItemSize(this.CurrentWatermark.Extent);

			// Only a UserControl is hosted and positioned; any other preview still gets its size
			// and content but is not placed on this form.
			UserControl obj = this.previewButton as UserControl;

			if (obj != null)
			{
				this.previewButton.SetItemLocation(this.previewArea.Location);

				this.Controls.Add(obj);

				this.LayoutPreview();
			}

			this.nameBox.Text = this.previewButton.GetCaption();

			try
			{
				this.updating = true;

				this.widthBox.Value = this.CurrentWatermark.Extent.Width;
				this.heightBox.Value = this.CurrentWatermark.Extent.Height;

				if (this.previewButton.GetImageKind() == ButtonImageKind.Image)
				{
					Project.PageImage sample;

					// Copying the fields into a new PageImage means SelectImageFile later
					// overwrites this copy, never the dictionary entry.
					if (this.images.TryGetValue(this.CurrentWatermark.ImageId, out sample))
					{
						this.selectedImage = new Project.PageImage();

						this.selectedImage.SourcePath = sample.SourcePath;
						this.selectedImage.Picture = sample.Picture;
						this.selectedImage.Data = sample.Data;
					}
				}

				// These Checked assignments fire the radio handlers, which update enabled states
				// but, with updating set, leave the preview content alone.
				this.defaultRadio.Enabled = this.previewButton.CanUseDefault();
				this.defaultRadio.Checked = this.previewButton.GetImageKind() == ButtonImageKind.ImageList;

				this.textRadio.Checked = this.previewButton.GetImageKind() == ButtonImageKind.Text;

				this.fontButton.Enabled = this.previewButton.GetImageKind() == ButtonImageKind.Text;
				this.captionBox.Enabled = this.previewButton.GetImageKind() == ButtonImageKind.Text;
				this.captionBox.Text = string.IsNullOrEmpty(this.CurrentWatermark.Caption) ? this.previewButton.GetCaption() : this.CurrentWatermark.Caption;

				this.imageRadio.Checked = this.previewButton.GetImageKind() == ButtonImageKind.Image;

				this.fileButton.Enabled = this.previewButton.GetImageKind() == ButtonImageKind.Image;
				this.applySizeButton.Text = (this.previewButton.GetImageKind() == ButtonImageKind.Text) ? "削除" : "設定";

			}
			finally
			{
				this.updating = false;
			}
		}
	}

	private static Font defaultFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);

	/// <summary>
	/// Centres the preview inside previewArea on each axis where it fits, otherwise enlarges the
	/// form by the overflow. Example: area width 200 and extent width 120 give an X offset of 40;
	/// extent width 250 widens the form by 50 and keeps X at the area's left edge.
	/// </summary>
	private void LayoutPreview()
	{
		Size size = this.originalSize;
		Point location = this.previewArea.Location;

		if (this.CurrentWatermark.Extent.Width <= this.previewArea.Width)
		{
			location.X += (this.previewArea.Width - this.CurrentWatermark.Extent.Width) / 2;
		}
		else
		{
			size.Width += this.CurrentWatermark.Extent.Width - this.previewArea.Width;
		}

		if (this.CurrentWatermark.Extent.Height <= this.previewArea.Height)
		{
			location.Y += (this.previewArea.Height - this.CurrentWatermark.Extent.Height) / 2;
		}
		else
		{
			size.Height += this.CurrentWatermark.Extent.Height - this.previewArea.Height;
		}

		this.Size = size;

		this.previewButton.SetItemLocation(location);
	}

	private void widthBox_Enter(object sender, EventArgs e)
	{
		new ControlRefreshTimer(this.widthBox);
	}

	private void heightBox_Enter(object sender, EventArgs e)
	{
		new ControlRefreshTimer(this.heightBox);
	}

	private void defaultRadio_CheckedChanged(object sender, EventArgs e)
	{
		this.UpdateControlStates();
	}

	private void textRadio_CheckedChanged(object sender, EventArgs e)
	{
		this.UpdateControlStates();
	}

	private void imageRadio_CheckedChanged(object sender, EventArgs e)
	{
		this.UpdateControlStates();
	}

	/// <summary>
	/// Enables the inputs of the chosen face and shows that face on the preview button.
	/// </summary>
	private void UpdateControlStates()
	{
		this.fontButton.Enabled = this.textRadio.Checked;
		this.captionBox.Enabled = this.textRadio.Checked;
		this.fileButton.Enabled = this.imageRadio.Checked;
		this.applySizeButton.Text = this.textRadio.Checked ? "削除" : "設定";

		// Enabled states follow the radios even while updating is set; only the preview content is
		// held back.
		if (this.updating || this.previewButton == null)
		{
			return;
		}

		// The default face passes all nulls; the image face with no image chosen yet leaves the
		// preview as it was.
		if (this.defaultRadio.Checked)
		{
			this.previewButton.SetContent(null, null, null);
		}
		else if (this.textRadio.Checked)
		{
			this.previewButton.SetContent(this.captionBox.Text, this.CurrentWatermark.TextFont, null);
		}
		else if (this.imageRadio.Checked && this.selectedImage != null)
		{
			this.previewButton.SetContent(null, null, this.selectedImage.Picture);
		}
	}

	private void captionBox_TextChanged(object sender, EventArgs e)
	{
		if (this.updating || this.previewButton == null || !this.textRadio.Checked)
		{
			return;
		}

		this.previewButton.SetContent(this.captionBox.Text, this.CurrentWatermark.TextFont, null);
	}

	private void widthBox_ValueChanged(object sender, EventArgs e)
	{
		if (this.updating || this.previewButton == null)
		{
			return;
		}

		// Writes straight into Extent and then re-lays out; programmatic writes under updating
		// skip this, so applySizeButton_Click can set both boxes before a single resize.
		this.CurrentWatermark.Extent.Width = (int)this.widthBox.Value;
		this.previewButton.SetItemSize(this.CurrentWatermark.Extent);
		this.LayoutPreview();
	}

	private void heightBox_ValueChanged(object sender, EventArgs e)
	{
		if (this.updating || this.previewButton == null)
		{
			return;
		}

		this.CurrentWatermark.Extent.Height = (int)this.heightBox.Value;
		this.previewButton.SetItemSize(this.CurrentWatermark.Extent);
		this.LayoutPreview();
	}

	private void SelectImageFile()
	{
		OpenFileDialog ofd = new OpenFileDialog();

		// The project's PrintNotes holds the last folder used; it seeds the dialog and is updated
		// after a pick even if the file then fails to load.
		if (!string.IsNullOrEmpty(this.host.GetProject().PrintNotes))
		{
			ofd.InitialDirectory = this.host.GetProject().PrintNotes;
		}

		ofd.Filter = "BMPファイル(*.bmp)|*.bmp|" +
					 "GIFファイル(*.gif)|*.gif|" +
					 "JPEGファイル(*.jpg)|*.jpg|" +
					 "PNGファイル(*.png)|*.png|" +
					 "EMFファイル(*.emf)|*.emf|" +
					 "コンテンツ署名ファイル(*.p7s)|*.p7s|" +
					 "すべてのファイル(*.*)|*.*";

		ofd.FilterIndex = 6;

		if (ofd.ShowDialog() == DialogResult.OK)
		{
			this.host.GetProject().PrintNotes = Path.GetDirectoryName(ofd.FileName);

			try
			{
				// The whole file is kept as bytes, so OK can compare it with stored images and
				// write it out unchanged; the image is decoded from a memory copy of those bytes.
				FileStream fs = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read);
				byte[] b = new byte[fs.Length];
 
				fs.Read(b, 0, (int)fs.Length);
				fs.Close();

				Image img = Image.FromStream(new MemoryStream(b));

				if (img == null)
				{
					MessageBox.Show("イメージファイル形式ではありません。", "LorveNix", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				if (this.selectedImage == null)
				{
					this.selectedImage = new Project.PageImage();
				}

				this.selectedImage.SourcePath = Path.GetFileName(ofd.FileName);
				this.selectedImage.Picture = img;
				this.selectedImage.Data = b;

				this.previewButton.SetContent(null, null, img);
			}
			catch
			{
				MessageBox.Show("イメージファイル形式ではありません。", "LorveNix", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}

	private void fontButton_Click(object sender, EventArgs e)
	{
		// With no font set yet, the dialog opens on the shared defaultFont.
		if (this.CurrentWatermark.TextFont == null)
		{
			this.fontDialog.Font = defaultFont;
		}
		else
		{
			this.fontDialog.Font = this.CurrentWatermark.TextFont;
		}

		if (this.fontDialog.ShowDialog() == DialogResult.OK)
		{
			this.CurrentWatermark.TextFont = this.fontDialog.Font;
			this.previewButton.SetContent(this.captionBox.Text, this.CurrentWatermark.TextFont, null);
		}
	}

	private void fileButton_Click(object sender, EventArgs e)
	{
		this.SelectImageFile();
	}

	/// <summary>
	/// Resets the size. The default and text faces get 46×36. The image face gets the picture size
	/// plus 6 px per axis, clamped to the boxes' range of 10..999 from the designer. Example: a
	/// 30×2 picture gives 36×10, since 2+6 is below the minimum.
	/// </summary>
	private void applySizeButton_Click(object sender, EventArgs e)
	{
		try
		{
			// Set so that writing both box values below does not trigger per-axis resizes; the
			// finally clears it on the early return too.
			this.updating = true;

			if (this.defaultRadio.Checked)
			{
				this.CurrentWatermark.Extent = new Size(46, 36);
			}
			else if (this.textRadio.Checked)
			{
				this.CurrentWatermark.Extent = new Size(46, 36);
			}
			else if (this.imageRadio.Checked && this.selectedImage != null)
			{
				Size imgSz = this.selectedImage.Picture.Size;

				if ((imgSz.Width + 6) < this.widthBox.Minimum)
				{
					this.CurrentWatermark.Extent.Width = (int)this.widthBox.Minimum;
				}
				else if ((imgSz.Width + 6) > this.widthBox.Maximum)
				{
					this.CurrentWatermark.Extent.Width = (int)this.widthBox.Maximum;
				}
				else
				{
					this.CurrentWatermark.Extent.Width = this.selectedImage.Picture.Size.Width + 6;
				}

				imgSz = this.selectedImage.Picture.Size;

				if ((imgSz.Height + 6) < this.heightBox.Minimum)
				{
					this.CurrentWatermark.Extent.Height = (int)this.heightBox.Minimum;
				}
				else if ((imgSz.Height + 6) > this.heightBox.Maximum)
				{
					this.CurrentWatermark.Extent.Height = (int)this.heightBox.Maximum;
				}
				else
				{
					this.CurrentWatermark.Extent.Height = this.selectedImage.Picture.Size.Height + 6;
				}
			}
			else
			{
				// An image face without a picture leaves the size unchanged.
				return;
			}

			this.widthBox.Value = this.CurrentWatermark.Extent.Width;
			this.heightBox.Value = this.CurrentWatermark.Extent.Height;

			this.previewButton.SetItemSize(this.CurrentWatermark.Extent);
			this.LayoutPreview();
		}
		finally
		{
			this.updating = false;
		}
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		this.DialogResult = DialogResult.Cancel;
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		// Caption, font and ImageId are cleared for faces not in use, while the text face keeps
		// its chosen font; any other state cancels the dialog.
		if (this.defaultRadio.Checked)
		{
			this.CurrentWatermark.Caption = null;
			this.CurrentWatermark.TextFont = null;
			this.CurrentWatermark.ImageId = 0;
		}
		else if (this.textRadio.Checked)
		{
			this.CurrentWatermark.Caption = this.captionBox.Text;
			this.CurrentWatermark.ImageId = 0;
		}
		else if (this.imageRadio.Checked && this.selectedImage != null)
		{
			this.CurrentWatermark.Caption = null;
			this.CurrentWatermark.TextFont = null;

			// Simple image.

			int num = 0;
			bool find = false;

			// One pass finds the largest key and also looks for an entry with byte-identical data.
			// On a match the loop breaks and that key is reused. Example: keys 1 and 3 with no
			// match give a new key of 4.
			foreach (KeyValuePair<int, Project.PageImage> kv in this.images)
			{
				if (num < kv.Key)
				{
					num = kv.Key;
				}

				if (this.selectedImage.Data.Length == kv.Value.Data.Length)
				{
					find = true;

					for (int i = 0; i < this.selectedImage.Data.Length; i++)
					{
						if (this.selectedImage.Data[i] != kv.Value.Data[i])
						{
							find = false;
							break;
						}
					}

					if (find)
					{
						this.CurrentWatermark.ImageId = kv.Key;
						break;
					}
				}
			}

			if (!find)
			{
				string folder = Project.GetWorkFolderPath();

				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}

				string path = Path.Combine(folder, this.selectedImage.SourcePath);
				string orig = this.selectedImage.SourcePath;

				int cnt = 1;

				// Appends a counter before the extension until the name is free: logo.png, then
				// logo1.png, logo2.png.
				while (File.Exists(path))
				{
					this.selectedImage.SourcePath = Path.GetFileNameWithoutExtension(orig) + cnt.ToString() + Path.GetExtension(orig);

					cnt++;

					path = Path.Combine(folder, this.selectedImage.SourcePath);
				}

				try
				{
					// CreateNew fails rather than overwrite; any write failure cancels the dialog
					// without adding the image.
					FileStream fs = new FileStream(path, FileMode.CreateNew);

					fs.Write(this.selectedImage.Data, 0, this.selectedImage.Data.Length);
					fs.Close();
				}
				catch
				{
					this.DialogResult = DialogResult.Cancel;
					return;
				}

				// The new key is one above the largest existing key, or 1 for an empty dictionary.
				this.images.Add(num + 1, this.selectedImage);

				this.CurrentWatermark.ImageId = num + 1;
			}
		}
		else
		{
			this.DialogResult = DialogResult.Cancel;
			return;
		}

		this.DialogResult = DialogResult.OK;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	private IContainer components;
	private RadioButton defaultRadio;
	private RadioButton textRadio;
	private TextBox captionBox;
	private Button fontButton;
	private RadioButton imageRadio;
	private NumericUpDown widthBox;
	private Label timesLabel;
	private NumericUpDown heightBox;
	private Label pixelLabel;
	private GroupBox sizeGroup;
	private Button cancelButton;
	private Button okButton;
	private TextBox nameBox;
	private Button fileButton;
	private Button applySizeButton;
	private FontDialog fontDialog;

	/// <summary>
	/// Designer layout: builds and places the controls and wires their handlers. It also sets both
	/// size boxes to the range 10..999, starting at 999, through decimal's int[] constructor.
	/// </summary>
	private void InitializeComponent()
	{
		this.defaultRadio = new RadioButton();
		this.textRadio = new RadioButton();
		this.captionBox = new TextBox();
		this.fontButton = new Button();
		this.imageRadio = new RadioButton();
		this.widthBox = new NumericUpDown();
		this.timesLabel = new Label();
		this.heightBox = new NumericUpDown();
		this.pixelLabel = new Label();
		this.sizeGroup = new GroupBox();
		this.applySizeButton = new Button();
		this.cancelButton = new Button();
		this.okButton = new Button();
		this.nameBox = new TextBox();
		this.fileButton = new Button();
		this.fontDialog = new FontDialog();
		((ISupportInitialize)(this.widthBox)).BeginInit();
		((ISupportInitialize)(this.heightBox)).BeginInit();
		this.sizeGroup.SuspendLayout();
		this.SuspendLayout();
		this.defaultRadio.AutoSize = true;
		this.defaultRadio.Location = new Point(0x27, 0x49);
		this.defaultRadio.Name = "hwa";
		this.defaultRadio.Size = new Size(110, 0x11);
		this.defaultRadio.TabIndex = 0;
		this.defaultRadio.TabStop = true;
		this.defaultRadio.Text = "デフォルト(D)";
		this.defaultRadio.UseVisualStyleBackColor = true;
		this.defaultRadio.CheckedChanged += new EventHandler(this.defaultRadio_CheckedChanged);
		this.textRadio.AutoSize = true;
		this.textRadio.Location = new Point(0x27, 0x75);
		this.textRadio.Name = "hwb";
		this.textRadio.Size = new Size(0x41, 0x11);
		this.textRadio.TabIndex = 3;
		this.textRadio.TabStop = true;
		this.textRadio.Text = "文字列(W)";
		this.textRadio.UseVisualStyleBackColor = true;
		this.textRadio.CheckedChanged += new EventHandler(this.textRadio_CheckedChanged);
		this.captionBox.Location = new Point(140, 0x75);
		this.captionBox.Multiline = true;
		this.captionBox.Name = "gue";
		this.captionBox.Size = new Size(0x75, 0x55);
		this.captionBox.TabIndex = 4;
		this.captionBox.TextChanged += new EventHandler(this.captionBox_TextChanged);
		this.fontButton.Location = new Point(0x3b, 0x98);
		this.fontButton.Name = "hct";
		this.fontButton.Size = new Size(0x4b, 0x17);
		this.fontButton.TabIndex = 5;
		this.fontButton.Text = "フォント(&F)";
		this.fontButton.UseVisualStyleBackColor = true;
		this.fontButton.Click += new EventHandler(this.fontButton_Click);
		this.imageRadio.AutoSize = true;
		this.imageRadio.Location = new Point(0x27, 0xe4);
		this.imageRadio.Name = "hwc";
		this.imageRadio.Size = new Size(0x60, 0x11);
		this.imageRadio.TabIndex = 6;
		this.imageRadio.TabStop = true;
		this.imageRadio.Text = "簡易イメージ(I)";
		this.imageRadio.UseVisualStyleBackColor = true;
		this.imageRadio.CheckedChanged += new EventHandler(this.imageRadio_CheckedChanged);
		this.widthBox.Location = new Point(7, 0x1c);
		NumericUpDown widthMaxBox = this.widthBox;
		int[] bits = new int[0x4];
		bits[0] = 999;
		widthMaxBox.Maximum = new decimal(bits);
		NumericUpDown widthMinBox = this.widthBox;
		int[] numArray2 = new int[0x4];
		numArray2[0] = 10;
		widthMinBox.Minimum = new decimal(numArray2);
		this.widthBox.Name = "gba";
		this.widthBox.Size = new Size(0x2e, 0x13);
		this.widthBox.TabIndex = 8;
		this.widthBox.TextAlign = HorizontalAlignment.Right;
		NumericUpDown widthValueBox = this.widthBox;
		int[] numArray3 = new int[0x4];
		numArray3[0] = 999;
		widthValueBox.Value = new decimal(numArray3);
		this.widthBox.ValueChanged += new EventHandler(this.widthBox_ValueChanged);
		this.widthBox.Enter += new EventHandler(this.widthBox_Enter);
		this.timesLabel.AutoSize = true;
		this.timesLabel.Location = new Point(0x36, 30);
		this.timesLabel.Name = "nbd";
		this.timesLabel.Size = new Size(0x11, 12);
		this.timesLabel.TabIndex = 9;
		this.timesLabel.Text = "×";
		this.heightBox.Location = new Point(0x48, 0x1c);
		NumericUpDown heightMaxBox = this.heightBox;
		int[] numArray4 = new int[0x4];
		numArray4[0] = 999;
		heightMaxBox.Maximum = new decimal(numArray4);
		NumericUpDown heightMinBox = this.heightBox;
		int[] numArray5 = new int[0x4];
		numArray5[0] = 10;
		heightMinBox.Minimum = new decimal(numArray5);
		this.heightBox.Name = "hwd";
		this.heightBox.Size = new Size(0x2e, 0x13);
		this.heightBox.TabIndex = 10;
		this.heightBox.TextAlign = HorizontalAlignment.Right;
		NumericUpDown heightValueBox = this.heightBox;
		int[] numArray6 = new int[0x4];
		numArray6[0] = 999;
		heightValueBox.Value = new decimal(numArray6);
		this.heightBox.ValueChanged += new EventHandler(this.heightBox_ValueChanged);
		this.heightBox.Enter += new EventHandler(this.heightBox_Enter);
		this.pixelLabel.AutoSize = true;
		this.pixelLabel.Location = new Point(0x77, 30);
		this.pixelLabel.Name = "hwe";
		this.pixelLabel.Size = new Size(0x42, 12);
		this.pixelLabel.TabIndex = 11;
		this.pixelLabel.Text = "ピクセル以内";
		this.sizeGroup.Controls.Add(this.applySizeButton);
		this.sizeGroup.Controls.Add(this.pixelLabel);
		this.sizeGroup.Controls.Add(this.widthBox);
		this.sizeGroup.Controls.Add(this.heightBox);
		this.sizeGroup.Controls.Add(this.timesLabel);
		this.sizeGroup.Location = new Point(0x109, 0x36);
		this.sizeGroup.Name = "hwf";
		this.sizeGroup.Size = new Size(200, 0x5b);
		this.sizeGroup.TabIndex = 12;
		this.sizeGroup.TabStop = false;
		this.sizeGroup.Text = "倍率(&M)";
		this.applySizeButton.Location = new Point(0x10, 0x3e);
		this.applySizeButton.Name = "hog";
		this.applySizeButton.Size = new Size(160, 0x17);
		this.applySizeButton.TabIndex = 12;
		this.applySizeButton.Text = "設定";
		this.applySizeButton.UseVisualStyleBackColor = true;
		this.applySizeButton.Click += new EventHandler(this.applySizeButton_Click);
		this.cancelButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.cancelButton.Location = new Point(0x133, 12);
		this.cancelButton.Name = "hvc";
		this.cancelButton.Size = new Size(0x4b, 0x17);
		this.cancelButton.TabIndex = 13;
		this.cancelButton.Text = "キャンセル(&C)";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
		this.okButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.okButton.Location = new Point(390, 12);
		this.okButton.Name = "hxs";
		this.okButton.Size = new Size(0x4b, 0x17);
		this.okButton.TabIndex = 14;
		this.okButton.Text = "OK(&O)";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.okButton_Click);
		this.nameBox.Location = new Point(0x27, 0x10);
		this.nameBox.Name = "hvn";
		this.nameBox.ReadOnly = true;
		this.nameBox.Size = new Size(0xda, 0x13);
		this.nameBox.TabIndex = 15;
		this.nameBox.TabStop = false;
		this.fileButton.Location = new Point(140, 0xe4);
		this.fileButton.Name = "hio";
		this.fileButton.Size = new Size(0x4b, 0x17);
		this.fileButton.TabIndex = 0x10;
		this.fileButton.Text = "ファイル";
		this.fileButton.UseVisualStyleBackColor = true;
		this.fileButton.Click += new EventHandler(this.fileButton_Click);
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(0x1dd, 0x149);
		base.Controls.Add(this.fileButton);
		base.Controls.Add(this.nameBox);
		base.Controls.Add(this.okButton);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.sizeGroup);
		base.Controls.Add(this.imageRadio);
		base.Controls.Add(this.fontButton);
		base.Controls.Add(this.captionBox);
		base.Controls.Add(this.textRadio);
		base.Controls.Add(this.defaultRadio);
		base.FormBorderStyle = FormBorderStyle.Fixed3D;
		base.MaximizeBox = false;
		this.Name = "hwg";
		this.Text = "印面";
		((ISupportInitialize)(this.widthBox)).EndInit();
		((ISupportInitialize)(this.heightBox)).EndInit();
		this.sizeGroup.ResumeLayout(false);
		this.sizeGroup.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
