/*
 * Helpers that attach a log writer to a socket factory and resolve a host name to an ordered
 * address list. WithLogWriter returns a new Proxy for a null factory and a modified clone for a
 * Proxy, so the caller's object is left unchanged; any other factory is returned as it is.
 * ResolveHost uses the endpoint from HostAddressHelper.GetEndPoint when there is one, and
 * otherwise does a lookup that lists IPv4 addresses before IPv6.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;


namespace Rebex.Net
{
        internal static class SocketFactoryHelper
        {
                public static ISocketFactory WithLogWriter( ISocketFactory factory, ILogWriter logWriter )
                {
                        Proxy proxy;
                        if( factory == null )
                        {
                                proxy = new Proxy();
                                proxy.LogWriter = logWriter;
                                return proxy;
                        }
                        proxy = factory as Proxy;
                        if( proxy != null )
                        {
                                proxy = proxy.Clone();
                                proxy.LogWriter = logWriter;
                                return proxy;
                        }
                        // Factories that are not a Proxy are returned without the log writer.
                        return factory;
                }
                /// <summary>
                /// Calls the constructor that matches the given arguments.
                /// </summary>
                private static object CreateInstance( Type type, params object[] args )
                {
                        return Activator.CreateInstance( type, args );
                }
                /// <summary>
                /// Two stable passes: [v6a, v4a, v6b, v4b] becomes [v4a, v4b, v6a, v6b]; addresses
                /// of any other family are dropped.
                /// </summary>
                private static IList<IPAddress> OrderAddresses( IPHostEntry entry )
                {
                        List<IPAddress> addresses = new List<IPAddress>();
                        for( int i = 0; i < entry.AddressList.Length; i++ )
                        {
                                IPAddress address = entry.AddressList[ i ];
                                if( address.AddressFamily == AddressFamily.InterNetwork )
                                {
                                        addresses.Add( address );
                                }
                        }
                        for( int j = 0; j < entry.AddressList.Length; j++ )
                        {
                                IPAddress address = entry.AddressList[ j ];
                                if( address.AddressFamily == AddressFamily.InterNetworkV6 )
                                {
                                        addresses.Add( address );
                                }
                        }
                        return addresses;
                }
                /// <summary>
                /// When GetEndPoint returns an endpoint for the host and port, its address is
                /// returned alone and no lookup is done.
                /// </summary>
                public static IList<IPAddress> ResolveHost( string host, int port )
                {
                        IPEndPoint endPoint = HostAddressHelper.GetEndPoint( host, port );
                        if( endPoint != null )
                        {
                                IPAddress[] single = new IPAddress[ 1 ];
                                single[ 0 ] = endPoint.Address;
                                return single;
                        }
                        try
                        {
                                IPHostEntry entry = HostAddressHelper.GetHostEntry( host );
                                IList<IPAddress> addresses = OrderAddresses( entry );
                                if( addresses.Count == 0 )
                                {
                                        // An empty filtered list raises a SocketException, which
                                        // the catch below wraps like any other lookup failure.
                                        throw new SocketException( 11001 );
                                }
                                return addresses;
                        }
                        catch( Exception ex )
                        {
                                // Every failure inside the try becomes a ProxySocketException with
                                // NameResolutionFailure status, a prefixed message and the
                                // original as its inner exception.
                                throw new ProxySocketException( "Unable to resolve host name: " + ex.Message, ProxySocketExceptionStatus.NameResolutionFailure, ex );
                        }
                }
        }
}
