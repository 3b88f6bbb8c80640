// LED ドライバボードの代役 (スタンドイン)。実機の代わりに仮想シリアルケーブルの片端を開き、
// LEDDriver が送るコマンドに答える。実機のある COM ポートでは不要。
// 使い方: mono LEDDriverBoard.exe ポート名
using System;
using System.IO.Ports;

namespace LEDDriverBoard
{
	static class Program
	{
		//現在の PWM 値 (赤、緑、青) と点灯スイッチ
		static byte[] _rgb = new byte[3];
		static bool _sw = false;
		//EEPROM に保存された PWM 値
		static byte[] _eeprom = new byte[3];

		static void Main( string[] args )
		{
			SerialPort _comm = new SerialPort( args[0], 38400, Parity.None, 8, StopBits.One );
			_comm.NewLine = "\r\n";
			_comm.Open();
			Console.WriteLine( "LED ドライバ代役: " + args[0] );
			while( true ) {
				string _line = _comm.ReadLine();
				string _response = Answer( _line );
				_comm.Write( _response + "\r\n" );
				Console.WriteLine( "{0} -> {1}  R={2:X2} G={3:X2} B={4:X2} SW={5}  EEPROM R={6:X2} G={7:X2} B={8:X2}",
					_line, _response, _rgb[0], _rgb[1], _rgb[2], _sw ? "ON" : "OFF",
					_eeprom[0], _eeprom[1], _eeprom[2] );
			}
		}

		/// <summary>
		/// 1 行のコマンドを実行し、返答を返す
		/// </summary>
		static string Answer( string line )
		{
			string _command = line.Length >= 2 ? line.Substring( 0, 2 ) : line;
			byte[] _values;

			//引数なしのコマンドは行全体で判定
			switch( line ) {
			case "GR":
			case "GG":
			case "GB":
				return string.Format( "OK{0}:{1:X2}", line, _rgb["RGB".IndexOf( line[1] )] );
			case "GD":
				return string.Format( "OKGD:{0:X2},{1:X2},{2:X2}", _rgb[0], _rgb[1], _rgb[2] );
			case "GS":
				return "OKGS:" + ( _sw ? "1" : "0" );
			case "SS0":
			case "SS1":
				_sw = ( line == "SS1" );
				return "OKSS";
			case "SV":
				_eeprom = (byte[])_rgb.Clone();
				return "OKSV";
			case "LD":
				_rgb = (byte[])_eeprom.Clone();
				return "OKLD";
			}
			switch( _command ) {
			case "SR":
			case "SG":
			case "SB":
				if( !ParseHex( line.Substring( 2 ), 1, out _values ) ) {
					break;
				}
				_rgb["RGB".IndexOf( line[1] )] = _values[0];
				return "OK" + _command;
			case "SD":
				if( !ParseHex( line.Substring( 2 ), 3, out _values ) ) {
					break;
				}
				_rgb = _values;
				return "OK" + _command;
			}
			//読めない行
			return "NG" + line;
		}

		/// <summary>
		/// "xx" または "xx,xx,xx" 形式の 16 進数を読む
		/// </summary>
		static bool ParseHex( string text, int count, out byte[] values )
		{
			string[] _parts = text.Split( ',' );
			values = new byte[count];
			if( _parts.Length != count ) {
				return false;
			}
			for( int i = 0; i < count; i++ ) {
				if( _parts[i].Length != 2 ||
					!byte.TryParse( _parts[i], System.Globalization.NumberStyles.HexNumber, null, out values[i] ) ) {
					return false;
				}
			}
			return true;
		}
	}
}
