/*
 * Wraps a check that reports through ref strings and returns true only when that check succeeds.
 */
using System.Windows.Forms;
using vb = GrapeCity.Win.MultiRow;
internal sealed class PathResolver : ResolverBase {
    public bool TryResolve(string txtMaho, ref string info, ref string strResult) {
        // Defaults to false, which is returned when the check fails.
        var t = default(bool);
        {
            if (!this.ԋ(txtMaho, ref info, ref strResult)) {
                return t;
            }
        }
        return (true);
    }
    public bool TryResolve(ref string info, ref string strResult) {
        {
            return TryResolve(null, ref info, ref strResult);
        }
    }
    public bool TryResolve() {
        // Both outputs start as null, so callers of this overload get only the success flag.
        string info = null, strResult = null;
        {
            return TryResolve(null, ref info, ref strResult);
        }
    }
}
