/*
 * Splits a 32-bit value into upper and lower 16-bit halves.
 */
namespace Seagull.Security
{
	static class SecurityMask
	{
		public static readonly uint Application = 0xffff0000;
		public static readonly uint Permission = 0x0000ffff;
	}
}
