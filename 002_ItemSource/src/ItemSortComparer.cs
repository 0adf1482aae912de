/*
 * Orders ReportColumn objects by a list of sort keys. It checks the keys in list order and returns
 * the first result that tells two columns apart. A key compares the label, the caption of the
 * format, or one level of the format's path, and any key it does not recognise is skipped. Columns
 * whose Format is null sort after columns that have one, and TryCompareNulls settles those cases
 * before any Format member is read.
 */
using System.Collections.Generic;

internal sealed class ItemSortComparer : IComparer<ReportColumn>
{
    /// <summary>
    /// The list reference is stored as given, so any later change the caller makes to the list
    /// changes how later comparisons order columns.
    /// </summary>
    private List<SheetSettings.ItemSet.EKoumoku> sortItems;

    public ItemSortComparer(List<SheetSettings.ItemSet.EKoumoku> items)
    {
        sortItems = items;
    }

    /// <summary>
    /// Decides the order from whether Format is null. It returns true with -1 when only y lacks a
    /// Format, true with 1 when only x lacks one, and true with 0 when both lack it. It returns
    /// false with 0 only when both have a Format, which tells the caller to compare the Format
    /// values itself.
    /// </summary>
    public static bool TryCompareNulls(ReportColumn x, ReportColumn y, out int result)
    {
        if (x.Format != null)
        {
            if (y.Format == null)
            {
                result = -1;
                return true;
            }

            result = 0;
            return false;
        }

        result = y.Format != null ? 1 : 0;
        return true;
    }

    /// <summary>
    /// A zero from a key moves on to the next key, and any non-zero result is returned at once. For
    /// example, with keys [e区分1, eLayerName] and equal first path entries, the labels decide. If
    /// every key ties, or the list is empty, the columns count as equal.
    /// </summary>
    public int Compare(ReportColumn x, ReportColumn y)
    {
        foreach (SheetSettings.ItemSet.EKoumoku item in this.sortItems)
        {
            int result;
            switch (item)
            {
                case SheetSettings.ItemSet.EKoumoku.eLayerName:
                    // string.Compare uses the current culture and treats a null label as smaller
                    // than any non-null label.
                    result = string.Compare(x.Label, y.Label);
                    break;
                case SheetSettings.ItemSet.EKoumoku.e工事項目:
                    // GetCaption is reached only when both Formats are non-null.
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetCaption().CompareTo(y.Format.GetCaption());
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分1:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        // Level N reads GetPath()[N - 1], so level 1 is index 0 and level 10 is index 9.
                        result = x.Format.GetPath()[0].CompareTo(y.Format.GetPath()[0]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分2:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[1].CompareTo(y.Format.GetPath()[1]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分3:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[2].CompareTo(y.Format.GetPath()[2]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分4:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[3].CompareTo(y.Format.GetPath()[3]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分5:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[4].CompareTo(y.Format.GetPath()[4]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分6:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[5].CompareTo(y.Format.GetPath()[5]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分7:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[6].CompareTo(y.Format.GetPath()[6]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分8:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[7].CompareTo(y.Format.GetPath()[7]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分9:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[8].CompareTo(y.Format.GetPath()[8]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分10:
                    if (!TryCompareNulls(x, y, out result))
                    {
                        result = x.Format.GetPath()[9].CompareTo(y.Format.GetPath()[9]);
                    }
                    break;
                default:
                    // continue skips the result test below, so an unhandled key never affects the
                    // order.
                    continue;
            }

            if (result == 0)
            {
                continue;
            }

            return result;
        }

        return 0;
    }
}
