namespace Rebex.Net
{
	/// <summary>
	/// The extended part of a derived key that a TlsSession keeps beside each direction's key bytes
	/// (its SDKEx/CDKEx, read back through ServerDerivedKeyEx/ClientDerivedKeyEx). TlsSession is its only user: no caller reads
	/// a member of it, and the sessions TlsSocket makes carry no keys (SslStream keeps them).
	/// </summary>
	internal sealed class DerivedKeyExtension
	{
	}
}
