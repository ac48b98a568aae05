// Stands in for the suite's look-up dialogs: a grid over a table with OK/Cancel (used by Search, NumberGenerator, Document, Utilities).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace StandIn
{
    internal class PickDialog : Form
    {
        public DataGridView Grid = new DataGridView();
        DataTable oTable;

        public PickDialog(string sCaption, DataTable oDt, bool bMultiSelect, bool bPick)
        {
            oTable = oDt;
            Text = sCaption;
            Name = "PickDialog";
            Size = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            Grid.Name = "dgvRows";
            Grid.Dock = DockStyle.Fill;
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.MultiSelect = bMultiSelect;
            Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            Grid.DataSource = oDt;
            if (bPick) Grid.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };

            FlowLayoutPanel oButtons = new FlowLayoutPanel();
            oButtons.Dock = DockStyle.Bottom;
            oButtons.FlowDirection = FlowDirection.RightToLeft;
            oButtons.Height = 36;
            Button btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = bPick ? "Cancel" : "Close";
            btnCancel.DialogResult = DialogResult.Cancel;
            oButtons.Controls.Add(btnCancel);
            CancelButton = btnCancel;
            if (bPick)
            {
                Button btnOK = new Button();
                btnOK.Name = "btnOK";
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                oButtons.Controls.Add(btnOK);
                AcceptButton = btnOK;
            }
            Controls.Add(Grid);
            Controls.Add(oButtons);
        }

        /// <summary>Hides the named columns (keys the user need not read).</summary>
        public void Hide(params string[] sColumns)
        {
            Grid.DataBindingComplete += delegate
            {
                foreach (string s in sColumns)
                    if (Grid.Columns.Contains(s)) Grid.Columns[s].Visible = false;
            };
        }

        /// <summary>The selected rows of the table, in table order.</summary>
        public List<DataRow> SelectedRows()
        {
            List<DataRow> oRows = new List<DataRow>();
            foreach (DataRow oRow in oTable.Rows)
                foreach (DataGridViewRow oGridRow in Grid.SelectedRows)
                    if (oGridRow.DataBoundItem is DataRowView && ((DataRowView)oGridRow.DataBoundItem).Row == oRow) oRows.Add(oRow);
            if (oRows.Count == 0 && Grid.CurrentRow != null && Grid.CurrentRow.DataBoundItem is DataRowView)
                oRows.Add(((DataRowView)Grid.CurrentRow.DataBoundItem).Row);
            return oRows;
        }

        /// <summary>Shows the dialog over the active form; the picked rows, or none when cancelled.</summary>
        public static List<DataRow> Pick(string sCaption, DataTable oDt, bool bMultiSelect, params string[] sHidden)
        {
            using (PickDialog oDlg = new PickDialog(sCaption, oDt, bMultiSelect, true))
            {
                oDlg.Hide(sHidden);
                if (oDlg.ShowDialog(Form.ActiveForm) != DialogResult.OK) return new List<DataRow>();
                return oDlg.SelectedRows();
            }
        }

        /// <summary>
        /// Shows the table with a tick column (CHOSEN) in front, ticked for the rows that bChosen holds; the user ticks and
        /// unticks. The ticked rows on OK, null when cancelled.
        /// </summary>
        public static List<DataRow> Choose(string sCaption, DataTable oDt, Predicate<DataRow> bChosen)
        {
            DataTable oList = oDt.Copy();
            oList.Columns.Add("CHOSEN", typeof(bool)).SetOrdinal(0);
            for (int i = 0; i < oDt.Rows.Count; i++) oList.Rows[i]["CHOSEN"] = bChosen(oDt.Rows[i]);
            using (PickDialog oDlg = new PickDialog(sCaption, oList, false, true))
            {
                oDlg.Grid.ReadOnly = false;
                oDlg.Grid.DataBindingComplete += delegate
                {
                    foreach (DataGridViewColumn oColumn in oDlg.Grid.Columns) oColumn.ReadOnly = oColumn.Name != "CHOSEN";
                };
                if (oDlg.ShowDialog(Form.ActiveForm) != DialogResult.OK) return null;
                oDlg.Grid.EndEdit();
                oDlg.BindingContext[oList].EndCurrentEdit();
                List<DataRow> oRows = new List<DataRow>();
                for (int i = 0; i < oDt.Rows.Count; i++)
                    if (Equals(oList.Rows[i]["CHOSEN"], true)) oRows.Add(oDt.Rows[i]);
                return oRows;
            }
        }

        /// <summary>A table holding only the given rows (same columns).</summary>
        public static DataTable Subset(DataTable oDt, List<DataRow> oRows)
        {
            DataTable oOut = oDt.Clone();
            foreach (DataRow oRow in oRows) oOut.ImportRow(oRow);
            return oOut;
        }
    }
}
