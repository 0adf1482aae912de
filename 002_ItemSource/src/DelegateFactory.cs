/*
 * Binds a target object's methods to typed delegates, naming each method by a looked-up prefix
 * plus the caller's suffix.
 */
using global::System;

internal static class DelegateFactory<T0>
{
	public delegate T1 ResultHandler<T1>();
	public delegate void ParamHandler<T1>(T1 p0);
	public static ParamHandler<T0> CreateParamHandler(object target, string methodSuffix)
	{
		return (ParamHandler<T0>)Delegate.CreateDelegate(typeof(ParamHandler<T0>), target, StringResourceLoader.LookupString(-622457051) + methodSuffix);
	}
	public static ResultHandler<T0> CreateResultHandler(object target, string methodSuffix)
	{
		// Same binding as CreateParamHandler, but with a different lookup key for the prefix.
		return (ResultHandler<T0>)Delegate.CreateDelegate(typeof(ResultHandler<T0>), target, StringResourceLoader.LookupString(-622457042) + methodSuffix);
	}
}
