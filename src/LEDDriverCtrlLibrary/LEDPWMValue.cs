namespace LEDDriverCtrlLibrary
{
	/// <summary>
	/// LED 制御信号値
	/// </summary>
	public struct LEDPWMValue
	{
		/// <summary>
		/// Each channel holds 0 to 255; assigning the struct copies all three.
		/// </summary>
		public byte Red;
		public byte Green;
		public byte Blue;
	}
}
