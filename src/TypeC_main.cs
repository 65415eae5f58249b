using System;
using System.Windows.Forms;
using UPMLib;


namespace TypeC_Monitor
{
    public partial class TypeC_main : Form
    {
        //Global variables
        UPMParser                g_UPMParser;

        public TypeC_main() {
            InitializeComponent();
            g_UPMParser = new UPMParser();
            ShowGroupList();
        }

        private void toolStripButton1_Click(object sender, EventArgs e) {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                g_UPMParser.LoadCapture(openFileDialog1.FileName);
                ShowGroupList();
            }
        }
        /// <summary>
        /// Lists the parser's frame groups and selects group 0, which lists its frames.
        /// </summary>
        private void ShowGroupList() {
            toolStripComboBox1.Items.Clear();
            for (int i = 0; i < g_UPMParser.g_pdPackageList.Count; i++) {
                toolStripComboBox1.Items.Add(i);
            }
            toolStripComboBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// One row per frame of the selected group, in list order, so that row N is frame N.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            dataGridView1.Rows.Clear();
            if (toolStripComboBox1.SelectedIndex < 0) {
                return;
            }
            for (int i = 0; i < g_UPMParser.g_pdPackageList[toolStripComboBox1.SelectedIndex].Count; i++) {
                dataGridView1.Rows.Add(i, g_UPMParser.g_pdPackageList[toolStripComboBox1.SelectedIndex][i].PackageStartTimelineTime,
                                          g_UPMParser.g_pdPackageList[toolStripComboBox1.SelectedIndex][i].EOPTimeLineTime);
            }
        }
        private void toolStripButton2_Click(object sender, EventArgs e) {
            Statistic statistic = new Statistic();
            statistic.pkgGroup = toolStripComboBox1.SelectedIndex;
            statistic.SetUPMParserHandle(g_UPMParser);
            statistic.SetMainWinHandle(this);
            statistic.Show();
        }

        private void toolStripButton3_Click(object sender, EventArgs e) {
            VBUSForm vbus = new VBUSForm();
            vbus.SetUPMParserHandle(g_UPMParser);
            vbus.Show();
        }
        /// <summary>
        /// Selects the row of that frame and scrolls it into view. An index past the last row, from
        /// a Statistic of a larger group than the one listed, selects nothing.
        /// </summary>
        public void SetDataGridViewFocus(int package_id) {
            if (package_id < dataGridView1.Rows.Count) {
                dataGridView1.CurrentCell = dataGridView1.Rows[package_id].Cells[0];
            }
        }
        /// <summary>
        /// The child windows are not owned, so that Activate brings this one forward over them.
        /// Exit closes them too, and the VBUS window's FormClosing stops its display thread.
        /// </summary>
        private void TypeC_main_FormClosed(object sender, FormClosedEventArgs e) {
            Application.Exit();
        }
    }
}
