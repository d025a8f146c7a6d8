/*
 * Assembles TGeometry values from nested calls: BeginGeometry opens a node in a tree of
 * GeometryNode objects, AddPointToBuffer and AddPoint collect points in a shared buffer, and
 * CloseSegment turns that buffer into a point or line-string child. EndGeometry builds the open
 * node's value from its children and climbs to the parent, so each BeginGeometry must be matched
 * by one EndGeometry. When the root ends, registered handlers receive its value, and GetResult
 * returns it until the next root is begun.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Constructs geometries from a sequence of geometry events.
/// </summary>
/// <typeparam name="TGeometry">The type of geometry to create.</typeparam>
internal abstract class GeometryBuilder<TGeometry> : GeometryHandlerBase
    where TGeometry : class, FeatureBase
{
    #region Fields

    /// <summary>
    /// Points of the segment being built; null between segments, created by AddPointToBuffer and
    /// cleared by CloseSegment and Reset.
    /// </summary>
    private List<TGeometry> coordinateList;

    /// <summary>
    /// Node currently open for children; null when no geometry is in progress, so the next
    /// BeginGeometry starts a new root.
    /// </summary>
    private GeometryNode currentGeometry;

    /// <summary>
    /// Node most recently ended by EndGeometry; once the root ends this holds the finished tree,
    /// read by GetResult and the completion handlers.
    /// </summary>
    private GeometryNode previousGeometry;

    private event Action<TGeometry> completed;

    #endregion Fields

    protected GeometryBuilder()
    {
    }

    #region Methods

    /// <summary>
    /// Creates a point geometry.
    /// </summary>
    /// <param name="point">if set<c>true</c> a standalone point is created.</param>
    /// <param name="coordinate1">The coordinate1.</param>
    /// <param name="coordinate2">The coordinate2.</param>
    /// <param name="measure">The measure.</param>
    /// <param name="z">The z.</param>
    /// <returns>
    /// A geometry.
    /// </returns>
    protected abstract TGeometry CreatePoint(bool point, double coordinate1, double coordinate2, double? measure, double? z);

    /// <summary>
    /// Creates a geometry from its parts.
    /// </summary>
    /// <param name="geometryType">Type of the geometry.</param>
    /// <param name="coordinateList">The parts.</param>
    /// <returns>
    /// A geometry.
    /// </returns>
    protected abstract TGeometry CreateGeometry(GeometryType geometryType, IEnumerable<TGeometry> coordinateList);

    /// <summary>
    /// Adds a handler that is called when a geometry is complete.
    /// </summary>
    /// <param name="handler">The handler.</param>
    public void AddCompletedHandler(Action<TGeometry> handler)
    {
        this.completed += handler;
    }

    /// <summary>
    /// Removes a completion handler.
    /// </summary>
    /// <param name="handler">The handler.</param>
    public void RemoveCompletedHandler(Action<TGeometry> handler)
    {
        this.completed -= handler;
    }

    /// <summary>
    /// Gets the completed geometry.
    /// </summary>
    /// <returns>The completed geometry.</returns>
    public TGeometry GetResult()
    {
        // Fails while a root is still open: after a nested node ends, previousGeometry has a
        // parent, and after BeginGeometry of a new root it is null.
        if (this.previousGeometry == null || this.previousGeometry.GetValue() == null || this.previousGeometry.GetParent() != null)
        {
            throw new InvalidOperationException(Messages.ResultNotAvailable());
        }

        return this.previousGeometry.GetValue();
    }

    public override bool IsCurveSupported()
    {
        return typeof(CurveBase).IsAssignableFrom(typeof(TGeometry));
    }

    internal override void AddPoint(double coordinate1, double coordinate2, double? measure, double? z)
    {
        // Unlike AddPointToBuffer this does not create the buffer, so a segment's first point must
        // come through AddPointToBuffer.
        this.coordinateList.Add(this.CreatePoint(false, coordinate1, coordinate2, measure, z));
    }

    internal override void AddPointToBuffer(double coordinate1, double coordinate2, double? measure, double? z)
    {
        if (this.coordinateList == null)
        {
            this.coordinateList = new List<TGeometry>();
        }

        this.coordinateList.Add(this.CreatePoint(false, coordinate1, coordinate2, measure, z));
    }

    internal override void BeginGeometry(GeometryType geometryType)
    {
        if (this.currentGeometry == null)
        {
            GeometryNode root = new GeometryNode();
            root.SetGeometryType(geometryType);
            this.currentGeometry = root;
            // Clearing the last result makes GetResult throw until this new root is ended.
            this.previousGeometry = null;
            return;
        }

        // Nested geometry: attach a child and descend, so the matching EndGeometry returns to this
        // node.
        this.currentGeometry = this.currentGeometry.AddChild(geometryType);
    }

    internal override void CloseSegment()
    {
        // One buffered point becomes a Point child; any other count, zero included, becomes a
        // LineString child, e.g. three points give one three-point line string.
        if (this.coordinateList.Count == 1)
        {
            GeometryNode point = this.currentGeometry.AddChild(GeometryType.Point);
            point.SetValue(this.coordinateList[0]);
        }
        else
        {
            GeometryNode line = this.currentGeometry.AddChild(GeometryType.LineString);
            line.SetValue(this.CreateGeometry(GeometryType.LineString, this.coordinateList));
        }

        this.coordinateList = null;
    }

    internal override void EndGeometry()
    {
        switch (this.currentGeometry.GetGeometryType())
        {
            case GeometryType.Point:
                // A point takes its first child's value, or an empty point with NaN coordinates
                // and no measure or z when no segment was closed under it.
                this.currentGeometry.SetValue(this.currentGeometry.GetChildren().Count > 0 ? this.currentGeometry.GetChildren()[0].GetValue() : this.CreatePoint(true, double.NaN, double.NaN, null, null));
                break;
            case GeometryType.LineString:
                this.currentGeometry.SetValue(this.currentGeometry.GetChildren().Count > 0 ? this.currentGeometry.GetChildren()[0].GetValue() : this.CreateGeometry(GeometryType.LineString, new TGeometry[0]));
                break;
            case GeometryType.Polygon:
            case GeometryType.MultiPoint:
            case GeometryType.MultiLineString:
            case GeometryType.MultiPolygon:
            case GeometryType.Collection:
                // Polygons and collections are built from the values of all child nodes in order,
                // e.g. a multipoint from its point children.
                this.currentGeometry.SetValue(this.CreateGeometry(this.currentGeometry.GetGeometryType(), this.currentGeometry.GetChildren().Select(node => node.GetValue())));
                break;
            case GeometryType.FullGlobe:
                this.currentGeometry.SetValue(this.CreateGeometry(GeometryType.FullGlobe, new TGeometry[0]));
                break;
        }

        // Climbing first matters: the completion check below looks at the parent, which is null
        // only after the root ends.
        this.MoveToParent();
        this.RaiseCompletedIfDone();
    }

    internal override void Reset()
    {
        // The last finished result in previousGeometry and the completion handlers are kept.
        this.currentGeometry = null;
        this.coordinateList = null;
    }

    private void RaiseCompletedIfDone()
    {
        if (this.currentGeometry == null && this.completed != null)
        {
            // At this point previousGeometry is the root just ended.
            this.completed.Invoke(this.previousGeometry.GetValue());
        }
    }

    private void MoveToParent()
    {
        this.previousGeometry = this.currentGeometry;
        this.currentGeometry = this.currentGeometry.GetParent();
    }

    #endregion Methods

    /// <summary>
    /// A node in the tree of geometries under construction.
    /// </summary>
    private sealed class GeometryNode
    {
        private List<GeometryNode> children;

        private TGeometry value;

        private GeometryNode parent;

        private GeometryType geometryType;

        public GeometryNode()
        {
            this.SetChildren(new List<GeometryNode>());
        }

        public List<GeometryNode> GetChildren()
        {
            return this.children;
        }

        private void SetChildren(List<GeometryNode> children)
        {
            this.children = children;
        }

        public TGeometry GetValue()
        {
            return this.value;
        }

        public void SetValue(TGeometry value)
        {
            this.value = value;
        }

        public GeometryNode GetParent()
        {
            return this.parent;
        }

        private void SetParent(GeometryNode parent)
        {
            this.parent = parent;
        }

        public GeometryType GetGeometryType()
        {
            return this.geometryType;
        }

        public void SetGeometryType(GeometryType geometryType)
        {
            this.geometryType = geometryType;
        }

        /// <summary>
        /// Links the new node both ways and sets its type; its value stays unset until CloseSegment
        /// or EndGeometry fills it.
        /// </summary>
        internal GeometryNode AddChild(GeometryType geometryType)
        {
            GeometryNode child = new GeometryNode();
            child.SetParent(this);
            child.SetGeometryType(geometryType);

            GeometryNode newChild = child;
            this.GetChildren().Add(newChild);
            return newChild;
        }
    }
}
