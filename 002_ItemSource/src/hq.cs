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
	public static ListEntry GetProfile(EditorHost host)
	{
		// A null host throws NullReferenceException.
		return host.ProfileEntry;
	}
}
class SessionAccessor : ImageButtonControl
{
	public static ListEntry GetSession(EditorHost host)
	{
		return host.SessionEntry;
	}
}
sealed class OptionsDialogCommand : ListEntry
{
	protected override void GetEnabled()
	{
		ItemBase.DisposeSelected(this.owner);
		// Pending edits are committed before the modal dialog opens, so it starts from the
		// editor's committed state.
		this.owner.Editor.CommitPending();
		using (OptionsForm3 form = new OptionsForm3(this.owner))
		{
			form.ShowDialog();
			// Runs after the dialog closes, whatever its result, while the form is still
			// undisposed.
			this.owner.NotifyAction(EditorHost.ActionKind.DialogClosed);
		}
	}
}
class SettingsAccessor : ImageButtonControl
{
	public static ListEntry GetSettings(EditorHost host)
	{
		return host.SettingsEntry;
	}
}
sealed class DetailsDialogCommand : ListEntry
{
	protected override void GetEnabled()
	{
		ItemBase.DisposeSelected(this.owner);
		this.owner.Editor.CommitPending();
		using (ConfigForm form = new ConfigForm(this.owner))
		{
			form.ShowDialog();
			this.owner.NotifyAction(EditorHost.ActionKind.DialogClosed);
		}
	}
}
class PreviewAccessor : ImageButtonControl
{
	public static ListEntry GetPreview(EditorHost host)
	{
		return host.PreviewEntry;
	}
}
class HistoryAccessor : ImageButtonControl
{
	public static ListEntry GetHistory(EditorHost host)
	{
		return host.HistoryEntry;
	}
}
sealed class NamedBlob
{
	public string Name;

	public byte[] Data;

	public NamedBlob(string name, byte[] data)
	{
		Name = name;
		// Stores the caller's array itself, not a copy.
		Data = data;
	}
}
