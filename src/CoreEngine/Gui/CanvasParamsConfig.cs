/*
 * Binds the generic Config base to CanvasParams and adds no members.
 */
namespace CoreEngine.Gui
{
    public class CanvasParamsConfig : Config<CanvasParams>
    {
    }
}
