/*
 * Shows a dialog that edits four settings: which project entry or file is current, which entry or
 * file the style config is loaded from, where the style is saved, and which entry to delete. The
 * constructor fills four drop-downs with the project's entry keys in the same order and sets the
 * radios from host state. Each group's radios enable only the matching input. Button handlers
 * check the selection or path, call the host's project or style-config methods, and show a message
 * box when a check or call fails. Saving to an entry and deleting both rebuild the drop-downs
 * through RefreshLists, which reselects items by key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

sealed partial class SourceSelectorForm : Form
{
	/// <summary>
	/// Dispose releases this only when it is non-null.
	/// </summary>
	IContainer components;
	GroupBox currentGroup;
	RadioButton currentListRadio;
	Button currentBrowseButton;
	TextBox currentFileTextBox;
	RadioButton currentFileRadio;
	ComboBox currentListComboBox;

	GroupBox editGroup;
	Button editOpenButton;
	Button editBrowseButton;
	TextBox editFileTextBox;
	RadioButton editFileRadio;
	ComboBox editListComboBox;
	RadioButton editListRadio;

	GroupBox saveGroup;
	TextBox saveNewNameTextBox;
	RadioButton saveNewRadio;
	Button saveButton;
	Button saveBrowseButton;
	TextBox saveFileTextBox;
	RadioButton saveFileRadio;
	ComboBox saveListComboBox;
	RadioButton saveListRadio;

	GroupBox deleteGroup;
	Button deleteButton;
	ComboBox deleteComboBox;
	Button currentApplyButton;
	Label deleteLabel;
	Button closeButton;

	/// <summary>
	/// Every handler and RefreshLists dereference this, so the form must be built through the
	/// EditorHost constructor before any button is used.
	/// </summary>
	EditorHost host;
	/// <summary>
	/// Set while the constructor or RefreshLists rewrite the controls. The Update*Controls methods
	/// return early while it is set, so Checked changes made in code do not reapply the enabled
	/// state halfway through.
	/// </summary>
	bool updating;

	#region Constructor

	/// <summary>
	/// Builds the controls only. Host state is not read here, and host stays null.
	/// </summary>
	public SourceSelectorForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The try/finally clears updating even if a host call throws partway through, so the radio
	/// handlers do not stay switched off.
	/// </summary>
	public SourceSelectorForm(EditorHost editorHost):this()
	{
		host = editorHost;
		try
		{
			updating = true;

			// With no entries, the style is saved under a fixed resource name before the lists are built. The
			// Entries.Count checks below therefore see the list after that call.
			if (host.GetProject().Entries.Count == 0)
			{
				host.GetStyleConfig().SaveToFile(true, false, StringResourceLoader.LookupString(-622460064));
			}

			currentListComboBox.Items.Clear();
			editListComboBox.Items.Clear();
			saveListComboBox.Items.Clear();
			deleteComboBox.Items.Clear();

			// When StyleFilePath is empty it is seeded from CurrentKeyIsTitle and CurrentKey. The edit and save radios
			// (driven by IsSharedStyle) then start on the same side as the current radios.
			// crt is handed the seeded values.
			if (string.IsNullOrEmpty(host.GetItemSequence().StyleFilePath))
			{
				host.GetItemSequence().IsSharedStyle = host.GetProject().CurrentKeyIsTitle;
				host.GetItemSequence().StyleFilePath = host.GetProject().CurrentKey;

				host.crt(host.GetItemSequence().Title, host.GetItemSequence().IsSharedStyle,
					host.GetItemSequence().StyleFilePath);
			}

			// Items go into every drop-down in Entries order, so a drop-down's SelectedIndex is
			// also an index into Entries. The handlers rely on this when they read
			// Entries[SelectedIndex].
			int index = 0, currentIndex = -1, editIndex = -1;
			foreach(Project.Entry entry in host.GetProject().Entries)
			{
				if (host.GetProject().CurrentKey == entry.Key)
				{
					currentIndex = index;
				}
				// The edit match counts only when IsSharedStyle is false. When it is true, editIndex stays
				// -1 and takes currentIndex below.
				if (!host.GetItemSequence().IsSharedStyle && host.GetItemSequence().StyleFilePath == entry.Key)
				{
					editIndex = index;
				}

				currentListComboBox.Items.Add(entry.Key);
				editListComboBox.Items.Add(entry.Key);
				saveListComboBox.Items.Add(entry.Key);
				deleteComboBox.Items.Add(entry.Key);

				index++;
			}

			// If CurrentKey matches no entry (for example when it holds a file path), the current
			// drop-down falls back to entry 0. With no entries it keeps no selection.
			if (currentIndex < 0)
			{
				if (host.GetProject().Entries.Count > 0)
				{
					currentListComboBox.SelectedIndex = 0;
				}
			}
			else
			{
				currentListComboBox.SelectedIndex = currentIndex;
			}

			// Example: entries A, B, C; CurrentKey is B; IsSharedStyle is true. editIndex stays
			// -1, then takes 1, so the edit and save drop-downs both show B.
			if (editIndex < 0)
			{
				editIndex = currentIndex;
			}
			if (editIndex < 0)
			{
				if (host.GetProject().Entries.Count > 0)
				{
					editListComboBox.SelectedIndex = 0;
					saveListComboBox.SelectedIndex = 0;
				}
			}
			else
			{
				editListComboBox.SelectedIndex = editIndex;
				saveListComboBox.SelectedIndex = editIndex;
			}

			// The delete drop-down starts with nothing selected, so an entry cannot be deleted
			// without first being picked.
			if (host.GetProject().Entries.Count > 0)
			{
				deleteComboBox.SelectedIndex = -1;
			}


			// The enabled states are set here directly because updating is true, which makes
			// UpdateCurrentControls, UpdateEditControls and UpdateSaveControls return without
			// doing anything.
			currentListRadio.Checked = !host.GetProject().CurrentKeyIsTitle;
			editListRadio.Checked = !host.GetItemSequence().IsSharedStyle;
			saveListRadio.Checked = !host.GetItemSequence().IsSharedStyle;

			currentListComboBox.Enabled = !host.GetProject().CurrentKeyIsTitle;
			editListComboBox.Enabled = !host.GetItemSequence().IsSharedStyle;
			saveListComboBox.Enabled = !host.GetItemSequence().IsSharedStyle;

			currentFileRadio.Checked = host.GetProject().CurrentKeyIsTitle;
			editFileRadio.Checked = host.GetItemSequence().IsSharedStyle;
			saveFileRadio.Checked = host.GetItemSequence().IsSharedStyle;

			currentBrowseButton.Enabled = host.GetProject().CurrentKeyIsTitle;
			editBrowseButton.Enabled = host.GetItemSequence().IsSharedStyle;
			saveBrowseButton.Enabled = host.GetItemSequence().IsSharedStyle;

			// The new-name option always starts off, whatever the host state.
			saveNewRadio.Checked = false;
			saveNewNameTextBox.Enabled = false;

			// The file text boxes are filled only when their group starts on the file side.
			// Otherwise they stay empty, and the browse dialogs start in the PrintHeader folder.
			if (host.GetProject().CurrentKeyIsTitle)
			{
				currentFileTextBox.Text = host.GetProject().CurrentKey;
			}
			if (host.GetItemSequence().IsSharedStyle)
			{
				editFileTextBox.Text = host.GetItemSequence().StyleFilePath;
				saveFileTextBox.Text = host.GetItemSequence().StyleFilePath;
			}
		}
		finally
		{
			updating = false;
		}
	}

	#endregion

	#region Finishing For Dispose

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#endregion




	#region Form Designer

	/// <summary>
	/// Creates every control, places them in four group boxes plus a close button, and wires the
	/// Click and CheckedChanged handlers. Layout is suspended while properties are set and resumed
	/// at the end. Captions and names come from StringResourceLoader.LookupString; the browse
	/// buttons share one caption lookup and the file radios share another. The file text boxes are
	/// ReadOnly, so a path gets in only through the constructor or a browse dialog.
	/// </summary>
	void InitializeComponent()
	{
		currentGroup = new GroupBox();
		currentListRadio = new RadioButton();
		currentBrowseButton = new Button();
		currentFileTextBox = new TextBox();
		currentFileRadio = new RadioButton();
		currentListComboBox = new ComboBox();
		editGroup = new GroupBox();
		editOpenButton = new Button();
		editBrowseButton = new Button();
		editFileTextBox = new TextBox();
		editFileRadio = new RadioButton();
		editListComboBox = new ComboBox();
		editListRadio = new RadioButton();
		saveGroup = new GroupBox();
		saveNewNameTextBox = new TextBox();
		saveNewRadio = new RadioButton();
		saveButton = new Button();
		saveBrowseButton = new Button();
		saveFileTextBox = new TextBox();
		saveFileRadio = new RadioButton();
		saveListComboBox = new ComboBox();
		saveListRadio = new RadioButton();
		deleteGroup = new GroupBox();
		deleteButton = new Button();
		deleteComboBox = new ComboBox();
		currentApplyButton = new Button();
		deleteLabel = new Label();
		closeButton = new Button();

		currentGroup.SuspendLayout();
		editGroup.SuspendLayout();
		saveGroup.SuspendLayout();
		deleteGroup.SuspendLayout();
		SuspendLayout();

		currentGroup.Controls.Add(currentApplyButton);
		currentGroup.Controls.Add(currentBrowseButton);
		currentGroup.Controls.Add(currentFileTextBox);
		currentGroup.Controls.Add(currentFileRadio);
		currentGroup.Controls.Add(currentListComboBox);
		currentGroup.Controls.Add(currentListRadio);
		currentGroup.Location = new Point(12, 44);
		currentGroup.Name = StringResourceLoader.LookupString(-622443968);
		currentGroup.Size = new Size(565, 112);
		currentGroup.TabIndex = 0;
		currentGroup.TabStop = false;
		currentGroup.Text = StringResourceLoader.LookupString(-622443952);

		currentApplyButton.Location = new Point(457, 18);
		currentApplyButton.Name = StringResourceLoader.LookupString(-622443855);
		currentApplyButton.Size = new Size(92, 32);
		currentApplyButton.TabIndex = 6;
		currentApplyButton.Text = StringResourceLoader.LookupString(-622443894);
		currentApplyButton.UseVisualStyleBackColor = true;
		currentApplyButton.Click += OnCurrentApplyClick;

		currentBrowseButton.Location = new Point(474, 69);
		currentBrowseButton.Name = StringResourceLoader.LookupString(-622443877);
		currentBrowseButton.Size = new Size(75, 23);
		currentBrowseButton.TabIndex = 4;
		currentBrowseButton.Text = StringResourceLoader.LookupString(-622443780);
		currentBrowseButton.UseVisualStyleBackColor = true;
		currentBrowseButton.Click += OnCurrentBrowseClick;

		currentFileTextBox.Location = new Point(141, 71);
		currentFileTextBox.Name = StringResourceLoader.LookupString(-622443831);
		currentFileTextBox.ReadOnly = true;
		currentFileTextBox.Size = new Size(327, 19);
		currentFileTextBox.TabIndex = 3;

		currentFileRadio.AutoSize = true;
		currentFileRadio.Location = new Point(30, 74);
		currentFileRadio.Name = StringResourceLoader.LookupString(-622444254);
		currentFileRadio.Size = new Size(111, 17);
		currentFileRadio.TabIndex = 2;
		currentFileRadio.TabStop = true;
		currentFileRadio.Text = StringResourceLoader.LookupString(-622444287);
		currentFileRadio.UseVisualStyleBackColor = true;
		currentFileRadio.CheckedChanged += OnCurrentFileRadioCheckedChanged;

		currentListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		currentListComboBox.FormattingEnabled = true;
		currentListComboBox.Location = new Point(176, 30);
		currentListComboBox.Name = StringResourceLoader.LookupString(-622444266);
		currentListComboBox.Size = new Size(161, 20);
		currentListComboBox.TabIndex = 1;

		currentListRadio.AutoSize = true;
		currentListRadio.Location = new Point(30, 34);
		currentListRadio.Name = StringResourceLoader.LookupString(-622444167);
		currentListRadio.Size = new Size(127, 17);
		currentListRadio.TabIndex = 0;
		currentListRadio.TabStop = true;
		currentListRadio.Text = StringResourceLoader.LookupString(-622444200);
		currentListRadio.UseVisualStyleBackColor = true;
		currentListRadio.CheckedChanged += OnCurrentListRadioCheckedChanged;

		editGroup.Controls.Add(editOpenButton);
		editGroup.Controls.Add(editBrowseButton);
		editGroup.Controls.Add(editFileTextBox);
		editGroup.Controls.Add(editFileRadio);
		editGroup.Controls.Add(editListComboBox);
		editGroup.Controls.Add(editListRadio);
		editGroup.Location = new Point(12, 173);
		editGroup.Name = StringResourceLoader.LookupString(-622444109);
		editGroup.Size = new Size(565, 112);
		editGroup.TabIndex = 1;
		editGroup.TabStop = false;
		editGroup.Text = StringResourceLoader.LookupString(-622444157);

		editOpenButton.Location = new Point(457, 18);
		editOpenButton.Name = StringResourceLoader.LookupString(-622444130);
		editOpenButton.Size = new Size(92, 32);
		editOpenButton.TabIndex = 5;
		editOpenButton.Text = StringResourceLoader.LookupString(-622444037);
		editOpenButton.UseVisualStyleBackColor = true;
		editOpenButton.Click += OnEditOpenClick;

		editBrowseButton.Location = new Point(474, 69);
		editBrowseButton.Name = StringResourceLoader.LookupString(-622444084);
		editBrowseButton.Size = new Size(75, 23);
		editBrowseButton.TabIndex = 4;
		editBrowseButton.Text = StringResourceLoader.LookupString(-622443780);
		editBrowseButton.UseVisualStyleBackColor = true;
		editBrowseButton.Click += OnEditBrowseClick;

		editFileTextBox.Location = new Point(141, 71);
		editFileTextBox.Name = StringResourceLoader.LookupString(-622444495);
		editFileTextBox.ReadOnly = true;
		editFileTextBox.Size = new Size(327, 19);
		editFileTextBox.TabIndex = 3;

		editFileRadio.AutoSize = true;
		editFileRadio.Location = new Point(30, 74);
		editFileRadio.Name = StringResourceLoader.LookupString(-622444534);
		editFileRadio.Size = new Size(111, 17);
		editFileRadio.TabIndex = 2;
		editFileRadio.TabStop = true;
		editFileRadio.Text = StringResourceLoader.LookupString(-622444287);
		editFileRadio.UseVisualStyleBackColor = true;
		editFileRadio.CheckedChanged += OnEditFileRadioCheckedChanged;

		editListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		editListComboBox.FormattingEnabled = true;
		editListComboBox.Location = new Point(177, 30);
		editListComboBox.Name = StringResourceLoader.LookupString(-622444439);
		editListComboBox.Size = new Size(161, 20);
		editListComboBox.TabIndex = 1;

		editListRadio.AutoSize = true;
		editListRadio.Location = new Point(30, 34);
		editListRadio.Name = StringResourceLoader.LookupString(-622444472);
		editListRadio.Size = new Size(127, 17);
		editListRadio.TabIndex = 0;
		editListRadio.TabStop = true;
		editListRadio.Text = StringResourceLoader.LookupString(-622444200);
		editListRadio.UseVisualStyleBackColor = true;
		editListRadio.CheckedChanged += OnEditListRadioCheckedChanged;

		saveGroup.Controls.Add(saveNewNameTextBox);
		saveGroup.Controls.Add(saveNewRadio);
		saveGroup.Controls.Add(saveButton);
		saveGroup.Controls.Add(saveBrowseButton);
		saveGroup.Controls.Add(saveFileTextBox);
		saveGroup.Controls.Add(saveFileRadio);
		saveGroup.Controls.Add(saveListComboBox);
		saveGroup.Controls.Add(saveListRadio);
		saveGroup.Location = new Point(12, 304);
		saveGroup.Name = StringResourceLoader.LookupString(-622444373);
		saveGroup.Size = new Size(565, 156);
		saveGroup.TabIndex = 2;
		saveGroup.TabStop = false;
		saveGroup.Text = StringResourceLoader.LookupString(-622444357);

		saveNewNameTextBox.Location = new Point(176, 31);
		saveNewNameTextBox.Name = StringResourceLoader.LookupString(-622444392);
		saveNewNameTextBox.Size = new Size(161, 19);
		saveNewNameTextBox.TabIndex = 7;

		saveNewRadio.AutoSize = true;
		saveNewRadio.Location = new Point(30, 34);
		saveNewRadio.Name = StringResourceLoader.LookupString(-622444291);
		saveNewRadio.Size = new Size(151, 17);
		saveNewRadio.TabIndex = 6;
		saveNewRadio.TabStop = true;
		saveNewRadio.Text = StringResourceLoader.LookupString(-622436576);
		saveNewRadio.UseVisualStyleBackColor = true;
		saveNewRadio.CheckedChanged += OnSaveNewRadioCheckedChanged;

		saveButton.Location = new Point(457, 18);
		saveButton.Name = StringResourceLoader.LookupString(-622436545);
		saveButton.Size = new Size(92, 32);
		saveButton.TabIndex = 5;
		saveButton.Text = StringResourceLoader.LookupString(-622436584);
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += OnSaveClick;

		saveBrowseButton.Location = new Point(474, 111);
		saveBrowseButton.Name = StringResourceLoader.LookupString(-622436499);
		saveBrowseButton.Size = new Size(75, 23);
		saveBrowseButton.TabIndex = 4;
		saveBrowseButton.Text = StringResourceLoader.LookupString(-622443780);
		saveBrowseButton.UseVisualStyleBackColor = true;
		saveBrowseButton.Click += OnSaveBrowseClick;

		saveFileTextBox.Location = new Point(141, 113);
		saveFileTextBox.Name = StringResourceLoader.LookupString(-622436530);
		saveFileTextBox.ReadOnly = true;
		saveFileTextBox.Size = new Size(327, 19);
		saveFileTextBox.TabIndex = 3;

		saveFileRadio.AutoSize = true;
		saveFileRadio.Location = new Point(30, 116);
		saveFileRadio.Name = StringResourceLoader.LookupString(-622436437);
		saveFileRadio.Size = new Size(111, 17);
		saveFileRadio.TabIndex = 2;
		saveFileRadio.TabStop = true;
		saveFileRadio.Text = StringResourceLoader.LookupString(-622444287);
		saveFileRadio.UseVisualStyleBackColor = true;
		saveFileRadio.CheckedChanged += OnSaveFileRadioCheckedChanged;

		saveListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		saveListComboBox.FormattingEnabled = true;
		saveListComboBox.Location = new Point(176, 72);
		saveListComboBox.Name = StringResourceLoader.LookupString(-622436474);
		saveListComboBox.Size = new Size(161, 20);
		saveListComboBox.TabIndex = 1;

		saveListRadio.AutoSize = true;
		saveListRadio.Location = new Point(30, 76);
		saveListRadio.Name = StringResourceLoader.LookupString(-622436375);
		saveListRadio.Size = new Size(151, 17);
		saveListRadio.TabIndex = 0;
		saveListRadio.TabStop = true;
		saveListRadio.Text = StringResourceLoader.LookupString(-622436408);
		saveListRadio.UseVisualStyleBackColor = true;
		saveListRadio.CheckedChanged += OnSaveListRadioCheckedChanged;

		deleteGroup.Controls.Add(deleteLabel);
		deleteGroup.Controls.Add(deleteButton);
		deleteGroup.Controls.Add(deleteComboBox);
		deleteGroup.Location = new Point(12, 478);
		deleteGroup.Name = StringResourceLoader.LookupString(-622436825);
		deleteGroup.Size = new Size(563, 74);
		deleteGroup.TabIndex = 3;
		deleteGroup.TabStop = false;
		deleteGroup.Text = StringResourceLoader.LookupString(-622436809);

		deleteLabel.AutoSize = true;
		deleteLabel.Location = new Point(48, 42);
		deleteLabel.Name = StringResourceLoader.LookupString(-622454091);
		deleteLabel.Size = new Size(103, 12);
		deleteLabel.TabIndex = 7;
		deleteLabel.Text = StringResourceLoader.LookupString(-622444200);

		deleteButton.Location = new Point(457, 27);
		deleteButton.Name = StringResourceLoader.LookupString(-622436848);
		deleteButton.Size = new Size(92, 32);
		deleteButton.TabIndex = 6;
		deleteButton.Text = StringResourceLoader.LookupString(-622436755);
		deleteButton.UseVisualStyleBackColor = true;
		deleteButton.Click += OnDeleteClick;

		deleteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		deleteComboBox.FormattingEnabled = true;
		deleteComboBox.Location = new Point(176, 34);
		deleteComboBox.Name = StringResourceLoader.LookupString(-622436742);
		deleteComboBox.Size = new Size(161, 20);
		deleteComboBox.TabIndex = 2;

		closeButton.Location = new Point(485, 12);
		closeButton.Name = StringResourceLoader.LookupString(-622454075);
		closeButton.Size = new Size(75, 26);
		closeButton.TabIndex = 4;
		closeButton.Text = StringResourceLoader.LookupString(-622454054);
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += OnCloseClick;

		AutoScaleDimensions = new SizeF(6, 12);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(587, 563);
		Controls.Add(closeButton);
		Controls.Add(deleteGroup);
		Controls.Add(saveGroup);
		Controls.Add(editGroup);
		Controls.Add(currentGroup);
		FormBorderStyle = FormBorderStyle.Fixed3D;
		MaximizeBox = false;
		Name = StringResourceLoader.LookupString(-622436771);
		Text = StringResourceLoader.LookupString(-622436681);

		currentGroup.ResumeLayout(false);
		currentGroup.PerformLayout();
		editGroup.ResumeLayout(false);
		editGroup.PerformLayout();
		saveGroup.ResumeLayout(false);
		saveGroup.PerformLayout();
		deleteGroup.ResumeLayout(false);
		deleteGroup.PerformLayout();
		ResumeLayout(false);
	}

	#endregion



	#region Event Handlers

	void OnCurrentListRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateCurrentControls();
	}

	void OnCurrentFileRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateCurrentControls();
	}

	/// <summary>
	/// When a radio is clicked, CheckedChanged fires for both the radio that turns on and the one
	/// that turns off. This can therefore run twice in one click, with the same result each time.
	/// </summary>
	void UpdateCurrentControls()
	{
		if (updating)
		{
			return;
		}

		currentListComboBox.Enabled = currentListRadio.Checked;
		currentBrowseButton.Enabled = currentFileRadio.Checked;
	}



	void OnEditListRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateEditControls();
	}

	void OnEditFileRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateEditControls();
	}

	/// <summary>
	/// Works like UpdateCurrentControls for the edit group: only the input beside the checked radio
	/// is enabled.
	/// </summary>
	void UpdateEditControls()
	{
		if (updating)
		{
			return;
		}

		editListComboBox.Enabled = editListRadio.Checked;
		editBrowseButton.Enabled = editFileRadio.Checked;
	}



	void OnSaveNewRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateSaveControls();
	}

	void OnSaveListRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateSaveControls();
	}

	void OnSaveFileRadioCheckedChanged(object sender, EventArgs e)
	{
		UpdateSaveControls();
	}

	/// <summary>
	/// The save group has three radios. Each one enables only its own input: the name box, the
	/// entry list or the browse button.
	/// </summary>
	void UpdateSaveControls()
	{
		if (updating)
		{
			return;
		}

		saveNewNameTextBox.Enabled = saveNewRadio.Checked;
		saveListComboBox.Enabled = saveListRadio.Checked;
		saveBrowseButton.Enabled = saveFileRadio.Checked;
	}



	/// <summary>
	/// If a path is already shown, the dialog opens on that path; otherwise it opens in the folder
	/// kept in PrintHeader. On OK, the chosen file's folder is written back to PrintHeader, so the
	/// next browse in any group starts there. Cancel changes nothing.
	/// </summary>
	void OnCurrentBrowseClick(object sender, EventArgs e)
	{
		OpenFileDialog dialog = new OpenFileDialog();

		dialog.Filter = string.Format(
			StringResourceLoader.LookupString(-622436724),
			StringResourceLoader.LookupString(-622459691));

		string fileName = currentFileTextBox.Text;

		if (!string.IsNullOrEmpty(fileName))
		{
			dialog.FileName = fileName;
		}
		else if (!string.IsNullOrEmpty(host.GetProject().PrintHeader))
		{
			dialog.InitialDirectory = host.GetProject().PrintHeader;
		}

		if (dialog.ShowDialog() == DialogResult.OK)
		{
			host.GetProject().PrintHeader = Path.GetDirectoryName(dialog.FileName);

			currentFileTextBox.Text = dialog.FileName;
		}
	}

	/// <summary>
	/// Same flow as OnCurrentBrowseClick, but it fills the edit group's path box.
	/// </summary>
	void OnEditBrowseClick(object sender, EventArgs e)
	{
		OpenFileDialog dialog = new OpenFileDialog();

		dialog.Filter = string.Format(
			StringResourceLoader.LookupString(-622436724),
			StringResourceLoader.LookupString(-622459691));

		string fileName = editFileTextBox.Text;

		if (!string.IsNullOrEmpty(fileName))
		{
			dialog.FileName = fileName;
		}
		else if (!string.IsNullOrEmpty(host.GetProject().PrintHeader))
		{
			dialog.InitialDirectory = host.GetProject().PrintHeader;
		}

		if (dialog.ShowDialog() == DialogResult.OK)
		{
			host.GetProject().PrintHeader = Path.GetDirectoryName(dialog.FileName);

			editFileTextBox.Text = dialog.FileName;
		}
	}

	/// <summary>
	/// Uses SaveFileDialog, so the chosen file does not have to exist yet. PrintHeader is updated
	/// just as in the other browse handlers.
	/// </summary>
	void OnSaveBrowseClick(object sender, EventArgs e)
	{
		SaveFileDialog dialog = new SaveFileDialog();

		dialog.Filter = string.Format(
			StringResourceLoader.LookupString(-622436724),
			StringResourceLoader.LookupString(-622459691));

		string fileName = saveFileTextBox.Text;

		if (!string.IsNullOrEmpty(fileName))
		{
			dialog.FileName = fileName;
		}
		else if (!string.IsNullOrEmpty(host.GetProject().PrintHeader))
		{
			dialog.InitialDirectory = host.GetProject().PrintHeader;
		}

		if (dialog.ShowDialog() == DialogResult.OK)
		{
			host.GetProject().PrintHeader = Path.GetDirectoryName(dialog.FileName);

			saveFileTextBox.Text = dialog.FileName;
		}
	}



	/// <summary>
	/// Passes the chosen key to SaveWithName: an entry key with false on the list side, a file path
	/// with true on the file side. Neither branch changes this form's controls, and nothing happens
	/// if neither radio is checked.
	/// </summary>
	void OnCurrentApplyClick(object sender, EventArgs e)
	{
		if (currentListRadio.Checked)
		{
			int index = currentListComboBox.SelectedIndex;

			// Rejects -1, which is what an empty project or an unselected drop-down gives, and any
			// index outside Entries, before Entries[index] is read.
			if (index < 0 || host.GetProject().Entries.Count <= index)
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437079),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}

			bool notify = true;

			host.GetProject().SaveWithName(notify, false, host.GetProject().Entries[index].Key);
		}
		else if (currentFileRadio.Checked)
		{
			string fileName = currentFileTextBox.Text;

			if (string.IsNullOrEmpty(fileName))
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437116),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}
			else if (!File.Exists(fileName))
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622436999),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}

			bool notify = true;

			host.GetProject().SaveWithName(notify, true, fileName);
		}
	}

	/// <summary>
	/// LoadFromFile gets false as its second argument for an entry and true for a file. On success,
	/// IsSharedStyle is set to the same value, so the item sequence records which kind of source
	/// was loaded.
	/// </summary>
	void OnEditOpenClick(object sender, EventArgs e)
	{
		// When the style has unsaved edits, the user must answer Yes. Any other answer returns before any host
		// state changes.
		if (host.GetStyleConfig().IsHidden())
		{
			DialogResult answer = MessageBox.Show(
				StringResourceLoader.LookupString(-622437026),
				StringResourceLoader.LookupString(-622436893),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Asterisk);
			if (answer != DialogResult.Yes)
			{
				return;
			}
		}

		if (editListRadio.Checked)
		{
			int index = editListComboBox.SelectedIndex;

			if (index < 0 || host.GetProject().Entries.Count <= index)
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437079),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}

			// The style source and crt are updated only when the load succeeds. On failure the previous edit
			// source stays in place.
			if (host.GetStyleConfig().LoadFromFile(true, false, host.GetProject().Entries[index].Key, false))
			{
				host.GetItemSequence().IsSharedStyle = false;
				host.GetItemSequence().StyleFilePath = host.GetProject().Entries[index].Key;
				host.crt(
					host.GetItemSequence().Title,
					false, host.GetProject().Entries[index].Key);
			}
			else
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622436876),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}

			// MarkChanged runs after both success and failure of the open.
			host.GetItemSequence().MarkChanged();
		}
		else if (editFileRadio.Checked)
		{
			// An empty path and a path that no longer exists are both rejected before anything is
			// loaded. After a load attempt, MarkChanged runs here too, whether or not the load
			// worked.
			string fileName = editFileTextBox.Text;

			if (string.IsNullOrEmpty(fileName))
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437116),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}
			else if (!File.Exists(fileName))
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622436999),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}

			if (host.GetStyleConfig().LoadFromFile(true, true, fileName, false))
			{
				host.GetItemSequence().IsSharedStyle = true;
				host.GetItemSequence().StyleFilePath = fileName;
				host.crt(
					host.GetItemSequence().Title,
					true, fileName);
			}
			else
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622436876),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}

			host.GetItemSequence().MarkChanged();
		}
	}

	/// <summary>
	/// Handles three save targets: a new entry name, an existing entry (after a Yes/No
	/// confirmation), or a file. All three call SaveToFile and share the same flag clearing after
	/// success. Only the two entry targets then rebuild the drop-downs, since only they can change
	/// the project's entries.
	/// </summary>
	void OnSaveClick(object sender, EventArgs e)
	{
		if (saveNewRadio.Checked || saveListRadio.Checked)
		{
			// All four selections are read as keys before saving. RefreshLists can then find them
			// again by key rather than by position after Entries changes.
			string currentKey;
			{
				int selected = currentListComboBox.SelectedIndex;

				currentKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
			}
			string editKey;
			{
				int selected = editListComboBox.SelectedIndex;

				editKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
			}
			string saveKey;
			{
				int selected = saveListComboBox.SelectedIndex;

				saveKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
			}
			string deleteKey;
			{
				int selected = deleteComboBox.SelectedIndex;

				deleteKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
			}

			if (saveNewRadio.Checked)
			{
				string newName = saveNewNameTextBox.Text;

				if (string.IsNullOrEmpty(newName))
				{
					MessageBox.Show(
						StringResourceLoader.LookupString(-622436899),
						StringResourceLoader.LookupString(-622460626),
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);

					return;
				}

				// The match uses string ==, which compares ordinally, so a name that differs from
				// an existing key only in case is accepted as new.
				foreach (Project.Entry entry in host.GetProject().Entries)
				{
					if (entry.Key == newName)
					{
						MessageBox.Show(
							StringResourceLoader.LookupString(-622437314),
							StringResourceLoader.LookupString(-622460626),
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);

						return;
					}
				}

				if (host.GetStyleConfig().SaveToFile(true, false, newName))
				{
					// The edit flag is cleared only after a successful save and only when
					// it is set or SortOrdered is true.
					if (host.GetStyleConfig().IsHidden() || host.GetProject().SortOrdered)
					{
						host.GetStyleConfig().SetHidden(false);
					}
				}
				else
				{
					MessageBox.Show(
						StringResourceLoader.LookupString(-622437205),
						StringResourceLoader.LookupString(-622460626),
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);

					return;
				}
			}
			else
			{
				// The existing-entry target needs a valid selection in the save drop-down, checked
				// the same way as in the other handlers.
				int index = saveListComboBox.SelectedIndex;

				if (index < 0 || host.GetProject().Entries.Count <= index)
				{
					MessageBox.Show(
						StringResourceLoader.LookupString(-622437079),
						StringResourceLoader.LookupString(-622460626),
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);

					return;
				}

				// Only overwriting an existing entry asks for confirmation. Saving under a new
				// name or to a file goes ahead without asking.
				DialogResult answer = MessageBox.Show(
					StringResourceLoader.LookupString(-622437232),
					StringResourceLoader.LookupString(-622450618),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
				if (answer != DialogResult.Yes)
				{
					return;
				}

				if (host.GetStyleConfig().SaveToFile(true, false, host.GetProject().Entries[index].Key))
				{
					if (host.GetStyleConfig().IsHidden() || host.GetProject().SortOrdered)
					{
						host.GetStyleConfig().SetHidden(false);
					}
				}
				else
				{
					MessageBox.Show(
						StringResourceLoader.LookupString(-622437205),
						StringResourceLoader.LookupString(-622460626),
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);

					return;
				}
			}

			// Passes the keys captured before the save, so each drop-down reselects what it showed
			// before.
			RefreshLists(currentKey, editKey, saveKey, deleteKey);

			return;
		}
		else if (saveFileRadio.Checked)
		{
			// There is no File.Exists check here, because the save may create the file. The
			// drop-downs are not rebuilt after a file save.
			string fileName = saveFileTextBox.Text;

			if (string.IsNullOrEmpty(fileName))
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437116),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}

			if (host.GetStyleConfig().SaveToFile(true, true, fileName))
			{
				if (host.GetStyleConfig().IsHidden() || host.GetProject().SortOrdered)
				{
					host.GetStyleConfig().SetHidden(false);
				}
			}
			else
			{
				MessageBox.Show(
					StringResourceLoader.LookupString(-622437205),
					StringResourceLoader.LookupString(-622460626),
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				return;
			}
		}
	}

	/// <summary>
	/// Checks the selection, reads the other three selections as keys, removes the entry, then
	/// rebuilds the drop-downs with no delete selection. Example: entries A, B, C with current B;
	/// deleting B leaves currentKey B unmatched, so the current drop-down moves to A, and
	/// CurrentKey becomes A if IsSharedStyle is false.
	/// </summary>
	void OnDeleteClick(object sender, EventArgs e)
	{
		int index = deleteComboBox.SelectedIndex;

		if (index < 0 || host.GetProject().Entries.Count <= index)
		{
			MessageBox.Show(
				StringResourceLoader.LookupString(-622437079),
				StringResourceLoader.LookupString(-622460626),
				MessageBoxButtons.OK,
				MessageBoxIcon.Hand);

			return;
		}

		string currentKey;
		{
			int selected = currentListComboBox.SelectedIndex;

			currentKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
		}
		string editKey;
		{
			int selected = editListComboBox.SelectedIndex;

			editKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
		}
		string saveKey;
		{
			int selected = saveListComboBox.SelectedIndex;

			saveKey = selected < 0 ? null : host.GetProject().Entries[selected].Key;
		}
		// The key is read before RemoveEntry because the index points elsewhere once the entry is
		// gone.
		string deleteKey = host.GetProject().Entries[index].Key;

		// If RemoveEntry reports failure, the drop-downs are left as they are and only an error is
		// shown.
		if (!host.GetProject().RemoveEntry(true, deleteKey))
		{
			MessageBox.Show(
				StringResourceLoader.LookupString(-622437165),
				StringResourceLoader.LookupString(-622460626),
				MessageBoxButtons.OK,
				MessageBoxIcon.Hand);

			return;
		}

		RefreshLists(currentKey, editKey, saveKey, null);
	}



	/// <summary>
	/// Rebuilds all four drop-downs from Entries and restores each selection by key. A key that is
	/// no longer present falls back to entry 0, except in the delete drop-down, which falls back to
	/// no selection. Only the fallback in the current drop-down also writes CurrentKey back to the
	/// project.
	/// </summary>
	void RefreshLists(string currentKey, string editKey, string saveKey, string deleteKey)
	{
		try
		{
			updating = true;

			currentListComboBox.Items.Clear();
			editListComboBox.Items.Clear();
			saveListComboBox.Items.Clear();
			deleteComboBox.Items.Clear();

			// Each key is matched on its own. A null key matches no entry unless an entry's Key is
			// itself null.
			int currentIndex = -1, editIndex = -1, saveIndex = -1, deleteIndex = -1, index = 0;
			foreach(Project.Entry entry in host.GetProject().Entries)
			{
				if (entry.Key == currentKey)
				{
					currentIndex = index;
				}
				if (entry.Key == editKey)
				{
					editIndex = index;
				}
				if (entry.Key == saveKey)
				{
					saveIndex = index;
				}
				if (entry.Key == deleteKey)
				{
					deleteIndex = index;
				}

				currentListComboBox.Items.Add(entry.Key);
				editListComboBox.Items.Add(entry.Key);
				saveListComboBox.Items.Add(entry.Key);
				deleteComboBox.Items.Add(entry.Key);

				index++;
			}

			if (currentIndex < 0)
			{
				if (host.GetProject().Entries.Count > 0)
				{
					currentListComboBox.SelectedIndex = 0;

					// CurrentKey is moved only when IsSharedStyle is false: to the first entry, or to null
					// if no entries remain. When it is true, CurrentKey is left as it was.
					if (!host.GetItemSequence().IsSharedStyle)
					{
						host.GetProject().CurrentKey = host.GetProject().Entries[0].Key;
					}
				}
				else if (!host.GetItemSequence().IsSharedStyle)
				{
					host.GetProject().CurrentKey = null;
				}
			}
			else
			{
				currentListComboBox.SelectedIndex = currentIndex;
			}

			// The edit and save fallbacks change only the drop-down; the host's style source is
			// not touched.
			if (editIndex < 0)
			{
				if (host.GetProject().Entries.Count > 0)
				{
					editListComboBox.SelectedIndex = 0;
				}
			}
			else
			{
				editListComboBox.SelectedIndex = editIndex;
			}

			if (saveIndex < 0)
			{
				if (host.GetProject().Entries.Count > 0)
				{
					saveListComboBox.SelectedIndex = 0;
				}
			}
			else
			{
				saveListComboBox.SelectedIndex = saveIndex;
			}

			// deleteIndex is -1 when deleteKey is null or missing, which clears the delete
			// selection. This line runs even when there are no entries.
			deleteComboBox.SelectedIndex = deleteIndex;
		}
		finally
		{
			updating = false;
		}
	}



	/// <summary>
	/// Just closes the form. Changes already made through the host stay in place.
	/// </summary>
	void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	#endregion
}
