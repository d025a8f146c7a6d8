/*
 * File access and compression helpers: reading and saving bytes by path, and GZip, Zip and UnZip
 * over bytes, strings or a Guid.
 */
using System;

namespace Ralvorix.Echo.Shared.Tools
{
	public interface IFileSystem
	{
		byte[] GetFile(string path);

		byte[] GetFile(string path, string fileName);

		byte[] GZip(byte[] data);
		byte[] GZip(string data);

		void SaveFile(string fileName, string filePath, byte[] content);

		byte[] Zip(byte[] buffer);
		byte[] Zip(Guid guid);
		byte[] Zip(string text);

		byte[] UnZip(byte[] toArray);
	}
}
