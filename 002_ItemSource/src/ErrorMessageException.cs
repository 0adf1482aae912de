/*
 * Exception whose overridable GetErrorMessage returns a looked-up resource string, not Message.
 */
using System;

internal class ErrorMessageException : Exception
{
	public ErrorMessageException()
	{
	}

	public ErrorMessageException(string message) : base(message)
	{
	}

	/// <summary>
	/// Ignores any constructor message; subclasses may override to supply other text.
	/// </summary>
	public virtual string GetErrorMessage()
	{

		return StringResourceLoader.LookupString(-622420890);
	}
}
