/*
 * Tests the monitor's windows by reflection. Each test builds a main window from capture lines,
 * opens Statistic or VBUS windows through the main window's own button handlers, and calls their
 * private event handlers with made-up paint and mouse arguments. Private fields are read back by
 * name, so renaming a field or handler in the windows breaks these tests only when they run.
 * Dispose runs after each test and closes every open form, and tests run one at a time because
 * they all share Application.OpenForms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TypeC_Monitor;
using UPMLib;
using Xunit;

// The windows share one GUI, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TypeC_Monitor.Tests
{
    public class MonitorTests : IDisposable
    {
        /// <summary>
        /// Covers private instance members as well as public ones; static members are not found
        /// with these flags.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Closes what a test left open, so no VBUS display thread outlives it.
        /// </summary>
        public void Dispose() {
            // The list is copied first because closing a form removes it from
            // Application.OpenForms, which would change the collection while it is being walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
                form.Close();
            }
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field name fails here with a
        /// NullReferenceException.
        /// </summary>
        static object Get(object o, string name) {
            return o.GetType().GetField(name, Any).GetValue(o);
        }
        /// <summary>
        /// An overloaded method name makes GetMethod throw AmbiguousMatchException, and an
        /// exception thrown by the handler arrives wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args) {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }
        /// <summary>
        /// Paints into an off-screen 1200 by 800 bitmap, so the handler runs even though the window
        /// never paints on screen; the clip rectangle covers the whole bitmap.
        /// </summary>
        static void Paint(Form form, string handler) {
            using (Bitmap bmp = new Bitmap(1200, 800))
            using (Graphics g = Graphics.FromImage(bmp)) {
                Call(form, handler, null, new PaintEventArgs(g, new Rectangle(0, 0, 1200, 800)));
            }
        }
        /// <summary>
        /// The y position is always 100 and the click count 0; a delta of 120 is one wheel notch,
        /// positive for a forward turn.
        /// </summary>
        static MouseEventArgs Mouse(MouseButtons button, int x, int delta) {
            return new MouseEventArgs(button, 0, x, 100, delta);
        }

        /// <summary>
        /// Shows the main window with a capture written from the lines, loaded as its Open button
        /// loads the chosen file.
        /// </summary>
        static TypeC_main OpenMain(params string[] lines) {
            // The constructor has already listed the parser's empty group 0, so a test with no
            // lines gets a one-item group list and an empty grid.
            TypeC_main main = new TypeC_main();
            main.Show();
            if (lines.Length > 0) {
                // Loading the file and then calling ShowGroupList does what the Open button does,
                // without the file dialog; File.ReadAllLines has read the whole file by the time
                // it is deleted.
                string path = Path.GetTempFileName();
                File.WriteAllLines(path, lines);
                ((UPMParser)Get(main, "g_UPMParser")).LoadCapture(path);
                File.Delete(path);
                Call(main, "ShowGroupList");
            }
            return main;
        }
        static T OpenChild<T>(TypeC_main main, string button, int group) where T : Form {
            ((ToolStripComboBox)Get(main, "toolStripComboBox1")).SelectedIndex = group;
            Call(main, button, null, EventArgs.Empty);
            // Takes the last form of that type in Application.OpenForms as the one just shown,
            // which is how a second VBUS window is told apart from the first.
            return Application.OpenForms.OfType<T>().Last();
        }
        /// <summary>
        /// Frame i starts at i × 10000 ns and ends 5000 + 10i ns later. For example, frame 3 runs
        /// from 30000 to 35030 ns. Every frame is in group 0 and has the same bit times.
        /// </summary>
        static string[] Frames(int count) {
            return Enumerable.Range(0, count).Select(i => string.Format("F 0 {0} {1} 3300 1650", i * 10000, i * 10000 + 5000 + i * 10)).ToArray();
        }

        // Group 0: durations 3200, 5400 and 7700 ns; BMC rates 303.030, 312.5 and 303.030 kbps.
        // Group 1: equal extremes, both durations 5400 ns and both bit0 3300 ns.
        static readonly string[] Capture = {
            "F 0 0 3200 3300 1650", "F 1 5000 10400 3300 0", "F 0 10000 15400 3200 1600",
            "F 1 16000 21400 3300 0", "F 0 20000 27700 3300 1650", "V 0 5000 100", "V 1000 5000 100" };

        [Fact]
        public void MainWindowListsTheSelectedGroupsFrames() {
            TypeC_main main = OpenMain(Capture);
            DataGridView grid = (DataGridView)Get(main, "dataGridView1");
            ToolStripComboBox group = (ToolStripComboBox)Get(main, "toolStripComboBox1");
            // Two items, because the frames name groups 0 and 1; the V records go to the power
            // list and make no group.
            Assert.Equal(2, group.Items.Count);
            // ShowGroupList selects group 0, so the rows show the start times of the group 0
            // frames in file order.
            Assert.Equal(new[] { "0", "10000", "20000" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
            group.SelectedIndex = 1;
            Assert.Equal(new[] { "5000", "16000" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
        }

        [Fact]
        public void StatisticFrameDurationAndItsAxisForEqualExtremes() {
            TypeC_main main = OpenMain();
            // Before a capture is loaded the chart opens empty.
            Statistic empty = OpenChild<Statistic>(main, "toolStripButton2_Click", 0);
            Paint(empty, "pictureBox1_Paint");
            // For a group with no frames, the duration array stays null, and the paint above must
            // not throw.
            Assert.Null(Get(Get(empty, "g_statisticData"), "frameDuration"));

            main = OpenMain(Capture);
            object data = Get(OpenChild<Statistic>(main, "toolStripButton2_Click", 0), "g_statisticData");
            Assert.Equal(new ulong[] { 3200, 5400, 7700 }, (ulong[])Get(data, "frameDuration"));
            // Dividing by 1000 checks only the whole microseconds: 7700 gives 7 and 3200 gives 3.
            Assert.Equal(7UL, (ulong)Get(data, "frameDurationMax") / 1000);
            Assert.Equal(3UL, (ulong)Get(data, "frameDurationMin") / 1000);
            // (3200 + 5400 + 7700) / 3 = 16300 / 3 = 5433.33, and the integer field keeps 5433.
            Assert.Equal(5433UL, (ulong)Get(data, "frameDurationAvg"));

            // Equal extremes widen the axis alone; the info panel and bar colours keep the real ones.
            Statistic equal = OpenChild<Statistic>(main, "toolStripButton2_Click", 1);
            Paint(equal, "pictureBox1_Paint");
            data = Get(equal, "g_statisticData");
            Assert.Equal(5400UL, (ulong)Get(data, "frameDurationMax"));
            Assert.Equal(5400UL, (ulong)Get(data, "frameDurationMin"));
            // The group's maximum and minimum are both 5400, a span of zero, yet the axis division
            // must still come out positive.
            Assert.True((double)Get(Get(equal, "g_drawStatistic"), "FrameDurationAxisYDiv") > 0);
        }

        [Fact]
        public void StatisticBitRateByGroupAndItsAxisForEqualExtremes() {
            TypeC_main main = OpenMain(Capture);
            object data = Get(OpenChild<Statistic>(main, "toolStripButton2_Click", 0), "g_statisticData");
            // Each rate is 1,000,000 divided by the bit0 time in ns, in kbps. For example,
            // 1,000,000 / 3200 = 312.5 and 1,000,000 / 3300 = 303.030.
            double[] freq = (double[])Get(data, "freq");
            Assert.Equal(303.030, freq[0], 3);
            Assert.Equal(312.5, freq[1], 3);
            Assert.Equal(312.5, (double)Get(data, "freqMax"), 3);
            Assert.Equal(303.030, (double)Get(data, "freqMin"), 3);
            // The average is taken over the frames, two at 303.030 and one at 312.5, which gives
            // about 306.19; the check uses three decimal places.
            Assert.Equal((303.0303 * 2 + 312.5) / 3, (double)Get(data, "freqAvg"), 3);

            // Group 1 takes bit0 alone; its equal extremes widen the axis alone.
            Statistic equal = OpenChild<Statistic>(main, "toolStripButton2_Click", 1);
            Paint(equal, "pictureBox1_Paint");
            data = Get(equal, "g_statisticData");
            Assert.Equal(303.030, ((double[])Get(data, "freq"))[1], 3);
            Assert.Equal(303.030, (double)Get(data, "freqMax"), 3);
            Assert.Equal(303.030, (double)Get(data, "freqMin"), 3);
            Assert.True((double)Get(Get(equal, "g_drawStatistic"), "FreqAxisYDiv") > 0);
        }

        [Fact]
        public void StatisticWheelAndLeftDragMoveTheChart() {
            TypeC_main main = OpenMain(Frames(100));
            Statistic statistic = OpenChild<Statistic>(main, "toolStripButton2_Click", 0);
            // Reads indexOffset afresh on every call, so each assertion sees the value after the
            // last event.
            Func<int> offset = () => (int)Get(Get(statistic, "g_drawStatistic"), "indexOffset");
            Action<int, int> wheel = (delta, steps) => {
                for (int i = 0; i < steps; i++) {
                    Call(statistic, "pictureBox1_MouseWheel", null, Mouse(MouseButtons.None, 500, delta));
                }
            };

            // One frame a step, from the first frame to the last.
            wheel(120, 1);
            // A forward notch at offset 0 leaves it at 0.
            Assert.Equal(0, offset());
            wheel(-120, 120);
            // 120 backward notches over 100 frames stop at 99, the last frame index, rather than
            // at 120.
            Assert.Equal(99, offset());
            wheel(120, 120);
            Assert.Equal(0, offset());
            // A chart with no frames, opened before a capture is loaded, stays put.
            Statistic empty = OpenChild<Statistic>(OpenMain(), "toolStripButton2_Click", 0);
            Call(empty, "pictureBox1_MouseWheel", null, Mouse(MouseButtons.None, 500, -120));
            // With no frames there is no last index to move to, so the offset stays at 0.
            Assert.Equal(0, (int)Get(Get(empty, "g_drawStatistic"), "indexOffset"));

            // 3% of 100 frames per move event, right of the press point forward, left back.
            foreach (int[] move in new[] { new[] { 500, 0 }, new[] { 600, 3 }, new[] { 700, 6 }, new[] { 400, 3 }, new[] { 400, 3 } }) {
                Call(statistic, "pictureBox1_MouseMove", null, Mouse(MouseButtons.Left, move[0], 0));
                Assert.Equal(move[1], offset());
            }
            // After the button is released, the wheel puts the offset at 99; a new drag to the
            // right then cannot push it past the last frame.
            Call(statistic, "pictureBox1_MouseUp", null, Mouse(MouseButtons.Left, 400, 0));
            wheel(-120, 120);
            Call(statistic, "pictureBox1_MouseMove", null, Mouse(MouseButtons.Left, 500, 0));
            Call(statistic, "pictureBox1_MouseMove", null, Mouse(MouseButtons.Left, 600, 0));
            Assert.Equal(99, offset());
        }

        [Fact]
        public void StatisticDoubleClickOnABarSelectsThatFrameInTheMainWindow() {
            TypeC_main main = OpenMain(Frames(5));
            Statistic statistic = OpenChild<Statistic>(main, "toolStripButton2_Click", 0);
            DataGridView grid = (DataGridView)Get(main, "dataGridView1");
            // Slots are 10 px bars 10 px apart from x = 80: frame 2 spans 120 to 130.
            Call(statistic, "pictureBox1_MouseMove", null, Mouse(MouseButtons.None, 125, 0));
            // EventArgs.Empty carries no position, so the double-click acts on the point of the
            // last MouseMove.
            Call(statistic, "pictureBox1_DoubleClick", null, EventArgs.Empty);
            Assert.Equal(2, grid.CurrentCell.RowIndex);
            // With full-row selection, making a cell of row 2 current also selects the whole row.
            Assert.True(grid.Rows[2].Selected);

            // A gap, and a slot past the last frame, select nothing.
            foreach (int x in new[] { 95, 80 + 7 * 20 + 5 }) {
                Call(statistic, "pictureBox1_MouseMove", null, Mouse(MouseButtons.None, x, 0));
                Call(statistic, "pictureBox1_DoubleClick", null, EventArgs.Empty);
                Assert.Equal(2, grid.CurrentCell.RowIndex);
            }
        }

        static int Y(Form vbus, string convert, object value) {
            // Each convert method returns its result through a second, out parameter, and Invoke
            // writes that value back into this array.
            object[] args = { value, null };
            Call(vbus, convert, args);
            return (int)args[1];
        }
        static long Value(Form vbus, string convert, int y) {
            object[] args = { y, null };
            Call(vbus, convert, args);
            // Convert.ToInt64 reads either result type: ulong millivolts or long milliamps.
            return Convert.ToInt64(args[1]);
        }

        [Fact]
        public void VbusScalesAndTheirClamps() {
            TypeC_main main = OpenMain(Capture);
            VBUSForm vbus = OpenChild<VBUSForm>(main, "toolStripButton3_Click", 0);
            Rectangle region = (Rectangle)Get(Get(vbus, "g_drawWave"), "WaveRegion");
            int mid = region.Y + region.Height / 2;

            // Voltage maps 0 to 20000 mV onto the region from bottom to top: 10000 mV falls at the
            // middle, and 25000 mV stops at the top.
            Assert.Equal(region.Bottom, Y(vbus, "convertVtoY", 0UL));
            Assert.Equal(mid, Y(vbus, "convertVtoY", 10000UL));
            Assert.Equal(region.Y, Y(vbus, "convertVtoY", 20000UL));
            Assert.Equal(region.Y, Y(vbus, "convertVtoY", 25000UL));
            // Going to a pixel and back rounds the value, so 5000 mV only has to come back within
            // 100 mV.
            Assert.InRange(Value(vbus, "convertYtoV", Y(vbus, "convertVtoY", 5000UL)), 4900, 5100);
            // A y outside the region is held to the ends of the scale: 20000 mV above it and 0
            // below it.
            Assert.Equal(20000, Value(vbus, "convertYtoV", region.Y - 1));
            Assert.Equal(0, Value(vbus, "convertYtoV", region.Bottom + 1));

            // Current is centred on 0 mA; ±6000 mA stops at the edges, while a y outside the
            // region reads back as ±5000 mA.
            Assert.Equal(mid, Y(vbus, "convertAtoY", 0L));
            Assert.Equal(region.Y, Y(vbus, "convertAtoY", 6000L));
            Assert.Equal(region.Bottom, Y(vbus, "convertAtoY", -6000L));
            Assert.InRange(Value(vbus, "convertYtoA", Y(vbus, "convertAtoY", -2500L)), -2550, -2450);
            Assert.InRange(Value(vbus, "convertYtoA", Y(vbus, "convertAtoY", 2500L)), 2450, 2550);
            Assert.Equal(5000, Value(vbus, "convertYtoA", region.Y - 1));
            Assert.Equal(-5000, Value(vbus, "convertYtoA", region.Bottom + 1));
        }

        [Fact]
        public void VbusWheelZoomsOnlyInZoomMode() {
            // 200 VBUS samples, 1 ms apart.
            TypeC_main main = OpenMain(Enumerable.Range(0, 200).Select(i => string.Format("V {0} 5000 100", i * 1000000)).ToArray());
            VBUSForm vbus = OpenChild<VBUSForm>(main, "toolStripButton3_Click", 0);
            PictureBox wave = (PictureBox)Get(vbus, "WavePic");
            Func<int[]> view = () => new[] { (int)Get(Get(vbus, "g_drawWave"), "startPoint"), (int)Get(Get(vbus, "g_drawWave"), "endPoint") };
            Paint(vbus, "WavePic_Paint");
            // The first paint shows every sample, from index 0 to 199.
            Assert.Equal(new[] { 0, 199 }, view());

            Call(vbus, "WavePic_MouseWheel", null, Mouse(MouseButtons.None, wave.Width / 2, 120));
            // Before zoom mode is turned on, the wheel does not change the view.
            Assert.Equal(new[] { 0, 199 }, view());

            // The first click of this button turns zoom mode on, and the second, further down,
            // turns it off.
            Call(vbus, "toolStripButton1_Click", null, EventArgs.Empty);
            Call(vbus, "WavePic_MouseWheel", null, Mouse(MouseButtons.None, wave.Width / 2, 120));
            int[] zoomedIn = view();
            Assert.True(zoomedIn[0] > 0 && zoomedIn[1] < 199, string.Join(",", zoomedIn));
            Call(vbus, "WavePic_MouseWheel", null, Mouse(MouseButtons.None, wave.Width / 2, -120));
            int[] zoomedOut = view();
            // Zooming out must give a wider view than zooming in did, while staying inside samples
            // 0 to 199.
            Assert.True(zoomedOut[0] >= 0 && zoomedOut[1] <= 199 && zoomedOut[1] - zoomedOut[0] > zoomedIn[1] - zoomedIn[0], string.Join(",", zoomedOut));

            Call(vbus, "toolStripButton1_Click", null, EventArgs.Empty);
            Paint(vbus, "WavePic_Paint");
            // After zoom mode is turned off, the next paint shows the whole capture again.
            Assert.Equal(new[] { 0, 199 }, view());
        }

        [Fact]
        public void ClosingAVbusWindowOrTheMainWindowStopsTheDisplayThread() {
            TypeC_main main = OpenMain(Capture);
            VBUSForm first = OpenChild<VBUSForm>(main, "toolStripButton3_Click", 0);
            VBUSForm second = OpenChild<VBUSForm>(main, "toolStripButton3_Click", 0);
            // Each VBUS window runs its own display thread.
            Assert.True(((Thread)Get(second, "g_waveDisplayThread")).IsAlive);

            first.Close();
            // Checked right after Close, so the thread must have ended by the time Close returns;
            // the second window's thread keeps running.
            Assert.False(((Thread)Get(first, "g_waveDisplayThread")).IsAlive);
            Assert.True(((Thread)Get(second, "g_waveDisplayThread")).IsAlive);
            // The main window's FormClosed calls Application.Exit, which closes the second VBUS
            // window and so stops its thread.
            main.Close();
            Assert.False(((Thread)Get(second, "g_waveDisplayThread")).IsAlive);
        }
    }
}
