using System;
using System.Collections.Generic;

/// <summary>
/// Undo record that gives lines and polylines the guide settings of a LayoutOptions. With
/// HasAlignment the shape becomes an annotation on the options' path (ArrowLine, PolylineShape)
/// with its alignment; otherwise a plain shape with the cell and pen style indices Left and Top
/// (LineShape2, PolylineShape2). For polylines (IsVisible) IsEnabled tells whether the line is
/// closed. Each shape is replaced in its layer (and the selection) by a new one with the same id;
/// Release puts the new shapes in, Undo the old ones back.
/// </summary>
internal sealed class AddShapeCommand : IDisposable, IRenderSink
{
    private ISelectable[] oldShapes;

    private ISelectable[] newShapes;

    private FilterableTreeNode[] nodes;

    private bool mergeable;

    /// <param name="doDispose">The shapes' references pass to this record; otherwise it takes
    /// references of its own.</param>
    /// <param name="merge">Reported by GetMergeable.</param>
    public AddShapeCommand(EditorHost host, ICollection<IShape> shapes, LayoutOptions options, bool doDispose, bool merge)
    {
        List<ISelectable> olds = new List<ISelectable>(shapes.Count);
        List<ISelectable> news = new List<ISelectable>(shapes.Count);
        List<FilterableTreeNode> layers = new List<FilterableTreeNode>(shapes.Count);
        foreach (IShape shape in shapes)
        {
            ISelectable source = shape as ISelectable;
            FilterableTreeNode node = source == null ? null : source.GetOwner();
            if (node == null)
            {
                continue;
            }
            ISelectable replacement = Build(host, shape, options);
            if (replacement == null)
            {
                continue;
            }
            replacement.SetId(source.GetId());
            if (!doDispose)
            {
                source.AddRef();
            }
            node.AddRef();
            olds.Add(source);
            news.Add(replacement);
            layers.Add(node);
        }
        oldShapes = olds.ToArray();
        newShapes = news.ToArray();
        nodes = layers.ToArray();
        mergeable = merge;
    }

    /// <summary>
    /// The replacement for one shape, or null when the shape is neither a line nor a polyline.
    /// </summary>
    private static ISelectable Build(EditorHost host, IShape shape, LayoutOptions options)
    {
        StyleConfig style = host.GetStyleConfig();
        LineShape2 line = shape as LineShape2;
        ArrowLine arrow = shape as ArrowLine;
        PolylineShape2 polyline = shape as PolylineShape2;
        PolylineShape polyarc = shape as PolylineShape;
        // A shape that keeps its kind is cloned, so its label position and line ends stay as they are.
        if (arrow != null && options.HasAlignment)
        {
            ArrowLine label = (ArrowLine)arrow.Clone();
            label.Bind(style, options.Descriptor);
            label.Alignment = options.Alignment;
            return label;
        }
        if (polyarc != null && options.HasAlignment)
        {
            PolylineShape label = (PolylineShape)polyarc.Clone();
            label.Bind(style, options.Descriptor);
            label.Alignment = options.Alignment;
            if (options.IsVisible)
            {
                label.SetLooped(options.IsEnabled);
            }
            return label;
        }
        if (line != null && !options.HasAlignment)
        {
            LineShape2 copy = (LineShape2)line.Clone();
            copy.FirstIndex(options.Left);
            copy.SecondIndex(options.Top);
            return copy;
        }
        if (polyline != null && !options.HasAlignment)
        {
            PolylineShape2 copy = (PolylineShape2)polyline.Clone();
            copy.FirstIndex(options.Left);
            copy.SecondIndex(options.Top);
            if (options.IsVisible)
            {
                copy.SetSmooth(options.IsEnabled);
            }
            return copy;
        }
        if (line != null || arrow != null)
        {
            System.Drawing.PointF start = line != null ? line.StartPoint() : arrow.GetStartPoint();
            System.Drawing.PointF end = line != null ? line.EndPoint() : arrow.GetEndPoint();
            if (options.HasAlignment)
            {
                ArrowLine label = new ArrowLine(style, options.Descriptor, NextIndex(host, arrow), start, end);
                label.Alignment = options.Alignment;
                return label;
            }
            return new LineShape2(start, end, options.Left, options.Top);
        }
        if (polyline != null || polyarc != null)
        {
            PointCollection points = new PointCollection(polyline != null ? polyline.GetPoints() : polyarc.GetPoints());
            if (options.IsVisible)
            {
                points.IsClosed = options.IsEnabled;
            }
            if (options.HasAlignment)
            {
                PolylineShape label = new PolylineShape(style, options.Descriptor, NextIndex(host, polyarc), points);
                label.Alignment = options.Alignment;
                return label;
            }
            return new PolylineShape2(points, options.Left, options.Top);
        }
        return null;
    }

    /// <summary>
    /// An annotation keeps its number; a new one uses up the next document id, as a drawn one does.
    /// </summary>
    private static int NextIndex(EditorHost host, AnnotationLabel source)
    {
        if (source != null)
        {
            return source.Index;
        }
        return (int)host.GetItemSequence().NextId++;
    }

    public void Dispose()
    {
        if (oldShapes == null)
        {
            return;
        }
        for (int i = 0; i < oldShapes.Length; i++)
        {
            oldShapes[i].Release();
            newShapes[i].Release();
            nodes[i].Release();
        }
        oldShapes = null;
        newShapes = null;
        nodes = null;
    }

    public bool GetMergeable()
    {
        return mergeable;
    }

    public void Undo(EditorHost host)
    {
        Swap(host, newShapes, oldShapes);
    }

    public void Release(EditorHost host)
    {
        Swap(host, oldShapes, newShapes);
    }

    public void Commit()
    {
    }

    private void Swap(EditorHost host, ISelectable[] removed, ISelectable[] added)
    {
        if (nodes == null)
        {
            return;
        }
        for (int i = 0; i < nodes.Length; i++)
        {
            // A selected shape hands its place in the selection to its replacement.
            if (host.jgo(removed[i]))
            {
                host.jgp(removed[i]);
                host.crt(added[i], false);
            }
            nodes[i].RemoveShape(removed[i]);
            nodes[i].AddShape(added[i], false);
        }
        if (nodes.Length > 0)
        {
            host.cru(EditorHost.ActionKind.Modify);
            host.cqy.Refresh();
        }
    }
}
