/*
 * Plots VBUS voltage and current as two traces in a PictureBox, taking the samples from the
 * parser's first power list, with a crosshair readout and wheel zoom. On load, a background thread
 * checks that list every 100 ms. When zoom is off and the last index differs from the one last
 * drawn, the thread posts a repaint to the UI thread. Each Paint stores its Graphics in shared
 * state and, unless zoom mode is on, resets the view to the whole list; it then either clears the
 * picture or draws the axes and traces. In zoom mode the wheel handler works out target start and
 * end times, and FindMatchPoint turns them into the sample indices that bound the view. The parser
 * handle needs to be set before the form loads, since both the thread and painting read it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TypeC_Monitor
{
    public partial class VBUSForm : Form
    {
        /// <summary>
        /// Sample source; only index 0 of g_pdPowerList is read, each item giving TimeLine, Voltage
        /// (shown as mV) and Current (signed, shown as mA).
        /// </summary>
        private UPMLib.UPMParser g_UPMParser;
        /// <summary>
        /// Set by FormClosing and tested by the display thread on each pass of its loop.
        /// </summary>
        private Boolean g_waveDisplayThreadDestroy;
        /// <summary>
        /// While true, Paint keeps the current startPoint/endPoint window and the display thread
        /// stops asking for repaints.
        /// </summary>
        private Boolean g_zoomMode;
        /// <summary>
        /// Written by Paint and the mouse handlers on the UI thread; the display thread reads
        /// endPoint to decide whether to repaint.
        /// </summary>
        private DRAW_WAVE_ST g_drawWave;
        /// <summary>
        /// Pixel positions of the samples drawn in the current pass, rebuilt by drawVA so each new
        /// point can be joined to the previous one.
        /// </summary>
        private List<Point> g_pointV;
        private List<Point> g_pointA;
        private Thread g_waveDisplayThread;
        /// <summary>
        /// Held as a struct field, so assignments such as g_drawWave.endPoint = x change the stored
        /// state in place rather than a copy.
        /// </summary>
        struct DRAW_WAVE_ST
        {
            public Graphics PenGraphics;
            public Pen penW;
            public Pen penGray;
            public Pen penGray1;
            public Pen penTimeMeasureCursor;
            public Pen penVBUSV;
            public Pen penVBUSA;
            public UInt64 gridDiv;
            public UInt64 gridFirstDivTime;
            /// <summary>
            /// Plot area inside the PictureBox; computed once in WaveDisplayInit, and every
            /// conversion between values and pixels is relative to it.
            /// </summary>
            public Rectangle WaveRegion;
            /// <summary>
            /// Inclusive indices into the sample list that bound the visible window; an endPoint of
            /// 0 means there is nothing to draw.
            /// </summary>
            public int startPoint;
            public int endPoint;
            /// <summary>
            /// Last mouse position over the PictureBox in pixels, used for the crosshair.
            /// </summary>
            public int cursorX;
            public int cursorY;
        }
        public VBUSForm()
        {
            InitializeComponent();
        }
        public void SetUPMParserHandle(UPMLib.UPMParser parser)
        {
            g_UPMParser = parser;
        }
        /// <summary>
        /// The point lists are created before the thread starts because painting uses them; the
        /// wheel handler is attached here rather than in the designer code.
        /// </summary>
        private void VBUSForm_Load(object sender, EventArgs e)
        {
            g_pointV = new List<Point>();
            g_pointA = new List<Point>();
            WaveDisplayInit();
            g_waveDisplayThreadDestroy = false;
            g_waveDisplayThread = new Thread(new ThreadStart(waveDisplayThread));
            g_waveDisplayThread.Start();
            WavePic.MouseWheel += new MouseEventHandler(WavePic_MouseWheel);
        }
        /// <summary>
        /// With the designer size 678x476: X = 20, Y = 23, Width = 658, Height = 476 - 57 = 419.
        /// That puts Bottom at 442 and leaves 34 px below the plot for the time and value labels.
        /// </summary>
        private void WaveDisplayInit()
        {
            g_drawWave.penW = new Pen(Color.White, 2);
            g_drawWave.penGray = new Pen(Color.Gray, 2);
            g_drawWave.penGray1 = new Pen(Color.Gray, 1);
            g_drawWave.penGray1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            g_drawWave.penVBUSV = new Pen(Color.Green);
            g_drawWave.penVBUSA = new Pen(Color.Yellow);
            g_drawWave.penTimeMeasureCursor = new Pen(Color.Aquamarine);
            g_drawWave.gridDiv = 0;
            g_drawWave.gridFirstDivTime = 0;
            g_drawWave.WaveRegion.X = WavePic.Width * 3 / 100;
            g_drawWave.WaveRegion.Y = WavePic.Height * 5 / 100;
            g_drawWave.WaveRegion.Width = WavePic.Width - g_drawWave.WaveRegion.X;
            g_drawWave.WaveRegion.Height = WavePic.Height - (g_drawWave.WaveRegion.Y * 5 / 2);
            g_drawWave.startPoint = g_drawWave.endPoint = 0;
        }
        delegate void drawPic_delegate();
        /// <summary>
        /// Called from the display thread, so it hops to the UI thread; once there, Refresh
        /// repaints synchronously.
        /// </summary>
        private void DrawPicture()
        {
            if (this.InvokeRequired)
            {
                drawPic_delegate drawPic = new drawPic_delegate(DrawPicture);
                // BeginInvoke does not wait for the UI thread. This lets FormClosing block in Join
                // without the worker being stuck waiting on the UI thread.
                this.BeginInvoke(drawPic);
            }
            else
            {
                WavePic.Refresh();
            }
        }
        private void waveDisplayThread()
        {
            while(!g_waveDisplayThreadDestroy)
            {
                if (g_UPMParser.g_pdPowerList[0] != null)
                {
                    if (!g_zoomMode)
                    {
                        // A repaint is needed only when the list's last index differs from the
                        // drawn endPoint; with 51 samples and endPoint 50, nothing is redrawn.
                        if ((g_UPMParser.g_pdPowerList[0].Count()-1) != g_drawWave.endPoint)
                        {
                            DrawPicture();
                        }
                    }
                    // Paces the check to about ten times a second.
                    Thread.Sleep(100);
                }
            }	
        }
        private void VBUSForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            g_waveDisplayThreadDestroy = true;
            // Waits for the loop to see the flag, which can take up to one 100 ms sleep.
            g_waveDisplayThread.Join();	
        }
        private void clearWave()
        {
            SolidBrush sb = new SolidBrush(Color.Black);	
            // Paints the whole PictureBox black; Paint uses this when endPoint is 0.
            g_drawWave.PenGraphics.FillRectangle(sb, new Rectangle(0, 0, WavePic.Width, WavePic.Height));
            sb.Dispose();
        }
        private void drawWave()
        {
            // The axes and cursor are drawn first so that the traces end up on top of them.
            drawPanel();
            drawVA();
        }
        private void drawPanel()
        {
            ulong voltage = 0;
            long current = 0;
            // Draws the bottom axis, the left axis from Bottom up to the top of the picture, and a
            // dotted midline. The three labels match the scales used by the convert methods: 0 V /
            // -5 A at the bottom, 10 V / 0 A at mid-height and 20 V / 5 A at the top.
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penGray, g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Bottom, g_drawWave.WaveRegion.Right, g_drawWave.WaveRegion.Bottom);
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penGray, g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Bottom, g_drawWave.WaveRegion.X, 0);
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penGray1, g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Y + (g_drawWave.WaveRegion.Height / 2), g_drawWave.WaveRegion.Right, g_drawWave.WaveRegion.Y + (g_drawWave.WaveRegion.Height / 2));
            g_drawWave.PenGraphics.DrawString("0V -5A", new Font("Calibri", 8), new SolidBrush(Color.White), g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Bottom);
            g_drawWave.PenGraphics.DrawString("10V 0A", new Font("Calibri", 8), new SolidBrush(Color.White), g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Y + (g_drawWave.WaveRegion.Height / 2));
            g_drawWave.PenGraphics.DrawString("20V 5A", new Font("Calibri", 8), new SolidBrush(Color.White), g_drawWave.WaveRegion.X, g_drawWave.WaveRegion.Y);

            // The crosshair is drawn only when the pointer is right of the plot's left edge and
            // above its bottom.
            if (g_drawWave.cursorX > g_drawWave.WaveRegion.Left && g_drawWave.cursorY < g_drawWave.WaveRegion.Bottom)
            {
                //Cursor
                // Time since the view's first sample, scaled over the plot region as drawVA places
                // the samples.
                float mousetime = (float)(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine) * (g_drawWave.cursorX - g_drawWave.WaveRegion.X) / g_drawWave.WaveRegion.Width;
                // Dividing by 1,000,000 gives the milliseconds shown. For a 2,000,000-unit window
                // with the cursor at X 349: (349 - 20) / 658 = 0.5, giving 1,000,000, which is
                // shown as 1.00 ms.
                mousetime = mousetime / 1000000f;
                g_drawWave.PenGraphics.DrawLine(g_drawWave.penGray1, g_drawWave.cursorX, g_drawWave.WaveRegion.Bottom, g_drawWave.cursorX, 0);
                // Within 80 px of the right edge, the label moves 50 px left so it stays inside
                // the picture.
                if(g_drawWave.cursorX < (g_drawWave.WaveRegion.Right-80))
                    g_drawWave.PenGraphics.DrawString(mousetime.ToString("F2") + "ms", new Font("Calibri", 8), new SolidBrush(Color.White), g_drawWave.cursorX, g_drawWave.WaveRegion.Bottom + 10);
                else
                    g_drawWave.PenGraphics.DrawString(mousetime.ToString("F2") + "ms", new Font("Calibri", 8), new SolidBrush(Color.White), g_drawWave.cursorX-50, g_drawWave.WaveRegion.Bottom + 10);

                // Reads the scale values under the cursor's Y position, not a sample's values.
                convertYtoV(g_drawWave.cursorY, out voltage);
                convertYtoA(g_drawWave.cursorY, out current);
                g_drawWave.PenGraphics.DrawString(voltage.ToString() + "mV", new Font("Calibri", 8), new SolidBrush(Color.Green), g_drawWave.cursorX - 50, g_drawWave.WaveRegion.Bottom + 20);
                g_drawWave.PenGraphics.DrawString(current.ToString() + "mA", new Font("Calibri", 8), new SolidBrush(Color.Yellow), g_drawWave.cursorX, g_drawWave.WaveRegion.Bottom + 20);
            }
            // Legend in the top-right corner: a short green line for V and a yellow one for A.
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penVBUSV, WavePic.Width - 130, 40, WavePic.Width - 110, 40);
            g_drawWave.PenGraphics.DrawString("V", new Font("Calibri", 8), new SolidBrush(Color.Green), WavePic.Width - 110, 35);
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penVBUSA, WavePic.Width - 130, 50, WavePic.Width - 110, 50);
            g_drawWave.PenGraphics.DrawString("A", new Font("Calibri", 8), new SolidBrush(Color.Yellow), WavePic.Width - 110, 45);
        }
        /// <summary>
        /// Maps each sample in the inclusive window to a point, draws it and joins it to the
        /// previous point.
        /// </summary>
        private void drawVA()
        {
            int y = 0;
            Point V = new Point();
            Point A = new Point();
            int startIndex = g_drawWave.startPoint;
            int stopIndex = g_drawWave.endPoint;
            g_pointV.Clear();
            g_pointA.Clear();
            for (int i = startIndex; i <= stopIndex; i++)
            {
                int Ay = 0;
                convertVtoY(g_UPMParser.g_pdPowerList[0][i].Voltage, out y);
                convertAtoY(g_UPMParser.g_pdPowerList[0][i].Current, out Ay);
                // X grows linearly with time across the region's Width. With a window from time
                // 1000 to 3000, a sample at 2000 and a Width of 658: X = 20 + 329 = 349. Index 0
                // is placed directly at the left edge.
                V.X = A.X = i == 0 ? g_drawWave.WaveRegion.X : g_drawWave.WaveRegion.X + (int)((float)g_drawWave.WaveRegion.Width * (g_UPMParser.g_pdPowerList[0][i].TimeLine - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine) / (float)(g_UPMParser.g_pdPowerList[0][stopIndex].TimeLine - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine));
                V.Y = y;
                A.Y = Ay;
                drawVPoint(V);
                drawAPoint(A);

                g_pointV.Add(V);
                g_pointA.Add(A);

                // Joining starts from the second point, since the first has nothing before it.
                if (g_pointV.Count > 1)
                {
                    connectVPoint(V, g_pointV[g_pointV.Count - 2]);
                    connectAPoint(A, g_pointA[g_pointA.Count - 2]);
                }
            }
            // Once endPoint is at least 3, the last sample's mV and mA are written next to the
            // trace ends. A flow-direction label is chosen by the sign of the current; zero
            // current shows neither label.
            if(g_drawWave.endPoint>2)
            {
                g_drawWave.PenGraphics.DrawString(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].Voltage.ToString() + "mV", new Font("Calibri", 8), new SolidBrush(Color.Green), V.X - 50, V.Y);
                g_drawWave.PenGraphics.DrawString(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].Current.ToString() + "mA", new Font("Calibri", 8), new SolidBrush(Color.Yellow), A.X - 50, A.Y);
                if(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].Current>0)
                {
                    g_drawWave.PenGraphics.DrawString("Male --> Female", new Font("Calibri", 8), new SolidBrush(Color.Yellow), WavePic.Width - 100, 45);
                }
                else if(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].Current<0)
                {
                    g_drawWave.PenGraphics.DrawString("Male <-- Female", new Font("Calibri", 8), new SolidBrush(Color.Yellow), WavePic.Width - 100, 45);
                }
            }
        }
        /// <summary>
        /// Clamps to 20,000 mV, so 0 mV maps to Bottom and 20,000 mV to Y. For example, 5000 mV
        /// gives Vp 0.75 and 23 + 314 = 337.
        /// </summary>
        private void convertVtoY(UInt64 v, out int y)
        {
            if (v > (20 * 1000))
                v = (20 * 1000);
            float Vp = 1.0f - ((float)v / (20 * 1000));
            y = g_drawWave.WaveRegion.Y + (int)(Vp * g_drawWave.WaveRegion.Height);
        }
        /// <summary>
        /// Inverse of convertVtoY; points below the region read as 0 and points above it as 20,000.
        /// Truncation makes the round trip inexact: y 337 gives 20,000 × (1 - 314/419), which is
        /// 5011.
        /// </summary>
        private void convertYtoV(int y, out UInt64 v)
        {
            if (y > g_drawWave.WaveRegion.Bottom)
            {
                v = 0;
            }
            else if(y < g_drawWave.WaveRegion.Y)
            {
                v = (20 * 1000);
            }
            else
            {
                v = (UInt64)(20 * 1000 * (1 - (((float)y - g_drawWave.WaveRegion.Y) / g_drawWave.WaveRegion.Height)));
            }
        }
        /// <summary>
        /// Clamps to ±5000 mA; both branches work out to 0.5 - a/10000, so 0 mA falls on the
        /// midline. For example, -2500 mA gives Vp 0.75 and y 337.
        /// </summary>
        private void convertAtoY(Int64 a, out int y)
        {
            if (a > (5 * 1000))
                a = (5 * 1000);
            else if (a < (-5 * 1000))
                a = (-5 * 1000);
            float Vp;
            if (a >= 0) Vp = 0.5f - (float)a / 10000;
            else Vp = 0.5f + (float)a / -10000;
            y = g_drawWave.WaveRegion.Y + (int)(Vp * g_drawWave.WaveRegion.Height);
        }
        /// <summary>
        /// Inverse of convertAtoY. The region is split at the midline into negative and positive
        /// halves; y 337 gives Mp 0.7494, which is 0.2494 × -10000, or -2494 mA.
        /// </summary>
        private void convertYtoA(int y, out Int64 a)
        {
            if (y > g_drawWave.WaveRegion.Bottom)
            {
                a = -5 * 1000;
            }
            else if (y < g_drawWave.WaveRegion.Y)
            {
                a = (5 * 1000);
            }
            else
            {
                float Mp = (float)(y - g_drawWave.WaveRegion.Y) / g_drawWave.WaveRegion.Height;
                if (y > g_drawWave.WaveRegion.Y + (g_drawWave.WaveRegion.Height / 2))
                {
                    a = (Int64)((Mp - 0.5) * -10000);
                }
                else
                {
                    a = (Int64)((0.5 - Mp) * 10000);
                }
            }
        }
        private void drawVPoint(Point V)
        {
            // Draws a 2x2 marker centred on the sample.
            g_drawWave.PenGraphics.DrawRectangle(g_drawWave.penVBUSV, V.X - 1, V.Y - 1, 2, 2);
        }
        private void drawAPoint(Point A)
        {
            g_drawWave.PenGraphics.DrawRectangle(g_drawWave.penVBUSA, A.X - 1, A.Y - 1, 2, 2);
        }
        private void connectVPoint(Point P1, Point P2)
        {
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penVBUSV, P1.X, P1.Y, P2.X, P2.Y);
        }
        private void connectAPoint(Point P1, Point P2)
        {
            g_drawWave.PenGraphics.DrawLine(g_drawWave.penVBUSA, P1.X, P1.Y, P2.X, P2.Y);
        }

        private void WavePic_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The event's Graphics is valid only during this call, so every draw helper has to
                // run from inside Paint. Any exception raised here ends this paint without drawing
                // the rest.
                g_drawWave.PenGraphics = e.Graphics;
                if (!g_zoomMode)
                {
                    g_drawWave.startPoint = 0;
                    // Outside zoom the view always covers the whole list; both an empty list and a
                    // single sample give endPoint 0, which leads to a plain clear.
                    g_drawWave.endPoint = g_UPMParser.g_pdPowerList[0].Count() > 0 ? (g_UPMParser.g_pdPowerList[0].Count() - 1) : 0;
                }
                if (g_drawWave.endPoint == 0) clearWave();
                else drawWave();
            }
            catch
            {
                ;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Entering zoom keeps whatever window is on screen. Leaving it repaints, and that
            // paint resets the view to the whole list.
            g_zoomMode = !g_zoomMode;
            if(g_zoomMode)
            {
                toolStripButton1.Image = Properties.Resources.btncheckon5;
                WavePic.Cursor = Cursors.Cross;
            }
            else
            {
                toolStripButton1.Image = Properties.Resources.btncheckoff5;
                WavePic.Cursor = Cursors.Default;
                WavePic.Refresh();
            }
        }

        private void WavePic_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel input is ignored unless zoom mode is on and there is something drawn.
            if (!g_zoomMode || g_drawWave.endPoint == 0)
                return;
            try
            {
                int startP = 0;
                int endP = 0;

                bool zoomIn;
                // The pointer time is scaled over the PictureBox width, not the plot region. For a
                // 0..1,000,000 window with the pointer at X 339 of 678, startT is 500,000.
                UInt64 startT = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine + (UInt64)(e.X * (Int64)(g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine)) / (UInt64)WavePic.Width;
                UInt64 scope = (g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine);
                UInt64 half = scope / 2;
                UInt64 oriStartTime = 0, oriEndTime = 0;
                if (e.Delta < 0)
                {//Zoom Out
                    zoomIn = false;
                    // On zoom-out the side the pointer is nearer grows more. With the pointer in
                    // the right half and a scope of 1,000,000, the end moves out by 100,000 and
                    // the start back by 50,000; otherwise these amounts swap. The end is capped at
                    // the last sample's time. The start moves back only when that stays after the
                    // first sample's time.
                    if ((startT - g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine) > half)
                    {
                        oriEndTime = g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine + (10 * scope / 100);
                        if (oriEndTime > g_UPMParser.g_pdPowerList[0][g_UPMParser.g_pdPowerList[0].Count-1].TimeLine)
                        {
                            oriEndTime = g_UPMParser.g_pdPowerList[0][g_UPMParser.g_pdPowerList[0].Count - 1].TimeLine;
                        }

                        if ((g_UPMParser.g_pdPowerList[0][0].TimeLine + (5 * scope / 100)) < g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine)
                        {
                            oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine - (5 * scope / 100);
                        }
                        else oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine;
                    }
                    else
                    {
                        oriEndTime = g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine + (5 * scope / 100);
                        if (oriEndTime > g_UPMParser.g_pdPowerList[0][g_UPMParser.g_pdPowerList[0].Count-1].TimeLine)
                        {
                            oriEndTime = g_UPMParser.g_pdPowerList[0][g_UPMParser.g_pdPowerList[0].Count - 1].TimeLine;
                        }

                        if ((g_UPMParser.g_pdPowerList[0][0].TimeLine + (10 * scope / 100)) < g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine)
                        {
                            oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine - (10 * scope / 100);
                        }
                        else oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine;
                    }
                }
                else
                {//Zoom in
                    zoomIn = true;
                    // On zoom-in, pct[tenth]% of the scope is trimmed from the start and pct[9 -
                    // tenth]% from the end, where tenth is the pointer's tenth of the width. A
                    // pointer at the far left trims 0% from the start and 10% from the end, so the
                    // left side is kept; tenths 4 and 5 trim 5% from each side.
                    int[] pct = new int[] { 0, 2, 3, 4, 5, 5, 6, 7, 8, 10 };
                    int pointerTenth = (int)(e.X / (WavePic.Width / 10f));
                    // Checked first because the times are unsigned, so subtracting more than the
                    // end time would wrap around.
                    if (g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine > (((UInt64)pct[9 - pointerTenth] * scope) / 100))
                    {
                        oriEndTime = g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine - (((UInt64)pct[9 - pointerTenth] * scope) / 100);
                    }
                    else
                    {
                        oriEndTime = g_UPMParser.g_pdPowerList[0][g_drawWave.endPoint].TimeLine;
                    }

                    // The start moves forward only when the first sample's time plus the trim is
                    // still before the new end.
                    if ((g_UPMParser.g_pdPowerList[0][0].TimeLine + ((UInt64)pct[pointerTenth] * scope) / 100) < oriEndTime)
                    {
                        oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine + ((UInt64)pct[pointerTenth] * scope) / 100;
                    }
                    else
                    {
                        oriStartTime = g_UPMParser.g_pdPowerList[0][g_drawWave.startPoint].TimeLine;
                    }
                }

                FindMatchPoint(oriStartTime, oriEndTime, ref startP, ref endP, zoomIn);

                // Only a non-empty, in-range window is applied; otherwise the view stays as it
                // was.
                if (startP < endP && endP < g_UPMParser.g_pdPowerList[0].Count() && startP < g_UPMParser.g_pdPowerList[0].Count())
                {
                    g_drawWave.endPoint = endP;
                    g_drawWave.startPoint = startP;
                    WavePic.Refresh();
                }
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// Converts target times into the nearest sample indices. Zoom-in searches only the current
        /// window. Zoom-out searches before startPoint for the start and from endPoint to the
        /// list's end for the end; when startPoint is 0, startP keeps the value passed in. Because
        /// the comparison uses &lt;=, ties go to the later index.
        /// </summary>
        private void FindMatchPoint(UInt64 startT, UInt64 endT, ref int startP, ref int endP,Boolean zoomIn)
        {
            int i = 0;
            Int64 sTimeLine, eTimeLine;
            if (g_drawWave.endPoint == 0)
                return;

            // Starting at MaxValue ensures the first sample examined is always taken.
            UInt64 shortest_startT = UInt64.MaxValue, shortest_endT = UInt64.MaxValue;

            if (zoomIn)
            {//Zoom in
                for (i = g_drawWave.startPoint; i <= g_drawWave.endPoint; i++)
                {
                    // The unsigned difference wraps when the sample is earlier than the target;
                    // casting it to Int64 turns that into a negative value, so Math.Abs gives the
                    // distance either way.
                    sTimeLine = (Int64)(g_UPMParser.g_pdPowerList[0][i].TimeLine - startT);
                    eTimeLine = (Int64)(g_UPMParser.g_pdPowerList[0][i].TimeLine - endT);

                    if ((UInt64)Math.Abs(sTimeLine) <= shortest_startT)
                    {
                        shortest_startT = (UInt64)Math.Abs(sTimeLine);
                        startP = i;
                    }

                    if ((UInt64)Math.Abs(eTimeLine) <= shortest_endT)
                    {
                        shortest_endT = (UInt64)Math.Abs(eTimeLine);
                        endP = i;
                    }
                }
                // When the nearest matches leave the window unchanged and it spans at least four
                // samples, one sample is dropped at each end so every zoom-in step still narrows
                // the view; for example, 10..13 becomes 11..12.
                if (startP == g_drawWave.startPoint && endP == g_drawWave.endPoint && (endP - startP >= 3)) // 才放大到極限.
                {
                    startP = startP + 1;
                    endP = endP - 1;
                }
            }
            else
            {//Zoom Out
                for (i = 0; i < g_drawWave.startPoint; i++)
                {
                    sTimeLine = (Int64)(g_UPMParser.g_pdPowerList[0][i].TimeLine - startT);
                    if ((UInt64)Math.Abs(sTimeLine) <= shortest_startT)
                    {
                        shortest_startT = (UInt64)Math.Abs(sTimeLine);
                        startP = i;
                    }
                }
                for (i = g_drawWave.endPoint; i < g_UPMParser.g_pdPowerList[0].Count; i++)
                {
                    eTimeLine = (Int64)(g_UPMParser.g_pdPowerList[0][i].TimeLine - endT);
                    if ((UInt64)Math.Abs(eTimeLine) <= shortest_endT)
                    {
                        shortest_endT = (UInt64)Math.Abs(eTimeLine);
                        endP = i;
                    }   
                }
            }
        }

        private void WavePic_MouseEnter(object sender, EventArgs e)
        {
            // As in Statistic: the PictureBox does not take focus by itself, and without focus it
            // gets no wheel events.
            WavePic.Focus();
        }

        private void WavePic_MouseMove(object sender, MouseEventArgs e)
        {
            // Each move repaints so the crosshair follows the mouse; outside zoom mode this also
            // redraws the full trace.
            g_drawWave.cursorX = e.X;
            g_drawWave.cursorY = e.Y;
            WavePic.Refresh();
        }
    }
}
