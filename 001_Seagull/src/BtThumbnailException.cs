/// <summary>
/// Exception type with an optional message and no added members.
/// </summary>
public class BtThumbnailException : System.Exception
{
	public BtThumbnailException()
	{
	}

	public BtThumbnailException(string message) : base(message)
	{
	}
}
