/*
 * Shows a dialog that lists the host's annotation shapes, grouped by reference key, as one
 * check-box row per key in a sheet, and plays or changes sounds for the shapes in checked rows.
 * The constructor fills two group dictionaries and writes the rows in a fixed order.
 * CollectSelected maps each checked row back to its group through the cell Tag and
 * annotationRowCount, so both must stay in step with that order. The play and change buttons pass
 * the visible members of checked groups to host.Sound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed partial class MainForm3 : Form, HostControl
{
	private MainForm3()
	{
		InitializeComponent();
	}

	public MainForm3(EditorHost host) : this()
	{
		this.host = host;
		// Only AnnotationLabel shapes are kept. Among them, PointHandles are grouped regardless of
		// kind, and the rest only when the Primary or Secondary kind bit is set.
		foreach (IShape shape in System.Linq.Enumerable.Concat(this.host.GetItemSequence().GetItems(ItemFilter.All), this.host.GetItemSequence().GetSecondaryItems(ItemFilter.All)))
		{
			AnnotationLabel label = shape as AnnotationLabel;
			if (label == null)
				continue;
			ViewSettings.PathSelection key = label.GetReference();
			PointHandle handle = shape as PointHandle;
			if (handle != null)
			{
				List<PointHandle> handles = null;
				// The dictionary is created lazily on first use, so it stays null when no shape of
				// that sort exists.
				if (handleGroups == null)
					handleGroups = new GroupDictionary<ViewSettings.PathSelection, List<PointHandle>>();
				else if (!handleGroups.TryGetValue(key, out handles))
					handles = null;
				if (handles == null)
				{
					handles = new List<PointHandle>();
					handleGroups.Add(key, handles);
				}
				handles.Add(handle);
				continue;
			}
			if ((label.GetKind() & ShapeKind.Primary) != 0 || (label.GetKind() & ShapeKind.Secondary) != 0)
			{
				List<AnnotationLabel> labels = null;
				if (labelGroups == null)
					labelGroups = new GroupDictionary<ViewSettings.PathSelection, List<AnnotationLabel>>();
				else if (!labelGroups.TryGetValue(key, out labels))
					labels = null;
				if (labels == null)
				{
					labels = new List<AnnotationLabel>();
					labelGroups.Add(key, labels);
				}
				labels.Add(label);
			}
		}
		// Each non-empty dictionary adds one header row plus one row per key. For example, 3 label
		// keys and 2 handle keys give 4 + 3 = 7 rows.
		int num = 0;
		if (labelGroups != null && labelGroups.Count > 0)
			num += labelGroups.Count + 1;
		if (handleGroups != null && handleGroups.Count > 0)
			num += handleGroups.Count + 1;
		sheet.MaxRows = num;
		// With no rows, the editors are never built, and label5 keeps its designer setting.
		if (num == 0)
			return;


		GrapeCity.Win.ElTabelleSheet.Editors.LabelEditor labelEditor = new GrapeCity.Win.ElTabelleSheet.Editors.LabelEditor();
		labelEditor.ClassicAlignment = true;
		labelEditor.Text = null;
		labelEditor.WordWrap = true;
		labelEditor.ImageAlignment = GrapeCity.Win.ElTabelleSheet.AttachAlignment.Standard;
		labelEditor.UseAmpersand = true;
		labelEditor.Image = null;
		labelEditor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;


		GrapeCity.Win.ElTabelleSheet.Editors.CheckBoxEditor checkBoxEditor = new GrapeCity.Win.ElTabelleSheet.Editors.CheckBoxEditor();
		checkBoxEditor.ClassicAlignment = true;
		checkBoxEditor.WordWrap = true;
		checkBoxEditor.ImageList = null;
		checkBoxEditor.ShowFocusRectangle = false;
		checkBoxEditor.Appearance = System.Windows.Forms.Appearance.Normal;
		checkBoxEditor.ThreeState = false;
		checkBoxEditor.CheckAlignment = GrapeCity.Win.ElTabelleSheet.AttachAlignment.Standard;
		checkBoxEditor.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;



		label5.Visible = false;
		int num2 = 0;
		if (labelGroups != null && labelGroups.Count > 0)
		{
			// Header rows get a null Tag, so CollectSelected, check-all and reset-all skip them.
			GrapeCity.Win.ElTabelleSheet.Cell cell = sheet[0, num2++];
			cell.Editor = labelEditor;
			cell.Text = "オブジェクト";
			cell.Tag = null;
			foreach (KeyValuePair<ViewSettings.PathSelection, List<AnnotationLabel>> keyValuePair in labelGroups)
			{
				checkBoxEditor.Text = keyValuePair.Key.ToString();
				cell = (sheet[0, num2++] as GrapeCity.Win.ElTabelleSheet.Cell);
				cell.Editor = checkBoxEditor;
				cell.Tag = keyValuePair.Key;
				cell.Value = 0;
				// A row is enabled only if at least one member is visible. A disabled row also
				// reveals label5.
				bool flag = false;
				foreach (AnnotationLabel o in keyValuePair.Value)
				{
					if (((ISelectable)o).IsVisible())
					{
						flag = true;
						break;
					}
				}
				cell.Enabled = flag;
				if (!flag)
					label5.Visible = true;
			}
		}
		// Rows below this index belong to labelGroups, and the rows from here on belong to
		// handleGroups.
		annotationRowCount = num2;
		if (handleGroups != null && handleGroups.Count > 0)
		{
			GrapeCity.Win.ElTabelleSheet.Cell cell = sheet[0, num2++];
			cell.Editor = labelEditor;
			cell.Text = "ジオポイント等";
			cell.Tag = null;
			foreach (KeyValuePair<ViewSettings.PathSelection, List<PointHandle>> keyValuePair2 in handleGroups)
			{
				checkBoxEditor.Text = keyValuePair2.Key.ToString();
				cell = sheet[0, num2++];
				cell.Editor = checkBoxEditor;
				cell.Tag = keyValuePair2.Key;
				cell.Value = 0;
				bool flag2 = false;
				foreach (PointHandle j in keyValuePair2.Value)
				{
					if (((ISelectable)j).IsVisible())
					{
						flag2 = true;
						break;
					}
				}
				cell.Enabled = flag2;
				if (!flag2)
					label5.Visible = true;
			}
		}
	}


	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}


	/// <summary>
	/// Gathers the visible members of every enabled, checked row's group. A value that is null or
	/// does not parse as an integer counts as unchecked. Visibility is checked again here, so
	/// members hidden since construction are left out.
	/// </summary>
	private List<IShape> CollectSelected()
	{
		List<IShape> list = new List<IShape>();
		for (int i = 0; i < sheet.MaxRows; i++)
		{
			GrapeCity.Win.ElTabelleSheet.Cell cell = sheet[0, i];
			int num = 0;
			object value = cell.Value;
			if (value == null || !int.TryParse(value.ToString(), out num))
				num = 0;
			ViewSettings.PathSelection key = cell.Tag as ViewSettings.PathSelection;
			if (cell.Enabled && num != 0 && key != null)
			{
				// Rows with a non-null Tag below annotationRowCount exist only when labelGroups
				// was created, so the lookup does not meet a null dictionary.
				if (i < annotationRowCount)
				{
					List<AnnotationLabel> list2;
					if (labelGroups.TryGetValue(key, out list2))
					{
						foreach (AnnotationLabel p in list2)
						{
							if (((ISelectable)p).IsVisible())
								list.Add(p);
						}
					}
				}
				else
				{
					List<PointHandle> list3;
					if (handleGroups.TryGetValue(key, out list3))
					{
						foreach (PointHandle g in list3)
						{
							if (((ISelectable)g).IsVisible())
								list.Add(g);
						}
					}
				}
			}
		}
		return list;
	}


	/// <summary>
	/// Designer layout. The sheet's contents come from the resource "sheet_0.Data", and each button
	/// is wired to its click handler here.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm3));
		this.sheet = new GrapeCity.Win.ElTabelleSheet.Sheet();
		this.buttonPlay = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.buttonChange = new System.Windows.Forms.Button();
		this.buttonClose = new System.Windows.Forms.Button();
		this.buttonCheckAll = new System.Windows.Forms.Button();
		this.buttonResetAll = new System.Windows.Forms.Button();
		this.label5 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.sheet)).BeginInit();
		this.SuspendLayout();
		// 
		// sheet
		// 
		this.sheet.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.sheet.Data = (GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject("sheet_0.Data"));
		this.sheet.Location = new System.Drawing.Point(12, 46);
		this.sheet.Name = "sheet_0";
		this.sheet.Size = new System.Drawing.Size(619, 311);
		this.sheet.TabIndex = 0;
		// 
		// buttonPlay
		// 
		this.buttonPlay.Location = new System.Drawing.Point(149, 12);
		this.buttonPlay.Name = "button_9";
		this.buttonPlay.Size = new System.Drawing.Size(75, 23);
		this.buttonPlay.TabIndex = 1;
		this.buttonPlay.Text = "音を出す";
		this.buttonPlay.UseVisualStyleBackColor = true;
		this.buttonPlay.Click += new System.EventHandler(this.OnPlayClick);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(26, 20);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(117, 12);
		this.label1.TabIndex = 2;
		this.label1.Text = "鳴らす音にチェック";
		// 
		// buttonChange
		// 
		this.buttonChange.Location = new System.Drawing.Point(239, 12);
		this.buttonChange.Name = "button_1";
		this.buttonChange.Size = new System.Drawing.Size(75, 23);
		this.buttonChange.TabIndex = 3;
		this.buttonChange.Text = "音を変更する";
		this.buttonChange.UseVisualStyleBackColor = true;
		this.buttonChange.Click += new System.EventHandler(this.OnChangeClick);
		// 
		// buttonClose
		// 
		this.buttonClose.Location = new System.Drawing.Point(556, 12);
		this.buttonClose.Name = "button_2";
		this.buttonClose.Size = new System.Drawing.Size(75, 23);
		this.buttonClose.TabIndex = 4;
		this.buttonClose.Text = "&Close";
		this.buttonClose.UseVisualStyleBackColor = true;
		this.buttonClose.Click += new System.EventHandler(this.OnCloseClick);
		// 
		// buttonCheckAll
		// 
		this.buttonCheckAll.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.buttonCheckAll.Location = new System.Drawing.Point(12, 363);
		this.buttonCheckAll.Name = "button_3";
		this.buttonCheckAll.Size = new System.Drawing.Size(83, 23);
		this.buttonCheckAll.TabIndex = 5;
		this.buttonCheckAll.Text = "check on all";
		this.buttonCheckAll.UseVisualStyleBackColor = true;
		this.buttonCheckAll.Click += new System.EventHandler(this.OnCheckAllClick);
		// 
		// buttonResetAll
		// 
		this.buttonResetAll.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.buttonResetAll.Location = new System.Drawing.Point(101, 363);
		this.buttonResetAll.Name = "button_4";
		this.buttonResetAll.Size = new System.Drawing.Size(83, 23);
		this.buttonResetAll.TabIndex = 6;
		this.buttonResetAll.Text = "reset all";
		this.buttonResetAll.UseVisualStyleBackColor = true;
		this.buttonResetAll.Click += new System.EventHandler(this.OnResetAllClick);
		// 
		// label5
		// 
		this.label5.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.label5.AutoSize = true;
		this.label5.ForeColor = System.Drawing.Color.Red;
		this.label5.Location = new System.Drawing.Point(210, 368);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(259, 12);
		this.label5.TabIndex = 7;
		this.label5.Text = "音はありませんが、モードに応じてコメントを出します。";
		this.label5.Visible = false;
		// 
		// MainForm3
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(643, 389);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.buttonResetAll);
		this.Controls.Add(this.buttonCheckAll);
		this.Controls.Add(this.buttonClose);
		this.Controls.Add(this.buttonChange);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.buttonPlay);
		this.Controls.Add(this.sheet);
		this.Name = "dialog_14";
		this.Text = "ダイアログの名前";
		((System.ComponentModel.ISupportInitialize)(this.sheet)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}


	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}



	/// <summary>
	/// The sound service is prepared only when it reports not ready. If PlayFor returns false, an
	/// information box is shown. An empty selection shows an error box that asks for a choice.
	/// </summary>
	private void OnPlayClick(object sender, EventArgs e)
	{
		List<IShape> list = CollectSelected();
		if (list.Count > 0)
		{
			if (!host.Sound.IsReady())
				host.Sound.Prepare(true);
			if (!host.Sound.PlayFor(list))
				MessageBox.Show("削除音はありませんが、モードに応じてコメントを出します。", "どれかを消す", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		MessageBox.Show("オブジェクトを選んでください", "オブジェクトを図面から消す", MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}


	/// <summary>
	/// Same flow as OnPlayClick, but calls ChangeFor instead of PlayFor.
	/// </summary>
	private void OnChangeClick(object sender, EventArgs e)
	{
		List<IShape> list = CollectSelected();
		if (list.Count > 0)
		{
			if (!host.Sound.IsReady())
				host.Sound.Prepare(true);
			if (!host.Sound.ChangeFor(list))
				MessageBox.Show("変更音はありませんが、モードに応じてコメントを出します。", "どれかを消す", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		MessageBox.Show("オブジェクトを選んでください", "オブジェクトを図面から消す", MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}


	/// <summary>
	/// Only enabled key rows are changed, so groups with no visible member stay unchecked.
	/// </summary>
	private void OnCheckAllClick(object sender, EventArgs e)
	{
		for (int i = 0; i < sheet.MaxRows; i++)
		{
			GrapeCity.Win.ElTabelleSheet.Cell cell = sheet[0, i];
			if ((cell.Tag as ViewSettings.PathSelection) != null && cell.Enabled)
				cell.Value = 1;
		}
	}


	private void OnResetAllClick(object sender, EventArgs e)
	{
		for (int i = 0; i < sheet.MaxRows; i++)
		{
			GrapeCity.Win.ElTabelleSheet.Cell cell = sheet[0, i];
			if ((cell.Tag as ViewSettings.PathSelection) != null && cell.Enabled)
				cell.Value = 0;
		}
	}


	/// <summary>
	/// Walks up from host through its Parent chain, starting with host itself, and forwards the
	/// message by reference to the first HostControl it finds. If there is none, the message is
	/// dropped.
	/// </summary>
	public void __n076dda519b64033b86b88f67(ref System.Windows.Forms.Message message)
	{
		HostControl h = null;
		for (Control control = host; control != null; control = control.Parent)
		{
			HostControl h2 = control as HostControl;
			if (h2 != null)
			{
				h = h2;
				break;
			}
		}
		if (h != null)
			h.__n076dda519b64033b86b88f67(ref message);
	}


	private System.ComponentModel.IContainer components;
	private GrapeCity.Win.ElTabelleSheet.Sheet sheet;
	private Button buttonPlay;
	private Label label1;
	private Button buttonChange;
	private Button buttonClose;
	private Button buttonCheckAll;
	private Button buttonResetAll;
	private Label label5;
	private EditorHost host;
	/// <summary>
	/// Set once by the constructor as the boundary between label rows and handle rows.
	/// </summary>
	private int annotationRowCount;
	private GroupDictionary<ViewSettings.PathSelection, List<AnnotationLabel>> labelGroups;
	private GroupDictionary<ViewSettings.PathSelection, List<PointHandle>> handleGroups;
}
