// Stand-in for the zlib.net ZOutputStream and zlibConst, which no package registry serves: only the
// members src/dmf.cs uses, handing the compression to System.IO.Compression's ZLibStream.
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
	public static class zlibConst
	{
		public const int Z_BEST_SPEED = 1;
	}

	/// <summary>
	/// Made with a level, it writes what it is given into output as zlib-compressed data. Made
	/// without one, it inflates the zlib data written to it into output. Disposing it finishes and
	/// closes output.
	/// </summary>
	public class ZOutputStream : Stream
	{
		private readonly Stream output;
		// The deflating ZLibStream, or, when inflating, the compressed bytes gathered until disposal.
		private readonly Stream target;

		public ZOutputStream( Stream output, int level )
		{
			this.output = output;
			target = new ZLibStream( output, level == zlibConst.Z_BEST_SPEED ? CompressionLevel.Fastest : CompressionLevel.Optimal );
		}

		public ZOutputStream( Stream output )
		{
			this.output = output;
			target = new MemoryStream();
		}

		public override bool CanRead => false;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

		public override void Write( byte[] buffer, int offset, int count )
		{
			target.Write( buffer, offset, count );
		}

		public override void Flush()
		{
			target.Flush();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( target is MemoryStream compressed )
				{
					compressed.Position = 0;
					using( var inflater = new ZLibStream( compressed, CompressionMode.Decompress ) )
					{
						inflater.CopyTo( output );
					}
				}
				target.Dispose();
				output.Dispose();
			}
			base.Dispose( disposing );
		}

		public override int Read( byte[] buffer, int offset, int count ) => throw new NotSupportedException();
		public override long Seek( long offset, SeekOrigin origin ) => throw new NotSupportedException();
		public override void SetLength( long value ) => throw new NotSupportedException();
	}
}
