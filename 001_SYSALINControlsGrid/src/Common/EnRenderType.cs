namespace SYSALIN.Controls.Common
{
    /// <summary>The look a TreeListView is painted with (see TreeListView.RenderType).</summary>
    public enum EnRenderType
    {
        Office2007,
        Office2010,
        Office2010Light,
        Metro,
        Vista
    }
}
