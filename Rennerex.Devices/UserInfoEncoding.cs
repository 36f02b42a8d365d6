/*
 * Text encoding choices for user info, numbered 0 to 2 in declaration order.
 */
namespace Rennerex.Devices
{
	public enum UserInfoEncoding : int
	{
		ASCII = 0,
		Unicode = 1,
		UTF8 = 2
	}
}
