/*
 * Exception that carries an integer HTTP-style status code beside the usual message and inner
 * exception. The code stays settable after construction.
 */
using System;

namespace PrineMex.ISA
{
	[Serializable]
	public class HttpException : Exception
	{
		public HttpException(int statusCode) => StatusCode = statusCode;

		public HttpException(int statusCode, string message) : base(message) =>
			StatusCode = statusCode;

		public HttpException(int statusCode, string message, Exception inner) : base(message,
			inner) =>
			StatusCode = statusCode;

		public int StatusCode { get; set; }
	}
}
