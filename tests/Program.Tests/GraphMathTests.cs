/*
 * Checks the filter and plotting maths the DSP graph controls draw with, calling the library code
 * directly. BiQuadFilterTests designs single biquads with BiQuad.SetFilter and reads magnitude and
 * phase through a small Filter subclass that takes the coefficients as given; PlotScaleTests maps
 * values to pixels and back with PlotArea, TaperHelper and PlotGridLabels; DynamicsCurveTests
 * reads the point lists DynamicsCurve.Compute and LineScatter produce. Each test uses fixed
 * frequencies and levels, so every expected number can be worked out by hand from the arguments.
 */
using System;
using System.Linq;
using Elsalix.Rooster.View.UserControls.GraphControls;
using Elsalix.Rooster.View.Utility;
using Xunit;

namespace Program.Tests
{
    // The filter maths the DSP graph controls draw with (007's BiQuad and Filter): the biquad designs
    // give the responses their names promise, and Filter cascades and wraps them.
    public class BiQuadFilterTests
    {
        // A Filter over given biquads (Filter's biquads are otherwise set by its subclasses from a view model)
        private class BiQuadsFilter : Filter
        {
            /// <summary>
            /// Sets the protected coefficient array directly, in cascade order, bypassing the view
            /// model.
            /// </summary>
            public BiQuadsFilter(params BiQuadParam[] biQuads)
            {
                filterBiQuads = biQuads;
            }
        }

        /// <summary>
        /// SetFilter fills the parameter block through ref, so each design starts from a new block.
        /// </summary>
        private static Filter.BiQuadParam design(BiQuad.BiQuadType type, double freq, double dB, double q)
        {
            Filter.BiQuadParam biQuad = new Filter.BiQuadParam();
            BiQuad.SetFilter(type, freq, dB, q, ref biQuad);
            return biQuad;
        }

        /// <summary>
        /// Magnitude in dB of one biquad on its own at one frequency.
        /// </summary>
        private static double magnitude(Filter.BiQuadParam biQuad, double freq)
        {
            return new BiQuadsFilter(biQuad).CalcFilterMagnitude_dB(freq);
        }

        [Fact]
        public void WireIsFlatWithNoPhaseShift()
        {
            // A wire passes the signal unchanged, so at both band ends and the middle the gain and
            // the phase must be zero to six decimals.
            Filter wire = new BiQuadsFilter(design(BiQuad.BiQuadType.CBIQ_WIRE, 1000, 0, 1));
            foreach (double f in new[] { 20.0, 1000.0, 20000.0 })
            {
                // With a precision argument Assert.Equal rounds both values to that many decimals
                // before comparing.
                Assert.Equal(0.0, wire.CalcFilterMagnitude_dB(f), 6);
                Assert.Equal(0.0, wire.CalcFilterPhase_deg(f), 6);
            }
        }

        [Fact]
        public void BellBoostsAndCutsAtItsCentreAndLeavesFarFrequencies()
        {
            // A Q 2 bell at 1 kHz gives its full +6 dB or -9 dB at the centre, to one decimal; 20
            // Hz is over five octaves away and stays within 0.1 dB of flat.
            Assert.Equal(6.0, magnitude(design(BiQuad.BiQuadType.CBIQ_BELL_FILTER, 1000, 6, 2), 1000), 1);
            Assert.Equal(-9.0, magnitude(design(BiQuad.BiQuadType.CBIQ_BELL_FILTER, 1000, -9, 2), 1000), 1);
            Assert.InRange(magnitude(design(BiQuad.BiQuadType.CBIQ_BELL_FILTER, 1000, 6, 2), 20), -0.1, 0.1);
        }

        [Fact]
        public void CutsPassOneSideAndStopTheOther()
        {
            // Q 0.7071 puts the corner 3 dB down; precision 0 rounds, so anything between -3.5 and
            // -2.5 dB passes.
            Filter.BiQuadParam lowCut = design(BiQuad.BiQuadType.CBIQ_LOW_CUT, 1000, 0, 0.7071);
            Assert.InRange(magnitude(lowCut, 20000), -0.5, 0.5);
            Assert.Equal(-3.0, magnitude(lowCut, 1000), 0);
            // A second-order slope falls about 12 dB per octave, and 20 Hz is log2(50) ≈ 5.6
            // octaves below 1 kHz, roughly 68 dB down, well past -50.
            Assert.True(magnitude(lowCut, 20) < -50);

            Filter.BiQuadParam highCut = design(BiQuad.BiQuadType.CBIQ_HIGH_CUT, 1000, 0, 0.7071);
            Assert.InRange(magnitude(highCut, 20), -0.5, 0.5);
            Assert.Equal(-3.0, magnitude(highCut, 1000), 0);
            // 20 kHz is log2(20) ≈ 4.3 octaves above the corner, roughly 52 dB down at the same
            // slope, so -40 leaves margin.
            Assert.True(magnitude(highCut, 20000) < -40);
        }

        [Fact]
        public void ShelvesReachTheirGainOnTheirSide()
        {
            // A low shelf at 500 Hz: 20 Hz lies far enough below to reach the full +6 dB within
            // half a dB, and 20 kHz stays flat.
            Filter.BiQuadParam lowShelf = design(BiQuad.BiQuadType.CBIQ_LOW_SHELVING, 500, 6, 0.7071);
            Assert.InRange(magnitude(lowShelf, 20), 5.5, 6.5);
            Assert.InRange(magnitude(lowShelf, 20000), -0.5, 0.5);

            // The high shelf is tried with a cut, so both signs of shelf gain are covered.
            Filter.BiQuadParam highShelf = design(BiQuad.BiQuadType.CBIQ_HIGH_SHELVING, 2000, -6, 0.7071);
            Assert.InRange(magnitude(highShelf, 20000), -6.5, -5.5);
            Assert.InRange(magnitude(highShelf, 20), -0.5, 0.5);
        }

        [Fact]
        public void AllPassesKeepTheMagnitudeAndTurnThePhase()
        {
            // Both all-passes get gain 0 and Q 1, so only the frequency and the order differ
            // between them.
            Filter firstOrder = new BiQuadsFilter(design(BiQuad.BiQuadType.CBIQ_ALL_PASS_FILTER1, 1000, 0, 1));
            Filter secondOrder = new BiQuadsFilter(design(BiQuad.BiQuadType.CBIQ_ALL_PASS_FILTER2, 1000, 0, 1));
            foreach (double f in new[] { 20.0, 1000.0, 20000.0 })
            {
                Assert.Equal(0.0, firstOrder.CalcFilterMagnitude_dB(f), 3);
                Assert.Equal(0.0, secondOrder.CalcFilterMagnitude_dB(f), 3);
            }
            // At its frequency a first-order all-pass turns the phase by 90 degrees and a
            // second-order one by 180; Math.Abs accepts either sign.
            Assert.Equal(90.0, Math.Abs(firstOrder.CalcFilterPhase_deg(1000)), 0);
            Assert.Equal(180.0, Math.Abs(secondOrder.CalcFilterPhase_deg(1000)), 0);
        }

        [Fact]
        public void NewParametricMeetsItsGainAtTheCentre()
        {
            Filter.BiQuadParam biQuad = new Filter.BiQuadParam();
            // +12 dB at Q 1 through the separate parametric design, which must also land on its
            // gain at the centre.
            BiQuad.SetFilterNewParametric(1000, 12, 1.0, ref biQuad);
            Assert.Equal(12.0, magnitude(biQuad, 1000), 1);

            // The same parameter block is passed again, so every coefficient from the first design
            // must be overwritten.
            BiQuad.SetFilterNewParametric(1000, 0.05, 1.0, ref biQuad);   // below 0.1 dB: a wire
            // Compared as one array, so each coefficient is checked in its own place.
            Assert.Equal(new[] { 1.0, 0.0, 0.0, 0.0, 0.0 }, new[] { biQuad.a0, biQuad.a1, biQuad.a2, biQuad.b1, biQuad.b2 });
        }

        [Fact]
        public void CascadeAddsMagnitudesAndWrapsPhase()
        {
            // Three copies of one second-order all-pass behind the bell: magnitudes multiply, so
            // the cascade's dB must equal the bell's alone, while the phases add up far beyond
            // ±180° and must be wrapped back into range.
            Filter.BiQuadParam bell = design(BiQuad.BiQuadType.CBIQ_BELL_FILTER, 1000, 6, 2);
            Filter.BiQuadParam allPass = design(BiQuad.BiQuadType.CBIQ_ALL_PASS_FILTER2, 500, 0, 1);
            Filter cascade = new BiQuadsFilter(bell, allPass, allPass, allPass);
            double[] freqs = { 20, 200, 1000, 5000, 20000 };

            // The array overloads compute the response at every frequency in one call.
            double[] magnitudes = cascade.CalcFilterMagnitude_dB(freqs);
            double[] phases = cascade.CalcFilterPhase_deg(freqs);
            for (int i = 0; i < freqs.Length; i++)
            {
                Assert.Equal(magnitude(bell, freqs[i]), magnitudes[i], 6);
                Assert.InRange(phases[i], -180.0, 180.0);
            }
            // The phase array returned is the very object the filter keeps as PhaseSeries, so
            // changing one changes the other.
            Assert.Same(phases, cascade.PhaseSeries);
            // The magnitude call also stores one squared magnitude per frequency.
            Assert.Equal(freqs.Length, cascade.MagnitudeSquaredSeries.Length);
        }
    }

    // The plot geometry and the taper helper the graphs and knobs scale with
    public class PlotScaleTests
    {
        [Fact]
        public void TapersGiveTheFractionOfTheRange()
        {
            // The linear taper is (value - min) / (max - min): (-50 + 100) / (0 + 100) = 0.5, and
            // the minimum itself gives 0.
            Assert.Equal(0.5, TaperHelper.normalizeFloat_LINEAR(-50, -100, 0), 9);
            Assert.Equal(0.0, TaperHelper.normalizeFloat_LINEAR(-100, -100, 0), 9);
            // The log taper works in ratios: sqrt(20·20000) ≈ 632.5 is halfway because 632.5/20
            // and 20000/632.5 are both ≈ 31.6; an input of 0 gives negative infinity.
            Assert.Equal(0.5, TaperHelper.normalizeFloat_LOG(Math.Sqrt(20 * 20000), 20, 20000), 9);
            Assert.Equal(1.0, TaperHelper.normalizeFloat_LOG(20000, 20, 20000), 9);
            Assert.Equal(double.NegativeInfinity, TaperHelper.normalizeFloat_LOG(0, 20, 20000));
        }

        [Fact]
        public void OctaveAxisMapsFrequenciesAcrossThePlotAndBack()
        {
            // 20 Hz to 20 kHz on an octave x axis 420 wide, and 18 to -18 dB on a linear y axis
            // 216 high.
            PlotArea area = new PlotArea(20, 20000, 18, -18, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);

            Assert.Equal(0.0, area.PlotValue(20, PlotsAxis.X), 6);
            Assert.Equal(420.0, area.PlotValue(20000, PlotsAxis.X), 6);
            // On an octave scale equal frequency ratios take equal distances, so the geometric
            // mean of the ends sits at half the width, 210.
            Assert.Equal(210.0, area.PlotValue(Math.Sqrt(20 * 20000), PlotsAxis.X), 6);
            // PlotValue and RealValue invert each other, so 1 kHz goes to pixels and back
            // unchanged.
            Assert.Equal(1000.0, area.RealValue(area.PlotValue(1000, PlotsAxis.X), PlotsAxis.X), 6);
            Assert.Equal(420.0, area.PlotValue(40000, PlotsAxis.X), 6);   // clipped to the plot

            // y runs downwards: the maximum at the top (min and max were swapped into order)
            Assert.Equal(-18.0, area.Ymin);
            // 18 dB lies at the top (0), -18 dB at the bottom (216), and 0 dB at half the height,
            // 108.
            Assert.Equal(0.0, area.PlotValue(18, PlotsAxis.Y), 6);
            Assert.Equal(216.0, area.PlotValue(-18, PlotsAxis.Y), 6);
            Assert.Equal(108.0, area.PlotValue(0, PlotsAxis.Y), 6);
            Assert.Equal(420.0, area.PlotBorderRect.Width);
        }

        [Fact]
        public void GridLabelsNameTheirValuesAtTheirPositions()
        {
            // -100 to 0 on both axes, 400 wide and 200 high.
            PlotArea area = new PlotArea(-100.0, 0.0, -100.0, 0.0, PlotScales.Linear, PlotScales.Linear, 400, 200, 10, true);

            // Step 10 over a span of 100 gives 11 labels with both ends included; -50 is the
            // sixth, at 200, half of 400.
            GridLabelData[] x = new PlotGridLabels(area, PlotsAxis.X, 10.0).GridLabels.ToArray();
            Assert.Equal(11, x.Length);
            Assert.Equal("-100", x[0].Name);
            Assert.Equal(0.0, x[0].X, 6);
            Assert.Equal("-50", x[5].Name);
            Assert.Equal(200.0, x[5].X, 6);

            // Step 25 gives five labels in rising order; the last, 0, sits at y 0 since y runs
            // downwards.
            GridLabelData[] y = new PlotGridLabels(area, PlotsAxis.Y, 25.0).GridLabels.ToArray();
            Assert.Equal(new[] { "-100", "-75", "-50", "-25", "0" }, y.Select(l => l.Name));
            Assert.Equal(0.0, y[4].Y, 6);

            PlotArea octave = new PlotArea(20, 20000, 18, -18, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);
            // On the octave axis the 1000 Hz label is written as '1k'.
            Assert.Contains("1k", new PlotGridLabels(octave, PlotsAxis.X, 10).GridLabels.Select(l => l.Name));
        }
    }

    // The transfer curves of the dynamics graphs (compressor, expander, gate, ducker) and the unity line
    public class DynamicsCurveTests
    {
        /// <summary>
        /// Runs Compute for one curve kind and returns the x and y lists; all three outputs must
        /// hold one entry per point.
        /// </summary>
        private static double[][] curve(DynamicsCurveKind kind, double threshold, double ratio, double depth)
        {
            double[] xs, ys;
            bool[] stroke;
            DynamicsCurve.Compute(kind, threshold, ratio, depth, out xs, out ys, out stroke);
            Assert.Equal(xs.Length, ys.Length);
            Assert.Equal(xs.Length, stroke.Length);
            return new[] { xs, ys };
        }

        [Fact]
        public void CompressorIsUnityBelowThresholdAndRatioAbove()
        {
            // Threshold -20, ratio 4: unity from -100 up to -20, then 20 dB of input above it
            // gives 20/4 = 5 dB of output, so 0 in gives -15 out.
            double[][] c = curve(DynamicsCurveKind.Compressor, -20, 4, 0);
            Assert.Equal(new[] { -100.0, -20.0, 0.0 }, c[0]);
            Assert.Equal(new[] { -100.0, -20.0, -15.0 }, c[1]);
            // A ratio of 0.5 is taken as 1, so the line stays on unity right up to 0 dB.
            Assert.Equal(new[] { -100.0, -20.0, 0.0 }, curve(DynamicsCurveKind.Compressor, -20, 0.5, 0)[1]); // ratio below 1 is 1
        }

        [Fact]
        public void ExpanderIsUnityAboveThresholdAndStopsAtTheFloor()
        {
            // Threshold -40, ratio 2: below it each dB of input costs two of output, so the curve
            // starts where the output hits the -100 floor, at -40 - 60/2 = -70 in.
            double[][] c = curve(DynamicsCurveKind.Expander, -40, 2, 0);
            Assert.Equal(new[] { -70.0, -40.0, 0.0 }, c[0]);
            Assert.Equal(new[] { -100.0, -40.0, 0.0 }, c[1]);
            // With ratio 1 the expander is unity and runs all the way down to -100.
            double[][] unity = curve(DynamicsCurveKind.Expander, -80, 1, 0);
            Assert.Equal(new[] { -100.0, -80.0, 0.0 }, unity[0]);
            Assert.Equal(new[] { -100.0, -80.0, 0.0 }, unity[1]);
        }

        [Fact]
        public void GateStepsDownByItsDepthAndDuckerDucksAboveThreshold()
        {
            // Gate at -50 with depth 30: below threshold the output is 30 dB under the input (-70
            // in gives -100, -50 gives -80), then a vertical step at -50 back to unity.
            double[][] gate = curve(DynamicsCurveKind.Gate, -50, 1, 30);
            Assert.Equal(new[] { -70.0, -50.0, -50.0, 0.0 }, gate[0]);
            Assert.Equal(new[] { -100.0, -80.0, -50.0, 0.0 }, gate[1]);

            // Ducker at -30 with depth -20: 0 up to the threshold, a vertical step down to -20,
            // then -20 to the right edge.
            double[][] ducker = curve(DynamicsCurveKind.Ducker, -30, 1, -20);
            Assert.Equal(new[] { -100.0, -30.0, -30.0, 0.0 }, ducker[0]);
            Assert.Equal(new[] { 0.0, 0.0, -20.0, -20.0 }, ducker[1]);
        }

        [Fact]
        public void ThresholdOutsideThePlotIsClamped()
        {
            // Thresholds of 12 and -150 are pulled to the plot's ends, 0 and -100, and the curve
            // keeps its three points.
            Assert.Equal(new[] { -100.0, 0.0, 0.0 }, curve(DynamicsCurveKind.Compressor, 12, 2, 0)[0]);
            Assert.Equal(new[] { -100.0, -100.0, 0.0 }, curve(DynamicsCurveKind.Compressor, -150, 2, 0)[0]);
        }

        [Fact]
        public void LineScatterIsItsTwoEnds()
        {
            // The arguments are start x, start y, end x, end y: a line of unit slope from (-100,
            // -90) to (0, 10).
            LineScatter line = new LineScatter(-100, -90, 0, 10);
            Assert.Equal(new[] { -100.0, 0.0 }, line.XSeries);
            Assert.Equal(new[] { -90.0, 10.0 }, line.YSeries);
            Assert.All(line.Stroke, Assert.True);
        }
    }
}
