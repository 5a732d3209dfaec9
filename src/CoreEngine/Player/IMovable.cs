namespace CoreEngine.Player
{
	/// <summary>
	/// Something that walks and jumps, as Human does.
	/// </summary>
	public interface IMovable
	{
	}
}
