/*
 * Charts per-frame statistics for one package group of a UPMParser, either as bars of frame
 * duration (end-of-package time minus start time, divided by 1000 for display) or as dots of a
 * per-frame rate worked out from bit durations. Load records the starting geometry of the child
 * controls, works out every figure once into g_statisticData, and creates the pens and brushes.
 * Each Paint then rebuilds the axis scale from the current picture box height and redraws the
 * chosen chart, its axis labels, a summary panel and, while dragging, a position indicator. The
 * wheel and left-button drags move indexOffset, the first frame drawn; the pointer position drives
 * hover labels; a double-click turns the pointer position into a frame index and hands it to the
 * main window. pkgGroup and SetUPMParserHandle must be set before the form loads, because Load
 * reads the parser straight away, and SetMainWinHandle must be set before a double-click lands on
 * a frame.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UPMLib;


namespace TypeC_Monitor
{
    public partial class Statistic : Form
    {
        //Global variables
        DRAW_STATISTIC_ST       g_drawStatistic;
        /// <summary>
        /// Holds each direct child control together with its original location and size, so that
        /// resizing can always scale from the original values.
        /// </summary>
        WIN_FORM_SIZE_CONTROL_ST g_winFormSizeControl;
        /// <summary>
        /// Source of the package list; set through SetUPMParserHandle and read by Load, the drag
        /// handler and drawShiftTip.
        /// </summary>
        UPMParser                g_UPMParser;
        /// <summary>
        /// Filled once by CollectStatisticData during Load and only read afterwards.
        /// </summary>
        STATISTIC_DATA_ST        g_statisticData;
        /// <summary>
        /// Chooses which chart Paint draws; set by Load and by the two toolbar buttons.
        /// </summary>
        STATISTIC_TYPE_ST        g_statisticType;

        /// <summary>
        /// Window that receives the selected frame index on double-click.
        /// </summary>
        TypeC_main              g_mainWin;
        /// <summary>
        /// Index into g_pdPackageList. It also picks the rate formula: group 0 uses a different
        /// formula from every other group.
        /// </summary>
        public int              pkgGroup;
        /// <summary>
        /// X position where the current left-button drag began. Later move events compare against
        /// this fixed point, and MouseUp sets it back to 0.
        /// </summary>
        int                     mouseXOld;

        /// <summary>
        /// Drawing resources and the axis scale, which is rebuilt on every paint, plus view state:
        /// the scroll offset, the last pointer X and whether a drag is in progress.
        /// </summary>
        struct DRAW_STATISTIC_ST {
            /// <summary>
            /// This is the Graphics of the current Paint event, which is only valid during that
            /// event, so the draw helpers work only when called from pictureBox1_Paint.
            /// </summary>
            public Graphics     PenGraphics;
            public Pen          penAxis;
            public Pen          penFastShiftTip1;
            public Pen          penFastShiftTip2;
            public SolidBrush   barNormalBrush;
            public SolidBrush   barMinBrush;
            public SolidBrush   barMaxBrush;
            public SolidBrush   frameInfoBrush;
            public int          barWidth;
            public int          barGap;
            public int          barHeightMax;
            public int          barHeightMin;
            public int          AxisStartX;
            public int          AxisStartY;
            /// <summary>
            /// Data units per pixel and the data value that sits on the x-axis line. Both are set
            /// by InitDrawScale and inverted again by drawFrameTimeDiv for the tick labels.
            /// </summary>
            public double       FrameDurationAxisYDiv;
            public double       FrameDurationAxisYStart;
            public double       FreqAxisYRange;
            public double       FreqAxisYDiv;
            public double       freqAxisYStart;
            public double       freqDefault;
            /// <summary>
            /// Index of the frame drawn in the first slot at AxisStartX. The charts, drawShiftTip
            /// and getPackageIndex all share it, so switching charts keeps the same window.
            /// </summary>
            public int          indexOffset;
            public int          mouseX;
            public bool         bMouseClickMoving;
        }
        /// <summary>
        /// The five lists run in parallel: entry k of each belongs to the same control. Wcounter
        /// walks them together in ResetAllCrlState.
        /// </summary>
        struct WIN_FORM_SIZE_CONTROL_ST {
            public ArrayList    InitialCrl;
            public ArrayList    CrlLocationX;
            public ArrayList    CrlLocationY;
            public ArrayList    CrlSizeWidth;
            public ArrayList    CrlSizeHeight;
            public int          FormSizeWidth;
            public int          FormSizeHeight;
            /// <summary>
            /// Ratio of current to original form size, for example 1530 / 1020 = 1.5 when the form
            /// is widened by half.
            /// </summary>
            public double       FormSizeChangedX;
            public double       FormSizeChangedY;
            public int          Wcounter;
        }
        /// <summary>
        /// Durations and gaps are in ns, bit rates in kbps.
        /// </summary>
        struct STATISTIC_DATA_ST {
            /// <summary>
            /// frameGap[i-1] holds the gap before frame i, so the last element is never written and
            /// stays 0.
            /// </summary>
            public ulong[]      frameDuration;
            public ulong[]      frameGap;
            public double[]     freq;
            public ulong        frameDurationMax;
            public ulong        frameDurationMin;
            public ulong        frameDurationAvg;
            public ulong        frameGapMax;
            public ulong        frameGapMin;
            public ulong        frameGapAvg;
            public double       freqMax;
            public double       freqMin;
            public double       freqAvg;
        }
        enum STATISTIC_TYPE_ST {
            ST_FRAME_DURATION,
            ST_FREQ
        }

        public Statistic() {
            InitializeComponent();

        }

        /// <summary>
        /// The order matters: the geometry snapshot and lists must exist before any resize is
        /// handled, and the statistics and brushes must exist before the picture box paints.
        /// </summary>
        private void Statistic_Load(object sender, EventArgs e) {
            g_statisticType = STATISTIC_TYPE_ST.ST_FRAME_DURATION;
            toolStripButton1.ForeColor = Color.Purple; 

            g_winFormSizeControl.InitialCrl = new ArrayList();
            g_winFormSizeControl.CrlLocationX = new ArrayList();
            g_winFormSizeControl.CrlLocationY = new ArrayList();
            g_winFormSizeControl.CrlSizeHeight = new ArrayList();
            g_winFormSizeControl.CrlSizeWidth = new ArrayList();

            g_winFormSizeControl.FormSizeHeight = this.Height;
            g_winFormSizeControl.FormSizeWidth = this.Width;
            // Records only the direct children (the tool strip and the picture box), in Controls
            // order.
            GetAllCrlLocationSize(this);

            CollectStatisticData();
            InitDrawStyle();
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
        }

        public void SetUPMParserHandle(UPMParser parser) {
            g_UPMParser = parser;
        }
        public void SetMainWinHandle(TypeC_main win) {
            g_mainWin = win;
        }
        /// <summary>
        /// For every package it stores the duration as end minus start, the gap from the previous
        /// package's end to this package's start, and a rate. It keeps running max and min and sums
        /// for averages along the way. With an empty group the arrays stay null and every figure
        /// stays 0.
        /// </summary>
        private void CollectStatisticData() {
            int     i;
            ulong   dataDuration;
            double  frameFreq;

            if (g_UPMParser.g_pdPackageList[pkgGroup].Count > 0) {
                g_statisticData.frameDuration   = new ulong[g_UPMParser.g_pdPackageList[pkgGroup].Count];
                g_statisticData.frameGap        = new ulong[g_UPMParser.g_pdPackageList[pkgGroup].Count];
                g_statisticData.freq            = new double[g_UPMParser.g_pdPackageList[pkgGroup].Count];

                // Min fields start high so that the first value replaces them; the max fields rely
                // on their default of 0.
                g_statisticData.frameDurationMin = g_statisticData.frameGapMin = ulong.MaxValue;
                g_statisticData.freqMin  = 999999.0;

                for (i = 0; i < g_UPMParser.g_pdPackageList[pkgGroup].Count; i++) {
                    dataDuration = g_UPMParser.g_pdPackageList[pkgGroup][i].EOPTimeLineTime - g_UPMParser.g_pdPackageList[pkgGroup][i].PackageStartTimelineTime;
                    g_statisticData.frameDuration[i] = dataDuration;
                    if (dataDuration > g_statisticData.frameDurationMax) {
                        g_statisticData.frameDurationMax = dataDuration;
                    }
                    if (dataDuration < g_statisticData.frameDurationMin) {
                        g_statisticData.frameDurationMin = dataDuration;
                    }
                    // Sums accumulate in the Avg fields and are divided by their counts after the
                    // loop, so the Avg fields hold totals until then. These fields start from
                    // zero only because this runs once, from Load.
                    if (g_statisticData.frameDurationAvg == 0) {
                        g_statisticData.frameDurationAvg = dataDuration;
                    } else {
                        g_statisticData.frameDurationAvg += dataDuration;
                    }
                    if (i > 0) {
                        // The gap for package i is measured against package i-1, so the first
                        // package only contributes a duration and a rate.
                        dataDuration = g_UPMParser.g_pdPackageList[pkgGroup][i].PackageStartTimelineTime - g_UPMParser.g_pdPackageList[pkgGroup][i-1].EOPTimeLineTime;
                        g_statisticData.frameGap[i-1] = dataDuration;
                        if (dataDuration > g_statisticData.frameGapMax) {
                            g_statisticData.frameGapMax = dataDuration;
                        }
                        if (dataDuration < g_statisticData.frameGapMin) {
                            g_statisticData.frameGapMin = dataDuration;
                        }
                        if (g_statisticData.frameGapAvg == 0) {
                            g_statisticData.frameGapAvg = dataDuration;
                        } else {
                            g_statisticData.frameGapAvg += dataDuration;
                        }
                    }

                    // Group 0 uses the mean of two bit-1 durations and one bit-0 duration, each
                    // divided by 1000; for example bit1 2000 and bit0 3000 give (4000 + 3000) /
                    // 1000 / 2 = 3.5 and a rate of 1000 / 3.5 = 285.714. Other groups use bit-0
                    // alone, so bit0 3000 gives 1000 / 3 = 333.333.
                    if (pkgGroup == 0) {
                        frameFreq = 1000.0 / ((g_UPMParser.g_pdPackageList[pkgGroup][i].bit1Duration * 2 + g_UPMParser.g_pdPackageList[pkgGroup][i].bit0Duration) / 1000.0 / 2.0);
                    } else {
                        frameFreq = 1000.0 / (g_UPMParser.g_pdPackageList[pkgGroup][i].bit0Duration / 1000.0);
                    }
                    g_statisticData.freq[i] = frameFreq;
                    if (frameFreq > g_statisticData.freqMax) {
                        g_statisticData.freqMax = frameFreq;
                    }
                    if (frameFreq < g_statisticData.freqMin) {
                        g_statisticData.freqMin = frameFreq;
                    }
                    if (g_statisticData.freqAvg == 0) {
                        g_statisticData.freqAvg = frameFreq;
                    } else {
                        g_statisticData.freqAvg += frameFreq;
                    }
                }
                // Integer division truncates the duration average, so a sum of 2501 over 2 frames
                // gives 1250. The rate average stays fractional.
                g_statisticData.frameDurationAvg = g_statisticData.frameDurationAvg / (ulong)g_UPMParser.g_pdPackageList[pkgGroup].Count;
                g_statisticData.freqAvg = g_statisticData.freqAvg / g_UPMParser.g_pdPackageList[pkgGroup].Count;
                // The gaps lie between frames, so there is one fewer gap than frames.
                if (g_UPMParser.g_pdPackageList[pkgGroup].Count > 1) {
                    g_statisticData.frameGapAvg = g_statisticData.frameGapAvg / (ulong)(g_UPMParser.g_pdPackageList[pkgGroup].Count - 1);
                }
            }
        }
        /// <summary>
        /// Relies on the list order matching Controls order, because ResetAllCrlState applies the
        /// stored values by position.
        /// </summary>
        private void GetAllCrlLocationSize(Control CrlContainer) {
            foreach (Control crl in CrlContainer.Controls) {
                g_winFormSizeControl.InitialCrl.Add(crl);
                g_winFormSizeControl.CrlLocationX.Add(crl.Location.X);
                g_winFormSizeControl.CrlLocationY.Add(crl.Location.Y);
                g_winFormSizeControl.CrlSizeWidth.Add(crl.Width);
                g_winFormSizeControl.CrlSizeHeight.Add(crl.Height);
            }
        }
        /// <summary>
        /// Scales each recorded control from its original geometry, never from its current one, so
        /// repeated resizes do not compound rounding. For example, a Y ratio of 2 moves the picture
        /// box from y 28 to 56 and doubles its height. The parameter is not read. Any exception is
        /// swallowed, which can leave later controls unscaled.
        /// </summary>
        private void ResetAllCrlState(Control CrlContainer) {
            try {
                g_winFormSizeControl.FormSizeChangedX = (double)this.Size.Width / g_winFormSizeControl.FormSizeWidth;
                g_winFormSizeControl.FormSizeChangedY = (double)this.Size.Height / g_winFormSizeControl.FormSizeHeight;
                g_winFormSizeControl.Wcounter = 0;

                if (g_winFormSizeControl.InitialCrl.Count == 0) {
                    return;
                }
                foreach (Control crl in g_winFormSizeControl.InitialCrl) {
                    Point crlLocation = new Point();
                    // The (int) cast unboxes the ArrayList entry; the scaled product is then
                    // truncated back to int.
                    crlLocation.X = (int)((int)(g_winFormSizeControl.CrlLocationX[g_winFormSizeControl.Wcounter]) * g_winFormSizeControl.FormSizeChangedX);
                    crlLocation.Y = (int)((int)(g_winFormSizeControl.CrlLocationY[g_winFormSizeControl.Wcounter]) * g_winFormSizeControl.FormSizeChangedY);
                    crl.Width = (int)((int)(g_winFormSizeControl.CrlSizeWidth[g_winFormSizeControl.Wcounter]) * g_winFormSizeControl.FormSizeChangedX);
                    crl.Height = (int)((int)(g_winFormSizeControl.CrlSizeHeight[g_winFormSizeControl.Wcounter]) * g_winFormSizeControl.FormSizeChangedY);
                    // Sets location and size together, using the width and height just assigned.
                    crl.Bounds = new Rectangle(crlLocation, crl.Size);
                    g_winFormSizeControl.Wcounter++;
                }

            } catch { }
        }
        /// <summary>
        /// Scale the controls first, then repaint, so that InitDrawScale reads the new picture box
        /// height.
        /// </summary>
        private void Statistic_SizeChanged(object sender, EventArgs e) {
            ResetAllCrlState(this);
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Switches to the duration chart and marks its button purple. indexOffset is left as it
        /// is.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e) {
            toolStripButton1.ForeColor = Color.Purple;
            toolStripButton2.ForeColor = Color.Black;
            g_statisticType = STATISTIC_TYPE_ST.ST_FRAME_DURATION;
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Switches to the rate chart and marks its button purple; the scroll position carries
        /// over.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e) {
            toolStripButton1.ForeColor = Color.Black;
            toolStripButton2.ForeColor = Color.Purple;
            g_statisticType = STATISTIC_TYPE_ST.ST_FREQ;
            this.pictureBox1.Refresh();
        }
        /// <summary>
        /// Each frame takes a 20-pixel slot (10 for the bar, 10 for the gap). The 80-pixel left
        /// margin leaves room for the tick labels drawn at x 10.
        /// </summary>
        private void InitDrawStyle() {
            g_drawStatistic.barWidth = 10;
            g_drawStatistic.barGap = 10;

            //Axis start x coordinate
            g_drawStatistic.AxisStartX = 80;

            //bar height range
            g_drawStatistic.barHeightMax = 90;
            g_drawStatistic.barHeightMin = 10;

            g_drawStatistic.penAxis = new Pen(Color.White, 2);
            g_drawStatistic.penFastShiftTip1 = new Pen(Color.Aqua, 1);
            g_drawStatistic.penFastShiftTip2 = new Pen(Color.BlueViolet, 1);

            g_drawStatistic.barNormalBrush = new SolidBrush(Color.Tan);
            g_drawStatistic.barMinBrush = new SolidBrush(Color.SpringGreen);
            g_drawStatistic.barMaxBrush = new SolidBrush(Color.OrangeRed);

            g_drawStatistic.frameInfoBrush = new SolidBrush(Color.Gold);
        }
        /// <summary>
        /// The x-axis sits 80 pixels above the bottom of the picture box. For durations, min to max
        /// fills 80% of the height above the axis, with a band of 10% of that height below min.
        /// With a height of 696, AxisStartY is 616 and available_height is 492; with min 100 and
        /// max 592, the divisor is 1.0 and the start is 100 - 61.6 = 38.4, giving the min bar 61
        /// pixels and the max bar 553.
        /// </summary>
        private void InitDrawScale() {
            int available_height;
            double axis_MaxY;
            double axis_MinY;
            //Axis start y coordinate
            g_drawStatistic.AxisStartY = this.pictureBox1.Height - 80;
            
            available_height = g_drawStatistic.AxisStartY * 80 / 100;
            axis_MaxY = g_statisticData.frameDurationMax / 1000.0;
            axis_MinY = g_statisticData.frameDurationMin / 1000.0;
            // If max and min are equal, the axis span would be zero. The axis alone is then widened
            // to plus and minus 10%, so the stored max and min keep the real values for the info
            // panel and the min and max bar colours.
            if (axis_MaxY == axis_MinY) {
                axis_MaxY = axis_MaxY * 110 / 100;
                axis_MinY = axis_MinY * 90 / 100;
            }
            g_drawStatistic.FrameDurationAxisYDiv = ((axis_MaxY - axis_MinY) / available_height);
            g_drawStatistic.FrameDurationAxisYStart = (axis_MinY - g_drawStatistic.FrameDurationAxisYDiv * g_drawStatistic.AxisStartY * 10 / 100);

            // The bit-rate range is symmetric about the average: twice the larger deviation plus
            // 10%. This keeps the average on the middle line drawn at AxisStartY / 2. Equal
            // extremes would give a zero range, so the axis alone is then widened by 10% of the
            // rate each way; the stored max and min keep the real figures.
            if (g_statisticData.freqMax == g_statisticData.freqMin) {
                g_drawStatistic.FreqAxisYRange = 2 * (g_statisticData.freqMax * 10 / 100) * 1.1f;
            } else if ((g_statisticData.freqMax - g_statisticData.freqAvg) > (g_statisticData.freqAvg - g_statisticData.freqMin)) {
                g_drawStatistic.FreqAxisYRange = 2 * (g_statisticData.freqMax - g_statisticData.freqAvg) * 1.1f;
            } else {
                g_drawStatistic.FreqAxisYRange = 2 * (g_statisticData.freqAvg - g_statisticData.freqMin) * 1.1f;
            }
            g_drawStatistic.freqDefault = g_statisticData.freqAvg;
            // The rate range covers the whole height above the axis, so the start lies half a
            // range below the average. For example, with average 300, max 320 and min 290, the
            // range is about 44, the divisor about 0.0714 on a 616-pixel axis, and the start 278.
            g_drawStatistic.FreqAxisYDiv = g_drawStatistic.FreqAxisYRange / g_drawStatistic.AxisStartY;
            g_drawStatistic.freqAxisYStart = g_drawStatistic.freqDefault - g_drawStatistic.FreqAxisYRange / 2;
        }
        /// <summary>
        /// Paints the whole picture box black so that each chart is drawn over an empty background.
        /// </summary>
        private void clearPicture() {
            SolidBrush brush = new SolidBrush(Color.Black);            
            g_drawStatistic.PenGraphics.FillRectangle(brush, new Rectangle(0, 0, this.pictureBox1.Width, this.pictureBox1.Height));
        }
        /// <summary>
        /// PenGraphics must be assigned before anything else, because every helper draws through
        /// it. The scale is rebuilt on every paint because AxisStartY follows the current height.
        /// The drag indicator is drawn last, and only while a drag is in progress.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e) {
            g_drawStatistic.PenGraphics = e.Graphics;
            
            InitDrawScale();
            clearPicture();
            if (g_statisticType == STATISTIC_TYPE_ST.ST_FRAME_DURATION) {
                drawFrameDuration();
                drawFrameTimeDiv();
                drawFrameInfo();
                if (g_drawStatistic.bMouseClickMoving) {
                    drawShiftTip();
                }
            } else if(g_statisticType == STATISTIC_TYPE_ST.ST_FREQ){
                drawFrameFreq();
                drawFreqDiv();
                drawFreqInfo();
                if (g_drawStatistic.bMouseClickMoving) {
                    drawShiftTip();
                }
            }
        }

        /// <summary>
        /// Draws both axes, then one bar per frame from indexOffset, one 20-pixel slot apart. It
        /// stops once the next slot reaches the picture box width, or when indexing past the array
        /// throws and the catch ends the loop. A 1020-pixel-wide box holds slots at x 80 to 1000,
        /// which is 47 bars.
        /// </summary>
        private void drawFrameDuration() {
            Font fontDraw;
            SolidBrush whiteBrush = new SolidBrush(Color.White);

            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                             g_drawStatistic.AxisStartX, g_drawStatistic.AxisStartY,
                                             this.pictureBox1.Width, g_drawStatistic.AxisStartY);
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                             g_drawStatistic.AxisStartX, 0,
                                             g_drawStatistic.AxisStartX, this.pictureBox1.Height);
            bool draw = false;
            int indexDrawX = g_drawStatistic.AxisStartX;
            int index = g_drawStatistic.indexOffset;

            while (!draw) {
                try {
                    double DurationData = g_statisticData.frameDuration[index] / 1000.0;
                    // Inverts the scale set by InitDrawScale and truncates to whole pixels; the
                    // bar grows upward from the axis.
                    int barHeight = (int)((DurationData - g_drawStatistic.FrameDurationAxisYStart) / g_drawStatistic.FrameDurationAxisYDiv);
                    int barY = g_drawStatistic.AxisStartY - barHeight;
                    // Min is tested before max, so when every frame has the same duration, every
                    // bar takes the min colour.
                    if (g_statisticData.frameDuration[index] == g_statisticData.frameDurationMin) {
                        g_drawStatistic.PenGraphics.FillRectangle(g_drawStatistic.barMinBrush, indexDrawX, barY, g_drawStatistic.barWidth, barHeight);
                    } else if (g_statisticData.frameDuration[index] == g_statisticData.frameDurationMax) {
                        g_drawStatistic.PenGraphics.FillRectangle(g_drawStatistic.barMaxBrush, indexDrawX, barY, g_drawStatistic.barWidth, barHeight);
                    } else {
                        g_drawStatistic.PenGraphics.FillRectangle(g_drawStatistic.barNormalBrush, indexDrawX, barY, g_drawStatistic.barWidth, barHeight);
                    }
                    //draw index
                    fontDraw = new Font("Calibri", 8);
                    // Odd indices are written 10 pixels lower than even ones, so neighbouring
                    // numbers do not overlap.
                    g_drawStatistic.PenGraphics.DrawString(index.ToString(), fontDraw, whiteBrush, indexDrawX, g_drawStatistic.AxisStartY + (index % 2) * 10);
                    // The hover value appears only when the last pointer X lies strictly inside
                    // this bar's horizontal span.
                    if ((g_drawStatistic.mouseX > indexDrawX) &&
                        (g_drawStatistic.mouseX < (indexDrawX + g_drawStatistic.barWidth))) {
                        g_drawStatistic.PenGraphics.DrawString(string.Format("{0:F3}", DurationData), fontDraw, whiteBrush, indexDrawX - 10, barY - 20);
                    }

                    indexDrawX += g_drawStatistic.barWidth + g_drawStatistic.barGap;
                    index++;
                    if (indexDrawX >= this.pictureBox1.Width) {
                        draw = true;
                    }
                } catch { draw = true; }
            }
        }
       
        /// <summary>
        /// Draws nine ticks, at one tenth to nine tenths of the axis height. divYLen comes from
        /// integer division (616 / 10 = 61). Each label maps the tick height back to a value; with
        /// start 38.4 and divisor 1.0 the first tick at y 555 reads 99.400.
        /// </summary>
        private void drawFrameTimeDiv() {
            int TimeDivCount = 10;
            float divYLen = g_drawStatistic.AxisStartY / TimeDivCount;
            int indexDrawX = 10;
            string axisYdiv;
            float YAxisIndex;
            double AxisYdivValue;
            Font fontDraw = new Font("Calibri", 8);
            for (int i = 1; i < TimeDivCount; i++) {
                YAxisIndex = g_drawStatistic.AxisStartY - i * divYLen;
                AxisYdivValue = g_drawStatistic.FrameDurationAxisYStart + i * divYLen * g_drawStatistic.FrameDurationAxisYDiv;
                axisYdiv = string.Format("{0:F3}", AxisYdivValue);
                g_drawStatistic.PenGraphics.DrawString(axisYdiv, fontDraw, new SolidBrush(Color.White), indexDrawX, YAxisIndex);
                g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                                     g_drawStatistic.AxisStartX - 5, YAxisIndex,
                                                     g_drawStatistic.AxisStartX, YAxisIndex);
            }
            
        }
        /// <summary>
        /// Shows the stored max, min and average, which are the real figures even when the axis was
        /// widened. They start at x 650 and 5% of the height down, 20 pixels apart.
        /// </summary>
        private void drawFrameInfo() {
            int indexDrawX = 650;
            int indexDrawY = (this.pictureBox1.Height * 5) / 100;
            string tmpString;

            tmpString = string.Format("{0:F3}", g_statisticData.frameDurationMax / 1000.0);
            tmpString = "Frame Duration Max: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY);
            
            tmpString = string.Format("{0:F3}", g_statisticData.frameDurationMin / 1000.0);
            tmpString = "Frame Duration Min: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY + 20);

            tmpString = string.Format("{0:F3}", g_statisticData.frameDurationAvg / 1000.0);
            tmpString = "Frame Duration Avg: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY + 40);
        }
        /// <summary>
        /// Draws a track from 25% to 75% of the width and a rectangle placed by the visible
        /// window's share of all frames. The window is indexOffset plus width / 20 slots, capped at
        /// the frame count. For width 1020, 200 frames and offset 50, the track is 255 to 765 and
        /// the window is 50 to 101; the rectangle starts at 382.5 and ends near 575.7, because its
        /// end is measured from the already-moved start.
        /// </summary>
        private void drawShiftTip() {
            float StartIndex = (this.pictureBox1.Width * 25) / 100;
            float EndIndex = this.pictureBox1.Width - StartIndex;
            float YLine;
            float StartWindow;
            float EndWindow;

            YLine = this.pictureBox1.Height - 15;
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penFastShiftTip1, 
                                StartIndex, YLine,                
                                EndIndex, YLine);
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penFastShiftTip1,
                                StartIndex, YLine - 5,
                                StartIndex, YLine + 5);
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penFastShiftTip1,
                                EndIndex, YLine - 5,
                                EndIndex, YLine + 5);

            
            StartWindow = g_drawStatistic.indexOffset;
            EndWindow = StartWindow + this.pictureBox1.Width / (g_drawStatistic.barGap + g_drawStatistic.barWidth);
            if (EndWindow > g_UPMParser.g_pdPackageList[pkgGroup].Count)
                EndWindow = g_UPMParser.g_pdPackageList[pkgGroup].Count;

            StartIndex = StartIndex + ((EndIndex - StartIndex) * StartWindow / g_UPMParser.g_pdPackageList[pkgGroup].Count);
            EndIndex = StartIndex + ((EndIndex - StartIndex) * EndWindow / g_UPMParser.g_pdPackageList[pkgGroup].Count);
            g_drawStatistic.PenGraphics.DrawRectangle(g_drawStatistic.penFastShiftTip2, StartIndex, YLine - 10, EndIndex - StartIndex, 20);
        }

        /// <summary>
        /// Uses the same slot layout as drawFrameDuration, but each frame becomes a 5-pixel circle
        /// whose top-left corner is at the scaled value, kept as a float rather than truncated. A
        /// line at half the axis height marks where the average falls.
        /// </summary>
        private void drawFrameFreq() {
            Font fontDraw;
            SolidBrush whiteBrush = new SolidBrush(Color.White);

            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                             g_drawStatistic.AxisStartX, g_drawStatistic.AxisStartY,
                                             this.pictureBox1.Width, g_drawStatistic.AxisStartY);
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                             g_drawStatistic.AxisStartX, 0,
                                             g_drawStatistic.AxisStartX, this.pictureBox1.Height);
            g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penFastShiftTip1,
                                            g_drawStatistic.AxisStartX, g_drawStatistic.AxisStartY/2,
                                            this.pictureBox1.Width, g_drawStatistic.AxisStartY/2);
            bool draw = false;
            int indexDrawX = g_drawStatistic.AxisStartX;
            int index = g_drawStatistic.indexOffset;

            while (!draw) {
                try {
                    double yDrawPoint;
                    double freqData = g_statisticData.freq[index];
                    // Pixel height above the axis is the value minus the axis start, divided by
                    // the divisor; with start 278 and divisor 0.0714, the average of 300 lands
                    // about 308 pixels above a 616 axis, which is its midpoint.
                    yDrawPoint = g_drawStatistic.AxisStartY - ((freqData - g_drawStatistic.freqAxisYStart) / g_drawStatistic.FreqAxisYDiv);
                    if (g_statisticData.freq[index] == g_statisticData.freqMin) {
                        g_drawStatistic.PenGraphics.FillEllipse(g_drawStatistic.barMinBrush, indexDrawX + g_drawStatistic.barWidth / 2, (float)yDrawPoint,
                                                                g_drawStatistic.barWidth / 2, g_drawStatistic.barWidth / 2);
                    } else if (g_statisticData.freq[index] == g_statisticData.freqMax) {
                        g_drawStatistic.PenGraphics.FillEllipse(g_drawStatistic.barMaxBrush, indexDrawX + g_drawStatistic.barWidth / 2, (float)yDrawPoint,
                                                                g_drawStatistic.barWidth / 2, g_drawStatistic.barWidth / 2);
                    } else {
                        g_drawStatistic.PenGraphics.FillEllipse(g_drawStatistic.barNormalBrush, indexDrawX + g_drawStatistic.barWidth / 2, (float)yDrawPoint,
                                                                g_drawStatistic.barWidth / 2, g_drawStatistic.barWidth / 2);
                    }

                    //draw index
                    fontDraw = new Font("Calibri", 8);
                    g_drawStatistic.PenGraphics.DrawString(index.ToString(), fontDraw, whiteBrush, indexDrawX, g_drawStatistic.AxisStartY + (index % 2) * 10);
                    if ((g_drawStatistic.mouseX > indexDrawX) &&
                        (g_drawStatistic.mouseX < (indexDrawX + g_drawStatistic.barWidth))) {
                        g_drawStatistic.PenGraphics.DrawString(string.Format("{0:F3}", freqData), fontDraw, whiteBrush, indexDrawX - 10, (float)yDrawPoint - 20);
                    }
                    indexDrawX += g_drawStatistic.barWidth + g_drawStatistic.barGap;
                    index++;
                    if (indexDrawX >= this.pictureBox1.Width) {
                        draw = true;
                    }
                } catch { draw = true; }
            }
        }
        /// <summary>
        /// Uses the same nine-tick scheme as drawFrameTimeDiv, with values counted from
        /// freqAxisYStart and shown with a unit suffix.
        /// </summary>
        private void drawFreqDiv() {
            int TimeDivCount = 10;
            float divYLen = g_drawStatistic.AxisStartY / TimeDivCount;
            int indexDrawX = 10;
            string axisYdiv;
            float YAxisIndex;
            double AxisYdivValue;
            Font fontDraw = new Font("Calibri", 8);

            for (int i = 1; i < TimeDivCount; i++) {
                YAxisIndex = g_drawStatistic.AxisStartY - i * divYLen;
                AxisYdivValue = g_drawStatistic.freqAxisYStart + i * divYLen * g_drawStatistic.FreqAxisYDiv;
                axisYdiv = string.Format("{0:F3}", AxisYdivValue);
                axisYdiv +="kbps";
                g_drawStatistic.PenGraphics.DrawString(axisYdiv, fontDraw, new SolidBrush(Color.White), indexDrawX, YAxisIndex);
                g_drawStatistic.PenGraphics.DrawLine(g_drawStatistic.penAxis,
                                                     g_drawStatistic.AxisStartX - 5, YAxisIndex,
                                                     g_drawStatistic.AxisStartX, YAxisIndex);
            }
        }

        /// <summary>
        /// Uses the same layout as drawFrameInfo, showing the stored rate figures, which stay
        /// unchanged when the axis is widened.
        /// </summary>
        private void drawFreqInfo() {
            int indexDrawX = 650;
            int indexDrawY = (this.pictureBox1.Height * 5) / 100;
            string tmpString;

            tmpString = string.Format("{0:F3}", g_statisticData.freqMax)+"kbps";
            tmpString = "Frame bitrate Max: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY);

            tmpString = string.Format("{0:F3}", g_statisticData.freqMin) + "kbps";
            tmpString = "Frame bitrate Min: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY + 20);

            tmpString = string.Format("{0:F3}", g_statisticData.freqAvg) + "kbps";
            tmpString = "Frame bitrate Avg: " + tmpString;
            g_drawStatistic.PenGraphics.DrawString(tmpString, new Font("Calibri", 12), g_drawStatistic.frameInfoBrush, indexDrawX, indexDrawY + 40);
        }
        /// <summary>
        /// Scrolling the wheel toward the user (negative Delta) moves one frame forward, up to the
        /// last frame index; scrolling the other way moves back to 0. The null check covers a group
        /// with no packages, whose arrays were never created.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e) {
            if (e.Delta < 0) {
                if ((g_statisticType == STATISTIC_TYPE_ST.ST_FRAME_DURATION || g_statisticType == STATISTIC_TYPE_ST.ST_FREQ)
                    && g_statisticData.frameDuration != null && (g_drawStatistic.indexOffset < g_statisticData.frameDuration.Count() - 1)){
                    g_drawStatistic.indexOffset++;
                    this.pictureBox1.Refresh();
                }                
            } else {
                if (g_statisticType == STATISTIC_TYPE_ST.ST_FRAME_DURATION || g_statisticType == STATISTIC_TYPE_ST.ST_FREQ) {
                    if (g_drawStatistic.indexOffset > 0) {
                        g_drawStatistic.indexOffset--;
                        this.pictureBox1.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// During a left-button drag, each move event compares the pointer with the X where the
        /// drag began, not with the previous event. So every move to the right of that point
        /// advances by another step, whatever the distance. Every move, with or without a button,
        /// records mouseX and repaints for the hover labels.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                try {
                    if (g_statisticType == STATISTIC_TYPE_ST.ST_FRAME_DURATION || g_statisticType == STATISTIC_TYPE_ST.ST_FREQ) {
                        if (g_drawStatistic.bMouseClickMoving == false) {
                            mouseXOld = e.X;
                        }
                        g_drawStatistic.bMouseClickMoving = true;
                        // A drag jumps 3% of the charted frames per move event. With fewer than 34
                        // frames the step is 0 and dragging does not scroll.
                        int  fastMoveStep = g_UPMParser.g_pdPackageList[pkgGroup].Count * 3 / 100;
                        // Forward moves are allowed only while offset plus step stays below the
                        // count. Backward moves are allowed only while offset exceeds the step, so
                        // an offset of 10 with a step of 15 stays put, and only the wheel can
                        // reach 0.
                        if (e.X > mouseXOld) {
                            if ((g_drawStatistic.indexOffset + fastMoveStep) < g_UPMParser.g_pdPackageList[pkgGroup].Count) {
                                g_drawStatistic.indexOffset += fastMoveStep;
                            }                            
                        } else if (e.X < mouseXOld) {
                            if (g_drawStatistic.indexOffset > fastMoveStep) {
                                g_drawStatistic.indexOffset -= fastMoveStep;
                            }
                        }
                    }
                } catch { }
            }
            g_drawStatistic.mouseX = e.X;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Ends the drag; the repaint then draws without the position indicator.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e) {
            if (g_drawStatistic.bMouseClickMoving) {
                g_drawStatistic.bMouseClickMoving = false;
                mouseXOld = 0;
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// WinForms sends wheel events to the focused control, so focusing the picture box when the
        /// pointer enters lets pictureBox1_MouseWheel receive them.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e) {
            pictureBox1.Focus();
        }
        /// <summary>
        /// Walks the same slot layout as the chart loops to find the frame whose bar strictly
        /// contains x. For example, with offset 10 and x 125, the third slot (120 to 130) gives
        /// frame 12. Points on a gap, the margin or beyond the data return -1.
        /// </summary>
        private int getPackageIndex(float x) {
            bool draw = false;
            int indexDrawX = g_drawStatistic.AxisStartX;
            int index = g_drawStatistic.indexOffset;
            int select_pkg = -1;

            while (!draw) {
                try {
                    if ((x > indexDrawX) && (index < g_statisticData.frameDuration.Length) &&
                        (x < (indexDrawX + g_drawStatistic.barWidth))) {
                        select_pkg = index;
                        break;
                    }

                    indexDrawX += g_drawStatistic.barWidth + g_drawStatistic.barGap;
                    index++;
                    if (indexDrawX >= this.pictureBox1.Width) {
                        draw = true;
                    }
                } catch { draw = true; }
            }
            return select_pkg;
        }
        /// <summary>
        /// Uses the X stored by the last mouse move, since this event carries no coordinates. A hit
        /// brings the main window forward and passes it the frame's index in the group's package
        /// list.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e) {
            int package_id;
            package_id = getPackageIndex(g_drawStatistic.mouseX);
            if (package_id != -1) {
                g_mainWin.Activate();
                g_mainWin.SetDataGridViewFocus(package_id);
            }
        }
    }

}
