namespace CoreEngine.Gui
{
    /// <summary>
    /// Sprite names of a scheme; SpritesScheme looks sprites up by these member names.
    /// </summary>
    public enum SpriteType
    {
        Window,
        Button,
        Icon,
        Back,
        Fill,
        Handle,
        Title
    }

    public enum WindowType
    {
        Main,
        Popup
    }

    public enum GridType
    {
        Main,
        List
    }

    public enum ButtonType
    {
        Main,
        Round
    }

    public enum BarType
    {
        Main,
        Progress
    }

    public enum SliderType
    {
        Main,
        Volume
    }

    public enum TitleType
    {
        Main,
        Header
    }

    /// <summary>
    /// Names the CanvasParams preset that GuiCanvas loads.
    /// </summary>
    public enum CanvasType
    {
        Portrait,
        Landscape
    }

    public enum GuiTemplateType
    {
        Main1,
        Main2
    }
}
