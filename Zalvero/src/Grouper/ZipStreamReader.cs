using System;
using System.IO;
using System.Linq;

namespace Zalvero.Grouper
{
	public static class ZipStreamReader
	{
		/// <summary>
		/// Unzip the first/only entry in the archive
		/// </summary>
		public static Stream UnzipData ( Stream zipStream )
		{
			Guard.ThrowIfNull ( zipStream, "zipStream" );

			var zip = new System.IO.Compression.ZipArchive ( zipStream );

			// An empty archive throws here. The returned stream reads from the archive, which in
			// turn reads from zipStream, so both must stay open while it is read.
			return zip.Entries[ 0 ].Open ();
		}

		/// <summary>
		/// Unzip the single entry in the archive matching selectFile
		/// </summary>
		public static Stream UnzipData ( Stream zipStream, Func<string, bool> selectFile )
		{
			Guard.ThrowIfNull ( zipStream, "zipStream" );
			Guard.ThrowIfNull ( selectFile, "selectFile" );

			var zip = new System.IO.Compression.ZipArchive ( zipStream );

			// Single throws if no entry matches or if more than one does, so the selector must
			// match exactly one full entry name.
			return zip.Entries.Where ( x => selectFile ( x.FullName ) ).Single ().Open ();
		}

		/// <summary>
		/// Unzip the first/only entry in the archive
		/// </summary>
		public static Stream UnzipData ( byte[] zipFileBuffer )
		{
			Guard.ThrowIfNull ( zipFileBuffer, "zipFileBuffer" );

			// The buffer is wrapped, not copied, so it must not change while the returned stream
			// is in use.
			return UnzipData ( new MemoryStream ( zipFileBuffer ) );
		}

		/// <summary>
		/// Unzip the single entry in the archive matching selectFile
		/// </summary>
		public static Stream UnzipData ( byte[] zipFileBuffer, Func<string, bool> selectFile )
		{
			Guard.ThrowIfNull ( zipFileBuffer, "zipFileBuffer" );
			Guard.ThrowIfNull ( selectFile, "selectFile" );

			return UnzipData ( new MemoryStream ( zipFileBuffer ), selectFile );
		}

		/// <summary>
		/// Unzip the first/only entry in the archive
		/// </summary>
		public static Stream UnzipData ( System.Reflection.Assembly assembly, string resourceName ) =>
			UnzipData ( assembly, resourceName, s => true );

		/// <summary>
		/// Unzip the single entry in the archive matching selectFile
		/// </summary>
		public static Stream UnzipData ( System.Reflection.Assembly assembly, string resourceName,
			Func<string, bool> selectFile )
		{
			Guard.ThrowIfNull ( assembly, "assembly" );
			Guard.ThrowIfNull ( resourceName, "resourceName" );
			Guard.ThrowIfNull ( selectFile, "selectFile" );

			var resStream = assembly.GetManifestResourceStream ( resourceName );

			// GetManifestResourceStream returns null for an unknown name; this turns that into an
			// ArgumentException.
			if ( resStream == null )
				throw new ArgumentException ( "Resource nicht gefunden: " + resourceName, "resourceName" );

			return UnzipData ( resStream, selectFile );
		}
	}
}
