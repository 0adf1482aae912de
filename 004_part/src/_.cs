/*
 * Four sealed classes fill in abstract properties from their base classes by reading and writing
 * inherited fields, adding no logic of their own. ResizeLimits, QueueOptions and RateOptions pass
 * numeric settings straight through. TextEntry holds one string that its public methods and the
 * base-facing Text property share, and its constructors release base resources if setup fails.
 */
using System;

internal sealed class ResizeLimits : ResizeLimitsBase
{
    /// <summary>
    /// Stores the width as given, with no check that MinWidth stays at or below MaxWidth.
    /// </summary>
    protected override uint MinWidth
    {
        get { return minWidth; }
        set { minWidth = value; }
    }
    protected override uint MaxWidth
    {
        get { return maxWidth; }
        set { maxWidth = value; }
    }
    protected override decimal AspectRatio
    {
        get { return aspectRatio; }
        set { aspectRatio = value; }
    }
}
internal sealed class QueueOptions : QueueOptionsBase
{
    protected override uint BatchSize
    {
        get { return batchSize; }
        set { batchSize = value; }
    }
    protected override uint MaxLength
    {
        get { return maxLength; }
        set { maxLength = value; }
    }
    protected override uint MinLength
    {
        get { return minLength; }
        set { minLength = value; }
    }
    protected override uint RetryCount
    {
        get { return retryCount; }
        set { retryCount = value; }
    }
    protected override uint Capacity
    {
        get { return capacity; }
        set { capacity = value; }
    }
    protected override uint Timeout
    {
        get { return timeout; }
        set { timeout = value; }
    }
}
internal sealed class TextEntry : DisposableTextBase
{
    /// <param name='text'></param >
    public TextEntry(string text)
    {
        // The flag becomes true only after the field is assigned, so the finally block can tell a
        // completed constructor from one that threw.
        bool succeeded = false;
        try
        {
            this.text = (text);
            succeeded = true;
        }
        catch (Exception)
        {
            // Rethrows the original exception unchanged after the finally block runs.
            throw;
        }
        finally
        {
            if (!succeeded)
            {
                // Runs only when construction failed, so a half-built object still disposes its
                // base resources.
                base.Dispose(true);
            }
        }
    }
    public TextEntry()
    {
        bool succeeded = false;
        try
        {
            // Starts empty, so GetText returns null until text is set.
            text = null;
            succeeded = true;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (!succeeded)
            {
                base.Dispose(true);
            }
        }
    }
    /// <summary >
    /// 取得文本
    /// </summary >
    /// <returns ></returns >
    public string GetText()
    {
        // Returns the same field that Text and the constructors write, or null after ClearText or
        // ResetText.
        return (text);
    }
    /// <summary >
    /// 清除文本
    /// </summary >
    public void ClearText()
    {
        text = null;
    }
    /// <summary>
    /// Lets the base class read and replace the same field that GetText returns.
    /// </summary>
    protected override string Text
    {
        get { return text; }
        set { text = value; }
    }
    /// <summary >
    /// 清除文本
    /// </summary >
    protected override void ResetText()
    {
        text = null;
    }
}
internal sealed class RateOptions : RateOptionsBase
{
    /// <summary>
    /// Stores the rate as given, without checking it against MinRate or MaxRate.
    /// </summary>
    protected override decimal Rate
    {
        get { return rate; }
        set { rate = value; }
    }
    protected override decimal MinRate
    {
        get { return minRate; }
        set { minRate = value; }
    }
    protected override decimal MaxRate
    {
        get { return maxRate; }
        set { maxRate = value; }
    }
    protected override uint Interval
    {
        get { return interval; }
        set { interval = value; }
    }
}
