/*
 * Holds an ordered list of vertices for an open or closed path, where each vertex can carry a
 * SegmentData fillet that rounds that corner with a circular arc. ComputeArc measures a corner
 * from the vertex and its two neighbours. Where a neighbour's fillet is a real arc, it uses that
 * fillet's tangent point in place of the neighbour. SegmentData turns those measurements into an
 * arc's centre, radius, tangent points and angles, and PointIndexer ties the two together by
 * creating a corner's fillet and then rounding it. Entries compare by point only, so list searches
 * ignore fillets, and writing or inserting a point leaves that vertex without a fillet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class PointCollection : ICollection<PointF>, IList<PointF>
{
    /// <summary>
    /// One entry per vertex, in path order. Each entry pairs the point with its fillet, which stays
    /// null until GetOrCreateSegment makes one.
    /// </summary>
    private List<PointEntry> entries;
    /// <summary>
    /// When true the last vertex joins back to the first, so the first and last vertices are
    /// corners too. When false those two vertices can never be rounded.
    /// </summary>
    public bool IsClosed;
    /// <summary>
    /// When set, ComputeArc uses this point in place of the vertex at its index wherever that
    /// vertex is a neighbour of the corner being measured. Translate moves it along with the path.
    /// </summary>
    public Endpoint ActiveEndpoint;
    /// <summary>
    /// Created lazily by EnsureIndexer and then kept; GetIndexer returns null before that.
    /// </summary>
    private PointIndexer indexer;

    public PointCollection()
    {
        this.entries = new List<PointEntry>();
        this.IsClosed = false;
        this.ActiveEndpoint = null;
    }

    /// <summary>
    /// A null vertex collection gives an empty path, and every vertex starts without a fillet.
    /// </summary>
    public PointCollection(ICollection<PointF> _vertices, bool _bLoop)
    {
        PointF ptf = new PointF();
        this.entries = new List<PointEntry>();
        if (_vertices != null)
        {
            foreach (PointF tf2 in _vertices)
            {
                ptf = tf2;
                this.entries.Add(new PointEntry(ptf));
            }
        }
        this.IsClosed = _bLoop;
        this.ActiveEndpoint = null;
    }

    /// <summary>
    /// Each fillet is copied into a new SegmentData through PointEntry's copy constructor, so
    /// changing a fillet in one collection leaves the other alone. ActiveEndpoint and the indexer
    /// are not carried over.
    /// </summary>
    public PointCollection(PointCollection other)
    {
        PointEntry entry = new PointEntry();
        this.entries = new List<PointEntry>();
        foreach (PointEntry entry2 in other.entries)
        {
            entry = entry2;
            this.entries.Add(new PointEntry(entry));
        }
        this.IsClosed = other.IsClosed;
        this.ActiveEndpoint = null;
    }

    /// <summary>
    /// Matches on the point only (see PointEntry.Equals), so it finds the first vertex at that
    /// position whatever its fillet, or -1 when there is none.
    /// </summary>
    public int IndexOf(PointF point)
    {
        return this.entries.IndexOf(new PointEntry(point));
    }

    /// <summary>
    /// The new vertex has no fillet. Later entries shift up by one and keep their own fillets.
    /// </summary>
    public void Insert(int _index, PointF _vertex)
    {
        this.entries.Insert(_index, new PointEntry(_vertex));
    }

    public void RemoveAt(int _index)
    {
        this.entries.RemoveAt(_index);
    }

    public PointF this[int _index]
    {
        get
        {
            return this.entries[_index].point;
        }
        set
        {
            // The whole entry is replaced, so any fillet on that vertex is dropped even when the
            // same point is written back.
            this.entries[_index] = new PointEntry(value);
        }
    }

    public void Add(PointF point)
    {
        this.entries.Add(new PointEntry(point));
    }

    public void Clear()
    {
        this.entries.Clear();
    }

    public bool Contains(PointF point)
    {
        return this.entries.Contains(new PointEntry(point));
    }

    /// <summary>
    /// Writes Count points starting at _arrayIndex, so the array needs that much room from there.
    /// </summary>
    public void CopyTo(PointF[] _array, int _arrayIndex)
    {
        foreach (PointEntry entry in this.entries)
        {
            _array[_arrayIndex++] = entry.point;
        }
    }

    /// <summary>
    /// Removes the first vertex at that position together with its fillet.
    /// </summary>
    public bool Remove(PointF point)
    {
        return this.entries.Remove(new PointEntry(point));
    }

    public int Count
    {
        get
        {
            return this.entries.Count;
        }
    }

    bool ICollection<PointF>.IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public IEnumerator<PointF> GetEnumerator()
    {
        // Yields points only. As with any List enumeration, changing the collection mid-iteration
        // makes the next step throw InvalidOperationException.
        IEnumerator<PointEntry> enumerator = this.entries.GetEnumerator();
        while (enumerator.MoveNext())
        {
            PointEntry current = enumerator.Current;
            yield return current.point;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        IEnumerator<PointEntry> enumerator = this.entries.GetEnumerator();
        while (enumerator.MoveNext())
        {
            PointEntry current = enumerator.Current;
            yield return current.point;
        }
    }

    public void AddRange(IEnumerable<PointF> seq)
    {
        PointF ptf = new PointF();
        foreach (PointF tf2 in seq)
        {
            ptf = tf2;
            this.Add(ptf);
        }
    }

    /// <summary>
    /// _index advances after each point, so the sequence keeps its order: inserting [a, b] at 1
    /// into [x, y] gives [x, a, b, y].
    /// </summary>
    public void InsertRange(int _index, IEnumerable<PointF> points)
    {
        PointF ptf = new PointF();
        foreach (PointF tf2 in points)
        {
            ptf = tf2;
            this.Insert(_index++, ptf);
        }
    }

    public PointF[] ToArray()
    {
        PointF[] tfArray = new PointF[this.entries.Count];
        for (int i = 0; i < this.entries.Count; i++)
        {
            tfArray[i] = this.entries[i].point;
        }
        return tfArray;
    }

    /// <summary>
    /// Measures the corner at _index against its two neighbours and returns what SegmentData needs
    /// to round it. scale is NaN when the path has two points or fewer, when _index is an end of an
    /// open path, or when either neighbour lies within 0.01 of the corner. tangentHalfAngle is NaN
    /// when the corner is too close to straight.
    /// </summary>
    public static ArcParameters ComputeArc(int _index, PointCollection _points)
    {
        ArcParameters str = new ArcParameters {
            tangentHalfAngle = 0f,
            halfAngle = 0f,
            startAngle = 0f,
            supplementAngle = 0f,
            previousDirection = new PointF(),
            nextDirection = new PointF(),
            center = new PointF(),
            scale = 0f,
            previousAngle = 0.0,
            nextAngle = 0.0
        };
        if (_points.entries.Count <= 2)
        {
            str.scale = float.NaN;
            return str;
        }
        // center is the corner vertex itself, not the centre of the arc; SetHandle later moves out
        // from it along the bisector.
        str.center = _points.entries[_index].point;
        PointF previous;
        // For the first vertex of a closed path, the previous neighbour wraps round to the last
        // vertex.
        if (_index == 0)
        {
            if (!_points.IsClosed)
            {
                str.scale = float.NaN;
                return str;
            }
            // The previous neighbour is the active endpoint's point if the endpoint stands at that
            // index. Otherwise it is the end of the neighbour's fillet when FindSegment finds a
            // real arc there, and otherwise the raw vertex. This way only the straight part of the
            // edge left between the two fillets is measured.
            if ((_points.ActiveEndpoint != null) && (_points.ActiveEndpoint.index == (_points.entries.Count - 1)))
            {
                previous = _points.ActiveEndpoint.point;
            }
            else
            {
                SegmentData segment = _points.FindSegment(_points.entries.Count - 1);
                if (segment == null)
                {
                    previous = _points.entries[_points.entries.Count - 1].point;
                }
                else
                {
                    previous = segment.GetEnd();
                }
            }
        }
        else if ((_points.ActiveEndpoint != null) && (_points.ActiveEndpoint.index == (_index - 1)))
        {
            previous = _points.ActiveEndpoint.point;
        }
        else
        {
            SegmentData segment = _points.FindSegment(_index - 1);
            if (segment == null)
            {
                previous = _points.entries[_index - 1].point;
            }
            else
            {
                previous = segment.GetEnd();
            }
        }
        PointF next;
        // The next neighbour is chosen the same way. For the last vertex of a closed path it wraps
        // to vertex 0, and the neighbour fillet's start point is used, which is its tangent point
        // on the shared edge.
        if (_index == (_points.entries.Count - 1))
        {
            if (!_points.IsClosed)
            {
                str.scale = float.NaN;
                return str;
            }
            if ((_points.ActiveEndpoint != null) && (_points.ActiveEndpoint.index == 0))
            {
                next = _points.ActiveEndpoint.point;
            }
            else
            {
                SegmentData segment = _points.FindSegment(0);
                if (segment == null)
                {
                    next = _points.entries[0].point;
                }
                else
                {
                    next = segment.GetStart();
                }
            }
        }
        else if ((_points.ActiveEndpoint != null) && (_points.ActiveEndpoint.index == (_index + 1)))
        {
            next = _points.ActiveEndpoint.point;
        }
        else
        {
            SegmentData segment = _points.FindSegment(_index + 1);
            if (segment == null)
            {
                next = _points.entries[_index + 1].point;
            }
            else
            {
                next = segment.GetStart();
            }
        }
        // Both neighbours become vectors from the corner, so their lengths bound how far a fillet
        // can reach along each edge.
        previous = new PointF(previous.X - str.center.X, previous.Y - str.center.Y);
        next = new PointF(next.X - str.center.X, next.Y - str.center.Y);
        str.previousLength = (float) Math.Sqrt((double) ((previous.X * previous.X) + (previous.Y * previous.Y)));
        str.nextLength = (float) Math.Sqrt((double) ((next.X * next.X) + (next.Y * next.Y)));
        if ((str.previousLength < 0.01f) || (str.nextLength < 0.01f))
        {
            str.scale = float.NaN;
            return str;
        }
        // Atan2 gives angles in (-π, π]. The steps below add 2π to one of them where needed so the
        // two differ by at most π, and flag records that previousAngle ends up the larger.
        str.previousAngle = Math.Atan2((double) previous.Y, (double) previous.X);
        str.nextAngle = Math.Atan2((double) next.Y, (double) next.X);
        str.previousDirection = new PointF((float) Math.Cos(str.previousAngle), (float) Math.Sin(str.previousAngle));
        str.nextDirection = new PointF((float) Math.Cos(str.nextAngle), (float) Math.Sin(str.nextAngle));
        bool flag = false;
        // Example: previous at (-1, 0) and next at (0, 1) from the corner give previousAngle π and
        // nextAngle π/2. Neither wrap test holds and previousAngle is larger, so flag is set, num
        // is π/2, num2 is π and halfAngle is π/4.
        if ((str.previousAngle + 3.1415926535897931) < str.nextAngle)
        {
            flag = true;
            str.previousAngle += 6.2831853071795862;
        }
        else if ((str.nextAngle + 3.1415926535897931) < str.previousAngle)
        {
            str.nextAngle += 6.2831853071795862;
        }
        else if (str.previousAngle > str.nextAngle)
        {
            flag = true;
        }
        double num = flag ? str.nextAngle : str.previousAngle;
        double num2 = flag ? str.previousAngle : str.nextAngle;
        // halfAngle is half the angle between the two edges and lies between 0 and π/2.
        str.halfAngle = (float) ((num2 - num) / 2.0);
        // Near-straight corners stop here with tangentHalfAngle NaN and scale still 0. Both
        // IsDegenerate and the NaN checks in SegmentData reject such a result.
        if (str.halfAngle >= 1.53588974175501)
        {
            str.tangentHalfAngle = float.NaN;
            str.startAngle = 0f;
            str.supplementAngle = 0f;
            return str;
        }
        // num3 is 1/cos(halfAngle) and num4 is tan(halfAngle). Per unit of handle length, tan
        // gives the radius and 1/cos gives the distance from corner to arc centre; for halfAngle
        // π/4 they are 1 and about 1.414.
        double num3 = 1.0 / Math.Sin(1.5707963267948966 - str.halfAngle);
        double num4 = num3 * Math.Sin((double) str.halfAngle);
        double num5 = num3;
        str.tangentHalfAngle = (float) num4;
        str.scale = (float) num5;
        // The arc starts 90 degrees past the larger edge angle, and the loops bring the value into
        // [0, 360). In the π/4 example this is 180 + 90 = 270.
        str.startAngle = ((float) ((num2 * 180.0) / 3.1415926535897931)) + 90f;
        while (str.startAngle >= 360f)
        {
            str.startAngle -= 360f;
        }
        while (str.startAngle < 0f)
        {
            str.startAngle += 360f;
        }
        // The sweep is 180 degrees minus the corner angle: 90 in the example, so the arc runs from
        // 270 to 360 degrees round its centre.
        str.supplementAngle = 180f - ((float) (((num2 - num) * 180.0) / 3.1415926535897931));
        return str;
    }

    public PointIndexer GetIndexer()
    {
        return this.indexer;
    }

    /// <summary>
    /// Every call after the first returns the same PointIndexer.
    /// </summary>
    public PointIndexer EnsureIndexer()
    {
        if (this.indexer == null)
        {
            this.indexer = new PointIndexer(this);
        }
        return this.indexer;
    }

    /// <summary>
    /// Returns the stored fillet as is, which may be null or have radius 0; FindSegment filters
    /// these out.
    /// </summary>
    public SegmentData GetSegment(int _index)
    {
        return this.entries[_index].segment;
    }

    /// <summary>
    /// Returns a fillet only when the corner can carry one and it forms an actual arc: positive
    /// radius and distinct tangent points. A corner can carry one when the path has more than two
    /// points and the vertex is not an end of an open path. ComputeArc relies on this to decide
    /// whether a neighbour's tangent point replaces the neighbour.
    /// </summary>
    public SegmentData FindSegment(int _index)
    {
        if (this.entries.Count <= 2)
        {
            return null;
        }
        if (((_index == 0) || (_index == (this.entries.Count - 1))) && !this.IsClosed)
        {
            return null;
        }
        SegmentData segment = this.entries[_index].segment;
        if (((segment != null) && (segment.GetRadius() > 0f)) && (segment.GetStart() != segment.GetEnd()))
        {
            return segment;
        }
        return null;
    }

    /// <summary>
    /// Applies the same corner test as FindSegment, but creates and stores an empty fillet (radius
    /// 0) when none exists. The entry is rebuilt because PointEntry is a struct held by value. The
    /// returned SegmentData is the stored object, so setting it afterwards changes the path.
    /// </summary>
    public SegmentData GetOrCreateSegment(int _index)
    {
        if ((this.entries.Count <= 2) || (((_index == 0) || (_index == (this.entries.Count - 1))) && !this.IsClosed))
        {
            return null;
        }
        SegmentData segment = this.entries[_index].segment;
        if (segment == null)
        {
            segment = new SegmentData();
            this.entries[_index] = new PointEntry(segment, this.entries[_index].point);
        }
        return segment;
    }

    /// <summary>
    /// Moves every vertex, every fillet and the active endpoint by the same offset, so existing
    /// radii and angles stay valid without a new ComputeArc.
    /// </summary>
    public void Translate(Vector2 _offset)
    {
        PointF p = new PointF();
        int index = 0;
        while (index < this.entries.Count)
        {
            SegmentData segment = this.entries[index].segment;
            if (segment != null)
            {
                segment.Translate(_offset);
            }
            List<PointEntry> list = this.entries;
            int num2 = index;
            SegmentData segment2 = segment;
            p = this.entries[index].point;
            float num3 = p.X + _offset.GetX();
            PointF ptf2 = this.entries[index].point;
            // A new PointEntry is written back because reading a struct from the list gives a
            // copy.
            list[num2] = new PointEntry(segment2, new PointF(num3, ptf2.Y + _offset.GetY()));
            index++;
        }
        if (this.ActiveEndpoint != null)
        {
            // Endpoint is a class, so its point field can be changed in place.
            this.ActiveEndpoint.point.X += _offset.GetX();
            this.ActiveEndpoint.point.Y += _offset.GetY();
        }
    }

    public sealed partial class SegmentData
    {
        private float radius;
        private float angle;
        private PointF center;
        private float startAngle;
        private float sweepAngle;
        private PointF startPoint;
        private PointF endPoint;

        public SegmentData()
        {
            this.radius = 0f;
            this.angle = 0f;
            this.center = new PointF();
            this.startAngle = 0f;
            this.sweepAngle = 0f;
            this.startPoint = new PointF();
            this.endPoint = new PointF();
        }

        public SegmentData(SegmentData other)
        {
            this.radius = other.radius;
            this.angle = other.angle;
            this.center = other.center;
            this.startAngle = other.startAngle;
            this.sweepAngle = other.sweepAngle;
            this.startPoint = other.startPoint;
            this.endPoint = other.endPoint;
        }

        // The fillet is kept as its radius and the half corner angle (degrees) it was made for;
        // the handle length is the distance from the corner to where the arc meets an edge.
        private float maxRadius;

        public float GetRadius()
        {
            return this.radius;
        }

        public PointF GetCenter()
        {
            return this.center;
        }

        /// <summary>
        /// Where the arc meets the edge from the previous vertex.
        /// </summary>
        public PointF GetStart()
        {
            return this.startPoint;
        }

        /// <summary>
        /// Where the arc meets the edge to the next vertex.
        /// </summary>
        public PointF GetEnd()
        {
            return this.endPoint;
        }

        /// <summary>
        /// Angle of the arc's first end, seen from the centre, in degrees; the arc runs
        /// counter-clockwise from there by the sweep angle.
        /// </summary>
        public float GetStartAngle()
        {
            return this.startAngle;
        }

        public float GetSweepAngle()
        {
            return this.sweepAngle;
        }

        /// <summary>
        /// True for a zero, negative or NaN radius, since the test is "not greater than zero".
        /// </summary>
        public bool IsLine()
        {
            return !(this.radius > 0f);
        }

        public float GetMaxRadius()
        {
            return this.maxRadius;
        }

        /// <summary>
        /// Only positions move; radius and the start and sweep angles are unaffected by a
        /// translation.
        /// </summary>
        public void Translate(Vector2 offset)
        {
            this.center.X += offset.GetX();
            this.center.Y += offset.GetY();
            this.startPoint.X += offset.GetX();
            this.startPoint.Y += offset.GetY();
            this.endPoint.X += offset.GetX();
            this.endPoint.Y += offset.GetY();
        }

        /// <summary>
        /// Rounds the corner with a handle of the given length, at most the shorter edge. False
        /// (and no arc) for a corner that cannot be rounded.
        /// </summary>
        private bool SetHandle(ArcParameters corner, float handle)
        {
            // The handle is measured from the corner along each edge, and !(handle > 0f) also
            // rejects NaN. Example for a right angle (tangentHalfAngle 1, scale about 1.414) with
            // neighbours 10 and 4 away: a handle of 6 is cut to 4. That gives radius 4, maxRadius
            // 4, tangent points 4 along each edge and a centre about 5.66 from the corner.
            if (float.IsNaN(corner.scale) || corner.IsDegenerate() || !(handle > 0f))
            {
                this.radius = 0f;
                return false;
            }
            // longest is the shorter edge length, because both tangent points must stay on their
            // edges.
            float longest = Math.Min(corner.previousLength, corner.nextLength);
            // maxRadius is taken before clamping, as the radius the largest allowed handle would
            // give.
            this.maxRadius = longest * corner.tangentHalfAngle;
            if (handle > longest)
            {
                handle = longest;
            }
            this.radius = handle * corner.tangentHalfAngle;
            this.angle = corner.halfAngle * 180f / (float)Math.PI;
            // Adding the two unit directions gives the bisector. It cannot be zero here, because
            // edges pointing opposite ways were already turned away as near-straight.
            PointF bisector = new PointF(corner.previousDirection.X + corner.nextDirection.X, corner.previousDirection.Y + corner.nextDirection.Y);
            float length = (float)Math.Sqrt(bisector.X * bisector.X + bisector.Y * bisector.Y);
            float distance = handle * corner.scale;
            this.center = new PointF(corner.center.X + bisector.X / length * distance, corner.center.Y + bisector.Y / length * distance);
            this.startPoint = new PointF(corner.center.X + corner.previousDirection.X * handle, corner.center.Y + corner.previousDirection.Y * handle);
            this.endPoint = new PointF(corner.center.X + corner.nextDirection.X * handle, corner.center.Y + corner.nextDirection.Y * handle);
            this.startAngle = corner.startAngle;
            this.sweepAngle = corner.supplementAngle;
            return true;
        }

        /// <summary>
        /// Rounds the corner with radius, cut down to the largest the corner allows.
        /// </summary>
        public bool TrySetRadius(ArcParameters corner, float radius)
        {
            // Checking for degeneracy first keeps tangentHalfAngle positive for the division. A
            // radius of zero or less becomes a handle that SetHandle rejects.
            if (corner.IsDegenerate() || float.IsNaN(corner.scale))
            {
                this.radius = 0f;
                return false;
            }
            return SetHandle(corner, radius / corner.tangentHalfAngle);
        }

        /// <summary>
        /// Same as TrySetRadius with the result dropped; GetRadius or IsLine shows afterwards
        /// whether rounding took place.
        /// </summary>
        public void ApplyRadius(ArcParameters corner, float radius)
        {
            TrySetRadius(corner, radius);
        }

        /// <summary>
        /// Rounds the corner so that the arc passes the point's place on the corner's bisector.
        /// </summary>
        public bool FitThrough(ArcParameters corner, PointF point)
        {
            if (corner.IsDegenerate() || float.IsNaN(corner.scale))
            {
                this.radius = 0f;
                return false;
            }
            PointF bisector = new PointF(corner.previousDirection.X + corner.nextDirection.X, corner.previousDirection.Y + corner.nextDirection.Y);
            float length = (float)Math.Sqrt(bisector.X * bisector.X + bisector.Y * bisector.Y);
            // Only the point's distance along the bisector counts, not its sideways offset. For a
            // right angle, scale − tangentHalfAngle is about 0.414, so a point 1 from the corner
            // gives a handle and radius of about 2.414. Points behind the corner give a handle of
            // zero or less, so no arc is made.
            float along = ((point.X - corner.center.X) * bisector.X + (point.Y - corner.center.Y) * bisector.Y) / length;
            // The arc crosses the bisector at handle × (scale − tangentHalfAngle) from the corner.
            return SetHandle(corner, along / (corner.scale - corner.tangentHalfAngle));
        }
    }

    public sealed class PointIndexer
    {
        private readonly PointCollection owner;

        public PointIndexer(PointCollection owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Rounds corner index with radius; no rounding where the corner does not allow it.
        /// </summary>
        public void SetCornerRadius(int index, float radius)
        {
            // The fillet is created before ComputeArc runs. ComputeArc measures from the raw
            // vertex and reads only the neighbours' fillets, so the new one does not change the
            // result. If rounding fails, the empty fillet stays stored with radius 0, which
            // FindSegment ignores.
            SegmentData segment = this.owner.GetOrCreateSegment(index);
            if (segment != null)
            {
                segment.TrySetRadius(ComputeArc(index, this.owner), radius);
            }
        }
    }

    /// <summary>
    /// A position that stands in for the vertex at index. It is a class, so every holder sees
    /// changes made to it.
    /// </summary>
    public sealed class Endpoint
    {
        public int index;
        public PointF point;

        public Endpoint(int index, PointF point)
        {
            this.index = index;
            this.point = point;
        }

        public Endpoint(Endpoint other)
        {
            this.index = other.index;
            this.point = other.point;
        }
    }

    /// <summary>
    /// Held by value in the list, so an entry is changed by storing a new one.
    /// </summary>
    private struct PointEntry
    {
        public SegmentData segment;
        public PointF point;

        public PointEntry(PointF point)
        {
            this.segment = null;
            this.point = point;
        }

        public PointEntry(SegmentData segment, PointF point)
        {
            this.segment = segment;
            this.point = point;
        }

        /// <summary>
        /// The fillet is copied into a new SegmentData, so the two entries never share one.
        /// </summary>
        public PointEntry(PointEntry other)
        {
            if (other.segment == null)
            {
                this.segment = null;
            }
            else
            {
                this.segment = new SegmentData(other.segment);
            }
            this.point = other.point;
        }

        /// <summary>
        /// Only the point is compared, so IndexOf, Contains and Remove ignore fillets; the hash
        /// uses the point as well, to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            PointEntry other = (PointEntry) obj;
            return this.point.Equals(other.point);
        }

        public override int GetHashCode()
        {
            return this.point.GetHashCode();
        }
    }

    /// <summary>
    /// Corner measurements from ComputeArc. center is the corner vertex, the directions are unit
    /// vectors toward each neighbour and the lengths are the distances to them. tangentHalfAngle
    /// and scale are tan and 1/cos of halfAngle. startAngle and supplementAngle are the arc's start
    /// and sweep in degrees. The two edge angles are in radians after any 2π adjustment.
    /// </summary>
    public struct ArcParameters
    {
        public float tangentHalfAngle;
        public float halfAngle;
        public float startAngle;
        public float supplementAngle;
        public PointF previousDirection;
        public PointF nextDirection;
        public PointF center;
        public float previousLength;
        public float nextLength;
        public float scale;
        public double previousAngle;
        public double nextAngle;

        /// <summary>
        /// A corner too straight to round.
        /// </summary>
        public bool IsDegenerate()
        {
            // tangentHalfAngle is 0 when both edges point the same way and NaN for near-straight
            // corners, so both count as degenerate.
            return float.IsNaN(this.tangentHalfAngle) || !(this.tangentHalfAngle > 0f);
        }
    }
}
