internal sealed partial class SheetEditorForm3 : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;
    private GrapeCity.Win.ElTabelleSheet.Sheet sheet;
    private System.Windows.Forms.Button removeRowButton;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Button saveButton;
    private System.Windows.Forms.Label noteLabel;
    private System.Windows.Forms.Button patternButton;
    private GrapeCity.Win.ElTabelleSheet.KeyAction[] defaultKeyActions;
    private GrapeCity.Win.ElTabelleSheet.KeyAction[] editKeyActions;
    private StyleConfig styleConfig;
    private ItemSequence sequence;
    private bool modified;
    private System.Windows.Forms.DialogResult result;

    /// <summary>
    /// Number of dash-length columns, starting at column 4. It grows when longer patterns appear
    /// and never shrinks. The shape column sits right after these columns.
    /// </summary>
    private int dashColumnCount = 4;
    /// <summary>
    /// Set while the form writes cells itself, so that Sheet_ValueChanged ignores those writes
    /// instead of re-entering.
    /// </summary>
    private bool updating = false;

    /// <summary>
    /// Return ends the cell edit and moves to the next row, both while editing and not.
    /// </summary>
    public SheetEditorForm3() {
      defaultKeyActions = new GrapeCity.Win.ElTabelleSheet.KeyAction[] {
        new GrapeCity.Win.ElTabelleSheet.KeyAction(GrapeCity.Win.ElTabelleSheet.Key.RowNext, GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
          new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner(GrapeCity.Win.ElTabelleSheet.KeyMethods.EnableInCellEditingCompleteInner)),
        new GrapeCity.Win.ElTabelleSheet.KeyAction(GrapeCity.Win.ElTabelleSheet.Key.Enter, GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
          new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner(GrapeCity.Win.ElTabelleSheet.KeyMethods.CancelInCellEditingCompleteInner))
      };
      editKeyActions = new GrapeCity.Win.ElTabelleSheet.KeyAction[] {
        new GrapeCity.Win.ElTabelleSheet.KeyAction(GrapeCity.Win.ElTabelleSheet.Key.RowNext, GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
          new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner(GrapeCity.Win.ElTabelleSheet.KeyMethods.EnableInCellEditingCompleteInner)),
        new GrapeCity.Win.ElTabelleSheet.KeyAction(GrapeCity.Win.ElTabelleSheet.Key.Enter, GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
          new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner(GrapeCity.Win.ElTabelleSheet.KeyMethods.CancelInCellEditingCompleteInner))
      };
      InitializeComponent();
    }

    public SheetEditorForm3(StyleConfig config, ItemSequence itemSequence)
      : this() {
      styleConfig = config;
      sequence = itemSequence;

      #region Editor定義
      // Drop-down for the shape column, filled from MainForm2.egg in list order. A cell stores the
      // index of the chosen entry, not its eit value; SaveChanges maps it back.
      var shapeEditor = new GrapeCity.Win.ElTabelleSheet.Editors.ComboBoxEditor();
      #region ComboBoxEditor定義 
      shapeEditor.DropDownWidth = 0;
      shapeEditor.Editable = false;
      shapeEditor.EditMode = GrapeCity.Win.ElTabelleSheet.Editors.EditMode.Insert;
      shapeEditor.HighlightText = true;
      foreach (MainForm2.MenuEntry item in MainForm2.egg)
        shapeEditor.Items.Add(item);
      shapeEditor.LengthAsByte = false;
      shapeEditor.MaxDropDownItems = 8;
      shapeEditor.MaxLength = 0;
      shapeEditor.ShowDropDown = GrapeCity.Win.ElTabelleSheet.Editors.Visibility.ShowAlways;
      shapeEditor.Sorted = false;
      shapeEditor.SortOrder = GrapeCity.Win.ElTabelleSheet.SortOrder.Ascending;
      shapeEditor.AutoConvert = true;
      shapeEditor.AllowSpace = GrapeCity.Win.ElTabelleSheet.Editors.AllowSpace.Both;
      shapeEditor.DropDownShadow = false;
      shapeEditor.ShowContextMenu = true;
      shapeEditor.Format = string.Empty;
      #endregion
      // Applies the combo editor to the whole column that follows the dash columns.
      sheet.CellRange = new GrapeCity.Win.ElTabelleSheet.Range(ShapeColumn(), 0, ShapeColumn(), sheet.MaxRows, GrapeCity.Win.ElTabelleSheet.RangeStyle.Columns);
      sheet.CellEditor = shapeEditor;
      #endregion

      // The form starts with the Return binding for when no cell is being edited.
      sheet.ShortCuts.Add(System.Windows.Forms.Keys.Return, defaultKeyActions);

      // 編集テキストを全選択
      sheet.HighlightEditText = true;
      try {
        #region SetData
        // Suppresses Sheet_ValueChanged while loading; the finally block clears the flag even if
        // loading throws.
        updating = true;
        var styles = styleConfig.PenStyles;
        // Row r shows styles[r + 1], so styles[0] is never shown, and the extra last row is a
        // blank entry row. Example: 3 styles give 3 rows, with rows 0 and 1 showing styles[1] and
        // styles[2] and row 2 blank.
        sheet.MaxRows = styles.Count;
        // Tracks the longest dash pattern, so that enough dash columns can be inserted below.
        int maxDashCount = dashColumnCount;
        for (int i = 1; i < styles.Count; i++) {
          var dash = styles[i].DashPattern();

          // Column 0 holds a state object that carries the row's pattern and count.
          // Sheet_ValueChanged and SaveChanges read patterns from this object, not from the dash
          // cells.
          sheet[0, i - 1].Value = new CellColorEditor.CellEditorState(false, styles[i].DashPattern());

          // A null pattern is shown as a dash count of 0.
          if (dash == null) {
            sheet[3, i - 1].Value = 0;
          }
          else {
            sheet[3, i - 1].Value = dash.Length;
            if (maxDashCount < dash.Length) maxDashCount = dash.Length;
          }
          sheet[1, i - 1].Value = (decimal)styles[i].jdx();
          sheet[2, i - 1].Value = (decimal)styles[i].ceu();
          // Finds the menu entry whose eit equals the style's Order. An Order with no matching
          // entry falls back to entry 0.
          int shapeIndex = MainForm2.egg.FindIndex(delegate(MainForm2.MenuEntry entry) { return entry.eit == styles[i].Order; });
          if (shapeIndex < 0) shapeIndex = 0;
          sheet[ShapeColumn(), i - 1].Value = shapeIndex;
        }
        // Fills the blank last row: an enabled state with no pattern, a count of 0, and the
        // defaults 1 and 10 in columns 1 and 2.
        sheet[0, styles.Count - 1].Value = new CellColorEditor.CellEditorState(true, null);
        sheet[3, styles.Count - 1].Value = 0;
        sheet[1, styles.Count - 1].Value = (decimal)1;
        sheet[2, styles.Count - 1].Value = (decimal)10;
        #endregion
        // 点線間隔の項の数を決定し、表に項を挿入する
        #region 点線間隔の項の数を決定し、表に項を挿入する
        if (maxDashCount > dashColumnCount) {
          sheet.InsertColumn(5, maxDashCount - dashColumnCount, false);
          dashColumnCount = maxDashCount;
        }
        // allow resizeを制限する
        for (int i = 0; i < dashColumnCount; i++) {
          sheet.ColumnHeaders.GetColumn(4 + i).AllowResize = false;
          sheet.Columns[4 + i].Width = 40;
        }
        // Merges the header cells of all dash columns into one header.
        sheet.ColumnHeaders.Merge(new GrapeCity.Win.ElTabelleSheet.Range(4, 0, DashColumnsEnd() - 1, 0, GrapeCity.Win.ElTabelleSheet.RangeStyle.Individual));
        #endregion

        // 点線間隔の項の表示を決定する
        #region 点線間隔の項の表示を決定する
        for (int c = 0; c < dashColumnCount; c++) {
          SetDashColumnEditor(4 + c);
        }
        for (int i = 1; i < styles.Count; i++) {
          float[] pattern = styles[i].DashPattern();
          int patternLength;
          if (pattern == null) {
            patternLength = 0;
          }
          else {
            patternLength = pattern.Length;
            for (int c = 0; c < patternLength; c++) {
              // 線
              SetDashCell(4 + c, i - 1, true, pattern[c]);
            }
          }
          // Columns past this style's pattern length are marked unused, so they can't be
          // activated.
          for (int c = patternLength; c < dashColumnCount; c++) {
            // 使わない
            SetDashCell(4 + c, i - 1, false, 0);
          }
        }
        // The blank row starts with every dash column unused.
        for (int c = 0; c < dashColumnCount; c++) {
          SetDashCell(4 + c, styles.Count - 1, false, 0);
        }
        #endregion

        // Loading wrote cells, so the change flag and the result are reset after it.
        modified = false;
        result = System.Windows.Forms.DialogResult.Cancel;
      }
      finally {
        updating = false;
      }
    }

    /// <summary>
    /// Releases the designer components only when disposing explicitly.
    /// </summary>
    protected override void Dispose(bool a) {
      if (a) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(a);
    }

    #region 作成されたコード
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetEditorForm3));
      this.sheet = new GrapeCity.Win.ElTabelleSheet.Sheet();
      this.removeRowButton = new System.Windows.Forms.Button();
      this.closeButton = new System.Windows.Forms.Button();
      this.saveButton = new System.Windows.Forms.Button();
      this.noteLabel = new System.Windows.Forms.Label();
      this.patternButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.sheet)).BeginInit();
      this.SuspendLayout();
      // 
      // sheet
      // 
      this.sheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.sheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.sheet.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject(StringResourceLoader.LookupString(-622449458))));
      this.sheet.Location = new System.Drawing.Point(13, 48);
      this.sheet.Name = StringResourceLoader.LookupString(-622449888);
      this.sheet.Size = new System.Drawing.Size(860, 438);
      this.sheet.TabIndex = 0;
      this.sheet.EnterEdit += new GrapeCity.Win.ElTabelleSheet.EnterEditEventHandler(this.Sheet_EnterEdit);
      this.sheet.LeaveEdit += new GrapeCity.Win.ElTabelleSheet.LeaveEditEventHandler(this.Sheet_LeaveEdit);
      this.sheet.ValueChanged += new GrapeCity.Win.ElTabelleSheet.ValueChangedEventHandler(this.Sheet_ValueChanged);
      // 
      // removeRowButton
      // 
      this.removeRowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.removeRowButton.Location = new System.Drawing.Point(752, 492);
      this.removeRowButton.Name = StringResourceLoader.LookupString(-622454489);
      this.removeRowButton.Size = new System.Drawing.Size(123, 23);
      this.removeRowButton.TabIndex = 5;
      this.removeRowButton.Text = StringResourceLoader.LookupString(-622433877);
      this.removeRowButton.UseVisualStyleBackColor = true;
      this.removeRowButton.Click += new System.EventHandler(this.RemoveRowButton_Click);
      // 
      // closeButton
      // 
      this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.closeButton.Location = new System.Drawing.Point(800, 12);
      this.closeButton.Name = StringResourceLoader.LookupString(-622454075);
      this.closeButton.Size = new System.Drawing.Size(75, 23);
      this.closeButton.TabIndex = 7;
      this.closeButton.Text = StringResourceLoader.LookupString(-622454054);
      this.closeButton.UseVisualStyleBackColor = true;
      this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
      // 
      // saveButton
      // 
      this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.saveButton.Location = new System.Drawing.Point(719, 12);
      this.saveButton.Name = StringResourceLoader.LookupString(-622449323);
      this.saveButton.Size = new System.Drawing.Size(75, 23);
      this.saveButton.TabIndex = 6;
      this.saveButton.Text = StringResourceLoader.LookupString(-622449238);
      this.saveButton.UseVisualStyleBackColor = true;
      this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
      // 
      // noteLabel
      // 
      this.noteLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.noteLabel.AutoSize = true;
      this.noteLabel.Location = new System.Drawing.Point(12, 445);
      this.noteLabel.Name = StringResourceLoader.LookupString(-622456703);
      this.noteLabel.Size = new System.Drawing.Size(346, 60);
      this.noteLabel.TabIndex = 9;
      this.noteLabel.Text = StringResourceLoader.LookupString(-622433918);
      this.noteLabel.Visible = false;
      // 
      // patternButton
      // 
      this.patternButton.Location = new System.Drawing.Point(534, 12);
      this.patternButton.Name = StringResourceLoader.LookupString(-622434005);
      this.patternButton.Size = new System.Drawing.Size(143, 23);
      this.patternButton.TabIndex = 10;
      this.patternButton.Text = StringResourceLoader.LookupString(-622433620);
      this.patternButton.UseVisualStyleBackColor = true;
      this.patternButton.Click += new System.EventHandler(this.PatternButton_Click);
      // 
      // SheetEditorForm3
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(887, 521);
      this.Controls.Add(this.patternButton);
      this.Controls.Add(this.noteLabel);
      this.Controls.Add(this.closeButton);
      this.Controls.Add(this.saveButton);
      this.Controls.Add(this.removeRowButton);
      this.Controls.Add(this.sheet);
      this.MinimumSize = new System.Drawing.Size(400, 200);
      this.Name = StringResourceLoader.LookupString(-622434111);
      this.Text = StringResourceLoader.LookupString(-622454987);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
      ((System.ComponentModel.ISupportInitialize)(this.sheet)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Attaches a number editor to column a for rows 0 through 63. It accepts 0.1 through 9999.9
    /// with '.' as the decimal point, and its formats come from resource strings.
    /// </summary>
    private void SetDashColumnEditor(int a) {
      var numberEditor = new GrapeCity.Win.ElTabelleSheet.Editors.NumberEditor();
      #region NumberEditor定義
      numberEditor.EditMode = GrapeCity.Win.ElTabelleSheet.Editors.EditMode.Insert;
      numberEditor.DecimalPoint = '.';
      numberEditor.Format = new GrapeCity.Win.ElTabelleSheet.Editors.NumberFormat(StringResourceLoader.LookupString(-622434090), string.Empty, string.Empty, StringResourceLoader.LookupString(-622449466), string.Empty, string.Empty, string.Empty);
      numberEditor.DisplayFormat = new GrapeCity.Win.ElTabelleSheet.Editors.NumberFormat(StringResourceLoader.LookupString(-622434090), string.Empty, string.Empty, StringResourceLoader.LookupString(-622449466), string.Empty, string.Empty, string.Empty);
      numberEditor.MaxValue = 9999.9m;
      numberEditor.MinValue = 0.1m;
      #endregion
      sheet.CellRange = new GrapeCity.Win.ElTabelleSheet.Range(a, 0, a, 63, GrapeCity.Win.ElTabelleSheet.RangeStyle.Columns);
      sheet.CellEditor = numberEditor;
    }

    /// <summary>
    /// Styles one dash cell at column a, row b. When c is true, the cell becomes an editable length
    /// showing d; when c is false, it becomes an unused checkered cell with no value. CellRange is
    /// set first because it selects the cell that the following Cell* properties apply to.
    /// </summary>
    private void SetDashCell(int a, int b, bool c, float d) {
      sheet.CellRange = new GrapeCity.Win.ElTabelleSheet.Range(a, b, a, b, GrapeCity.Win.ElTabelleSheet.RangeStyle.Individual);
      if (c) {
        #region
        sheet.CellPatternStyle = unchecked((GrapeCity.Win.ElTabelleSheet.PatternStyle)(-1));
        // Used cells alternate colors by column: even columns swap the sheet's foreground and
        // background colors, so neighbouring segments stand apart. Example: column 4 is inverted
        // and column 5 is normal.
        if (0 == a % 2) {
          sheet.CellForeColor = sheet.BackColor;
          sheet.CellBackColor = sheet.ForeColor;
        }
        else {
          sheet.CellForeColor = sheet.ForeColor;//前景色
          sheet.CellBackColor = sheet.BackColor;//背景色
        }
        #endregion
        sheet.CellCanActivate = true;
        sheet.CellValue = (decimal)d;
      }
      else {
        #region
        sheet.CellPatternStyle = GrapeCity.Win.ElTabelleSheet.PatternStyle.Checkered;
        sheet.CellForeColor = sheet.ForeColor;
        sheet.CellBackColor = sheet.BackColor;
        #endregion
        // Unused cells can't be activated, so they stay uneditable until the dash count grows to
        // cover them.
        sheet.CellCanActivate = false;
        sheet.CellValue = null;
      }
    }

    /// <summary>
    /// The shape column is 4 + dashColumnCount, for example 8 with the default 4 dash columns.
    /// </summary>
    private int ShapeColumn() {
      var result = 4;
      return result + dashColumnCount;
    }

    /// <summary>
    /// Returns the same value as ShapeColumn; the header merge uses this value minus 1 as the last
    /// dash column.
    /// </summary>
    private int DashColumnsEnd() {
      var result = 4;
      return result + dashColumnCount;
    }

    /// <summary>
    /// Handles user edits. An edit in the last row appends a new blank row. Column 3 resizes the
    /// row's dash pattern, adding sheet columns if needed. A dash column updates one pattern entry.
    /// The state object in column 0 is written back, so SaveChanges sees the change.
    /// </summary>
    private void Sheet_ValueChanged(object a, GrapeCity.Win.ElTabelleSheet.ValueChangedEventArgs b) {
      // The writes below fire this event again; the flag makes those nested calls return at once.
      if (updating) return;
      try {
        #region ValueChangedEventArgs
        this.updating = true;
        CellColorEditor.CellEditorState state = sheet[0, b.Position.Row].Value as CellColorEditor.CellEditorState;

        // Rows without a state object are ignored. The return still runs the finally block, which
        // clears updating.
        if (state == null) return;
        // An edit in the blank last row turns it into a real row: its state is disabled, and a
        // fresh blank row with the constructor's defaults is appended. Example: editing row 2 of 3
        // rows makes MaxRows 4, with row 3 blank.
        if (b.Position.Row + 1 == sheet.MaxRows) {
          state.Enabled = false;
          sheet.MaxRows++;
          sheet[0, b.Position.Row + 1].Value = new CellColorEditor.CellEditorState(true, null);
          sheet[3, b.Position.Row + 1].Value = 0;
          sheet[1, b.Position.Row + 1].Value = (decimal)1;
          sheet[2, b.Position.Row + 1].Value = (decimal)10;
          for (int i = 0; i < dashColumnCount; i++)
            SetDashCell(4 + i, b.Position.Row + 1, false, 0);
          sheet[ShapeColumn(), b.Position.Row + 1].Value = 0;
        }//if

        // The edited cell's value as a number; null or text that decimal.TryParse rejects counts
        // as 0.
        decimal d;
        object value = sheet[b.Position.Column, b.Position.Row].Value;
        if (value == null) {
          d = 0;
        }
        else if (decimal.TryParse(value.ToString(), out d) == false) {
          d = 0;
        }
        if (b.Position.Column == 3) {
          #region 点線の数の変更
          // A count above the current column count inserts columns just before the shape column
          // and marks them unused in every row. Example: a count of 7 with 6 columns inserts one
          // column at index 10.
          if ((int)d > dashColumnCount) {
            int new_total_count = (int)d;
            int current_column_count = dashColumnCount;
            sheet.InsertColumn(4 + current_column_count, new_total_count - current_column_count, false);
            dashColumnCount = new_total_count;
            // allow resizeを制限する
            for (int i = current_column_count; i < dashColumnCount; i++) {
              sheet.ColumnHeaders.GetColumn(4 + i).AllowResize = false;
              sheet.Columns[4 + i].Width = 40;
            }
            sheet.ColumnHeaders.Merge(new GrapeCity.Win.ElTabelleSheet.Range(4, 0, DashColumnsEnd() - 1, 0, GrapeCity.Win.ElTabelleSheet.RangeStyle.Individual));
            for (int i = current_column_count; i < dashColumnCount; i++) {
              SetDashColumnEditor(4 + i);
            }

            for (int i = 0; i < sheet.MaxRows; i++) {
              for (int j = current_column_count; j < dashColumnCount; j++) {
                SetDashCell(4 + j, i, false, 0);
              }
            }
          }
          // Grows the pattern to the new count, filling new entries with 1 and copying the old
          // lengths to the front. A smaller count keeps the longer array, and only the first
          // DashCount entries are shown and saved. Example: pattern {2, 3} with count 4 becomes
          // {2, 3, 1, 1}.
          float[] oldPattern = null;
          state.DashCount = (int)d;
          if (state.DashPattern == null) {
            if (state.DashCount != 0) {
              state.DashPattern = new float[state.DashCount];
              for (int c = 0; c < state.DashCount; c++) {
                state.DashPattern[c] = 1;
              }
            }
          }//if
          else if (state.DashCount > state.DashPattern.Length) {
            oldPattern = state.DashPattern;
            state.DashPattern = new float[state.DashCount];
            for (int c = 0; c < state.DashCount; c++) {
              state.DashPattern[c] = 1;
            }
          }
          if (oldPattern != null) {
            for (int c = 0; c < oldPattern.Length; c++) {
              state.DashPattern[c] = oldPattern[c];
            }
          }
          #endregion
          // Redraws the row: the first DashCount dash cells are active and show their lengths, and
          // the rest are unused.
          for (int c = 0; c < state.DashCount; c++) {
            #region
            SetDashCell(4 + c, b.Position.Row, true, state.DashPattern[c]);
            #endregion
          }
          for (int c = state.DashCount; c < dashColumnCount; c++) {
            #region
            SetDashCell(4 + c, b.Position.Row, false, 0);
            #endregion
          }
          sheet[0, b.Position.Row].Value = state;
        }//if 
        else if (b.Position.Column >= 4) {
          // pattern値の入力
          if (b.Position.Column < 4 + dashColumnCount && d > 0)
          {
              state.DashPattern[b.Position.Column - 4] = (float)d;
              sheet[0, b.Position.Row].Value = state;
          }
        }
        // Set for every handled edit, even one that matched none of the branches above.
        modified = true;
        #endregion ValueChangedEventArgs
      }
      finally {
        this.updating = false;
      }
    }

    private void CloseButton_Click(object a, System.EventArgs b) {
      this.Close();
    }

    private void SaveButton_Click(object a, System.EventArgs b) {
      SaveChanges();
    }

    /// <summary>
    /// Removes the last real row, the one just above the blank entry row. When only the blank row
    /// is left, nothing happens.
    /// </summary>
    private void RemoveRowButton_Click(object a, System.EventArgs b) {
      if (sheet.MaxRows > 1) {
        sheet.RemoveRow(sheet.MaxRows - 2, false);
        modified = true;
      }
    }

    /// <summary>
    /// Installs the editing Return binding while a cell editor is open; Sheet_LeaveEdit restores
    /// the default binding.
    /// </summary>
    private void Sheet_EnterEdit(object a, GrapeCity.Win.ElTabelleSheet.EnterEditEventArgs b) {
      sheet.ShortCuts.Add(System.Windows.Forms.Keys.Return, editKeyActions);
    }

    private void Sheet_LeaveEdit(object a, GrapeCity.Win.ElTabelleSheet.LeaveEditEventArgs b) {
      sheet.ShortCuts.Add(System.Windows.Forms.Keys.Return, defaultKeyActions);
    }

    /// <summary>
    /// パターン一覧を表示する
    /// </summary>
    private void PatternButton_Click(object a, System.EventArgs b) {
      // Shows MainForm2 modally with the same style config, and disposes it afterwards even if the
      // dialog throws.
      MainForm2 f = new MainForm2(styleConfig);
      try {
        f.ShowDialog(this);
      }
      finally {
        f.Dispose();
      }
    }

    private void Form_FormClosing(object a,
          System.Windows.Forms.FormClosingEventArgs b) {
      // With unsaved changes, the user chooses: Yes saves and then closes, No closes and discards,
      // Cancel keeps the form open.
      if (modified) {
        System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622454641),
                StringResourceLoader.LookupString(-622454594),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
        if (dr == System.Windows.Forms.DialogResult.Cancel) {
          //キャンセルされたとき
          b.Cancel = true;
          return;
        }
        if (dr == System.Windows.Forms.DialogResult.Yes)
        {
            SaveChanges();
        }
      }
    }

    private void Form_FormClosed(object a,
        System.Windows.Forms.FormClosedEventArgs b) {
      // Reports OK only if SaveChanges ran at some point; otherwise it reports the Cancel set at
      // load.
      DialogResult = result;
    }

    /// <summary>
    /// Writes every row except the blank last one back to styleConfig.PenStyles, row r into
    /// styles[r + 1]. Rows beyond the existing styles become new styles, and styles beyond the row
    /// count are dropped. Finally the config and the sequence are marked as changed.
    /// </summary>
    private void SaveChanges() {
      try {
        Cursor = System.Windows.Forms.Cursors.WaitCursor;
        var styles = styleConfig.PenStyles;
        for (int index = 0; index < sheet.MaxRows - 1; index++) {
          var state = sheet[0, index].Value as CellColorEditor.CellEditorState;
          float[] pattern = state.DashPattern;
          // Saves only the first DashCount lengths, because the state's array may be longer after
          // the count was lowered. A count of 0 saves null.
          if (state.DashCount > 0) {
            pattern = new float[state.DashCount];
            for (int c = 0; c < state.DashCount; c++) {
              pattern[c] = state.DashPattern[c];
            }
          }
          else if (state.DashCount == 0) {
            pattern = null;
          }
          object cellValue = sheet[1, index].Value;
          int width;
          // Columns 1 and 2 are read as whole numbers of at least 1. Null, text that int.TryParse
          // rejects such as "1.5", or 0 all become 1.
          if (cellValue == null) width = 1;
          else if (int.TryParse(cellValue.ToString(), out width) == false) width = 1;
          if (width < 1) width = 1;
          cellValue = sheet[2, index].Value;
          int interval;
          if (cellValue == null) interval = 1;
          else if (int.TryParse(cellValue.ToString(), out interval) == false) interval = 1;
          if (interval < 1) interval = 1;
          int value_of_shape;
          if (sheet[ShapeColumn(), index].Value == null) {
            value_of_shape = 0;
          }
          else if (int.TryParse(sheet[ShapeColumn(), index].Value.ToString(), out value_of_shape) == false) {
            value_of_shape = 0;
          }
          // Turns the stored combo index back into that entry's eit value; an index out of range
          // saves 1.
          if (value_of_shape >= 0 && value_of_shape < MainForm2.egg.Count) {
            value_of_shape = MainForm2.egg[value_of_shape].eit;
          }
          else value_of_shape = 1;
          // A row past the existing styles, added through the blank row, becomes a new PenStyle
          // with a flat dash cap.
          if (index + 1 == styles.Count) {
            styles.Add(new StyleConfig.PenStyle(pattern, System.Drawing.Drawing2D.DashCap.Flat, (float)width, (float)interval, value_of_shape));
          }
          else {
            styles[index + 1].SetDashPattern(pattern);
            styles[index + 1].cet((float)width);
            styles[index + 1].ceu((float)interval);
            styles[index + 1].Order = value_of_shape;
          }
        }
        // Drops styles for rows removed in the sheet, since styles[0] plus one style per real row
        // equals MaxRows. Example: 5 styles with MaxRows 4 removes the last style.
        while (styles.Count > sheet.MaxRows) {
          styles.RemoveAt(styles.Count - 1);
        }
        // Closing after a save reports OK and, with the flag cleared, doesn't prompt again.
        result = System.Windows.Forms.DialogResult.OK;
        styleConfig.AddFlags(StyleConfig.StyleFlags.PenStyles);
        modified = false;
        styleConfig.SetHidden(true);
        sequence.MarkChanged();
      }
      finally {
        // Restores the cursor even if saving throws.
        Cursor = System.Windows.Forms.Cursors.Default;
      }
    }
}

/// <summary>
/// Exception type whose error message is a fixed resource string.
/// </summary>
internal sealed class TitleProvider : ErrorMessageException {
    public override string GetErrorMessage() {
      return StringResourceLoader.LookupString(-622420988);
    }
}
