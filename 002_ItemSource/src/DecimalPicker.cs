/*
 * Combines a drop-down list of decimal values with a spinner laid over it, so a value can be
 * picked from the list or typed in. The combo rows are blank placeholders that DrawComboItem
 * paints. Each row maps to an optional empty-text row, then the items list, then a trailing row
 * for a value not found in the list (pendingValue). SetSelectedValue and RefreshItems keep that
 * row layout and the selection in step. HandleSelectedIndexChanged and SelectFromSpinner feed user
 * choices back through them, with the updatingCombo and updatingSpinner flags stopping each side
 * from re-entering the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class DecimalPicker : UserControl {
	
	private IContainer components;
	private WheelForwardingComboBox itemCombo;
	private NotifyingNumericUpDown spinner;
	/// <summary>
	/// Value the empty-text row stands for: with emptyText set, a pendingValue equal to this means
	/// the first row is selected.
	/// </summary>
	private decimal currentValue;
	private string emptyText;
	/// <summary>
	/// Set while this code changes the combo's rows or selection, so HandleSelectedIndexChanged
	/// ignores those changes.
	/// </summary>
	private bool updatingCombo;
	/// <summary>
	/// Set while a value flows from or into the spinner, so SelectFromSpinner does not feed it back
	/// and SetSelectedValue does not write it back.
	/// </summary>
	private bool updatingSpinner;
	private EventHandler ValueChanged;
	private EventHandler SelectionCommitted;

	[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
	private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
	
	internal List<decimal> items;
	
	private string displayFormat;
	
	/// <summary>
	/// Selected value when it isn't taken from items: either a value outside the list, shown in an
	/// extra last row, or, with emptyText set, currentValue meaning the empty row; null means
	/// items[selectedIndexInList] is selected.
	/// </summary>
	internal decimal? pendingValue;
	
	/// <summary>
	/// Index into items, not into the combo rows; -1 means none. It only counts while pendingValue
	/// is null.
	/// </summary>
	internal int selectedIndexInList;
	
	public DecimalPicker() {
		this.items = new List<decimal>();
		this.displayFormat = StringResourceLoader.LookupString(-622434512);
		this.pendingValue = null;
		this.selectedIndexInList = -1;
		this.InitializeComponent();
		ControlHelper.InitializeControls(this.Controls);
	}
	
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (this.components != null) {
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	private void InitializeComponent() {
		this.itemCombo = new WheelForwardingComboBox();
		this.spinner = new NotifyingNumericUpDown();
		this.spinner.BeginInit();
		this.SuspendLayout();
		this.itemCombo.Dock = DockStyle.Fill;
		this.itemCombo.DrawMode = DrawMode.OwnerDrawFixed;
		this.itemCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.itemCombo.FlatStyle = FlatStyle.Flat;
		this.itemCombo.FormattingEnabled = true;
		this.itemCombo.IntegralHeight = false;
		this.itemCombo.Location = new Point(0, 0);
		this.itemCombo.MaxDropDownItems = 30;
		this.itemCombo.Name = StringResourceLoader.LookupString(-622434502);
		this.itemCombo.Size = new Size(282, 20);
		this.itemCombo.TabIndex = 0;
		this.itemCombo.DrawItem += new DrawItemEventHandler(this.DrawComboItem);
		this.itemCombo.DropDown += new EventHandler(this.HandleDropDown);
		this.itemCombo.SelectedIndexChanged += new EventHandler(this.HandleSelectedIndexChanged);
		this.itemCombo.DropDownClosed += new EventHandler(this.HandleDropDownClosed);
		this.itemCombo.Enter += new EventHandler(this.ActivateSpinner);
		this.itemCombo.Resize += new EventHandler(this.HandleComboResize);
		this.spinner.BorderStyle = BorderStyle.None;
		this.spinner.Location = new Point(0, 0);
		this.spinner.Name = StringResourceLoader.LookupString(-622434550);
		this.spinner.Size = new Size(124, 15);
		this.spinner.TabIndex = 0;
		this.spinner.TextAlign = HorizontalAlignment.Right;
		this.spinner.AddValueChanged(new EventHandler<NotifyingNumericUpDown.ValueChangedEventArgs2>(this.HandleSpinnerValueNotified));
		this.spinner.ValueChanged += new EventHandler(this.HandleSpinnerValueChanged);
		this.spinner.Enter += new EventHandler(this.HandleSpinnerEnter);
		this.spinner.Leave += new EventHandler(this.HandleSpinnerLeave);
		this.AutoScaleDimensions = new SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.itemCombo);
		this.Controls.Add(this.spinner);
		this.Name = StringResourceLoader.LookupString(-622434463);
		this.Size = new Size(282, 28);
		this.spinner.EndInit();
		this.ResumeLayout(false);
	}
	
	private void ActivateSpinner(object sender, EventArgs e) {
		// The message is handed to WndProc directly but only after this Enter handler returns, so
		// the focus change happens outside the Enter event.
		this.BeginInvoke((MethodInvoker)delegate { Message message = Message.Create(this.Handle, 1025, IntPtr.Zero, IntPtr.Zero); this.WndProc(ref message); });
		// Assigning a value outside the spinner's Minimum..Maximum throws; the assignment also
		// raises the spinner's ValueChanged, which runs SelectFromSpinner.
		this.spinner.Value = this.GetSelectedValue();
		// The spinner sits over the combo; bringing it to the front lets the user type while the
		// combo still supplies the drop-down list.
		this.spinner.BringToFront();
	}
	
	private void HandleDropDown(object sender, EventArgs e) {
	}
	
	private void HandleDropDownClosed(object sender, EventArgs e) {
		// Focus goes back to the spinner after the list closes, but only if the combo itself still
		// has it.
		if (this.itemCombo.Focused) {
			this.spinner.Focus();
		}
	}
	
	private void HandleSpinnerLeave(object sender, EventArgs e) {
		// Puts the spinner behind the combo again, so the owner-drawn selected row shows.
		this.spinner.SendToBack();
	}
	
	private void HandleComboResize(object sender, EventArgs e) {
		// The spinner covers the combo except for 17 pixels at the right; e.g. a 282-wide combo
		// gets a 265 by 19 spinner at (0,3).
		this.spinner.Size = new Size(this.itemCombo.Size.Width - 17, 19);
		this.spinner.Location = new Point(0, 3);
	}
	
	public void SetItems(IEnumerable<decimal> values) {
		this.items.Clear();
		this.items.AddRange(values);
		// With no empty text the first item gets selected (RefreshItems copes with an empty list);
		// with empty text the selection resets to the empty row.
		if (this.emptyText == null) {
			this.pendingValue = null;
			this.selectedIndexInList = 0;
		} else {
			this.pendingValue = this.currentValue;
		}
		this.RefreshItems();
	}
	
	/// <summary>
	/// Lazy; AddRange in SetItems enumerates it once.
	/// </summary>
	private static IEnumerable<decimal> ConvertToDecimals(IEnumerable<int> values) {
		foreach (int value in values) {
			yield return new decimal(value);
		}
	}
	
	public void SetIntItems(IEnumerable<int> values) {
		this.SetItems(DecimalPicker.ConvertToDecimals(values));
	}
	
	public void CopyItems(List<decimal> target) {
		target.Clear();
		foreach (decimal item in this.items) {
			target.Add(item);
		}
	}
	
	public void CopyItems(List<int> target) {
		target.Clear();
		foreach (decimal item in this.items) {
			// The explicit decimal-to-int cast drops the fraction (2.9 becomes 2) and throws
			// OverflowException for values outside the int range.
			target.Add((int)item);
		}
	}
	
	public decimal GetValue() {
		return this.currentValue;
	}
	
	/// <summary>
	/// Doesn't refresh the combo; the rows follow only on the next SetItems, SetSelectedValue or
	/// RefreshItems.
	/// </summary>
	public void SetValue(decimal value) {
		this.currentValue = value;
	}
	
	public string GetEmptyText() {
		return this.emptyText;
	}
	
	public void SetEmptyText(string text) {
		// Null removes the empty row, but the combo's row count only changes on the next
		// RefreshItems.
		this.emptyText = text;
	}
	
	public string GetDisplayFormat() {
		return this.displayFormat;
	}
	
	public void SetDisplayFormat(string format) {
		this.displayFormat = format;
	}
	
	/// <summary>
	/// Pending value first, then the listed item, else 0 when the index is out of range.
	/// </summary>
	public decimal GetSelectedValue() {
		if (this.pendingValue.HasValue) {
			return this.pendingValue.Value;
		}
		if (0 <= this.selectedIndexInList) {
			if (this.selectedIndexInList < this.items.Count) {
				return this.items[this.selectedIndexInList];
			}
		}
		return new decimal(0);
	}
	
	public void SetSelectedValue(decimal value) {
		// Mirrors the value into the spinner only while it has focus, and not when the call came
		// from the spinner itself.
		if (this.spinner.Focused) {
			if (!this.updatingSpinner) {
				this.spinner.Value = value;
			}
		}
		try {
			if (this.emptyText != null) {
				// With empty text, the empty row's value maps to that row even if items also holds
				// it.
				if (this.currentValue == value) {
					this.pendingValue = new decimal?(value);
					return;
				}
			}
			// The first equal item wins when items holds duplicates.
			for (int index = 0; index < this.items.Count; index++) {
				if (this.items[index] == value) {
					this.pendingValue = null;
					this.selectedIndexInList = index;
					return;
				}
			}
			// Not in the list: shown as the extra last row.
			this.pendingValue = new decimal?(value);
		}
		finally {
			// Runs on every return path above, so the combo matches the new state.
			this.RefreshItems();
		}
	}
	
	internal void RefreshItems() {
		try {
			this.updatingCombo = true;
			// Row count: items, plus one for the empty row, plus one for a pending value unless it
			// is the empty row's value. E.g. 3 items, empty text, pending 5, currentValue 0 gives
			// 5 rows.
			int count = this.items.Count;
			if (this.emptyText != null) {
				count++;
				if (this.pendingValue.HasValue && this.currentValue != this.pendingValue.Value) {
					count++;
				}
			} else if (this.pendingValue.HasValue) {
				count++;
			}
			// Rows hold empty strings; DrawComboItem draws the real text from items, so only the
			// count matters here.
			while (this.itemCombo.Items.Count < count) {
				this.itemCombo.Items.Add(string.Empty);
			}
			while (this.itemCombo.Items.Count > count) {
				this.itemCombo.Items.RemoveAt(this.itemCombo.Items.Count - 1);
			}
			int offset = 0;
			if (this.emptyText != null) {
				if (this.pendingValue.HasValue && this.currentValue == this.pendingValue.Value) {
					this.itemCombo.SelectedIndex = 0;
					return;
				}
				offset++;
			}
			if (this.pendingValue.HasValue) {
				// The pending value's row is always last.
				this.itemCombo.SelectedIndex = this.itemCombo.Items.Count - 1;
				return;
			}
			// Out-of-range index: with empty text the selection falls back to the empty row;
			// without it, to the first item. E.g. 3 items, no empty text, index 7 becomes 0.
			if (this.selectedIndexInList < 0 || this.itemCombo.Items.Count - offset <= this.selectedIndexInList) {
				if (this.emptyText != null) {
					this.selectedIndexInList = -1;
					this.pendingValue = new decimal?(this.currentValue);
					this.itemCombo.SelectedIndex = 0;
					return;
				}
				this.selectedIndexInList = 0;
			}
			// With no items and no empty row there is nothing to select.
			if (this.itemCombo.Items.Count > 0) {
				offset += this.selectedIndexInList;
				this.itemCombo.SelectedIndex = offset;
			}
		}
		finally {
			this.updatingCombo = false;
		}
	}
	
	public int GetDecimalPlaces() {
		return this.spinner.DecimalPlaces;
	}
	
	public void SetDecimalPlaces(int places) {
		this.spinner.DecimalPlaces = places;
	}
	
	public decimal GetIncrement() {
		return this.spinner.Increment;
	}
	
	public void SetIncrement(decimal increment) {
		this.spinner.Increment = increment;
	}
	
	public decimal GetMaximum() {
		return this.spinner.Maximum;
	}
	
	public void SetMaximum(decimal maximum) {
		this.spinner.Maximum = maximum;
	}
	
	public decimal GetMinimum() {
		return this.spinner.Minimum;
	}
	
	public void SetMinimum(decimal minimum) {
		this.spinner.Minimum = minimum;
	}
	
	private void DrawComboItem(object sender, DrawItemEventArgs e) {
		int index = e.Index;
		e.DrawBackground();
		string text = string.Empty;
		if (index < 0) {
			return;
		}
		// Row 0 is the empty row when emptyText is set; shifting index makes later rows line up
		// with items.
		if (0 <= index && this.emptyText != null) {
			text = this.emptyText;
			index--;
		}
		if (0 <= index) {
			if (index < this.items.Count) {
				text = string.Format(this.displayFormat, this.items[index]);
			} else if (this.pendingValue.HasValue && this.items.Count == index) {
				text = string.Format(this.displayFormat, this.pendingValue);
			}
		}
		Rectangle bounds = e.Bounds;
		Brush brush;
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			brush = Brushes.White;
		} else {
			brush = Brushes.Black;
		}
		DrawRightAlignedText(e.Graphics, bounds, this.Font, text, brush);
	}
	
	internal static void DrawRightAlignedText(Graphics graphics, Rectangle bounds, Font font, string text, Brush brush) {
		// Right-aligns the text in bounds and centres it vertically, clamping to the left and top
		// edges when the text is larger. E.g. bounds at X 0, width 282, and a 40-wide text give X
		// 242.
		Size textSize = TextRenderer.MeasureText(graphics, text, font, bounds.Size, TextFormatFlags.LeftAndRightPadding);
		Rectangle target = bounds;
		target.X = target.X + bounds.Width - textSize.Width;
		if (target.X < bounds.X) {
			target.X = bounds.X;
		}
		target.Width = textSize.Width;
		target.Y = target.Y + (target.Height - textSize.Height) / 2;
		if (target.Y < bounds.Y) {
			target.Y = bounds.Y;
		}
		graphics.DrawString(text, font, brush, target);
	}
	
	public override Font Font {
		get {
			return base.Font;
		}
		set {
			// Font and colours are copied to both child controls so the overlaid spinner matches
			// the combo.
			base.Font = value;
			this.itemCombo.Font = value;
			this.spinner.Font = value;
		}
	}
	
	public override Color ForeColor {
		get {
			return base.ForeColor;
		}
		set {
			base.ForeColor = value;
			this.itemCombo.ForeColor = value;
			this.spinner.ForeColor = value;
		}
	}
	
	public override Color BackColor {
		get {
			return base.BackColor;
		}
		set {
			base.BackColor = value;
			this.itemCombo.BackColor = value;
			this.spinner.BackColor = value;
		}
	}
	
	private void HandleSelectedIndexChanged(object sender, EventArgs e) {
		if (!this.updatingCombo) {
			int index = this.itemCombo.SelectedIndex;
			// No row selected: re-applies currentValue through SetSelectedValue; this path returns
			// before the try, so ValueChanged isn't raised.
			if (index < 0) {
				this.SetSelectedValue(this.currentValue);
				return;
			}
			try {
				// Keeps the row removals below from re-entering this handler.
				this.updatingCombo = true;
				if (this.emptyText != null) {
					if (index == 0) {
						if (this.spinner.Focused) {
							this.updatingSpinner = true;
							this.spinner.Value = this.currentValue;
							this.updatingSpinner = false;
						}
						// Drops the trailing pending row, since the pending value is being
						// replaced.
						if (this.pendingValue.HasValue && this.currentValue != this.pendingValue.Value) {
							this.itemCombo.Items.RemoveAt(this.itemCombo.Items.Count - 1);
						}
						this.pendingValue = new decimal?(this.currentValue);
						return;
					}
					index--;
				}
				if (index < this.items.Count) {
					if (this.spinner.Focused) {
						this.updatingSpinner = true;
						this.spinner.Value = this.items[index];
						this.updatingSpinner = false;
					}
					if (this.pendingValue.HasValue && this.currentValue != this.pendingValue.Value) {
						this.itemCombo.Items.RemoveAt(this.itemCombo.Items.Count - 1);
					}
					this.pendingValue = null;
					this.selectedIndexInList = index;
				} else if (this.spinner.Focused) {
					this.updatingSpinner = true;
					this.spinner.Value = this.pendingValue.Value;
					this.updatingSpinner = false;
				}
			}
			finally {
				// Raised on every path through the try, including the empty-row return.
				this.OnValueChanged(EventArgs.Empty);
				this.updatingCombo = false;
			}
		}
	}
	
	/// <summary>
	/// Moves the selected value to the front of items. The row count stays the same, because a
	/// pending value leaves its trailing row and becomes the first item, so no RefreshItems is
	/// needed. The empty-row selection leaves items unchanged; with no selection the method returns
	/// without raising SelectionCommitted.
	/// </summary>
	public void PromoteCurrentValue() {
		decimal value;
		if (this.pendingValue.HasValue) {
			value = this.pendingValue.Value;
			if (this.emptyText == null || this.currentValue != this.pendingValue.Value) {
				this.items.Insert(0, this.pendingValue.Value);
				this.pendingValue = null;
				this.selectedIndexInList = 0;
			}
		} else {
			if (this.selectedIndexInList < 0) {
				return;
			}
			value = this.items[this.selectedIndexInList];
			this.items.RemoveAt(this.selectedIndexInList);
			this.items.Insert(0, value);
			this.selectedIndexInList = 0;
		}
		try {
			this.updatingCombo = true;
			// Row 0 is the first item without empty text, or the empty row when the value is
			// currentValue; otherwise the first item sits at row 1.
			if (this.emptyText == null || this.currentValue == value) {
				this.itemCombo.SelectedIndex = 0;
			} else {
				this.itemCombo.SelectedIndex = 1;
			}
		}
		finally {
			this.updatingCombo = false;
		}
		this.OnSelectionCommitted(EventArgs.Empty);
	}
	
	public void AddValueChanged(EventHandler handler) {
		// Retries until no other thread replaced the delegate between the read and the
		// compare-exchange.
		EventHandler current = this.ValueChanged;
		EventHandler previous;
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ValueChanged, combined, previous);
		} while (current != previous);
	}
	
	public void RemoveValueChanged(EventHandler handler) {
		// Same retry loop, removing the handler instead.
		EventHandler current = this.ValueChanged;
		EventHandler previous;
		do {
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ValueChanged, remaining, previous);
		} while (current != previous);
	}
	
	protected void OnValueChanged(EventArgs e) {
		ControlHelper.hco(this.ValueChanged, this, e);
	}
	
	public void AddSelectionCommitted(EventHandler handler) {
		// Same retry loop as AddValueChanged, for SelectionCommitted.
		EventHandler current = this.SelectionCommitted;
		EventHandler previous;
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.SelectionCommitted, combined, previous);
		} while (current != previous);
	}
	
	public void RemoveSelectionCommitted(EventHandler handler) {
		EventHandler current = this.SelectionCommitted;
		EventHandler previous;
		do {
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.SelectionCommitted, remaining, previous);
		} while (current != previous);
	}
	
	protected void OnSelectionCommitted(EventArgs e) {
		ControlHelper.hco(this.SelectionCommitted, this, e);
	}
	
	protected override void WndProc(ref Message m) {
		int msg = m.Msg;
		// Message 1025 comes from ActivateSpinner; other messages pass straight through.
		if (msg != 1025) {
			base.WndProc(ref m);
			return;
		}
		// While the list is open, focus stays on the combo.
		if (!this.itemCombo.DroppedDown) {
			this.spinner.Focus();
		}
		base.WndProc(ref m);
	}
	
	/// <summary>
	/// Raised on every edit of the spinner's text: the typed value becomes the selection at once.
	/// </summary>
	private void HandleSpinnerValueNotified(object sender, NotifyingNumericUpDown.ValueChangedEventArgs2 e) {
		this.SelectFromSpinner(e.Value);
	}
	
	private void HandleSpinnerValueChanged(object sender, EventArgs e) {
		this.SelectFromSpinner(this.spinner.Value);
	}
	
	/// <summary>
	/// Values the code writes into the spinner (updatingSpinner set) are not taken back.
	/// </summary>
	private void SelectFromSpinner(decimal value) {
		if (this.updatingSpinner) {
			return;
		}
		try {
			this.updatingSpinner = true;
			this.SetSelectedValue(value);
		}
		finally {
			this.updatingSpinner = false;
		}
		this.OnValueChanged(EventArgs.Empty);
	}
	
	private void HandleSpinnerEnter(object sender, EventArgs e) {
		new ControlRefreshTimer(this.spinner);
	}
	
	internal bool IsDropDownOpen() {
		return this.itemCombo.DroppedDown;
	}
}
