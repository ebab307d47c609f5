using System;
using System.Linq;
using System.Windows.Forms;
using Analog.NetworkDataTransfer;
using DotNETRoutines;
using ZedGraph;

namespace Analog.Views
{
    public partial class GestureXYIViewClass : TemplateViewClass, IViewsInterface
    {
        /// <summary>
        /// Plots one sample of up to four values (one slot, or a sum or Dig-Int sample padded with
        /// zeros) and feeds the FFT. Called from the data thread; the work runs on the UI thread.
        /// </summary>
        public void UpdateGraphViewX1X2Y1Y2(uint dataX1, uint dataX2, uint dataY1, uint dataY2)
        {
            if (zedgraphDataXY_timeGraph.InvokeRequired)
            {
                UpdateGraphViewX1X2Y1Y2_Callback d = new UpdateGraphViewX1X2Y1Y2_Callback(UpdateGraphViewX1X2Y1Y2);
                this.BeginInvoke(d, new object[] { dataX1, dataX2, dataY1, dataY2 });
                return;
            }
            PlotSample(new uint[] { dataX1, dataX2, dataY1, dataY2 });
        }

        /// <summary>
        /// Plots one sample of eight values, slot A channels 1 to 4 then slot B channels 1 to 4,
        /// and feeds the FFT. Called from the data thread; the work runs on the UI thread.
        /// </summary>
        public void UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4(uint dataX1, uint dataX2, uint dataY1, uint dataY2, uint dataX3, uint dataX4, uint dataY3, uint dataY4)
        {
            if (zedgraphDataXY_timeGraph.InvokeRequired)
            {
                UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4_Callback d = new UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4_Callback(UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4);
                this.BeginInvoke(d, new object[] { dataX1, dataX2, dataY1, dataY2, dataX3, dataX4, dataY3, dataY4 });
                return;
            }
            PlotSample(new uint[] { dataX1, dataX2, dataY1, dataY2, dataX3, dataX4, dataY3, dataY4 });
        }

        /// <summary>
        /// Every SWDecimationVal-th sample is added to the curves of the current slot mode whose
        /// channel box is checked. The x axis shows the last num_timegraphCount plotted samples.
        /// </summary>
        private void PlotSample(uint[] values)
        {
            if (DataXYPane == null || x1Line == null)
            {
                return;
            }
            LineItem[] lines;
            CheckBox[] boxes;
            GetSlotModeCurves(out lines, out boxes);

            if (m_X1X2Y1Y2RefreshCnt++ % SWDecimationVal == 0)
            {
                for (int i = 0; i < lines.Length && i < values.Length; i++)
                {
                    if (boxes[i].Checked)
                    {
                        lines[i].AddPoint(timeX1X2Y1Y2, values[i]);
                    }
                }
                timeX1X2Y1Y2++;
                DataXYPane.XAxis.Scale.Min = Math.Max(0, timeX1X2Y1Y2 - X1X2Y1Y2RollingBufferSize);
                DataXYPane.XAxis.Scale.Max = Math.Max(X1X2Y1Y2RollingBufferSize, timeX1X2Y1Y2);
                zedgraphDataXY_timeGraph.AxisChange();
                zedgraphDataXY_timeGraph.Invalidate();
            }
            AddFFTSample(values);
        }

        /// <summary>
        /// The curves and channel boxes that the values of a sample go to, in value order. Sum
        /// modes use the sum curves; AB modes carry slot A's values first, then slot B's.
        /// Example: "Slot AB Dig-Int_2 16-Bits" gives channels 1 and 2 of slot A, then of slot B.
        /// </summary>
        private void GetSlotModeCurves(out LineItem[] lines, out CheckBox[] boxes)
        {
            string mode = uarttransferclass.current_mode;
            LineItem[] linesA = { x1Line, x2Line, y1Line, y2Line };
            LineItem[] linesB = { x3Line, x4Line, y3Line, y4Line };
            CheckBox[] boxesA = { checkBox1, checkBox2, checkBox3, checkBox4 };
            CheckBox[] boxesB = { checkBox5, checkBox6, checkBox7, checkBox8 };

            if (mode.Contains("Sum"))
            {
                linesA = new LineItem[] { SumLine_A };
                linesB = new LineItem[] { SumLine_B };
                boxesA = new CheckBox[] { cb_SlotASum };
                boxesB = new CheckBox[] { cb_SlotBSum };
            }
            if (mode.Contains("Slot AB"))
            {
                int perSlot = Math.Min(linesA.Length, uarttransferclass.samplesize / 2);
                lines = linesA.Take(perSlot).Concat(linesB.Take(perSlot)).ToArray();
                boxes = boxesA.Take(perSlot).Concat(boxesB.Take(perSlot)).ToArray();
            }
            else if (mode.Contains("Slot B"))
            {
                lines = linesB;
                boxes = boxesB;
            }
            else
            {
                lines = linesA;
                boxes = boxesA;
            }
        }

        /// <summary>
        /// Adds the value of the channel chosen in cmb_ChannelSelect to the FFT frame, which keeps
        /// the last num_FFTSamples values. The progress bar shows how full the frame is; once it
        /// is full the spectrum is redrawn RATE_FFT times a second while the Frequency View shows.
        /// </summary>
        private void AddFFTSample(uint[] values)
        {
            int channel = cmb_ChannelSelect.SelectedIndex;
            if (channel < 0 || channel >= values.Length || SAMPLECOUNT <= 0)
            {
                return;
            }
            FFT_List.Add(values[channel]);
            while (FFT_List.Count > SAMPLECOUNT)
            {
                FFT_List.RemoveAt(0);
            }

            bool frequencyView = string.Equals(m_CurrentTabName, "Frequency View");
            if (FFT_List.Count < SAMPLECOUNT)
            {
                toolStripProgressBar1.Value = FFT_List.Count * m_FrameUpdateRate / SAMPLECOUNT;
                toolStripProgressBar1.Visible = frequencyView;
                toolStripStatusLabel1.Visible = frequencyView;
                return;
            }
            toolStripProgressBar1.Value = m_FrameUpdateRate;
            toolStripProgressBar1.Visible = false;
            toolStripStatusLabel1.Visible = false;

            if (!frequencyView || (m_sw.IsRunning && RATE_FFT > 0 && m_sw.ElapsedMilliseconds < 1000 / RATE_FFT))
            {
                return;
            }
            m_sw.Restart();
            UpdateFFTGraph();
        }

        /// <summary>
        /// Draws the amplitude spectrum of the FFT frame: the mean is removed, the window from
        /// Signal applied, and the N/2 bins from 0 Hz up to just below half the driver's current
        /// output rate are plotted. Example: 500 samples at 100 Hz give 250 points, 0.2 Hz apart.
        /// </summary>
        private void UpdateFFTGraph()
        {
            int n = FFT_List.Count;
            if (wnd_data == null || wnd_data.Length != n)
            {
                wnd_data = Signal.GetWindowArray(n, WndType);
            }
            if (positiveFreq == null || positiveFreq.Length < n / 2)
            {
                positiveFreq = new double[n];
            }
            if (FFT_Line == null)
            {
                fftGraphAxisChange();
            }

            double mean = FFT_List.Average();
            double windowSum = wnd_data.Sum();
            double[] x = new double[n];
            double[] cos = new double[n];
            double[] sin = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = (FFT_List[i] - mean) * wnd_data[i];
                cos[i] = Math.Cos(2 * Math.PI * i / n);
                sin[i] = Math.Sin(2 * Math.PI * i / n);
            }

            FFTOutData = new double[n / 2];
            pFFTList = (IPointListEdit)FFT_Line.Points;
            pFFTList.Clear();
            for (int k = 0; k < n / 2; k++)
            {
                double re = 0, im = 0;
                for (int i = 0; i < n; i++)
                {
                    int index = (int)((long)k * i % n);
                    re += x[i] * cos[index];
                    im -= x[i] * sin[index];
                }
                FFTOutData[k] = 2 * Math.Sqrt(re * re + im * im) / windowSum;
                positiveFreq[k] = k * (double)DriverClass_22.SAMP_FREQUENCY / n;
                pFFTList.Add(positiveFreq[k], FFTOutData[k]);
            }
            zedgraphDataXY_freqGraph.AxisChange();
            zedgraphDataXY_freqGraph.Invalidate();
        }

        /// <summary>
        /// Software decimation of the time graph, so that at most m_FrameUpdateRate samples a
        /// second are drawn. Example: 1000 Hz gives 10 (every tenth sample drawn), 50 Hz gives 1.
        /// </summary>
        private int CalculateSWDecimationValue()
        {
            int val = (int)Math.Ceiling(SAMPLING_FREQUENCY / m_FrameUpdateRate);
            return Math.Max(1, val);
        }

        /// <summary>
        /// Shows the statistics of the template's data thread (calculateSD) in the labels of the
        /// slots the current slot mode has: slot A's from sc_A, slot B's from sc_B. Called from
        /// the data thread; the labels are set on the UI thread.
        /// </summary>
        protected override void setStatisticsData(StatsClass sc_A, StatsClass sc_B)
        {
            if (gb_SlotA.InvokeRequired)
            {
                SetStatDataCallback d = new SetStatDataCallback(setStatisticsData);
                this.BeginInvoke(d, new object[] { sc_A, sc_B });
                return;
            }
            string mode = uarttransferclass.current_mode;
            if (mode.Contains("Slot A"))
            {
                ShowStatistics(sc_A, lbl_AvgX1_A, lbl_AvgX2_A, lbl_AvgY1_A, lbl_AvgY2_A, lbl_SDX1_A, lbl_SDX2_A, lbl_SDY1_A, lbl_SDY2_A, lbl_AvgSum_A, lbl_SD_SumA);
                SlotA_SD_Mean_Updated = true;
            }
            if (mode.Contains("Slot B") || mode.Contains("Slot AB"))
            {
                ShowStatistics(sc_B, lbl_AvgX1_B, lbl_AvgX2_B, lbl_AvgY1_B, lbl_AvgY2_B, lbl_SDX1_B, lbl_SDX2_B, lbl_SDY1_B, lbl_SDY2_B, lbl_AvgSum_B, lbl_SD_SumB);
                SlotB_SD_Mean_Updated = true;
            }
        }

        /// <summary>
        /// One slot's labels in the order Avg_Ch1..4, SD_Ch1..4, Avg_SUM, SD_SUM. The sum is the
        /// intensity: its average is the sum of the channel averages, its SD is SD_I.
        /// </summary>
        private static void ShowStatistics(StatsClass sc, params System.Windows.Forms.Label[] labels)
        {
            labels[0].Text = "Avg_Ch1 : " + sc.Avg_X1.ToString("F0");
            labels[1].Text = "Avg_Ch2 : " + sc.Avg_X2.ToString("F0");
            labels[2].Text = "Avg_Ch3 : " + sc.Avg_Y1.ToString("F0");
            labels[3].Text = "Avg_Ch4 : " + sc.Avg_Y2.ToString("F0");
            labels[4].Text = "SD_Ch1 : " + sc.SD_X1.ToString("F1");
            labels[5].Text = "SD_Ch2 : " + sc.SD_X2.ToString("F1");
            labels[6].Text = "SD_Ch3 : " + sc.SD_Y1.ToString("F1");
            labels[7].Text = "SD_Ch4 : " + sc.SD_Y2.ToString("F1");
            labels[8].Text = "Avg_SUM : " + (sc.Avg_X1 + sc.Avg_X2 + sc.Avg_Y1 + sc.Avg_Y2).ToString("F0");
            labels[9].Text = "SD_SUM : " + sc.SD_I.ToString("F1");
        }

        /// <summary>
        /// Shows "NC" again in the slot A average and SD labels until new statistics arrive.
        /// </summary>
        public void Reset_SD_Mean_A()
        {
            lbl_AvgX1_A.Text = "Avg_Ch1 : NC";
            lbl_AvgX2_A.Text = "Avg_Ch2 : NC";
            lbl_AvgY1_A.Text = "Avg_Ch3 : NC";
            lbl_AvgY2_A.Text = "Avg_Ch4 : NC";
            lbl_SDX1_A.Text = "SD_Ch1 : NC";
            lbl_SDX2_A.Text = "SD_Ch2 : NC";
            lbl_SDY1_A.Text = "SD_Ch3 : NC";
            lbl_SDY2_A.Text = "SD_Ch4 : NC";
            lbl_AvgSum_A.Text = "Avg_SUM : NC";
            lbl_SD_SumA.Text = "SD_SUM : NC";
            SlotA_SD_Mean_Updated = false;
        }

        /// <summary>
        /// Shows "NC" again in the slot B average and SD labels until new statistics arrive.
        /// </summary>
        public void Reset_SD_Mean_B()
        {
            lbl_AvgX1_B.Text = "Avg_Ch1 : NC";
            lbl_AvgX2_B.Text = "Avg_Ch2 : NC";
            lbl_AvgY1_B.Text = "Avg_Ch3 : NC";
            lbl_AvgY2_B.Text = "Avg_Ch4 : NC";
            lbl_SDX1_B.Text = "SD_Ch1 : NC";
            lbl_SDX2_B.Text = "SD_Ch2 : NC";
            lbl_SDY1_B.Text = "SD_Ch3 : NC";
            lbl_SDY2_B.Text = "SD_Ch4 : NC";
            lbl_AvgSum_B.Text = "Avg_SUM : NC";
            lbl_SD_SumB.Text = "SD_SUM : NC";
            SlotB_SD_Mean_Updated = false;
        }
    }
}
