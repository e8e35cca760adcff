/*
 * Computes second-order IIR filter coefficients for a fixed 48 kHz sample rate and writes them
 * into a Filter.BiQuadParam passed by reference. SetFilter builds one of several fixed designs
 * from a frequency, a gain in dB and a Q. SetFilterNewParametric builds a peaking filter by
 * calling calc_coes repeatedly with a growing bandwidth value and measuring each result with
 * getmag, until the level at the lower band edge reaches a target. In every path the numerator
 * coefficients go into a0, a1 and a2, and the denominator coefficients go into b1 and b2, with the
 * leading denominator term taken as 1.
 */
using System;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class BiQuad
    {
        /// <summary>
        /// Every design here divides by this rate, so the coefficients are only valid for audio
        /// running at 48 kHz.
        /// </summary>
        private const double sampleRate = 48000.0;

        private static double SQRT2 = Math.Sqrt(2.0);
        
        /// <summary>
        /// Selects the design branch in SetFilter. CBIQ_WIRE is the zero value, so a
        /// default-initialised field of this type yields a pass-through section.
        /// </summary>
        public enum BiQuadType {
	        CBIQ_WIRE,
	        CBIQ_BELL_FILTER,
	        CBIQ_LOW_CUT,
	        CBIQ_HIGH_CUT,
	        CBIQ_LOW_SHELVING,
	        CBIQ_HIGH_SHELVING,
	        CBIQ_ALL_PASS_FILTER1,
	        CBIQ_ALL_PASS_FILTER2,
	        CBIQ_HORN_EQ_FILTER,
	        CBIQ_BANDPASS
        };

        /// <summary>
        /// fdB is in decibels. fTheQ is read only by the bandpass, bell and second all-pass
        /// branches; the shelving, cut, first all-pass and horn branches ignore it.
        /// </summary>
        public static void SetFilter(BiQuadType nType, double fFreq, double fdB, double fTheQ, ref Filter.BiQuadParam biQuad)
        {
            double aa1 = 0.0;
            double aa2 = 0.0;
            double b1 = 0.0;
            double b2 = 0.0;
            double b0 = 0.0;
            double Alpha = 1.0;

            // Normalises to cycles per sample, then clamps between 0.000156 × 48000 = 7.488 Hz and
            // 0.498 × 48000 = 23904 Hz so that tan(π f) stays finite and positive. For example,
            // 1000 Hz becomes about 0.0208.
            fFreq = fFreq / sampleRate;
            if (fFreq < 0.000156)
                fFreq = 0.000156;
            if (fFreq > 0.498)
                fFreq = 0.498;

            bool IsGainPositive;
            // tg is the bilinear prewarp term. cs and sn are the cosine and sine of the normalised
            // angular frequency, and most branches share them.
            double tg = Math.Tan(Math.PI * fFreq);
            double cs = Math.Cos(2.0 * Math.PI * fFreq);
            double sn = Math.Sin(2.0 * Math.PI * fFreq);
            // The floor on Q keeps the 1/Q terms bounded. A Q of 0, as ShelfFilter passes, becomes
            // 0.025.
            if (fTheQ < 0.025)
                fTheQ = 0.025;

            double Gain;
            // The branches use only the magnitude, held in g, and the sign, held in
            // IsGainPositive, so a cut is designed as the mirror of a boost: both 6 dB and -6 dB
            // give g ≈ 1.995.
            if (fdB >= 0.0)
            {
                IsGainPositive = true;
                Gain = fdB;
            }
            else
            {
                IsGainPositive = false;
                Gain = -fdB;
            }
            double g = Math.Pow(10.0, 0.05 * Gain);
            Alpha = 1.0;

            double ta1, ta2, tb1, trez, talpha, tc;
            switch (nType)
            {
              // This bandpass has zeros at DC and Nyquist (b1 = 0, b2 = -b0). Every term is scaled
              // by trez so that the leading denominator term is 1.
              case BiQuadType.CBIQ_BANDPASS:
                ta1 = 1.0 / fTheQ;
                trez = 1.0 / (1.0 + 0.5 * ta1 * sn);
                b0 = 0.5 * ta1 * sn * trez;
                b1 = 0.0;
                b2 = -b0;
                aa1 = -2.0*cs*trez;
                aa2 = (1.0 - 0.5 * ta1 * sn) * trez;
                break;

			  // For a boost, g multiplies the bandwidth term in the numerator. For a cut, g moves
			  // to the denominator, which swaps poles and zeros so the cut is the exact inverse of
			  // the equal boost. b1 and aa1 are equal because the centre term does not depend on
			  // gain.
			  case BiQuadType.CBIQ_BELL_FILTER:
                Alpha = 1.0;
                ta1 = tg * tg + 1.0;
                ta2 = tg / fTheQ;
                tb1 = 2.0 * (tg * tg - 1.0);
                if (IsGainPositive)
                {
                    trez = 1.0 / (ta1 + ta2);
                    b0 = (ta1 + g * ta2) * trez;
                    b1 = tb1 * trez;
                    b2 = (ta1 - g * ta2) * trez;
                    aa1 = b1;
                    aa2 = (ta1 - ta2) * trez;
                }
                else
                {
                    trez = 1.0 / (ta1 + g * ta2);
                    b0 = (ta1 + ta2) * trez;
                    b1 = tb1 * trez;
                    b2 = (ta1 - ta2) * trez;
                    aa1 = b1;
                    aa2 = (ta1 - g * ta2) * trez;
                }
                break;

			  // Low cut and high cut are second-order sections with Q fixed at 1/√2. They share
			  // the same denominator and differ only in the signs of cs and b1 in the numerator.
			  case BiQuadType.CBIQ_LOW_CUT:
                ta1 = 2.0 / (2.0 + SQRT2 * sn);
                b0 = 0.5 * (1.0 + cs) * ta1;
                b1 = -2.0 * b0;
                b2 = b0;
                aa1 = -2.0 * cs * ta1;
                aa2 = -1.0 + 2.0 * ta1;
                break;

			  case BiQuadType.CBIQ_HIGH_CUT:
                ta1 = 2.0 / (2.0 + SQRT2 * sn);
                b0 = 0.5 * (1.0 - cs) * ta1;
                b1 = 2.0 * b0;
                b2 = b0;
                aa1 = -2.0 * cs * ta1;
                aa2 = -1.0 + 2.0 * ta1;
                break;

			  // For a boost, Alpha = g scales the numerator, and tg is first stretched by a factor
			  // that depends on g, using a different formula at or above g = 2 (about 6.02 dB).
			  // For a cut, the numerator keeps unity scale and g moves into the denominator.
			  case BiQuadType.CBIQ_LOW_SHELVING:
                if (IsGainPositive)
                {
                    Alpha = g;
                    if (g >= 2.0)
                        tg = tg * Math.Pow(((g * g) / ((g * g) - 2.0)), 0.25);
                    else
                        tg = tg * Math.Pow(g, 0.25);
                    ta1 = tg * tg;
                    tb1 = Math.Sqrt(2.0 * g);
                    trez = 1.0 / (ta1 + tb1 * tg + g);
                    b0 = Alpha * (ta1 + SQRT2 * tg + 1.0) * trez;
                    b1 = Alpha * (2.0 * (ta1 - 1.0)) * trez;
                    b2 = Alpha * (ta1 - SQRT2 * tg + 1.0) * trez;
                    aa1 = 2.0 * (ta1 - g) * trez;
                    aa2 = (ta1 - tb1 * tg + g) * trez;
                }
                else
                {
                    Alpha = 1.0;
                    if (g >= 2.0)
                        tg *= Math.Pow(((g * g) - 2.0), -0.25);
                    else
                        tg = tg * Math.Pow(g, -0.25);
                    ta1 = tg * tg;
                    tb1 = Math.Sqrt(2.0 * g);
                    tc = ta1 * g;
                    trez = 1.0 / (tc + tb1 * tg + 1.0);
                    b0 = Alpha * (ta1 + SQRT2 * tg + 1.0) * trez;
                    b1 = Alpha * (2.0 * (ta1 - 1.0)) * trez;
                    b2 = Alpha * (ta1 - SQRT2 * tg + 1.0) * trez;
                    aa1 = 2.0 * (tc - 1.0) * trez;
                    aa2 = (tc - tb1 * tg + 1.0) * trez;
                }
                break;

              // Mirrors the low shelf. The boost branch uses the denominator form of the low-shelf
              // cut, and the cut branch uses the form of the low-shelf boost, with the exponents
              // of the tg correction inverted.
              case BiQuadType.CBIQ_HIGH_SHELVING:
                if (IsGainPositive)
                {
                    Alpha = g;
                    if (g >= 2.0)
                        tg = tg * Math.Pow(((g * g) / ((g * g) - 2.0)), -0.25);
                    else
                        tg = tg * Math.Pow(g, -0.25);
                    ta1 = tg * tg;
                    tb1 = Math.Sqrt(2 * g);
                    tc = ta1 * g;
                    trez = 1.0 / (tc + tb1 * tg + 1.0);
                    b0 = Alpha * (ta1 + SQRT2 * tg + 1.0) * trez;
                    b1 = Alpha * (2.0 * (ta1 - 1.0)) * trez;
                    b2 = Alpha * (ta1 - SQRT2 * tg + 1.0) * trez;
                    aa1 = 2.0 * (tc - 1.0) * trez;
                    aa2 = (tc - tb1 * tg + 1.0) * trez;
                }
                else
                {
                    Alpha = 1.0;
                    if (g >= 2.0)
                        tg = tg * Math.Pow(((g * g) - 2.0), 0.25);
                    else
                        tg = tg * Math.Pow(g, 0.25);
                    ta1 = tg * tg;
                    tb1 = Math.Sqrt(2.0 * g);
                    trez = 1.0 / (ta1 + tb1 * tg + g);
                    b0 = Alpha * (ta1 + SQRT2 * tg + 1.0) * trez;
                    b1 = Alpha * (2.0 * (ta1 - 1.0)) * trez;
                    b2 = Alpha * (ta1 - SQRT2 * tg + 1.0) * trez;
                    aa1 = 2.0 * (ta1 - g) * trez;
                    aa2 = (ta1 - tb1 * tg + g) * trez;
                }
                break;

			  // First-order section: the numerator is b0 + z^-1 and the denominator is 1 + b0
			  // z^-1, so both second-order terms stay zero.
			  case BiQuadType.CBIQ_ALL_PASS_FILTER1:
                talpha = 1.0 / (sn + cs + 1.0);
                b0 = Alpha * (sn - cs - 1.0) * talpha;
                b1 = 1.0;
                b2 = 0.0;
                aa1 = b0;
                aa2 = 0.0;
                break;

			  // The numerator coefficients are the denominator's in reverse order (b0, b1, 1
			  // against 1, aa1, aa2), which keeps the magnitude at 1 for every frequency.
			  case BiQuadType.CBIQ_ALL_PASS_FILTER2:
                talpha = 1.0 / (2.0 + sn / fTheQ);
                b0 = (2.0 - sn / fTheQ) * talpha;
                b1 = -4.0 * cs * talpha;
                b2 = 1.0;
                aa1 = b1;
                aa2 = b0;
                break;

			  case BiQuadType.CBIQ_HORN_EQ_FILTER:
                talpha = 2.0 / sn;
                b0 = (0.35 + 0.35 * sn + 0.35 * cs) * talpha;
                b1 = (-0.35 + 0.35 * sn - 0.35 * cs) * talpha;
                b2 = 0.0;
                aa1 = 0.40;
                aa2 = 0.0;
                break;

			  case BiQuadType.CBIQ_WIRE:
                b0 = 1.0;
                b1 = 0.0;
                b2 = 0.0;
                aa1 = 0.0;
                aa2 = 0.0;
                break;
            }
            // Numerator terms are stored in a0..a2 and denominator terms in b1 and b2. getmag
            // reads them back with the same mapping.
            biQuad.a0 = b0;
            biQuad.a1 = b1;
            biQuad.a2 = b2;
            biQuad.b1 = aa1;
            biQuad.b2 = aa2;
        }

        /// <summary>
        /// Builds a peaking filter of fdB decibels at fc Hz, with width fBW in octaves. It searches
        /// for the bandwidth value passed to calc_coes that makes the response at the lower band
        /// edge equal a target level.
        /// </summary>
        public static void SetFilterNewParametric(double fc, double fdB, double fBW, ref Filter.BiQuadParam biQuad)
        {
            double adj_ratio, fHz, cut;
            double adj, delta;
            double[] store_cnt = new double[5];


            // A gain under 0.1 dB in magnitude gives a pass-through section without running the
            // search.
            if (Math.Abs(fdB) < 0.1)
            {
                biQuad.a0 = 1.0;
                biQuad.a1 = 0.0;
                biQuad.a2 = 0.0;
                biQuad.b1 = 0.0;
                biQuad.b2 = 0.0;
                return;
            }

            uint j = 0;
            // The search starts at a quarter of the requested width, and the five step sizes are
            // fixed fractions of that start, from 10% down to 0.001%. For example, fBW = 1 gives a
            // start of 0.25 and steps of 0.025, 0.0025 and so on.
            adj = fBW * 0.25;
            store_cnt[0] = 0.1 * adj;
            store_cnt[1] = 0.01 * adj;
            store_cnt[2] = 0.001 * adj;
            store_cnt[3] = 0.0001 * adj;
            store_cnt[4] = 0.00001 * adj;

            // The lower band edge is fc divided by the square root of 2^fBW, so 1000 Hz at one
            // octave gives about 707 Hz.
            fHz = fc / Math.Sqrt(Math.Pow(2.0, fBW));

            // The target level at the band edge is 3 dB less than the peak in magnitude, or half
            // the peak when |fdB| ≤ 6. For example, 12 dB gives 9 dB, 4 dB gives 2 dB, and -10 dB
            // gives -7 dB.
            if (fdB >= 0.0)
                cut = fdB - 3.0;
            else
                cut = fdB + 3.0;

            if (Math.Abs(fdB) <= 6.0)
                cut = fdB / 2.0;

            double G = Math.Pow(10.0, fdB / 20.0);
            double Gb = Math.Pow(10.0, cut / 20.0);

            // Coarse-to-fine search. At each step size the do loop runs at least once and widens
            // adj until the edge level reaches |cut|. It then steps back one delta, so the next,
            // ten-times-finer size starts just below the crossing.
            for (uint i = 0; i < 5; i++)
            {
                delta = store_cnt[i];
                do
                {
                    adj += delta;
                    calc_coes(fc, adj, G, Gb, sampleRate, ref biQuad);

                    adj_ratio = getmag(fHz, sampleRate, biQuad);
                    j++;
                }
                while (Math.Abs(adj_ratio) + 0.00001 < Math.Abs(cut));
                adj -= delta;
            }
            // Recomputed because the last loop iteration left biQuad at the overshot value.
            calc_coes(fc, adj, G, Gb, sampleRate, ref biQuad);

            adj_ratio = getmag(fHz, sampleRate, biQuad);
        }

        /// <summary>
        /// Returns the response in dB at frequency f. It divides the squared magnitudes of the
        /// numerator and the denominator, each evaluated on the unit circle at angle 2πf/fs. The
        /// denominator's leading term is 1 and its other terms are added with plus signs.
        /// </summary>
        private static double getmag(double f, double fs, Filter.BiQuadParam biQuad)
        {
            double Hf, Hi, db;
            double n;
            n = (2.0 * Math.PI * f) / fs;
            Hf = Math.Pow(biQuad.a0 + biQuad.a1 * Math.Cos(n) + biQuad.a2 * Math.Cos(2.0 * n), 2.0) + Math.Pow(biQuad.a1 * Math.Sin(n) + biQuad.a2 * Math.Sin(2.0 * n), 2.0);
            Hi = Math.Pow(1.0 + biQuad.b1 * Math.Cos(n) + biQuad.b2 * Math.Cos(2.0 * n), 2.0) + Math.Pow(biQuad.b1 * Math.Sin(n) + biQuad.b2 * Math.Sin(2.0 * n), 2.0);


            db = 10.0 * Math.Log10(Hf / Hi);

            return db;
        }

        /// <summary>
        /// Computes peaking coefficients from the centre fc, the width BWb in octaves, the linear
        /// peak gain G, the linear band-edge gain GB and the sample rate Fs. The reference gain G2
        /// is fixed at 1.
        /// </summary>
        private static void calc_coes(double fc, double BWb, double G, double GB, double Fs, ref Filter.BiQuadParam biQuad)
        {
            double G1, T;
            double a1, a2, b0, b1, b2;
            double w0, wb, G2 = 1.0;
            double BW;
            double G12, GB2, W_sq, num1, num2, Gai_denom;
            double Beta, F1, F2, F3, F4, F5, F6, K1, K2, K3;

            // Converts octaves to Hz as the distance between the band edges: 1000 Hz at 1 octave
            // gives 1000 × 1 / 1.414 ≈ 707 Hz.
            BW = fc * (Math.Pow(2.0, BWb) - 1.0) / Math.Sqrt(Math.Pow(2.0, BWb));

            w0 = fc * 2.0 * Math.PI / Fs;
            wb = BW * 2.0 * Math.PI / Fs;

            // The small constants added here and below keep divisors and square-root arguments
            // away from zero when G, GB and 1 coincide.
            Gai_denom = Math.Abs(Math.Pow(G, 2.0) - Math.Pow(GB, 2.0)) + 0.0000001;

            G12 = Math.Abs(Math.Pow(G, 2.0) - Math.Pow(G2, 2.0)) + 0.0000001;
            GB2 = Math.Abs(Math.Pow(GB, 2.0) - Math.Pow(G2, 2.0));
            W_sq = Math.PI * Math.PI * wb * wb / Gai_denom;

            // G1 blends the reference gain and G, weighted by how close w0 is to π compared with
            // the bandwidth. When w0 lies far below π, the first terms dominate and G1 approaches
            // 1.
            num1 = G2 * G2 * (w0 * w0 - Math.PI * Math.PI) * (w0 * w0 - Math.PI * Math.PI) + G * G * GB2 * W_sq;
            num2 = Math.Pow(w0 * w0 - Math.PI * Math.PI, 2.0) + GB2 * W_sq;

            G1 = Math.Sqrt(Math.Abs(num1 / num2 + 0.0000001));

            F1 = Math.Abs(G * G - G2 * G1);
            F2 = Math.Abs(G * G - G1 * G1);
            F3 = Math.Abs(GB * GB - G2 * G1);
            F4 = Math.Abs(GB * GB - G1 * G1) + 0.0000001;

            T = Math.Tan(w0 / 2.0);
            F5 = Math.Sqrt(Math.Abs(F2 / G12)) * T * T;

            if (F4 == 0.0)
                F4 = 0.00000000001;
            Beta = (1.0 + Math.Sqrt(Math.Abs(GB2 / F4)) * F5) * Math.Tan(wb / 2.0);

            F6 = F4 * Beta * Beta - 2.0 * F5 * (F3 - Math.Sqrt(Math.Abs(GB2 * F4)));
            K1 = 2.0 * F5 * (F1 - Math.Sqrt(Math.Abs(G12 * F2)));

            K2 = Math.Sqrt(Math.Abs((F6 + K1) / Gai_denom));
            K3 = Math.Sqrt(Math.Abs((G * G * F6 + GB * GB * K1) / Gai_denom));

            // Every coefficient shares the divisor 1 + F5 + K2, which normalises the leading
            // denominator term to 1.
            b0 = (G1 + G2 * F5 + K3) / (1.0 + F5 + K2);
            b1 = -2.0 * (G1 - G2 * F5) / (1.0 + F5 + K2);
            b2 = (G1 - K3 + G2 * F5) / (1.0 + F5 + K2);
            a1 = -2 * (1 - F5) / (1 + F5 + K2);
            a2 = (1 + F5 - K2) / (1 + F5 + K2);

            biQuad.a0 = b0;
            biQuad.a1 = b1;
            biQuad.a2 = b2;
            biQuad.b1 = a1;
            biQuad.b2 = a2;
        }
    }
}
