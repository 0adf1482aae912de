using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class DisposableHolder<T0> : IDisposable where T0 : IDisposable
{
	private T0 instance;

	public DisposableHolder()
	{
		instance = (T0)Activator.CreateInstance(typeof(T0));
	}

	public DisposableHolder(T0 value)
	{
		instance = value;
	}

	public DisposableHolder(object[] args)
	{
		instance = (T0)Activator.CreateInstance(typeof(T0), args);
	}

	public DisposableHolder(string name, object arg1)
	{
		object[] args = new object[1];
		args[0] = arg1;
		instance = (T0)Activator.CreateInstance(typeof(T0), args);
	}

	public DisposableHolder(string name, object arg1, object arg2)
	{
		object[] args = new object[2];
		args[0] = arg1;
		args[1] = arg2;
		instance = (T0)Activator.CreateInstance(typeof(T0), args);
	}

	public DisposableHolder(string name, object arg1, object arg2, object arg3)
	{
		object[] args = new object[3];
		args[0] = arg1;
		args[1] = arg2;
		args[2] = arg3;
		instance = (T0)Activator.CreateInstance(typeof(T0), args);
	}

	private void ReleaseInstance()
	{
		if (instance != null)
		{
			IDisposable disposable = instance as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}

			instance = default(T0);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool HasInstance()
	{
		return instance != null;
	}

	[SpecialName]
	public T0 op_MemberSelection()
	{
		return instance;
	}

	public T0 GetInstance()
	{
		return instance;
	}

	protected void Dispose2(bool disposing)
	{
		ReleaseInstance();
	}

	public void Dispose()
	{
		Dispose2(true);
		GC.SuppressFinalize(this);
	}
}
