/// <summary>Represents a point with X and Y coordinates and an optional Z coordinate and measure.</summary>
internal abstract class SpatialPoint : CurveBase
{
	#region Coordinates

	/// <summary>When implemented in a derived class, gets the X coordinate of this <see cref="SpatialPoint"/>.</summary>
	///
	/// <returns>The X coordinate of this <see cref="SpatialPoint"/>.</returns>
	public abstract double X();

	/// <summary>When implemented in a derived class, gets the Y coordinate of this <see cref="SpatialPoint"/>.</summary>
	///
	/// <returns>The Y coordinate of this <see cref="SpatialPoint"/>.</returns>
	public abstract double Y();

	/// <summary>When implemented in a derived class, gets the Z coordinate of this <see cref="SpatialPoint"/>.</summary>
	///
	/// <returns>The Z coordinate of this <see cref="SpatialPoint"/>, or <c>null</c> if it has none.</returns>
	public abstract double? Z();

	/// <summary>When implemented in a derived class, gets the measure of this <see cref="SpatialPoint"/>.</summary>
	///
	/// <returns>The measure of this <see cref="SpatialPoint"/>, or <c>null</c> if it has none.</returns>
	public abstract double? M();

	#endregion

	#region Constructors

	/// <summary>Initializes a new instance of the <see cref="SpatialPoint"/> class.</summary>
	///
	/// <param name="info">The geometry information of this <see cref="SpatialPoint"/>.</param>
	/// <param name="component">The component passed on to the base class.</param>
	protected SpatialPoint(GeometryInfo info, ComponentBase component) : base(info, component) { }

	#endregion // Constructors

	#region Methods

	/// <summary>Creates a <see cref="SpatialPoint"/> for the specified coordinates (x, y).</summary>
	///
	/// <param name="x">The x, or horizontal, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="y">The y, or vertical, coordinate of this <see cref="SpatialPoint"/>.</param>
	///
	/// <returns>The <see cref="SpatialPoint"/> at the specified coordinates (x, y).</returns>
	public static SpatialPoint Create2D(double x, double y) => CreateFromCoordinates(GeometryInfo.owr, x, y, null, null);

	/// <summary>Creates a <see cref="SpatialPoint"/> for the specified coordinates (x, y, z).</summary>
	///
	/// <param name="x">The x, or horizontal, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="y">The y, or vertical, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="z">The z, or depth, coordinate of this <see cref="SpatialPoint"/>, or <c>null</c> for none.</param>
	///
	/// <returns>The <see cref="SpatialPoint"/> at the specified coordinates (x, y, z).</returns>
	public static SpatialPoint Create3D(double x, double y, double? z) => CreateFromCoordinates(GeometryInfo.owr, x, y, z, null);

	/// <summary>Creates a <see cref="SpatialPoint"/> for the specified coordinates (x, y, z) and measure.</summary>
	///
	/// <param name="x">The x, or horizontal, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="y">The y, or vertical, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="z">The z, or depth, coordinate of this <see cref="SpatialPoint"/>, or <c>null</c> for none.</param>
	/// <param name="m">The measure of this <see cref="SpatialPoint"/>, or <c>null</c> for none.</param>
	///
	/// <returns>The <see cref="SpatialPoint"/> at the specified coordinates (x, y, z) with the specified measure.</returns>
	public static SpatialPoint CreateMeasured(double x, double y, double? z, double? m) => CreateFromCoordinates(GeometryInfo.owr, x, y, z, m);

	/// <summary>Creates a <see cref="SpatialPoint"/> for the specified coordinates (x, y, z) and measure.</summary>
	///
	/// <param name="info">The geometry information of this <see cref="SpatialPoint"/>.</param>
	/// <param name="x">The x, or horizontal, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="y">The y, or vertical, coordinate of this <see cref="SpatialPoint"/>.</param>
	/// <param name="z">The z, or depth, coordinate of this <see cref="SpatialPoint"/>, or <c>null</c> for none.</param>
	/// <param name="m">The measure of this <see cref="SpatialPoint"/>, or <c>null</c> for none.</param>
	///
	/// <returns>The <see cref="SpatialPoint"/> at the specified coordinates (x, y, z) with the specified measure.</returns>
	public static SpatialPoint CreateFromCoordinates(GeometryInfo info, double x, double y, double? z, double? m)
	{
		// The source is fed in this order: geometry info, the Point type, then one vertex holding
		// all four values, followed by two more source calls; the built result is read from the
		// pipeline, not the source.
		PipelineSet pipeline = PipelineSet.taf();
		ReadSource source = pipeline.__n46f126b138beba2f8e1f7139();
		source.__na4bf621c01ad100b7f22ffb4(info);
		source.__n6402a9393a3e61ff1cf579da(GeometryType.Point);
		source.__nc14d460383fff14b7ccb4167(new Vertex(x, y, z, m));
		source.__n5410819886a4e0da9e4a33dc();
		source.__ncef3574f31ceedbaf56dcf49();
		// The cast throws InvalidCastException if the pipeline returns any other geometry.
		return (SpatialPoint)pipeline.__n1547f192ddb2e5a420ec76f9();
	}

	/// <summary>Indicates if this <see cref="SpatialPoint"/> is equal to another <see cref="SpatialPoint"/>.</summary>
	///
	/// <param name="other">A <see cref="SpatialPoint"/>.</param>
	///
	/// <returns><see langword="true"/> if the points are equal; otherwise <see langword="false"/>.</returns>
	public bool IsEqualTo(SpatialPoint other)
	{
		// A non-null answer from agos decides equality; only a null answer falls back to comparing
		// coordinates, which reads other's members, so other must not be null on that path.
		bool? result = agos(other);
		// Z and M use lifted comparison: null equals null but not 0, so (1, 2, null) and (1, 2, 0)
		// differ. Any NaN coordinate makes the fallback false, even against itself.
		if (result == null)
			return ((X() == other.X() && Y() == other.Y()) && (Z() == other.Z() && M() == other.M()));

		return result ?? false;
	}

	/// <summary>
	///     Returns a value indicating whether this instance is equal to a specified <see cref="object"/>.
	/// </summary>
	///
	/// <param name="obj">An object to compare to this instance.</param>
	///
	/// <returns>
	///     <see langword="true"/> if <paramref name="obj"/> is a <see cref="SpatialPoint"/> and has the same value as this instance;
	///     otherwise, <see langword="false"/>.
	/// </returns>
	public override bool Equals(object obj) => IsEqualTo(obj as SpatialPoint);

	/// <summary>Indicates the hash code value for this <see cref="SpatialPoint"/> instance.</summary>
	///
	/// <returns>A 32-bit integer that is the hash code for this <see cref="SpatialPoint"/>.</returns>
	public override int GetHashCode()
	{
		GeometryInfo info = __ne3278524f73d420b9bf48ffa();
		// Missing Z or M hashes as 0, so (1, 2, null, null) and (1, 2, 0, 0) share the array {1,
		// 2, 0, 0}; the collision is allowed since Equals still tells them apart. X and Y become 0
		// whenever __nf9a38adaf23744307ba10779 is true.
		double[] values = new double[]
		{
			__nf9a38adaf23744307ba10779() ? 0 : X(),
			__nf9a38adaf23744307ba10779() ? 0 : Y(),
			Z() ?? 0,
			M() ?? 0
		};

		// Changing what goes into the array must keep points that IsEqualTo finds equal hashing
		// the same.
		return agor(info, values);
	}

	#endregion // Methods
}
