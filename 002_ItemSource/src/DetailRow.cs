/*
 * Plain row record for a detail list; the copy constructor carries over only name, unit and
 * amount, leaving index, code, order and amountHistory at their defaults.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class DetailRow {
    public bool isHidden;
    public int index;
    public string name;
    public int code;
    public ViewSettings.PathSelection unit;
    public int order;
    public decimal amount;
    public List<decimal> amountHistory;
    public DetailRow() {
        isHidden = false;
    }
    public DetailRow(DetailRow source) {
        isHidden = false;
        this.name = source.name;
        this.unit = source.unit;
        this.amount = source.amount;
    }
}
