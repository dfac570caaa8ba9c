/*
 * Holds fixed product identity strings as static read-only fields in a nested Product class.
 */
namespace Seagull.Librarian.Core
{
	public static class Identity
	{
		public static class Product
		{
			public static readonly string Name = "Librarian";
			public static readonly string CompanyName = "Example Software Co";
			public static readonly string WorkflowSettingsVersion = "9.2";
		}
	}
}
