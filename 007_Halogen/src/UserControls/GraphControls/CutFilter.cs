/*
 * Computes the biquad coefficients of a low-cut or high-cut filter from a corner frequency, an
 * alignment and a bypass flag. These three are dependency properties that SetBindings ties two-way
 * to a CutFilterProperty_VM. Any change runs OnFilterParamChanged, which picks the working
 * alignment (wire when bypassed) and calls computeFilter. computeFilter fills four cascaded
 * sections through rHighLowPass8th, places the corner handle at the corner frequency, and raises
 * the parameter-changed notification that CutBodePlot subscribes to. rHighLowPass8th looks up each
 * section's type, inverse Q and frequency factor for the alignment and mirrors them for a low cut.
 * rCut_filter then turns each section into coefficients.
 */
using System;
using System.Windows;
using System.Windows.Data;

using ViewModel = Elsalix.Rooster.ViewModel;
using VM_Property = Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
	/// <summary>
	/// These can get pretty complicated and are specific to a single filter design
	/// </summary>
	public class CutFilter : Filter
	{
		#region DEPENDENCY PROPERTIES

		/// <summary>
		/// Default is Linkwitz_Riley, but the coefficients do not read this property:
		/// OnFilterParamChanged copies the view model's Alignment into InternalAlignment, so a
		/// change here only triggers a recompute.
		/// </summary>
		public static readonly DependencyProperty AlignmentProperty =
			DependencyProperty.Register("Alignment", typeof(ViewModel.Enums.FILTER_TYPE_ORDER),
			typeof(CutFilter), new FrameworkPropertyMetadata(ViewModel.Enums.FILTER_TYPE_ORDER.Linkwitz_Riley, OnFilterParamChanged));
			
		public ViewModel.Enums.FILTER_TYPE_ORDER Alignment
		{
			get { return (ViewModel.Enums.FILTER_TYPE_ORDER)GetValue(AlignmentProperty); }
			set { SetValue(AlignmentProperty, value); }
		}

		/// <summary>
		/// Default 1000; used as the design frequency of each section (before its factor) and as
		/// the handle's X value.
		/// </summary>
		public static readonly DependencyProperty CornerFreqProperty =
			DependencyProperty.Register("CornerFreq", typeof(Double), typeof(CutFilter),
			new FrameworkPropertyMetadata(1000.0, OnFilterParamChanged));

		public Double CornerFreq
		{
			get { return (Double)GetValue(CornerFreqProperty); }
			set { SetValue(CornerFreqProperty, value); }
		}

		/// <summary>
		/// When true, OnFilterParamChanged forces the Wire alignment, so all four sections become
		/// pass-through.
		/// </summary>
		public static readonly DependencyProperty BypassProperty =
			DependencyProperty.Register("Bypass", typeof(Boolean), typeof(CutFilter),
			new FrameworkPropertyMetadata(false, OnFilterParamChanged));

		public Boolean Bypass
		{
			get { return (Boolean)GetValue(BypassProperty); }
			set { SetValue(BypassProperty, value); }
		}

		/// <summary>
		/// Dependency control updated 
		/// </summary>
		private static void OnFilterParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			// Shared by all three dependency properties; WPF calls it only when the effective
			// value changes, so binding to a value equal to the current one causes no recompute.
			CutFilter cutFilter = o as CutFilter;

			if (cutFilter != null)
			{
				// Bypass wins over the alignment. If not bypassed and no view model is bound yet,
				// InternalAlignment keeps its previous value, initially the enum's default, not
				// the Alignment property.
				if(cutFilter.Bypass)
					cutFilter.InternalAlignment = ViewModel.Enums.FILTER_TYPE_ORDER.Wire;
				else if (cutFilter.CutFilterPropertyVM != null)
					cutFilter.InternalAlignment = cutFilter.CutFilterPropertyVM.Alignment;

				cutFilter.computeFilter();
			}
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// The alignment actually designed; written only by OnFilterParamChanged.
		/// </summary>
		public ViewModel.Enums.FILTER_TYPE_ORDER InternalAlignment
		{
			get;
			private set;
		}

		public enum FilterCut { LowCut, HighCut };

		/// <summary>
		/// LowCut makes rHighLowPass8th mirror the low-pass sections to high-pass.
		/// </summary>
		private FilterCut cut;

		private GraphHandle cornerFreqHandle;
		public GraphHandle CornerFreqHandle
		{
			get
			{
				return this.cornerFreqHandle;
			}
			set
			{
				this.cornerFreqHandle = value;
				OnPropertyChanged("CornerFreqHandle");
			}
		}

		public FilterCut Cut
		{
			get
			{
				return this.cut;
			}
			set
			{
				this.cut = value;
				OnPropertyChanged("Cut");
				// Setting Cut recomputes at once and notifies listeners.
				this.computeFilter();
			}
		}

		/// <summary>
		/// Null until SetBindings runs; OnFilterParamChanged checks for that before reading its
		/// Alignment.
		/// </summary>
		public VM_Property.Processing.DSP.CutFilterProperty_VM CutFilterPropertyVM { get; private set; }

		#endregion PROPERTIES

		public CutFilter(FilterCut cut)
		{
			// Assigned to the field, not the Cut property, so no recompute runs before the array
			// and handle below exist.
			this.cut = cut;

			// Exactly four sections are needed: rHighLowPass8th writes indices 0 to 3.
			this.filterBiQuads = new BiQuadParam[4];

			// Must exist before computeFilter, which writes to it through calcHandles.
			this.cornerFreqHandle = new GraphHandle();

			// Runs with the default CornerFreq of 1000 and the default InternalAlignment, since no
			// view model is bound yet.
			this.computeFilter();
		}

		#region METHODS

		public void SetBindings(VM_Property.Processing.DSP.CutFilterProperty_VM filterParams)
		{
			// Set before the bindings because each binding pushes the view model's value into a
			// dependency property, and the OnFilterParamChanged call that follows reads
			// CutFilterPropertyVM.Alignment.
			this.CutFilterPropertyVM = filterParams;

			Binding b = new Binding();
			b.Source = filterParams;
			b.Path = new PropertyPath("Frequency.RealValue");
			b.Mode = BindingMode.TwoWay;
			// TwoWay, so a CornerFreq set on the filter also flows back into the view model's
			// Frequency.RealValue.
			BindingOperations.SetBinding(this, CornerFreqProperty, b);

			b = new Binding();
			b.Source = filterParams;
			b.Path = new PropertyPath("Alignment");
			b.Mode = BindingMode.TwoWay;
			BindingOperations.SetBinding(this, AlignmentProperty, b);

            b = new Binding();
            b.Source = filterParams;
            // Binds to the Value member of the view model's Bypass object, not to Bypass itself.
            b.Path = new PropertyPath("Bypass.Value");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, BypassProperty, b);

        }

		// state has changed, recompute
		private void computeFilter()
		{
			// Coefficients first, then the handle, then the notification, so listeners such as
			// CutBodePlot read fully updated state.
			this.calcBiQuadCoefficients();
			this.calcHandles();

			this.OnParameterChanged(new EventArgs());
		}

		private void calcHandles()
		{
			// Data coordinates: X is the corner frequency and Y is 0 on the magnitude axis;
			// CutBodePlot maps both to plot positions.
			this.CornerFreqHandle.X = this.CornerFreq;
			this.CornerFreqHandle.Y = 0;
			this.CornerFreqHandle.Visible = true;
		}

		private void calcBiQuadCoefficients()
		{
			// filterBiQuads is filled in place; the existing four-element array is reused.
			rHighLowPass8th(CornerFreq, this.InternalAlignment, ref filterBiQuads, this.Cut);
		}

		/// <summary>
		/// Designs a cascade of four sections from one frequency. Each alignment case sets, per
		/// section, a type (first-order, second-order or wire), an inverse Q and a factor
		/// multiplied into Freq; rCut_filter then stores each section's coefficients.
		/// </summary>
		private void rHighLowPass8th(Double Freq, ViewModel.Enums.FILTER_TYPE_ORDER Alignment,
			ref BiQuadParam[] biQuads, FilterCut cut)
		{
			// These are correction factors to compensate for different bi-quad Wo values 
			double waynesEqualization_1 = 1.0;
			// All are 1.0 except the first two sections of LR_Asym and LR_Asym2; for a low cut
			// each is inverted before use.
			double waynesEqualization_2 = 1.0;
			double waynesEqualization_3 = 1.0;
			double waynesEqualization_4 = 1.0;

			// Read only by second-order sections in rCut_filter; first-order and wire sections
			// ignore it.
			double inverse_Q_1 = 0.0;
			double inverse_Q_2 = 0.0;
			double inverse_Q_3 = 0.0;
			double inverse_Q_4 = 0.0;

			// These starting values are overwritten by every switch case, including default.
			FilterType filterType_1 = FilterType.LP1_FILTER;
			FilterType filterType_2 = FilterType.LP1_FILTER;
			FilterType filterType_3 = FilterType.WIRE_FILTER;
			FilterType filterType_4 = FilterType.WIRE_FILTER;




			// clear all the bi quad sections
			for (UInt32 x = 0; x < biQuads.Length; x++)
			{
				// Resets each section to pass-through (a0 = 1, the rest 0) before the new design
				// is written.
				biQuads[x].a0 = 1.0;
				biQuads[x].a1 = 0.0;
				biQuads[x].a2 = 0.0;
				biQuads[x].b1 = 0.0;
				biQuads[x].b2 = 0.0;
			}

			// Alignments using fewer than four sections fill the rest with WIRE_FILTER, which
			// rCut_filter makes a unity pass-through. E.g. Butterworth uses two second-order
			// sections, Linkwitz_Riley one, and First_Order a single first-order section.
			switch (Alignment)
			{
				case ViewModel.Enums.FILTER_TYPE_ORDER.Bessel:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.0;
					filterType_2 = FilterType.LP1_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Butterworth:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.4142;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.4142;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Butterworth_Bessel:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.0;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.LP1_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 1.0;
					filterType_4 = FilterType.LP2_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Bessel_Butterworth:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.8478;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.7654;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 1.8478;
					filterType_3 = FilterType.LP2_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.7654;
					filterType_4 = FilterType.LP2_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Butterworth_BT:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.4142;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.0;
					filterType_2 = FilterType.WIRE_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Asymmetrical:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.0;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.BSym:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.84778;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.7654;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.BW_Asym:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.618;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.618;
					filterType_3 = FilterType.LP2_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.BW_Asym2:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.9319;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.4142;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.5175;
					filterType_3 = FilterType.LP2_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.BS_Asym:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.8019;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 1.247;
					filterType_3 = FilterType.LP2_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.445;
					filterType_4 = FilterType.LP2_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.BS_Asym2:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.9616;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 1.6629;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 1.1111;
					filterType_3 = FilterType.LP2_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.3902;
					filterType_4 = FilterType.LP2_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.Linkwitz_Riley:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 1.732050807568880;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.0;
					filterType_2 = FilterType.WIRE_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.LR_Asym:
					waynesEqualization_1 = 1.068537563313650;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 0.9763140173923130;
					inverse_Q_2 = 1.4470803490336700;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.LR_Asym2:
					waynesEqualization_1 = 1.071812300287520;
					inverse_Q_1 = 1.9159481485845700;
					filterType_1 = FilterType.LP2_FILTER;

					waynesEqualization_2 = 0.9560394257971950;
					inverse_Q_2 = 1.2414070006321900;
					filterType_2 = FilterType.LP2_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;
				case ViewModel.Enums.FILTER_TYPE_ORDER.First_Order:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.LP1_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.0;
					filterType_2 = FilterType.WIRE_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;

				// Wire and any value not listed above give four pass-through sections; this is
				// also what Bypass selects.
				case ViewModel.Enums.FILTER_TYPE_ORDER.Wire:
				default:
					waynesEqualization_1 = 1.0;
					inverse_Q_1 = 0.0;
					filterType_1 = FilterType.WIRE_FILTER;

					waynesEqualization_2 = 1.0;
					inverse_Q_2 = 0.0;
					filterType_2 = FilterType.WIRE_FILTER;

					waynesEqualization_3 = 1.0;
					inverse_Q_3 = 0.0;
					filterType_3 = FilterType.WIRE_FILTER;

					waynesEqualization_4 = 1.0;
					inverse_Q_4 = 0.0;
					filterType_4 = FilterType.WIRE_FILTER;

					break;

			}

			// A low cut reuses the low-pass table: each frequency factor is inverted and each
			// LP1/LP2 becomes HP1/HP2, while WIRE stays. E.g. LR_Asym at 1000 puts section 0 at
			// 1000 × 1.0685 ≈ 1068.5 for a high cut but 1000 / 1.0685 ≈ 935.9 for a low cut.
			if (cut == FilterCut.LowCut)
			{
				waynesEqualization_1 = 1.0 / waynesEqualization_1;
				waynesEqualization_2 = 1.0 / waynesEqualization_2;
				waynesEqualization_3 = 1.0 / waynesEqualization_3;
				waynesEqualization_4 = 1.0 / waynesEqualization_4;

				if (filterType_1 == FilterType.LP1_FILTER)
					filterType_1 = FilterType.HP1_FILTER;
				else if (filterType_1 == FilterType.LP2_FILTER)
					filterType_1 = FilterType.HP2_FILTER;

				if (filterType_2 == FilterType.LP1_FILTER)
					filterType_2 = FilterType.HP1_FILTER;
				else if (filterType_2 == FilterType.LP2_FILTER)
					filterType_2 = FilterType.HP2_FILTER;

				if (filterType_3 == FilterType.LP1_FILTER)
					filterType_3 = FilterType.HP1_FILTER;
				else if (filterType_3 == FilterType.LP2_FILTER)
					filterType_3 = FilterType.HP2_FILTER;

				if (filterType_4 == FilterType.LP1_FILTER)
					filterType_4 = FilterType.HP1_FILTER;
				else if (filterType_4 == FilterType.LP2_FILTER)
					filterType_4 = FilterType.HP2_FILTER;

			}

			// Each section gets its type, scaled frequency and inverse Q, then rCut_filter writes
			// its coefficients back through the ref.
			biQuads[0].filter_type = filterType_1;
			biQuads[0].freq_Hz = Freq * waynesEqualization_1;
			biQuads[0].inverse_Q = inverse_Q_1;
			rCut_filter(ref biQuads[0]);

			biQuads[1].filter_type = filterType_2;
			biQuads[1].freq_Hz = Freq * waynesEqualization_2;
			biQuads[1].inverse_Q = inverse_Q_2;
			rCut_filter(ref biQuads[1]);

			biQuads[2].filter_type = filterType_3;
			biQuads[2].freq_Hz = Freq * waynesEqualization_3;
			biQuads[2].inverse_Q = inverse_Q_3;
			rCut_filter(ref biQuads[2]);

			biQuads[3].filter_type = filterType_4;
			biQuads[3].freq_Hz = Freq * waynesEqualization_4;
			biQuads[3].inverse_Q = inverse_Q_4;
			rCut_filter(ref biQuads[3]);
		}

		/// <summary>
		/// math for creating filters
		/// </summary>
		private void rCut_filter(ref BiQuadParam design)
		{
			// Every coefficient is scaled by b0, the reciprocal of the section's normalizing term;
			// b0 itself is not stored.
			double b0, a0 = 0.0, a1 = 0.0, a2 = 0.0, b1 = 0.0, b2 = 0.0;
			double inverse_Q = design.inverse_Q;
			double TWO_PI_TS = 0.0001308996938995746;

			// Omega is the constant times the section frequency; e.g. 1000 gives omega ≈ 0.1309,
			// so sine ≈ 0.1305 and cosine ≈ 0.9914.
			double omega = TWO_PI_TS * design.freq_Hz;
			double sine = System.Math.Sin(omega);
			double cosine = System.Math.Cos(omega);

			switch (design.filter_type)
			{
				case FilterType.LP1_FILTER:
					// First-order low-pass: both numerator taps equal sine·b0, and with no
					// second-order term a2 and b2 stay 0.
					b0 = 1.0 / (1.0 + sine + cosine);
					a0 = sine * b0;
					a1 = sine * b0;
					a2 = 0.0;
					b1 = (1.0 - sine + cosine) * b0;
					b2 = 0.0;
					break;

				case FilterType.LP2_FILTER:
					// With inverse_Q 0 the term is 2.0 and b0 = 0.5. E.g. Butterworth's 1.4142 at
					// omega 0.1309 gives 2 + 0.1846, so b0 ≈ 0.4578.
					b0 = 1.0 / (2.0 + inverse_Q * sine);
					a0 = (1.0 - cosine) * b0;
					a1 = (2.0 - 2.0 * cosine) * b0;
					a2 = (1.0 - cosine) * b0;
					b1 = 4.0 * cosine * b0;
					b2 = (-2 + inverse_Q * sine) * b0;
					break;

				case FilterType.HP1_FILTER:
					b0 = 1.0 / (1.0 + sine + cosine);
					// Same denominator as LP1; the two numerator taps have equal size and opposite
					// sign.
					a0 = (1.0 + cosine) * b0;
					a1 = (-1.0 - cosine) * b0;
					a2 = 0.0;
					b1 = (1.0 - sine + cosine) * b0;
					b2 = 0.0;
					break;

				case FilterType.HP2_FILTER:
					// Denominator (b0, b1, b2) is the same as LP2; only the numerator differs,
					// with a0 = a2 and a1 = −2 times that.
					b0 = 1.0 / (2.0 + inverse_Q * sine);
					a0 = a2 = (1.0 + cosine) * b0;
					a1 = (-2.0 - 2.0 * cosine) * b0;
					b1 = 4.0 * cosine * b0;
					b2 = (-2 + inverse_Q * sine) * b0;
					break;

				default:
					// WIRE_FILTER and any other type give a unity pass-through section.
					a0 = 1.0;
					a1 = 0.0;
					a2 = 0.0;
					b1 = 0.0;
					b2 = 0.0;
					break;
			}

			design.a0 = a0;
			design.a1 = a1;
			design.a2 = a2;
			// b1 and b2 are stored with their signs flipped relative to the values computed above;
			// a0 to a2 are stored as computed.
			design.b1 = -b1;
			design.b2 = -b2;
		}
		#endregion

	}
}
