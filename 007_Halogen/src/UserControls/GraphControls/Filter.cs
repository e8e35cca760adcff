/*
 * Evaluates the frequency response of a cascade of biquad sections held in filterBiQuads, at a
 * fixed sample rate of 48000. Each section is taken as (a0 + a1 z^-1 + a2 z^-2) / (1 + b1 z^-1 +
 * b2 z^-2) at z = e^{jθ}. Squared magnitudes multiply across sections and phases add, and the
 * total phase is then wrapped into [-180, 180] degrees. Subclasses fill filterBiQuads and raise
 * ParameterChanged, while the array methods store their results in MagnitudeSquaredSeries and
 * PhaseSeries and raise MagnitudeChanged or PhaseChanged. Atan combined with a quadrant test does
 * the work of a two-argument arctangent.
 */
using System;
using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class Filter : DependencyObject, System.ComponentModel.INotifyPropertyChanged
    {
        #region Enums
        /// <summary>
        /// Numbering starts at 1, so the zero value of a fresh BiQuadParam matches no member.
        /// </summary>
        public enum FilterType
        {
            WIRE_FILTER = 1,
            LP1_FILTER,
            HP1_FILTER,

            LP2_FILTER,
            HP2_FILTER,
            ALL_PASS_FILTER1,
            ALL_PASS_FILTER2,
            PRESENCE_FILTER,
        }
        #endregion Enums

        #region Structs
        /// <summary>
        /// a0 to a2 are the numerator coefficients and b1, b2 the denominator ones, whose leading
        /// term the response code fixes at 1; the other fields are not read in this class.
        /// </summary>
        public struct BiQuadParam
        {
            public FilterType filter_type;
            public double gain;
            public double freq_Hz;
            public double inverse_Q;

            public double a0, a1, a2;
            public double b1, b2;

            public double dBsetting;
        }
        #endregion Structs

        /// <summary>
        /// Every frequency is turned into a digital angle against this rate, so 24000 maps to π.
        /// </summary>
        public const double SampleRate = 48000.0;

        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local first means the null check and the call see the same
            // delegate.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// ParameterChanged is raised by subclasses, such as AllPassFilter.ComputeFilter, after
        /// coefficients change; MagnitudeChanged and PhaseChanged are raised by the array methods
        /// below.
        /// </summary>
        public delegate void ParameterChangedEventHandler(object sender, EventArgs e);
        public event ParameterChangedEventHandler ParameterChanged;

        protected virtual void OnParameterChanged(EventArgs e)
        {
            if (ParameterChanged != null)
            {
                ParameterChanged(this, e);
            }
        }

        public delegate void MagnitudeChangedEventHandler(object sender, EventArgs e);
        public event MagnitudeChangedEventHandler MagnitudeChanged;

        protected virtual void OnMagnitudeChanged(EventArgs e)
        {
            if (MagnitudeChanged != null)
            {
                MagnitudeChanged(this, e);
            }
        }

        public delegate void PhaseChangedEventHandler(object sender, EventArgs e);
        public event PhaseChangedEventHandler PhaseChanged;

        protected virtual void OnPhaseChanged(EventArgs e)
        {
            if (PhaseChanged != null)
            {
                PhaseChanged(this, e);
            }
        }
        #endregion Events

        #region Properties
        /// <summary>
        /// Holds the linear squared magnitude from the last array call, not dB values, and is
        /// reused when the next call has the same length.
        /// </summary>
        protected double[] magnitudeSquaredSeries;
        public double[] MagnitudeSquaredSeries
        {
            get
            {
                return magnitudeSquaredSeries;
            }
            set
            {
                magnitudeSquaredSeries = value;
            }
        }

        protected double[] phaseSeries;
        public double[] PhaseSeries
        {
            get
            {
                return phaseSeries;
            }
            set
            {
                phaseSeries = value;
            }
        }

        /// <summary>
        /// Read-only from outside: subclasses size and fill it, and every response method iterates
        /// over it.
        /// </summary>
        protected BiQuadParam[] filterBiQuads;
        public BiQuadParam[] FilterBiQuads
        {
            get
            {
                return filterBiQuads;
            }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// returns a double[] of magnitude data expressed in dB at each X position specified in the provided parameter
        /// </summary>
        /// <param name="xSeries"></param>
        /// <returns></returns>
        public double[] CalcFilterMagnitude_dB(double[] xSeries)
        {
            // set up some temp variables in case we aren't given a valid y-value double[]
            if(magnitudeSquaredSeries == null || magnitudeSquaredSeries.Length != xSeries.Length) 
                magnitudeSquaredSeries = new double[xSeries.Length];

            // The dB result is a new array on each call, while the squared values go into the
            // shared field.
            double[] returnVal = new double[xSeries.Length];

            for (int idx = 0; idx < xSeries.Length; idx++)
            {
                magnitudeSquaredSeries[idx] = calcFilterMagnitudeSquared(xSeries[idx]);
                // 10·log10 of a squared magnitude equals 20·log10 of the magnitude: a squared
                // value of 0.5 gives about -3.01 dB and 1.0 gives 0 dB, while 0 gives negative
                // infinity.
                returnVal[idx] = 10.0 * Math.Log10(magnitudeSquaredSeries[idx]);
            }

            // Raised only after the whole series is filled.
            this.OnMagnitudeChanged(new EventArgs());

            return returnVal;
        }

        /// <summary>
        /// returns a double[] of phase data expressed in deg at each X position specified in the provided parameter
        /// </summary>
        /// <param name="xSeries"></param>
        /// <returns></returns>
        public double[] CalcFilterPhase_deg(double[] xSeries)
        {
            // set up some temp variables in case we aren't given a valid y-value double[]
            if (phaseSeries == null || phaseSeries.Length != xSeries.Length) 
                phaseSeries = new double[xSeries.Length];

            for (int idx = 0; idx < xSeries.Length; idx++)
            {
                // Each point uses the single-frequency overload, so every value is already wrapped
                // to [-180, 180].
                phaseSeries[idx] = CalcFilterPhase_deg(xSeries[idx]);
            }

            this.OnPhaseChanged(new EventArgs());

            // Returns the field itself, not a copy, so a later call with the same length
            // overwrites the array the caller holds.
            return phaseSeries;
        }

        /// <summary>
        /// returns double value of filter magnitude (dB) at frequency specified
        /// </summary>
        /// <param name="freqHz"></param>
        /// <returns></returns>
        public double CalcFilterMagnitude_dB(double freqHz)
        {
            return 10.0 * Math.Log10(calcFilterMagnitudeSquared(freqHz));
        }

        private double calcFilterMagnitudeSquared(double freqHz)
        {
            // Starts at 1 so an empty cascade gives 0 dB; the squared magnitudes of cascaded
            // sections multiply.
            double mag = 1.0;

            foreach (BiQuadParam biQuad in this.filterBiQuads)
            {
               mag *= calcBiQuadMagnitudeSquared(biQuad, freqHz);
            }

            return mag;
        }

        enum Quadrant
        {
            I,
            II,
            III,
            IV
        }
        
        /// <summary>
        /// returns double value of filter phase (degrees) at frequency specified
        /// </summary>
        /// <param name="freqHz"></param>
        /// <returns></returns>
        public double CalcFilterPhase_deg(double freqHz)
        {
            // Phases of cascaded sections add, and with no sections the result is 0.
            double phase = 0.0;

            foreach (BiQuadParam biQuad in this.filterBiQuads)
            {
                phase += calcBiQuadPhase(biQuad, freqHz);
            }

	        // C# % keeps the sign of the dividend, so this leaves the phase in (-2π, 2π), and the
	        // shift below brings it into [-π, π]. For example, 3.5π becomes 1.5π, then -0.5π, and
	        // is returned as -90.
	        phase %= (2 * Math.PI);
	        if (Math.Abs(phase) > Math.PI)
	        {
		        if (phase > 0)
			        phase -= (2.0 * Math.PI);
		        else
			        phase += (2.0 * Math.PI);
	        }

            return phase * (180.0 / Math.PI);
        }
        #endregion Public Methods

        #region Private Methods
        private double calcBiQuadMagnitudeSquared(BiQuadParam biQuad, double freqHz)
        {
            // The digital angle of the frequency: 12000 at a rate of 48000 gives π/2.
            double theta = (2 * Math.PI) * (freqHz / SampleRate);

            double magnitude_Squared = 1.0;
            
            double realNum = 0.0;
            double imagNum = 0.0;
            double realDen = 1.0;
            double imagDen = 0.0;

            var cosTheta = Math.Cos(theta);
            var cosDoubleTheta = Math.Cos(2 * theta);
            var sinTheta = Math.Sin(theta);
            var sinDoubleTheta = Math.Sin(2 * theta);

            // These are the real and imaginary parts of numerator and denominator; the imaginary
            // parts have the opposite sign from those in calcBiQuadPhase, which does not change
            // their squares.
            realNum = biQuad.a0 + biQuad.a1 * cosTheta + biQuad.a2 * cosDoubleTheta;
            imagNum = (biQuad.a1 * sinTheta + biQuad.a2 * sinDoubleTheta);
            realDen = 1.0 + biQuad.b1 * cosTheta + biQuad.b2 * cosDoubleTheta;
            imagDen = (biQuad.b1 * sinTheta + biQuad.b2 * sinDoubleTheta);
                    
            // Computes |num|² / |den|²; a pass-through section with a0 = 1 and every other
            // coefficient 0 gives 1.
            magnitude_Squared = (Math.Pow(realNum, 2.0) + Math.Pow(imagNum, 2.0))/(Math.Pow(realDen, 2.0) + Math.Pow(imagDen, 2.0));

            return magnitude_Squared;
        }

        private double calcBiQuadPhase(BiQuadParam biQuad, double freqHz)
        {
            double theta = (2.0 * Math.PI) * (freqHz / SampleRate);
            double phaseResponse;

            double realNum = 0.0;
            double imagNum = 0.0;
            double realDen = 1.0;
            double imagDen = 0.0;

            var cosTheta = Math.Cos(theta);
            var cosDoubleTheta = Math.Cos(2 * theta);
            
            var sinTheta = Math.Sin(theta);
            var sinDoubleTheta = Math.Sin(2 * theta);

            realNum = biQuad.a0 + biQuad.a1 * cosTheta + biQuad.a2 * cosDoubleTheta;
            // The imaginary parts carry the minus sign of e^{-jθ}, so the resulting angle has the
            // right sign.
            imagNum = -1 * (biQuad.a1 * sinTheta + biQuad.a2 * sinDoubleTheta);
            realDen = 1.0 + biQuad.b1 * cosTheta + biQuad.b2 * cosDoubleTheta;
            imagDen = -1 * (biQuad.b1 * sinTheta + biQuad.b2 * sinDoubleTheta);

            // Atan only returns values in (-π/2, π/2) and loses the quadrant; a zero real part
            // gives an infinite ratio and so ±π/2, and zero real and imaginary parts give NaN.
            double numeratorPhase = Math.Atan(imagNum / realNum);
            double denominatorPhase = Math.Atan(imagDen / realDen);

            // The quadrant, taken from the signs of both parts, restores the full angle.
            Quadrant numeratorQuadrant = this.getQuadrant(realNum, imagNum);
            Quadrant denominatorQuadrant = this.getQuadrant(realDen, imagDen);

            // Need to consider the quadrant that the phase is in
            double numeratorPhaseUnrolled = this.unrollArcTangent(numeratorPhase, numeratorQuadrant);
            double denominatorPhaseUnrolled = this.unrollArcTangent(denominatorPhase, denominatorQuadrant);

            // The phase of a quotient is the numerator phase minus the denominator phase; the
            // difference may leave [-π, π], which CalcFilterPhase_deg wraps afterwards.
            phaseResponse = numeratorPhaseUnrolled - denominatorPhaseUnrolled;
            
            return phaseResponse;
        }

        private Quadrant getQuadrant(double real, double imaginary)
        {
            // Zero counts as non-negative, so points on an axis fall in I, in IV when the real
            // part is zero and the imaginary part negative, or in II when the imaginary part is
            // zero and the real part negative.
            if (real >= 0.0)
            {
                if (imaginary >= 0.0)
                {
                    return Quadrant.I;
                }
                else
                {
                    return Quadrant.IV;
                }
            }
            else
            {
                if (imaginary >= 0.0)
                {
                    return Quadrant.II;
                }
                else
                {
                    return Quadrant.III;
                }
            }
        }

        private double unrollArcTangent(double phaseRad, Quadrant quadrant)
        {
             // Taking the absolute value discards Atan's sign, and the quadrant supplies the sign
             // instead. For example, real -1 and imaginary 1 give Atan(-1) = -π/4 in quadrant II,
             // so the result is π - π/4 = 3π/4.
             phaseRad = Math.Abs(phaseRad);

            if (quadrant == Quadrant.I)
                return phaseRad;

            if (quadrant == Quadrant.II)
                return (Math.PI - phaseRad);

            if (quadrant == Quadrant.III)
                return (-1*Math.PI + phaseRad);

            // Quadrant IV lies below the real axis, so the angle is returned as -|phase|.
            return (-1.0 * phaseRad);
        }
        #endregion Private Methods
    }
}
