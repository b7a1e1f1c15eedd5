/*
 * Lists the collaboration-team nets in a read-only grid and asks the media session to open the one
 * the user picks. ShowNets must run first: it fills m_netList and binds it to the grid. The View
 * button then reads the selected row's index back into that same list.
 */
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.RIOS.CHWCommon.RSCP;
using bradavan.rios.gps;
using bradavan.rios.sw;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELDATRA.GpsView
{
    public partial class FrmCollabTeams : Form
    {
        public FrmCollabTeams(RSCPClient rscp)
        {
            m_rscp = rscp;
            InitializeComponent();
        }

        public void ShowNets()
        {
            // The list is not cleared first, so each call to ShowNets appends these nets to
            // whatever is already bound.
            var got_nets = BradaVan.RIOS.CHWCommon.Nets.AllNets
                                .GetNetsByType(NetType.COLLAB_TEAM);
            foreach (var tt in got_nets)
                m_netList.Add(tt);

            SetupDataGrid();
            this.Show();
        }
        protected void SetupDataGrid()
        {
            // Drops the designer's columns and adds two bound to the Net properties IDString and
            // Name. AutoGenerateColumns is off so no other Net properties appear as columns.
            dataGridView1.Columns.Clear();
            dataGridView1.AutoGenerateColumns = false;

            FTSUtils.addTextColumn(dataGridView1,"IDString", "Group-ID").ReadOnly=true;
            FTSUtils.addTextColumn(dataGridView1,"Name","Group-Name").ReadOnly=true;

            dataGridView1.DataSource = m_netList;

        }
        // ----------------------------------     [ view ]      ---------------------------------
        //
        private void button1_Click(object sender, EventArgs e)
        {
            // A row index is a valid m_netList index because the grid is bound straight to that
            // list. For example, the second row has index 1.
            var sel_idx = GetSelectedRowIndex();
            if (sel_idx != -1)
            {
                Net net = m_netList[sel_idx];

                var my_guid = Guid.NewGuid();
                // Each request gets a fresh Guid. The form closes only when a row is selected;
                // with no selection the click does nothing.
                m_rscp.Send_MediaSessionCommand(my_guid, 8u, net.net_id);

                Close();
            }
        }

        // ----------------------------------     [ close ]      ---------------------------------
        //
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }


        private int GetSelectedRowIndex()
        {
            // With FullRowSelect the first selected row is the user's pick. The value -1 means
            // nothing is selected.
            if (dataGridView1.SelectedRows.Count > 0)
               return dataGridView1.SelectedRows[0].Index;
            return -1;
        }

        // Members
        private RSCPClient m_rscp;
        BindingList<Net> m_netList = new BindingList<Net>();
    }
}
