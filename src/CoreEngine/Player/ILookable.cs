namespace CoreEngine.Player
{
	/// <summary>
	/// Something that looks around, as Human does.
	/// </summary>
	public interface ILookable
	{
	}
}
