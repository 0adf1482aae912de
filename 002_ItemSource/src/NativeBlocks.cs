/// <summary>
/// Two static overloads pass an index and three byte arrays to another class's routine and return
/// its bool; the out form sets all three arrays to null before passing them by ref.
/// </summary>
sealed class NativeBlocks
{
    public static bool TryUnpackBlocks(int index, out byte[] first, out byte[] second, out byte[] third)
    {
        first = null;
        second = null;
        third = null;
        return __ne98c7967e888003216eb80e0.ػ.О.ٱ(index, ref first, ref second, ref third);
    }
    public static bool TryUnpackBlocks(int index, byte[] first, byte[] second, byte[] third)
    {
        return __ne98c7967e888003216eb80e0.ػ.О.__n47c2564899131043cd67ee21(index, first, second, third);
    }
}
