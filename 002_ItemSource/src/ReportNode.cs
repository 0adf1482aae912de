/*
 * Node of a report tree holding a name, count and total. AddEntry collects entries into two lists,
 * each created on first use: ReportColumn rows for PointHandle entries and DetailRow items for
 * ArrowLine or PolylineShape entries. Any other entry is ignored. Both lists are returned only for
 * summary nodes or while the builder's cache shows the grid; otherwise the getters return null
 * even when the lists hold rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class ReportNode {
    public readonly ReportBuilder table;
    public readonly EditorHost context;
    public string name;
    public string fullName;
    public int count;
    public int total;
    public bool isGroup;
    public bool isSummary;
    public ReportNode parent;
    public List<ReportNode> children;
    private List<DetailRow> detailRows;
    private List<ReportColumn> rows;
    public ReportNode(ReportBuilder table, EditorHost context, ReportNode parent, string name, int count, int total, bool isGroup, bool isSummary) {
        this.table = table;
        this.context = context;
        this.parent = parent;
        this.name = name;
        this.count = count;
        this.total = total;
        this.isGroup = isGroup;
        this.isSummary = isSummary;
        children = null;
        detailRows = null;
        rows = null;
    }
    /// <summary>
    /// Built once and cached as the parent's full name, a separator string and this name, so root,
    /// child and grandchild give three names joined by two separators. Later changes to name or
    /// parent are not picked up.
    /// </summary>
    public string GetFullName() {
        if (fullName == null) {
            if (parent == null) {
                fullName = name;
            } else {
                fullName = parent.GetFullName() + StringResourceLoader.LookupString(-622416999) + name;
            }
        }
        return fullName;
    }
    /// <summary>
    /// With total 0, the float division gives infinity, or NaN when count is also 0.
    /// </summary>
    public float GetRatio() {
        return this.count / (float)this.total;
    }
    public List<DetailRow> GetDetailRows() {
        if (isSummary || (table.Cache != null && table.Cache.ShowGrid)) {
            return this.detailRows;
        }
        return null;
    }
    public List<ReportColumn> GetRows() {
        if (isSummary || (table.Cache != null && table.Cache.ShowGrid)) {
            return this.rows;
        }
        return null;
    }
    public void AddEntry(AnnotationLabel entry) {
        PointHandle handle = entry as PointHandle;
        if (handle != null) {
            if (rows == null) {
                rows = new List<ReportColumn>();
            }
            ReportColumn row = new ReportColumn();
            row.Label = GetFullName();
            row.Depth = handle.Index;
            row.Format = handle.GetReference();
            rows.Add(row);
            return;
        }
        if (entry is ArrowLine || entry is PolylineShape) {
            if (detailRows == null) {
                detailRows = new List<DetailRow>();
            }
            DetailRow detail = new DetailRow();
            detail.name = GetFullName();
            detail.code = entry.Index;
            detail.unit = entry.GetReference();
            // Amount comes from ComputeRoundedSize with the builder's Options.
            detail.amount = entry.ComputeRoundedSize(table.Options);
            detailRows.Add(detail);
        }
    }
}
