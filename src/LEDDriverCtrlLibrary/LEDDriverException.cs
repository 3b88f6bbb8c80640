using System;
namespace LEDDriverCtrlLibrary
{
	/// <summary>
	/// LEDDriver クラスから送出される例外
	/// </summary>
	public sealed class LEDDriverException :Exception
	{
		/// <summary>
		/// 標準 - エラー説明のみ使用
		/// </summary>
		/// <param name="message"></param>
		public LEDDriverException( string message ) :base( message )
		{ }

		/// <summary>
		/// 説明 + ドライバ返値
		/// </summary>
		/// <param name="message"></param>
		/// <param name="response"></param>
		public LEDDriverException( string message, string response )
			: base( message + "(" + response + ")" )
		{ }

		/// <summary>
		/// InnerException 付き
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public LEDDriverException( string message, Exception innerException )
			: base( message, innerException )
		{ }
	}
}
