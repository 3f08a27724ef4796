namespace SYSALIN.Controls.Grid.Design
{
    using System.Windows.Forms.Design;

    /// <summary>Forms designer support of TreeListView (the standard control designer).</summary>
    public class TreeListViewControlDesigner : ControlDesigner
    {
    }
}
