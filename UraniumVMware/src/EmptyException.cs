using System;

public sealed class EmptyException : ApplicationException
{
	public EmptyException()
	{
	}
}
