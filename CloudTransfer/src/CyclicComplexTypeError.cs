/// <summary>
/// Error carrying one diagnostic with the cyclic-complex code, a localized message built from the
/// encountered string, and the given location.
/// </summary>
sealed class CyclicComplexTypeError : EdmError
{
	public CyclicComplexTypeError(string encounteredString, ContainerRef location) : base(encounteredString, new Diagnostic[] { new Diagnostic(location, ErrorCodes.BadCyclicComplex, MessageFormatter.LocalizedMessage246(encounteredString)) })
	{
	}
}
