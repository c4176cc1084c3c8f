// Stand-in for the host's add-on SDK: the dialog in which the user picks one row of a table.
using System.Data;
using System.Windows.Forms;

namespace RemoteDesktopManager.AddOn
{
    public class FrmSelectSession : Form
    {
        private readonly DataTable table;

        public FrmSelectSession(DataTable table)
        {
            this.table = table;

            Button butOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button butCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel panButtons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };

            panButtons.Controls.Add(butOK);
            panButtons.Controls.Add(butCancel);

            DataGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };

            Controls.Add(DataGridView);
            Controls.Add(panButtons);
            AcceptButton = butOK;
            CancelButton = butCancel;
            Text = "Select Session";
            StartPosition = FormStartPosition.CenterParent;
        }

        public DataGridView DataGridView
        {
            get;
            private set;
        }

        /// <summary>
        /// The table row of the grid's current row, or null when there is none.
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                DataGridViewRow row = DataGridView.CurrentRow;

                return row == null ? null : ((DataRowView)row.DataBoundItem).Row;
            }
        }

        /// <summary>
        /// Binds the table once the caller has set the grid's columns.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            DataGridView.DataSource = table;
        }
    }
}
