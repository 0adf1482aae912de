/*
 * Edits the project's hotkey dictionary through a grid with one row per bindable key and a combo
 * cell choosing a command, plus four radio buttons choosing which modifier page the grid shows.
 * The constructor builds the command list and loads the dictionary into four per-modifier arrays.
 * ShowBindings and StoreBindings move values between the grid and those arrays as pages switch,
 * and ApplyBindings writes the arrays back into the dictionary. The apply button's Enabled state
 * serves as the unsaved-changes flag that FormClosing checks. isUpdating keeps the change handlers
 * from reacting to the form's own writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;
using GrapeCity.Win.ElTabelleSheet.Editors;

internal sealed partial class ShortcutEditorForm : Form
{
    /// <summary>
    /// Source of the project whose Hotkeys dictionary is edited, and of the second argument of
    /// every KeyBinding.
    /// </summary>
    private readonly EditorHost host;

    /// <summary>
    /// Combo entries in editor order; a command cell's value is an index into this list.
    /// </summary>
    private List<ComboItem> commandItems;

    /// <summary>
    /// Key shown on each grid row: row i stands for bindableKeys[i].
    /// </summary>
    private Keys[] bindableKeys;

    /// <summary>
    /// Per-row binding for keys with no modifier, null when unbound; the three arrays below keep
    /// the same layout for Shift, Control and Alt.
    /// </summary>
    private Project.KeyBinding[] plainBindings;

    private Project.KeyBinding[] shiftBindings;

    private Project.KeyBinding[] controlBindings;

    private Project.KeyBinding[] altBindings;

    /// <summary>
    /// True while the form itself writes to the grid or the radio buttons, so the change handlers
    /// skip those writes.
    /// </summary>
    private bool isUpdating;

    /// <summary>
    /// Which array the grid shows: 0 none, 1 Shift, 2 Ctrl, 3 Alt. StoreBindings reads it before
    /// ShowBindings updates it, so it names the page being left; -1 before the first page is shown.
    /// </summary>
    private int selectedModifierIndex = -1;

    private IContainer components;

    /// <summary>
    /// Column 0 holds each bindable key's name, column 1 the command chosen for it.
    /// </summary>
    private Sheet sheet;

    private Button applyButton;

    private Button closeButton;

    private RadioButton noModifierRadioButton;

    private RadioButton shiftRadioButton;

    private RadioButton controlRadioButton;

    private RadioButton altRadioButton;

    private ShortcutEditorForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chaining to the private constructor runs InitializeComponent first, so the sheet and radio
    /// buttons exist before the setup below uses them.
    /// </summary>
    public ShortcutEditorForm(EditorHost host) : this()
    {
        this.host = host;
        commandItems = new List<ComboItem>();
        // Item 0 holds no KeyBinding, so a cell value of 0 means no command: ShowBindings writes 0
        // for empty slots and StoreBindings turns it back into null.
        commandItems.Add(new ComboItem(StringResourceLoader.LookupString(-622429738)));
        // Headers are disabled entries, but each still takes an index, so the binding indices skip
        // over them.
        ComboItem header = new ComboItem(StringResourceLoader.LookupString(-622430173));
        header.Enabled = false;
        commandItems.Add(header);
        // Each KeyBinding gets commandItems.Count before its Add, which is the index its item ends
        // up at: items 0 and 1 exist here, so this one gets 2. ShowBindings writes a binding's
        // Options as the cell value, and the editor reads that value as an item index, so
        // inserting or reordering items must keep this argument equal to the item's position.
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429518), host.col, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429565), host.com, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429556), host.con, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429537), host.coo, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429452), host.cop, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458165), host.coq, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429483), host.cor, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622454054), host.cos, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430160));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458600), host.cot, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458523), host.cou, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458263), host.SelectTool, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622450680), host.cow, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458193), host.CountTool, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458221), host.coy, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458212), host.coz, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429908), host.cpa, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429949), host.cpb, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458156), host.Tools.penTool, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458570), host.Tools.lineTool, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429936), host.Tools.arcTool, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622440005));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458135), host.cpd, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429855), host.cpe, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458346), host.cpf, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429840), host.cpg, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430147));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458254), host.cph, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458241), host.cpi, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458294), host.cpj, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458281), host.cpk, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458206), host.cpl, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622429111));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622436163), host.cpm, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622436681), host.cpn, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429881), host.cpo, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622455004), host.cpp, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622454987), host.cpq, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429790), host.cpr, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429771), host.cps, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429818), host.cpt, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429795), host.cpu, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430202));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443720), host.cpv, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622459337), host.cpw, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429710), host.cpx, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443655), host.cpy, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430089));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443017), host.cpz, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430120));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622459350), host.cqb, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622446792), host.cqc, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430017));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622458514), host.cqd, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430052));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443704), host.cqa, commandItems.Count), null));
        header = new ComboItem(StringResourceLoader.LookupString(-622430009));
        header.Enabled = false;
        commandItems.Add(header);
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622429753), host.cqe, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443017), host.cpz, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443036), host.cqf, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443066), host.cqg, commandItems.Count), null));
        commandItems.Add(new ComboItem(30, null, new Project.KeyBinding(StringResourceLoader.LookupString(-622443043), host.cqh, commandItems.Count), null));
        // The editor for the command cells that ShowBindings and StoreBindings access as sheet[1,
        // row]. With ValueAsIndex on, a cell's Value is the index of the chosen item, the number
        // both methods exchange.
        SuperiorComboEditor editor = new SuperiorComboEditor();
        editor.AutoConvert = true;
        editor.AutoDropDown = false;
        editor.AutoSelect = false;
        editor.ClipContent = (ClipContent)0;
        editor.CursorPosition = -1;
        editor.DescriptionWidth = 0;
        editor.DropDownItemsStyle = (DropDownItemsStyle)0;
        editor.DropDownWidth = 0;
        editor.Editable = false;
        editor.EditMode = (GrapeCity.Win.ElTabelleSheet.Editors.EditMode)0;
        editor.Format = new GrapeCity.Win.ElTabelleSheet.Editors.MaskFormat(string.Empty, string.Empty, string.Empty);
        editor.HighlightText = (HighlightText)2;
        editor.ImageWidth = 0;
        editor.ItemHeight = 12;
        // Items go in commandItems order, so an editor index and a commandItems index name the
        // same entry, which StoreBindings relies on.
        editor.Items.AddRange(commandItems.ToArray());
        editor.MaxDropDownItems = 20;
        editor.PromptChar = '_';
        editor.ShowContextMenu = true;
        editor.ShowDropDown = (Visibility)1;
        editor.ShowSpin = (Visibility)0;
        editor.ShowStatusBar = false;
        editor.SortOrder = System.Windows.Forms.SortOrder.None;
        editor.SpinIncrement = 1;
        editor.SpinPosition = (SpinPosition)0;
        editor.TextBoxStyle = (TextBoxStyle)0;
        editor.DropDownShadow = false;
        editor.ItemTip = false;
        editor.OverflowTip = false;
        editor.LiteralColor = SystemColors.WindowText;
        editor.ScrollBarMode = (GrapeCity.Win.ElTabelleSheet.ScrollBarMode)1;
        editor.ValueAsIndex = true;
        sheet.CellRange = new GrapeCity.Win.ElTabelleSheet.Range(1, 0, 1, 0, (RangeStyle)2);
        sheet.CellEditor = editor;
        // The keys that can be bound, one grid row each with its name in column 0.
        List<Keys> keys = new List<Keys> { Keys.Escape, Keys.Space, Keys.Delete, Keys.Insert, Keys.Home, Keys.End, Keys.PageUp, Keys.PageDown };
        // The Keys values F1 to F12, A to Z and D0 to D9 are consecutive, so incrementing the enum
        // walks each range; with the eight keys above that makes 8 + 12 + 26 + 10 = 56 rows.
        for (Keys key = Keys.F1; key <= Keys.F12; key++) { keys.Add(key); }
        for (Keys key = Keys.A; key <= Keys.Z; key++) { keys.Add(key); }
        for (Keys key = Keys.D0; key <= Keys.D9; key++) { keys.Add(key); }
        bindableKeys = keys.ToArray();
        sheet.MaxRows = bindableKeys.Length;
        for (int row = 0; row < bindableKeys.Length; row++) { sheet[0, row].Text = bindableKeys[row].ToString(); }
        // One slot per row for each modifier page, sized to match bindableKeys.
        plainBindings = new Project.KeyBinding[bindableKeys.Length];
        shiftBindings = new Project.KeyBinding[bindableKeys.Length];
        controlBindings = new Project.KeyBinding[bindableKeys.Length];
        altBindings = new Project.KeyBinding[bindableKeys.Length];

        foreach (KeyValuePair<Keys, Project.KeyBinding> entry in this.host.GetProject().Hotkeys)
        {
            // Splits the stored key into its key code and modifier flags, e.g. Ctrl+F5 gives F5
            // and Control.
            Keys keyCode = entry.Key & Keys.KeyCode;
            Keys modifiers = entry.Key & Keys.Modifiers;
            Project.KeyBinding[] targets = null;
            // Only entries with no modifier or exactly one of Shift, Control or Alt pick an array;
            // a combination such as Ctrl+Shift leaves targets null and is not loaded.
            switch (modifiers)
            {
                case Keys.None:
                    targets = plainBindings;
                    break;

                case Keys.Shift:
                    targets = shiftBindings;
                    break;

                case Keys.Control:
                    targets = controlBindings;
                    break;

                case Keys.Alt:
                    targets = altBindings;
                    break;
            }
            if (targets != null) {
                // An entry whose key code is not in bindableKeys finds no row and is not loaded.
                for (int row = 0; row < bindableKeys.Length; row++) {
                    if (bindableKeys[row] != keyCode) {
                        continue;
                    }

                    // The slot gets the KeyBinding instance held by commandItems with the same
                    // CommandName, not the project's own object, so its Options points at a combo
                    // item; if no name matches, the slot stays null.
                    foreach (ComboItem item in commandItems) {
                        Project.KeyBinding binding = ((ListItemBase) item).Content as Project.KeyBinding;
                        if (binding != null && binding.CommandName == entry.Value.CommandName) {
                            targets[row] = binding;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        try
        {
            // Keeps the grid writes in ShowBindings, and any CheckedChanged they raise, from
            // counting as user edits; the finally clears the flag even if ShowBindings throws.
            isUpdating = true;
            ShowBindings();
        } finally {
            isUpdating = false;
        }
        // The form starts with no unsaved changes, the state FormClosing checks.
        applyButton.Enabled = false;
    }

    /// <summary>
    /// Saves the grid into the page being left, then loads the page of the checked radio button. If
    /// none is checked it checks noModifierRadioButton; the CheckedChanged this raises returns
    /// early, because both callers hold isUpdating.
    /// </summary>
    private void ShowBindings()
    {
        // Has to run before selectedModifierIndex changes, since StoreBindings uses it to pick the
        // array to fill; on the first call it is -1 and nothing is stored.
        StoreBindings();
        if (noModifierRadioButton.Checked) {
            selectedModifierIndex = 0;
        } else if (shiftRadioButton.Checked) {
            selectedModifierIndex = 1;
        } else if (controlRadioButton.Checked) {
            selectedModifierIndex = 2;
        } else if (altRadioButton.Checked) {
            selectedModifierIndex = 3;
        } else {
            selectedModifierIndex = 0;
            noModifierRadioButton.Checked = true;
        }
        Project.KeyBinding[] bindings = null;
        switch (selectedModifierIndex)
        {
            case 0:
                bindings = plainBindings;
                break;

            case 1:
                bindings = shiftBindings;
                break;

            case 2:
                bindings = controlBindings;
                break;

            case 3:
                bindings = altBindings;
                break;
        }
        // Empty slots show item 0; others show the binding's Options as an item index. The switch
        // covers all four indices set above, so bindings is not null here.
        for (int row = 0; row < bindings.Length; row++) {
            if (bindings[row] == null) {
                sheet[1, row].Value = 0;
            } else {
                sheet[1, row].Value = bindings[row].Options;
            }
        }
    }

    /// <summary>
    /// Reads each command cell back into the array of the current page. Value 2, for example,
    /// stores the KeyBinding of commandItems[2]; an index outside the list, or one whose item holds
    /// no KeyBinding (item 0 or a header), stores null.
    /// </summary>
    private void StoreBindings()
    {
        Project.KeyBinding[] bindings = null;
        switch (selectedModifierIndex)
        {
            default:
                break;
            case 0:
                bindings = plainBindings;
                break;

            case 1:
                bindings = shiftBindings;
                break;

            case 2:
                bindings = controlBindings;
                break;

            case 3:
                bindings = altBindings;
                break;
        }
        // selectedModifierIndex is -1 until the first page is shown, so there is no page to save.
        if (bindings == null) {
            return;
        }
        for (int row = 0; row < bindings.Length; row++) {
            int index = 0;
            object value = sheet[1, row].Value;
            if (value != null) {
                // TryParse sets index to 0 when the text does not parse, so a non-numeric value
                // counts as no command.
                int.TryParse(value.ToString(), out index);
            }
            if (index < 0 || commandItems.Count <= index) {
                bindings[row] = null;
            } else {
                bindings[row] = ((ListItemBase) commandItems[index]).Content as Project.KeyBinding;
            }
        }
    }

    private void OnNoModifierCheckedChanged(object sender, EventArgs e)
    {
        SwitchModifierPage(sender);
    }

    private void OnShiftCheckedChanged(object sender, EventArgs e)
    {
        SwitchModifierPage(sender);
    }

    private void OnControlCheckedChanged(object sender, EventArgs e)
    {
        SwitchModifierPage(sender);
    }

    private void OnAltCheckedChanged(object sender, EventArgs e)
    {
        SwitchModifierPage(sender);
    }

    /// <summary>
    /// Shows the page of the radio button just checked; the event of the one unchecked is ignored.
    /// The grid writes are not user changes.
    /// </summary>
    private void SwitchModifierPage(object sender)
    {
        // Switching from Shift to Alt raises two events: the Shift one fails the Checked test, and
        // the Alt one saves the Shift page and then shows Alt.
        if (isUpdating || !((RadioButton) sender).Checked) {
            return;
        }
        try
        {
            isUpdating = true;
            ShowBindings();
        } finally {
            isUpdating = false;
        }
    }

    /// <summary>
    /// A value change in column 1 outside the form's own updates enables the apply button and so
    /// marks unsaved changes; other columns and notifications are ignored.
    /// </summary>
    private void OnSheetCellNotify(object sender, CellNotifyEventArgs e)
    {
        if (isUpdating) {
            return;
        }
        if (e.Position.Column == 1 && e.Name == CellNotifyEvents.ValueChanged)
        {
            applyButton.Enabled = true;
        }
    }

    private void OnApplyButtonClick(object sender, EventArgs e)
    {
        ApplyBindings();
    }

    private void OnCloseButtonClick(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Rebuilds the project's hotkey dictionary from the four arrays. StoreBindings runs first so
    /// edits on the page still shown reach its array. Each filled slot is stored under its row's
    /// key ORed with the page's modifier, e.g. the Keys.A row of the Control page under Keys.A |
    /// Keys.Control.
    /// </summary>
    private void ApplyBindings()
    {
        StoreBindings();
        // Clearing first means the dictionary ends up holding only the filled slots of the four
        // arrays.
        host.GetProject().Hotkeys.Clear();
        for (int i = 0; i < plainBindings.Length; i++) {
            if (plainBindings[i] != null) {
                host.GetProject().Hotkeys[bindableKeys[i]] = plainBindings[i];
            }
        }
        for (int j = 0; j < shiftBindings.Length; j++) {
            if (shiftBindings[j] != null) {
                host.GetProject().Hotkeys[bindableKeys[j] | Keys.Shift] = shiftBindings[j];
            }
        }
        for (int k = 0; k < controlBindings.Length; k++) {
            if (controlBindings[k] != null) {
                host.GetProject().Hotkeys[bindableKeys[k] | Keys.Control] = controlBindings[k];
            }
        }
        for (int l = 0; l < altBindings.Length; l++) {
            if (altBindings[l] != null) {
                host.GetProject().Hotkeys[bindableKeys[l] | Keys.Alt] = altBindings[l];
            }
        }
        // Disabling the button again tells FormClosing that nothing is pending.
        applyButton.Enabled = false;
    }

    /// <summary>
    /// An enabled apply button means unsaved edits. Cancel keeps the form open, Yes applies and
    /// then closes, No closes without applying.
    /// </summary>
    private void ShortcutEditorForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (applyButton.Enabled) {
            DialogResult result = MessageBox.Show(StringResourceLoader.LookupString(-622454641), StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if (result == DialogResult.Cancel) {
                e.Cancel = true;
            } else if (result == DialogResult.Yes) {
                ApplyBindings();
            }
        }
    }

    /// <summary>
    /// The components container is disposed only on an explicit Dispose, not on the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the grid, buttons and radio buttons, places them and hooks their event handlers; the
    /// grid's data is loaded from the form's resources between BeginInit and EndInit.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ShortcutEditorForm));
        sheet = new Sheet();
        applyButton = new Button();
        closeButton = new Button();
        noModifierRadioButton = new RadioButton();
        shiftRadioButton = new RadioButton();
        controlRadioButton = new RadioButton();
        altRadioButton = new RadioButton();

        ((ISupportInitialize) sheet).BeginInit();
        SuspendLayout();
        sheet.Data = (SheetData)resources.GetObject(StringResourceLoader.LookupString(-622449458));
        ((Control) sheet).Location = new Point(12, 69);
        sheet.Name = StringResourceLoader.LookupString(-622449888);
        ((Control) sheet).Size = new Size(375, 440);
        ((Control) sheet).TabIndex = 0;
        sheet.CellNotify += new CellNotifyEventHandler(OnSheetCellNotify);
        applyButton.Location = new Point(231, 12);
        applyButton.Name = StringResourceLoader.LookupString(-622449323);
        applyButton.Size = new Size(75, 23);
        applyButton.TabIndex = 4;
        applyButton.Text = StringResourceLoader.LookupString(-622449238);
        applyButton.UseVisualStyleBackColor = true;
        applyButton.Click += new EventHandler(OnApplyButtonClick);
        closeButton.Location = new Point(312, 12);
        closeButton.Name = StringResourceLoader.LookupString(-622454075);
        closeButton.Size = new Size(75, 23);
        closeButton.TabIndex = 5;
        closeButton.Text = StringResourceLoader.LookupString(-622454054);
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler(OnCloseButtonClick);
        noModifierRadioButton.AutoSize = true;
        noModifierRadioButton.Location = new Point(12, 15);
        noModifierRadioButton.Name = StringResourceLoader.LookupString(-622430430);
        noModifierRadioButton.Size = new Size(92, 17);
        noModifierRadioButton.TabIndex = 6;
        noModifierRadioButton.TabStop = true;
        noModifierRadioButton.Text = StringResourceLoader.LookupString(-622430414);
        noModifierRadioButton.UseVisualStyleBackColor = true;
        noModifierRadioButton.CheckedChanged += new EventHandler(OnNoModifierCheckedChanged);
        shiftRadioButton.AutoSize = true;
        shiftRadioButton.Location = new Point(104, 15);
        shiftRadioButton.Name = StringResourceLoader.LookupString(-622430457);
        shiftRadioButton.Size = new Size(77, 17);
        shiftRadioButton.TabIndex = 7;
        shiftRadioButton.TabStop = true;
        shiftRadioButton.Text = StringResourceLoader.LookupString(-622430437);
        shiftRadioButton.UseVisualStyleBackColor = true;
        shiftRadioButton.CheckedChanged += new EventHandler(OnShiftCheckedChanged);
        controlRadioButton.AutoSize = true;
        controlRadioButton.Location = new Point(12, 37);
        controlRadioButton.Name = StringResourceLoader.LookupString(-622430352);
        controlRadioButton.Size = new Size(72, 17);
        controlRadioButton.TabIndex = 8;
        controlRadioButton.TabStop = true;
        controlRadioButton.Text = StringResourceLoader.LookupString(-622430395);
        controlRadioButton.UseVisualStyleBackColor = true;
        controlRadioButton.CheckedChanged += new EventHandler(OnControlCheckedChanged);
        altRadioButton.AutoSize = true;
        altRadioButton.Location = new Point(104, 37);
        altRadioButton.Name = StringResourceLoader.LookupString(-622430376);
        altRadioButton.Size = new Size(68, 17);
        altRadioButton.TabIndex = 9;
        altRadioButton.TabStop = true;
        altRadioButton.Text = StringResourceLoader.LookupString(-622430294);
        altRadioButton.UseVisualStyleBackColor = true;
        altRadioButton.CheckedChanged += new EventHandler(OnAltCheckedChanged);
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(407, 522);
        Controls.Add(altRadioButton);
        Controls.Add(controlRadioButton);
        Controls.Add(shiftRadioButton);
        Controls.Add(noModifierRadioButton);
        Controls.Add(closeButton);
        Controls.Add(applyButton);
        Controls.Add(sheet);
        FormBorderStyle = FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        Name = StringResourceLoader.LookupString(-622430273);
        Text = StringResourceLoader.LookupString(-622429881);
        FormClosing += new FormClosingEventHandler(ShortcutEditorForm_FormClosing);
        ((ISupportInitialize) sheet).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
