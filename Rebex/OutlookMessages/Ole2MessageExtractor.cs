using System.IO;
using Rebex;
using Rebex.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Extracts embedded message data from OLE2 compound file content.
	/// </summary>
	internal class Ole2MessageExtractor
	{
		/// <summary>
		/// MSG OLE2 file signature.
		/// </summary>
		private static readonly byte[] Ole2MsgSignature = new byte[] { 208, 207, 17, 224, 161, 177, 26, 225 };

		/// <summary>
		/// Newer embedded MSG with PRE_FIXED header.
		/// </summary>
		private static readonly byte[] MsgPreFixedSignature = new byte[] { 0x78, 0x9F, 0x3E, 0x22 };

		/// <summary>
		/// Returns null when neither signature occurs anywhere in the data. The out flag is true
		/// only when the returned stream wraps the caller's array rather than a copy.
		/// </summary>
		public static MemoryStream ExtractOle2Stream(byte[] fileContents, out bool letEmbeddedMsgReaderOwnStreamLifeTime)
		{
			letEmbeddedMsgReaderOwnStreamLifeTime = false;

			int ole2Position;
			// FindSequence returns the match offset, stored in i, and puts which signature matched
			// (0 or 1) into ole2Position.
			var i = Ole2MessageExtractor.FindSequence(fileContents, out ole2Position, Ole2MessageExtractor.Ole2MsgSignature, Ole2MessageExtractor.MsgPreFixedSignature);
			if (ole2Position < 0)
				return null; // not OLE2

			// Each value is a signature index: 0 is the plain OLE2 header and 1 is the PRE_FIXED
			// header.
			switch (ole2Position)
			{
				case 0: // usual OLE2
					{
						// The container is opened from the offset where the signature was found,
						// so bytes before it are skipped.
						using (var innerStream = new MemoryStream(fileContents, 0, fileContents.Length, false, false) { Position = i })
						using (var compoundFile = new CompoundFileReader(innerStream, false))
						{
							var contentsStream = compoundFile.GetEntry("CONTENTS");
							if (contentsStream == null)
								throw new CompoundFileException("Compound file doesn't contain the 'CONTENTS' stream.");

							var embeddedStream = contentsStream.GetData();

							// i is reused as the fill count, so the whole CONTENTS stream is
							// copied before the compound file is disposed.
							i = 0;
							byte[] temp = new byte[embeddedStream.Length];
							while (i < temp.Length)
							{
								i += embeddedStream.Read(temp, i, temp.Length - i);
							}
							// The copy is detached from the disposed container, so the embedded
							// reader does not own it.
							return new MemoryStream(temp, 0, temp.Length, false, false);
						}
					}

				case 1: // PRE_FIXED OLE2 in front of usual MSG
					letEmbeddedMsgReaderOwnStreamLifeTime = true;
					// This view shares fileContents, starting at the prefix signature itself. The
					// flag hands its lifetime to the embedded reader.
					return new MemoryStream(fileContents, i, fileContents.Length - i, false, false);
			}

			return null;
		}

		/// <summary>
		/// Finds the first position where any of the given sequences occurs.
		/// </summary>
		private static int FindSequence(byte[] fileContents, out int sequenceIndex, params byte[][] sequences)
		{
			// Signatures are tried in order at each offset, so the earliest offset wins. At the
			// same offset, the first listed signature wins.
			for (int i = 0; i < fileContents.Length; i++)
			{
				for (int k = 0; k < sequences.Length; k++)
				{
					var sequence = sequences[k];

					// A signature that would run past the end cannot match here.
					if (fileContents.Length - i < sequence.Length)
						continue;

					bool success = true;
					for (int j = 0; j < sequence.Length; j++)
					{
						if (sequence[j] != fileContents[i + j])
						{
							success = false;
							break;
						}
					}

					if (success)
					{
						sequenceIndex = k;
						return i;
					}
				}
			}

			sequenceIndex = -1;
			return -1;

		}
	}
}
