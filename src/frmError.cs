using System;
using System.Data;
using System.Windows.Forms;

namespace rz30PlgConvOne
{
    public partial class frmError : Form
    {
        /// <summary>
        /// デフォルトコンストラクター
        /// </summary>
        public frmError()
        {
            InitializeComponent();
        }

        public frmError(DataTable dtbl)
        {
            InitializeComponent();
            if (dtbl != null)
            {
                dGV_Error.DataSource = dtbl;
                // Column 1 is メッセージ, the second column selected by clsCheckData, widened so the
                // message text fits. The grid may make its columns only when the form loads, so the
                // width is set then.
                Load += delegate
                {
                    if (dGV_Error.Columns.Count > 0)
                    {
                        dGV_Error.Columns[1].Width = 500;
                    }
                };

            }
            // TopMost keeps the list in front of other windows when it opens.
            TopMost = true;
            Activate();

        }
        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

 
    }
}
