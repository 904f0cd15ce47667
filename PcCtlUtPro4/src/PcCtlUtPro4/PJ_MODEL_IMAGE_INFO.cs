namespace PcCtlUtPro4
{
	/// <summary>
	///  モデルイメージ情報構造体です。
	/// </summary>
	public class PJ_MODEL_IMAGE_INFO
	{
		/// <summary>モデルイメージ</summary>
		public string strModelImage;
		/// <summary>モデルID</summary>
		public string strModelID;
		/// <summary>MultiPJフラグ</summary>
		public bool blnCommon;
		/// <summary>モデルID(バイナリ値)</summary>
		public byte bytCmnModelID;
		/// <summary>年式(バイナリ値)</summary>
		public byte bytCmnModelYear;
	}
}
