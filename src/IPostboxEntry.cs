namespace ECMCommander.Interfaces
{
	/// <summary>
	/// One entry of the postbox list, as handed out by IPostboxControl.
	/// </summary>
	public interface IPostboxEntry
	{
	}
}
