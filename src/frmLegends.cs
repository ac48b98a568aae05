/*
 * Shows a fixed two-column list that explains the breakdown tree's icons and its three node
 * statuses, filled once when the form is built.
 */
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Explains the icons of the breakdown tree and the node statuses.
    /// </summary>
    public partial class frmLegends : Form
    {
        public frmLegends()
        {
            InitializeComponent();
            // Rows are added right after InitializeComponent creates the two columns; each array
            // gives the symbol first and then its meaning.
            lvLegends.Items.Add(new ListViewItem(new[] { "Icon 1", "Level (plan)" }));
            lvLegends.Items.Add(new ListViewItem(new[] { "Icon 2", "Group" }));
            lvLegends.Items.Add(new ListViewItem(new[] { "Icon 3 or class icon", "Item" }));
            lvLegends.Items.Add(new ListViewItem(new[] { "Status Created", "No certificate attached (0 %)" }));
            lvLegends.Items.Add(new ListViewItem(new[] { "Status Processing", "Some certificates attached or punched" }));
            lvLegends.Items.Add(new ListViewItem(new[] { "Status Completed", "All certificates attached (100 %)" }));
        }
    }
}
