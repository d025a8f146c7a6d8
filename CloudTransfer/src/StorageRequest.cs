using System;
using System.IO;
using System.Net;

/// <summary>Request to the storage service with the callbacks that build, sign and process it.</summary>
internal sealed class StorageRequest<T0> : RequestBase<T0>
{
    public Stream requestStream;

    public Stream responseStream;

    public bool bufferRequest;

    public bool bufferResponse;

    /// <summary>The stream of the request.</summary>
    private Stream stream;

    public Func<Uri, RequestOptions, int?, EntitySetBase, HttpWebRequest> buildRequest;

    public Action<HttpWebRequest, EntitySetBase> signRequest;

    public Action<HttpWebRequest, EntitySetBase> prepareRequest;

    public Func<StorageRequest<T0>, HttpWebResponse, Exception, EntitySetBase, T0> handleError;

    public Func<StorageRequest<T0>, HttpWebResponse, EntitySetBase, T0> processResponse;

    private Stream innerStream;

    /// <summary>Creates a request.</summary>
    /// <param name="target">The target that resolves the request URI.</param>
    /// <param name="requestUri">The request URI to use.</param>
    public StorageRequest(RequestTarget target, Uri requestUri)
        : this(target, requestUri, null)
    {
    }

    public long? length;

    /// <summary>Creates a request.</summary>
    /// <param name="target">The target that resolves the request URI.</param>
    /// <param name="requestUri">The request URI to use.</param>
    /// <param name="options">The request options.</param>
    public StorageRequest(RequestTarget target, Uri requestUri, RequestOptions options)
    {
        // The URI is resolved through the target once, at construction.
        this.requestUri = target.ResolveUri(requestUri);
        this.options = options;
    }

    public Stream GetInnerStream()
    {
        return this.innerStream;
    }

    public void SetInnerStream(Stream value)
    {
        this.innerStream = value;
    }

    public Stream GetStream()
    {
        return this.stream;
    }

    public void SetStream(Stream value)
    {
        // A wrapped stream is also recorded as the inner stream. For any other stream the inner
        // stream keeps its previous value.
        WrappedStream wrapped = value as WrappedStream;
        if (wrapped != null)
        {
            this.SetInnerStream(wrapped);
        }

        this.stream = value;
    }
}
