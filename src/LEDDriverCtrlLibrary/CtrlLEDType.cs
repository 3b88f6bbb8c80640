/*
 * Names the color channel that a single-channel LEDDriver command reads or sets.
 */
namespace LEDDriverCtrlLibrary
{
	public enum CtrlLEDType
	{
		Red,
		Green,
		Blue
	}
}
