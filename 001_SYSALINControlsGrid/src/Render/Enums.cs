namespace SYSALIN.Controls.Grid.Render
{
    /// <summary>Which grid lines are drawn between rows and columns.</summary>
    public enum GridLines
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>Accent colour of the Metro renderer.</summary>
    public enum MetroScheme
    {
        Blue,
        Orange,
        Green
    }

    /// <summary>Marker for controls that are painted by an ITreeListRenderer.</summary>
    public interface IRenderSupport
    {
    }
}
