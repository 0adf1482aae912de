/*
 * Defines image buttons that each bind to one ListEntry taken from an EditorHost, two ListEntry
 * commands that open modal dialogs, and a simple pair of a name with a byte array. Each button
 * class passes false and the host's entry to the ImageButtonControl base constructor. Each dialog
 * command disposes the selected items, commits pending edits, shows its form modally, then reports
 * DialogClosed to the host.
 */
#define TraceOn
#define TraceError
using System.Drawing.Drawing2D;
using GrapeCity.Win.ElTabelleSheet;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.OleDb;
using GrapeCity.Win.MultiRow;


class ProfileAccessor : ImageButtonControl
{
	/// <summary>
	/// A static getter is used because the base-constructor argument list cannot call instance
	/// members; the host's field is read once, at construction.
	/// </summary>
	public ProfileAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetProfile(host), caption, font, img)
	{
	}

	public static ListEntry GetProfile(EditorHost host)
	{
		return host.cpe;
	}
}
class SessionAccessor : ImageButtonControl
{
	public SessionAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetSession(host), caption, font, img)
	{
	}

	public static ListEntry GetSession(EditorHost host)
	{
		return host.cou;
	}
}
sealed class OptionsDialogCommand : ListEntry
{
	public OptionsDialogCommand(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// Both steps run before the dialog opens, so the form is built after the selection is
		// disposed and pending edits are committed.
		ItemBase.DisposeSelected(this.owner);
		this.owner.CommitPending();
		using (OptionsForm3 form = new OptionsForm3(this.owner))
		{
			form.ShowDialog();
			// This call sits inside the using block, so the host is notified before the form is
			// disposed.
			this.owner.cru(EditorHost.ActionKind.DialogClosed);
		}
	}
}
class SettingsAccessor : ImageButtonControl
{
	public SettingsAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetSettings(host), caption, font, img)
	{
	}

	public static ListEntry GetSettings(EditorHost host)
	{
		return host.con;
	}
}
sealed class DetailsDialogCommand : ListEntry
{
	public DetailsDialogCommand(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		ItemBase.DisposeSelected(this.owner);
		this.owner.CommitPending();
		using (ConfigForm form = new ConfigForm(this.owner))
		{
			form.ShowDialog();
			this.owner.cru(EditorHost.ActionKind.DialogClosed);
		}
	}
}
class PreviewAccessor : ImageButtonControl
{
	public PreviewAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetPreview(host), caption, font, img)
	{
	}

	public static ListEntry GetPreview(EditorHost host)
	{
		return host.cpm;
	}
}
class HistoryAccessor : ImageButtonControl
{
	public HistoryAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetHistory(host), caption, font, img)
	{
	}

	public static ListEntry GetHistory(EditorHost host)
	{
		return host.cot;
	}
}
sealed class NamedBlob
{
	public string Name;

	public byte[] Data;

	/// <summary>
	/// The array reference is stored as given, without copying, so later changes by the caller show
	/// through Data.
	/// </summary>
	public NamedBlob(string name, byte[] data)
	{
		Name = name;
		Data = data;
	}
}
