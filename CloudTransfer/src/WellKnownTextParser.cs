/*
 * Parses WKT text from a TextReader and replays it as calls on a geometry or geography builder fed
 * from the pipeline. The outer parser only picks the builder and hands the reader, builder and
 * finite flag to a nested worker that owns the tokenizer. The worker reads an optional
 * coordinate-system prefix, then one tagged geometry, recursing through collections and
 * multi-geometries; every shape is bracketed by BeginGeometry and EndGeometry, and each point list
 * by SetCoordinate, AddCoordinate and EndFigure. Malformed input surfaces as FormatException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
///   Reads geometries from a text stream in the Well Known Text (WKT) format.
/// </summary>
internal sealed class WellKnownTextParser : ParserBase<TextReader>
{
	/// <summary>
	/// When true, any Z or M value on a coordinate, number or NULL alike, makes parsing fail.
	/// </summary>
	private bool valuesMustBeFinite;

	/// <summary>
	///   Initializes a new instance of the <see cref="WellKnownTextParser" /> class.
	/// </summary>
	/// <param name="stream">
	///   The target stream.
	/// </param>
	public WellKnownTextParser(StreamBase stream)
		: this(stream, false)
	{
	}

	/// <summary>
	///   Initializes a new instance of the <see cref="WellKnownTextParser" /> class.
	/// </summary>
	/// <param name="stream">
	///   The target stream.
	/// </param>
	/// <param name="valuesMustBeFinite">
	///   A value indicating whether coordinates may carry no Z or M values.
	/// </param>
	public WellKnownTextParser(StreamBase stream, bool valuesMustBeFinite)
		: base(stream)
	{
		this.valuesMustBeFinite = valuesMustBeFinite;
	}

	/// <summary>
	///   Reads a geography from the specified text source.
	/// </summary>
	/// <param name="source">
	///   The source text to be read from.
	/// </param>
	protected override void ReadGeography(TextReader source)
	{
		new TextGeometryParser(source, new GeographyBuilder(this.GetPipeline()), this.valuesMustBeFinite).Run();
	}

	/// <summary>
	///   Reads a geometry from the specified text source.
	/// </summary>
	/// <param name="source">
	///   The source text to be read from.
	/// </param>
	protected override void ReadGeometry(TextReader source)
	{
		new TextGeometryParser(source, new GeometryBuilder2(this.GetPipeline()), this.valuesMustBeFinite).Run();
	}

	/// <summary>
	///   Provides a worker class to read WKT information.
	/// </summary>
	private sealed class TextGeometryParser
	{
		private readonly bool validateValues;

		private readonly Tokenizer lexer;

		private readonly GeometryHandlerBase builder;

		public TextGeometryParser(TextReader source, GeometryHandlerBase builder, bool validateValues)
		{
			// One SqlTokenizer is shared by all parse methods; after Read or Expect consumes a
			// token, its text is taken from GetCurrent.
			this.lexer = new SqlTokenizer(source);
			this.builder = builder;
			this.validateValues = validateValues;
		}

		public void Run()
		{
			// The coordinate-system call must come before any geometry calls on the builder; when
			// no prefix is present it is still made, with null.
			this.ParseSrid();
			this.ParseGeometryUntagged();
		}

		private bool Match(TokenType type, string text)
		{
			return this.lexer.GetCurrent().IsMatch((int)type, text, StringComparison.OrdinalIgnoreCase);
		}

		private bool MoveNext()
		{
			// Skips whitespace tokens; returns false only once input runs out.
			while (this.lexer.AdvanceToken())
			{
				if (!this.lexer.GetCurrent().IsMatch((int)TokenType.WhiteSpace, string.Empty, StringComparison.Ordinal))
				{
					return true;
				}
			}

			return false;
		}

		private void ParseCollection()
		{
			if (!this.ParseEmpty())
			{
				this.Expect(TokenType.LeftParen, null);
				this.ParseGeometryUntagged();

				// Each comma introduces another full tagged geometry, so collections may nest to
				// any depth.
				while (this.Read(TokenType.Comma, null))
				{
					this.ParseGeometryUntagged();
				}

				this.Expect(TokenType.RightParen, null);
			}
		}

		private void ParseLineString()
		{
			if (!this.ParseEmpty())
			{
				this.Expect(TokenType.LeftParen, null);
				// The first point opens the figure via SetCoordinate; later points extend it via
				// AddCoordinate, and EndFigure closes it after the closing parenthesis.
				this.ParseCoordinate(true);

				while (this.Read(TokenType.Comma, null))
				{
					this.ParseCoordinate(false);
				}

				this.Expect(TokenType.RightParen, null);
				this.builder.EndFigure();
			}
		}

		private void ParseMultiple(GeometryType type, Action parseItem)
		{
			if (!this.ParseEmpty())
			{
				this.Expect(TokenType.LeftParen, null);

				// Each item gets its own Begin/EndGeometry pair of the element type, and parseItem
				// handles its own EMPTY or parentheses, so MULTIPOINT((1 2),(3 4)) yields two
				// Point geometries.
				this.builder.BeginGeometry(type);
				parseItem();
				this.builder.EndGeometry();

				while (this.Read(TokenType.Comma, null))
				{
					this.builder.BeginGeometry(type);
					parseItem();
					this.builder.EndGeometry();
				}

				this.Expect(TokenType.RightParen, null);
			}
		}

		private void ParseCoordinate(bool firstCoordinate)
		{
			double x = this.ReadNumber();
			double y = this.ReadNumber();

			double? z;
			// Z and M are optional: a missing value leaves the nullable unset, while a number or
			// the NULL keyword counts as read.
			if (this.ReadDoubleOrNull(out z) && this.validateValues)
			{
				throw new FormatException(Messages.WktValueMustBeFinite());
			}

			double? m;
			if (this.ReadDoubleOrNull(out m) && this.validateValues)
			{
				throw new FormatException(Messages.WktValueMustBeFinite());
			}

			if (firstCoordinate)
			{
				this.builder.SetCoordinate(x, y, z, m);
			}
			else
			{
				this.builder.AddCoordinate(x, y, z, m);
			}
		}

		private void ParsePoint()
		{
			if (!this.ParseEmpty())
			{
				this.Expect(TokenType.LeftParen, null);
				this.ParseCoordinate(true);
				this.Expect(TokenType.RightParen, null);
				this.builder.EndFigure();
			}
		}

		private void ParsePolygon()
		{
			if (!this.ParseEmpty())
			{
				this.Expect(TokenType.LeftParen, null);
				// Each ring is read as a line string, so each ring becomes its own figure.
				this.ParseLineString();

				while (this.Read(TokenType.Comma, null))
				{
					this.ParseLineString();
				}

				this.Expect(TokenType.RightParen, null);
			}
		}

		private void ParseSrid()
		{
			// Accepts a prefix of the form keyword = integer ;, where the keyword text comes from
			// StringLookup; without it only whitespace is consumed and the geometry tag is read
			// next.
			if (this.Read(TokenType.Text, StringLookup.GetString(-588466468)))
			{
				this.Expect(TokenType.Equals, null);
				this.builder.SetCoordinateSystem(this.ReadSridNumber());
				this.Expect(TokenType.Semicolon, null);
			}
			else
			{
				this.builder.SetCoordinateSystem(null);
			}
		}

		private void ParseGeometryUntagged()
		{
			// Running out of tokens before a tag reports an unexpected start with empty text.
			if (!this.MoveNext())
			{
				throw new FormatException(Messages.WktUnexpectedElementStart(string.Empty));
			}

			// Tags compare case-insensitively because the token is upper-cased; FULLGLOBE takes no
			// body, and COLLECTION is accepted as a synonym for GEOMETRYCOLLECTION.
			switch (this.lexer.GetCurrent().GetText().ToUpperInvariant())
			{
				case "POINT":
					this.builder.BeginGeometry(GeometryType.Point);
					this.ParsePoint();
					this.builder.EndGeometry();
					break;
				case "LINESTRING":
					this.builder.BeginGeometry(GeometryType.LineString);
					this.ParseLineString();
					this.builder.EndGeometry();
					break;
				case "POLYGON":
					this.builder.BeginGeometry(GeometryType.Polygon);
					this.ParsePolygon();
					this.builder.EndGeometry();
					break;
				case "MULTIPOINT":
					this.builder.BeginGeometry(GeometryType.MultiPoint);
					this.ParseMultiple(GeometryType.Point, this.ParsePoint);
					this.builder.EndGeometry();
					break;
				case "MULTILINESTRING":
					this.builder.BeginGeometry(GeometryType.MultiLineString);
					this.ParseMultiple(GeometryType.LineString, this.ParseLineString);
					this.builder.EndGeometry();
					break;
				case "MULTIPOLYGON":
					this.builder.BeginGeometry(GeometryType.MultiPolygon);
					this.ParseMultiple(GeometryType.Polygon, this.ParsePolygon);
					this.builder.EndGeometry();
					break;
				case "COLLECTION":
				case "GEOMETRYCOLLECTION":
					this.builder.BeginGeometry(GeometryType.Collection);
					this.ParseCollection();
					this.builder.EndGeometry();
					break;
				case "FULLGLOBE":
					this.builder.BeginGeometry(GeometryType.FullGlobe);
					this.builder.EndGeometry();
					break;
				default:
					throw new FormatException(Messages.WktUnexpectedElementStart(this.lexer.GetCurrent().GetText()));
			}
		}

		private double ReadNumber()
		{
			// A decimal arrives as separate tokens, so the number is rebuilt: tokens 12, period, 5
			// become "12.5" and parse to 12.5 under invariant culture regardless of the current
			// locale.
			StringBuilder numberBuffer = new StringBuilder();
			this.Expect(TokenType.Number, null);
			numberBuffer.Append(this.lexer.GetCurrent().GetText());

			if (this.Read(TokenType.Period, null))
			{
				numberBuffer.Append('.');
				this.Expect(TokenType.Number, null);
				numberBuffer.Append(this.lexer.GetCurrent().GetText());
			}

			return double.Parse(numberBuffer.ToString(), CultureInfo.InvariantCulture);
		}

		private bool ParseEmpty()
		{
			return this.Read(TokenType.Text, "EMPTY");
		}

		private int ReadSridNumber()
		{
			this.Expect(TokenType.Number, null);
			// XmlConvert rejects non-integer or out-of-range text with an exception instead of
			// truncating.
			return XmlConvert.ToInt32(this.lexer.GetCurrent().GetText());
		}

		private bool ReadDoubleOrNull(out double? result)
		{
			StringBuilder numberBuffer = new StringBuilder();
			if (this.Read(TokenType.Number, null))
			{
				numberBuffer.Append(this.lexer.GetCurrent().GetText());
				if (this.Read(TokenType.Period, null))
				{
					numberBuffer.Append('.');
					this.Expect(TokenType.Number, null);
					numberBuffer.Append(this.lexer.GetCurrent().GetText());
				}

				result = double.Parse(numberBuffer.ToString(), CultureInfo.InvariantCulture);
				return true;
			}

			result = null;
			// With neither a number nor NULL, nothing but whitespace is consumed and false is
			// returned, so the caller moves on to the next token.
			return this.Read(TokenType.Text, "NULL");
		}

		/// <summary>
		/// Read peeks and consumes a token only on a match, after skipping whitespace, so it serves
		/// for optional syntax; Expect always advances and throws on a mismatch.
		/// </summary>
		private bool Read(TokenType type, string text)
		{
			IToken current;
			while (this.lexer.TryPeekToken(out current))
			{
				if (current.IsMatch((int)TokenType.WhiteSpace, null, StringComparison.OrdinalIgnoreCase))
				{
					this.lexer.AdvanceToken();
					continue;
				}

				if (current.IsMatch((int)type, text, StringComparison.OrdinalIgnoreCase))
				{
					this.lexer.AdvanceToken();
					return true;
				}

				return false;
			}

			return false;
		}

		private void Expect(TokenType type, string text)
		{
			// The error message reports the expected type and text alongside whatever token is
			// current after the failed advance.
			if (!this.MoveNext() || !this.Match(type, text))
			{
				throw new FormatException(Messages.WktUnexpectedTokenFound(type, text, this.lexer.GetCurrent()));
			}
		}
	}
}
