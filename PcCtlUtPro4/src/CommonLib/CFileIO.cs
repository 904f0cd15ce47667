/*
 * Checks a file for a UTF-16 little-endian byte order mark and re-encodes text files. Each source
 * is read fully into memory and closed before the destination is written, so the source and
 * destination may be the same path.
 */
using System.IO;
using System.Text;

namespace CommonLib
{
	/// <summary>
	/// CFileIO の概要の説明です。
	/// </summary>
	public class CFileIO
	{
		public CFileIO()
		{
		}
		
		public static bool IsUTF16LE( string FileName ){
			bool	ret = false;
			byte[] buf = new byte[2];
			BinaryReader br = new BinaryReader( File.OpenRead( FileName ) );			
			br.Read( buf, 0, 2 );
			br.Close();
			// Only the first two bytes are tested; an empty or one-byte file leaves zeros in the
			// buffer and yields false.
			if( buf[0]==0xFF && buf[1]==0xFE ){
				ret = true;
			}
			return ret;
		}
		
		public static void SjisToUTF16LE( string srcFile, string dstFile ){
			// Reads with code page 932 and writes with "UTF-16", which in .NET is little-endian
			// and gets an FF FE mark from StreamWriter.
			EncodeChangeOverWrite( srcFile, Encoding.GetEncoding( 932 ), dstFile, Encoding.GetEncoding( "UTF-16" ) );			
		}
		
		public static void SjisToUTF16LE( string srcFile ){
			EncodeChangeOverWrite( srcFile, Encoding.GetEncoding( 932 ), srcFile, Encoding.GetEncoding( "UTF-16" ) );			
		}
		
		public static void EncodeChangeOverWrite( string srcFile, Encoding srcEnc, string dstFile, Encoding dstEnc  ){
			//ファイルを開く
			StreamReader reader = new StreamReader( srcFile, srcEnc );
			//ファイルの最後までStringとして取得
			string content = reader.ReadToEnd();
			//ファイルを閉じる
			reader.Close();
			//出力用のファイルを開く
			StreamWriter writer = new StreamWriter( dstFile, false, dstEnc );
			//出力する
			writer.Write( content );
			//ファイルを閉じる
			writer.Close();
		}
		
		public static void EncodeChangeOverWrite( string srcFile, Encoding srcEnc, Encoding dstEnc  ){
			EncodeChangeOverWrite( srcFile, srcEnc, srcFile, dstEnc );
		}
	}
}
