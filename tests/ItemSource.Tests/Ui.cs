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

	public static void Run(Action body)
	{
		Exception failure = null;
		using (var done = new ManualResetEventSlim())
		{
			work.Add(() => { try { body(); } catch (Exception e) { failure = e; } finally { done.Set(); } });
			done.Wait();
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
