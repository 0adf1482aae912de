/*
 * Keeps one background worker per client kind that picks a usable update source, publishes the
 * outcome into a shared host context and wakes registered waiters when the observed state changes.
 * The constructor starts the worker and blocks until the worker's first pass has been published,
 * then registers the caller's waiter. The worker holds sourceLock while RefreshSource tries the
 * source types in a fixed order: a catalog-backed source, a registry-session source, a
 * record-loading source and a local probe. RefreshSource remembers the chosen channel in the
 * registry under the kind's number. Releasing the last waiter, or disposing, sets the stop signal
 * and queues the worker thread into the host's nb list.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;

/// <summary>
/// Each kind's ushort value, written in decimal, is the registry value name under which
/// RefreshSource stores the chosen channel.
/// </summary>
internal enum ClientKind : ushort
{
	eNotChoose = 0,
	ePickupJWCAD = 2,
	ePanaAllDenka = 3,
	eKousukeWin32 = 4,
	eDaldeDex = 5,

	eEnd = 0xFFFF
}

internal struct Identifier
{
	public uint Value;
}

internal abstract class RecordHeader
{
	public uint Size;
	public byte Kind;
	public ushort Width;
	public ushort Height;
	public ushort Depth;
	public ushort Flags;
	public ushort Offset;
}

/// <summary>
/// Owns the worker thread for one client kind; waiters, keyed by caller id, share the result it
/// computes.
/// </summary>
internal sealed class UpdateChecker : IDisposable
{
	private HostContext host;
	private System.Threading.Thread worker;
	private readonly System.Threading.EventWaitHandle stopSignal;
	private readonly System.Threading.EventWaitHandle shutdownSignal;

	/// <summary>
	/// Time after which the worker tries again; MinValue forces a refresh on the first pass, and
	/// RefreshSource moves it five minutes ahead.
	/// </summary>
	private System.DateTime nextCheck;

	/// <summary>
	/// Guarded by waitersLock; the worker and the acquire and release calls all touch it.
	/// </summary>
	private Dictionary<int, Waiter> waiters = new Dictionary<int, Waiter>();
	private object waitersLock = new object();

	/// <summary>
	/// Guards source, message, note and state, so Snapshot never sees a half-finished refresh.
	/// </summary>
	private object sourceLock = new object();

	/// <summary>
	/// Set by the worker after its first publish; the constructor polls it.
	/// </summary>
	private bool started;
	private readonly ClientKind kind;

	private string message;
	private string detail;
	private string note;

	private ProbeResult.ProbeState state;
	private UpdateSource source;

	/// <summary>
	/// The waiter comes back through an out parameter so the caller holds it only once the first
	/// result is already in the host context.
	/// </summary>
	public UpdateChecker(HostContext host, ClientKind kind, System.Threading.EventWaitHandle shutdownSignal, int waiterId, out Waiter waiter)
	{
		this.host = host;
		this.kind = kind;
		this.stopSignal = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
		this.shutdownSignal = shutdownSignal;

		this.nextCheck = System.DateTime.MinValue;

		this.stopSignal = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);

		this.started = false;
		this.worker = new System.Threading.Thread(this.Run);
		this.worker.Start();
		// Polls every 100 ms; the IsAlive test stops the wait if the worker throws before it sets
		// started.
		while (!this.started && this.worker.IsAlive)
		{
			System.Threading.Thread.Sleep(100);
		}

		waiter = this.AcquireWaiter(waiterId);
	}

	private static string rootKeyName = StringDecoder.LookupString(474222447);
	private static string channelKeyName = StringDecoder.LookupString(474222415);

	/// <summary>
	/// Each pass refreshes the source when due, signals waiters if the snapshot changed, then
	/// publishes to the host; it waits one second between passes and leaves once the stop or
	/// shutdown event is set.
	/// </summary>
	public void Run()
	{
		System.Threading.WaitHandle[] handles;

		try
		{
			System.Threading.EventWaitHandle[] events = new System.Threading.EventWaitHandle[2];
			events[0] = this.stopSignal;
			events[1] = this.shutdownSignal;
			handles = events;

			do
			{
				object sourceGuard;

				System.Threading.Monitor.Enter(sourceGuard = this.sourceLock);
				try
				{
					// A refresh runs when the interval has passed, when no source is held, or when
					// the held source no longer reports itself current.
					if (this.nextCheck <= System.DateTime.Now || this.source == null || !this.source.IsCurrent())
					{
						System.DateTime now = System.DateTime.Now;
						// Example: a check at 23:58 sets nextCheck to 00:03 the next day, which
						// lies before 00:05 of that day, so the day has changed and the old source
						// is dropped instead of being reused.
						if (this.nextCheck < now.Date + new System.TimeSpan(0, 5, 0))
						{
							this.source = null;
						}

						ProbeResult before;
						this.Snapshot(out before);

						this.RefreshSource();
						// A failed choice with no message of its own still gets a default message,
						// so the host never shows an empty failure.
						if (this.source == null && string.IsNullOrEmpty(this.message))
						{
							this.message = StringDecoder.LookupString(474222484);
						}

						ProbeResult after;
						this.Snapshot(out after);
						// Waiters are woken only when bcr reports that the before and after
						// snapshots differ.
						if (!before.bcr(after))
						{
							object waitersGuard;

							System.Threading.Monitor.Enter(waitersGuard = this.waitersLock);
							try
							{
								// A waiter with od set gets that event; oc is used only when od is
								// null.
								foreach (Waiter waiter in this.waiters.Values)
								{
									if (waiter.od != null)
									{
										waiter.od.Set();
									}
									else if (waiter.oc != null)
									{
										waiter.oc.Set();
									}
								}
							}
							finally
							{
								System.Threading.Monitor.Exit(waitersGuard);
							}
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(sourceGuard);
				}

				{
					object hostGuard;

					// host.mw guards both mx and my, so the log line and the per-kind entry change
					// together.
					System.Threading.Monitor.Enter(hostGuard = this.host.mw);
					try
					{
						this.host.mx.Add(StringDecoder.LookupString(474222581));
						this.host.my[this.kind] = new HostContext.HostEntry(true, this.message, this.note);
					}
					finally
					{
						System.Threading.Monitor.Exit(hostGuard);
					}

					// Set after the publish, so the constructor returns only once my already holds
					// this kind's entry.
					this.started = true;
				}
			}
			while (System.Threading.WaitHandle.WaitAny(handles, 1000) == System.Threading.WaitHandle.WaitTimeout);
		}
		finally
		{
			object hostGuard;

			// Runs even when a pass throws, so the host's entry for this kind is marked inactive
			// with no message.
			System.Threading.Monitor.Enter(hostGuard = this.host.mw);
			try
			{
				this.host.mx.Add(StringDecoder.LookupString(474222536));
				this.host.my[this.kind] = new HostContext.HostEntry(false, null, null);
			}
			finally
			{
				System.Threading.Monitor.Exit(hostGuard);
			}
		}
	}

	/// <summary>
	/// An existing waiter is reused only while its nv thread is alive; otherwise a new one replaces
	/// it under the same id and gets a back reference through nz.
	/// </summary>
	public Waiter AcquireWaiter(int a)
	{
		object guard;
		Waiter result;

		System.Threading.Monitor.Enter(guard = this.waitersLock);
		try
		{
			Waiter existing;

			if (this.waiters.TryGetValue(a, out existing) && existing.nv != null && existing.nv.IsAlive)
			{
				result = existing;
			}
			else
			{
				Waiter created = new Waiter();

				this.waiters[a] = created;
				created.nz = this;
				result = created;
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(guard);
		}

		return result;
	}

	/// <summary>
	/// Returns true only when the removed waiter was the last one; then the worker is told to stop
	/// and its thread goes to the host's nb list under host.nc. An unknown id returns false.
	/// </summary>
	public bool ReleaseWaiter(int a)
	{
		object guard, hostGuard;

		System.Threading.Monitor.Enter(guard = this.waitersLock);
		try
		{
			Waiter existing;

			if (this.waiters.TryGetValue(a, out existing))
			{
				this.waiters.Remove(a);
				if (this.waiters.Count == 0)
				{
					this.stopSignal.Set();

					System.Threading.Monitor.Enter(hostGuard = this.host.nc);
					try
					{
						this.host.nb.Add(this.worker);
					}
					finally
					{
						System.Threading.Monitor.Exit(hostGuard);
					}

					return true;
				}
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(guard);
		}

		return false;
	}

	/// <summary>
	/// Every waiter whose nv thread is still alive gets nu set and its thread queued with the host;
	/// after that the worker is stopped and queued as well.
	/// </summary>
	public void Dispose()
	{
		object a;

		System.Threading.Monitor.Enter(a = this.waitersLock);
		try
		{
			foreach (Waiter by in this.waiters.Values)
			{
				if (by.nv == null)
				{
					continue;
				}

				if (by.nv.IsAlive)
				{
					by.nu.Set();
					object @do;

					System.Threading.Monitor.Enter(@do = this.host.nc);
					try
					{
						this.host.nb.Add(by.nv);
					}
					finally
					{
						System.Threading.Monitor.Exit(@do);
					}
				}
			}
			this.waiters.Clear();
		}
		finally
		{
			System.Threading.Monitor.Exit(a);
		}
		this.stopSignal.Set();

		{
			object @if;

			System.Threading.Monitor.Enter(@if = this.host.nc);
			try
			{
				this.host.nb.Add(this.worker);
			}
			finally
			{
				System.Threading.Monitor.Exit(@if);
			}
		}
	}

	/// <summary>
	/// The output bytes come from the current snapshot's cey even when the method returns false;
	/// true needs both a held source and an empty message.
	/// </summary>
	public bool TryProcess(byte[] a, out byte[] @as, out ProbeResult by)
	{
		this.Snapshot(out by);

		@as = by.cey(a);

		if (this.source == null)
		{
			return false;
		}

		return string.IsNullOrEmpty(this.message);
	}

	/// <summary>
	/// Copies the shared state under sourceLock. Once the worker has ended, it reports the default
	/// message, state eNone, bck true and zero ids.
	/// </summary>
	private void Snapshot(out ProbeResult a)
	{
		object guard;

		System.Threading.Monitor.Enter(guard = this.sourceLock);
		try
		{
			a = default(ProbeResult);

			if (this.worker.IsAlive)
			{
				a.bch = this.message;
				a.bci = this.note;
				a.bcj = this.state;

				if (this.source != null)
				{
					// bck is true for the official and visitors channels, and true when no source
					// is held.
					a.bck = this.source.bvs == UpdateChannel.eOfficial || this.source.bvs == UpdateChannel.eVisitors;

					a.bcl = this.source.bwa;
					a.bcm = this.source.bwb;
					a.bcn = this.source.bwc;
				}
				else
				{
					a.bck = true;

					a.bcl = 0;
					a.bcm = 0;
					a.bcn = 0;
				}
			}
			else
			{
				a.bch = StringDecoder.LookupString(474222484);
				a.bci = null;

				a.bcj = ProbeResult.ProbeState.eNone;

				a.bck = true;

				a.bcl = 0;
				a.bcm = 0;
				a.bcn = 0;
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(guard);
		}
	}

	/// <summary>
	/// Picks a source in a fixed order and records in channel which type has already been tried so
	/// it is not tried twice. Its finally block sets the next check five minutes ahead even on an
	/// early return or an exception.
	/// </summary>
	public void RefreshSource()
	{
		UpdateSource previous;
		System.DateTime today;
		CachedSource cached = null;
		ServerSource server = null;
		FallbackSource fallback = null;
		LocalSource local = null;
		UpdateChannel channel;

		try
		{
			previous = this.source;
			this.source = null;
			this.state = ProbeResult.ProbeState.eNone;

			System.DateTime now = System.DateTime.Now;
			today = now.Date;

			channel = UpdateChannel.eNone;

			// A previous source with no bvu and no bvw is reused without reading the registry: an
			// official or visitors source is kept if bwf still accepts today, and a phone source
			// is kept without checking again.
			if (previous != null && string.IsNullOrEmpty(previous.bvu) && string.IsNullOrEmpty(previous.bvw))
			{
				if (previous.bvs == UpdateChannel.eOfficial || previous.bvs == UpdateChannel.eVisitors)
				{
					if (previous.bwf(today) && string.IsNullOrEmpty(previous.bvu) && string.IsNullOrEmpty(previous.bvw))
					{
						this.source = previous;
					}
					// Set even when bwf fails, so the later step for this same channel is skipped
					// this pass.
					channel = previous.bvs;
				}
				else if (previous.bvs == UpdateChannel.ePhone)
				{
					this.source = previous;
					channel = UpdateChannel.ePhone;
				}
			}
			else
			{
				// With no usable previous source, the channel stored for this kind decides which
				// source type is tried first.
				Microsoft.Win32.RegistryKey channelKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(channelKeyName, false);
				if (channelKey != null)
				{
					// The registry value name is the kind's number in decimal, for example "5" for
					// eDaldeDex.
					int kindValue = (ushort)this.kind;
					object stored = channelKey.GetValue(kindValue.ToString());
					channelKey.Close();

					int storedChannel;
					if (stored != null && int.TryParse(stored.ToString(), out storedChannel))
					{
						channel = (UpdateChannel)storedChannel;
						switch (channel)
						{
							case UpdateChannel.eOfficial:
								cached = new CachedSource(this.kind);
								if (cached.bwf(today) && string.IsNullOrEmpty(cached.bvu) && string.IsNullOrEmpty(cached.bvw))
								{
									this.source = cached;
								}
								break;
							case UpdateChannel.eVisitors:
								server = new ServerSource(this.kind);
								if (server.bwf(today) && string.IsNullOrEmpty(server.bvu) && string.IsNullOrEmpty(server.bvw))
								{
									this.source = server;
								}
								break;
							case UpdateChannel.ePhone:
								fallback = new FallbackSource(this.kind);
								if (fallback.bwf(today) && string.IsNullOrEmpty(fallback.bvu) && string.IsNullOrEmpty(fallback.bvw))
								{
									this.source = fallback;
								}
								break;
						}
					}
				}
			}

			// The catalog-backed and registry-session sources are tried next, each unless the
			// channel step already built it.
			if (this.source == null && channel != UpdateChannel.eOfficial)
			{
				cached = new CachedSource(this.kind);
				if (cached.bwf(today) && string.IsNullOrEmpty(cached.bvu) && string.IsNullOrEmpty(cached.bvw))
				{
					this.source = cached;
				}
			}

			if (this.source == null && channel != UpdateChannel.eVisitors)
			{
				server = new ServerSource(this.kind);
				if (server.bwf(today) && string.IsNullOrEmpty(server.bvu) && string.IsNullOrEmpty(server.bvw))
				{
					this.source = server;
				}
			}

			// A previous phone or package source prefers any new candidate whose bwd is set;
			// failing that, a previous phone source with no bvu is kept.
			if (this.source == null && previous != null)
			{
				if (previous.bvs == UpdateChannel.ePhone || previous.bvs == UpdateChannel.ePackage_IX)
				{
					if (cached != null && cached.bwd)
					{
						this.source = cached;
					}
					else if (server != null && server.bwd)
					{
						this.source = server;
					}
					else if (previous.bvs == UpdateChannel.ePhone && string.IsNullOrEmpty(previous.bvu))
					{
						this.source = previous;
					}
				}
			}

			if (this.source == null && channel != UpdateChannel.ePhone)
			{
				fallback = new FallbackSource(this.kind);
				if (fallback.bwf(today) && string.IsNullOrEmpty(fallback.bvu) && string.IsNullOrEmpty(fallback.bvw))
				{
					this.source = fallback;
				}
			}

			// Last resort: any candidate with bwd set, else the local probe; the probe's status is
			// kept only when no channel was known, otherwise state is reset to eNone.
			if (this.source == null)
			{
				if (cached != null && cached.bwd)
				{
					this.source = cached;
				}
				else if (server != null && server.bwd)
				{
					this.source = server;
				}
				else if (fallback != null && fallback.bwd)
				{
					this.source = fallback;
				}
				else
				{
					local = new LocalSource(this.kind);
					if (local.bwf(today))
					{
						this.source = local;
					}
					else if (channel == UpdateChannel.eNone)
					{
						this.state = local.Status;
					}
					else
					{
						this.state = ProbeResult.ProbeState.eNone;
					}
				}
			}

			// The texts come from the chosen source, else from the first candidate carrying a bvu,
			// else from a new catalog-backed source given a default text as both bvu and bvv.
			UpdateSource chosen = null;
			if (this.source != null)
			{
				chosen = this.source;
			}
			else if (cached != null && !string.IsNullOrEmpty(cached.bvu))
			{
				chosen = cached;
			}
			else if (server != null && !string.IsNullOrEmpty(server.bvu))
			{
				chosen = server;
			}
			else if (fallback != null && !string.IsNullOrEmpty(fallback.bvu))
			{
				chosen = fallback;
			}
			else if (local != null && !string.IsNullOrEmpty(local.bvu))
			{
				chosen = local;
			}
			else
			{
				chosen = new CachedSource(this.kind);
				chosen.bvu = StringDecoder.LookupString(474222050);
				chosen.bvv = chosen.bvu;
			}

			this.message = chosen.bvu;
			this.detail = chosen.bvv;
			this.note = chosen.bvw;

			// Persisting needs the root key; if it is missing it is created with a default value,
			// and if that creation fails nothing is written.
			if (this.source != null)
			{
				Microsoft.Win32.RegistryKey rootKey;
				rootKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(rootKeyName);
				if (rootKey == null)
				{
					rootKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(rootKeyName);
					if (rootKey == null)
					{
						return;
					}
					rootKey.SetValue(null, StringDecoder.LookupString(474219029));
				}
				rootKey.Close();

				Microsoft.Win32.RegistryKey channelKey;
				channelKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(channelKeyName);
				if (channelKey == null)
				{
					return;
				}
				int kindValue = (ushort)this.kind;
				// Example: for eDaldeDex the value named "5" receives the source's channel as a
				// decimal number, and the next pass reads it back.
				channelKey.SetValue(kindValue.ToString(), ((int)this.source.bvs).ToString());
				channelKey.Close();
			}

		}
		finally
		{
			this.nextCheck = System.DateTime.Now + new System.TimeSpan(0, 5, 0);
		}
	}
}

/// <summary>
/// Reads its dates and ids from VersionProbe.bjb and turns the days left before the end date into a
/// note.
/// </summary>
internal sealed class LocalSource : UpdateSource
{
	public ProbeResult.ProbeState Status;

	public override void Dispose()
	{
	}

	/// <summary>
	/// A failed probe whose last flag is set leaves Status as eRequest; any other failure leaves
	/// eNone.
	/// </summary>
	public override bool TryLoad(System.DateTime a)
	{
		this.Status = ProbeResult.ProbeState.eNone;

		System.DateTime @as, by;
		ulong @do, @if;
		uint @in;

		bool @is;

		bool on = VersionProbe.bjb(this.bvt, out @as, out by, out @do, out @if, out @in, out @is);

		if (!on)
		{
			if (@is)
			{
				this.Status = ProbeResult.ProbeState.eRequest;
			}
			return false;
		}

		this.bvx = System.DateTime.Now;
		this.bvy = @as;
		this.bvz = by;
		this.bwa = @do;
		this.bwb = @if;
		this.bwc = @in;

		// Fields are filled before bwe runs, so callers can read them even when it rejects.
		if (!bwe(a))
		{
			return false;
		}

		// The note depends on the smallest n for which end date minus n days falls before a.
		// Example: an end date 2.5 days after a fails n = 1 and n = 2, so n = 3 picks the third
		// text.
		if (this.bvz.AddDays(-1) < a)
		{
			this.bvw = StringDecoder.LookupString(474220588);
		}
		else if (this.bvz.AddDays(-2) < a)
		{
			this.bvw = StringDecoder.LookupString(474220547);
		}
		else if (this.bvz.AddDays(-3) < a)
		{
			this.bvw = StringDecoder.LookupString(474220652);
		}
		else if (this.bvz.AddDays(-4) < a)
		{
			this.bvw = StringDecoder.LookupString(474220621);
		}
		else if (this.bvz.AddDays(-5) < a)
		{
			this.bvw = StringDecoder.LookupString(474220718);
		}
		else if (this.bvz.AddDays(-6) < a)
		{
			this.bvw = StringDecoder.LookupString(474220687);
		}
		else
		{
			this.bvw = null;
			int @or = 7;

			// From seven days on, n counts up until the same test holds, and n is put into the
			// formatted text.
			while (this.bvw == null)
			{
				if (this.bvz.AddDays(-@or) < a)
				{
					this.bvw = string.Format(StringDecoder.LookupString(474220776), @or);
				}
				@or++;
			}
		}
		// eSyou is set only when the load succeeds.
		this.Status = ProbeResult.ProbeState.eSyou;

		return true;
	}

	public override bool IsCurrent()
	{
		return string.IsNullOrEmpty(this.bvu);
	}

	public override void Invalidate()
	{
	}
}

/// <summary>
/// Loads one record for bvt through RecordLoader.ld and accepts it only if bwe passes for the given
/// date.
/// </summary>
internal sealed class FallbackSource : UpdateSource
{
	public override void Dispose()
	{
	}

	public override bool TryLoad(System.DateTime a)
	{
		Document.DocumentRecord @as;

		bool by = RecordLoader.ld(this.bvt, out @as, Context.ceg());
		if (!by)
		{
			return false;
		}

		this.bvx = System.DateTime.Now;
		this.bvy = @as.bbs;
		this.bvz = @as.bbt;
		this.bwa = @as.bbu;
		this.bwb = @as.bbv;
		this.bwc = @as.bbw;

		if (!bwe(a))
		{
			return false;
		}
		return true;
	}

	public override bool IsCurrent()
	{
		return string.IsNullOrEmpty(this.bvu);
	}

	public override void Invalidate()
	{
	}
}

/// <summary>
/// Searches the catalog for a document holding a record for bvt and remembers the catalog key it
/// came from, which IsCurrent checks again later.
/// </summary>
internal sealed class CachedSource : UpdateSource
{
	private string activeKey;

	public override void Dispose()
	{
	}

	/// <summary>
	/// Order of preference: the first matching candidate with no note returns at once; then any
	/// matching candidate with its note; then the first candidate's texts are copied and the method
	/// returns false. With no candidates all texts are cleared.
	/// </summary>
	public override bool TryLoad(System.DateTime a)
	{
		activeKey = null;

		this.bvx = a;

		List<Candidate> @as = new List<Candidate>();

		foreach (CatalogEntry @if in CatalogReader.cfg())
		{
			byte[] @in = PayloadLoader.bjg(@if.bjn, @if.bjo);
			if (@in != null)
			{
				Document @is;

				// A decoded document counts only if its amk equals a fixed prefix followed by the
				// entry's key, which ties the payload to the entry it was loaded for.
				if (PayloadDecoder.bje(@in, Context.ceg(), out @is) && @is.amk == StringDecoder.LookupString(474220753) + @if.bjo)
				{
					Candidate on;

					FindCandidate(@is, @if.bjo, a, out on);
					if (on != null)
					{
						if (on.IsMatch && string.IsNullOrEmpty(on.Note))
						{
							this.bvy = on.StartDate;
							this.bvz = on.EndDate;
							this.bwa = on.PrimaryId;
							this.bwb = on.SecondaryId;
							this.bwc = on.Revision;

							this.bvu = null;
							this.bvv = null;
							this.bvw = null;

							this.activeKey = on.Key;
							return true;
						}
						@as.Add(on);
					}
				}
			}
		}

		foreach (Candidate @and in @as)
		{
			if (@and.IsMatch)
			{
				this.bvy = @and.StartDate;
				this.bvz = @and.EndDate;
				this.bwa = @and.PrimaryId;
				this.bwb = @and.SecondaryId;
				this.bwc = @and.Revision;

				this.bvu = null;
				this.bvv = null;
				this.bvw = @and.Note;

				this.activeKey = @and.Key;

				return true;
			}
		}

		if (@as.Count > 0)
		{
			this.bvy = @as[0].StartDate;
			this.bvz = @as[0].EndDate;
			this.bwa = @as[0].PrimaryId;
			this.bwb = @as[0].SecondaryId;
			this.bwc = @as[0].Revision;

			this.bvu = @as[0].Title;
			this.bvv = @as[0].Label;
			this.bvw = @as[0].Note;

			this.activeKey = null;

			return false;
		}

		this.bvu = null;
		this.bvv = null;
		this.bvw = null;

		this.activeKey = null;

		return false;
	}

	/// <summary>
	/// Uses the first record whose bbr equals bvt; bwe may fill the candidate's title, label and
	/// note through ref. The output is null when no record matches.
	/// </summary>
	private void FindCandidate(Document a, string @as, System.DateTime by, out Candidate @do)
	{
		foreach (Document.DocumentRecord record in a.aml)
		{
			if (record.bbr != this.bvt)
			{
				continue;
			}

			@do = new Candidate(record.bbs, record.bbt, record.bbu, record.bbv, record.bbw, @as);
			Candidate on = @do;
			bool @or = UpdateSource.bwe(by, @do.StartDate, @do.EndDate, by, ref @do.Title, ref @do.Label, ref @do.Note);
			on.IsMatch = @or;

			return;
		}

		@do = null;
	}

	/// <summary>
	/// True only while the entry the source was loaded from is still listed in the catalog.
	/// </summary>
	public override bool IsCurrent()
	{
		if (string.IsNullOrEmpty(this.activeKey))
		{
			return false;
		}

		foreach (CatalogEntry by in CatalogReader.cfg())
		{
			if (by.bjo == this.activeKey)
			{
				return true;
			}
		}

		return false;
	}

	public override void Invalidate()
	{
	}

	private sealed class Candidate
	{
		public System.DateTime StartDate;
		public System.DateTime EndDate;
		public ulong PrimaryId;
		public ulong SecondaryId;
		public uint Revision;
		public String Key;
		public String Title;
		public String Label;
		public String Note;
		public bool IsMatch;

		public Candidate(System.DateTime a, System.DateTime @as, ulong by, ulong @do, uint @if, String @in)
		{
			this.StartDate = a;
			this.EndDate = @as;
			this.PrimaryId = by;
			this.SecondaryId = @do;
			this.Revision = @if;
			this.Key = @in;
		}
	}
}

/// <summary>
/// Reads its record through a RegistrySession and stores the session's cfu value, which IsCurrent
/// and Invalidate compare with what SystemInfo.mq returns.
/// </summary>
internal sealed class ServerSource : UpdateSource
{
	private ulong machineId;

	public override void Dispose()
	{
	}

	public override bool TryLoad(System.DateTime a)
	{
		this.bvu = null;
		this.bvv = null;

		this.machineId = 0;
		// Both SystemInfo checks must pass before the session is opened; otherwise the method
		// returns false with no messages set.
		if (!SystemInfo.cdz())
		{
			return false;
		}

		ulong @as;

		bool by = SystemInfo.mq(out @as);
		if (!by)
		{
			return false;
		}

		bool @if, @in;

		using (RegistrySession @do = new RegistrySession())
		{
			@if = @do.bmt((ClassId)this.bvt);
			if (!@if)
			{
				@in = false;
				goto L1;
			}

			StoredRecord @is;

			// A selected class whose stored record cannot be read sets both message texts, so
			// RefreshSource can report why it failed.
			if (!@do.bmt(out @is, out this.bvx))
			{
				this.bvu = StringDecoder.LookupString(474220761);
				this.bvv = StringDecoder.LookupString(474220918);
				@in = false;
				goto L1;
			}

			this.bvy = @is.bna;
			this.bvz = @is.bnb;
			this.bwa = @is.bnc;
			this.bwb = @is.bnd;
			this.bwc = @is.bne;

			if (bwe(a))
			{
				this.machineId = @do.cfu();
				@in = true;
				goto L1;
			}

			@in = false;
		}
		L1: ;

		return @in;
	}

	/// <summary>
	/// A failed mq call counts as not current.
	/// </summary>
	public override bool IsCurrent()
	{
		ulong a;

		bool @as = SystemInfo.mq(out a);

		return @as && this.machineId == a;
	}

	/// <summary>
	/// Writes the current time through the session only when machineId matches both mq and the
	/// session's own cfu value.
	/// </summary>
	public override void Invalidate()
	{
		ulong a;

		bool @as = SystemInfo.mq(out a);

		if (!@as || this.machineId != a)
		{
			return;
		}

		System.DateTime by = System.DateTime.Now;

		using (RegistrySession @do = new RegistrySession())
		{
			bool @if = @do.bmt((ClassId)this.bvt);
			if (@if)
			{
				ulong @in = @do.cfu();
				if (this.machineId == @in)
				{
					@do.bmt(by);
				}
			}

		}
	}

}
