/*
 * Base for a named command entry tied to an editor host: subclasses supply Execute, which Commit
 * runs only while GetEnabled is true and OnSourceChanged runs regardless of it. Two subscriber
 * lists, changed and enabledChanged, are kept with lock-free add and remove. Dispose raises
 * changed, SetEnabled raises enabledChanged, and exceptions thrown while raising either are
 * swallowed.
 */
using System;
using System.Windows.Forms;

internal abstract class ListEntry : ITransaction, IDisposable
{
	private EventHandler<EventArgs> changed;

	internal EditorHost owner;

	private string name;

	private int index;

	private bool enabled;

	private EventHandler<EventArgs> enabledChanged;

	/// <summary>
	/// The index defaults to -1 when the caller omits it, and every new entry starts enabled.
	/// </summary>
	public ListEntry(EditorHost host, string entryName, int entryIndex = -1)
	{
		owner = host;
		name = entryName;
		index = entryIndex;
		enabled = true;
	}

	/// <summary>
	/// Dispose frees nothing itself; it only raises the changed notification to current
	/// subscribers.
	/// </summary>
	public void Dispose()
	{
		OnChanged(new EventArgs());
	}

	public void AddChangedHandler(EventHandler<EventArgs> handler)
	{
		EventHandler<EventArgs> eventHandler = changed;
		EventHandler<EventArgs> obj;
		// Compare-and-swap loop: the combined list is stored only if no other thread replaced the
		// field since the snapshot, otherwise it retries with the newer list.
		do
		{
			obj = eventHandler;
			EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Combine(obj, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange(ref changed, value, obj);
		}
		while (eventHandler != obj);
	}

	public void RemoveChangedHandler(EventHandler<EventArgs> handler)
	{
		EventHandler<EventArgs> eventHandler = changed;
		EventHandler<EventArgs> obj;
		do
		{
			obj = eventHandler;
			EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Remove(obj, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange(ref changed, value, obj);
		}
		while (eventHandler != obj);
	}

	protected virtual void OnChanged(EventArgs e)
	{
		// Any exception from raising the notification is discarded, so a failing subscriber does
		// not propagate out of Dispose.
		try
		{
			ControlHelper.hco(changed, this, e);
		}
		catch (Exception)
		{
		}
	}

	internal string GetName()
	{
		return name;
	}

	public override string ToString()
	{
		return name;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal ImageList GetImageList()
	{
		return owner.cql.duw;
	}

	/// <summary>
	/// Unlike Commit, this path runs Execute without checking the enabled state.
	/// </summary>
	internal virtual void OnSourceChanged(EventArgs e)
	{
		Execute();
	}

	/// <summary>
	/// Runs the command.
	/// </summary>
	protected abstract void Execute();

	internal virtual bool GetEnabled()
	{
		return enabled;
	}

	internal virtual void SetEnabled(bool value)
	{
		// enabledChanged is raised even when the new value equals the old one.
		enabled = value;
		OnEnabledChanged(new EventArgs());
	}

	public void AddEnabledChangedHandler(EventHandler<EventArgs> handler)
	{
		EventHandler<EventArgs> eventHandler = enabledChanged;
		EventHandler<EventArgs> obj;
		do
		{
			obj = eventHandler;
			EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Combine(obj, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange(ref enabledChanged, value, obj);
		}
		while (eventHandler != obj);
	}

	public void RemoveEnabledChangedHandler(EventHandler<EventArgs> handler)
	{
		EventHandler<EventArgs> eventHandler = enabledChanged;
		EventHandler<EventArgs> obj;
		do
		{
			obj = eventHandler;
			EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Remove(obj, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange(ref enabledChanged, value, obj);
		}
		while (eventHandler != obj);
	}

	protected virtual void OnEnabledChanged(EventArgs e)
	{
		try
		{
			ControlHelper.hco(enabledChanged, this, e);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Example: after SetEnabled(false), unless GetEnabled is overridden, Commit returns false and
	/// Execute is not called.
	/// </summary>
	public bool Commit()
	{
		if (GetEnabled())
		{
			Execute();
			return true;
		}
		return false;
	}
}
