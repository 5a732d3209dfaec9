namespace Host
{
    internal static partial class Scenes
    {
        private static void Wisps()
        {
        }
    }
}
