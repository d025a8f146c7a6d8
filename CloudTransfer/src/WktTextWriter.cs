/*
 * Writes geometries as text to a TextWriter, driven by base-class callbacks that begin geometries,
 * add points or vertices, mark empties and end geometries. A stack of open geometry types decides
 * the output. Type names are written only for top-level geometries and members of a collection,
 * children of multi-types and collections get a prefix, and the closing string depends on whether
 * any vertex or child was written. Shared flags carry state between calls: the SRID block is
 * written once until Reset, and others track vertices of the current geometry and finished
 * children. Z and M are written when present unless skipZM is set.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class WktTextWriter : GeometryWriterBase
{
    /// <summary>
    /// When true, every position is written as x and y only.
    /// </summary>
    private bool skipZM;
    private TextWriter writer;
    /// <summary>
    /// The top entry is the geometry currently receiving vertices; the entry below it is its
    /// parent.
    /// </summary>
    private Stack<GeometryType> typeStack;
    private bool sridWritten;
    private bool vertexWritten;
    /// <summary>
    /// Every finished geometry sets this flag, and writing a multi-type or collection name clears
    /// it, so the next child can tell whether it is the first.
    /// </summary>
    private bool childWritten;

    public WktTextWriter(TextWriter writer) : this(writer, false)
    {
    }

    public WktTextWriter(TextWriter writer, bool skipZM)
    {
        this.skipZM = skipZM;
        this.writer = writer;
        this.typeStack = new Stack<GeometryType>();
        // Uses the same reset that Reset performs, so one instance can be reused for successive
        // geometries on the same TextWriter.
        this.ClearState();
    }

    protected override Vertex WritePoint(Vertex vertex)
    {
        // Writes the string that WriteVertex uses between vertices, then the position, without
        // changing vertexWritten.
        this.WriteOpenedPosition(vertex.GetLongitude(), vertex.GetLatitude(), vertex.GetZ(), vertex.GetM());
        return vertex;
    }

    protected override Coordinate WritePoint(Coordinate coordinate)
    {
        this.WriteOpenedPosition(coordinate.GetX(), coordinate.GetY(), coordinate.GetZ(), coordinate.GetM());
        return coordinate;
    }

    protected override GeometryType BeginGeometry2(GeometryType type)
    {
        this.StartGeometry(type);
        return type;
    }

    protected override GeometryType BeginGeometry(GeometryType type)
    {
        this.StartGeometry(type);
        return type;
    }

    protected override Vertex AddVertex(Vertex vertex)
    {
        this.WriteVertex(vertex.GetLongitude(), vertex.GetLatitude(), vertex.GetZ(), vertex.GetM());
        return vertex;
    }

    protected override Coordinate AddVertex(Coordinate coordinate)
    {
        this.WriteVertex(coordinate.GetX(), coordinate.GetY(), coordinate.GetZ(), coordinate.GetM());
        return coordinate;
    }

    protected override void WriteEmpty()
    {
        this.WriteClosing();
    }

    protected override void EndGeometry()
    {
        this.FinishGeometry();
    }

    protected override void EndGeometry2()
    {
        this.FinishGeometry();
    }

    protected override GeometryInfo SetGeometryInfo(GeometryInfo info)
    {
        this.WriteSrid(info);
        return info;
    }

    protected override void Reset()
    {
        this.ClearState();
    }

    private void WriteSrid(GeometryInfo info)
    {
        // Later SetGeometryInfo calls write nothing until ClearState runs, even if the SRID
        // differs.
        if (!this.sridWritten)
        {
            this.writer.Write(StringLookup.GetString(-588466468));
            this.writer.Write(StringLookup.GetString(-588463512));
            this.writer.Write(info.GetSrid());
            this.writer.Write(StringLookup.GetString(-588463520));
            this.sridWritten = true;
        }
    }

    private void ClearState()
    {
        this.vertexWritten = false;
        this.typeStack.Clear();
        this.childWritten = false;
        this.sridWritten = false;
    }

    private void StartGeometry(GeometryType type)
    {
        // With no open geometry, the parent is treated as Unknown, meaning top level.
        GeometryType parent = (this.typeStack.Count == 0) ? GeometryType.Unknown : this.typeStack.Peek();
        // Children of multi-types and collections are preceded by one string if they are the first
        // child and by another if a sibling has already finished.
        if ((parent == GeometryType.MultiPoint) || (parent == GeometryType.MultiLineString) || (parent == GeometryType.MultiPolygon) || (parent == GeometryType.Collection))
        {
            this.writer.Write(this.childWritten ? StringLookup.GetString(-588468332) : StringLookup.GetString(-588468340));
        }
        // A type name is written only at top level or inside a collection; members of a multi-type
        // rely on the parent's name.
        if ((parent == GeometryType.Unknown) || (parent == GeometryType.Collection))
        {
            this.WriteTypeName(type);
        }
        this.vertexWritten = false;
        // The push comes after the parent lookup, so the checks above see the enclosing geometry
        // rather than this one.
        this.typeStack.Push(type);
    }

    private void WriteOpenedPosition(double x, double y, double? z, double? m)
    {
        this.writer.Write(StringLookup.GetString(-588468332));
        this.WritePosition(x, y, z, m);
    }

    private void WriteClosing()
    {
        this.writer.Write(StringLookup.GetString(-588468323));
    }

    private void WriteTypeName(GeometryType type)
    {
        switch (type)
        {
            case GeometryType.Point:
                this.writer.Write(StringLookup.GetString(-588396491));
                break;

            case GeometryType.LineString:
                this.writer.Write(StringLookup.GetString(-588396543));
                break;

            case GeometryType.Polygon:
                this.writer.Write(StringLookup.GetString(-588396522));
                break;

            case GeometryType.Collection:
                // Clears the child flag so the first member of this container gets the first-child
                // prefix.
                this.childWritten = false;
                this.writer.Write(StringLookup.GetString(-588396322));
                break;

            case GeometryType.MultiPoint:
                this.childWritten = false;
                this.writer.Write(StringLookup.GetString(-588396320));
                break;

            case GeometryType.MultiLineString:
                this.childWritten = false;
                this.writer.Write(StringLookup.GetString(-588396303));
                break;

            case GeometryType.MultiPolygon:
                this.childWritten = false;
                this.writer.Write(StringLookup.GetString(-588396341));
                break;

            case GeometryType.FullGlobe:
                this.writer.Write(StringLookup.GetString(-588396361));
                break;

            default:
                break;
        }
        // Every type except FullGlobe, including unlisted ones that hit the default case, gets
        // this trailing string; an Unknown type writes only that string.
        if (type != GeometryType.FullGlobe)
        {
            this.writer.Write(StringLookup.GetString(-588396463));
        }
    }

    private void WriteVertex(double x, double y, double? z, double? m)
    {
        // Vertices after the first get a separator. The first vertex of a Polygon gets one more
        // copy of the opening string than the first vertex of other types.
        if (this.vertexWritten)
        {
            this.writer.Write(StringLookup.GetString(-588468332));
        }
        else if (this.typeStack.Peek() == GeometryType.Polygon)
        {
            this.writer.Write(StringLookup.GetString(-588468340));
        }
        this.writer.Write(StringLookup.GetString(-588468340));
        this.vertexWritten = true;
        this.WritePosition(x, y, z, m);
    }

    private void FinishGeometry()
    {
        // The closing depends on the popped type. A Point or LineString writes nothing if a vertex
        // was written and an empty marker otherwise, while Polygons and containers choose between
        // a closing string and that same marker.
        switch (this.typeStack.Pop())
        {
            case GeometryType.Point:
            case GeometryType.LineString:
                if (!this.vertexWritten)
                {
                    this.writer.Write(StringLookup.GetString(-588396409));
                }
                break;

            case GeometryType.Polygon:
                this.writer.Write(this.vertexWritten ? StringLookup.GetString(-588468323) : StringLookup.GetString(-588396409));
                break;

            case GeometryType.MultiPoint:
            case GeometryType.MultiLineString:
            case GeometryType.MultiPolygon:
            case GeometryType.Collection:
                this.writer.Write(this.childWritten ? StringLookup.GetString(-588468323) : StringLookup.GetString(-588396409));
                break;

            case GeometryType.FullGlobe:
                this.writer.Write(StringLookup.GetString(-588468323));
                break;

            default:
                break;
        }
        // Any finished geometry counts as a child for its parent, and flushing pushes the text to
        // the TextWriter after each one.
        this.childWritten = true;
        this.writer.Flush();
    }

    private void WritePosition(double x, double y, double? z, double? m)
    {
        SelectionExtensions.WriteInvariant(this.writer, x);
        this.writer.Write(StringLookup.GetString(-588396463));
        SelectionExtensions.WriteInvariant(this.writer, y);
        // Example: with z null, m 5 and skipZM false, the output is x, separator, y, separator, a
        // placeholder string, separator and 5, so M keeps its fourth place.
        if (!this.skipZM && z.HasValue)
        {
            this.writer.Write(StringLookup.GetString(-588396463));
            SelectionExtensions.WriteInvariant(this.writer, z.Value);
            if (!this.skipZM && m.HasValue)
            {
                this.writer.Write(StringLookup.GetString(-588396463));
                SelectionExtensions.WriteInvariant(this.writer, m.Value);
            }
        }
        else if (!this.skipZM && m.HasValue)
        {
            this.writer.Write(StringLookup.GetString(-588396463));
            this.writer.Write(StringLookup.GetString(-588396397));
            this.writer.Write(StringLookup.GetString(-588396463));
            SelectionExtensions.WriteInvariant(this.writer, m.Value);
        }
    }
}
