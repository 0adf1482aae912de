using System;
using System.Collections.Concurrent;
using System.Threading;

// Runs the program's forms for the tests on one STA thread with its own message loop. Tests that use it
// share the program's data folder too, so they sit in the collection "Project data folder" and run one at a time.
static class Ui
{
	static readonly BlockingCollection<Action> work = StartThread();

	static BlockingCollection<Action> StartThread()
	{
		var queue = new BlockingCollection<Action>();
		var thread = new Thread(() => { foreach (var action in queue.GetConsumingEnumerable()) action(); });
		thread.SetApartmentState(ApartmentState.STA);
		thread.IsBackground = true;
		thread.Start();
		return queue;
	}

	// Set when a body never came back (a dialog left open): the thread is blocked, and later tests fail at once.
	static bool stuck;

	public static void Run(Action body)
	{
		Exception failure = null;
		if (stuck)
		{
			throw new TimeoutException("The UI thread is blocked by an earlier test.");
		}
		var done = new ManualResetEventSlim();
		work.Add(() => { try { body(); } catch (Exception e) { failure = e; } finally { done.Set(); } });
		if (!done.Wait(TimeSpan.FromMinutes(3)))
		{
			stuck = true;
			throw new TimeoutException("The UI thread did not come back within three minutes.");
		}
		if (failure != null)
		{
			throw new Exception(failure.Message, failure);
		}
	}

	public static T Run<T>(Func<T> body)
	{
		T result = default(T);
		Run(() => { result = body(); });
		return result;
	}
}

// The tests of the collection start from an empty data folder, as on a new machine, and leave the
// machine's own folders as they found them.
public sealed class DataFolders : IDisposable
{
	readonly string[] folders = { Project.DataFolder, SheetSettings.SettingsFolder };
	readonly string suffix = ".tests-" + Guid.NewGuid().ToString("N");

	public DataFolders()
	{
		foreach (var folder in folders)
		{
			if (System.IO.Directory.Exists(folder))
			{
				System.IO.Directory.Move(folder, folder + suffix);
			}
		}
	}

	public void Dispose()
	{
		foreach (var folder in folders)
		{
			if (System.IO.Directory.Exists(folder))
			{
				System.IO.Directory.Delete(folder, true);
			}
			if (System.IO.Directory.Exists(folder + suffix))
			{
				System.IO.Directory.Move(folder + suffix, folder);
			}
		}
	}
}

[Xunit.CollectionDefinition("Project data folder")]
public sealed class DataFolderCollection : Xunit.ICollectionFixture<DataFolders>
{
}
