/*
 * Controls an LED driver over a serial port at 38400 baud, 8 data bits, no parity and one stop
 * bit. It sends short ASCII commands ending in CR LF and reads back one CR LF-terminated reply per
 * command. Open creates and opens the port, then sends the switch-status query to settle and
 * confirm the link, and closes the port if that fails. Each command method needs an open port,
 * writes its text, waits up to TIMEOUT milliseconds in ReceiveResponse, and throws
 * LEDDriverException when the reply begins with "NG". The getters parse hex digits at fixed
 * offsets in the reply.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;

namespace LEDDriverCtrlLibrary
{
	public sealed class LEDDriver :IDisposable
	{
		/// <summary>
		/// Milliseconds each command waits for its reply in ReceiveResponse.
		/// </summary>
		static readonly int TIMEOUT = 200;

		/// <summary>
		/// Null while closed: Open sets it and Close clears it, so IsOpen checks both the null
		/// state and the port's own state.
		/// </summary>
		SerialPort _comm;

		public bool IsOpen
		{
			get
			{
				if( _comm == null ) {
					return false;
				}
				if( _comm.IsOpen == false ) {
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// COM ポートを列挙します
		/// </summary>
		/// <returns></returns>
		public static string[] EnumComPort()
		{
			return SerialPort.GetPortNames();
		}
		public LEDDriver()
		{
			_comm = null;
		}

		/// <summary>
		/// IDisposable インターフェイス実装
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// 指定 COM ポートをオープンし通信開始
		/// </summary>
		/// <param name="portName"></param>
		public void Open( string portName )
		{
			// A second Open without a Close in between is rejected instead of replacing the port.
			if( _comm != null ) {
				throw new LEDDriverException( "すでにオープンされています。" );
			}

			try {
				//serialport のインスタンス作成
				_comm = new SerialPort(
					//ポート名
					portName,
					//通信速度
					38400,
					//パリティ
					Parity.None,
					//データ長
					8,
					//ストップビット
					StopBits.One);

				//ポートオープン
				_comm.Open();
			}
			catch {
				// Releases the port and resets the field, so Open can be called again on this
				// instance.
				_comm.Dispose();
				_comm = null;
				throw;
			}
			//通信制御回数
			for( int i = 0; i < 2; i++ ) {
				// Up to two status queries are sent and their failures ignored, so a garbled or
				// stale first reply does not fail the open; the loop stops at the first success.
				try {
					//LED ドライバから ON/OFF 状態取得(通信制御)
					GetLEDSwitch();
				}
				catch {
					continue;
				}
				break;
			}
			//確認用に再通信
			try {
				//通信テストに ON/OFF 状態取得
				GetLEDSwitch();
			}
			catch( Exception e ) {
				//失敗時は通信クローズ
				Close();
				// Only a failure of this final confirmation query fails Open; the port is closed
				// first and the cause kept as the inner exception.
				throw new LEDDriverException( "初回接続に失敗しました。", e );
			}
		}

		/// <summary>
		/// オープン中の COM ポートをクローズ
		/// </summary>
		public void Close()
		{
			//NULLならなにもしない
			if( _comm == null ) {
				return;
			}
			_comm.Close();
			// With the field null again, Open may be called later on the same instance.
			_comm = null;
		}

		/// <summary>
		/// COM ポート受信バッファ全クリア
		/// </summary>
		private void AllReceive()
		{
			// Discards only bytes already waiting in the input buffer; it does not wait for bytes
			// still arriving.
			while( _comm.BytesToRead > 0 ) {
				_comm.ReadByte();
			}
		}

		/// <summary>
		/// COM ポート受信(返値は ASCII 文字列)
		/// </summary>
		/// <returns></returns>
		private string ReceiveResponse( int timeout )
		{
			// The buffer is never cleared between lines, so the returned string holds every byte
			// read during this call, including its trailing CR LF.
			List<byte> _buf = new List<byte>();
			bool _crFlg = false;
			byte[] _bytes;
			byte _onebyte;
			string _response;
			Stopwatch _sw = new Stopwatch();

			_sw.Restart();

			// Polls BytesToRead in a tight loop without sleeping until the elapsed time exceeds
			// timeout, then throws.
			while( _sw.ElapsedMilliseconds <= timeout ) {
				//1 バイト以上受信しているなら
				if( _comm.BytesToRead > 0 ) {
					//一文字 重要
					_onebyte = (byte)_comm.ReadByte();
					_buf.Add( _onebyte );
					if( _crFlg == false ) {
						if( _onebyte == '\r' ) {
							_crFlg = true;
						}
					}
					else {
						// Only an LF directly after a CR ends a line; any other byte, including a
						// second CR, clears the flag, so "\r\r\n" does not end a line.
						if( _onebyte == '\n' ) {
							//受信終わり
							_bytes = _buf.ToArray();
							_response = Encoding.ASCII.GetString(
								_bytes, 0, _bytes.Length);
							//余分に受信しているデータないなら、終了
							if( _comm.BytesToRead == 0 ) {
								// Returns only when no further bytes are waiting; otherwise
								// reading goes on and the result can span several lines, starting
								// with the oldest.
								return _response;
							}
						}
						_crFlg = false;
					}
				}
			}

			//タイムアウト
			throw new LEDDriverException( "受信待ち中タイムアウトしました。" );
		}

		/// <summary>
		/// 単色 (赤、緑、青) の PWM 値セット
		/// </summary>
		public void SetLEDOutput( CtrlLEDType led, byte output )
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "";
			// Builds "S", the channel letter and the value as two uppercase hex digits; for
			// example Green with 200 gives "SGC8\r\n". A value outside the three cases leaves the
			// text empty, so nothing is written and the call waits for a reply.
			switch( led ) {
			case CtrlLEDType.Red:
				_commText = string.Format( "SR{0:X2}\r\n", output );
				break;
			case CtrlLEDType.Green:
				_commText = string.Format( "SG{0:X2}\r\n", output );
				break;
			case CtrlLEDType.Blue:
				_commText = string.Format( "SB{0:X2}\r\n", output );
				break;
			}
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse(TIMEOUT);
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				// Only a reply starting with "NG" counts as an error, and its text is appended to
				// the message in parentheses; any other reply is accepted unchecked.
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
		}

		/// <summary>
		/// 赤、緑、青の PWM 値セット
		/// </summary>
		public void SetLEDOutput( LEDPWMValue pwm )
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			// Sends all three channels in one command; for example Red 255, Green 0, Blue 16 gives
			// "SDFF,00,10\r\n".
			string _commText = string.Format(
				"SD{0:X2},{1:X2},{2:X2}\r\n", pwm.Red, pwm.Green, pwm.Blue );
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
		}

		/// <summary>
		/// 赤、緑、青の PWM 値を LED ドライバから取得
		/// </summary>
		/// <returns></returns>
		public byte GetLEDOutput( CtrlLEDType led )
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "";
			switch( led ) {
			case CtrlLEDType.Red:
				_commText = "GR\r\n";
				break;
			case CtrlLEDType.Green:
				_commText = "GG\r\n";
				break;
			case CtrlLEDType.Blue:
				_commText = "GB\r\n";
				break;
			}
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
			try {
				// Parses the two characters at index 5 as hex, so "A1" there gives 161; a reply
				// that is too short or not hex is wrapped in LEDDriverException.
				return (byte)Convert.ToInt16(
					_response.Substring( 5, 2 ), 16 );
			}
			//数値変換に失敗
			catch( Exception e ) {
				throw new LEDDriverException(
					"数値変換で例外が発生しました。", e );
			}
		}

		/// <summary>
		/// 赤、緑、青の PWM 値を LED ドライバから取得
		/// </summary>
		/// <returns></returns>
		public LEDPWMValue GetLEDOutput()
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "GD\r\n";
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
			try {
				// Reads three hex pairs at indexes 5, 8 and 11, one separator apart; reply text
				// "FF,00,10" starting at index 5 gives 255, 0 and 16.
				return new LEDPWMValue() {
					Red = (byte)Convert.ToInt16(
					_response.Substring( 5, 2 ), 16 ),
					Green = (byte)Convert.ToInt16(
					_response.Substring( 8, 2 ), 16 ),
					Blue = (byte)Convert.ToInt16(
					_response.Substring( 11, 2 ), 16 ),
				};
			}
			//数値変換に失敗
			catch( Exception e ) {
				throw new LEDDriverException(
					"数値変換で例外が発生しました。", e );
			}
		}

		/// <summary>
		/// LED ドライバの SW スイッチセット
		/// </summary>
		public void SetLEDSwitch( bool sw )
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			// "SS1" turns the switch on and "SS0" turns it off.
			string _commText = ( sw ? "SS1\r\n" : "SS0\r\n" );
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
		}

		/// <summary>
		/// LED ドライバから SW スイッチ ON/OFF 状態取得
		/// </summary>
		public bool GetLEDSwitch()
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "GS\r\n";
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}

			// Only '1' at index 5 means on; any other character there means off.
			if( _response[5] != '1' ) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// LED ドライバから EEPROM に現在の設定を保存する
		/// </summary>
		public void SaveEEPROM()
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "SV\r\n";
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			// Asks the driver to store its current settings; the reply is only checked for a
			// leading "NG".
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
		}

		/// <summary>
		/// LED ドライバの EEPROM から設定を読み込む
		/// </summary>
		public void LoadEEPROM()
		{
			//オープンされてないなら例外
			if( !IsOpen ) {
				throw new LEDDriverException( "COM ポートはオープンされていません。" );
			}

			string _response;
			string _commText = "LD\r\n";
			//送信
			byte[] _commByte =
				System.Text.Encoding.ASCII.GetBytes( _commText );
			// Loads the stored settings without returning them; call GetLEDOutput or GetLEDSwitch
			// afterwards to read the values.
			_comm.Write( _commByte, 0, _commByte.Length );
			_response = ReceiveResponse( TIMEOUT );
			//先頭で NG なら例外
			if( _response.IndexOf( "NG" ) == 0 ) {
				throw new LEDDriverException( "エラーが返されました。", _response );
			}
		}
	}
}
