using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonLib
{
	/// <summary>
	/// Summary description for CGetSetupVersion.
	/// </summary>
    //-----------
    // セットアップ時にインストールしたバージョン情報を取得します
	//-----------
	public class CGetSetupVersion
	{
		public CGetSetupVersion()
		{
		}

		/// <summary>
		/// インストールされたバージョン文字列を返す。取得できない場合(msi.dll が無い等)は ""
		/// </summary>
		public unsafe string GetSetupVersion()
		{
			try
			{
				int len = 64;
				StringBuilder buf = new StringBuilder(len);
				if (MsiGetProductInfo(APP_PRODUCT_CODE, INSTALLPROPERTY_VERSIONSTRING, buf, &len) == ERROR_SUCCESS)
				{
					return buf.ToString();
				}
			}
			catch (Exception)
			{
			}
			return "";
		}
        //--------
        // Constant definition
        //--------
		protected const int ERROR_SUCCESS   = 0;
		/// <summary>
		/// This is the Win32 status code MsiEnumProducts returns once the index has passed the last
		/// installed product.
		/// </summary>
		protected const int ERROR_NO_MORE_ITEMS = 259;    

		protected const String INSTALLPROPERTY_VERSIONSTRING = "VersionString";
		/// <summary>
		/// This fixed product code names the installation whose "VersionString" property is looked
		/// up through Windows Installer.
		/// </summary>
		protected const String APP_PRODUCT_CODE = "{09BC58F8-AAE8-413D-891D-2A76FDF950E8}";

        //--------
        // Reveal API
		// Return character string itself in [out] lpValueBuf
		//
        //--------
		[DllImport("msi.dll", EntryPoint="MsiGetProductInfo")]
		public static extern unsafe int MsiGetProductInfo( string szProduct,
			String szAttribute,
			StringBuilder lpValueBuf,
			int *pcchValueBuf );

        //--------
        // (Reference)installed application enumeration
        // 
		// パラメータ              説明 
		// iProductIndex        [入力] The index of the product to enumerate.   
		//                             To retrieve the product GUID of the first product 
		//                             installed, pass 0. On subsequent calls, increment 
		//                             this argument each time to enumerate subsequent products.
		// lpProductBuf         [出力] Buffer that accepts the product GUID of the 
		//                             installed product.
        //
        // Return 
		// ERROR_SUCCESS            
		// ERROR_NO_MORE_ITEMS  
        //--------
		[DllImport("msi.dll", EntryPoint="MsiEnumProducts")]
		public static extern int MsiEnumProducts(
			int iProductIndex,
			StringBuilder lpProductBuf);
	}
}
